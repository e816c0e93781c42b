// Stand-in for the Unity engine's scene objects and the player loop that drives them: objects,
// components, the hierarchy, the lifecycle messages (Awake, OnEnable, Start, Update, LateUpdate,
// OnDisable), engine coroutines, input, time and Destroy. No rendering, physics or sound device.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public enum Space { World, Self }

    public class Object
    {
        string m_Name;
        internal bool destroyed;

        public virtual string name { get { return m_Name; } set { m_Name = value; } }

        /// <summary>True while the object exists and has not been destroyed.</summary>
        public static implicit operator bool(Object o) { return o != null && !o.destroyed; }

        /// <summary>Takes effect at the end of the frame; null is ignored.</summary>
        public static void Destroy(Object o)
        {
            if (o != null) PlayerLoop.destroys.Add(o);
        }

        /// <summary>Copies the object with its children and components; the copy wakes when active.</summary>
        public static GameObject Instantiate(GameObject original)
        {
            GameObject copy = GameObject.Copy(original, null);
            copy.name = original.name + "(Clone)";
            if (!PlayerLoop.loading && copy.activeInHierarchy) copy.Wake();
            return copy;
        }
    }

    public class Component : Object
    {
        public GameObject gameObject { get; internal set; }
        public Transform transform { get { return gameObject.transform; } }
        public override string name { get { return gameObject.name; } set { gameObject.name = value; } }

        internal bool awoken, live, started;

        public T GetComponent<T>() { return gameObject.GetComponent<T>(); }

        internal Component Copy()
        {
            // MemberwiseClone copies every field, private and unserialized ones included, and
            // leaves references to the source's own children and their components pointing at the
            // source. Unity's Instantiate copies serialized fields only and redirects such
            // references to the matching objects in the copy.
            Component c = (Component)MemberwiseClone();
            c.awoken = c.live = c.started = false;
            return c;
        }

        static readonly Dictionary<(Type, string), MethodInfo> s_Messages = new Dictionary<(Type, string), MethodInfo>();

        /// <summary>Calls a lifecycle method of the component's own classes, private ones included.</summary>
        internal void Send(string message)
        {
            Type type = GetType();
            if (!s_Messages.TryGetValue((type, message), out MethodInfo method))
            {
                for (Type t = type; method == null && t != null && t != typeof(MonoBehaviour); t = t.BaseType)
                    method = t.GetMethod(message, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic
                        | BindingFlags.DeclaredOnly, null, Type.EmptyTypes, null);
                s_Messages[(type, message)] = method;
            }
            if (method == null) return;
            try { method.Invoke(this, null); }
            catch (TargetInvocationException e) { Debug.LogException(e.InnerException); }
        }

        /// <summary>Awake the first time, then OnEnable when the component is enabled.</summary>
        internal void Activate()
        {
            if (!awoken) { awoken = true; Send("Awake"); }
            if (!live && Enabled && gameObject.activeInHierarchy) { live = true; Send("OnEnable"); }
        }

        /// <summary>OnDisable for a live component whose object goes inactive or is destroyed.</summary>
        internal void Deactivate()
        {
            if (live) { live = false; Send("OnDisable"); }
        }

        internal virtual bool Enabled { get { return true; } }
    }

    public class Behaviour : Component
    {
        /// <summary>
        /// In this stub this is a plain field, so setting it sends neither OnEnable nor OnDisable,
        /// unlike Unity's enabled property, which sends them at once. The frame step reads it only
        /// to skip Start, Update and LateUpdate for a disabled component.
        /// </summary>
        public bool enabled = true;
        internal override bool Enabled { get { return enabled; } }
    }

    public class WaitForSeconds
    {
        internal readonly float seconds;
        public WaitForSeconds(float seconds) { this.seconds = seconds; }
    }

    public class MonoBehaviour : Behaviour
    {
        /// <summary>Runs the first step at once; the rest in the frame step, until the object goes inactive.</summary>
        public void StartCoroutine(IEnumerator routine)
        {
            PlayerLoop.Resume(new PlayerLoop.Routine { owner = this, steps = routine });
        }
    }

    public sealed class GameObject : Object
    {
        internal static readonly List<GameObject> all = new List<GameObject>();
        readonly List<Component> components = new List<Component>();

        public string tag = "Untagged";
        public bool activeSelf { get; private set; } = true;
        public Transform transform { get; }

        /// <summary>A RectTransform among the types takes the place of the plain Transform.</summary>
        public GameObject(string name, params Type[] types)
        {
            this.name = name;
            transform = types.Contains(typeof(RectTransform)) ? new RectTransform() : new Transform();
            transform.gameObject = this;
            components.Add(transform);
            all.Add(this);
            foreach (Type t in types.Where(t => t != typeof(RectTransform))) AddComponent(t);
        }

        public bool activeInHierarchy
        {
            get { return activeSelf && (transform.parent == null || transform.parent.gameObject.activeInHierarchy); }
        }

        public T GetComponent<T>() { return components.OfType<T>().FirstOrDefault(); }

        public T[] GetComponents<T>() { return components.OfType<T>().ToArray(); }

        public T AddComponent<T>() where T : Component { return (T)AddComponent(typeof(T)); }

        public Component AddComponent(Type type)
        {
            Component c = (Component)Activator.CreateInstance(type);
            Attach(c);
            if (!PlayerLoop.loading && activeInHierarchy) c.Activate();
            return c;
        }

        void Attach(Component c)
        {
            c.gameObject = this;
            components.Add(c);
        }

        internal void Remove(Component c) { components.Remove(c); }

        public bool CompareTag(string tag) { return this.tag == tag; }

        public void SetActive(bool value)
        {
            if (activeSelf == value) return;
            bool was = activeInHierarchy;
            activeSelf = value;
            if (PlayerLoop.loading) return;
            if (!was && activeInHierarchy) Wake();
            else if (was && !activeInHierarchy) Sleep();
        }

        /// <summary>Awake and OnEnable for this object's components, then for its active children.</summary>
        internal void Wake()
        {
            foreach (Component c in components.ToArray())
                if (activeInHierarchy) c.Activate();
            foreach (Transform child in transform.children.ToArray())
                if (child.gameObject.activeInHierarchy) child.gameObject.Wake();
        }

        void Sleep()
        {
            foreach (Component c in components) c.Deactivate();
            PlayerLoop.routines.RemoveAll(r => r.owner.gameObject == this);
            foreach (Transform child in transform.children) child.gameObject.Sleep();
        }

        /// <summary>Active objects only; "A/B" is a B whose parent is an A, "/A" a root A.</summary>
        public static GameObject Find(string name)
        {
            string[] parts = name.TrimStart('/').Split('/');
            foreach (GameObject go in all)
            {
                if (go.name != parts[parts.Length - 1] || !go.activeInHierarchy) continue;
                Transform t = go.transform.parent;
                int i = parts.Length - 2;
                for (; i >= 0 && t != null && t.name == parts[i]; i--) t = t.parent;
                if (i < 0 && (!name.StartsWith("/") || t == null)) return go;
            }
            return null;
        }

        internal static GameObject Copy(GameObject source, Transform parent)
        {
            GameObject go = new GameObject(source.name, source.transform is RectTransform ? new[] { typeof(RectTransform) } : Type.EmptyTypes);
            go.tag = source.tag;
            go.activeSelf = source.activeSelf;
            if (parent != null) go.transform.SetParent(parent, false);
            go.transform.localPosition = source.transform.localPosition;
            go.transform.localRotation = source.transform.localRotation;
            go.transform.localScale = source.transform.localScale;
            foreach (Component c in source.components.Where(c => !(c is Transform))) go.Attach(c.Copy());
            foreach (Transform child in source.transform.children) Copy(child.gameObject, go.transform);
            return go;
        }

        internal void Dispose()
        {
            destroyed = true;
            all.Remove(this);
            // Components get OnDisable but never OnDestroy, here and in the component branch of
            // Step, unlike Unity, which sends OnDestroy to each destroyed component that had
            // awoken.
            foreach (Component c in components) { c.Deactivate(); c.destroyed = true; }
            PlayerLoop.routines.RemoveAll(r => r.owner.gameObject == this);
            foreach (Transform child in transform.children.ToArray()) child.gameObject.Dispose();
        }
    }

    public class Transform : Component
    {
        internal readonly List<Transform> children = new List<Transform>();

        public Vector3 localPosition;
        public Quaternion localRotation = Quaternion.identity;
        public Vector3 localScale = new Vector3(1f, 1f, 1f);
        public Transform parent { get; private set; }
        public int childCount { get { return children.Count; } }

        public Vector3 position
        {
            get { return parent == null ? localPosition : parent.TransformPoint(localPosition); }
            set { localPosition = parent == null ? value : parent.InverseTransformPoint(value); }
        }

        public Quaternion rotation
        {
            get { return parent == null ? localRotation : parent.rotation * localRotation; }
            set { localRotation = parent == null ? value : Quaternion.Inverse(parent.rotation) * value; }
        }

        Vector3 lossyScale
        {
            get { return parent == null ? localScale : Vector3.Scale(parent.lossyScale, localScale); }
        }

        public Vector3 forward { get { return rotation * Vector3.forward; } }
        public Vector3 up { get { return rotation * Vector3.up; } }

        internal Vector3 TransformPoint(Vector3 p)
        {
            p = localRotation * Vector3.Scale(localScale, p) + localPosition;
            return parent == null ? p : parent.TransformPoint(p);
        }

        internal Vector3 InverseTransformPoint(Vector3 p)
        {
            if (parent != null) p = parent.InverseTransformPoint(p);
            p = Quaternion.Inverse(localRotation) * (p - localPosition);
            return new Vector3(p.x / localScale.x, p.y / localScale.y, p.z / localScale.z);
        }

        /// <summary>Keeps the world position, rotation and scale unless told not to, as the engine does.</summary>
        public void SetParent(Transform newParent, bool worldPositionStays = true)
        {
            Vector3 pos = position, scale = lossyScale;
            Quaternion rot = rotation;
            parent?.children.Remove(this);
            parent = newParent;
            newParent?.children.Add(this);
            if (!worldPositionStays) return;
            position = pos;
            rotation = rot;
            Vector3 ps = newParent == null ? new Vector3(1f, 1f, 1f) : newParent.lossyScale;
            localScale = new Vector3(scale.x / ps.x, scale.y / ps.y, scale.z / ps.z);
        }

        public Transform GetChild(int index) { return children[index]; }

        /// <summary>A child by name or by "A/B" path below this one, inactive ones included.</summary>
        public Transform Find(string path)
        {
            Transform t = this;
            foreach (string part in path.Split('/'))
            {
                t = t.children.FirstOrDefault(c => c.name == part);
                if (t == null) return null;
            }
            return t;
        }

        public void Rotate(float xAngle, float yAngle, float zAngle, Space relativeTo)
        {
            Quaternion q = Quaternion.Euler(xAngle, yAngle, zAngle);
            if (relativeTo == Space.Self) localRotation = localRotation * q;
            else rotation = q * rotation;
        }

        public void RotateAround(Vector3 point, Vector3 axis, float angle)
        {
            Quaternion q = Quaternion.AngleAxis(angle, axis);
            position = point + q * (position - point);
            rotation = q * rotation;
        }
    }

    public class RectTransform : Transform
    {
        /// <summary>The local position in the parent's plane (anchors are left out).</summary>
        public Vector2 anchoredPosition
        {
            get { return localPosition; }
            set { localPosition = new Vector3(value.x, value.y, localPosition.z); }
        }
    }

    /// <summary>The host's side of the engine: scene loading and the frame step.</summary>
    public static class PlayerLoop
    {
        internal class Routine
        {
            public MonoBehaviour owner;
            public IEnumerator steps;
            public double resumeAt;
        }

        internal static bool loading;
        internal static readonly List<Object> destroys = new List<Object>();
        internal static readonly List<Routine> routines = new List<Routine>();

        /// <summary>
        /// Drops the current scene and builds a new one. Awake and OnEnable wait until the build
        /// ends, so that it can set the inspector fields, then run object by object.
        /// </summary>
        public static void Load(Action build)
        {
            foreach (GameObject go in GameObject.all.ToArray()) go.Dispose();
            destroys.Clear();
            MEC.Timing.Clear();
            Input.released.Clear();
            Application.quitRequested = false;
            loading = true;
            try { build(); }
            finally { loading = false; }
            foreach (GameObject go in GameObject.all.ToArray())
                if (go.activeInHierarchy) go.Wake();
        }

        /// <summary>One frame: Starts, Updates, coroutines, LateUpdates, then destroys.</summary>
        public static void Step(float deltaTime)
        {
            Time.deltaTime = deltaTime;
            Time.now += deltaTime;
            foreach (Component c in Live().Where(c => !c.started).ToArray())
                if (c.live && c.Enabled) { c.started = true; c.Send("Start"); }
            Send("Update");
            foreach (Routine r in routines.ToArray())
                if (routines.Contains(r) && Time.now + 1e-4 >= r.resumeAt) { routines.Remove(r); Resume(r); }
            MEC.Timing.Run(MEC.Segment.Update);
            Send("LateUpdate");
            MEC.Timing.Run(MEC.Segment.LateUpdate);
            foreach (Object o in destroys.ToArray())
            {
                if (o is GameObject go) { go.transform.SetParent(null); go.Dispose(); }
                else if (o is Component c) { c.Deactivate(); c.destroyed = true; c.gameObject.Remove(c); }
            }
            destroys.Clear();
            Input.released.Clear();
        }

        static IEnumerable<Component> Live()
        {
            return GameObject.all.ToArray().SelectMany(go => go.GetComponents<Component>()).Where(c => c.live && c.Enabled);
        }

        static void Send(string message)
        {
            foreach (Component c in Live().Where(c => c.started).ToArray())
                if (c.live && c.Enabled) c.Send(message);
        }

        internal static void Resume(Routine r)
        {
            try
            {
                if (!r.steps.MoveNext()) return;
            }
            catch (Exception e) { Debug.LogException(e); return; }
            WaitForSeconds wait = r.steps.Current as WaitForSeconds;
            // Only a yielded WaitForSeconds delays the routine. Any other value, a nested
            // IEnumerator included, resumes it at the next coroutine pass without waiting for what
            // it names, unlike Unity, which first runs a yielded IEnumerator to its end. A routine
            // started during Update gets a resumeAt equal to the current time, so the pass later
            // in the same Step resumes it, where Unity waits for the next frame.
            r.resumeAt = Time.now + (wait != null ? wait.seconds : 0f);
            routines.Add(r);
        }
    }

    public static class Time
    {
        internal static double now;
        public static float deltaTime { get; internal set; }
        public static float time { get { return (float)now; } }
    }

    public static class Input
    {
        internal static readonly HashSet<string> released = new HashSet<string>();

        /// <summary>True during the one frame after the host released the button.</summary>
        public static bool GetButtonUp(string buttonName) { return released.Contains(buttonName); }

        /// <summary>The host's side: the button is let go before the next frame.</summary>
        public static void Release(string buttonName) { released.Add(buttonName); }
    }

    public static class Application
    {
        /// <summary>Set by Quit; the host ends when it sees it.</summary>
        public static bool quitRequested { get; internal set; }

        public static void Quit() { quitRequested = true; }
    }

    public static class Debug
    {
        public static void Log(object message) { Console.WriteLine(message); }
        public static void LogWarning(object message) { Console.WriteLine("Warning: " + message); }
        public static void LogException(Exception exception) { Console.Error.WriteLine(exception); }
    }

    public static class Random
    {
        static readonly System.Random s_Random = new System.Random();

        /// <summary>An int from min up to but not including max.</summary>
        public static int Range(int min, int max) { return s_Random.Next(min, max); }
    }
}
