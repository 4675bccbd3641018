using System;
using System.Collections.Generic;
using System.Reflection;
using UnityEngine;

/// <summary>
/// What a scene or prefab file would hold, built in code: objects with their components and plain
/// inspector values.
/// </summary>
public static class Build
{
    /// <summary>An object under parent (or a root) with these components.</summary>
    public static GameObject Obj(string name, GameObject parent, params Type[] components)
    {
        GameObject go = new GameObject(name);
        if (parent != null) go.transform.parent = parent.transform;
        foreach (Type type in components) go.AddComponent(type);
        return go;
    }

    public static GameObject Tagged(string name, string tag, GameObject parent, params Type[] components)
    {
        GameObject go = Obj(name, parent, components);
        go.tag = tag;
        return go;
    }

    /// <summary>Adds a component and sets its inspector values.</summary>
    public static T Add<T>(this GameObject go, Action<T> set = null) where T : Component
    {
        T component = go.AddComponent<T>();
        set?.Invoke(component);
        return component;
    }

    /// <summary>
    /// Several objects with the same components: names split by spaces, "Name_1..3" gives Name_1,
    /// Name_2 and Name_3.
    /// </summary>
    public static List<GameObject> Many(GameObject parent, string names, params Type[] components)
    {
        List<GameObject> made = new List<GameObject>();
        foreach (string name in Names(names)) made.Add(Obj(name, parent, components));
        return made;
    }

    public static IEnumerable<string> Names(string names)
    {
        foreach (string part in names.Split(' ', StringSplitOptions.RemoveEmptyEntries))
        {
            int dots = part.IndexOf("..");
            if (dots < 0) { yield return part; continue; }
            int cut = part.LastIndexOf('_', dots) + 1;
            int from = int.Parse(part.Substring(cut, dots - cut)), to = int.Parse(part.Substring(dots + 2));
            for (int i = from; i <= to; i++) yield return part.Substring(0, cut) + i;
        }
    }

    /// <summary>Sets a field, private ones too, as the inspector does for serialized fields.</summary>
    public static void Set(object component, string field, object value)
    {
        FieldInfo info = null;
        for (Type type = component.GetType(); info == null; type = type.BaseType)
            info = type.GetField(field, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
        info.SetValue(component, value);
    }

    /// <summary>Builds a prefab outside the scene and registers it under its Resources path.</summary>
    public static GameObject Prefab(string path, Func<GameObject> make)
    {
        Host.PrefabMode = true;
        GameObject root = make();
        Host.PrefabMode = false;
        Host.RegisterPrefab(path, root);
        return root;
    }

    public static TextAsset Txt(string path) => Resources.Load<TextAsset>(path);

    public static Sprite Sprite(string path) => Resources.Load<Sprite>(path);

    /// <summary>A placeholder sprite for an inspector field, named so that a print shows which one it is.</summary>
    public static Sprite S(string name) => new Sprite { name = name };
}
