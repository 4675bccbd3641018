/*
 * Starts the engine on the scene named by the first argument, or LanguageSelector when none is
 * given. It then feeds each line of standard input to Example.Run until input ends, and writes
 * Host.Prefs to a tab-separated file beside the executable. ReadPrefs reads that file back before
 * the scene loads, so saved values carry over to the next launch. Run splits a line into words and
 * dispatches it through Command to Host calls. A command that throws is logged, and the run goes
 * on. Print and Show turn objects, fields, properties and lists into log lines.
 */
using System;
using System.Collections;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Reflection;
using UnityEngine;

/// <summary>
/// The host's part of the engine: loads a scene (default LanguageSelector), then runs the commands
/// read from standard input, one a line.
/// </summary>
public static class Program
{
    /// <summary>Where PlayerPrefs are kept between launches, as Unity keeps them on disk: KEY, type (i, f, s), value.</summary>
    static readonly string PrefsFile = Path.Combine(AppContext.BaseDirectory, "PlayerPrefs.txt");

    public static int Main(string[] args)
    {
        Example.Start(args.Length > 0 ? args[0] : "LanguageSelector", ReadPrefs);
        string line;
        while ((line = Console.ReadLine()) != null) Example.Run(line);
        // Each pref becomes KEY, a type letter and the value: int gives i, float gives f, and any
        // other value gives s. The value is written with the invariant culture, so a float 0.4 is
        // written as 0.4 whatever the machine's locale.
        File.WriteAllLines(PrefsFile, Host.Prefs.Select(p => p.Key + "\t" + (p.Value is int ? "i" : p.Value is float ? "f" : "s") + "\t" + Convert.ToString(p.Value, CultureInfo.InvariantCulture)));
        return 0;
    }

    static void ReadPrefs()
    {
        if (!File.Exists(PrefsFile)) return;
        // The split is capped at three fields, so a string value that contains tabs stays whole in
        // p[2]. A type letter other than i or f is read back as a string.
        foreach (string[] p in File.ReadAllLines(PrefsFile).Select(l => l.Split('\t', 3)))
            Host.Prefs[p[0]] = p[1] == "i" ? int.Parse(p[2], CultureInfo.InvariantCulture)
                : p[1] == "f" ? float.Parse(p[2], CultureInfo.InvariantCulture) : (object)p[2];
    }
}

public static class Example
{
    /// <summary>A clean engine with the prefabs registered, the saved values read, then the scene loaded.</summary>
    public static void Start(string scene, Action readPrefs = null)
    {
        // The order matters: the engine is cleared first, and the scene builder and prefabs are in
        // place before LoadScene. Prefs are read before the scene loads, so the loaded scene's
        // scripts can read them.
        Host.Reset();
        Host.BuildScene = Scenes.Build;
        Prefabs.Register();
        readPrefs?.Invoke();
        Host.LoadScene(scene);
    }

    /// <summary>Runs one command line (see README); blank lines and # lines are skipped.</summary>
    public static void Run(string line)
    {
        string[] w = line.Trim().Split(' ', StringSplitOptions.RemoveEmptyEntries);
        // Blank lines and lines whose first word starts with # do nothing.
        if (w.Length == 0 || w[0].StartsWith("#")) return;
        // An exception from any command is logged with the prefix "host: " and the full line, and
        // the next line still runs.
        try { Command(w, line); }
        catch (Exception e) { Host.Log("host: " + line + ": " + e.Message); }
    }

    static void Command(string[] w, string line)
    {
        // This is null when only the command word is given. Commands that parse it then throw, and
        // Run logs the error.
        string arg = w.Length > 1 ? w[1] : null;
        switch (w[0])
        {
            case "load": Host.LoadScene(arg); break;
            case "frames": Host.RunFrames(int.Parse(arg)); break;
            case "wait": Host.Wait(float.Parse(arg, CultureInfo.InvariantCulture)); break;
            case "key": Host.Press(Key(arg)); break;
            case "hold": Host.Hold(Key(arg)); break;
            case "release": Host.Release(Key(arg)); break;
            case "axis": Host.SetAxis(arg, float.Parse(w[2], CultureInfo.InvariantCulture)); break;
            case "touches": Host.TouchCount = int.Parse(arg); break;
            case "enter": case "stay": case "exit":
                // The event name is built from the command word, so "enter" gives
                // OnTriggerEnter2D. The second object defaults to Player.
                Host.Trigger("OnTrigger" + char.ToUpper(w[0][0]) + w[0].Substring(1) + "2D", Find(arg), Find(w.Length > 2 ? w[2] : "Player"));
                break;
            case "hit": Host.Collide(Find(arg), Find(w[2])); break;
            // Words after the member are joined back with single spaces into one string argument,
            // so "call X T.M a b" passes "a b".
            case "call": Call(Find(arg), w[2], w.Length > 3 ? string.Join(" ", w.Skip(3)) : null); break;
            case "print": Print(arg, w.Length > 2 ? w[2] : null); break;
            case "prefs": Host.Log("prefs " + arg + " = " + Show(Host.Pref(arg))); break;
            default: Host.Log("unknown command: " + line); break;
        }
    }

    /// <summary>
    /// Enum.Parse is case-sensitive here, and an unknown key name throws.
    /// </summary>
    static KeyCode Key(string name) => (KeyCode)Enum.Parse(typeof(KeyCode), name);

    public static GameObject Find(string name) => Host.FindAny(name) ?? throw new ArgumentException("no object " + name);

    static Component Part(GameObject go, string typeName)
    {
        // The type is looked up by full name in Game_Manager's assembly first. Failing that, the
        // first type with that simple name in the UnityEngine assembly is used; First throws when
        // there is none.
        Type type = typeof(Game_Manager).Assembly.GetType(typeName) ?? typeof(GameObject).Assembly.GetTypes().First(t => t.Name == typeName);
        return go.GetComponent(type);
    }

    static void Call(GameObject go, string member, string arg)
    {
        string[] parts = member.Split('.');
        // The member is written Type.Member; a name without a dot throws on parts[1].
        if (arg == null) Host.Call(Part(go, parts[0]), parts[1]);
        else Host.Call(Part(go, parts[0]), parts[1], arg);
    }

    static void Print(string name, string member)
    {
        GameObject go = Host.FindAny(name);
        // With no member, or when no object has that name, only its state is logged: missing,
        // active or inactive (by activeInHierarchy).
        if (member == null || go == null)
        {
            Host.Log(name + (go == null ? " missing" : go.activeInHierarchy ? " active" : " inactive"));
            return;
        }
        string[] parts = member.Split('.');
        Component component = Part(go, parts[0]);
        object value;
        FieldInfo field = component.GetType().GetField(parts[1], BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.Static | BindingFlags.FlattenHierarchy);
        PropertyInfo property = component.GetType().GetProperty(parts[1]);
        if (field != null) value = field.GetValue(component);
        else if (property != null) value = property.GetValue(component);
        else value = ((Animator)component).GetParameter(parts[1]);
        Host.Log(name + " " + member + " = " + Show(value));
    }

    public static string Show(object value)
    {
        // Strings are checked before IEnumerable because a string is enumerable and would
        // otherwise print as comma-separated characters.
        if (value is string || value == null) return value as string ?? "null";
        // Collections are joined with commas, each element through Show again, so new[] { 0, 80,
        // 70 } prints as 0,80,70.
        if (value is IEnumerable list) return string.Join(",", list.Cast<object>().Select(Show));
        return Convert.ToString(value, CultureInfo.InvariantCulture);
    }
}
