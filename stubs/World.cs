// Stand-in for the Unity engine's player loop, scene loading, messages, time, input, screen and
// physics queries. World is the host's handle on it: the player builds scenes and runs frames.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    interface IAdvance { void Advance(float dt); }

    public static class World
    {
        public static TextWriter Out = Console.Out;
        public static Dictionary<string, Action> Scenes = new Dictionary<string, Action>();
        internal static List<GameObject> objects = new List<GameObject>();
        static List<Component> all = new List<Component>();
        static List<Object> doomed = new List<Object>();
        static HashSet<(Collider, Collider)> touching = new HashSet<(Collider, Collider)>();
        static Dictionary<(Type, string), MethodInfo> methods = new Dictionary<(Type, string), MethodInfo>();
        static bool loading;
        internal static string levelToLoad;

        public static IEnumerable<GameObject> Objects { get { return objects.Where(go => !go.destroyed); } }

        public static void Reset()
        {
            objects.Clear(); all.Clear(); doomed.Clear(); touching.Clear();
            levelToLoad = null; loading = false;
            Time.Reset(); Input.Clear(); Application.loadedLevelName = null;
        }

        internal static Component Attach(GameObject go, Component c)
        {
            c.gameObject = go;
            go.components.Add(c);
            all.Add(c);
            if (go.active && !loading && !go.prefab) Awake(c);
            return c;
        }

        // Objects kept outside the scene: never updated, found, hit or touched.
        public static GameObject Prefab(GameObject go)
        {
            go.prefab = true;
            objects.Remove(go);
            foreach (Component c in go.components) all.Remove(c);
            foreach (Transform t in go.transform.children) Prefab(t.gameObject);
            return go;
        }

        internal static GameObject Clone(GameObject src, Transform parent)
        {
            GameObject go = new GameObject(parent == null ? src.name + "(Clone)" : src.name);
            go.tag = src.tag; go.layer = src.layer;
            go.active = src.active;
            go.transform.CopyFrom(src.transform);
            if (parent != null) go.transform.parent = parent;
            else go.transform.position = src.transform.position;
            foreach (Component c in src.components)
                if (!(c is Transform)) Attach(go, c.CloneComponent());
            foreach (Transform t in src.transform.children.ToArray()) Clone(t.gameObject, go.transform);
            return go;
        }

        static void Awake(Component c)
        {
            if (c.awoken) return;
            c.awoken = true;
            Call(c, "Awake");
        }

        internal static void AwakeAll(GameObject go)
        {
            if (loading || go.prefab) return;
            foreach (Component c in go.components.ToArray()) Awake(c);
        }

        internal static MethodInfo Method(Type type, string name)
        {
            MethodInfo m;
            if (methods.TryGetValue((type, name), out m)) return m;
            for (Type t = type; m == null && t != null && t != typeof(MonoBehaviour); t = t.BaseType)
                m = t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)
                    .FirstOrDefault(x => x.Name == name);
            return methods[(type, name)] = m;
        }

        // Calls the most derived method of that name, private ones too, as Unity's messages do.
        static void Call(Component c, string name, object arg = null)
        {
            if (!(c is MonoBehaviour)) return;
            MethodInfo m = Method(c.GetType(), name);
            if (m == null) return;
            try { m.Invoke(c, m.GetParameters().Length == 1 ? new[] { arg } : null); }
            catch (TargetInvocationException e) { Out.WriteLine("exception " + e.InnerException); }
        }

        /// <summary>
        /// Nothing is printed when no component has the method, where Unity's
        /// GameObject.SendMessage by default logs an error.
        /// </summary>
        public static void SendMessage(GameObject go, string name, object arg = null)
        {
            foreach (Component c in go.components.ToArray())
                if (!c.destroyed) Call(c, name, arg);
        }

        static bool Live(Component c) { return !c.destroyed && !c.gameObject.destroyed && !c.gameObject.prefab && c.gameObject.active; }

        public static void Frame()
        {
            Time.frameCount++;
            // Moves once a frame by deltaTime, where Unity steps it by fixedDeltaTime.
            Time.fixedTime += Time.deltaTime;
            Component[] now = all.ToArray();
            foreach (Component c in now)
                if (Live(c) && !c.awoken) Awake(c);
            foreach (Component c in now)
                if (Live(c) && c.awoken && !c.started && c is MonoBehaviour) { c.started = true; Call(c, "Start"); }
            foreach (Component c in now)
                if (Live(c) && c.started) Call(c, "Update");
            foreach (Component c in all.ToArray())
                if (Live(c) && c is IAdvance) ((IAdvance)c).Advance(Time.deltaTime);
            CheckContacts();
            DestroyDoomed();
            if (levelToLoad != null) { string name = levelToLoad; levelToLoad = null; Load(name); }
        }

        // A pair that begins to overlap in x and y, one of them with a Rigidbody, meets: a trigger
        // if either is one, else a collision.
        public static void CheckContacts()
        {
            List<Collider> cs = all.OfType<Collider>().Where(Live).ToList();
            HashSet<(Collider, Collider)> now = new HashSet<(Collider, Collider)>();
            for (int i = 0; i < cs.Count; i++)
                for (int j = i + 1; j < cs.Count; j++)
                {
                    Collider a = cs[i], b = cs[j];
                    if (a.rigidbody == null && b.rigidbody == null) continue;
                    if (!a.bounds.Overlaps(b.bounds)) continue;
                    now.Add((a, b));
                    // Only the first frame of a meeting sends a message; unlike Unity, no Stay or
                    // Exit messages are sent.
                    if (touching.Contains((a, b))) continue;
                    if (a.isTrigger || b.isTrigger)
                    {
                        SendMessage(a.gameObject, "OnTriggerEnter", b);
                        SendMessage(b.gameObject, "OnTriggerEnter", a);
                    }
                    else
                    {
                        SendMessage(a.gameObject, "OnCollisionEnter", new Collision(b.gameObject));
                        SendMessage(b.gameObject, "OnCollisionEnter", new Collision(a.gameObject));
                    }
                }
            touching = now;
        }

        internal static void RequestDestroy(Object obj)
        {
            if (obj) doomed.Add(obj);
        }

        static void DestroyNow(Object obj)
        {
            if (obj.destroyed) return;
            GameObject go = obj as GameObject;
            if (go == null)
            {
                Component c = (Component)obj;
                if (c.awoken) Call(c, "OnDestroy");
                c.destroyed = true;
                all.Remove(c);
                return;
            }
            foreach (Transform t in go.transform.children.ToArray()) DestroyNow(t.gameObject);
            foreach (Component c in go.components.ToArray())
                if (!c.destroyed && c.awoken) Call(c, "OnDestroy");
            go.destroyed = true;
            foreach (Component c in go.components) { c.destroyed = true; all.Remove(c); }
            if (go.transform.parent != null) go.transform.parent.children.Remove(go.transform);
            objects.Remove(go);
        }

        static void DestroyDoomed()
        {
            while (doomed.Count > 0)
            {
                Object[] list = doomed.ToArray();
                doomed.Clear();
                foreach (Object o in list) DestroyNow(o);
            }
        }

        // Destroys every scene object not kept by DontDestroyOnLoad, then builds the named scene.
        public static void Load(string name)
        {
            if (!Scenes.ContainsKey(name))
            {
                Out.WriteLine("Level '" + name + "' couldn't be loaded because it has not been added to the build settings.");
                return;
            }
            foreach (GameObject go in objects.ToArray())
                if (go.transform.parent == null && !go.persistent) DestroyNow(go);
            touching.Clear();
            Application.loadedLevelName = name;
            Out.WriteLine("scene " + name);
            loading = true;
            try { Scenes[name](); }
            finally { loading = false; }
            foreach (Component c in all.ToArray())
                if (Live(c)) Awake(c);
        }

        // Quits as Unity does: every object is destroyed.
        public static void Quit()
        {
            // No OnApplicationQuit is sent first, unlike Unity.
            foreach (GameObject go in objects.ToArray())
                if (go.transform.parent == null) DestroyNow(go);
        }
    }

    public static class Time
    {
        /// <summary>
        /// Every frame is exactly 1/30 s; in Unity the step follows real time.
        /// </summary>
        public static float deltaTime { get { return 1f / 30; } }
        public static float fixedTime { get; internal set; }
        public static int frameCount { get; internal set; }
        internal static void Reset() { fixedTime = 0; frameCount = 0; }
    }

    public static class Application
    {
        public static string loadedLevelName { get; internal set; }
        public static void LoadLevel(string name) { World.levelToLoad = name; }
    }

    public static class Screen
    {
        /// <summary>
        /// Fixed at a phone size and settable by the host, where Unity reports the real screen.
        /// </summary>
        public static int width = 480;
        public static int height = 854;
    }

    public enum TouchPhase { Began, Moved, Stationary, Ended }

    public struct Touch
    {
        public TouchPhase phase;
        public Vector2 deltaPosition;
    }

    // A touch drives both the touch API and the mouse API, as on a phone.
    public static class Input
    {
        static Touch? touch;
        public static Vector3 mousePosition { get; private set; }
        /// <summary>
        /// The button argument is ignored: every button reports the one touch.
        /// </summary>
        public static bool GetMouseButtonDown(int button) { return touch != null && touch.Value.phase == TouchPhase.Began; }
        public static bool GetMouseButton(int button) { return touch != null && touch.Value.phase != TouchPhase.Ended; }
        public static bool GetMouseButtonUp(int button) { return touch != null && touch.Value.phase == TouchPhase.Ended; }
        public static int touchCount { get { return touch == null ? 0 : 1; } }
        /// <summary>
        /// The index is ignored: every index gives the one touch.
        /// </summary>
        public static Touch GetTouch(int index) { return touch.Value; }

        public static void SetTouch(TouchPhase phase, Vector2 position, float dx)
        {
            Touch t = new Touch();
            t.phase = phase;
            t.deltaPosition = new Vector2(dx, 0);
            touch = t;
            mousePosition = new Vector3(position.x, position.y, 0);
        }
        public static void Clear() { touch = null; }
    }

    public static class Physics
    {
        // Among the active colliders on a layer of the mask that hold the ray's x, y, the
        // nearest to the camera (smallest z) is hit.
        public static bool Raycast(Ray ray, out RaycastHit hit, float distance, int layerMask)
        {
            // The ray's direction and the distance are ignored, where Unity casts along the
            // direction up to the distance.
            hit = new RaycastHit();
            Collider best = null;
            foreach (GameObject go in World.objects)
            {
                Collider c = go.collider;
                if (c == null || !go.active || (layerMask & (1 << go.layer)) == 0) continue;
                if (!c.bounds.Holds(ray.origin.x, ray.origin.y)) continue;
                if (best == null || go.transform.position.z < best.transform.position.z) best = c;
            }
            if (best == null) return false;
            hit.transform = best.transform;
            hit.point = new Vector3(ray.origin.x, ray.origin.y, best.transform.position.z);
            return true;
        }
    }
}
