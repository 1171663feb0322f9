// Stand-in for the Unity engine (4.x API): objects, game objects, components, transforms and
// scripts. It is not Unity; Host.cs runs their life cycle.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    [AttributeUsage(AttributeTargets.Field)]
    public class SerializeField : Attribute { }

    public class Object
    {
        string ownName;
        internal bool destroyed;
        public virtual string name { get { return ownName; } set { ownName = value; } }

        public static bool operator ==(Object a, Object b)
        {
            bool aNull = ReferenceEquals(a, null) || a.destroyed, bNull = ReferenceEquals(b, null) || b.destroyed;
            if (aNull || bNull) return aNull && bNull;
            return ReferenceEquals(a, b);
        }
        public static bool operator !=(Object a, Object b) { return !(a == b); }
        public static implicit operator bool(Object o) { return o != null; }
        public override bool Equals(object o) { return ReferenceEquals(this, o) || (o == null && destroyed); }
        public override int GetHashCode() { return base.GetHashCode(); }
        public override string ToString() { return name; }

        /// <summary>Destroyed at the end of the frame, or after t scaled seconds.</summary>
        public static void Destroy(Object obj, float t = 0)
        {
            if (ReferenceEquals(obj, null)) return;
            Host.ScheduleDestroy(obj, Time.time + t);
        }

        public static void DontDestroyOnLoad(Object obj)
        {
            GameObject go = obj as GameObject ?? (obj as Component)?.gameObject;
            if (go != null) go.transform.Root.gameObject.keep = true;
        }

        public static Object Instantiate(Object original)
        {
            GameObject source = original as GameObject ?? ((Component)original).gameObject;
            return Instantiate(original, source.transform.position, source.transform.rotation);
        }

        /// <summary>Deep-copies the object's GameObject; references inside the copy point into the copy.</summary>
        public static Object Instantiate(Object original, Vector3 position, Quaternion rotation)
        {
            GameObject source = original as GameObject ?? ((Component)original).gameObject;
            var map = new Dictionary<object, object>();
            GameObject copy = source.CloneTree(map, null);
            copy.name = source.name + "(Clone)";
            copy.transform.localPosition = position;
            copy.transform.rotation = rotation;
            foreach (var pair in map.ToList())
                if (pair.Key is Component c && !(c is Transform)) Host.CopyFields(c, (Component)pair.Value, map);
            copy.Register();
            copy.WakeTree();
            if (original is GameObject) return copy;
            return (Object)map[original];
        }
    }

    public class GameObject : Object
    {
        internal readonly List<Component> components = new List<Component>();
        internal bool active = true, inScene, keep;
        public string tag = "Untagged";
        public int layer;
        public Transform transform { get; private set; }
        public GameObject gameObject { get { return this; } }

        public GameObject(string name) : this(name, true) { }
        internal GameObject(string name, bool inScene)
        {
            this.name = name;
            transform = new Transform();
            transform.Attach(this);
            components.Add(transform);
            if (inScene) Register();
        }

        internal void Register()
        {
            foreach (GameObject go in Tree()) { go.inScene = true; Host.objects.Add(go); }
        }

        internal IEnumerable<GameObject> Tree()
        {
            yield return this;
            foreach (Transform child in transform.children.ToList())
                foreach (GameObject go in child.gameObject.Tree()) yield return go;
        }

        public bool activeSelf { get { return active; } }
        public bool activeInHierarchy { get { return active && !destroyed && (transform.parent == null || transform.parent.gameObject.activeInHierarchy); } }

        /// <summary>
        /// Unlike Unity, which sends OnEnable and OnDisable when an object's active state changes,
        /// this stub sends neither. Turning an object on here only runs Awake on scripts that have
        /// not yet awoken.
        /// </summary>
        public void SetActive(bool value)
        {
            active = value;
            if (value) WakeTree();
        }

        internal void WakeTree()
        {
            if (!inScene || !activeInHierarchy) return;
            foreach (GameObject go in Tree())
                if (go.activeInHierarchy)
                    foreach (MonoBehaviour mb in go.components.OfType<MonoBehaviour>().ToList()) mb.Wake();
        }

        internal GameObject CloneTree(Dictionary<object, object> map, Transform parent)
        {
            var copy = new GameObject(name, false) { tag = tag, layer = layer, active = active };
            map[this] = copy;
            map[transform] = copy.transform;
            copy.transform.localPosition = transform.localPosition;
            copy.transform.localScale = transform.localScale;
            copy.transform.rotation = transform.rotation;
            copy.transform.SetParentRaw(parent);
            foreach (Component c in components)
            {
                if (c is Transform) continue;
                var nc = (Component)Activator.CreateInstance(c.GetType(), true);
                nc.Attach(copy);
                copy.components.Add(nc);
                map[c] = nc;
            }
            foreach (Transform child in transform.children) child.gameObject.CloneTree(map, copy.transform);
            return copy;
        }

        public T GetComponent<T>() where T : class { return components.OfType<T>().FirstOrDefault(c => !((Object)(object)c).destroyed); }
        public Component GetComponent(Type type) { return components.FirstOrDefault(c => type.IsInstanceOfType(c) && !c.destroyed); }

        public T GetComponentInChildren<T>() where T : class { return GetComponentsInChildren<T>().FirstOrDefault(); }

        /// <summary>Components on this object and its descendants that are active.</summary>
        public T[] GetComponentsInChildren<T>() where T : class
        {
            return Tree().Where(go => go.activeInHierarchy || (!go.inScene && go.IsActiveChain()))
                .SelectMany(go => go.components.OfType<T>()).Where(c => !((Object)(object)c).destroyed).ToArray();
        }

        bool IsActiveChain() { return active && (transform.parent == null || transform.parent.gameObject.IsActiveChain()); }

        public T AddComponent<T>() where T : Component { return (T)AddComponent(typeof(T)); }
        public Component AddComponent(Type type)
        {
            var c = (Component)Activator.CreateInstance(type, true);
            c.Attach(this);
            components.Add(c);
            if (c is MonoBehaviour mb && inScene && activeInHierarchy) mb.Wake();
            return c;
        }

        /// <summary>Calls the named method on every script here; a method with no parameter is called without the argument.</summary>
        public void SendMessage(string methodName, object value = null)
        {
            // Here a script without the named method is skipped silently, because Host.Call just
            // returns. Unity's default SendMessage logs an error when no script receives the
            // message.
            foreach (MonoBehaviour mb in components.OfType<MonoBehaviour>().ToList())
                if (!mb.destroyed) Host.Call(mb, methodName, value);
        }

        /// <summary>An active object whose hierarchy ends with the given path, e.g. "Anchor/Panel/Dialogue".</summary>
        public static GameObject Find(string path)
        {
            // The leading '/' is trimmed, so "/A/B" matches any B whose parent is an A, at any
            // depth. In Unity, a leading '/' requires the first name to be a root object.
            string[] parts = path.Trim('/').Split('/');
            foreach (GameObject go in Host.objects)
            {
                if (!go.activeInHierarchy) continue;
                Transform t = go.transform;
                int i = parts.Length - 1;
                while (i >= 0 && t != null && t.gameObject.name == parts[i]) { t = t.parent; i--; }
                if (i < 0) return go;
            }
            return null;
        }

        public static GameObject FindGameObjectWithTag(string tag)
        {
            // A tag that is not defined gives null in this stub, unlike Unity, which throws.
            return Host.objects.FirstOrDefault(go => go.tag == tag && go.activeInHierarchy);
        }
    }

    public class Component : Object
    {
        GameObject owner;
        internal void Attach(GameObject go) { owner = go; }
        public GameObject gameObject { get { return owner; } }
        public Transform transform { get { return owner.transform; } }
        public override string name { get { return owner.name; } set { owner.name = value; } }
        public string tag { get { return owner.tag; } set { owner.tag = value; } }
        public Rigidbody2D rigidbody2D { get { return owner.GetComponent<Rigidbody2D>(); } }
        public AudioSource audio { get { return owner.GetComponent<AudioSource>(); } }
        public Renderer renderer { get { return owner.GetComponent<Renderer>(); } }
        public T GetComponent<T>() where T : class { return owner.GetComponent<T>(); }
        public Component GetComponent(Type type) { return owner.GetComponent(type); }
        public T GetComponentInChildren<T>() where T : class { return owner.GetComponentInChildren<T>(); }
        public T[] GetComponentsInChildren<T>() where T : class { return owner.GetComponentsInChildren<T>(); }
        public void SendMessage(string methodName, object value = null) { owner.SendMessage(methodName, value); }
    }

    public class Behaviour : Component
    {
        public bool enabled = true;
    }

    public class Coroutine
    {
        internal IEnumerator routine;
        internal object wait;
        internal MonoBehaviour owner;
    }

    public class YieldInstruction { }

    public sealed class WaitForSeconds : YieldInstruction
    {
        internal float seconds;
        public WaitForSeconds(float seconds) { this.seconds = seconds; }
    }

    public class MonoBehaviour : Behaviour
    {
        internal bool awoken, started;

        internal void Wake()
        {
            if (awoken) return;
            awoken = true;
            Host.Call(this, "Awake", null);
        }

        /// <summary>Runs the routine to its first yield at once; the rest runs in later frames.</summary>
        public Coroutine StartCoroutine(IEnumerator routine)
        {
            // No check is made that the object is active. Unity refuses to start a coroutine on an
            // inactive object and logs an error.
            var co = new Coroutine { routine = routine, owner = this };
            if (Host.Step(co)) Host.coroutines.Add(co);
            return co;
        }

        public void Invoke(string methodName, float time) { Host.AddInvoke(this, methodName, time, -1); }
        public void InvokeRepeating(string methodName, float time, float repeatRate) { Host.AddInvoke(this, methodName, time, repeatRate); }
        public void CancelInvoke() { Host.invokes.RemoveAll(i => i.owner == this); }
        public void CancelInvoke(string methodName) { Host.invokes.RemoveAll(i => i.owner == this && i.method == methodName); }

        public static void print(object message) { Debug.Log(message); }
    }

    public class Transform : Component, IEnumerable
    {
        internal readonly List<Transform> children = new List<Transform>();
        Transform parentT;
        public Vector3 localPosition;
        public Vector3 localScale = Vector3.one;
        /// <summary>
        /// Rotation is stored per transform and never combined with a parent's. Turning a parent
        /// here leaves its children's rotation unchanged, unlike Unity.
        /// </summary>
        public Quaternion rotation = Quaternion.identity;

        public Transform parent
        {
            get { return parentT; }
            set { Vector3 world = position; SetParentRaw(value); position = world; if (value != null && value.gameObject.inScene) gameObject.WakeTree(); }
        }

        internal void SetParentRaw(Transform value)
        {
            parentT?.children.Remove(this);
            parentT = value;
            value?.children.Add(this);
        }

        internal Transform Root { get { return parentT == null ? this : parentT.Root; } }

        /// <summary>The parent's position plus the local position.</summary>
        public Vector3 position
        {
            // Parent rotation and scale are ignored here. Unity's world position passes the local
            // position through the parent's scale and rotation, so results differ for any parent
            // that is rotated or not at unit scale.
            get { return parentT == null ? localPosition : parentT.position + localPosition; }
            set { localPosition = parentT == null ? value : value - parentT.position; }
        }

        public int childCount { get { return children.Count(c => !c.gameObject.destroyed); } }
        public Transform GetChild(int index) { return children.Where(c => !c.gameObject.destroyed).ElementAt(index); }

        /// <summary>A descendant by path, inactive ones included.</summary>
        public Transform Find(string path)
        {
            Transform t = this;
            foreach (string part in path.Split('/'))
            {
                t = t.children.FirstOrDefault(c => c.gameObject.name == part && !c.gameObject.destroyed);
                if (t == null) return null;
            }
            return t;
        }
        public Transform FindChild(string path) { return Find(path); }

        public IEnumerator GetEnumerator() { return children.ToList().GetEnumerator(); }
    }
}
