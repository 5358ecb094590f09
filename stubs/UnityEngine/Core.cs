// Stand-in for the Unity engine's core (UnityEngine, UnityEngine.SceneManagement): objects and their
// hierarchy, components and their lifecycle messages, frames, coroutines and scenes. Not Unity's
// code: only what the game calls and the host in example/ needs, behaving as Unity does there.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using UnityEngine.Events;
using UnityEngine.SceneManagement;

namespace UnityEngine
{
    public class Object
    {
        internal bool destroyed;
        string objectName = "";
        public virtual string name { get { return objectName; } set { objectName = value; } }

        // A destroyed object equals null, as in Unity.
        static bool IsNull(Object o) { return o is null || o.destroyed; }
        public static bool operator ==(Object a, Object b) { return IsNull(a) ? IsNull(b) : !IsNull(b) && ReferenceEquals(a, b); }
        public static bool operator !=(Object a, Object b) { return !(a == b); }

        public static void Destroy(Object obj)
        {
            if (!IsNull(obj)) Engine.pendingDestroy.Add(obj);
        }

        public static void DestroyImmediate(Object obj)
        {
            if (IsNull(obj)) return;
            // Destroying a Transform does nothing here and gives no message, while Unity refuses
            // it and logs an error.
            if (obj is GameObject go) go.Kill();
            else if (obj is Component c && !(c is Transform)) { c.gameObject.components.Remove(c); c.Kill(); }
        }

        public static void DontDestroyOnLoad(Object obj)
        {
            // The topmost ancestor is marked, so its whole tree survives. Unity accepts only root
            // objects and warns otherwise.
            GameObject go = obj as GameObject ?? (obj as Component)?.gameObject;
            while (go.transform.parent is not null) go = go.transform.parent.gameObject;
            go.dontDestroy = true;
        }

        // Copies the object, its components (field values, references inside the copy remapped) and
        // its children; Awake/OnEnable run on the copy once it is whole, when it is active.
        public static T Instantiate<T>(T original, Transform parent) where T : Object
        {
            GameObject source = original as GameObject ?? ((Component)(Object)original).gameObject;
            var map = new Dictionary<Object, Object>();
            // Copies are shallow. Every field, private or not, is copied as is, so lists and
            // arrays stay shared with the original, and only direct fields are remapped. Unity
            // copies serialized fields deeply and also remaps references inside lists.
            GameObject copy = source.Clone(map);
            copy.name = source.name + "(Clone)";
            copy.transform.SetParent(parent, false);
            foreach (var pair in map)
            {
                if (pair.Value is Component c && !(c is Transform)) c.Remap(map);
            }
            copy.SetActive(source.activeSelf);
            return (T)map[original];
        }
    }

    public class GameObject : Object
    {
        internal List<Component> components = new List<Component>();
        internal bool dontDestroy, loading;
        public bool activeSelf { get; private set; } = true;
        public int layer;
        public Transform transform { get; }

        public GameObject() : this("New Game Object") { }

        public GameObject(string name)
        {
            this.name = name;
            loading = SceneManager.building;
            // Every object gets a RectTransform here, whereas Unity gives a plain Transform unless
            // it is a UI object.
            transform = new RectTransform();
            Attach(transform);
            Engine.roots.Add(this);
        }

        public bool activeInHierarchy
        {
            get
            {
                Transform p = transform.parentTransform;
                return activeSelf && !destroyed && (p is null ? !(loading && SceneManager.building) : p.gameObject.activeInHierarchy);
            }
        }

        internal void Attach(Component c)
        {
            c.owner = this;
            components.Add(c);
            if (c is MonoBehaviour b) Engine.behaviours.Add(b);
        }

        public T AddComponent<T>() where T : Component { return (T)AddComponent(typeof(T)); }

        public Component AddComponent(Type type)
        {
            var c = (Component)Activator.CreateInstance(type, true);
            Attach(c);
            if (c is MonoBehaviour b && activeInHierarchy) b.Activate();
            return c;
        }

        public T GetComponent<T>() { return components.OfType<T>().FirstOrDefault(); }

        public void SetActive(bool value)
        {
            if (destroyed || activeSelf == value) return;
            bool was = activeInHierarchy;
            activeSelf = value;
            if (was != activeInHierarchy) Propagate(!was);
        }

