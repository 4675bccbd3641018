using UnityEngine;
using UnityEngine.SceneManagement;

/// <summary>
/// Handles the first language choice and moves on to the start menu.
/// </summary>
public class LanguageSelectorScreen : MonoBehaviour
{
   

    // Start is called before the first frame update
    void Start()
    {
        // A language chosen on an earlier launch is used again and the start menu opens at once.
        if (PlayerPrefs.GetInt("LanguageFirstTime") == 1)
        {
            Game_Manager.languageSelected = PlayerPrefs.GetString("LanguageSelected");
            SceneManager.LoadScene("StartMenu");
        }
    }

    // Update is called once per frame
    void Update()
    {
        
    }

    /// <summary>
    /// Stores the choice for this session and in PlayerPrefs, and marks that the first-time choice
    /// has been made.
    /// </summary>
    public void ChooseLanguageFirstTime(string language)
    {
        Game_Manager.languageSelected = language;

        // These keys are written here so later launches can read them back.
        PlayerPrefs.SetString("LanguageSelected", language);
        PlayerPrefs.SetInt("LanguageFirstTime", 1);

        // Loading is asynchronous, so this object is hidden at once rather than waiting for the
        // new scene.
        SceneManager.LoadSceneAsync("StartMenu");

        this.gameObject.SetActive(false);
    }
}
