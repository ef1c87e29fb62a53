// Stand-in for the Unity engine (UnityEngine, UnityEngine.UI, UnityEngine.SceneManagement): plain
// objects and components with no rendering, sound or physics, PlayerPrefs, and the player loop that
// runs the scenes frame by frame. Only the members that the game's scripts and the example call.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public class Object
    {
        public string name;

        public static T FindObjectOfType<T>() where T : Object
        {
            return FindObjectsOfType<T>().FirstOrDefault();
        }

        public static T[] FindObjectsOfType<T>() where T : Object
        {
            return PlayerLoop.Active().SelectMany(o => o.components.OfType<T>()).ToArray();
        }
    }

    public class GameObject : Object
    {
        public string tag = "Untagged";
        public readonly Transform transform;
        internal readonly List<Component> components = new List<Component>();
        bool active = true;

        public GameObject(string name)
        {
            this.name = name;
            transform = AddComponent<Transform>();
            PlayerLoop.scene.Add(this);
        }

        public bool activeSelf { get { return active; } }

        public void SetActive(bool value) { active = value; }

        public T AddComponent<T>() where T : Component, new()
        {
            T component = new T();
            component.gameObject = this;
            components.Add(component);
            return component;
        }

        public T GetComponent<T>() { return components.OfType<T>().FirstOrDefault(); }

        // Both see only the active objects of the loaded scene, as in Unity.
        public static GameObject Find(string name) { return PlayerLoop.Active().FirstOrDefault(o => o.name == name); }

        public static GameObject FindGameObjectWithTag(string tag) { return PlayerLoop.Active().FirstOrDefault(o => o.tag == tag); }
    }

    public class Component : Object
    {
        public GameObject gameObject;

        public Transform transform { get { return gameObject.transform; } }

        public T GetComponent<T>() { return gameObject.GetComponent<T>(); }
    }

    public class Behaviour : Component
    {
        public bool enabled = true;
    }

    public class MonoBehaviour : Behaviour
    {
        internal bool started;

        // Calls the named method after that many seconds of scaled time, unless the scene goes first.
        public void Invoke(string methodName, float time)
        {
            PlayerLoop.invokes.Add(Tuple.Create(this, methodName, PlayerLoop.time + time));
        }

        public static void print(object message) { Console.WriteLine(message); }
    }

    public class Transform : Component
    {
        public Vector3 position;
        public Quaternion rotation = Quaternion.identity;

        // Degrees about the object's own axes.
        public void Rotate(float xAngle, float yAngle, float zAngle) { rotation = rotation * Quaternion.Euler(xAngle, yAngle, zAngle); }
    }

    public struct Vector3
    {
        public float x, y, z;

        public Vector3(float x, float y, float z) { this.x = x; this.y = y; this.z = z; }
    }

    public struct Quaternion
    {
        System.Numerics.Quaternion q;

        public static Quaternion identity { get { return new Quaternion { q = System.Numerics.Quaternion.Identity }; } }

        // Unity's order: about z, then x, then y.
        public static Quaternion Euler(float x, float y, float z)
        {
            const float radians = MathF.PI / 180;
            return new Quaternion { q = System.Numerics.Quaternion.CreateFromYawPitchRoll(y * radians, x * radians, z * radians) };
        }

        public static Quaternion operator *(Quaternion a, Quaternion b) { return new Quaternion { q = a.q * b.q }; }
    }

    public static class Time
    {
        public static float timeScale = 1;

        // One frame is 0.02 s of real time.
        public static float deltaTime { get { return 0.02f * timeScale; } }
    }

    public enum KeyCode { None, Escape }

    public static class Input
    {
        internal static KeyCode held;

        // Keys are held for one frame (PlayerLoop.Press), the frame that they go down in.
        public static bool GetKeyDown(KeyCode key) { return held == key; }
    }

    public static class Debug
    {
        public static void Log(object message) { Console.WriteLine(message); }

        public static void LogError(object message) { Console.WriteLine("Error: " + message); }
    }

    // Kept in memory, and written through to a plain text file ("key value" a line) once one is named.
    public static class PlayerPrefs
    {
        static readonly Dictionary<string, int> values = new Dictionary<string, int>();
        static string file;

        public static void UseFile(string path)
        {
            file = path;
            values.Clear();
            if (File.Exists(path))
            {
                foreach (string[] pair in File.ReadAllLines(path).Select(l => l.Split(' ')))
                    values[pair[0]] = int.Parse(pair[1]);
            }
        }

        public static int GetInt(string key, int defaultValue = 0)
        {
            int value;
            return values.TryGetValue(key, out value) ? value : defaultValue;
        }

        public static void SetInt(string key, int value)
        {
            values[key] = value;
            Save();
        }

        public static void DeleteAll()
        {
            values.Clear();
            Save();
        }

        static void Save()
        {
            if (file != null) File.WriteAllLines(file, values.Select(v => v.Key + " " + v.Value));
        }
    }

    public static class Application
    {
        public static string identifier = "com.example.carstunt";
        // Set by Quit: the example stops reading commands.
        public static bool quit;

        // The phone's browser and store are not here: the address is printed.
        public static void OpenURL(string url) { Console.WriteLine("Open URL: " + url); }

        public static void Quit() { quit = true; }

        public static void LoadLevel(int index) { PlayerLoop.pending = index; }
    }

    public class AudioClip : Object { }

    public class AudioSource : Behaviour
    {
        public void Play() { }

        public void PlayOneShot(AudioClip clip) { }
    }

    public static class AudioListener
    {
        public static float volume = 1;
    }

    public class Rigidbody : Component
    {
        public bool isKinematic;
    }

    public class Collider : Component { }

    // The engine's player loop: the build's scene list, frames, and the player's keys and the
    // physics contacts that the example and the tests hand in.
    public static class PlayerLoop
    {
        public static readonly List<Tuple<string, Action>> scenes = new List<Tuple<string, Action>>();
        public static string sceneName;
        internal static List<GameObject> scene = new List<GameObject>();
        internal static int pending = -1;
        internal static float time;
        internal static readonly List<Tuple<MonoBehaviour, string, float>> invokes = new List<Tuple<MonoBehaviour, string, float>>();
        static List<Action> sdkResults = new List<Action>();

        public static IEnumerable<GameObject> Active() { return scene.Where(o => o.activeSelf); }

        // An SDK's result, handed on at the start of the next frame.
        internal static void NextFrame(Action result) { sdkResults.Add(result); }

        // Loads the scene at once, as the engine does at start.
        public static void LoadScene(int index)
        {
            sdkResults.Clear();
            pending = index;
            Switch();
        }

        public static void Frame()
        {
            time += Time.deltaTime;
            List<Action> results = sdkResults;
            sdkResults = new List<Action>();
            results.ForEach(r => r());
            foreach (var due in invokes.Where(i => i.Item3 <= time).ToList())
            {
                invokes.Remove(due);
                Call(due.Item1, due.Item2);
            }
            foreach (MonoBehaviour b in Behaviours())
            {
                if (!b.enabled || !b.gameObject.activeSelf) continue;
                if (!b.started)
                {
                    b.started = true;
                    Call(b, "Awake");
                    Call(b, "Start");
                }
                Call(b, "Update");
            }
            if (pending >= 0) Switch();
        }

        public static void Run(double seconds)
        {
            for (int i = 0; i < Math.Round(seconds / 0.02); i++) Frame();
        }

        // The player holds a key down for one frame.
        public static void Press(KeyCode key)
        {
            Input.held = key;
            Frame();
            Input.held = KeyCode.None;
        }

        // The physics engine's contact: the Player's collider enters the trigger of obj.
        public static void Touch(GameObject obj)
        {
            Collider player = GameObject.FindGameObjectWithTag("Player").GetComponent<Collider>();
            foreach (MonoBehaviour b in obj.components.OfType<MonoBehaviour>().ToList()) Call(b, "OnTriggerEnter", player);
        }

        public static void Call(Component target, string method, params object[] args)
        {
            MethodInfo m = target.GetType().GetMethod(method, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
            if (m != null) m.Invoke(target, args);
        }

        static List<MonoBehaviour> Behaviours()
        {
            return Active().SelectMany(o => o.components.OfType<MonoBehaviour>()).ToList();
        }

        // The old scene's objects go, the new scene is built, then Awake and Start run on its behaviours.
        static void Switch()
        {
            int index = pending;
            pending = -1;
            scene = new List<GameObject>();
            invokes.Clear();
            sceneName = scenes[index].Item1;
            Console.WriteLine("Scene loaded: " + sceneName);
            scenes[index].Item2();
            List<MonoBehaviour> all = Behaviours();
            all.ForEach(b => Call(b, "Awake"));
            foreach (MonoBehaviour b in all.Where(b => b.enabled && b.gameObject.activeSelf))
            {
                b.started = true;
                Call(b, "Start");
            }
        }
    }
}

namespace UnityEngine.UI
{
    public class Text : Behaviour
    {
        public string text = "";
    }

    public class Image : Behaviour
    {
        float fill = 1;

        public float fillAmount { get { return fill; } set { fill = Math.Clamp(value, 0f, 1f); } }
    }

    public class Button : Behaviour
    {
        public bool interactable = true;
    }
}

namespace UnityEngine.SceneManagement
{
    // The switch happens at the end of the frame.
    public static class SceneManager
    {
        public static void LoadScene(string sceneName) { PlayerLoop.pending = PlayerLoop.scenes.FindIndex(s => s.Item1 == sceneName); }

        public static void LoadSceneAsync(string sceneName) { LoadScene(sceneName); }
    }
}
