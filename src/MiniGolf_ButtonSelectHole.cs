using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Turns off hole buttons that come after the next unplayed hole.
/// </summary>
public class MiniGolf_ButtonSelectHole : MonoBehaviour
{
    public string trackType;

    int miniGolf_Progress;

    Button this_Button;
    public Color disabledColor;

    // Start is called before the first frame update
    void Start()
    {
        // Progress is always read from the Green key, whatever trackType is.
        miniGolf_Progress = PlayerPrefs.GetInt("MiniGolf_Green_Progress");
        print(miniGolf_Progress);

        this_Button = GetComponent<Button>();

        // The object's name must parse as an integer; with progress 3, holes 1 to 4 stay active
        // and 5 and up are disabled.
        if (int.Parse(this.gameObject.name) > (miniGolf_Progress + 1))
        {
            this_Button.interactable = false;
            GetComponentInChildren<Text>().color = disabledColor;
        }

    }

    // Update is called once per frame
    void Update()
    {

    }
}
