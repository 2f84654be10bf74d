// Stands in for UnityEngine.GameObject: components, active state, tags and layers, Find, messages.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public enum SendMessageOptions { RequireReceiver = 0, DontRequireReceiver = 1 }

    public sealed partial class GameObject : Object
    {
        internal readonly List<Component> components = new List<Component>();
        internal bool activeSelfField = true;
        /// <summary>Built from a scene/prefab file or a placeholder: missing children and components are made on demand.</summary>
        internal bool lenient;
        /// <summary>A prefab or blank asset: never wakes, not listed among the scene's objects.</summary>
        internal bool isAsset;
        internal bool dontDestroy;
        string m_Tag = "Untagged";

        public GameObject() : this("New Game Object") { }

        public GameObject(string name)
        {
            this.name = name;
            Player.Created(this);
            Transform t = new Transform();
            t.m_GameObject = this;
            components.Add(t);
        }

        public GameObject(string name, params Type[] components) : this(name)
        {
            foreach (Type type in components) AddComponent(type);
        }

        public Transform transform { get { return (Transform)components[0]; } }
        public GameObject gameObject { get { return this; } }
        /// <summary>
        /// Any string is accepted as a tag here, unlike Unity, which throws for a tag that is not
        /// defined.
        /// </summary>
        public string tag { get { return m_Tag; } set { m_Tag = value; } }
        public int layer { get; set; }
        public bool activeSelf { get { return activeSelfField; } }

        public bool activeInHierarchy
        {
            get
            {
                if (!activeSelfField || destroyed) return false;
                Transform parent = transform.parent;
                return parent == null || parent.gameObject.activeInHierarchy;
            }
        }

        public void SetActive(bool value)
        {
            if (activeSelfField == value) return;
            bool was = activeInHierarchy;
            activeSelfField = value;
            Player.ActiveChanged(this, was);
        }

        public T AddComponent<T>() where T : Component { return (T)AddComponent(typeof(T)); }

        public Component AddComponent(Type type)
        {
            if (type.IsAbstract || !typeof(Component).IsAssignableFrom(type))
            {
                Debug.LogError("AddComponent: cannot add " + type.Name + " to " + name);
                return null;
            }
            if (type == typeof(Transform)) return transform;
            Component c = (Component)Activator.CreateInstance(type, true);
            c.m_GameObject = this;
            components.Add(c);
            if (c is MonoBehaviour) Serialized.InitDefaults(c);
            Player.Wake(c);
            return c;
        }

        public T GetComponent<T>() { return (T)(object)GetComponent(typeof(T)); }

        public Component GetComponent(Type type)
        {
            foreach (Component c in components)
                if (c && type.IsInstanceOfType(c)) return c;
            // On a lenient object, a missing concrete component is created and added here, so a
            // lookup can change the object, whereas Unity's GetComponent only returns null.
            if (lenient && !destroyed && !type.IsAbstract && typeof(Component).IsAssignableFrom(type)
                && type != typeof(Component) && type != typeof(Behaviour) && type != typeof(MonoBehaviour))
                return Placeholders.AddFilled(this, type);
            return null;
        }

        public T[] GetComponents<T>() { return components.Where(c => c && c is T).Cast<T>().ToArray(); }
        public Component[] GetComponents(Type type) { return components.Where(c => c && type.IsInstanceOfType(c)).ToArray(); }

        public T GetComponentInChildren<T>() { return GetComponentInChildren<T>(false); }
        public T GetComponentInChildren<T>(bool includeInactive) { return GetComponentsInChildren<T>(includeInactive).FirstOrDefault(); }

        public T[] GetComponentsInChildren<T>() { return GetComponentsInChildren<T>(false); }
        public T[] GetComponentsInChildren<T>(bool includeInactive) { return InChildren(typeof(T), includeInactive).Cast<T>().ToArray(); }

        public T GetComponentInParent<T>() { return GetComponentsInParent<T>(false).FirstOrDefault(); }

        public T[] GetComponentsInParent<T>(bool includeInactive)
        {
            List<T> found = new List<T>();
            for (Transform t = transform; t != null; t = t.parent)
                if (includeInactive || t.gameObject.activeInHierarchy)
                    found.AddRange(t.gameObject.GetComponents<T>());
            return found.ToArray();
        }

        /// <summary>Depth first, this object first; inactive objects only when asked.</summary>
        List<Component> InChildren(Type type, bool includeInactive)
        {
            List<Component> found = new List<Component>();
            Collect(type, includeInactive, found);
            return found;
        }

        void Collect(Type type, bool includeInactive, List<Component> found)
        {
            if (!includeInactive && !activeInHierarchy) return;
            found.AddRange(GetComponents(type));
            foreach (Transform child in transform.children.ToArray())
                child.gameObject.Collect(type, includeInactive, found);
        }

        public void SendMessage(string methodName) { SendMessage(methodName, null, SendMessageOptions.RequireReceiver); }
        public void SendMessage(string methodName, object value) { SendMessage(methodName, value, SendMessageOptions.RequireReceiver); }
        public void SendMessage(string methodName, SendMessageOptions options) { SendMessage(methodName, null, options); }
        public void SendMessage(string methodName, object value, SendMessageOptions options) { Messages.Send(new[] { this }, methodName, value, options); }

        public void SendMessageUpwards(string methodName) { SendMessageUpwards(methodName, null, SendMessageOptions.RequireReceiver); }
        public void SendMessageUpwards(string methodName, object value) { SendMessageUpwards(methodName, value, SendMessageOptions.RequireReceiver); }
        public void SendMessageUpwards(string methodName, SendMessageOptions options) { SendMessageUpwards(methodName, null, options); }

        public void SendMessageUpwards(string methodName, object value, SendMessageOptions options)
        {
            List<GameObject> targets = new List<GameObject>();
            for (Transform t = transform; t != null; t = t.parent) targets.Add(t.gameObject);
            Messages.Send(targets, methodName, value, options);
        }

        /// <summary>An active object by name, or by a path of names ("a/b/c"; a leading '/' means from a root).</summary>
        public static GameObject Find(string name)
        {
            string[] parts = name.TrimStart('/').Split('/');
            foreach (GameObject go in Player.AllObjects)
            {
                if (!go.activeInHierarchy) continue;
                Transform t = go.transform;
                int i = parts.Length - 1;
                while (i >= 0 && t != null && t.name == parts[i]) { t = t.parent; i--; }
                if (i < 0 && (!name.StartsWith("/") || t == null)) return go;
            }
            return null;
        }

        public static GameObject FindGameObjectWithTag(string tag) { return FindGameObjectsWithTag(tag).FirstOrDefault(); }

        public static GameObject[] FindGameObjectsWithTag(string tag)
        {
            return Player.AllObjects.Where(go => go.activeInHierarchy && go.m_Tag == tag).ToArray();
        }
    }
}
