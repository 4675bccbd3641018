using UnityEngine;
using UnityEngine.UI;
using static Build;

/// <summary>The BouncyBalls and MiniGolf scenes and their prefabs.</summary>
public static class SceneMiniGames
{
    public static void BouncyBalls()
    {
    }

    public static void MiniGolf()
    {
    }

    public static void RegisterPrefabs()
    {
    }
}
