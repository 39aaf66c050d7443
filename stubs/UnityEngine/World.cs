// The part of the engine stand-in that Unity's player does: the one world of objects, the frame
// loop, scene loading through the host's builders, and the few calls the host makes (make objects
// and prefabs, step frames, feed input, read the recorded controls, reset the world). Own code.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
    public static class World
    {
        static int lastId;
        static List<GameObject> objects = new List<GameObject>();
        static readonly Dictionary<string, Action> builders = new Dictionary<string, Action>();
        static List<MonoBehaviour> awakeQueue = new List<MonoBehaviour>();
        static List<KeyValuePair<Object, float>> destroys = new List<KeyValuePair<Object, float>>();
        static List<Tuple<MonoBehaviour, string, float>> invokes = new List<Tuple<MonoBehaviour, string, float>>();
        static readonly Dictionary<Tuple<Type, string>, MethodInfo> messages = new Dictionary<Tuple<Type, string>, MethodInfo>();
        static bool building;
        static string pendingLoad;
        static int version;
        static int collidersVersion = -1;
        static List<Collider> colliders = new List<Collider>();
        static readonly HashSet<KeyCode> nextDown = new HashSet<KeyCode>();
        static readonly HashSet<string> nextButtons = new HashSet<string>();
        static Vector2? nextClick;

        /// <summary>The scene last loaded.</summary>
        public static string SceneName { get; private set; }

        /// <summary>Exceptions thrown by the scripts' messages, as the engine's console would list them.</summary>
        public static readonly List<Exception> Errors = new List<Exception>();

        /// <summary>The controls drawn in the last frame.</summary>
        public static List<GuiControl> Controls { get; private set; } = new List<GuiControl>();

        /// <summary>True once a script has called Application.Quit.</summary>
        public static bool QuitRequested { get { return Application.quitRequested; } }

        internal static int NextId() { return ++lastId; }
        internal static int Version { get { return version; } }
        internal static void NewIdentity(Object o) { o.id = NextId(); }

        // ---- the host's calls ----

        public static void RegisterScene(string name, Action build) { builders[name] = build; }

        /// <summary>Clears the world: every object goes, time, input and the random sequence start again.</summary>
        public static void Reset()
        {
            foreach (GameObject go in objects) Kill(go);
            objects = new List<GameObject>();
            awakeQueue = new List<MonoBehaviour>();
            destroys = new List<KeyValuePair<Object, float>>();
            invokes = new List<Tuple<MonoBehaviour, string, float>>();
            pendingLoad = null;
            SceneName = null;
            Errors.Clear();
            Controls = new List<GuiControl>();
            GUI.drawing = new List<GuiControl>();
            GUI.click = null;
            nextDown.Clear();
            nextButtons.Clear();
            nextClick = null;
            Input.Reset();
            Physics.Reset();
            Time.scale = 1f;
            Time.time = 0f;
            Time.frameCount = 0;
            // A fixed seed makes each reset repeat the same sequence, where Unity seeds its
            // generator randomly at startup.
            Random.Seed(1);
            Application.quitRequested = false;
            version++;
        }

        /// <summary>Loads a scene at once: the objects not kept go, the builder makes the new ones, Awake runs.</summary>
        public static void LoadScene(string name)
        {
            if (!builders.TryGetValue(name, out Action build)) throw new InvalidOperationException("No scene named " + name);
            foreach (GameObject go in SceneObjects())
                if (go.transform.parentRef == null && !go.keepOnLoad) Kill(go);
            Compact();
            SceneName = name;
            building = true;
            try { build(); }
            finally { building = false; }
            RunAwakeQueue();
        }

        /// <summary>A new object kept out of the scene, to be copied by Instantiate.</summary>
        public static GameObject Prefab(string name)
        {
            GameObject go = new GameObject(name);
            MarkPrefab(go);
            return go;
        }

        public static Texture Texture(string name) { return new Texture2D(name); }
        public static AudioClip Clip(string name) { return new AudioClip(name); }

        /// <summary>An object of that name in the scene, active or not, the earliest made first.</summary>
        public static GameObject Find(string name)
        {
            foreach (GameObject go in SceneObjects())
                if (go.name == name) return go;
            return null;
        }

        public static int Count(Type component)
        {
            int n = 0;
            foreach (GameObject go in SceneObjects())
                if (go.GetComponent(component) != null) n++;
            return n;
        }

        public static void PressKey(KeyCode key) { nextDown.Add(key); }
        public static void HoldKey(KeyCode key, bool hold) { if (hold) Input.held.Add(key); else Input.held.Remove(key); }
        public static void SetAxis(string name, float value) { Input.axes[name] = value; }
        public static void PressButton(string name) { nextButtons.Add(name); }

        /// <summary>Clicks the screen in the next frame, origin bottom-left as Input.mousePosition.</summary>
        public static void ClickScreen(float x, float y) { nextClick = new Vector2(x, y); }

        /// <summary>Clicks, in the next frame, the middle of the control last drawn with that texture or text.</summary>
        public static bool ClickControl(string label)
        {
            for (int i = Controls.Count - 1; i >= 0; i--)
                if (Controls[i].Label == label)
                {
                    Vector2 c = Controls[i].Rect.center;
                    ClickScreen(c.x, Screen.height - c.y);
                    return true;
                }
            return false;
        }

        public static void Step(int frames)
        {
            for (int i = 0; i < frames && !Application.quitRequested; i++) Frame();
        }

        // ---- the frame ----

        static void Frame()
        {
            Time.frameCount++;
            Time.time += Time.deltaTime;
            Input.down.UnionWith(nextDown);
            nextDown.Clear();
            Input.buttonsDown.UnionWith(nextButtons);
            nextButtons.Clear();
            if (nextClick != null)
            {
                Input.mouse = new Vector3(nextClick.Value.x, nextClick.Value.y, 0f);
                Input.mouseDown = true;
                GUI.click = new Vector2(nextClick.Value.x, Screen.height - nextClick.Value.y);
                nextClick = null;
            }
            GUI.drawing = new List<GuiControl>();

            List<MonoBehaviour> scripts = new List<MonoBehaviour>();
            foreach (GameObject go in SceneObjects())
                foreach (Component c in go.components.ToArray())
                    if (c is MonoBehaviour mb) scripts.Add(mb);

            foreach (MonoBehaviour mb in scripts)
                if (!mb.started && Runs(mb))
                {
                    mb.started = true;
                    // A Start that returns IEnumerator is only called, so its body never runs,
                    // where Unity runs it as a coroutine.
                    Send(mb, "Start", null);
                }
            // FixedUpdate and the physics step run exactly once per frame with the frame's delta
            // here, where Unity runs them at a fixed timestep, zero or more times per frame.
            if (Time.scale > 0f)
            {
                Each(scripts, "FixedUpdate");
                Physics.Step(Time.deltaTime);
            }
            // LateUpdate is never sent here, unlike Unity, which sends it after every Update.
            Each(scripts, "Update");
            RunInvokes();
            // OnGUI is called once per frame here, where Unity calls it several times per frame,
            // once for layout, once for repaint and once for each input event.
            Each(scripts, "OnGUI");
            Controls = GUI.drawing;

            GUI.click = null;
            Input.down.Clear();
            Input.mouseDown = false;
            Input.buttonsDown.Clear();
            RunDestroys();
            if (pendingLoad != null)
            {
                string name = pendingLoad;
                pendingLoad = null;
                LoadScene(name);
            }
        }

        static bool Runs(MonoBehaviour mb) { return !mb.destroyed && mb.awoken && mb.enabled && mb.gameObject.activeInHierarchy; }

        static void Each(List<MonoBehaviour> scripts, string message)
        {
            foreach (MonoBehaviour mb in scripts)
                if (mb.started && Runs(mb)) Send(mb, message, null);
        }

        static void RunInvokes()
        {
            List<Tuple<MonoBehaviour, string, float>> due = invokes.FindAll(i => i.Item3 <= Time.time + 1e-4f);
            if (due.Count == 0) return;
            invokes.RemoveAll(i => due.Contains(i));
            foreach (Tuple<MonoBehaviour, string, float> i in due)
                if (!i.Item1.destroyed) Send(i.Item1, i.Item2, null);
        }

        static void RunDestroys()
        {
            List<KeyValuePair<Object, float>> due = destroys.FindAll(d => d.Value <= Time.time + 1e-4f);
            if (due.Count == 0) return;
            destroys.RemoveAll(d => due.Contains(d));
            foreach (KeyValuePair<Object, float> d in due) Kill(d.Key);
            Compact();
        }

        // ---- the engine's own calls ----

        internal static void Register(GameObject go)
        {
            objects.Add(go);
            version++;
        }

        internal static void MarkPrefab(GameObject go)
        {
            go.isPrefab = true;
            objects.Remove(go);
            foreach (Transform child in go.transform.children) MarkPrefab(child.gameObject);
            version++;
        }

        internal static IEnumerable<GameObject> SceneObjects()
        {
            for (int i = 0; i < objects.Count; i++)
                if (!objects[i].destroyed && !objects[i].isPrefab) yield return objects[i];
        }

        // The live colliders of the scene; the list is made again only after objects or components changed.
        internal static IEnumerable<Collider> Colliders()
        {
            if (collidersVersion != version)
            {
                colliders = new List<Collider>();
                foreach (GameObject go in SceneObjects())
                    foreach (Component c in go.components)
                        if (c is Collider col) colliders.Add(col);
                collidersVersion = version;
            }
            List<Collider> all = colliders;
            for (int i = 0; i < all.Count; i++)
                if (all[i].Live) yield return all[i];
        }

        internal static List<T> Components<T>() where T : Component
        {
            List<T> found = new List<T>();
            foreach (GameObject go in SceneObjects())
                if (go.activeInHierarchy)
                    foreach (Component c in go.components)
                        if (c is T t && !t.destroyed) found.Add(t);
            return found;
        }

        internal static void ComponentAdded(Component c)
        {
            version++;
            if (!(c is MonoBehaviour mb) || c.gameObject.isPrefab) return;
            if (building) awakeQueue.Add(mb);
            else if (c.gameObject.activeInHierarchy) Awake(mb);
        }

        internal static void AwakeHierarchy(GameObject go)
        {
            version++;
            if (go.isPrefab || !go.activeInHierarchy) return;
            List<MonoBehaviour> found = new List<MonoBehaviour>();
            Collect(go, found);
            if (building) awakeQueue.AddRange(found);
            else foreach (MonoBehaviour mb in found) Awake(mb);
        }

        static void Collect(GameObject go, List<MonoBehaviour> found)
        {
            if (!go.active) return;
            foreach (Component c in go.components)
                if (c is MonoBehaviour mb) found.Add(mb);
            foreach (Transform child in go.transform.children) Collect(child.gameObject, found);
        }

        static void RunAwakeQueue()
        {
            List<MonoBehaviour> queue = awakeQueue;
            awakeQueue = new List<MonoBehaviour>();
            foreach (MonoBehaviour mb in queue)
                if (mb.gameObject.activeInHierarchy) Awake(mb);
        }

        static void Awake(MonoBehaviour mb)
        {
            if (mb.awoken || mb.destroyed) return;
            mb.awoken = true;
            Send(mb, "Awake", null);
        }

        internal static void RequestLoad(string name)
        {
            if (!builders.ContainsKey(name)) throw new InvalidOperationException("No scene named " + name);
            pendingLoad = name;
        }

        internal static void Invoke(MonoBehaviour mb, string method, float time)
        {
            invokes.Add(Tuple.Create(mb, method, Time.time + time));
        }

        internal static void ScheduleDestroy(Object obj, float t)
        {
            destroys.Add(new KeyValuePair<Object, float>(obj, Time.time + t));
        }

        /// <summary>
        /// Objects vanish without messages here, where Unity sends OnDisable and OnDestroy to the
        /// scripts it destroys.
        /// </summary>
        static void Kill(Object obj)
        {
            if (obj.destroyed) return;
            if (obj is GameObject go)
            {
                Transform t = go.transform;
                if (t.parentRef != null) t.parentRef.children.Remove(t);
                KillTree(go);
            }
            else if (obj is Component c && !(c is Transform))
            {
                c.destroyed = true;
                c.gameObject.components.Remove(c);
            }
            else if (!(obj is Component)) obj.destroyed = true;
            version++;
        }

        static void KillTree(GameObject go)
        {
            go.destroyed = true;
            foreach (Component c in go.components) c.destroyed = true;
            foreach (Transform child in go.transform.children) KillTree(child.gameObject);
        }

        static void Compact() { objects.RemoveAll(o => o.destroyed); }

        internal static Object Instantiate(Object original, Vector3 position, Quaternion rotation)
        {
            // Only a GameObject or Component can be copied here; any other Object fails the cast,
            // where Unity can clone any Object, a ScriptableObject among them.
            GameObject source = original as GameObject ?? ((Component)original).gameObject;
            Dictionary<Object, Object> map = new Dictionary<Object, Object>();
            GameObject copy = Copy(source, map);
            foreach (KeyValuePair<Object, Object> pair in map)
                if (pair.Value is MonoBehaviour mb) Remap(mb, map);
            copy.name = source.name + "(Clone)";
            copy.transform.localPosition = position;
            copy.transform.localRotation = rotation;
            AwakeHierarchy(copy);
            return map[original];
        }

        static GameObject Copy(GameObject source, Dictionary<Object, Object> map)
        {
            GameObject go = new GameObject(source.name);
            go.tag = source.tag;
            go.active = source.active;
            map[source] = go;
            Transform t = go.transform;
            t.localPosition = source.transform.localPosition;
            t.localRotation = source.transform.localRotation;
            t.localScale = source.transform.localScale;
            map[source.transform] = t;
            foreach (Component c in source.components)
            {
                if (c is Transform || c.destroyed) continue;
                Component clone = c.CloneFor(go);
                go.components.Add(clone);
                map[c] = clone;
            }
            foreach (Transform child in source.transform.children)
            {
                GameObject childCopy = Copy(child.gameObject, map);
                childCopy.transform.parentRef = t;
                t.children.Add(childCopy.transform);
            }
            return go;
        }

        // Points the copied script's references into the copied object where they pointed into the original.
        static void Remap(MonoBehaviour mb, Dictionary<Object, Object> map)
        {
            for (Type type = mb.GetType(); type != typeof(MonoBehaviour); type = type.BaseType)
                foreach (FieldInfo f in type.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.DeclaredOnly))
                {
                    object value = f.GetValue(mb);
                    if (value is Object o && map.TryGetValue(o, out Object mapped)) f.SetValue(mb, mapped);
                    else if (value is IList list && !(value is string))
                        for (int i = 0; i < list.Count; i++)
                            if (list[i] is Object e && map.TryGetValue(e, out Object m)) list[i] = m;
                }
        }

        internal static object CopySerialised(object value)
        {
            if (value is Array array) return array.Clone();
            if (value is IList list && value.GetType().IsGenericType)
                return Activator.CreateInstance(value.GetType(), list);
            return value;
        }

        // ---- messages, found by name at any access level ----

        static MethodInfo FindMessage(Type type, string name)
        {
            Tuple<Type, string> key = Tuple.Create(type, name);
            if (messages.TryGetValue(key, out MethodInfo found)) return found;
            for (Type t = type; t != null && t != typeof(MonoBehaviour) && t != typeof(ScriptableObject); t = t.BaseType)
            {
                foreach (MethodInfo m in t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                    if (m.Name == name && m.GetParameters().Length <= 1) { found = m; break; }
                if (found != null) break;
            }
            messages[key] = found;
            return found;
        }

        static void Send(Object target, string message, object arg)
        {
            MethodInfo m = FindMessage(target.GetType(), message);
            if (m == null) return;

            try { m.Invoke(target, m.GetParameters().Length == 1 ? new[] { arg } : null); }
            catch (TargetInvocationException e)
            {
                Exception inner = e.InnerException ?? e;
                Errors.Add(inner);
                Console.Error.WriteLine(target.GetType().Name + "." + message + ": " + inner.GetType().Name + ": " + inner.Message + "\n" + inner.StackTrace);
            }
        }

        internal static void SendMessage(Object target, string message, object arg = null)
        {
            if (target is GameObject go)
            {
                foreach (Component c in go.components.ToArray())
                    if (c is MonoBehaviour mb && !mb.destroyed) Send(mb, message, arg);
            }
            else Send(target, message, arg);
        }
    }
}
