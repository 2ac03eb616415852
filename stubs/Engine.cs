// Stand-in for Unity's player loop, driven by the host (example/ or a test): Frame() runs one frame
// of 1/60 s; scenes come from SceneManager. Messages are found by name, as Unity does.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using UnityEngine.SceneManagement;
using DG.Tweening;

namespace UnityEngine;

public static class Engine
{
    private const BindingFlags Members = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic;

    private class Routine(MonoBehaviour owner, IEnumerator steps)
    {
        public MonoBehaviour owner = owner;
        public IEnumerator steps = steps;
        public int frame;
        public float time;
    }

    internal static readonly List<Object> doomed = new();
    private static readonly List<GameObject> live = new();
    private static readonly List<Routine> routines = new();
    private static readonly Dictionary<(Type, string), MethodInfo> messages = new();
    private static List<GameObject> building;
    private static float fixedTime;
    private static int frameCount;

    internal static List<T> Live<T>() => live.Where(g => g.activeInHierarchy).SelectMany(g => g.components.OfType<T>()).ToList();

    internal static object Send(Component component, string message, params object[] args)
    {
        Type type = component.GetType();
        if (!messages.TryGetValue((type, message), out MethodInfo method)) messages[(type, message)] = method = type.GetMethod(message, Members);
        return method == null || component.destroyed ? null : method.Invoke(component, BindingFlags.DoNotWrapExceptions, null, args, null);
    }

    internal static void SendAll(GameObject gameObject, string message, params object[] args)
    {
        foreach (Component component in gameObject.components.ToArray()) Send(component, message, args);
    }

    internal static void Created(GameObject gameObject)
    {
        if (building != null) building.Add(gameObject);
        else Enter(new() { gameObject });
    }

    private static IEnumerable<FieldInfo> FieldsOf(Type type) => type == null ? [] : type.GetFields(Members | BindingFlags.DeclaredOnly).Concat(FieldsOf(type.BaseType));

    // Unity's defaults: a null array, UnityEvent or [Serializable] class in a serialized field
    // becomes an empty one.
    internal static object FillDefaults(object target)
    {
        foreach (FieldInfo field in FieldsOf(target.GetType()).Where(f => f.GetValue(target) == null && (f.IsPublic || f.IsDefined(typeof(SerializeField)))))
        {
            Type type = field.FieldType;
            if (type.IsArray) field.SetValue(target, Array.CreateInstance(type.GetElementType(), 0));
            else if (type.IsClass && type.IsSerializable && type != typeof(string)) field.SetValue(target, FillDefaults(Activator.CreateInstance(type)));
        }
        return target;
    }

    internal static void Awaken(Component component)
    {
        Send(component, "Awake");
        if (component is Behaviour behaviour && behaviour.isActiveAndEnabled) Send(behaviour, "OnEnable");
    }

    // Puts objects in play (not a prefab's): all get Awake and OnEnable, in order.
    private static void Enter(List<GameObject> gameObjects)
    {
        gameObjects = gameObjects.Where(g => !g.transform.root.gameObject.isPrefab).ToList();
        gameObjects.ForEach(g => g.inPlay = true);
        live.AddRange(gameObjects);
        foreach (Component component in gameObjects.SelectMany(g => g.components.ToArray())) Awaken(component);
    }

    // Runs to the first yield now; then null waits a frame and WaitForSeconds scaled time.
    internal static void StartCoroutine(MonoBehaviour owner, IEnumerator steps)
    {
        Routine routine = new(owner, steps);
        routines.Add(routine);
        Step(routine);
    }

    private static void Step(Routine routine)
    {
        if (!routine.steps.MoveNext())
        {
            routines.Remove(routine);
            return;
        }
        routine.frame = frameCount + 1;
        routine.time = routine.steps.Current is WaitForSeconds wait ? Time.time + wait.seconds : 0;
    }

    // Copies the prefab's objects and components; a reference to anything inside it, also in
    // an array, a [Serializable] field or a UnityEvent listener, points at the copy.
    internal static GameObject Instantiate(GameObject original, Vector3 position, Quaternion rotation)
    {
        Dictionary<Object, Object> copies = new();
        void Collect(GameObject gameObject)
        {
            copies[gameObject] = gameObject.Clone();
            gameObject.components.ForEach(c => copies[c] = c.Clone());
            gameObject.transform.children.ForEach(t => Collect(t.gameObject));
        }
        Collect(original);
        foreach (Object copy in copies.Values) Remap(copy, copies);

        GameObject root = (GameObject)copies[original];
        root.isPrefab = false;
        root.transform.localPosition = position;
        root.transform.rotation = rotation;
        Enter(copies.Values.OfType<GameObject>().ToList());
        return root;
    }