        // Runs Awake/OnEnable (or OnDisable) down the hierarchy when it becomes active (or inactive).
        internal void Propagate(bool on)
        {
            foreach (var c in components.ToArray())
            {
                if (activeInHierarchy != on) return;
                if (c is MonoBehaviour b && !b.destroyed)
                {
                    if (on) b.Activate(); else b.Deactivate();
                }
            }
            foreach (var child in transform.children.ToArray())
            {
                if (child.gameObject.activeSelf) child.gameObject.Propagate(on);
            }
        }

        internal void Kill()
        {
            if (activeInHierarchy) Propagate(false);
            Transform p = transform.parentTransform;
            if (p is null) Engine.roots.Remove(this); else p.children.Remove(transform);
            MarkDestroyed();
        }

        void MarkDestroyed()
        {
            foreach (var b in components.OfType<MonoBehaviour>()) Engine.Send(b, "OnDestroy");
            destroyed = true;
            foreach (var c in components) c.Kill();
            foreach (var child in transform.children) child.gameObject.MarkDestroyed();
        }

        internal GameObject Clone(Dictionary<Object, Object> map)
        {
            var g = new GameObject(name) { layer = layer, activeSelf = false };
            map[this] = g;
            map[transform] = g.transform;
            g.transform.CopyFrom(transform);
            foreach (var c in components)
            {
                if (c is Transform) continue;
                Component k = c.Copy();
                g.Attach(k);
                map[c] = k;
            }
            foreach (var child in transform.children)
            {
                GameObject cg = child.gameObject.Clone(map);
                cg.activeSelf = child.gameObject.activeSelf;
                cg.transform.SetParent(g.transform, false);
            }
            return g;
        }

        // Finds an active object by name, as UnitySendMessage does.
        public static GameObject Find(string name)
        {
            // Only an exact name is matched, while Unity's Find also accepts a path with slashes.
            return Engine.roots.ToArray().Select(r => r.FindActive(name)).FirstOrDefault(g => g is not null);
        }

        GameObject FindActive(string n)
        {
            if (!activeInHierarchy) return null;
            if (name == n) return this;
            return transform.children.Select(c => c.gameObject.FindActive(n)).FirstOrDefault(g => g is not null);
        }

        public void SendMessage(string methodName, object value)
        {
            // A method that no behaviour has is ignored silently, while Unity's default options
            // log a no-receiver error.
            foreach (var b in components.OfType<MonoBehaviour>().ToArray()) Engine.Send(b, methodName, value);
        }
    }

    public class Component : Object
    {
        internal GameObject owner;
        public GameObject gameObject { get { return owner; } }
        public Transform transform { get { return owner.transform; } }
        public override string name { get { return owner.name; } set { owner.name = value; } }
        public T GetComponent<T>() { return owner.GetComponent<T>(); }

        internal virtual void Kill() { destroyed = true; }

        internal virtual Component Copy() { return (Component)MemberwiseClone(); }

        // Points the copy's references to objects of the original hierarchy at their copies.
        internal void Remap(Dictionary<Object, Object> map)
        {
            for (Type t = GetType(); t != typeof(Component); t = t.BaseType)
            {
                foreach (var f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                {
                    object v = f.GetValue(this);
                    if (v is Object o && map.TryGetValue(o, out Object n)) f.SetValue(this, n);
                    else if (v is UnityEvent e) f.SetValue(this, e.Remap(map));
                }
            }
        }
    }

    public class Transform : Component
    {
        internal Transform parentTransform;
        internal List<Transform> children = new List<Transform>();
        public Vector3 localPosition;
        public Vector3 localScale = Vector3.one;
        public Quaternion localRotation;

        public Transform parent { get { return parentTransform; } set { SetParent(value, true); } }
        public int childCount { get { return children.Count; } }
        public Transform GetChild(int index) { return children[index]; }
        /// <summary>
        /// Only direct children are matched, by exact name, while Unity's Transform.Find also
        /// follows slash-separated paths.
        /// </summary>
        public Transform Find(string n) { return children.FirstOrDefault(c => c.name == n); }
        public void SetAsFirstSibling() { parentTransform?.children.Remove(this); parentTransform?.children.Insert(0, this); }

        // World position: the parent's position plus the local one (rotation and scale are stored only).
        public Vector3 position
        {
            get { return parentTransform is null ? localPosition : parentTransform.position + localPosition; }
            set { localPosition = parentTransform is null ? value : value - parentTransform.position; }
        }

