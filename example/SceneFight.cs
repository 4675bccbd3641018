using UnityEngine;
using UnityEngine.UI;
using static Build;

/// <summary>MainGame's battle: Fighting_Manager on the Manager, the fight UI and the Fighting/ prefabs.</summary>
public static class SceneFight
{
    public static void Build(GameObject manager, GameObject canvas)
    {
    }

    public static void RegisterPrefabs()
    {
    }
}