    private static void Remap(object target, Dictionary<Object, Object> copies)
    {
        foreach (FieldInfo field in FieldsOf(target.GetType())) field.SetValue(target, Copy(field.GetValue(target), copies));
    }

    private static object Copy(object value, Dictionary<Object, Object> copies)
    {
        if (value is Object obj) return copies.GetValueOrDefault(obj, obj);
        if (value is Array array)
        {
            array = (Array)array.Clone();
            for (int i = 0; i < array.Length; i++) array.SetValue(Copy(array.GetValue(i), copies), i);
            return array;
        }
        if (value is null or string or Delegate || !value.GetType().IsClass || !value.GetType().IsSerializable) return value;
        object copy = typeof(object).GetMethod("MemberwiseClone", Members).Invoke(value, null);
        Remap(copy, copies);
        return copy;
    }

    private static void Kill(Object obj)
    {
        if (obj.destroyed) return;
        if (obj is GameObject gameObject)
        {
            gameObject.transform.children.ToList().ForEach(t => Kill(t.gameObject));
            gameObject.transform.SetParent(null);
            gameObject.components.ToList().ForEach(Kill);
            live.Remove(gameObject);
        }
        else if (obj is Component component)
        {
            if (component is Behaviour behaviour && behaviour.isActiveAndEnabled) Send(behaviour, "OnDisable");
            Send(component, "OnDestroy");
            component.gameObject.components.Remove(component);
        }
        obj.destroyed = true;
    }

    // A single load first removes all but DontDestroyOnLoad objects and restarts level time.
    // The scene's objects wake once all are built.
    private static void Load(Action build, LoadSceneMode mode)
    {
        if (mode == LoadSceneMode.Single)
        {
            live.Where(g => !g.transform.root.gameObject.dontDestroyOnLoad).ToList().ForEach(Kill);
            Time.levelLoadTime = Time.time;
        }
        building = new();
        build();
        List<GameObject> built = building;
        building = null;
        Enter(built);
    }

    // Host only: nothing in play and time at zero, as when the game starts.
    public static void Reset()
    {
        live.ToList().ForEach(Kill);
        routines.Clear();
        doomed.Clear();
        DOTween.tweens.Clear();
        SceneManager.pending = null;
        Time.time = Time.levelLoadTime = fixedTime = 0;
        Time.timeScale = 1;
        Input.axes.Clear();
    }

    // Host only: one frame. A pending scene load; Start; FixedUpdate and physics at fixed
    // steps up to this frame's time; Update; coroutines; tweens; then what was destroyed goes,
    // released buttons clear and time moves on.
    public static void Frame()
    {
        if (SceneManager.pending is (Action build, LoadSceneMode mode))
        {
            SceneManager.pending = null;
            Load(build, mode);
        }

        StartAll();
        while (fixedTime + Time.fixedDeltaTime <= Time.time)
        {
            fixedTime += Time.deltaTime = Time.fixedDeltaTime;
            Broadcast("FixedUpdate");
            Physics2D.Step(Time.fixedDeltaTime);
        }
        Time.unscaledDeltaTime = 1 / 60f;
        Time.deltaTime = Time.unscaledDeltaTime * Time.timeScale;
        StartAll();
        Broadcast("Update");

        foreach (Routine routine in routines.ToArray())
        {
            if (routine.owner.destroyed) routines.Remove(routine);
            else if (frameCount >= routine.frame && Time.time >= routine.time) Step(routine);
        }
        DOTween.Update(Time.deltaTime);

        doomed.ToList().ForEach(Kill);
        doomed.Clear();
        Input.buttonsUp.Clear();
        frameCount++;
        Time.time += Time.deltaTime;
    }

    // Each behaviour in play gets Start before its first Update or FixedUpdate; an IEnumerator
    // Start runs as a coroutine.
    private static void StartAll()
    {
        foreach (Behaviour behaviour in Live<Behaviour>().Where(b => b.enabled && !b.started && !b.destroyed))
        {
            behaviour.started = true;
            if (Send(behaviour, "Start") is IEnumerator steps) StartCoroutine((MonoBehaviour)behaviour, steps);
        }
    }

    private static void Broadcast(string message)
    {
        foreach (Behaviour behaviour in Live<Behaviour>().Where(b => b.enabled && b.started && !b.destroyed)) Send(behaviour, message);
    }
}
