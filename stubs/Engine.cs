// Stand-in for the Unity engine: only the members the game's scripts call, plus a player loop that a
// host drives one frame at a time. No renderer, window or sound device: frames are kept as lines.
using System.Collections;
using System.Reflection;

namespace UnityEngine;

public class GameObject
{
    public string name;
    internal readonly List<Component> components = new();
    public GameObject(string name) { this.name = name; Player.objects.Add(this); }
    public T AddComponent<T>() where T : Component, new()
    {
        var c = new T { gameObject = this };
        components.Add(c);
        return c;
    }
    public T GetComponent<T>() where T : Component => components.OfType<T>().FirstOrDefault();
    public static GameObject Find(string name) => Player.objects.Find(o => o.name == name);
    public void SendMessage(string method)
    {
        foreach (var b in components.OfType<MonoBehaviour>()) Player.Call(b, method);
    }
}

public class Component
{
    public GameObject gameObject;
    public T GetComponent<T>() where T : Component => gameObject.GetComponent<T>();
}

public class MonoBehaviour : Component
{
    internal bool started;
    public void StartCoroutine(IEnumerator routine) => Player.Resume(routine);
}

public class AudioSource : Component
{
    public bool isPlaying;
    public void Play() { isPlaying = true; Console.WriteLine("audio: play"); }
    public void Stop() { isPlaying = false; Console.WriteLine("audio: stop"); }
}

/// <summary>A blank placeholder: a name to print and a size, no pixels.</summary>
public class Texture { public string name; public int width, height; }
public class GUIStyle { public string name; }
public class WaitForSeconds { internal float seconds; public WaitForSeconds(float seconds) => this.seconds = seconds; }
public enum KeyCode { Escape }

public struct Vector3
{
    public float x, y, z;
    public Vector3(float x, float y, float z) { this.x = x; this.y = y; this.z = z; }
}

/// <summary>Rotation is not modelled: GUI.matrix only translates and scales.</summary>
public struct Quaternion { public static Quaternion identity; }

public struct Matrix4x4
{
    internal Vector3 t, s;
    public static Matrix4x4 TRS(Vector3 pos, Quaternion q, Vector3 s) => new() { t = pos, s = s };
}

public struct Rect
{
    public float x, y, width, height;
    public Rect(float x, float y, float width, float height) { this.x = x; this.y = y; this.width = width; this.height = height; }
}

public static class Screen { public static int width = 1280, height = 800; }
public static class Time { public static float timeScale = 1; }
public static class Debug { public static void Log(object message) => Console.WriteLine(message); }

public static class Input
{
    internal static KeyCode? down;
    public static bool GetKeyDown(KeyCode key) => down == key;
}

/// <summary>Saved as one key=value a line in the file at path, so values last from run to run.</summary>
public static class PlayerPrefs
{
    public static string path = "PlayerPrefs.txt";
    static Dictionary<string, int> Read() => File.Exists(path)
        ? File.ReadAllLines(path).Select(l => l.Split('=')).ToDictionary(p => p[0], p => int.Parse(p[1]))
        : new();
    public static int GetInt(string key, int defaultValue = 0) => Read().GetValueOrDefault(key, defaultValue);
    public static void SetInt(string key, int value)
    {
        var prefs = Read();
        prefs[key] = value;
        File.WriteAllLines(path, prefs.Select(p => $"{p.Key}={p.Value}"));
    }
}

public static class Application
{
    public static void OpenURL(string url) => Console.WriteLine("open url: " + url);
    public static void Quit() => Player.quit = true;
    public static void LoadLevel(int index) => Player.next = index;
}

public static class GUI
{
    public static Matrix4x4 matrix = Matrix4x4.TRS(new Vector3(0, 0, 0), Quaternion.identity, new Vector3(1, 1, 1));
    internal static (float x, float y)? click;

    public static void DrawTexture(Rect r, Texture t) => Draw("texture " + t.name, r);
    public static void Label(Rect r, string text, GUIStyle s) => Draw($"label {s.name} \"{text}\"", r);
    public static bool Button(Rect r, string text, GUIStyle s)
    {
        r = Draw($"button {s.name} \"{text}\"", r);
        if (click is not (float x, float y) || x < r.x || y < r.y || x >= r.x + r.width || y >= r.y + r.height) return false;
        click = null;
        return true;
    }

    // Maps the rect to screen pixels and keeps it as this frame's line.
    static Rect Draw(string what, Rect r)
    {
        var (t, s) = (matrix.t, matrix.s);
        r = new Rect(r.x * s.x + t.x, r.y * s.y + t.y, r.width * s.x, r.height * s.y);
        Player.drawn.Add(FormattableString.Invariant($"{what} {r.x},{r.y},{r.width},{r.height}"));
        return r;
    }
}

/// <summary>The player loop, driven by the host one frame at a time.</summary>
public static class Player
{
    /// <summary>Game seconds a frame lasts at timeScale 1.</summary>
    public const float step = 1 / 32f;
    static float time;
    public static bool quit;
    /// <summary>Builds scene i's objects; registered by the host.</summary>
    public static Action<int> scenes;
    /// <summary>What the last frame drew.</summary>
    public static readonly List<string> drawn = new();
    internal static readonly List<GameObject> objects = new();
    internal static int? next;
    static readonly List<(IEnumerator routine, float until)> routines = new();

    public static void Load(int index)
    {
        objects.Clear();
        routines.Clear();
        Console.WriteLine("scene " + index);
        scenes(index);
    }

    public static void Frame(KeyCode? key = null, (float, float)? click = null)
    {
        (Input.down, GUI.click) = (key, click);
        drawn.Clear();
        var behaviours = objects.SelectMany(o => o.components).OfType<MonoBehaviour>().ToList();
        foreach (var b in behaviours)
        {
            if (!b.started) { b.started = true; Call(b, "Start"); }
            Call(b, "Update");
        }
        foreach (var r in routines.ToList())
            if (r.until <= time) { routines.Remove(r); Resume(r.routine); }
        foreach (var b in behaviours) Call(b, "OnGUI");
        time += step * Time.timeScale;
        if (next is int n) { next = null; Load(n); }
    }

    // Calls a script's method by name, as Unity does; one that returns IEnumerator runs as a coroutine.
    internal static void Call(MonoBehaviour b, string method)
    {
        var m = b.GetType().GetMethod(method, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic, Type.EmptyTypes);
        if (m?.Invoke(b, null) is IEnumerator routine) Resume(routine);
    }

    // Runs the coroutine up to its next yield.
    internal static void Resume(IEnumerator routine)
    {
        if (routine.MoveNext()) routines.Add((routine, time + (routine.Current is WaitForSeconds w ? w.seconds : 0)));
    }
}
