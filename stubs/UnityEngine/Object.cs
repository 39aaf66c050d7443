// Stand-in for the Unity engine's object model (Object, GameObject, Component, Behaviour,
// MonoBehaviour, ScriptableObject and the attributes src/ uses): own code, written from the calls
// that src/ makes. World.cs holds the frame loop that drives it.
using System;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
    public class Object
    {
        internal bool destroyed;
        internal int id = World.NextId();
        string objectName = "";

        /// <summary>
        /// Reading the name of a destroyed object still works here, unlike Unity, which throws a
        /// MissingReferenceException on access to a destroyed object.
        /// </summary>
        public virtual string name { get { return objectName; } set { objectName = value; } }

        static bool Alive(Object o) { return !ReferenceEquals(o, null) && !o.destroyed; }

        public static bool operator ==(Object x, Object y)
        {
            bool ax = Alive(x), ay = Alive(y);
            if (!ax || !ay) return ax == ay;
            return ReferenceEquals(x, y);
        }

        public static bool operator !=(Object x, Object y) { return !(x == y); }

        public static implicit operator bool(Object o) { return Alive(o); }

        public override bool Equals(object other) { return other is Object o ? this == o : other == null && !Alive(this); }
        public override int GetHashCode() { return id; }
        /// <summary>
        /// Gives the short type name, as "Cube (GameObject)", where Unity gives the full one, as
        /// "Cube (UnityEngine.GameObject)".
        /// </summary>
        public override string ToString() { return name + " (" + GetType().Name + ")"; }

        public static Object Instantiate(Object original, Vector3 position, Quaternion rotation)
        {
            return World.Instantiate(original, position, rotation);
        }

        public static void Destroy(Object obj) { Destroy(obj, 0f); }

        public static void Destroy(Object obj, float t) { if (Alive(obj)) World.ScheduleDestroy(obj, t); }

        public static void DontDestroyOnLoad(Object target)
        {
            GameObject go = target is Component c ? c.gameObject : target as GameObject;
            if (Alive(go)) go.transform.root.gameObject.keepOnLoad = true;
        }
    }

    public class GameObject : Object
    {
        internal readonly List<Component> components = new List<Component>();
        internal bool isPrefab;
        internal bool keepOnLoad;
        internal bool active = true;
        string objectTag = "Untagged";

        public GameObject() : this("New Game Object") { }

        public GameObject(string name)
        {
            this.name = name;
            components.Add(new Transform { gameObjectRef = this });
            World.Register(this);
        }

        public Transform transform { get { return (Transform)components[0]; } }
        public GameObject gameObject { get { return this; } }

        /// <summary>
        /// Any string is taken as a tag here, unlike Unity, which throws when the tag is not
        /// defined in the project.
        /// </summary>
        public string tag { get { return objectTag; } set { objectTag = value; } }
        public bool CompareTag(string tag) { return objectTag == tag; }

        public bool activeSelf { get { return active; } }

        public bool activeInHierarchy
        {
            get
            {
                for (Transform t = transform; t != null; t = t.parentRef)
                    if (!t.gameObjectRef.active) return false;
                return true;
            }
        }

        public void SetActive(bool value)
        {
            if (active == value) return;
            active = value;
            // Only Awake is sent on activation here, and nothing on deactivation, where Unity also
            // sends OnEnable and OnDisable.
            if (value) World.AwakeHierarchy(this);
        }

        public T AddComponent<T>() where T : Component { return (T)AddComponent(typeof(T)); }

        public Component AddComponent(Type type)
        {
            Component c = (Component)Activator.CreateInstance(type, true);
            c.gameObjectRef = this;
            components.Add(c);
            foreach (RequireComponent r in type.GetCustomAttributes(typeof(RequireComponent), true))
                if (GetComponent(r.requiredComponent) == null) AddComponent(r.requiredComponent);
            World.ComponentAdded(c);
            return c;
        }

        public T GetComponent<T>() { return (T)(object)GetComponent(typeof(T)); }

        public Component GetComponent(Type type)
        {
            foreach (Component c in components)
                if (!c.destroyed && type.IsInstanceOfType(c)) return c;
            return null;
        }

        /// <summary>
        /// Inactive parents are searched too here, unlike Unity, whose default only finds
        /// components on active objects.
        /// </summary>
        public T GetComponentInParent<T>()
        {
            for (Transform t = transform; t != null; t = t.parentRef)
            {
                Component c = t.gameObjectRef.GetComponent(typeof(T));
                if (c != null) return (T)(object)c;
            }
            return default(T);
        }

        // Returns an active object of that name, the earliest made first.
        public static GameObject Find(string name)
        {
            foreach (GameObject go in World.SceneObjects())
                if (go.name == name && go.activeInHierarchy) return go;
            return null;
        }
    }

    public class Component : Object
    {
        internal GameObject gameObjectRef;

        public GameObject gameObject { get { return gameObjectRef; } }
        public Transform transform { get { return gameObjectRef.transform; } }
        public override string name { get { return gameObjectRef.name; } set { gameObjectRef.name = value; } }
        public string tag { get { return gameObjectRef.tag; } set { gameObjectRef.tag = value; } }

        public T GetComponent<T>() { return gameObjectRef.GetComponent<T>(); }
        public T GetComponentInParent<T>() { return gameObjectRef.GetComponentInParent<T>(); }
        public bool CompareTag(string tag) { return gameObjectRef.CompareTag(tag); }

        // Copies what the engine would keep of this component into a fresh one; references are fixed
        // afterwards by the caller.
        internal virtual Component CloneFor(GameObject owner)
        {
            Component c = (Component)MemberwiseClone();
            c.gameObjectRef = owner;
            c.destroyed = false;
            World.NewIdentity(c);
            return c;
        }
    }

    public class Behaviour : Component
    {
        /// <summary>
        /// A plain field here, so changing it sends no OnEnable or OnDisable as Unity's property
        /// does; Update still stops while it is false.
        /// </summary>
        public bool enabled = true;
    }

    public class MonoBehaviour : Behaviour
    {
        internal bool awoken;
        internal bool started;

        public void Invoke(string methodName, float time) { World.Invoke(this, methodName, time); }

        // A script is copied the way the engine serialises it: a fresh instance with its field
        // initialisers, then the public (serialised) fields copied over.
        internal override Component CloneFor(GameObject owner)
        {
            MonoBehaviour c = (MonoBehaviour)Activator.CreateInstance(GetType(), true);
            c.gameObjectRef = owner;
            c.enabled = enabled;
            // Only public fields are copied, and class values other than arrays and generic lists
            // stay shared, where Unity also copies private SerializeField fields and deep-copies
            // serialisable classes.
            for (Type t = GetType(); t != typeof(MonoBehaviour); t = t.BaseType)
                foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.DeclaredOnly))
                    if (!f.IsDefined(typeof(NonSerializedAttribute)) && !f.IsInitOnly) f.SetValue(c, World.CopySerialised(f.GetValue(this)));
            return c;
        }
    }

    public class ScriptableObject : Object
    {
        public static T CreateInstance<T>() where T : ScriptableObject
        {
            T obj = (T)Activator.CreateInstance(typeof(T), true);
            // Only OnEnable is sent here, where Unity sends Awake and then OnEnable.
            World.SendMessage(obj, "OnEnable");
            return obj;
        }
    }

    [AttributeUsage(AttributeTargets.Field)]
    public class HideInInspector : Attribute { }

    [AttributeUsage(AttributeTargets.Class, AllowMultiple = true)]
    public class RequireComponent : Attribute
    {
        public Type requiredComponent;

        /// <summary>
        /// Takes one type here, where Unity's attribute also takes two or three.
        /// </summary>
        public RequireComponent(Type requiredComponent) { this.requiredComponent = requiredComponent; }
    }
}
