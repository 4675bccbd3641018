/*
 * Checks the language selector and the start menu: a first-launch language choice is saved in
 * prefs and skips the selector on a later load, and the start menu's labels follow the Adventure
 * pref. It also covers the logo canvas, the save reset, returning from sub-menus with Escape and
 * the scene transition into MainGame.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

public class MenuTests
{
    [Fact]
    public void LanguageChosenOnFirstLaunchIsRememberedLater()
    {
        // Choosing PT_BR stores the language and the first-launch flag, then opens StartMenu with
        // Portuguese labels.
        Play play = new Play("LanguageSelector").Run("frames 2", "call LanguageSelector LanguageSelectorScreen.ChooseLanguageFirstTime PT_BR", "frames 2");
        Assert.Equal("StartMenu", SceneManager.GetActiveScene().name);
        Assert.Equal("PT_BR", Host.Pref("LanguageSelected"));
        Assert.Equal(1, Host.Pref("LanguageFirstTime"));
        Assert.Equal("Nova Aventura", play.Print("ButtonStartAdventure/Text Text.text"));

        // The static field is cleared so the second load has only the saved prefs to go on.
        Game_Manager.languageSelected = null;
        play.Run("load LanguageSelector", "frames 2");
        Assert.Equal("StartMenu", SceneManager.GetActiveScene().name);
        Assert.Equal("Idioma", play.Print("Text_Language Text.text"));
        play.NoErrors();
    }

    [Fact]
    public void StartMenuLogoSaveLookSubMenusAndGoingToTheGame()
    {
        // A stored Adventure of 1 makes the button offer to continue.
        Play play = new Play("StartMenu", "Adventure", "1").Run("frames 1");
        Assert.Equal("Continue Adventure", play.Print("ButtonStartAdventure/Text Text.text"));

        // The logo canvas is still there after 1.4 s and gone 0.12 s later.
        play.Run("call Button_Logo CanvasLogoStartButton.ChangeStateAnimation", "call Manager Game_Manager.ChangeStage 2", "wait 1.4");
        Assert.Equal("active", play.Print("Canvas_Logo", true));
        play.Run("wait 0.12");
        Assert.Equal("missing", play.Print("Canvas_Logo", true));

        play.Run("call ButtonResetAdventure ResetAdventure.ResetSave", "frames 1");
        Assert.Equal(0, Host.Pref("Adventure"));
        Assert.Equal("New Adventure", play.Print("ButtonStartAdventure/Text Text.text"));

        // Each of stages 3 to 6 returns to stage 2 on Escape.
        foreach (int stage in new[] { 3, 4, 5, 6 })
        {
            play.Run("call Manager Game_Manager.ChangeStage " + stage, "key Escape", "frames 1");
            Assert.Equal("2", play.Print("Manager Game_Manager.stage"));
        }

        // The transition canvas plays first; MainGame is active by 1.5 s and the canvas is gone
        // 0.6 s later.
        play.Run("call Manager Game_Manager.LoadScene MainGame", "frames 2");
        Assert.Equal("True", play.Print("Canvas_TransitionScene(Clone) Animator.On"));
        play.Run("wait 1.5");
        Assert.Equal("MainGame", SceneManager.GetActiveScene().name);
        play.Run("wait 0.6");
        Assert.Equal("missing", play.Print("Canvas_TransitionScene(Clone)", true));
        play.NoErrors();
    }
}
