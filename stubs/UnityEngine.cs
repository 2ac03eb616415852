// Stand-in for the Unity engine's scripting classes: only the members src/ calls, plus the few the
// host (example/ or a test) uses to build a scene and feed input. Engine.cs runs the player loop.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine;

public class Object
{
    internal bool destroyed;

    public virtual string name { get; set; }

    public static bool operator ==(Object a, Object b) => a is null || a.destroyed ? b is null || b.destroyed : ReferenceEquals(a, b);
    public static bool operator !=(Object a, Object b) => !(a == b);

    // Takes effect at the end of the frame.
    public static void Destroy(Object obj) => Engine.doomed.Add(obj);

    public static GameObject Instantiate(GameObject original, Vector3 position, Quaternion rotation) => Engine.Instantiate(original, position, rotation);

    /// <summary>
    /// Casts to GameObject, so a component throws here, unlike Unity, which keeps that component's
    /// object.
    /// </summary>
    public static void DontDestroyOnLoad(Object target) => ((GameObject)target).transform.root.gameObject.dontDestroyOnLoad = true;

    internal Object Clone() => (Object)MemberwiseClone();

}

public class ScriptableObject : Object { }

public class GameObject : Object
{
    internal readonly List<Component> components = new();
    internal bool inPlay, dontDestroyOnLoad;

    // Host only: a prefab and its children stay out of play; Instantiate copies them.
    public bool isPrefab;

    public int layer;
    public Transform transform;
    public bool activeSelf { get; private set; } = true;
    public bool activeInHierarchy => activeSelf && (transform.parent == null || transform.parent.gameObject.activeInHierarchy);

    public GameObject(string name = "GameObject")
    {
        this.name = name;
        transform = AddComponent<Transform>();
        Engine.Created(this);
    }

    // Public and [SerializeField] fields left null get Unity's defaults; in play the component
    // wakes at once, in a scene being built once the build is done.
    public T AddComponent<T>() where T : Component, new()
    {
        T component = new() { gameObject = this };
        Engine.FillDefaults(component);
        components.Add(component);
        if (inPlay) Engine.Awaken(component);
        return component;
    }

    public T GetComponent<T>() => components.OfType<T>().FirstOrDefault();

    /// <summary>
    /// No OnEnable or OnDisable is sent here, unlike Unity, which sends them to the object's
    /// enabled behaviours when its active state changes.
    /// </summary>
    public void SetActive(bool value) => activeSelf = value;
}

public class Component : Object
{
    public GameObject gameObject { get; internal set; }
    public Transform transform => gameObject.transform;
    public override string name { get => gameObject.name; set => gameObject.name = value; }
    public T GetComponent<T>() => gameObject.GetComponent<T>();
    public bool TryGetComponent<T>(out T component) => (component = GetComponent<T>()) != null;
}

public class Behaviour : Component
{
    private bool on = true;
    internal bool started;

    public bool enabled
    {
        get => on;
        set
        {
            if (on == value) return;
            on = value;
            if (gameObject.inPlay && gameObject.activeInHierarchy) Engine.Send(this, value ? "OnEnable" : "OnDisable");
        }
    }

    public bool isActiveAndEnabled => on && !destroyed && gameObject.activeInHierarchy;
}

public class MonoBehaviour : Behaviour
{
    // Runs as a coroutine, on scaled time.
    public void Invoke(string methodName, float time) => Engine.StartCoroutine(this, InvokeLater(methodName, time));

    private IEnumerator InvokeLater(string methodName, float time)
    {
        yield return new WaitForSeconds(time);
        Engine.Send(this, methodName);
    }
}

public class WaitForSeconds
{
    internal readonly float seconds;
    public WaitForSeconds(float seconds) => this.seconds = seconds;
}

// A child follows its parent's position; rotation and scale are the object's own.
public class Transform : Component
{
    public Vector3 localPosition;
    public Quaternion rotation = Quaternion.identity;
    public Vector3 localScale = Vector3.one;
    internal readonly List<Transform> children = new();

    public Transform parent { get; private set; }
    public Transform root => parent == null ? this : parent.root;

    public Vector3 position
    {
        get => parent == null ? localPosition : parent.position + localPosition;
        set => localPosition = parent == null ? value : value - parent.position;
    }

    public void SetParent(Transform newParent)
    {
        Vector3 world = position;
        parent?.children.Remove(this);
        parent = newParent;
        newParent?.children.Add(this);
        position = world;
    }

    public void LookAt(Vector3 worldPosition) => rotation = Quaternion.LookRotation(worldPosition - position, Vector3.up);
}

public class RectTransform : Transform
{
    public Vector2 sizeDelta;
}

public class SerializeField : Attribute { }
public class SpaceAttribute : Attribute { }
public class RequireComponent(Type type) : Attribute { }
public class RangeAttribute(float min, float max) : Attribute { }
public class MinAttribute(float min) : Attribute { }
public class CreateAssetMenu : Attribute { public string fileName, menuName; }

public static class Time
{
    public static float time, deltaTime, unscaledDeltaTime, timeScale = 1;
    public const float fixedDeltaTime = .02f;
    internal static float levelLoadTime;

