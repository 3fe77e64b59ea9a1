// Stand-in for the Unity engine (UnityEngine, UnityEngine.UI, UnityEngine.SceneManagement): not Unity, only the members
// that the game's scripts call, behaving as Unity does where they rely on it, and a player loop (Player) that host/ drives.
// 2D only: a transform's position and rotation are its world ones, rotation is an euler z kept in [0, 360).
using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Text.Json;
using System.Threading;

namespace UnityEngine
{
    public class SerializeField : Attribute { }
    public class HideInInspector : Attribute { }

    public class Object
    {
        public string name;
        internal bool destroyed;

        static bool Alive(Object o) => o is not null && !o.destroyed;
        // A destroyed object equals null, as in Unity.
        public static bool operator ==(Object a, Object b) => ReferenceEquals(a, b) || !Alive(a) && !Alive(b);
        public static bool operator !=(Object a, Object b) => !(a == b);
        public static implicit operator bool(Object o) => Alive(o);
        internal Object Copy() => (Object)MemberwiseClone();

        // Destroyed at the end of the frame.
        public static void Destroy(Object o) => Player.destroying.Add(o);

        // Copies the object with its components; their references to each other point at the copy's.
        public static GameObject Instantiate(GameObject original)
        {
            var copy = new GameObject(original.name + "(Clone)") { tag = original.tag };
            var map = new Dictionary<Object, Object> { [original] = copy };
            copy.components.Clear();
            foreach (var c in original.components)
            {
                var k = (Component)c.Copy();
                k.gameObject = copy;
                copy.components.Add(k);
                map[c] = k;
            }
            copy.transform = (Transform)map[original.transform];
            // Children are not copied, and component fields are copied shallowly, so a list or
            // array stays shared with the original; Unity clones the whole hierarchy and gives the
            // copy its own serialized data.
            copy.transform.children = new List<Transform>();
            foreach (var k in copy.components)
                for (var t = k.GetType(); t != null; t = t.BaseType)
                    foreach (var f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                        if (f.GetValue(k) is Object v && map.TryGetValue(v, out var n))
                            f.SetValue(k, n);
            Player.Toggle(copy, true);
            return copy;
        }
    }

    public sealed class GameObject : Object
    {
        public readonly List<Component> components = new();
        public Transform transform;
        public string tag = "Untagged";
        public bool activeSelf = true;
        // A prefab stays out of the loop: never active, never woken.
        public bool prefab;

        public GameObject(string name)
        {
            this.name = name;
            transform = new RectTransform { gameObject = this };
            components.Add(transform);
            Player.objects.Add(this);
        }

        public bool activeInHierarchy => activeSelf && !prefab && (transform.parent == null || transform.parent.gameObject.activeInHierarchy);

        public T AddComponent<T>() where T : Component, new()
        {
            var c = new T { gameObject = this };
            components.Add(c);
            if (activeInHierarchy && c is MonoBehaviour m) Player.Wake(m);
            return c;
        }

        public T GetComponent<T>() => components.OfType<T>().FirstOrDefault();

        public bool CompareTag(string t) => tag == t;

        public void SetActive(bool value)
        {
            var was = Tree().Where(g => g.activeInHierarchy).ToHashSet();
            activeSelf = value;
            foreach (var g in Tree())
                if (was.Contains(g) != g.activeInHierarchy) Player.Toggle(g, g.activeInHierarchy);
        }

        internal List<GameObject> Tree() => transform.children.SelectMany(c => c.gameObject.Tree()).Prepend(this).ToList();
    }

    public class Component : Object
    {
        public GameObject gameObject;
        public Transform transform => gameObject.transform;
        public T GetComponent<T>() => gameObject.GetComponent<T>();
        public bool CompareTag(string t) => gameObject.CompareTag(t);
    }

    public class Behaviour : Component
    {
        public bool enabled = true;
    }

    public class MonoBehaviour : Behaviour
    {
        internal bool awake, started;
    }

    public class Transform : Component, IEnumerable
    {
        public Vector3 position;
        public Quaternion rotation;
        public Vector3 localScale = new Vector3(1, 1, 1);
        internal List<Transform> children = new();
        Transform _parent;

        public Quaternion localRotation { get => rotation; set => rotation = value; }

        public Transform parent
        {
            get => _parent;
            set { _parent?.children.Remove(this); _parent = value; value?.children.Add(this); }
        }

        public IEnumerator GetEnumerator() => children.ToList().GetEnumerator();

        public void Rotate(Vector3 eulers) => rotation = Quaternion.Euler(0, 0, rotation.eulerAngles.z + eulers.z);

