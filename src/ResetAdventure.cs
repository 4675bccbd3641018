using UnityEngine;

/// <summary>
/// The start menu's reset button: clears the save flag, so the start button shows its start look.
/// </summary>
public class ResetAdventure : MonoBehaviour
{
    public string adventureSaveName;

    public void ResetSave()
    {
        PlayerPrefs.SetInt(adventureSaveName, 0);
        GameObject.Find("ButtonStartAdventure").GetComponent<ButtonStartAdventure>().ChangeButton();
    }
}
