// Stands in for UnityEngine.Component, Behaviour and Transform (the hierarchy, local and world placement).
using System;
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
    public partial class Component : Object
    {
        internal GameObject m_GameObject;

        public GameObject gameObject { get { return m_GameObject; } }
        public Transform transform { get { return m_GameObject != null ? m_GameObject.transform : null; } }

        public override string name
        {
            get { return m_GameObject != null ? m_GameObject.name : base.name; }
            set { if (m_GameObject != null) m_GameObject.name = value; else base.name = value; }
        }


        public T GetComponent<T>() { return m_GameObject != null ? m_GameObject.GetComponent<T>() : default(T); }
        public Component GetComponent(Type type) { return m_GameObject != null ? m_GameObject.GetComponent(type) : null; }
        public T[] GetComponents<T>() { return m_GameObject.GetComponents<T>(); }
        public T GetComponentInChildren<T>() { return m_GameObject.GetComponentInChildren<T>(); }
        public T GetComponentInChildren<T>(bool includeInactive) { return m_GameObject.GetComponentInChildren<T>(includeInactive); }
        public T[] GetComponentsInChildren<T>() { return m_GameObject.GetComponentsInChildren<T>(); }
        public T[] GetComponentsInChildren<T>(bool includeInactive) { return m_GameObject.GetComponentsInChildren<T>(includeInactive); }
        public T GetComponentInParent<T>() { return m_GameObject.GetComponentInParent<T>(); }
        public T[] GetComponentsInParent<T>(bool includeInactive) { return m_GameObject.GetComponentsInParent<T>(includeInactive); }

        public void SendMessage(string methodName) { m_GameObject.SendMessage(methodName); }
        public void SendMessage(string methodName, object value) { m_GameObject.SendMessage(methodName, value); }
        public void SendMessage(string methodName, object value, SendMessageOptions options) { m_GameObject.SendMessage(methodName, value, options); }
        public void SendMessageUpwards(string methodName) { m_GameObject.SendMessageUpwards(methodName); }
        public void SendMessageUpwards(string methodName, object value) { m_GameObject.SendMessageUpwards(methodName, value); }
        public void SendMessageUpwards(string methodName, object value, SendMessageOptions options) { m_GameObject.SendMessageUpwards(methodName, value, options); }
    }

    public partial class Behaviour : Component
    {
        internal bool enabledField = true;

        public bool enabled
        {
            get { return enabledField; }
            set
            {
                if (enabledField == value) return;
                enabledField = value;
                Player.EnabledChanged(this);
            }
        }

    }

    public partial class Transform : Component, IEnumerable
    {
        internal Transform parentField;
        internal readonly List<Transform> children = new List<Transform>();
        Vector3 m_LocalPosition;
        Quaternion m_LocalRotation = Quaternion.identity;
        Vector3 m_LocalScale = Vector3.one;

        internal Transform() { }

        public Vector3 localPosition { get { return m_LocalPosition; } set { m_LocalPosition = value; } }
        public Quaternion localRotation { get { return m_LocalRotation; } set { m_LocalRotation = value; } }
        public Vector3 localScale { get { return m_LocalScale; } set { m_LocalScale = value; } }
        /// <summary>
        /// This stub only lets localEulerAngles be set, while Unity also lets it be read.
        /// </summary>
        public Vector3 localEulerAngles { set { m_LocalRotation = Quaternion.Euler(value); } }

        public Vector3 position
        {
            get { return parentField != null ? parentField.TransformPoint(m_LocalPosition) : m_LocalPosition; }
            set { m_LocalPosition = parentField != null ? parentField.InverseTransformPoint(value) : value; }
        }

        public Quaternion rotation
        {
            get { return parentField != null ? parentField.rotation * m_LocalRotation : m_LocalRotation; }
            set { m_LocalRotation = parentField != null ? Quaternion.Inverse(parentField.rotation) * value : value; }
        }

        public Vector3 lossyScale { get { return parentField != null ? Vector3.Scale(parentField.lossyScale, m_LocalScale) : m_LocalScale; } }

        public Vector3 TransformPoint(Vector3 p) { return position + rotation * Vector3.Scale(lossyScale, p); }

        public Vector3 InverseTransformPoint(Vector3 p)
        {
            Vector3 v = Quaternion.Inverse(rotation) * (p - position);
            Vector3 s = lossyScale;
            return new Vector3(s.x != 0f ? v.x / s.x : 0f, s.y != 0f ? v.y / s.y : 0f, s.z != 0f ? v.z / s.z : 0f);
        }

        public Transform parent { get { return parentField; } set { SetParent(value, true); } }

        public Transform root
        {
            get
            {
                Transform t = this;
                while (t.parentField != null) t = t.parentField;
                return t;
            }
        }

        public int childCount { get { return children.Count; } }

        public void SetParent(Transform p) { SetParent(p, true); }

        public void SetParent(Transform p, bool worldPositionStays)
        {
            if ((object)p == parentField) return;
            for (Transform t = p; t != null; t = t.parentField)
                if (t == this) { Debug.LogError("SetParent: " + name + " cannot be its own ancestor"); return; }
            Vector3 pos = position, scale = lossyScale;
            Quaternion rot = rotation;
            bool wasActive = m_GameObject.activeInHierarchy;
            if (parentField != null) parentField.children.Remove(this);
            parentField = p;
            if (p != null) p.children.Add(this);
            if (worldPositionStays)
            {
                position = pos;
                rotation = rot;
                Vector3 ps = p != null ? p.lossyScale : Vector3.one;
                m_LocalScale = new Vector3(ps.x != 0f ? scale.x / ps.x : 0f, ps.y != 0f ? scale.y / ps.y : 0f, ps.z != 0f ? scale.z / ps.z : 0f);
            }
            Player.ActiveChanged(m_GameObject, wasActive);
        }

        /// <summary>On objects built from scene files a missing child is made on demand.</summary>
        public Transform GetChild(int index)
        {
            while (m_GameObject.lenient && index >= children.Count && index >= 0)
                Placeholders.MakeChild(this, "Child" + children.Count);
            // Outside lenient objects, an index out of range raises the list's
            // ArgumentOutOfRangeException here, whereas Unity throws a UnityException for a child
            // out of bounds.
            return children[index];
        }

        /// <summary>A child by name, or a path of names ("a/b/c"), inactive ones included.</summary>
        public Transform Find(string path)
        {
            Transform t = this;
            foreach (string part in path.Split('/'))
            {
                Transform next = t.children.Find(c => c.name == part);
                // On lenient objects, a name that is not found becomes a new placeholder child
                // instead of giving null as Unity does, so later parts of the path are looked up
                // under it.
                if (next == null && t.m_GameObject.lenient) next = Placeholders.MakeChild(t, part);
                if (next == null) return null;
                t = next;
            }
            return t;
        }

        public void SetAsFirstSibling() { SetSiblingIndex(0); }

        public void SetSiblingIndex(int index)
        {
            // A root object is left where it is here, whereas Unity reorders it among the scene's
            // root objects.
            if (parentField == null) return;
            parentField.children.Remove(this);
            parentField.children.Insert(Mathf.Clamp(index, 0, parentField.children.Count), this);
        }

        public IEnumerator GetEnumerator() { return children.ToArray().GetEnumerator(); }
    }
}