        public void RotateAround(Vector3 point, Vector3 axis, float angle)
        {
            double r = angle * axis.z * Math.PI / 180;
            var d = position - point;
            position = point + new Vector3((float)(d.x * Math.Cos(r) - d.y * Math.Sin(r)), (float)(d.x * Math.Sin(r) + d.y * Math.Cos(r)), d.z);
            Rotate(axis * angle);
        }
    }

    public class RectTransform : Transform
    {
        public Vector2 anchoredPosition;
    }

    public struct Vector2
    {
        public float x, y;
        public Vector2(float x, float y) { this.x = x; this.y = y; }
        public static implicit operator Vector2(Vector3 v) => new(v.x, v.y);
    }

    public struct Vector3
    {
        public float x, y, z;
        public Vector3(float x, float y, float z = 0) { this.x = x; this.y = y; this.z = z; }
        public static Vector3 forward => new(0, 0, 1);
        public static Vector3 operator +(Vector3 a, Vector3 b) => new(a.x + b.x, a.y + b.y, a.z + b.z);
        public static Vector3 operator -(Vector3 a, Vector3 b) => new(a.x - b.x, a.y - b.y, a.z - b.z);
        public static Vector3 operator -(Vector3 a) => new(-a.x, -a.y, -a.z);
        public static Vector3 operator *(Vector3 a, float d) => new(a.x * d, a.y * d, a.z * d);
        public static implicit operator Vector3(Vector2 v) => new(v.x, v.y);
    }

    public struct Quaternion
    {
        public Vector3 eulerAngles;
        public static Quaternion Euler(float x, float y, float z) => new() { eulerAngles = new Vector3(0, 0, (z % 360 + 360) % 360) };
    }

    public struct Color
    {
        public float r, g, b, a;
        public Color(float r, float g, float b, float a = 1) { this.r = r; this.g = g; this.b = b; this.a = a; }
    }

    public static class Mathf
    {
        public static float SmoothStep(float from, float to, float t)
        {
            t = Math.Clamp(t, 0, 1);
            t = -2 * t * t * t + 3 * t * t;
            return to * t + from * (1 - t);
        }
    }

    public static class Random
    {
        static readonly System.Random random = new();
        public static int Range(int min, int max) => random.Next(min, max);
    }

    public static class Time
    {
        public static float time, fixedTime;
        public const float fixedDeltaTime = 0.02f;
    }

    public static class Debug
    {
        // The player's log.
        public static void Log(object message) => Console.Error.WriteLine(message);
    }

    // Kept in prefs.json in the data folder.
    public static class PlayerPrefs
    {
        static string file;
        static Dictionary<string, string> prefs;

        static Dictionary<string, string> Prefs
        {
            get
            {
                var f = Path.Combine(Application.persistentDataPath, "prefs.json");
                if (f != file)
                {
                    file = f;
                    prefs = File.Exists(f) ? JsonSerializer.Deserialize<Dictionary<string, string>>(File.ReadAllText(f)) : new();
                }
                return prefs;
            }
        }

        static void Write() => File.WriteAllText(file, JsonSerializer.Serialize(prefs));
        public static bool HasKey(string key) => Prefs.ContainsKey(key);
        public static string GetString(string key, string defaultValue = "") => Prefs.GetValueOrDefault(key, defaultValue);
        /// <summary>
        /// Strings and floats share one table here, so GetFloat parses a key set by SetString and
        /// throws if it is not a number; Unity keeps the types apart and returns 0.
        /// </summary>
        public static float GetFloat(string key) => float.Parse(Prefs.GetValueOrDefault(key, "0"), CultureInfo.InvariantCulture);
        /// <summary>
        /// Writes the file on each change; Unity writes prefs on PlayerPrefs.Save or at quit.
        /// </summary>
        public static void SetString(string key, string value) { Prefs[key] = value; Write(); }
        public static void SetFloat(string key, float value) => SetString(key, value.ToString(CultureInfo.InvariantCulture));
        public static void DeleteKey(string key) { Prefs.Remove(key); Write(); }
    }

    public static class JsonUtility
    {
        static readonly JsonSerializerOptions options = new() { IncludeFields = true };
        /// <summary>
        /// System.Text.Json takes public fields and public properties and skips private
        /// [SerializeField] fields; Unity's JsonUtility takes public and [SerializeField] fields
        /// and no properties.
        /// </summary>
        public static string ToJson(object o) => JsonSerializer.Serialize(o, o.GetType(), options);
        public static T FromJson<T>(string json) => JsonSerializer.Deserialize<T>(json, options);
    }

    public enum TouchPhase { Began, Moved, Stationary, Ended, Canceled }
    public enum KeyCode { None, A, B, C, D, E, F, G, H, I, J, K, L, M, N, O, P, Q, R, S, T, U, V, W, X, Y, Z }

    public struct Touch
    {
        public TouchPhase phase;
        public Vector2 position;
    }

