/*
 * Copies the Inspector-set language into the static Game_Manager.languageSelected during Awake.
 */
using UnityEngine;

public class Language_Manager : MonoBehaviour
{
    public string languageSelected;

    private void Awake()
    {
        Game_Manager.languageSelected = languageSelected;
    }
}
