// Stand-in for the Unity engine: only what the scripts in src/ call, plus Engine, the host's side that
// the example and the tests drive (the scene's objects, the clock, and the calls Unity makes by name).
// Settings: UNITY_PLATFORM (the RuntimePlatform that Application.platform returns, Android when unset) and
// PLAYERPREFS (the file in which PlayerPrefs keeps its values; a file in the temp folder when unset).
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net.Http;
using System.Reflection;
using System.Runtime.ExceptionServices;

namespace UnityEngine.UI { }
namespace UnityEngine.SceneManagement { }

namespace UnityEngine
{
    public static class Engine
    {
        public static readonly List<GameObject> objects = new List<GameObject>();
        public static float time;
        static readonly List<Tuple<float, MonoBehaviour, string>> invokes = new List<Tuple<float, MonoBehaviour, string>>();

        // Empties the engine, destroying what the last scene left.
        public static void reset()
        {
            call_all("OnDestroy");
            objects.Clear();
            invokes.Clear();
            time = 0;
        }

        public static void start()
        {
            call_all("Awake");
            call_all("Start");
        }

        public static void load_level(int level)
        {
            call_all("OnLevelWasLoaded", level);
        }

        public static void wait(float seconds)
        {
            float end = time + seconds;
            Tuple<float, MonoBehaviour, string> due;
            while ((due = invokes.Where(i => i.Item1 <= end).OrderBy(i => i.Item1).FirstOrDefault()) != null)
            {
                invokes.Remove(due);
                time = due.Item1;
                call(due.Item2, due.Item3);
            }
            time = end;
        }

        public static void quit()
        {
            call_all("OnApplicationQuit");
            reset();
        }

        internal static void add_invoke(MonoBehaviour target, string method, float delay)
        {
            invokes.Add(Tuple.Create(time + delay, target, method));
        }

        internal static void call_all(string method, params object[] args)
        {
            foreach (GameObject go in objects.Where(o => o.activeSelf).ToList())
            {
                go.call(method, args);
            }
        }

