// Stand-in runtime: Object.Instantiate, a deep copy of an object tree with references inside the tree pointing into the copy.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    internal static partial class Cloner
    {
        internal static Object Instantiate(Object original, Transform parent, bool worldPositionStays, Vector3? position, Quaternion? rotation)
        {
            if (!original) throw new ArgumentException("The Object you want to instantiate is null.");
            GameObject source = original as GameObject ?? (original is Component ? ((Component)original).gameObject : null);
            if (source == null) return original.CloneAsset();

            Dictionary<Object, Object> map = new Dictionary<Object, Object>();
            GameObject copy;
            Player.suspended++;
            try
            {
                copy = CopyTree(source, map);
                foreach (KeyValuePair<Object, Object> pair in map)
                {
                    if (!(pair.Key is Component) || pair.Key is Transform) continue;
                    if (pair.Key is Behaviour) ((Behaviour)pair.Value).enabledField = ((Behaviour)pair.Key).enabledField;
                    Serialized.CopyFields(pair.Key, pair.Value, map, 0);
                }
                copy.name = source.name + "(Clone)";
                if (parent != null) copy.transform.SetParent(parent, worldPositionStays);
                if (position.HasValue) copy.transform.position = position.Value;
                if (rotation.HasValue) copy.transform.rotation = rotation.Value;
            }
            finally
            {
                Player.suspended--;
            }
            Player.WakeTree(copy);
            return map[original];
        }

        static GameObject CopyTree(GameObject source, Dictionary<Object, Object> map)
        {
            GameObject go = new GameObject(source.name);
            go.activeSelfField = source.activeSelfField;
            go.tag = source.tag;
            go.layer = source.layer;
            go.lenient = source.lenient;
            Transform from = source.transform, to = go.transform;
            to.localPosition = from.localPosition;
            to.localRotation = from.localRotation;
            to.localScale = from.localScale;
            map[source] = go;
            map[from] = to;
            foreach (Component c in source.components)
            {
                if (!c || c is Transform) continue;
                Component cc = (Component)Activator.CreateInstance(c.GetType(), true);
                cc.m_GameObject = go;
                go.components.Add(cc);
                map[c] = cc;
            }
            foreach (Transform child in from.children)
                CopyTree(child.gameObject, map).transform.SetParent(to, false);
            return go;
        }
    }
}
