// Stands in for Unity's engine API: Object, GameObject, Component, Behaviour and the inspector attributes.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public class UnityException : Exception
    {
        public UnityException(string message) : base(message) { }
    }

    [AttributeUsage(AttributeTargets.Field, AllowMultiple = true)]
    public class HeaderAttribute : Attribute
    {
        /// <summary>
        /// The header text is discarded here, while Unity's HeaderAttribute keeps it in its header
        /// field.
        /// </summary>
        public HeaderAttribute(string header) { }
    }

    [AttributeUsage(AttributeTargets.Field | AttributeTargets.Class | AttributeTargets.Struct, AllowMultiple = true)]
    public class SpaceAttribute : Attribute
    {
        /// <summary>
        /// The height is discarded here, while Unity's SpaceAttribute keeps it in its height field.
        /// </summary>
        public SpaceAttribute(float height) { }
    }

    public sealed class SerializeField : Attribute { }

    [AttributeUsage(AttributeTargets.Field)]
    public sealed class HideInInspector : Attribute { }

    /// Base of every engine object; a destroyed object compares equal to null.
    public class Object
    {
        static int lastId;
        [NonSerialized] internal bool dead;
        [NonSerialized] internal readonly int id = ++lastId;
        [NonSerialized] string objName = "";

        public virtual string name { get { return objName; } set { objName = value; } }

        public static bool operator ==(Object a, Object b)
        {
            if ((object)a == null) return (object)b == null || b.dead;
            if ((object)b == null) return a.dead;
            return ReferenceEquals(a, b);
        }
        public static bool operator !=(Object a, Object b) { return !(a == b); }
        public override bool Equals(object o) { return o is Object x ? this == x : o == null && dead; }
        public override int GetHashCode() { return id; }
        public override string ToString() { return name + " (" + GetType().FullName + ")"; }

        public static T Instantiate<T>(T original) where T : Object { return (T)PlayerLoop.Clone(original, null, null, null); }
        public static T Instantiate<T>(T original, Vector3 position, Quaternion rotation) where T : Object { return (T)PlayerLoop.Clone(original, null, position, rotation); }
        public static T Instantiate<T>(T original, Vector3 position, Quaternion rotation, Transform parent) where T : Object { return (T)PlayerLoop.Clone(original, parent, position, rotation); }

        public static void Destroy(Object obj, float t = 0f) { PlayerLoop.DestroyLater(obj, t); }

        public static void DontDestroyOnLoad(Object target)
        {
            GameObject go = target is Component ? ((Component)target).gameObject : target as GameObject;
            if (go != null) go.transform.root.gameObject.keep = true;
        }

        /// The first component of type T on an active object, or null.
        public static T FindObjectOfType<T>() where T : Object
        {
            foreach (Component c in PlayerLoop.FindAll<Component>())
                if (c is T && c.go.activeInHierarchy) return c as T;
            return null;
        }
    }

    public class Component : Object
    {
        [NonSerialized] internal GameObject go;

        public GameObject gameObject { get { return go; } }
        public Transform transform { get { return go == null ? null : go.transform; } }
        public override string name { get { return go != null ? go.name : base.name; } set { if (go != null) go.name = value; else base.name = value; } }
        public string tag { get { return go.tag; } set { go.tag = value; } }
        public T GetComponent<T>() { return go.GetComponent<T>(); }
        public T GetComponentInChildren<T>(bool includeInactive = false) { return go.GetComponentInChildren<T>(includeInactive); }
        public T[] GetComponentsInChildren<T>(bool includeInactive = false) { return go.GetComponentsInChildren<T>(includeInactive); }
    }

    public class Behaviour : Component
    {
        internal bool en = true;

        public bool enabled
        {
            get { return en; }
            set
            {
                en = value;
                if (this is MonoBehaviour && go != null && PlayerLoop.building == 0) PlayerLoop.Enable((MonoBehaviour)this);
            }
        }
        public bool isActiveAndEnabled { get { return en && go != null && go.activeInHierarchy; } }
    }

    public sealed class GameObject : Object
    {
        [NonSerialized] internal readonly List<Component> comps = new List<Component>();
        [NonSerialized] internal Transform tr;
        [NonSerialized] internal bool self = true, prefab, keep;

        public GameObject(string name, params Type[] components)
        {
            this.name = name;
            PlayerLoop.objects.Add(this);
            tr = new Transform();
            Attach(tr);
            foreach (Type t in components) AddComponent(t);
        }

        /// <summary>
        /// This stub accepts any string as a tag, unlike Unity, which throws a UnityException when
        /// the tag is not defined in the project's tag list.
        /// </summary>
        public string tag { get; set; } = "Untagged";
        public int layer { get; set; }
        public Transform transform { get { return tr; } }
        public GameObject gameObject { get { return this; } }
        public bool activeSelf { get { return self; } }
        public bool activeInHierarchy { get { return self && (tr.p == null || tr.p.go.activeInHierarchy); } }

        internal void Attach(Component c)
        {
            c.go = this;
            comps.Add(c);
            PlayerLoop.comps.Add(c);
        }

        public T AddComponent<T>() where T : Component { return (T)AddComponent(typeof(T)); }
        public Component AddComponent(Type type)
        {
            if (typeof(RectTransform).IsAssignableFrom(type) || typeof(EventSystems.UIBehaviour).IsAssignableFrom(type) || typeof(Canvas).IsAssignableFrom(type)) ToRect();
            if (typeof(Transform).IsAssignableFrom(type)) return tr;
            Component c = (Component)Activator.CreateInstance(type, true);
            Attach(c);
            if (c is MonoBehaviour && PlayerLoop.building == 0 && !prefab) PlayerLoop.Sync(this);
            return c;
        }

        /// Swaps the plain Transform for a RectTransform in place (UI objects).
        internal void ToRect()
        {
            if (tr is RectTransform) return;
            RectTransform r = new RectTransform();
            r.lp = tr.lp; r.lr = tr.lr; r.ls = tr.ls; r.p = tr.p;
            if (r.p != null) r.p.kids[r.p.kids.IndexOf(tr)] = r;
            r.kids.AddRange(tr.kids);
            foreach (Transform k in r.kids) k.p = r;
            r.go = this;
            comps[comps.IndexOf(tr)] = r;
            PlayerLoop.comps.Add(r);
            tr.dead = true;
            tr = r;
        }

        public T GetComponent<T>()
        {
            foreach (Component c in comps)
                if (!c.dead && c is T) return (T)(object)c;
            return default(T);
        }
        public Component GetComponent(Type type)
        {
            foreach (Component c in comps)
                if (!c.dead && type.IsInstanceOfType(c)) return c;
            return null;
        }
        public T GetComponentInChildren<T>(bool includeInactive = false)
        {
            T[] all = GetComponentsInChildren<T>(includeInactive);
            return all.Length > 0 ? all[0] : default(T);
        }
        public T[] GetComponentsInChildren<T>(bool includeInactive = false)
        {
            List<T> found = new List<T>();
            Collect(this, includeInactive, found);
            return found.ToArray();
        }
        static void Collect<T>(GameObject g, bool inactive, List<T> found)
        {
            if (!inactive && !g.activeInHierarchy) return;
            foreach (Component c in g.comps)
                if (!c.dead && c is T) found.Add((T)(object)c);
            foreach (Transform k in g.tr.kids) Collect(k.go, inactive, found);
        }

        public void SetActive(bool value)
        {
            if (self == value) return;
            bool before = activeInHierarchy;
            self = value;
            if (before != activeInHierarchy) PlayerLoop.Sync(this);
        }

        /// The first active live object with that name, or null.
        public static GameObject Find(string name)
        {
            // The whole name is compared as one string, so a path such as "Parent/Child" finds
            // nothing here, whereas Unity's GameObject.Find walks such a path through the
            // hierarchy.
            foreach (GameObject g in PlayerLoop.objects)
                if (!g.dead && !g.prefab && g.name == name && g.activeInHierarchy) return g;
            return null;
        }
    }
}
