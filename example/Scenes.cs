using UnityEngine;

/// <summary>
/// What Unity's scene files and prefab assets would hold: each scene's objects, built when the
/// engine loads that scene, and the prefabs that the scripts load by path.
/// </summary>
public static class Scenes
{
    public static void Build(string scene)
    {
        switch (scene)
        {
            case "LanguageSelector": SceneMenus.LanguageSelector(); break;
            case "StartMenu": SceneMenus.StartMenu(); break;
            case "MainGame": SceneMainGame.Build(); break;
            case "BouncyBalls": SceneMiniGames.BouncyBalls(); break;
            case "MiniGolf": SceneMiniGames.MiniGolf(); break;
            default: Host.Log("unknown scene: " + scene); break;
        }
    }
}

public static class Prefabs
{
    public static void Register()
    {
        SceneMainGame.RegisterPrefabs();
        SceneFight.RegisterPrefabs();
        SceneMiniGames.RegisterPrefabs();
    }
}
