// Stand-in for the Unity engine: objects, GameObjects, components and the scene that holds them, with
// Unity's object lifetimes (Awake on creation, deferred Destroy, destroyed objects equal to null).
using System;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
    public class Object
    {
        internal bool destroyed;

        public string name { get; set; } = "";

        static bool Gone(Object o) { return ReferenceEquals(o, null) || o.destroyed; }

        public static implicit operator bool(Object exists) { return !Gone(exists); }
        public static bool operator ==(Object a, Object b) { return Gone(a) || Gone(b) ? Gone(a) && Gone(b) : ReferenceEquals(a, b); }
        public static bool operator !=(Object a, Object b) { return !(a == b); }

        internal Object CloneFields() { return (Object)MemberwiseClone(); }

        // Clones the whole hierarchy; references inside it point at the clone. Then places it and runs Awake.
        public static T Instantiate<T>(T original, Vector3 position, Quaternion rotation) where T : Object
        {
            // Only a live GameObject can be cloned here, and anything else throws; Unity also
            // instantiates components, which clones their whole GameObject and returns the
            // matching component.
            if (!(original is GameObject source) || Gone(source))
                throw new ArgumentException("The Object you want to instantiate is null.");
            var map = new Dictionary<Object, Object>();
            GameObject copy = Engine.CopyTree(source, null, map);
            copy.name = source.name + "(Clone)";
            foreach (Object o in map.Values)
                if (o is Component c && !(c is Transform))
                    Engine.Remap(c, map);
            copy.transform.position = position;
            copy.transform.rotation = rotation;
            Engine.Wake(copy);
            return (T)(Object)copy;
        }

        // Destroyed at the end of the frame, or t seconds of game time later.
        public static void Destroy(Object obj, float t = 0f)
        {
            if (!Gone(obj))
                Engine.pendingDestroy.Add((obj, Time.time + t));
        }

        public static T FindObjectOfType<T>() where T : Object
        {
            foreach (GameObject g in Engine.Live())
                foreach (Component c in g.components)
                    if (c is T found)
                        return found;
            return null;
        }
    }

    public sealed class GameObject : Object
    {
        internal readonly List<Component> components = new List<Component>();
        internal bool prefab;
        bool active = true;
        string objectTag = "Untagged";

        public GameObject(string name) : this(name, new Transform()) { }

        internal GameObject(string name, Transform t)
        {
            this.name = name;
            t.gameObject = this;
            components.Add(t);
            Engine.objects.Add(this);
        }

        public Transform transform { get { return (Transform)components[0]; } }
        /// <summary>
        /// Any string is accepted as a tag here; Unity throws for a tag that is not defined in the
        /// Tag Manager, and CompareTag logs an error for one.
        /// </summary>
        public string tag { get { return objectTag; } set { objectTag = value; } }
        public bool activeSelf { get { return active; } }
        public bool activeInHierarchy { get { return active && (transform.parent == null || transform.parent.gameObject.activeInHierarchy); } }
        internal bool inScene { get { return !destroyed && !transform.root.gameObject.prefab; } }

        public bool CompareTag(string tag) { return objectTag == tag; }

        public void SetActive(bool value)
        {
            bool was = activeInHierarchy;
            active = value;
            if (!was && activeInHierarchy)
                Engine.Wake(this);
            else if (was && !activeInHierarchy)
                Engine.Disable(this);
        }

        public T AddComponent<T>() where T : Component
        {
            var c = (T)Activator.CreateInstance(typeof(T), true);
            c.gameObject = this;
            if (c is Transform t)
            {
                // a RectTransform takes the place of the plain Transform
                Transform old = transform;
                t.localPos = old.localPos;
                t.localRot = old.localRot;
                t.children.AddRange(old.children);
                foreach (Transform child in t.children)
                    child.parentT = t;
                if (old.parentT != null)
                    old.parentT.children[old.parentT.children.IndexOf(old)] = t;
                t.parentT = old.parentT;
                components[0] = t;
                return c;
            }
            components.Add(c);
            if (inScene && activeInHierarchy)
                Engine.Awaken(c);
            return c;
        }

        public T GetComponent<T>()
        {
            foreach (Component c in components)
                if (c is T found)
                    return found;
            return default(T);
        }

        /// <summary>
        /// A name that no component has is ignored here, unlike Unity, whose default option
        /// requires a receiver and logs an error when none exists.
        /// </summary>
        public void SendMessage(string methodName, object value = null)
        {
            foreach (Component c in components.ToArray())
                if (c is MonoBehaviour)
                    Engine.Call(c, methodName, value);
        }

        /// <summary>
        /// The name is compared whole here; Unity also accepts a path with '/' separators to find a
        /// child in the hierarchy.
        /// </summary>
        public static GameObject Find(string name)
        {
            foreach (GameObject g in Engine.Live())
                if (g.name == name)
                    return g;
            return null;
        }

        /// <summary>
        /// A tag that no object has gives null here, and so does an undefined tag, unlike Unity,
        /// which throws for a tag that is not defined.
        /// </summary>
        public static GameObject FindGameObjectWithTag(string tag)
        {
            foreach (GameObject g in Engine.Live())
                if (g.objectTag == tag)
                    return g;
            return null;
        }

        public static GameObject[] FindGameObjectsWithTag(string tag)
        {
            var found = new List<GameObject>();
            foreach (GameObject g in Engine.Live())
                if (g.objectTag == tag)
                    found.Add(g);
            return found.ToArray();
        }
    }

    public class Component : Object
    {
        GameObject owner;

        public GameObject gameObject { get { return owner; } internal set { owner = value; } }
        public Transform transform { get { return owner.transform; } }
        /// <summary>
        /// Read-only in this stub; Unity's Component.tag can also be set, which sets the tag of the
        /// GameObject.
        /// </summary>
        public string tag { get { return owner.tag; } }

        public T GetComponent<T>() { return owner.GetComponent<T>(); }
        public void SendMessage(string methodName, object value = null) { owner.SendMessage(methodName, value); }

        // engine state that a clone must not share with its original
        internal virtual void ResetClone() { }
    }

    public class Behaviour : Component
    {
        bool isEnabled = true;

        public bool enabled
        {
            get { return isEnabled; }
            set
            {
                if (isEnabled == value)
                    return;
                isEnabled = value;
                if (this is MonoBehaviour m && m.awoken && gameObject.activeInHierarchy)
                    Engine.Call(this, value ? "OnEnable" : "OnDisable");
            }
        }

        internal bool isActiveAndEnabled { get { return isEnabled && gameObject.activeInHierarchy; } }
    }

    public class MonoBehaviour : Behaviour
    {
        internal bool awoken, started;
        internal List<(string method, float next, float rate)> invokes = new List<(string, float, float)>();

        public void InvokeRepeating(string methodName, float time, float repeatRate)
        {
            invokes.Add((methodName, Time.time + time, repeatRate));
        }

        internal override void ResetClone()
        {
            awoken = started = false;
            invokes = new List<(string, float, float)>();
        }
    }

    public enum Space { World, Self }

    public class Transform : Component
    {
        internal Transform parentT;
        internal List<Transform> children = new List<Transform>();
        internal Vector3 localPos;
        internal Quaternion localRot = Quaternion.identity;

        /// <summary>
        /// Write-only here; Unity's localEulerAngles can also be read back.
        /// </summary>
        public Vector3 localEulerAngles { set { localRot = Quaternion.Euler(value); } }

        /// <summary>
        /// World positions come from parent position and rotation alone; this Transform has no
        /// scale, whereas in Unity a parent's scale also scales its children's offsets.
        /// </summary>
        public Vector3 position
        {
            get { return parentT == null ? localPos : parentT.position + parentT.rotation * localPos; }
            set { localPos = parentT == null ? value : Quaternion.Inverse(parentT.rotation) * (value - parentT.position); }
        }

        public Quaternion rotation
        {
            get { return parentT == null ? localRot : parentT.rotation * localRot; }
            set { localRot = parentT == null ? value : Quaternion.Inverse(parentT.rotation) * value; }
        }

        public Transform parent { get { return parentT; } }
        internal Transform root { get { return parentT == null ? this : parentT.root; } }
        public int childCount { get { return children.Count; } }
        public Transform GetChild(int index) { return children[index]; }

        // keeps the world position and rotation
        public void SetParent(Transform newParent)
        {
            Vector3 p = position;
            Quaternion r = rotation;
            if (parentT != null)
                parentT.children.Remove(this);
            parentT = newParent;
            if (newParent != null)
                newParent.children.Add(this);
            position = p;
            rotation = r;
        }

        public Vector3 forward { get { return rotation * Vector3.forward; } }
        public Vector3 right { get { return rotation * Vector3.right; } }

        public void Translate(Vector3 translation, Space relativeTo = Space.Self)
        {
            position += relativeTo == Space.World ? translation : rotation * translation;
        }

        public void LookAt(Transform target) { rotation = Quaternion.LookRotation(target.position - position); }

        public Vector3 TransformDirection(Vector3 direction) { return rotation * direction; }
    }

    public class RectTransform : Transform
    {
        public Vector2 sizeDelta;
    }

    // The scene and the engine's side of object lifetimes; the host steps it (EngineHost.Host).
    internal static class Engine
    {
        internal static readonly List<GameObject> objects = new List<GameObject>();
        internal static readonly List<(Object target, float time)> pendingDestroy = new List<(Object, float)>();
        internal static readonly List<Exception> errors = new List<Exception>();
        static readonly Dictionary<(Type, string), MethodInfo> messages = new Dictionary<(Type, string), MethodInfo>();

        // active GameObjects of the scene, prefabs left out
        internal static List<GameObject> Live()
        {
            return objects.FindAll(g => g.inScene && g.activeInHierarchy);
        }

        // Calls a message on a component, private ones too; an exception is logged and the frame goes on.
        internal static void Call(Component c, string name, object arg = null)
        {
            Type type = c.GetType();
            if (!messages.TryGetValue((type, name), out MethodInfo method))
            {
                for (Type t = type; method == null && t != null; t = t.BaseType)
                    foreach (MethodInfo m in t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                        if (m.Name == name && m.GetParameters().Length <= 1)
                            method = m;
                messages[(type, name)] = method;
            }
            if (method == null)
                return;
            try
            {
                method.Invoke(c, method.GetParameters().Length == 0 ? null : new[] { arg });
            }
            catch (TargetInvocationException e)
            {
                errors.Add(e.InnerException);
                Debug.LogError(e.InnerException);
            }
        }

        internal static void Awaken(Component c)
        {
            if (c is MonoBehaviour m && !m.awoken)
            {
                m.awoken = true;
                Call(m, "Awake");
                if (m.enabled)
                    Call(m, "OnEnable");
            }
            else if (c is MonoBehaviour b && b.enabled)
                Call(b, "OnEnable");
        }

        // Awake (once) and OnEnable for a hierarchy that has become active in the scene
        internal static void Wake(GameObject g)
        {
            if (!g.inScene || !g.activeInHierarchy)
                return;
            foreach (Component c in g.components.ToArray())
                Awaken(c);
            foreach (Transform child in g.transform.children.ToArray())
                Wake(child.gameObject);
        }

        internal static void Disable(GameObject g)
        {
            foreach (Component c in g.components.ToArray())
                if (c is MonoBehaviour m && m.awoken && m.enabled)
                    Call(m, "OnDisable");
            foreach (Transform child in g.transform.children.ToArray())
                if (child.gameObject.activeSelf)
                    Disable(child.gameObject);
        }

        internal static GameObject CopyTree(GameObject source, Transform parent, Dictionary<Object, Object> map)
        {
            var t = (Transform)source.transform.CloneFields();
            t.children = new List<Transform>();
            t.parentT = parent;
            if (parent != null)
                parent.children.Add(t);
            var copy = new GameObject(source.name, t);
            copy.tag = source.tag;
            if (!source.activeSelf)
                copy.SetActive(false);
            map[source] = copy;
            map[source.transform] = t;
            foreach (Component c in source.components)
                if (!(c is Transform))
                {
                    var k = (Component)c.CloneFields();
                    k.gameObject = copy;
                    k.ResetClone();
                    copy.components.Add(k);
                    map[c] = k;
                }
            foreach (Transform child in source.transform.children)
                CopyTree(child.gameObject, t, map);
            return copy;
        }

        internal static void Remap(Component c, Dictionary<Object, Object> map)
        {
            for (Type t = c.GetType(); t != typeof(Component); t = t.BaseType)
                foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                    if (f.GetValue(c) is Object o && map.TryGetValue(o, out Object mapped))
                        f.SetValue(c, mapped);
        }

        internal static void DestroyNow(Object o)
        {
            if (o.destroyed)
                return;
            if (o is GameObject g)
            {
                if (g.inScene && g.activeInHierarchy)
                    Disable(g);
                foreach (Transform child in g.transform.children.ToArray())
                    DestroyNow(child.gameObject);
                foreach (Component c in g.components.ToArray())
                    c.destroyed = true;
                g.transform.SetParent(null);
                objects.Remove(g);
            }
            else if (o is Component c && !(c is Transform))
            {
                if (c is MonoBehaviour m && m.awoken && m.isActiveAndEnabled)
                    Call(m, "OnDisable");
                c.gameObject.components.Remove(c);
            }
            else if (o is Transform)
                return;
            o.destroyed = true;
        }

        // every object of the scene goes; with prefabs too, nothing is left
        internal static void Clear(bool prefabs)
        {
            foreach (GameObject g in objects.ToArray())
                if (g.transform.parent == null && (prefabs || g.inScene))
                    DestroyNow(g);
        }
    }
}
