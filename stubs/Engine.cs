// Stand-in of the Unity engine (not Unity): the object model, the scene and the frame loop, with only
// the members that the game's scripts, RuntimeRope, _ads_manager and the start call. See README.
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public class Object
    {
        internal bool destroyed;
        string objectName;

        public virtual string name { get => objectName; set => objectName = value; }

        public static bool operator ==(Object a, Object b)
        {
            bool aNull = a is null || a.destroyed, bNull = b is null || b.destroyed;
            return aNull || bNull ? aNull && bNull : ReferenceEquals(a, b);
        }

        public static bool operator !=(Object a, Object b) => !(a == b);
        public override bool Equals(object other) => other is Object o ? this == o : other == null && destroyed;
        public override int GetHashCode() => base.GetHashCode();
        public static implicit operator bool(Object o) => o != null;

        public static void Destroy(Object o) => Engine.toDestroy.Add(o);
        public static void DontDestroyOnLoad(Object o) => Engine.kept.Add(Engine.Owner(o));
        public static T Instantiate<T>(T original) where T : Object => Engine.Clone(original, null, null);
        public static T Instantiate<T>(T original, Vector3 position, Quaternion rotation) where T : Object => Engine.Clone(original, position, rotation);
        public static T FindObjectOfType<T>() where T : Object => Engine.ActiveObjects().SelectMany(g => g.components).OfType<T>().FirstOrDefault();
    }

    public sealed class GameObject : Object
    {
        internal readonly List<Component> components = new List<Component>();
        internal bool isActive = true;
        public string tag = "Untagged";
        public Transform transform { get; }

        public GameObject(string name) : this(name, true) { }

        internal GameObject(string name, bool inScene)
        {
            this.name = name;
            transform = new Transform { owner = this };
            components.Add(transform);
            if (inScene)
                Engine.roots.Add(this);
        }

        public GameObject gameObject => this;
        public bool activeSelf => isActive;
        public bool activeInHierarchy => isActive && (transform.parent is null || transform.parent.gameObject.activeInHierarchy);

        public void SetActive(bool value)
        {
            bool was = activeInHierarchy;
            isActive = value;
            if (was != activeInHierarchy)
                Engine.ActivationChanged(this, !was);
        }

        public T AddComponent<T>() where T : Component, new()
        {
            var component = new T { owner = this };
            components.Add(component);
            if (Engine.live && activeInHierarchy && component is Behaviour b)
                Engine.Wake(b);
            return component;
        }

        public T GetComponent<T>() where T : class => components.OfType<T>().FirstOrDefault();
        /// <summary>
        /// This matches the whole name only, so a name containing '/' finds nothing unless an
        /// object is named that way, unlike Unity, which walks such a name as a path.
        /// </summary>
        public static GameObject Find(string name) => Engine.ActiveObjects().FirstOrDefault(g => g.name == name);
        /// <summary>
        /// A tag that is not defined gives null here, unlike Unity, which throws.
        /// </summary>
        public static GameObject FindWithTag(string tag) => Engine.ActiveObjects().FirstOrDefault(g => g.tag == tag);
    }

    public class Component : Object
    {
        internal GameObject owner;
        public GameObject gameObject => owner;
        public Transform transform => owner.transform;
        public override string name { get => owner.name; set => owner.name = value; }
        public string tag { get => owner.tag; set => owner.tag = value; }
        public T GetComponent<T>() where T : class => owner.GetComponent<T>();
    }

    public class Behaviour : Component
    {
        internal bool isEnabled = true, awoken, started, onEnableCalled;

        public bool enabled
        {
            get => isEnabled;
            set
            {
                isEnabled = value;
                if (awoken && owner.activeInHierarchy)
                {
                    if (value) Engine.Enable(this);
                    else Engine.Disable(this);
                }
            }
        }

        public bool isActiveAndEnabled => isEnabled && owner.activeInHierarchy;
        internal virtual void EngineEnable() { }
        internal virtual void EngineTick() { }
    }

    public class MonoBehaviour : Behaviour
    {
        public void Invoke(string methodName, float time) => Engine.invokes.Add((this, methodName, Time.time + time));
        public bool IsInvoking() => Engine.invokes.Any(i => i.target == this);

        public Coroutine StartCoroutine(IEnumerator routine)
        {
            var c = new Coroutine { owner = this, routine = routine };
            Engine.routines.Add(c);
            Engine.Advance(c);
            return c;
        }

        public void StopCoroutine(IEnumerator routine) => Engine.routines.RemoveAll(c => c.routine == routine);
        /// <summary>
        /// This writes to standard error, unlike Unity, where print logs through Debug.Log.
        /// </summary>
        public static void print(object message) => Console.Error.WriteLine(message);
    }

    public sealed class Coroutine
    {
        internal MonoBehaviour owner;
        internal IEnumerator routine;
        internal float resumeAt;
    }

    public class WaitForSeconds
    {
        internal readonly float seconds;
        public WaitForSeconds(float seconds) => this.seconds = seconds;
    }

    public enum Space { World }

    public sealed class Transform : Component
    {
        Transform parentTransform;
        Vector3 local;
        internal readonly List<Transform> children = new List<Transform>();
        public Quaternion rotation { get; set; } = Quaternion.identity;

        public Vector3 localPosition { get => local; set => local = value; }

        public Vector3 position
        {
            // World position is the parent's position plus the local offset; parent rotation and
            // scale play no part, unlike Unity.
            get => parentTransform is null ? local : parentTransform.position + local;
            set => local = parentTransform is null ? value : value - parentTransform.position;
        }

        public Transform parent
        {
            get => parentTransform;
            set
            {
                Vector3 world = position;
                bool was = owner.activeInHierarchy;
                if (parentTransform is null) Engine.roots.Remove(owner);
                else parentTransform.children.Remove(this);
                parentTransform = value;
                if (value is null) Engine.roots.Add(owner);
                else value.children.Add(this);
                position = world;
                if (was != owner.activeInHierarchy)
                    Engine.ActivationChanged(owner, !was);
            }
        }

        internal void Attach(Transform newParent)
        {
            parentTransform = newParent;
            newParent.children.Add(this);
        }

        public int childCount => children.Count;
        public Transform GetChild(int index) => children[index];

        /// <summary>A child by name, active or not; "a/b" walks down the path.</summary>
        public Transform Find(string path)
        {
            Transform t = this;
            foreach (string part in path.Split('/'))
            {
                t = t.children.FirstOrDefault(c => c.name == part);
                if (t is null) return null;
            }
            return t;
        }

        /// <summary>Rotation is stored, not applied, so a move relative to a transform or the world is the same.</summary>
        public void Translate(Vector3 translation, Transform relativeTo) => position += translation;
        public void Translate(Vector3 translation, Space relativeTo) => position += translation;
    }

    /// <summary>The host's handle on the engine: the scene, the frame loop and the output of what reaches the user.</summary>
    public static class Engine
    {
        public static TextWriter Out = Console.Out;
        /// <summary>Builds the objects of the scene with this build index.</summary>
        public static Action<int> BuildScene;
        public static int activeScene;
        public static bool quit;

        internal static List<GameObject> roots = new List<GameObject>();
        internal static readonly HashSet<GameObject> kept = new HashSet<GameObject>();
        internal static readonly List<(MonoBehaviour target, string method, float at)> invokes = new List<(MonoBehaviour, string, float)>();
        internal static readonly List<Coroutine> routines = new List<Coroutine>();
        internal static readonly List<Object> toDestroy = new List<Object>();
        internal static bool live;
        static int? sceneToLoad;
        static readonly Dictionary<(Type, string), MethodInfo> methods = new Dictionary<(Type, string), MethodInfo>();

        public static void Say(string line) => Out.WriteLine(line);
        public static IReadOnlyList<GameObject> Roots => roots;
        public static IReadOnlyList<Transform> Children(Transform t) => t.children;

        /// <summary>Starts afresh: no objects, no timers, unscaled time at zero.</summary>
        public static void Reset()
        {
            foreach (GameObject root in roots.ToList())
                DestroyNow(root);
            kept.Clear(); invokes.Clear(); routines.Clear(); toDestroy.Clear();
            live = false; quit = false; sceneToLoad = null;
            Time.time = 0; Time.timeScale = 1; Time.deltaTime = 0;
        }

        internal static GameObject Owner(Object o) => o as GameObject ?? ((Component)o).gameObject;

        public static void LoadScene(int index)
        {
            foreach (GameObject root in roots.Where(r => !kept.Contains(r)).ToList())
                DestroyNow(root);
            activeScene = index;
            live = false;
            BuildScene(index);
            live = true;
            foreach (GameObject root in roots.ToList())
                WakeTree(root);
        }

        internal static void RequestScene(int index) => sceneToLoad = index;

        /// <summary>One frame: Start, Update, invokes and coroutines, animations, LateUpdate, then destroys and scene loads.</summary>
        public static void Step(float seconds)
        {
            Time.deltaTime = seconds * Time.timeScale;
            Time.time += Time.deltaTime;
            foreach (Behaviour b in Live())
            {
                if (!b.started && b.isActiveAndEnabled && !b.destroyed)
                {
                    b.started = true;
                    Send(b, "Start");
                }
            }
            Each("Update");
            foreach (var call in invokes.Where(i => i.at <= Time.time).OrderBy(i => i.at).ToList())
            {
                invokes.Remove(call);
                if (!call.target.destroyed)
                    Send(call.target, call.method);
            }
            // A coroutine started during this frame's Start, Update or an invoke already has
            // resumeAt equal to the current time, so it takes a second step in the same frame,
            // unlike Unity, where a yield null waits for the next frame.
            foreach (Coroutine c in routines.Where(r => r.resumeAt <= Time.time).ToList())
                if (routines.Contains(c))
                    Advance(c);
            foreach (Behaviour b in Live())
                if (b.isActiveAndEnabled) b.EngineTick();
            Each("LateUpdate");
            EndOfFrame();
            Input.Clear();
        }

        static void Each(string message)
        {
            foreach (Behaviour b in Live())
                if (b.started && b.isActiveAndEnabled && !b.destroyed)
                    Send(b, message);
        }

        internal static void EndOfFrame()
        {
            while (toDestroy.Count > 0)
            {
                Object o = toDestroy[0];
                toDestroy.RemoveAt(0);
                if (o.destroyed) continue;
                if (o is GameObject g) DestroyNow(g);
                else
                {
                    if (o is Behaviour b) Disable(b);
                    o.destroyed = true;
                    ((Component)o).gameObject.components.Remove((Component)o);
                }
            }
            if (sceneToLoad is int index)
            {
                sceneToLoad = null;
                LoadScene(index);
            }
        }

        static void DestroyNow(GameObject g)
        {
            if (g.activeInHierarchy) ActivationChanged(g, false);
            if (g.transform.parent is null) roots.Remove(g);
            else g.transform.parent.children.Remove(g.transform);
            MarkDestroyed(g);
            invokes.RemoveAll(i => i.target.gameObject == null);
        }

        static void MarkDestroyed(GameObject g)
        {
            g.destroyed = true;
            kept.Remove(g);
            foreach (Component c in g.components) c.destroyed = true;
            foreach (Transform child in g.transform.children) MarkDestroyed(child.gameObject);
        }

        /// <summary>Active objects, depth first in scene order.</summary>
        public static IEnumerable<GameObject> ActiveObjects() => roots.Where(r => r.isActive).ToList().SelectMany(Subtree);

        static List<Behaviour> Live() => ActiveObjects().SelectMany(g => g.components).OfType<Behaviour>().ToList();

        internal static void ActivationChanged(GameObject g, bool nowActive)
        {
            if (!live) return;
            if (nowActive) WakeTree(g);
            else
            {
                foreach (GameObject o in Subtree(g))
                {
                    foreach (Behaviour b in o.components.OfType<Behaviour>().ToList()) Disable(b);
                    routines.RemoveAll(r => r.owner.gameObject == o);
                }
            }
        }

        static IEnumerable<GameObject> Subtree(GameObject g)
        {
            yield return g;
            foreach (Transform child in g.transform.children.ToList())
                if (child.gameObject.isActive)
                    foreach (GameObject o in Subtree(child.gameObject)) yield return o;
        }

        static void WakeTree(GameObject g)
        {
            if (!g.activeInHierarchy || g.destroyed) return;
            foreach (Behaviour b in g.components.OfType<Behaviour>().ToList())
                if (g.activeInHierarchy) Wake(b);
            foreach (Transform child in g.transform.children.ToList())
                WakeTree(child.gameObject);
        }

        internal static void Wake(Behaviour b)
        {
            if (!b.awoken)
            {
                b.awoken = true;
                Send(b, "Awake");
            }
            if (b.isEnabled && b.gameObject.activeInHierarchy) Enable(b);
        }

        internal static void Enable(Behaviour b)
        {
            if (b.onEnableCalled) return;
            b.onEnableCalled = true;
            b.EngineEnable();
            Send(b, "OnEnable");
        }

        internal static void Disable(Behaviour b)
        {
            if (!b.onEnableCalled) return;
            b.onEnableCalled = false;
            Send(b, "OnDisable");
        }

        /// <summary>Calls the method of that name, public or private, with the arguments; a thrown exception is reported, as Unity logs it.</summary>
        public static void Send(Component target, string method, params object[] args)
        {
            Type type = target.GetType();
            if (!methods.TryGetValue((type, method), out MethodInfo info))
            {
                for (Type t = type; info == null && t != null; t = t.BaseType)
                    info = t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)
                        .FirstOrDefault(m => m.Name == method && m.GetParameters().Length == args.Length);
                methods[(type, method)] = info;
            }
            if (info == null) return;
            try
            {
                info.Invoke(target, args);
            }
            catch (TargetInvocationException e)
            {
                Report(e.InnerException, type.Name + "." + method);
            }
        }

        static string lastReport;

        /// <summary>An exception that a script throws is one line of output, as Unity logs it; the same one again each frame is not repeated.</summary>
        internal static void Report(Exception e, string where)
        {
            string line = $"exception: {e.GetType().Name} in {where}: {e.Message}";
            if (line != lastReport) Say(line);
            lastReport = line;
        }

        /// <summary>Sends a message to every script on the object, as Unity's SendMessage.</summary>
        public static void SendToObject(GameObject g, string method, params object[] args)
        {
            // A method that no script has is passed over silently, unlike Unity's SendMessage,
            // which by default logs an error when nothing receives it.
            foreach (MonoBehaviour m in g.components.OfType<MonoBehaviour>().ToList())
                Send(m, method, args);
        }

        internal static void Advance(Coroutine c)
        {
            bool more;
            try
            {
                more = c.routine.MoveNext();
            }
            catch (Exception e)
            {
                Report(e, c.owner.GetType().Name + " coroutine");
                more = false;
            }
            if (!more)
            {
                routines.Remove(c);
                return;
            }
            // Only WaitForSeconds delays a resume; any other yielded value, a nested Coroutine
            // included, lets the routine go on at the next pass, unlike Unity, which waits for a
            // yielded coroutine to finish.
            c.resumeAt = c.routine.Current is WaitForSeconds w ? Time.time + w.seconds : Time.time;
        }

        internal static T Clone<T>(T original, Vector3? position, Quaternion? rotation) where T : Object
        {
            GameObject source = Owner(original);
            GameObject copy = CloneTree(source, null);
            copy.name = source.name + "(Clone)";
            roots.Add(copy);
            if (position is Vector3 p) copy.transform.position = p;
            if (rotation is Quaternion r) copy.transform.rotation = r;
            if (live) WakeTree(copy);
            return original is GameObject ? copy as T : copy.components.First(c => c.GetType() == original.GetType()) as T;
        }

        static GameObject CloneTree(GameObject source, Transform parent)
        {
            var copy = new GameObject(source.name, false) { tag = source.tag, isActive = source.isActive };
            copy.transform.localPosition = source.transform.localPosition;
            copy.transform.rotation = source.transform.rotation;
            foreach (Component c in source.components.Where(c => !(c is Transform)))
            {
                // Fields are copied as they are, so a field that refers to an object inside the
                // cloned tree still points at the source, unlike Unity, which remaps such
                // references to the copies.
                var n = (Component)Activator.CreateInstance(c.GetType(), true);
                for (Type t = c.GetType(); t != typeof(MonoBehaviour) && t != typeof(Behaviour) && t != typeof(Component); t = t.BaseType)
                    foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                        f.SetValue(n, f.GetValue(c));
                if (c is Behaviour b) ((Behaviour)n).isEnabled = b.isEnabled;
                n.owner = copy;
                copy.components.Add(n);
            }
            if (parent != null)
                copy.transform.Attach(parent);
            foreach (Transform child in source.transform.children)
                CloneTree(child.gameObject, copy.transform);
            return copy;
        }
    }
}