    public static float timeSinceLevelLoad => time - levelLoadTime;
}

// The host sets the axes, the buttons released this frame and the pointer.
public static class Input
{
    public static Vector3 mousePosition;
    public static readonly Dictionary<string, float> axes = new();
    public static readonly HashSet<string> buttonsUp = new();

    /// <summary>
    /// An axis or button that the host has not set reads as 0 or false here, unlike Unity's Input
    /// Manager, which throws an ArgumentException for a name that is not set up.
    /// </summary>
    public static float GetAxisRaw(string axisName) => axes.GetValueOrDefault(axisName);
    public static bool GetButtonUp(string buttonName) => buttonsUp.Contains(buttonName);
}

public static class Screen
{
    public static int width = 1920, height = 1080;
}

public static class Random
{
    private static System.Random random = new();

    public static void InitState(int seed) => random = new System.Random(seed);
    public static float value => random.NextSingle();
    public static int Range(int minInclusive, int maxExclusive) => maxExclusive > minInclusive ? random.Next(minInclusive, maxExclusive) : minInclusive;
    /// <summary>
    /// Neither value nor this method reaches the upper end here, since NextSingle stays below 1,
    /// whereas Unity includes it.
    /// </summary>
    public static float Range(float min, float max) => min + (max - min) * value;

    // Uniform over all rotations (Shoemake's method).
    public static Quaternion rotationUniform
    {
        get
        {
            float u = value, a = 2 * MathF.PI * value, b = 2 * MathF.PI * value;
            float s = MathF.Sqrt(1 - u), t = MathF.Sqrt(u);
            return new(s * MathF.Sin(a), s * MathF.Cos(a), t * MathF.Sin(b), t * MathF.Cos(b));
        }
    }
}

public enum LogType { Error, Assert, Warning, Log, Exception }

public static class Application
{
    public delegate void LogCallback(string condition, string stackTrace, LogType type);

    public static event LogCallback logMessageReceived;

    /// <summary>
    /// The stack trace is always empty here, unlike Unity.
    /// </summary>
    internal static void Log(object message, LogType type) => logMessageReceived?.Invoke(message?.ToString(), "", type);
}

public static class Debug
{
    public static void Log(object message, Object context = null) => Application.Log(message, LogType.Log);
    public static void LogWarning(object message, Object context = null) => Application.Log(message, LogType.Warning);
    public static void LogError(object message, Object context = null) => Application.Log(message, LogType.Error);
}

// Orthographic, looking along +z with no rotation.
public class Camera : Behaviour
{
    public float orthographicSize = 5;

    public static Camera main => Engine.Live<Camera>().FirstOrDefault();

    public Vector3 ScreenToWorldPoint(Vector3 position)
    {
        float aspect = (float)Screen.width / Screen.height;
        return transform.position + new Vector3(
            (position.x / Screen.width * 2 - 1) * orthographicSize * aspect,
            (position.y / Screen.height * 2 - 1) * orthographicSize,
            position.z);
    }
}

public class AudioClip : Object { }

// Keeps what it played; its time runs on while playing, unscaled, as audio does.
public class AudioSource : Behaviour
{
    public AudioClip clip;
    public float time;
    public bool isPlaying;
    public readonly List<AudioClip> played = new();

    public void Play()
    {
        isPlaying = true;
        played.Add(clip);
    }

    public void PlayOneShot(AudioClip clip, float volumeScale = 1) => played.Add(clip);

    private void Update()
    {
        if (isPlaying) time += Time.unscaledDeltaTime;
    }
}

public class Animator : Behaviour { }

public struct Color
{
    public float r, g, b, a;
    public Color(float r, float g, float b, float a = 1) { this.r = r; this.g = g; this.b = b; this.a = a; }
    public static Color white => new(1, 1, 1);
    /// <summary>
    /// t is not clamped here, unlike Unity's Color.Lerp, which clamps it to 0..1.
    /// </summary>
    public static Color Lerp(Color x, Color y, float t) => new(x.r + (y.r - x.r) * t, x.g + (y.g - x.g) * t, x.b + (y.b - x.b) * t, x.a + (y.a - x.a) * t);
}

public struct GradientColorKey
{
    public Color color;
    public float time;
    public GradientColorKey(Color color, float time) { this.color = color; this.time = time; }
}

[Serializable]
public class Gradient
{
    public GradientColorKey[] colorKeys = { };

    // Blends the two keys around time; before the first or after the last key it holds.
    public Color Evaluate(float time)
    {
        GradientColorKey[] keys = colorKeys.OrderBy(k => k.time).ToArray();
        if (keys.Length == 0) return Color.white;
        int next = Array.FindIndex(keys, k => k.time >= time);
        if (next <= 0) return keys[next == 0 ? 0 : ^1].color;
        GradientColorKey before = keys[next - 1], after = keys[next];
        return Color.Lerp(before.color, after.color, (time - before.time) / (after.time - before.time));
    }
}

public class Material : Object
{
    public Color color = Color.white;
}

public class Renderer : Component
{
    private Material instance;

    // Each renderer gets its own material on first use.
    public Material material => instance ??= new Material();
}
