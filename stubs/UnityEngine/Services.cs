// Stand-in for the Unity engine: Time, Debug, PlayerPrefs, Resources and the inspector attributes.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;

namespace UnityEngine
{
    [AttributeUsage(AttributeTargets.Field)]
    public class HideInInspector : Attribute { }

    /// <summary>A frame is 0.02 s of unscaled time.</summary>
    public static class Time
    {
        public static float timeScale = 1;
        public static float deltaTime => Host.FrameSeconds * timeScale;
        /// <summary>
        /// Read-only here; Unity lets fixedDeltaTime be set.
        /// </summary>
        public static float fixedDeltaTime => Host.FrameSeconds;
        public static int frameCount { get; internal set; }
    }

    public static class Debug
    {
        public static void Log(object message) => Host.Write(message is IFormattable f
            ? f.ToString(null, CultureInfo.InvariantCulture) : message?.ToString() ?? "Null");
    }

    /// <summary>In memory for the process.</summary>
    public static class PlayerPrefs
    {
        internal static readonly Dictionary<string, object> values = new Dictionary<string, object>();
        public static void SetInt(string key, int value) => values[key] = value;
        public static void SetFloat(string key, float value) => values[key] = value;
        public static void SetString(string key, string value) => values[key] = value;
        public static int GetInt(string key, int defaultValue = 0) => values.TryGetValue(key, out var v) && v is int i ? i : defaultValue;
        public static float GetFloat(string key, float defaultValue = 0) => values.TryGetValue(key, out var v) && v is float f ? f : defaultValue;
        public static string GetString(string key, string defaultValue = "") => values.TryGetValue(key, out var v) && v is string s ? s : defaultValue;
        public static void DeleteAll() => values.Clear();
    }

    /// <summary>
    /// A prefab registered with Host.RegisterPrefab, else a file Resources/PATH.* under the program folder:
    /// .txt TextAsset, .png Sprite, .wav AudioClip, .controller RuntimeAnimatorController (named after the file).
    /// </summary>
    public static class Resources
    {
        internal static readonly Dictionary<string, Object> cache = new Dictionary<string, Object>();

        public static Object Load(string path) => Load(path, typeof(Object));
        public static T Load<T>(string path) where T : Object => Load(path, typeof(T)) as T;
        public static Object Load(string path, Type systemTypeInstance)
        {
            if (Host.prefabs.TryGetValue(path, out var p) && p && systemTypeInstance.IsInstanceOfType(p)) return p;
            string dir = Path.Combine(AppContext.BaseDirectory, "Resources");
            if (!Directory.Exists(dir)) return null;
            string[] parts = path.Split('/');
            for (int i = 0; i < parts.Length - 1 && dir != null; i++) dir = Match(Directory.GetDirectories(dir), parts[i]);
            if (dir == null) return null;
            string last = parts[parts.Length - 1];
            foreach (var file in Directory.GetFiles(dir))
            {
                if (!string.Equals(Path.GetFileNameWithoutExtension(file), last, StringComparison.OrdinalIgnoreCase)) continue;
                if (!cache.TryGetValue(file, out var asset))
                {
                    asset = Make(file);
                    if (asset == null) continue;
                    asset.name = Path.GetFileNameWithoutExtension(file);
                    cache[file] = asset;
                }
                if (systemTypeInstance.IsInstanceOfType(asset)) return asset;
            }
            return null;
        }

        static string Match(string[] dirs, string name)
        {
            foreach (var d in dirs) if (string.Equals(Path.GetFileName(d), name, StringComparison.OrdinalIgnoreCase)) return d;
            return null;
        }

        static Object Make(string file)
        {
            switch (Path.GetExtension(file).ToLowerInvariant())
            {
                case ".txt": return new TextAsset(File.ReadAllText(file));
                // The file's contents are not read for .png, .wav or .controller, whereas Unity
                // loads the asset's data from the file.
                case ".png": return new Sprite();
                case ".wav": return new AudioClip();
                case ".controller": return new RuntimeAnimatorController();
                default: return null;
            }
        }
    }
}
