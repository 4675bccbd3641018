using UnityEngine;
using UnityEngine.UI;
using static Build;

/// <summary>The MainGame scene and the prefabs its scripts load.</summary>
public static class SceneMainGame
{
    public static void Build()
    {
    }

    public static void RegisterPrefabs()
    {
    }
}
