// A plain stand-in for the Unity engine, which is not on these machines: only the members the
// game's scripts call, plus Engine, the host's part that runs them (frames, input, scene loads).
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public struct Vector2
    {
        public float x, y;
        public Vector2(float x, float y) { this.x = x; this.y = y; }
    }

    public struct Vector3
    {
        public float x, y, z;
        public Vector3(float x, float y, float z) { this.x = x; this.y = y; this.z = z; }
        public static implicit operator Vector3(Vector2 v) => new Vector3(v.x, v.y, 0);
    }

    public struct Color { public float r, g, b, a; }

    public struct Bounds
    {
        public Vector3 center, size;
        public Bounds(Vector3 center, Vector3 size) { this.center = center; this.size = size; }
        public bool Intersects(Bounds o) =>
            Math.Abs(center.x - o.center.x) <= (size.x + o.size.x) / 2 &&
            Math.Abs(center.y - o.center.y) <= (size.y + o.size.y) / 2 &&
            Math.Abs(center.z - o.center.z) <= (size.z + o.size.z) / 2;
    }

    public class Transform { public Vector3 position; }

    public class GameObject
    {
        public string name;
        public bool activeSelf = true;
        public readonly Transform transform = new Transform();
        internal bool kept;
        readonly List<Component> components = new List<Component>();

        public GameObject(string name) { this.name = name; Engine.objects.Add(this); }
        public T AddComponent<T>() where T : Component, new()
        {
            var c = new T { gameObject = this };
            components.Add(c);
            return c;
        }
        public T GetComponent<T>() where T : Component => components.OfType<T>().FirstOrDefault();
        public void SetActive(bool value) => activeSelf = value;
        internal IEnumerable<MonoBehaviour> Behaviours => components.OfType<MonoBehaviour>();
    }

    public class Component
    {
        public GameObject gameObject;
        public Transform transform => gameObject.transform;
        public T GetComponent<T>() where T : Component => gameObject.GetComponent<T>();
    }

    public class MonoBehaviour : Component
    {
        internal bool started;
        public static void DontDestroyOnLoad(GameObject target) => target.kept = true;
        public void StartCoroutine(IEnumerator routine)
        {
            var r = new Engine.Routine { owner = this, body = routine };
            if (r.Next()) Engine.routines.Add(r);
        }
        /// <summary>
        /// Finds only public methods, so a private Awake, Start or Update never runs here, unlike
        /// Unity, which calls them whatever their access.
        /// </summary>
        internal void Call(string method) => GetType().GetMethod(method)?.Invoke(this, null);
    }

    public class WaitForSeconds
    {
        public readonly float seconds;
        public WaitForSeconds(float seconds) { this.seconds = seconds; }
    }

    public class Collider2D : Component { public Vector2 size = new Vector2(1, 1); }

    public class Renderer : Component
    {
        public Vector3 size = new Vector3(1, 1, 0);
        /// <summary>
        /// Always a box of size, by default 1 x 1, centred on the object, whereas Unity takes
        /// bounds from what is drawn.
        /// </summary>
        public Bounds bounds => new Bounds(transform.position, size);
    }

    public class SpriteRenderer : Renderer { public Color color = new Color { r = 1, g = 1, b = 1, a = 1 }; }

    public class GUIText : Component { public int fontSize; }

    /// <summary>Counts its plays, since there is no speaker to hear them.</summary>
    public class AudioSource : Component
    {
        public int playCount;
        public void Play() => playCount++;
    }

    /// <summary>Sees a screen of 800 x 480 pixels, 50 pixels a world unit, centred on the camera.</summary>
    public class Camera : Component
    {
        /// <summary>
        /// The first active object with a Camera, whereas Unity picks the camera tagged MainCamera.
        /// </summary>
        public static Camera main => Engine.Active<Camera>().FirstOrDefault();
        /// <summary>
        /// The point's z is ignored, unlike Unity, where it gives the distance in front of the
        /// camera.
        /// </summary>
        public Vector3 ScreenToWorldPoint(Vector3 p) =>
            new Vector3(transform.position.x + (p.x - 400) / 50, transform.position.y + (p.y - 240) / 50, transform.position.z);
    }

    public static class Physics2D
    {
        public static Collider2D OverlapPoint(Vector2 p) =>
            Engine.Active<Collider2D>().FirstOrDefault(c =>
                Math.Abs(p.x - c.transform.position.x) <= c.size.x / 2 &&
                Math.Abs(p.y - c.transform.position.y) <= c.size.y / 2);
    }

    public enum TouchPhase { Began, Moved, Stationary, Ended, Canceled }

    public enum KeyCode { Escape }

    public struct Touch
    {
        public Vector2 position;
        public TouchPhase phase;
    }

    /// <summary>The host sets the touches and keys of each frame; they last that frame.</summary>
    public static class Input
    {
        public static Touch[] touches = new Touch[0];
        public static KeyCode[] keysDown = new KeyCode[0];
        public static int touchCount => touches.Length;
        public static Touch GetTouch(int index) => touches[index];
        public static bool GetKeyDown(KeyCode key) => keysDown.Contains(key);
    }

    public static class Time { public static float deltaTime; }

    public static class Application
    {
        public static int loadedLevel;
        public static bool hasQuit;
        internal static int pendingLevel = -1;
        /// <summary>Loads at the end of the frame, as the engine does.</summary>
        public static void LoadLevel(int index) => pendingLevel = index;
        public static void Quit() => hasQuit = true;
    }

    /// <summary>The host's part: the live objects, and one frame at a time.</summary>
    public static class Engine
    {
        public static readonly List<GameObject> objects = new List<GameObject>();
        internal static readonly List<Routine> routines = new List<Routine>();

        internal static IEnumerable<T> Active<T>() where T : Component =>
            objects.Where(o => o.activeSelf).Select(o => o.GetComponent<T>()).Where(c => c != null);

        internal class Routine
        {
            public MonoBehaviour owner;
            public IEnumerator body;
            public double wait;
            public bool Next()
            {
                if (!body.MoveNext()) return false;
                wait = body.Current is WaitForSeconds w ? w.seconds : 0;
                return true;
            }
        }

        /// <summary>Awake and Start once, then Update, on each behaviour of each active object;
        /// then coroutines move on; then a level asked for is loaded.</summary>
        public static void Frame(float deltaTime)
        {
            Time.deltaTime = deltaTime;
            var waiting = routines.ToArray();
            foreach (var o in objects.ToArray())
                foreach (var b in o.Behaviours.ToArray())
                {
                    if (!o.activeSelf) break;
                    if (!b.started)
                    {
                        b.started = true;
                        // Awake runs only here, in the object's first active frame just before
                        // Start; Unity runs it as soon as the component is added to an active
                        // object.
                        b.Call("Awake");
                        b.Call("Start");
                    }
                    b.Call("Update");
                }
            foreach (var r in waiting)
                if (r.owner.gameObject.activeSelf && (r.wait -= deltaTime) <= 0 && !r.Next())
                    routines.Remove(r);
            Input.touches = new Touch[0];
            Input.keysDown = new KeyCode[0];
            if (Application.pendingLevel < 0) return;
            objects.RemoveAll(o => !o.kept);
            routines.RemoveAll(r => !r.owner.gameObject.kept);
            Application.loadedLevel = Application.pendingLevel;
            Application.pendingLevel = -1;
        }

        /// <summary>Drops every object and what the engine recorded, for a fresh start.</summary>
        public static void Reset()
        {
            objects.Clear();
            routines.Clear();
            Application.loadedLevel = 0;
            Application.pendingLevel = -1;
            Application.hasQuit = false;
        }
    }
}