    // Touches and keys that the host sets for one frame.
    public static class Input
    {
        public static readonly List<Touch> touches = new();
        public static readonly HashSet<KeyCode> keys = new();
        public static int touchCount => touches.Count;
        public static Touch GetTouch(int index) => touches[index];
        public static bool GetKeyDown(KeyCode key) => keys.Contains(key);
    }

    public enum NetworkReachability { NotReachable, ReachableViaCarrierDataNetwork, ReachableViaLocalAreaNetwork }

    public static class Application
    {
        public static NetworkReachability internetReachability = NetworkReachability.ReachableViaLocalAreaNetwork;

        // The data folder: GAME_DATA, else data/ under the working directory.
        public static string persistentDataPath => Directory.CreateDirectory(Environment.GetEnvironmentVariable("GAME_DATA") ?? "data").FullName;

        public static void Quit() => Player.quit = true;
    }

    public class Camera : Behaviour
    {
        public static Camera main = new();
        /// <summary>
        /// Uses a fixed 100 pixels per unit around (540, 960); Unity derives the point from the
        /// camera's position, size and screen.
        /// </summary>
        public Vector3 WorldToScreenPoint(Vector3 p) => new(p.x * 100 + 540, p.y * 100 + 960, p.z);
    }

    public class Animator : Behaviour
    {
        readonly Dictionary<string, bool> bools = new();
        // The scene's clips by trigger: their length and the animation event at their end.
        public Dictionary<string, (float length, string evt)> clips = new();
        // The bool whose clip brings this object on screen ("!name": takes it off), as the scene's clips do.
        public string shownBy;
        string playing;
        float playStart;

        public void SetBool(string name, bool value) => bools[name] = value;
        public bool GetBool(string name) => bools.GetValueOrDefault(name);

        public void SetTrigger(string name)
        {
            if (clips.ContainsKey(name)) { playing = name; playStart = Time.time; }
        }

        public bool shown => shownBy == null || GetBool(shownBy.TrimStart('!')) != shownBy.StartsWith('!');

        internal void Tick()
        {
            if (!enabled || playing == null || Time.time - playStart < clips[playing].length) return;
            var evt = clips[playing].evt;
            playing = null;
            Player.Send(gameObject, evt);
        }
    }

    public class Material
    {
        public readonly Dictionary<string, Color> colors = new();
        public void SetColor(string name, Color value) => colors[name] = value;
    }

    public class SpriteRenderer : Component
    {
        public Material material = new();
    }

    public class TextMesh : Component
    {
        public string text = "";
        public Color color;
    }

    public class Collider2D : Behaviour { }

    public class BoxCollider2D : Collider2D
    {
        public Vector2 size = new(1, 1);

        /// <summary>
        /// Compares centres and sizes only, with no scale, offset, rotation, layers or Rigidbody2D,
        /// all of which Unity's 2D physics takes into account.
        /// </summary>
        internal bool Overlaps(BoxCollider2D o) =>
            Math.Abs(transform.position.x - o.transform.position.x) * 2 < size.x + o.size.x &&
            Math.Abs(transform.position.y - o.transform.position.y) * 2 < size.y + o.size.y;
    }

    public class AudioClip : Object { }

    public class AudioSource : Behaviour
    {
        // The speaker: the host hears the clip's name.
        public void PlayOneShot(AudioClip clip) => Player.played.Add(clip.name);
    }

    // The player loop: one Step is one frame of 0.02 s of simulated time.
    public static class Player
    {
        public static readonly List<GameObject> objects = new();
        public static readonly List<string> played = new();
        public static bool quit;
        internal static readonly List<Object> destroying = new();
        internal static bool loading, reload;
        static Action build;
        static HashSet<(BoxCollider2D, BoxCollider2D)> touching = new();
        // Continuations of awaited tasks, run each frame before Update.
        static readonly Queue<Action> posted = new();
        static readonly Dictionary<(Type, string), MethodInfo> methods = new();

        // Builds the scene with the host's code, then wakes it as a scene load does, in creation order.
        public static void Load(Action scene)
        {
            SynchronizationContext.SetSynchronizationContext(new LoopContext());
            build = scene;
            loading = true;
            scene();
            loading = false;
            foreach (var g in objects.ToList())
                if (g.activeInHierarchy) Toggle(g, true);
        }

