// Stand-in runtime: Unity's serialization rules, used by Instantiate, by the scene/prefab builder and by AddComponent.
// A field is serialized when it is an instance field, not readonly, not [NonSerialized], and public or [SerializeField].
// Instantiate copies the serialized fields of the game's classes; of the stand-ins' own classes it copies every field
// but delegates and [NonSerialized] ones, since they keep in plain fields what the real plug-ins serialize.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    internal static partial class Serialized
    {
        static readonly Dictionary<Type, FieldInfo[]> serialized = new Dictionary<Type, FieldInfo[]>();
        static readonly Dictionary<Type, FieldInfo[]> copied = new Dictionary<Type, FieldInfo[]>();
        static readonly Dictionary<string, Type> types = new Dictionary<string, Type>();

        /// <summary>The serialized fields of the type and its bases (up to the engine's own base classes).</summary>
        internal static FieldInfo[] Fields(Type type) { return Collect(type, serialized, IsSerialized); }

        /// <summary>The fields that Instantiate copies.</summary>
        static FieldInfo[] Copied(Type type) { return Collect(type, copied, f => IsEngineType(f.DeclaringType) ? !f.IsNotSerialized && !IsDelegate(f) : IsSerialized(f)); }

        static FieldInfo[] Collect(Type type, Dictionary<Type, FieldInfo[]> cache, Func<FieldInfo, bool> which)
        {
            FieldInfo[] fields;
            if (cache.TryGetValue(type, out fields)) return fields;
            List<FieldInfo> list = new List<FieldInfo>();
            for (Type t = type; t != null && t != typeof(object) && t != typeof(Object) && t != typeof(Component)
                && t != typeof(Behaviour) && t != typeof(MonoBehaviour) && t != typeof(Transform); t = t.BaseType)
                list.AddRange(t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly).Where(which));
            return cache[type] = list.ToArray();
        }

        static bool IsSerialized(FieldInfo f)
        {
            return !f.IsInitOnly && !f.IsNotSerialized && !IsDelegate(f) && (f.IsPublic || f.IsDefined(typeof(SerializeField), true));
        }

        static bool IsDelegate(FieldInfo f) { return typeof(Delegate).IsAssignableFrom(f.FieldType); }

        /// <summary>A type of the stand-ins (this assembly) rather than of the game.</summary>
        internal static bool IsEngineType(Type t) { return t.Assembly == typeof(Object).Assembly; }

        /// <summary>As Unity does for a new game script: null serialized arrays and lists become empty, strings "", [Serializable] classes new.
        /// The stand-ins' own scripts keep the values their field initializers give.</summary>
        internal static void InitDefaults(object target)
        {
            if (IsEngineType(target.GetType())) return;
            foreach (FieldInfo f in Fields(target.GetType()))
            {
                if (f.GetValue(target) != null) continue;
                Type t = f.FieldType;
                if (t == typeof(string)) f.SetValue(target, "");
                else if (t.IsArray) f.SetValue(target, Array.CreateInstance(t.GetElementType(), 0));
                else if (IsList(t) || IsPlainClass(t) && !IsEngineType(t)) f.SetValue(target, New(t));
            }
        }

        internal static bool IsList(Type t) { return t.IsGenericType && t.GetGenericTypeDefinition() == typeof(List<>); }

        /// <summary>A class Unity serializes by value: [Serializable] (or a stand-in's own), not an engine object.</summary>
        internal static bool IsPlainClass(Type t)
        {
            return t.IsClass && !t.IsAbstract && !typeof(Object).IsAssignableFrom(t) && !typeof(Delegate).IsAssignableFrom(t)
                && t != typeof(string) && !t.IsArray && !t.IsGenericType && (t.IsSerializable || IsEngineType(t));
        }

        internal static object New(Type t)
        {
            return t.GetConstructor(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic, null, Type.EmptyTypes, null) != null
                ? Activator.CreateInstance(t, true)
                : System.Runtime.Serialization.FormatterServices.GetUninitializedObject(t);
        }

        /// <summary>Copies the fields Instantiate copies from one object onto another; engine objects inside the map are swapped for their copies.</summary>
        internal static void CopyFields(object from, object to, Dictionary<Object, Object> map, int depth)
        {
            foreach (FieldInfo f in Copied(from.GetType()))
            {
                object v;
                if (CopyValue(f.GetValue(from), map, depth, out v)) f.SetValue(to, v);
            }
        }

        static bool CopyValue(object v, Dictionary<Object, Object> map, int depth, out object result)
        {
            result = v;
            if (v == null || v is string || v.GetType().IsValueType) return true;
            Object o = v as Object;
            if ((object)o != null)
            {
                Object copy;
                if (map.TryGetValue(o, out copy)) result = copy;
                return true;
            }
            Type t = v.GetType();
            if (t.IsArray)
            {
                Array src = (Array)v, dst = Array.CreateInstance(t.GetElementType(), src.Length);
                for (int i = 0; i < src.Length; i++)
                {
                    object e;
                    if (CopyValue(src.GetValue(i), map, depth + 1, out e)) dst.SetValue(e, i);
                }
                result = dst;
                return true;
            }
            if (IsList(t))
            {
                IList dst = (IList)Activator.CreateInstance(t);
                foreach (object item in (IList)v)
                {
                    object e;
                    dst.Add(CopyValue(item, map, depth + 1, out e) ? e : null);
                }
                result = dst;
                return true;
            }
            if (!IsPlainClass(t) || depth > 7) return false;
            result = New(t);
            CopyFields(v, result, map, depth + 1);
            return true;
        }

        /// <summary>A type by full or simple name, in this assembly and those built on it (the game's, Assembly-CSharp, included).</summary>
        internal static Type FindType(string name)
        {
            Type found;
            if (types.TryGetValue(name, out found)) return found;
            try { Assembly.Load("Assembly-CSharp"); } catch (Exception) { }
            List<Type> all = new List<Type>();
            Assembly engine = typeof(Object).Assembly;
            foreach (Assembly a in AppDomain.CurrentDomain.GetAssemblies())
            {
                if (a != engine && !a.GetReferencedAssemblies().Any(r => r.Name == engine.GetName().Name)) continue;
                try { all.AddRange(a.GetTypes()); }
                catch (ReflectionTypeLoadException e) { all.AddRange(e.Types.Where(x => x != null)); }
            }
            found = all.FirstOrDefault(x => x.FullName == name) ?? all.FirstOrDefault(x => x.Name == name && typeof(Object).IsAssignableFrom(x))
                ?? all.FirstOrDefault(x => x.Name == name);
            if (found != null) types[name] = found;
            return found;
        }
    }
}
