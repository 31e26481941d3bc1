// Stand-in for the Unity engine (not on these machines): value types, time, logging, settings,
// resources and the components that the game's scripts use, with only the members they call.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;

namespace UnityEngine;

public struct Vector2
{
    public float x, y;
    public Vector2(float x, float y) { this.x = x; this.y = y; }
    public static implicit operator Vector3(Vector2 v) => new Vector3(v.x, v.y, 0);
}

public struct Vector3
{
    public float x, y, z;
    public Vector3(float x, float y, float z) { this.x = x; this.y = y; this.z = z; }
    public static Vector3 Lerp(Vector3 a, Vector3 b, float t) => new Vector3(Mathf.Lerp(a.x, b.x, t), Mathf.Lerp(a.y, b.y, t), Mathf.Lerp(a.z, b.z, t));
}

public struct Quaternion
{
    public static Quaternion identity => new Quaternion();
}

public struct Color
{
    public float r, g, b, a;
    public Color(float r, float g, float b, float a) { this.r = r; this.g = g; this.b = b; this.a = a; }
}

public struct Rect
{
    public float width;
}

public static class Mathf
{
    public static float Lerp(float a, float b, float t) => a + (b - a) * Clamp(t, 0f, 1f);
    public static float Clamp(float value, float min, float max) => Math.Min(Math.Max(value, min), max);
}

public static class Time
{
    public static float time { get; internal set; }
    /// <summary>
    /// Every frame lasts a fixed 0.02 seconds here, whereas Unity's deltaTime is the measured
    /// length of the last frame.
    /// </summary>
    public static float deltaTime => 0.02f;
}

public class WaitForSeconds
{
    internal float seconds;
    public WaitForSeconds(float seconds) => this.seconds = seconds;
}

public static class Debug
{
    public static void Log(object message) => Console.WriteLine(message);
    public static void LogError(object message) => Console.WriteLine("Error: " + message);
}

[AttributeUsage(AttributeTargets.Field)]
public class SerializeFieldAttribute : Attribute { }

public static class Application
{
    // UNITY_PERSISTENT_DATA_PATH points it elsewhere, as the tests do.
    public static string persistentDataPath => Environment.GetEnvironmentVariable("UNITY_PERSISTENT_DATA_PATH")
        ?? Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData), "VisualNovel");
}

// Kept in a file under persistentDataPath, read back at the next start.
public static class PlayerPrefs
{
    static string s_file;
    static Dictionary<string, float> s_values;

    static Dictionary<string, float> Values
    {
        get
        {
            string file = Path.Combine(Application.persistentDataPath, "PlayerPrefs.txt");
            if (file != s_file)
            {
                s_file = file;
                s_values = new Dictionary<string, float>();
                foreach (string line in File.Exists(file) ? File.ReadAllLines(file) : new string[0])
                {
                    int split = line.LastIndexOf('=');
                    s_values[line.Substring(0, split)] = float.Parse(line.Substring(split + 1), CultureInfo.InvariantCulture);
                }
            }
            return s_values;
        }
    }

    public static float GetFloat(string key) => Values.TryGetValue(key, out float value) ? value : 0f;
    public static void SetFloat(string key, float value) => Values[key] = value;

    public static void Save()
    {
        var lines = new List<string>();
        foreach (KeyValuePair<string, float> pair in Values)
            lines.Add(pair.Key + "=" + pair.Value.ToString("R", CultureInfo.InvariantCulture));
        Directory.CreateDirectory(Application.persistentDataPath);
        File.WriteAllLines(s_file, lines);
    }
}

public static class Screen
{
    // The player keeps its screen mode with the PlayerPrefs.
    public static bool fullScreen
    {
        get => PlayerPrefs.GetFloat("Screenmanager Fullscreen mode") == 1f;
        // Only the stored value changes, with no window switching mode, unlike Unity.
        set => PlayerPrefs.SetFloat("Screenmanager Fullscreen mode", value ? 1f : 0f);
    }
}

public class Sprite : Object { }

public static class Resources
{
    // A Sprite named after the file where Resources/<path>.png exists beside the program.
    public static Object Load(string path, Type systemTypeInstance)
    {
        string file = Path.Combine(AppContext.BaseDirectory, "Resources", path + ".png");
        // The requested type is ignored and a Sprite always comes back, whereas Unity returns only
        // an asset of that type.
        return File.Exists(file) ? new Sprite { name = Path.GetFileName(path) } : null;
    }
}

public class SpriteRenderer : Component
{
    public Sprite sprite;
    public Color color = new Color(1, 1, 1, 1);
}

public class AudioSource : Behaviour
{
    public float volume = 1f;
}
