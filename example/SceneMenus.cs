using UnityEngine;
using UnityEngine.UI;
using static Build;

/// <summary>The LanguageSelector and StartMenu scenes.</summary>
public static class SceneMenus
{
    public static void LanguageSelector()
    {
    }

    public static void StartMenu()
    {
    }
}
