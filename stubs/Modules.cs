// Stand-in for Unity's modules that src/ uses beside the core: UnityEvents, the NavMeshAgent, the UI
// Button, the pointer events and the SceneManager.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine.Events
{
    // Holds the listeners that a scene file would hold: a target object, a public method by name
    // and, if given, the arguments set in the inspector; otherwise the event's own argument.
    [Serializable]
    public abstract class UnityEventBase
    {
        [Serializable]
        private class Call
        {
            public Object target;
            public string method;
            public object[] args;
        }

        private readonly List<Call> calls = new();

        // Host only.
        public void AddPersistentListener(Object target, string methodName, params object[] args) => calls.Add(new Call { target = target, method = methodName, args = args });

        protected void Fire(params object[] eventArgs)
        {
            foreach (Call call in calls.ToArray())
            {
                if (call.target == null) continue;
                object[] args = call.args.Length > 0 ? call.args : eventArgs;
                MethodInfo method = call.target.GetType().GetMethods().FirstOrDefault(m => m.Name == call.method && Fits(m.GetParameters(), args))
                    ?? call.target.GetType().GetMethod(call.method, Type.EmptyTypes);
                method.Invoke(call.target, BindingFlags.DoNotWrapExceptions, null, method.GetParameters().Length == 0 ? null : args, null);
            }
        }

        private static bool Fits(ParameterInfo[] parameters, object[] args) =>
            parameters.Length == args.Length && parameters.Zip(args).All(p => p.Second == null || p.First.ParameterType.IsInstanceOfType(p.Second));
    }

    [Serializable]
    public class UnityEvent : UnityEventBase
    {
        public void Invoke() => Fire();
    }

    [Serializable]
    public class UnityEvent<T0> : UnityEventBase
    {
        public void Invoke(T0 arg0) => Fire(arg0);
    }
}

namespace UnityEngine.AI
{
    // Walks straight to its destination at its speed, on scaled time; there is no nav mesh.
    public class NavMeshAgent : Behaviour
    {
        public Vector3 velocity;
        // As in Unity, setting the destination of a destroyed agent throws.
        public Vector3 destination { get; set => field = destroyed ? throw new ObjectDisposedException(name) : value; }
        public float speed = 3.5f;
        public bool updateRotation = true, updateUpAxis = true;

        private void Update()
        {
            Vector3 offset = destination - transform.position;
            float reach = speed * Time.deltaTime;
            Vector3 step = offset.magnitude <= reach ? offset : offset.normalized * reach;
            transform.position += step;
            velocity = Time.deltaTime > 0 ? step / Time.deltaTime : Vector3.zero;
        }
    }
}

namespace UnityEngine.EventSystems
{
    public class PointerEventData { }

    public interface IPointerEnterHandler { void OnPointerEnter(PointerEventData eventData); }
    public interface IPointerDownHandler { void OnPointerDown(PointerEventData eventData); }
    public interface IPointerUpHandler { void OnPointerUp(PointerEventData eventData); }
    public interface IPointerClickHandler { void OnPointerClick(PointerEventData eventData); }

    public static class EventSystem
    {
        // Host only: the pointer enters the object, presses and releases on it; each handler on it
        // gets those events.
        public static void Click(GameObject target)
        {
            PointerEventData data = new();
            foreach (Component handler in target.components.ToArray()) (handler as IPointerEnterHandler)?.OnPointerEnter(data);
            foreach (Component handler in target.components.ToArray()) (handler as IPointerDownHandler)?.OnPointerDown(data);
            foreach (Component handler in target.components.ToArray()) (handler as IPointerUpHandler)?.OnPointerUp(data);
            foreach (Component handler in target.components.ToArray()) (handler as IPointerClickHandler)?.OnPointerClick(data);
        }
    }
}

namespace UnityEngine.UI
{
    public class Button : MonoBehaviour, EventSystems.IPointerClickHandler
    {
        public Events.UnityEvent onClick = new();

        public void OnPointerClick(EventSystems.PointerEventData eventData) => onClick.Invoke();
    }
}

namespace UnityEngine.SceneManagement
{
    public enum LoadSceneMode { Single, Additive }

    // Scenes are registered by the host; a load happens at the start of the next frame.
    public static class SceneManager
    {
        private static readonly List<(string name, Action build)> scenes = new();
        internal static (Action, LoadSceneMode)? pending;

        // Host only: the next build index gets the scene that build makes.
        public static void AddScene(string sceneName, Action build) => scenes.Add((sceneName, build));

        public static void LoadScene(string sceneName, LoadSceneMode mode = LoadSceneMode.Single) => pending = (scenes.Find(s => s.name == sceneName).build, mode);

        public static void LoadScene(int sceneBuildIndex, LoadSceneMode mode = LoadSceneMode.Single) => pending = (scenes[sceneBuildIndex].build, mode);
    }
}
