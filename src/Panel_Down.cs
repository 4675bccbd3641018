/*
 * Drives the Animator's On bool: it is set at Start when startAnimated is ticked, and afterwards
 * through the public ChangeState.
 */
using UnityEngine;

public class Panel_Down : MonoBehaviour
{
    Animator thisAnim;

    public bool startAnimated;

    void Awake()
    {
        thisAnim = GetComponent<Animator>();
    }

    // Start is called before the first frame update
    void Start()
    {
        if (startAnimated == true)
        {
            thisAnim.SetBool("On", true);
        }


    }

    public void ChangeState(bool state)
    {
        thisAnim.SetBool("On", state);
    }
}