        // Calls the named method, public or private, if the script has one taking these arguments.
        internal static bool call(object target, string method, params object[] args)
        {
            MethodInfo found = target.GetType().GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic)
                .FirstOrDefault(m => m.Name == method && m.GetParameters().Length == args.Length);
            if (found == null)
            {
                return false;
            }
            try
            {
                found.Invoke(target, args);
            }
            catch (TargetInvocationException e)
            {
                ExceptionDispatchInfo.Capture(e.InnerException).Throw();
            }
            return true;
        }
    }

    public class Object
    {
        public static Object FindObjectOfType(Type type)
        {
            return Engine.objects.Where(o => o.activeSelf).SelectMany(o => o.components).FirstOrDefault(type.IsInstanceOfType);
        }

        /// <summary>
        /// Only null counts as false here; in Unity a destroyed object also tests false.
        /// </summary>
        public static implicit operator bool(Object o)
        {
            return o != null;
        }
    }

    public class GameObject : Object
    {
        public string name;
        public string tag = "Untagged";
        internal readonly List<MonoBehaviour> components = new List<MonoBehaviour>();
        public bool activeSelf { get; private set; } = true;

        public GameObject(string name)
        {
            this.name = name;
            Engine.objects.Add(this);
        }

        public void SetActive(bool value)
        {
            bool was_active = activeSelf;
            activeSelf = value;
            // Deactivating calls OnDisable, but activating calls nothing here. Unity calls
            // OnEnable, and Awake and Start where they are still due, on components that become
            // active.
            if (was_active && !value)
            {
                call("OnDisable");
            }
        }

        /// <summary>
        /// The new component gets no Awake here, though Unity calls Awake at once on an active
        /// object. Only Engine.start sends Awake and Start, so a component added after it never
        /// starts.
        /// </summary>
        public T AddComponent<T>() where T : MonoBehaviour, new()
        {
            T component = new T();
            component.gameObject = this;
            components.Add(component);
            return component;
        }

        public T GetComponent<T>() where T : MonoBehaviour
        {
            return components.OfType<T>().FirstOrDefault();
        }

        public void SendMessage(string methodName)
        {
            send(methodName);
        }

        public void SendMessage(string methodName, object value)
        {
            send(methodName, value);
        }

        void send(string method, params object[] args)
        {
            if (!call(method, args))
            {
                Console.WriteLine("Error: SendMessage " + method + " has no receiver on " + name);
            }
        }

        internal bool call(string method, params object[] args)
        {
            bool received = false;
            foreach (MonoBehaviour component in components.ToList())
            {
                received |= Engine.call(component, method, args);
            }
            return received;
        }

        /// <summary>
        /// A tag that is not defined gives null in this stub, unlike Unity, which throws.
        /// </summary>
        public static GameObject FindGameObjectWithTag(string tag)
        {
            return Engine.objects.FirstOrDefault(o => o.activeSelf && o.tag == tag);
        }
    }

    public class MonoBehaviour : Object
    {
        public GameObject gameObject { get; internal set; }

        public void Invoke(string methodName, float time)
        {
            // The call waits in Engine's list until Engine.wait moves the clock past its time. No
            // frames pass in between.
            Engine.add_invoke(this, methodName, time);
        }

        // A coroutine runs to its end at once: WWW has its answer when it is made, so nothing waits and
        // no coroutine is left running for StopCoroutine or StopAllCoroutines to stop.
        public void StartCoroutine(IEnumerator routine)
        {
            while (routine.MoveNext())
            {
            }
        }

        public void StartCoroutine(string methodName, object value)
        {
            StartCoroutine((IEnumerator)GetType().GetMethod(methodName, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic)
                .Invoke(this, new[] { value }));
        }

        public void StopCoroutine(string methodName)
        {
        }

        public void StopAllCoroutines()
        {
        }

        public static void print(object message)
        {
            Debug.Log(message);
        }
    }

    public enum RuntimePlatform
    {
        WindowsEditor,
        Android,
        IPhonePlayer
    }

    public static class Application
    {
        public static RuntimePlatform platform
        {
            get { return (RuntimePlatform)Enum.Parse(typeof(RuntimePlatform), Environment.GetEnvironmentVariable("UNITY_PLATFORM") ?? "Android"); }
        }

        public static void OpenURL(string url)
        {
            Console.WriteLine("OpenURL " + url);
        }
    }

    public static class PlayerPrefs
    {
        static string path
        {
            get { return Environment.GetEnvironmentVariable("PLAYERPREFS") ?? Path.Combine(Path.GetTempPath(), "unity_playerprefs"); }
        }

        // All saved values, read from the file each time as a device keeps them between starts.
        public static SortedDictionary<string, int> load()
        {
            SortedDictionary<string, int> values = new SortedDictionary<string, int>();
            if (File.Exists(path))
            {
                foreach (string line in File.ReadAllLines(path))
                {
                    string[] pair = line.Split('=');
                    values[pair[0]] = int.Parse(pair[1]);
                }
            }
            return values;
        }

        public static int GetInt(string key)
        {
            int value;
            load().TryGetValue(key, out value);
            return value;
        }

        public static void SetInt(string key, int value)
        {
            SortedDictionary<string, int> values = load();
            values[key] = value;
            // Each SetInt writes the file at once. Unity keeps changes in memory until
            // PlayerPrefs.Save or a normal quit.
            File.WriteAllLines(path, values.Select(v => v.Key + "=" + v.Value));
        }

        public static bool HasKey(string key)
        {
            return load().ContainsKey(key);
        }
    }

    public static class Random
    {
        static readonly System.Random random = new System.Random();

        public static int Range(int min, int max)
        {
            return random.Next(min, max);
        }
    }

    public static class Mathf
    {
        public static int Clamp(int value, int min, int max)
        {
            return Math.Min(Math.Max(value, min), max);
        }
    }

    public static class Debug
    {
        public static void Log(object message)
        {
            Console.WriteLine(message);
        }
    }

    // Does a real HTTP GET of its URL when made, through HttpClient.DefaultProxy where one is set.
    public class WWW
    {
        public readonly string text = string.Empty;
        public readonly string error;

        public WWW(string url)
        {
            try
            {
                using (HttpClient client = new HttpClient { Timeout = TimeSpan.FromSeconds(10) })
                using (HttpResponseMessage response = client.GetAsync(url).Result)
                {
                    text = response.Content.ReadAsStringAsync().Result;
                    if (!response.IsSuccessStatusCode)
                    {
                        error = (int)response.StatusCode + " " + response.ReasonPhrase;
                    }
                }
            }
            catch (Exception e)
            {
                error = e.GetBaseException().Message;
            }
        }
    }
}
