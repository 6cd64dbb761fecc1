// Stand-in for the Unity engine, not the engine: only what src/ and the console host call.
// It runs the scripts' messages, Invoke and coroutines frame by frame on a simulated clock.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using UnityEngine.SceneManagement;

namespace UnityEngine
{
    public class Object
    {
        public string name;
        internal bool destroyed;

        // As in the engine, a destroyed object compares equal to null.
        static bool Dead(Object o) => o is null || o.destroyed || o is Component c && c.gameObject.destroyed;
        public static bool operator ==(Object a, Object b) => Dead(a) || Dead(b) ? Dead(a) && Dead(b) : ReferenceEquals(a, b);
        public static bool operator !=(Object a, Object b) => !(a == b);

        /// <summary>
        /// Destruction takes effect at once here, unlike Unity, which destroys the object at the
        /// end of the current frame.
        /// </summary>
        public static void Destroy(Object obj)
        {
            obj.destroyed = true;
            Engine.objects.Remove(obj as GameObject);
        }

        public static void DontDestroyOnLoad(Object target) => ((GameObject)target).kept = true;
    }

    public class GameObject : Object
    {
        public string tag;
        internal bool kept;
        internal readonly List<Component> components = new List<Component>();
        public bool activeSelf { get; private set; } = true;

        public GameObject(string name)
        {
            this.name = name;
            Engine.objects.Add(this);
        }

        public void SetActive(bool value)
        {
            activeSelf = value;
            if (value) Engine.Wake(this);
        }

        /// <summary>
        /// No Awake is sent here, unlike Unity, which calls Awake on an added script at once when
        /// its object is active; here Awake waits for SetActive(true) or a scene load.
        /// </summary>
        public Component AddComponent(Type componentType)
        {
            var component = (Component)Activator.CreateInstance(componentType);
            component.gameObject = this;
            components.Add(component);
            return component;
        }

        public T AddComponent<T>() where T : Component => (T)AddComponent(typeof(T));
        public T GetComponent<T>() => components.OfType<T>().FirstOrDefault();
        public static GameObject Find(string name) => Engine.objects.FirstOrDefault(o => o.activeSelf && o.name == name);
        public static GameObject FindGameObjectWithTag(string tag) => Engine.objects.FirstOrDefault(o => o.activeSelf && o.tag == tag);
    }

    public class Component : Object
    {
        public GameObject gameObject { get; internal set; }
        public T GetComponent<T>() => gameObject.GetComponent<T>();
    }

    public class Behaviour : Component
    {
        public bool enabled = true;
    }

    public class MonoBehaviour : Behaviour
    {
        internal bool awake, started;

        public void Invoke(string methodName, float time) => StartCoroutine(Later(methodName, time));
        public void StartCoroutine(IEnumerator routine) => Engine.Resume(this, routine);

        IEnumerator Later(string methodName, float time)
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

    public class AudioSource : Behaviour
    {
        public float volume = 1;
        public bool isPlaying { get; private set; }
        public void Play() => isPlaying = true;
        public void Pause() => isPlaying = false;
    }

    public class Animator : Behaviour
    {
        public string state { get; private set; }
        public void Play(string stateName) => state = stateName;
    }

    public class Sprite : Object
    {
    }

    public static class Mathf
    {
        public static float Lerp(float a, float b, float t) => a + (b - a) * Math.Clamp(t, 0f, 1f);
    }

    public static class Time
    {
        /// <summary>
        /// A fixed 0.02 s every frame, unlike Unity, where it is the measured length of the last
        /// frame.
        /// </summary>
        public static float deltaTime => 0.02f;
    }

    public enum KeyCode { Space, Escape }

    public static class Input
    {
        static readonly HashSet<KeyCode> pressed = new HashSet<KeyCode>();
        public static bool anyKeyDown => pressed.Count > 0;
        public static int touchCount { get; private set; }
        public static bool GetKeyDown(KeyCode key) => pressed.Contains(key);
        public static void Press(KeyCode key) => pressed.Add(key);
        public static void Touch() => touchCount = 1;

        internal static void Clear()
        {
            pressed.Clear();
            touchCount = 0;
        }
    }

    public static class Debug
    {
        public static void Log(object message) => Console.WriteLine(message);
    }

    public static class Application
    {
        public static void Quit() => Engine.quit = true;
    }

    // The host's side of the engine: the objects alive, the clock and the frame loop.
    public static class Engine
    {
        public static readonly List<GameObject> objects = new List<GameObject>();
        static readonly List<(MonoBehaviour owner, IEnumerator routine, double due)> waiting = new List<(MonoBehaviour, IEnumerator, double)>();
        static double time;
        public static bool quit { get; internal set; }

        public static void Reset()
        {
            objects.ToList().ForEach(Object.Destroy);
            waiting.Clear();
            Input.Clear();
            time = 0;
            quit = false;
        }

        public static void Run(float seconds)
        {
            for (var end = time + seconds - 1e-6; time < end && !quit;) Frame();
        }

        public static void Frame()
        {
            time += Time.deltaTime;
            foreach (var o in objects.ToArray())
                foreach (var script in o.components.OfType<MonoBehaviour>().ToArray())
                    if (!o.destroyed && o.activeSelf && script.enabled)
                    {
                        if (!script.started) Send(script, "Start");
                        script.started = true;
                        Send(script, "Update");
                    }
            foreach (var w in waiting.ToArray())
                if (w.owner.gameObject.destroyed) waiting.Remove(w);
                else if (w.due <= time + 1e-6)
                {
                    waiting.Remove(w);
                    Resume(w.owner, w.routine);
                }
            SceneManager.LoadNext();
            Input.Clear();
        }

        // A script's exception is logged and the program goes on, as in the engine.
        public static void Catch(Action action)
        {
            try { action(); }
            catch (Exception e)
            {
                var error = e is TargetInvocationException ? e.InnerException : e;
                Debug.Log(error.GetType().Name + ": " + error.Message);
            }
        }

        internal static void Send(MonoBehaviour script, string message) => Catch(() => script.GetType()
            .GetMethod(message, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic)?.Invoke(script, null));

        internal static void Wake(GameObject o)
        {
            foreach (var script in o.components.OfType<MonoBehaviour>().Where(s => !s.awake).ToArray())
            {
                script.awake = true;
                Send(script, "Awake");
            }
        }

        internal static void Resume(MonoBehaviour owner, IEnumerator routine)
        {
            var more = false;
            Catch(() => more = routine.MoveNext());
            if (more) waiting.Add((owner, routine, time + ((routine.Current as WaitForSeconds)?.seconds ?? 0)));
        }
    }
}
