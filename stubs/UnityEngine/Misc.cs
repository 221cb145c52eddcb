// Stand-in for the Unity engine (not Unity's code): settings, logging, math types, sound and
// materials, as far as the project's scripts and the host call them. Sound and art are placeholders.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;

namespace UnityEngine
{
    public static class PlayerPrefs
    {
        static readonly SortedDictionary<string, string> prefs = new SortedDictionary<string, string>(StringComparer.Ordinal);
        static string file;

        public static int GetInt(string key, int defaultValue = 0) => prefs.TryGetValue(key, out var value) && int.TryParse(value, out int number) ? number : defaultValue;
        public static void SetInt(string key, int value) => prefs[key] = value.ToString();
        public static string GetString(string key, string defaultValue = "") => prefs.TryGetValue(key, out var value) ? value : defaultValue;
        public static void SetString(string key, string value) => prefs[key] = value;
        public static void DeleteAll() => prefs.Clear();

        // The stand-in's own: every key and value, and a plain KEY=VALUE file kept the way the device
        // keeps them between runs.
        public static IEnumerable<KeyValuePair<string, string>> All => prefs;

        public static void Open(string path)
        {
            file = path;
            if (!File.Exists(path)) return;
            foreach (var line in File.ReadAllLines(path))
            {
                int split = line.IndexOf('=');
                if (split > 0) prefs[line.Substring(0, split)] = line.Substring(split + 1);
            }
        }

        public static void Save()
        {
            if (file != null) File.WriteAllLines(file, prefs.Select(p => p.Key + "=" + p.Value));
        }
    }

    public static class Debug
    {
        public static void Log(object message) => Console.WriteLine(message);
        public static void LogException(Exception exception) => Console.WriteLine($"{exception.GetType().Name}: {exception.Message}");
    }

    public static class Screen
    {
        // -2: the system's own setting, until a script changes it.
        public static int sleepTimeout { get; set; } = -2;
    }

    public static class SleepTimeout
    {
        public const int NeverSleep = -1;
    }

    public static class QualitySettings
    {
        static int level;
        public static void SetQualityLevel(int index) => level = index;
        public static int GetQualityLevel() => level;
    }

    public static class Application
    {
        public static event Action quitting;
        /// <summary>
        /// Only raises quitting; the process goes on until the host stops reading, whereas Unity's
        /// player closes the application.
        /// </summary>
        public static void Quit() => quitting?.Invoke();
    }

    public static class Random
    {
        static readonly System.Random random = new System.Random();
        public static int Range(int minInclusive, int maxExclusive) => random.Next(minInclusive, maxExclusive);
    }

    public struct Vector2
    {
        public float x, y;
        public Vector2(float x, float y) { this.x = x; this.y = y; }
        public override string ToString() => $"({x:F2}, {y:F2})";
    }

    public struct Vector3
    {
        public float x, y, z;
        public Vector3(float x, float y, float z) { this.x = x; this.y = y; this.z = z; }
    }

    public class AnimationCurve
    {
        float timeStart, valueStart, timeEnd, valueEnd;

        public static AnimationCurve Linear(float timeStart, float valueStart, float timeEnd, float valueEnd) =>
            new AnimationCurve { timeStart = timeStart, valueStart = valueStart, timeEnd = timeEnd, valueEnd = valueEnd };

        public float Evaluate(float time) =>
            valueStart + (valueEnd - valueStart) * Math.Clamp((time - timeStart) / (timeEnd - timeStart), 0, 1);
    }

    public class AudioClip : Object { }

    public class AudioSource : Behaviour
    {
        public bool mute;
        public float volume = 1;
        /// <summary>
        /// Plays no sound: it prints the clip name and volume, even when mute is set.
        /// </summary>
        public void PlayOneShot(AudioClip clip) => Console.WriteLine($"sound {clip.name} at volume {volume}");
    }

    public class Material : Object
    {
        readonly Dictionary<string, Vector2> offsets = new Dictionary<string, Vector2>();
        public void SetTextureOffset(string name, Vector2 value) => offsets[name] = value;
        public Vector2 GetTextureOffset(string name) => offsets.TryGetValue(name, out var value) ? value : new Vector2();
    }

    public class Renderer : Component
    {
        /// <summary>
        /// Each renderer returns its one material as is; in Unity, the material getter makes an
        /// instance of the shared material on first access.
        /// </summary>
        public Material material = new Material();
    }

    public class HideInInspector : Attribute { }

    public class RequireComponent : Attribute
    {
        internal readonly Type type;
        public RequireComponent(Type requiredComponent) => type = requiredComponent;
    }
}