        public void SetParent(Transform p, bool worldPositionStays)
        {
            Vector3 world = position;
            bool was = gameObject.activeInHierarchy;
            if (parentTransform is null) Engine.roots.Remove(gameObject); else parentTransform.children.Remove(this);
            parentTransform = p;
            if (p is null) Engine.roots.Add(gameObject); else p.children.Add(this);
            if (worldPositionStays) position = world;
            if (was != gameObject.activeInHierarchy) gameObject.Propagate(!was);
        }

        internal virtual void CopyFrom(Transform t)
        {
            localPosition = t.localPosition;
            localScale = t.localScale;
            localRotation = t.localRotation;
        }
    }

    public class RectTransform : Transform
    {
        public Vector2 sizeDelta;

        internal override void CopyFrom(Transform t)
        {
            base.CopyFrom(t);
            sizeDelta = ((RectTransform)t).sizeDelta;
        }
    }

    public class MonoBehaviour : Component
    {
        internal bool awoken, enabledNow, started;

        internal void Activate()
        {
            if (!awoken)
            {
                awoken = true;
                Engine.Send(this, "Awake");
            }
            if (!enabledNow && gameObject.activeInHierarchy)
            {
                enabledNow = true;
                Engine.Send(this, "OnEnable");
            }
        }

        internal void Deactivate()
        {
            if (enabledNow)
            {
                enabledNow = false;
                Engine.Send(this, "OnDisable");
            }
            foreach (var c in Engine.coroutines) if (c.owner == (object)this) c.done = true;
        }

        internal override void Kill()
        {
            base.Kill();
            Deactivate();
        }

        internal override Component Copy()
        {
            var b = (MonoBehaviour)base.Copy();
            b.awoken = b.enabledNow = b.started = false;
            return b;
        }

        internal bool Live { get { return !destroyed && gameObject.activeInHierarchy; } }

        public Coroutine StartCoroutine(IEnumerator routine)
        {
            var c = new Coroutine { owner = this, routine = routine };
            Engine.coroutines.Add(c);
            c.Step();
            return c;
        }

        public void StopCoroutine(Coroutine routine)
        {
            if (routine != null) routine.done = true;
        }

        // Stops only a running coroutine of that same iterator.
        public void StopCoroutine(IEnumerator routine)
        {
            foreach (var c in Engine.coroutines) if (c.routine == routine) c.done = true;
        }
    }

    public class YieldInstruction { }

    public class WaitForEndOfFrame : YieldInstruction { }

    public class WaitForSeconds : YieldInstruction
    {
        internal float seconds;
        public WaitForSeconds(float seconds) { this.seconds = seconds; }
    }

    public class Coroutine : YieldInstruction
    {
        internal MonoBehaviour owner;
        internal IEnumerator routine;
        internal bool done;
        object waitFor;
        int frame;
        float until;

        internal bool Ready
        {
            get
            {
                if (waitFor is Coroutine c) return c.done;
                if (waitFor is WaitForSeconds) return Time.time >= until;
                // WaitForEndOfFrame falls through to this case and resumes in the next frame,
                // after that frame's Update. Unity resumes it at the end of the same frame.
                return Engine.frameCount > frame;
            }
        }

        // Runs the iterator to its next yield; an exception is logged and ends the coroutine.
        internal void Step()
        {
            try
            {
                if (!routine.MoveNext())
                {
                    done = true;
                    return;
                }
            }
            catch (Exception e)
            {
                done = true;
                Debug.LogError(e);
                return;
            }
            waitFor = routine.Current;
            frame = Engine.frameCount;
            if (waitFor is WaitForSeconds w) until = Time.time + w.seconds;
            else if (waitFor is IEnumerator nested) waitFor = owner.StartCoroutine(nested);
        }
    }

    /// <summary>
    /// The host's side of the engine (not Unity API): the example and the tests run frames through it.
    /// </summary>
    public static class Engine
    {
        internal static List<GameObject> roots = new List<GameObject>();
        internal static List<MonoBehaviour> behaviours = new List<MonoBehaviour>();
        internal static List<Coroutine> coroutines = new List<Coroutine>();
        internal static List<Object> pendingDestroy = new List<Object>();
        internal static int frameCount;
        static Dictionary<(Type, string), MethodInfo> methods = new Dictionary<(Type, string), MethodInfo>();

        public static IEnumerable<GameObject> Roots { get { return roots.ToArray(); } }

