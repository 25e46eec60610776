// Stand-in for the Unity engine's object model (Object, GameObject, Component, Behaviour,
// MonoBehaviour, Transform): the engine cannot run here, so objects live in World's lists.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public class Object
    {
        string _name;
        internal bool destroyed;

        public virtual string name { get { return _name; } set { _name = value; } }

        static bool IsNull(Object o) { return ReferenceEquals(o, null) || o.destroyed; }

        // As in Unity, a destroyed object compares equal to null and tests false.
        public static implicit operator bool(Object o) { return !IsNull(o); }
        public static bool operator ==(Object a, Object b)
        {
            if (IsNull(a) || IsNull(b)) return IsNull(a) && IsNull(b);
            return ReferenceEquals(a, b);
        }
        public static bool operator !=(Object a, Object b) { return !(a == b); }
        public override bool Equals(object o) { return o is Object && this == (Object)o; }
        public override int GetHashCode() { return base.GetHashCode(); }

        /// <summary>
        /// Only a GameObject may be passed: a component fails the cast, where Unity clones the
        /// component's object and returns the copy of that component.
        /// </summary>
        public static Object Instantiate(Object original) { return World.Clone((GameObject)original, null); }
        public static void Destroy(Object obj) { World.RequestDestroy(obj); }
        public static void DestroyObject(Object obj) { World.RequestDestroy(obj); }
        /// <summary>
        /// Only a component may be passed: a GameObject fails the cast, where Unity also takes the
        /// object itself.
        /// </summary>
        public static void DontDestroyOnLoad(Object target)
        {
            ((Component)target).gameObject.persistent = true;
        }
    }

    public class Component : Object
    {
        internal bool awoken, started;
        public GameObject gameObject { get; internal set; }
        public override string name { get { return gameObject.name; } set { gameObject.name = value; } }
        public Transform transform { get { return gameObject.transform; } }
        public Renderer renderer { get { return gameObject.renderer; } }
        public Camera camera { get { return gameObject.camera; } }
        public Rigidbody rigidbody { get { return gameObject.rigidbody; } }
        public Component GetComponent(Type type) { return gameObject.GetComponent(type); }
        internal virtual Component CloneComponent()
        {
            Component c = (Component)MemberwiseClone();
            c.awoken = c.started = c.destroyed = false;
            return c;
        }
    }

    public class Behaviour : Component { }

    public class MonoBehaviour : Behaviour
    {
        public static void print(object message) { World.Out.WriteLine(message); }
    }

    public sealed class GameObject : Object
    {
        public string tag = "Untagged";
        public int layer;
        bool _active = true;
        internal bool persistent, prefab;
        internal List<Component> components = new List<Component>();

        public GameObject(string name)
        {
            this.name = name;
            transform = new Transform();
            transform.gameObject = this;
            components.Add(transform);
            World.objects.Add(this);
        }

        // The object's own flag: a parent's flag does not hide its children.
        public bool active
        {
            get { return _active; }
            // Turning an object on only awakens its components; Unity would also send OnEnable,
            // and OnDisable on turning it off.
            set { bool wake = value && !_active; _active = value; if (wake) World.AwakeAll(this); }
        }
        public Transform transform { get; private set; }
        public Renderer renderer { get { return (Renderer)GetComponent(typeof(Renderer)); } }
        public Camera camera { get { return (Camera)GetComponent(typeof(Camera)); } }
        public Rigidbody rigidbody { get { return (Rigidbody)GetComponent(typeof(Rigidbody)); } }
        public Collider collider { get { return (Collider)GetComponent(typeof(Collider)); } }

        public Component GetComponent(Type type)
        {
            foreach (Component c in components)
                if (type.IsInstanceOfType(c) && !c.destroyed) return c;
            return null;
        }
        public T GetComponent<T>() where T : Component { return (T)GetComponent(typeof(T)); }
        public Component[] GetComponents(Type type) { return components.FindAll(c => type.IsInstanceOfType(c) && !c.destroyed).ToArray(); }

        public T AddComponent<T>() where T : Component, new() { return (T)World.Attach(this, new T()); }

        /// <summary>
        /// Matches the whole name only; Unity also reads a name with '/' as a path through
        /// children.
        /// </summary>
        public static GameObject Find(string name)
        {
            foreach (GameObject go in World.objects)
                if (go.name == name && go._active && !go.destroyed) return go;
            return null;
        }

        /// <summary>
        /// A tag that is not defined gives an empty array here, where Unity throws.
        /// </summary>
        public static GameObject[] FindGameObjectsWithTag(string tag)
        {
            return World.objects.FindAll(go => go.tag == tag && go._active && !go.destroyed).ToArray();
        }
    }

    public class Transform : Component
    {
        Transform _parent;
        internal List<Transform> children = new List<Transform>();
        internal Vector3 localPosition;
        float angle;
        public Vector3 localScale = new Vector3(1, 1, 1);

        Vector3 lossyScale { get { return _parent == null ? localScale : Vector3.Scale(_parent.lossyScale, localScale); } }

        // World position: a parent's move and scale carry its children along.
        public Vector3 position
        {
            get { return _parent == null ? localPosition : _parent.position + Vector3.Scale(_parent.lossyScale, localPosition); }
            set
            {
                if (_parent == null) { localPosition = value; return; }
                Vector3 d = value - _parent.position, s = _parent.lossyScale;
                localPosition = new Vector3(Div(d.x, s.x), Div(d.y, s.y), Div(d.z, s.z));
            }
        }
        static float Div(float a, float b) { return b == 0 ? 0 : a / b; }

        public Quaternion rotation { get { return Quaternion.AboutZ(angle); } }

        public Transform parent
        {
            get { return _parent; }
            set
            {
                Vector3 p = position;
                if (_parent != null) _parent.children.Remove(this);
                _parent = value;
                if (value != null) value.children.Add(this);
                position = p;
            }
        }

        public int childCount { get { return children.Count; } }
        public int GetChildCount() { return children.Count; }
        public Transform GetChild(int index) { return children[index]; }
        public Transform Find(string name) { return children.Find(t => t.gameObject.name == name); }
        public Transform FindChild(string name) { return Find(name); }
        /// <summary>
        /// Only z is kept: x and y are ignored, unlike Unity, which turns about all three axes.
        /// </summary>
        public void Rotate(float x, float y, float z) { angle += z; }
        public void Translate(float x, float y, float z) { position = position + new Vector3(x, y, z); }

        internal void CopyFrom(Transform t) { localPosition = t.localPosition; localScale = t.localScale; angle = t.angle; }
    }
}
