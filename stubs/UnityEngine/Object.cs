// Stand-in for the Unity engine (UnityEngine): objects, components and the scene graph, only the
// members that the scripts call. Not Unity's code; see Host.cs for the frame loop.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public class Object
    {
        public string name;
        internal bool destroyed;

        /// <summary>
        /// The rotation argument is ignored here, unlike Unity, which sets the clone's rotation;
        /// Unity also points the clone's references to objects inside the copied hierarchy at their
        /// copies, which the field copy in CopyFields does not do.
        /// </summary>
        public static T Instantiate<T>(T original, Vector3 position, Quaternion rotation) where T : Object
        {
            GameObject source = original is Component c ? c.gameObject : (GameObject)(Object)original;
            GameObject copy = source.Copy(null);
            copy.name = source.name + "(Clone)";
            copy.transform.position = position;
            Host.Add(copy);
            copy.Wake();
            if (original is Component)
                return (T)(Object)copy.GetComponent(original.GetType());
            return (T)(Object)copy;
        }

        /// <summary>
        /// Destruction happens at once here, whereas Unity delays it until after the current
        /// frame's update; and passing a Transform destroys its whole object, where Unity refuses
        /// to destroy a Transform and logs an error.
        /// </summary>
        public static void Destroy(Object obj)
        {
            GameObject go = obj is Component c ? c.gameObject : obj as GameObject;
            if (obj is Component comp && !(obj is Transform))
            {
                comp.destroyed = true;
                go.components.Remove(comp);
                return;
            }
            if (go != null)
                go.DestroyTree();
        }

        public static bool operator ==(Object a, Object b)
        {
            bool aNull = ReferenceEquals(a, null) || a.destroyed;
            bool bNull = ReferenceEquals(b, null) || b.destroyed;
            if (aNull || bNull)
                return aNull && bNull;
            return ReferenceEquals(a, b);
        }

        public static bool operator !=(Object a, Object b) => !(a == b);
        public override bool Equals(object other) => other is Object o ? this == o : false;
        public override int GetHashCode() => base.GetHashCode();
        public override string ToString() => name;
    }

    public class GameObject : Object
    {
        internal readonly List<Component> components = new List<Component>();
        internal bool isPrefab;
        private bool active = true;

        public GameObject(string name) : this(name, true) { }

        internal GameObject(string name, bool inScene)
        {
            this.name = name;
            AddComponent<Transform>();
            if (inScene)
                Host.Add(this);
        }

        public Transform transform => (Transform)components[0];
        public GameObject gameObject => this;
        public bool activeSelf => active;
        public bool activeInHierarchy => active && !destroyed && !isPrefab && (transform.parent == null || transform.parent.gameObject.activeInHierarchy);

        public T AddComponent<T>() where T : Component => (T)AddComponent(typeof(T));

        internal Component AddComponent(Type type)
        {
            Component c = (Component)Activator.CreateInstance(type);
            c.gameObject = this;
            c.name = name;
            components.Add(c);
            if (activeInHierarchy)
                c.Wake();
            return c;
        }

        public T GetComponent<T>() => (T)(object)GetComponent(typeof(T));

        internal Component GetComponent(Type type) => components.FirstOrDefault(type.IsInstanceOfType);

        public T[] GetComponentsInChildren<T>(bool includeInactive)
        {
            var found = new List<T>();
            if (!includeInactive && !activeInHierarchy)
                return found.ToArray();
            found.AddRange(components.OfType<T>());
            foreach (Transform child in transform.children)
                found.AddRange(child.gameObject.GetComponentsInChildren<T>(includeInactive));
            return found.ToArray();
        }

        public void SetActive(bool value)
        {
            if (active == value)
                return;
            active = value;
            if (activeInHierarchy)
                Wake();
        }

        /// Awakes every component of this active object and its active children that has not woken.
        internal void Wake()
        {
            if (!activeInHierarchy)
                return;
            foreach (Component c in components.ToArray())
                c.Wake();
            foreach (Transform child in transform.children.ToArray())
                child.gameObject.Wake();
        }

        internal GameObject Copy(Transform parent)
        {
            var copy = new GameObject(name, false) { active = active };
            copy.transform.SetParent(parent);
            copy.transform.localPosition = transform.localPosition;
            copy.transform.localScale = transform.localScale;
            foreach (Component c in components.Skip(1))
            {
                Component cc = c.CopyFields();
                cc.gameObject = copy;
                cc.name = copy.name;
                copy.components.Add(cc);
            }
            foreach (Transform child in transform.children)
                child.gameObject.Copy(copy.transform);
            return copy;
        }

        internal void DestroyTree()
        {
            destroyed = true;
            foreach (Component c in components)
                c.destroyed = true;
            foreach (Transform child in transform.children.ToArray())
                child.gameObject.DestroyTree();
            transform.SetParent(null);
            Host.Remove(this);
        }
    }

    public class Component : Object
    {
        public GameObject gameObject { get; internal set; }
        public Transform transform => gameObject.transform;
        internal bool awoken;

        public T GetComponent<T>() => gameObject.GetComponent<T>();

        /// A new component with the fields that Unity serializes (public ones and those marked
        /// SerializeField) copied; the engine's own components are copied whole.
        internal Component CopyFields()
        {
            if (!(this is MonoBehaviour))
            {
                var whole = (Component)MemberwiseClone();
                whole.awoken = false;
                return whole;
            }
            var copy = (Component)Activator.CreateInstance(GetType());
            for (Type t = GetType(); t != typeof(MonoBehaviour); t = t.BaseType)
                foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                    if (f.IsPublic || f.IsDefined(typeof(SerializeField)))
                        f.SetValue(copy, f.GetValue(this));
            return copy;
        }

        internal void Wake()
        {
            if (awoken)
                return;
            awoken = true;
            OnWake();
        }

        internal virtual void OnWake() { }
    }

    public class Transform : Component
    {
        internal readonly List<Transform> children = new List<Transform>();
        private Transform _parent;
        public Vector3 localPosition;
        public Vector3 localScale = Vector3.one;

        public Transform parent
        {
            get => _parent;
            set => SetParent(value);
        }

        public Vector3 position
        {
            // World position is the sum of local positions up the parent chain, with no parent
            // rotation or scale applied, unlike Unity.
            get => _parent == null ? localPosition : _parent.position + localPosition;
            set => localPosition = _parent == null ? value : value - _parent.position;
        }

        public int childCount => children.Count;

        public Transform GetChild(int index) => children[index];

        public void SetParent(Transform newParent)
        {
            Vector3 world = position;
            _parent?.children.Remove(this);
            _parent = newParent;
            newParent?.children.Add(this);
            position = world;
        }
    }

    public class Behaviour : Component
    {
        public bool enabled = true;
    }

    public class ScriptableObject : Object
    {
        public static T CreateInstance<T>() where T : ScriptableObject, new() => new T { name = typeof(T).Name };
    }
}
