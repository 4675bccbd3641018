using System.Collections.Generic;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Runs the example as a player would: a scene, then command lines; keeps what the game printed.
/// </summary>
public class Play
{
    public readonly List<string> Log = new List<string>();

    public Play(string scene, params string[] prefs)
    {
        Host.Log = Log.Add;
        Example.Start("Empty");
        Log.Clear();
        for (int i = 0; i < prefs.Length; i += 2)
        {
            if (int.TryParse(prefs[i + 1], out int n)) PlayerPrefs.SetInt(prefs[i], n);
            else PlayerPrefs.SetString(prefs[i], prefs[i + 1]);
        }
        ResetStatics();
        Host.LoadScene(scene);
    }

    /// <summary>The scripts' static fields that live through scene loads in one process.</summary>
    static void ResetStatics()
    {
        Game_Manager.languageSelected = "EN_US";
        Characters_Manager.partyFollowPlayer = true;
        Teleporter_Manager.ActiveRegion = null;
        Teleporter_Manager.mayChangeRegion = true;
        Teleporter_Manager.NextRegion = null;
        Teleporter_Manager.transitionRegion = false;
        MiniGolf_Manager.holeNumber = 1;
    }

    public Play Run(params string[] lines)
    {
        foreach (string line in lines) Example.Run(line);
        return this;
    }

    /// <summary>The value that a print command shows; with whole set, the object's state.</summary>
    public string Print(string line, bool whole = false)
    {
        Example.Run("print " + line);
        string shown = Log[^1];
        return whole ? shown.Substring(line.Length + 1) : shown.Substring(shown.IndexOf(" = ") + 3);
    }

    public static T Get<T>(string name) where T : Component => Example.Find(name).GetComponent<T>();

    public void NoErrors() => Assert.DoesNotContain(Log, l => l.StartsWith("error:"));
}
