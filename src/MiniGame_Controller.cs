using UnityEngine;

/// <summary>
/// A mini-game machine: the action input in its trigger opens the mini-game's picker canvas
/// ("UI/" + canvasName), whose MiniGame_Play sets stage 8.
/// </summary>
public class MiniGame_Controller : MonoBehaviour
{
    public string canvasName;

    bool readyToPlay;

    void Update()
    {
        if (readyToPlay && InputMethod_Manager.getInput)
        {
            InputMethod_Manager.getInput = false;
            Instantiate(Resources.Load("UI/" + canvasName));
        }
    }

    void OnTriggerEnter2D(Collider2D coll)
    {
        if (coll.gameObject.tag == "Player")
        {
            InputMethod_Manager.getInput = false;
            readyToPlay = true;
        }
    }

    void OnTriggerExit2D(Collider2D coll)
    {
        if (coll.gameObject.tag == "Player")
        {
            readyToPlay = false;
        }
    }
}