        public static void Step()
        {
            // One FixedUpdate per Update, with Time.time equal to fixedTime; in Unity, frames and
            // fixed steps run at independent rates.
            Time.time = Time.fixedTime += Time.fixedDeltaTime;
            foreach (var m in Running())
                if (!m.started) { m.started = true; Send(m, "Start"); }
            Each("FixedUpdate");
            var colliders = Live<BoxCollider2D>();
            var now = new HashSet<(BoxCollider2D, BoxCollider2D)>();
            for (int i = 0; i < colliders.Count; i++)
                for (int j = i + 1; j < colliders.Count; j++)
                    if (colliders[i].Overlaps(colliders[j])) now.Add((colliders[i], colliders[j]));
            // Only OnTriggerExit2D is sent; Unity also sends OnTriggerEnter2D and OnTriggerStay2D.
            foreach (var (a, b) in touching)
                if (!now.Contains((a, b)) && a && b) { Send(a.gameObject, "OnTriggerExit2D", b); Send(b.gameObject, "OnTriggerExit2D", a); }
            touching = now;
            while (posted.Count > 0) Run(posted.Dequeue());
            Each("Update");
            foreach (var a in Live<Animator>()) a.Tick();
            Input.touches.Clear();
            Input.keys.Clear();
            foreach (var o in destroying.ToList()) DestroyNow(o);
            destroying.Clear();
            if (!reload) return;
            reload = false;
            foreach (var g in objects.ToList()) DestroyNow(g);
            touching.Clear();
            Load(build);
        }

        // The components of that type on the active objects, as the frame begins that phase.
        static List<T> Live<T>() => objects.Where(g => g.activeInHierarchy).SelectMany(g => g.components.OfType<T>()).ToList();

        static List<MonoBehaviour> Running() => Live<MonoBehaviour>().Where(m => m.enabled && m.awake).ToList();

        static void Each(string message)
        {
            foreach (var m in Running())
                if (m && m.enabled && m.gameObject.activeInHierarchy) Send(m, message);
        }

        internal static void Wake(MonoBehaviour m)
        {
            if (loading) return;
            if (!m.awake) { m.awake = true; Send(m, "Awake"); }
            if (m.enabled) Send(m, "OnEnable");
        }

        internal static void Toggle(GameObject g, bool on)
        {
            if (loading || g.destroyed) return;
            foreach (var m in g.components.OfType<MonoBehaviour>().ToList())
                if (on) Wake(m);
                else if (m.awake && m.enabled) Send(m, "OnDisable");
        }

        static void DestroyNow(Object o)
        {
            if (o.destroyed) return;
            if (o is GameObject g)
            {
                if (g.activeInHierarchy) Toggle(g, false);
                foreach (var m in g.components.OfType<MonoBehaviour>().Where(m => m.awake)) Send(m, "OnDestroy");
                foreach (var c in g.transform.children.ToList()) DestroyNow(c.gameObject);
                foreach (var c in g.components) c.destroyed = true;
                g.transform.parent = null;
                objects.Remove(g);
            }
            o.destroyed = true;
        }

        // Messages by name, to private methods too; an exception is logged and the loop goes on.
        public static void Send(Component c, string message, params object[] args)
        {
            if (!methods.TryGetValue((c.GetType(), message), out var method))
                methods[(c.GetType(), message)] = method = Find(c.GetType(), message);
            if (method != null) Run(() => method.Invoke(c, method.GetParameters().Length == 0 ? null : args));
        }

        public static void Send(GameObject g, string message, params object[] args)
        {
            foreach (var m in g.components.OfType<MonoBehaviour>().ToList()) Send(m, message, args);
        }

        static MethodInfo Find(Type t, string name) => t == null || t == typeof(MonoBehaviour) ? null :
            t.GetMethod(name, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly) ?? Find(t.BaseType, name);

        public static void Run(Action action)
        {
            try { action(); }
            catch (Exception e) { Debug.Log(e is TargetInvocationException t ? t.InnerException : e); }
        }

        // Runs what an async void method posts (its exception) in the loop, as Unity's context does.
        class LoopContext : SynchronizationContext
        {
            public override void Post(SendOrPostCallback d, object state) => posted.Enqueue(() => d(state));
        }
    }
}

namespace UnityEngine.UI
{
    public class Text : Behaviour
    {
        public string text = "";
        public Color color;
    }

    public class Image : Behaviour
    {
        public Color color;
    }

    public class InputField : Behaviour
    {
        public string text = "";
    }

    public class Button : Behaviour
    {
        public readonly ButtonClickedEvent onClick = new();

        public class ButtonClickedEvent
        {
            Action listeners;
            public void AddListener(Action call) => listeners += call;
            public void Invoke() => listeners?.Invoke();
        }
    }
}

namespace UnityEngine.SceneManagement
{
    public static class SceneManager
    {
        // Loaded at the end of the frame: the scene's objects are destroyed and the host's scene code builds it again.
        public static void LoadScene(int sceneBuildIndex) => Player.reload = true;
    }
}

namespace UnityEngine.UIElements
{
    // HUD names this namespace and uses nothing of it.
    public class VisualElement { }
}