        // One frame: Start, Update, coroutines, OnGUI, then the destroys asked for this frame.
        public static void Frame(float seconds)
        {
            frameCount++;
            Time.deltaTime = seconds * Time.timeScale;
            Time.time += Time.deltaTime;
            for (int i = 0; i < behaviours.Count; i++)
            {
                var b = behaviours[i];
                if (!b.started && b.Live)
                {
                    b.started = true;
                    Send(b, "Start");
                }
            }
            // Only Start, Update and OnGUI run each frame. FixedUpdate and LateUpdate, which Unity
            // also sends, are never called.
            foreach (var b in behaviours.ToArray()) if (b.started && b.Live) Send(b, "Update");
            foreach (var c in coroutines.ToArray()) if (!c.done && c.Ready) c.Step();
            coroutines.RemoveAll(c => c.done);
            GUI.drawn.Clear();
            // OnGUI is sent once per frame here, whereas Unity calls it once per GUI event,
            // including separate layout and repaint passes.
            foreach (var b in behaviours.ToArray()) if (b.started && b.Live) Send(b, "OnGUI");
            GUI.pressed = null;
            foreach (var o in pendingDestroy.ToArray()) Object.DestroyImmediate(o);
            pendingDestroy.Clear();
            behaviours.RemoveAll(b => b.destroyed);
        }

        public static void ApplicationPause(bool pause) { SendAll("OnApplicationPause", pause); }

        // Quitting sends OnApplicationQuit and saves PlayerPrefs, as Unity does.
        public static void ApplicationQuit()
        {
            SendAll("OnApplicationQuit");
            PlayerPrefs.Save();
        }

        // Destroys every object and resets time, as a new process would start.
        public static void Reset()
        {
            foreach (var r in roots.ToArray()) r.Kill();
            roots.Clear();
            behaviours.Clear();
            coroutines.Clear();
            pendingDestroy.Clear();
            Time.time = Time.deltaTime = 0;
            Time.timeScale = 1;
        }

        static void SendAll(string message, params object[] args)
        {
            foreach (var b in behaviours.ToArray()) if (b.Live) Send(b, message, args);
        }

        // Calls a lifecycle or SendMessage method by name; an exception is logged, as in Unity.
        internal static void Send(MonoBehaviour b, string message, params object[] args)
        {
            Type type = b.GetType();
            if (!methods.TryGetValue((type, message), out MethodInfo m))
            {
                for (Type t = type; m == null && t != typeof(MonoBehaviour); t = t.BaseType)
                {
                    m = t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly).FirstOrDefault(x => x.Name == message);
                }
                methods[(type, message)] = m;
            }
            if (m == null) return;
            try
            {
                m.Invoke(b, m.GetParameters().Length == 0 ? null : args);
            }
            catch (TargetInvocationException e)
            {
                Debug.LogError(e.InnerException);
            }
        }
    }
}

namespace UnityEngine.SceneManagement
{
    public static class SceneManager
    {
        internal static bool building;
        static List<(string name, Action build)> scenes = new List<(string, Action)>();

        // The host registers its scenes in build order (not Unity API).
        public static void AddScene(string name, Action build) { scenes.Add((name, build)); }

        public static string activeSceneName { get; private set; }

        public static void LoadScene(string sceneName)
        {
            int index = scenes.FindIndex(s => s.name == sceneName);
            if (index < 0) Debug.LogError("Scene '" + sceneName + "' couldn't be loaded because it has not been added to the build settings");
            else LoadScene(index);
        }

        // Destroys the old scene's roots (not DontDestroyOnLoad), builds the new one, then runs
        // Awake/OnEnable once the whole scene is built and wired.
        public static void LoadScene(int sceneBuildIndex)
        {
            if (sceneBuildIndex < 0 || sceneBuildIndex >= scenes.Count)
            {
                Debug.LogError("Cannot load scene: Invalid scene index " + sceneBuildIndex);
                return;
            }
            foreach (var r in Engine.Roots) if (!r.dontDestroy) r.Kill();
            activeSceneName = scenes[sceneBuildIndex].name;
            building = true;
            try
            {
                // The scene is built at once, inside this call, while Unity's LoadScene finishes
                // loading only in the next frame.
                scenes[sceneBuildIndex].build();
            }
            finally
            {
                building = false;
            }
            foreach (var r in Engine.Roots)
            {
                if (r.loading && r.activeSelf && !r.destroyed) r.Propagate(true);
                r.loading = false;
            }
        }
    }
}
