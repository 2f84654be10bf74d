// Stand-in for Unity's scene and prefab files: builds objects from the plain text files under Scenes/ (<Name>.scene)
// and Resources/ (<path>.prefab).
//
// Format: one object a line,  <path>[ !][ #Tag][ : Type Type ...][ | field=value field=value ...]
//   path       names joined by '/'; missing parents are made as plain objects. In a prefab the first line is the
//              root and later paths start with the root's name (or are relative to it).
//   !          the object starts inactive.        #Tag   its tag.
//   : Types    components to add, by simple or full type name (game scripts or engine/plug-in types).
//   | settings set on whichever component of the object declares the field (or settable property):
//              field=3         an array/List field gets 3 elements; engine-object elements are placeholders,
//                              children named <field>0, <field>1, ... (an int list takes the values instead)
//              field=@a/b      a reference to the object at that path (the component of the field's type on it,
//                              added if missing); a list: field=@a,@b
//              field=Prefabs/x a reference to the asset at that Resources path (a prefab file); field=none keeps it empty
//              field=@a/b.Method  an NGUI event list entry (onClick, onChange): that method of a script on a/b, its
//                              object parameters given this object (a toggle wired to BtnTag(self))
//              field=text      a string, number, bool or enum; "quoted text" may hold spaces; a Vector2/3 or
//                              Color is written 1,2,3. A list of plain values: field=a,b,c
//   Lines starting with '#' and blank lines are comments.
// After the build, every script's still-null serialized reference to an engine object gets a blank placeholder
// (see Placeholders): the game script of that type if the file names exactly one after ':', else the child named
// after the field (made if missing); a blank asset for asset types. Objects built here and their placeholders are
// lenient (Transform.Find/GetChild and GetComponent make what is missing). Then the scripts of active objects wake
// in file order.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    internal static partial class SceneFile
    {
        /// <summary>Builds the lines; returns the first root. A prefab (asset) never wakes.</summary>
        internal static GameObject Build(string[] lines, bool asset)
        {
            List<GameObject> built = new List<GameObject>();
            List<GameObject> roots = new List<GameObject>();
            List<KeyValuePair<GameObject, string>> settings = new List<KeyValuePair<GameObject, string>>();
            List<Component> declared = new List<Component>(), previousDeclared = Placeholders.Declared;
            List<GameObject> previous = Player.building;
            bool previousAsset = Player.buildingAsset;
            Player.building = built;
            Player.buildingAsset = asset;
            Player.suspended++;
            try
            {
                foreach (string raw in lines)
                {
                    string line = raw.Trim();
                    if (line.Length == 0 || line.StartsWith("#")) continue;
                    int bar = line.IndexOf('|');
                    string fields = bar >= 0 ? line.Substring(bar + 1) : null;
                    if (bar >= 0) line = line.Substring(0, bar).Trim();
                    int colon = line.IndexOf(':');
                    string[] typeNames = colon >= 0 ? line.Substring(colon + 1).Split(new[] { ' ', '\t' }, StringSplitOptions.RemoveEmptyEntries) : new string[0];
                    string head = colon >= 0 ? line.Substring(0, colon).Trim() : line;

                    bool inactive = false;
                    string tag = null;
                    while (true)
                    {
                        int space = head.LastIndexOfAny(new[] { ' ', '\t' });
                        if (space < 0) break;
                        string last = head.Substring(space + 1);
                        if (last == "!") inactive = true;
                        else if (last.StartsWith("#")) tag = last.Substring(1);
                        else break;
                        head = head.Substring(0, space).TrimEnd();
                    }

                    GameObject go = Resolve(head, roots, asset);
                    if (inactive) go.activeSelfField = false;
                    if (tag != null) go.tag = tag;
                    foreach (string typeName in typeNames)
                    {
                        Type type = Serialized.FindType(typeName);
                        if (type == null || !typeof(Component).IsAssignableFrom(type)) Debug.LogError("Scene file: no component type " + typeName + " (" + head + ")");
                        else declared.Add(go.components.FirstOrDefault(c => c.GetType() == type) ?? go.AddComponent(type));
                    }
                    if (fields != null) settings.Add(new KeyValuePair<GameObject, string>(go, fields));
                }

                foreach (KeyValuePair<GameObject, string> s in settings)
                    foreach (KeyValuePair<string, string> field in Fields(s.Value))
                    {
                        try
                        {
                            Set(s.Key, field.Key, field.Value, path => Resolve(path, roots, asset));
                        }
                        catch (Exception e)
                        {
                            Debug.LogError("Scene file: " + s.Key.name + " " + field.Key + "=" + field.Value + ": " + e.Message);
                        }
                    }

                Placeholders.Declared = declared;
                Placeholders.Fill(built.ToArray());
            }
            finally
            {
                Placeholders.Declared = previousDeclared;
                Player.building = previous;
                Player.buildingAsset = previousAsset;
                Player.suspended--;
            }
            if (!asset)
                foreach (GameObject go in built.ToArray())
                    foreach (Component c in go.components.ToArray()) Player.Wake(c);
            return roots.FirstOrDefault();
        }

        /// <summary>The object at the path (made if missing): from the roots of this file; in a prefab, from its root.</summary>
        static GameObject Resolve(string path, List<GameObject> roots, bool prefab)
        {
            List<string> parts = path.Split('/').ToList();
            Transform t;
            if (prefab && roots.Count > 0)
            {
                t = roots[0].transform;
                if (parts[0] == t.name) parts.RemoveAt(0);
            }
            else
            {
                GameObject root = roots.FirstOrDefault(r => r.name == parts[0]);
                if (root == null)
                {
                    root = new GameObject(parts[0]);
                    roots.Add(root);
                }
                t = root.transform;
                parts.RemoveAt(0);
            }
            foreach (string part in parts)
            {
                Transform next = t.children.Find(c => c.name == part);
                if (next == null)
                {
                    next = new GameObject(part).transform;
                    next.SetParent(t, false);
                }
                t = next;
            }
            return t.gameObject;
        }

        /// <summary>field=value pairs; a value in double quotes may hold spaces.</summary>
        static IEnumerable<KeyValuePair<string, string>> Fields(string text)
        {
            int i = 0;
            while (true)
            {
                while (i < text.Length && char.IsWhiteSpace(text[i])) i++;
                if (i >= text.Length) yield break;
                int eq = text.IndexOf('=', i);
                if (eq < 0) { Debug.LogError("Scene file: expected field=value in '" + text + "'"); yield break; }
                string name = text.Substring(i, eq - i).Trim();
                i = eq + 1;
                string value;
                if (i < text.Length && text[i] == '"')
                {
                    int close = text.IndexOf('"', i + 1);
                    if (close < 0) close = text.Length;
                    value = text.Substring(i + 1, close - i - 1);
                    i = close + 1;
                }
                else
                {
                    int end = i;
                    while (end < text.Length && !char.IsWhiteSpace(text[end])) end++;
                    value = text.Substring(i, end - i);
                    i = end;
                }
                yield return new KeyValuePair<string, string>(name, value);
            }
        }

        static void Set(GameObject go, string name, string value, Func<string, GameObject> resolve)
        {
            const BindingFlags flags = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic;
            foreach (Component c in go.components.ToArray())
            {
                for (Type t = c.GetType(); t != null && t != typeof(Component); t = t.BaseType)
                {
                    FieldInfo f = t.GetField(name, flags | BindingFlags.DeclaredOnly);
                    if (f != null && value == "none") Placeholders.None.Add(new KeyValuePair<Component, string>(c, name));
                    if (f != null) { f.SetValue(c, Value(f.FieldType, value, go, name, resolve)); return; }
                }
                PropertyInfo p = c.GetType().GetProperty(name, flags);
                if (p != null && p.CanWrite) { p.SetValue(c, Value(p.PropertyType, value, go, name, resolve), null); return; }
            }
            Debug.LogError("Scene file: no component of " + go.name + " has a field " + name);
        }

        static object Value(Type type, string value, GameObject go, string name, Func<string, GameObject> resolve)
        {
            Type element = type.IsArray ? type.GetElementType() : Serialized.IsList(type) ? type.GetGenericArguments()[0] : null;
            if (element != null)
            {
                int count;
                List<object> items = new List<object>();
                if (int.TryParse(value, out count) && element != typeof(int))
                    for (int i = 0; i < count; i++) items.Add(Element(element, go, name + i));
                else
                    foreach (string part in value.Split(',')) items.Add(Value(element, part, go, name, resolve));
                if (type.IsArray)
                {
                    Array array = Array.CreateInstance(element, items.Count);
                    for (int i = 0; i < items.Count; i++) array.SetValue(items[i], i);
                    return array;
                }
                IList list = (IList)Activator.CreateInstance(type);
                foreach (object item in items) list.Add(item);
                return list;
            }
            if (type == typeof(EventDelegate)) return Wire(value, go, resolve);
            if (typeof(Object).IsAssignableFrom(type))
            {
                if (!value.StartsWith("@")) return value == "none" ? null : Resources.Load(value, type);
                return Placeholders.On(type, resolve(value.Substring(1)), 0);
            }
            if (type == typeof(string)) return value;
            if (type.IsEnum) return Enum.Parse(type, value, true);
            if (type == typeof(Vector2) || type == typeof(Vector3) || type == typeof(Color))
            {
                float[] v = value.Split(',').Select(x => float.Parse(x, CultureInfo.InvariantCulture)).Concat(new[] { 0f, 0f, 0f, 1f }).ToArray();
                if (type == typeof(Vector2)) return new Vector2(v[0], v[1]);
                if (type == typeof(Vector3)) return new Vector3(v[0], v[1], v[2]);
                return new Color(v[0], v[1], v[2], value.Count(ch => ch == ',') >= 3 ? v[3] : 1f);
            }
            return Convert.ChangeType(value, type, CultureInfo.InvariantCulture);
        }

        /// <summary>An NGUI event entry @path.Method: that method of a script on the object at path; its object parameters
        /// are the entry's own object (a toggle wired to BtnTag(self)).</summary>
        static EventDelegate Wire(string value, GameObject go, Func<string, GameObject> resolve)
        {
            int dot = value.LastIndexOf('.');
            string name = value.Substring(dot + 1);
            MethodInfo method = null;
            MonoBehaviour target = resolve(value.Substring(1, dot - 1)).GetComponents<MonoBehaviour>().First(m =>
                (method = m.GetType().GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic)
                    .Where(x => x.Name == name).OrderByDescending(x => x.GetParameters().Length).FirstOrDefault()) != null);
            EventDelegate call = new EventDelegate(target, name);
            ParameterInfo[] ps = method.GetParameters();
            for (int i = 0; i < ps.Length; i++) call.parameters[i].obj = Placeholders.On(ps[i].ParameterType, go, 0);
            return call;
        }

        /// <summary>A list element: an engine object gets a placeholder child named name; a plain value its blank.</summary>
        static object Element(Type type, GameObject go, string name)
        {
            if (typeof(Object).IsAssignableFrom(type)) return Placeholders.For(type, go, name, 0);
            if (type == typeof(string)) return "";
            if (Serialized.IsPlainClass(type)) return Serialized.New(type);
            return type.IsValueType ? Activator.CreateInstance(type) : null;
        }
    }

    /// <summary>Blank stand-ins for the scene content a file does not spell out.</summary>
    internal static partial class Placeholders
    {
        const int MaxDepth = 4;
        /// <summary>Components that are assets in Unity (an atlas, a font, skeleton data): blank assets, not children.</summary>
        static readonly string[] assetComponents = { "UIAtlas", "UIFont", "SkeletonDataAsset" };

        /// <summary>Gives every still-null serialized engine-object reference of the game's scripts on these objects a placeholder.</summary>
        internal static void Fill(GameObject[] objects)
        {
            foreach (GameObject go in objects)
                foreach (Component c in go.components.ToArray()) FillScript(c, 0);
        }

        static void FillScript(Component c, int depth)
        {
            if (depth > MaxDepth || !(c is MonoBehaviour) || Serialized.IsEngineType(c.GetType())) return;
            foreach (FieldInfo f in Serialized.Fields(c.GetType()))
            {
                if (!typeof(Object).IsAssignableFrom(f.FieldType) || f.IsDefined(typeof(HideInInspector), true)) continue;
                if ((Object)f.GetValue(c) != null || None.Contains(new KeyValuePair<Component, string>(c, f.Name))) continue;
                Object value = For(f.FieldType, c.gameObject, f.Name, depth, c);
                if (value != null) f.SetValue(c, value);
            }
        }

        /// <summary>References a file sets to none: they stay empty, as an unassigned field in the inspector.</summary>
        internal static readonly HashSet<KeyValuePair<Component, string>> None = new HashSet<KeyValuePair<Component, string>>();

        /// <summary>The components the file being built names after ':' (a script it names is not made again as a placeholder).</summary>
        internal static List<Component> Declared = new List<Component>();

        /// <summary>The placeholder for a reference named name on owner: the one game script of that type that the file names,
        /// else the child of that name (exact, else ignoring case; made if missing), or a blank asset.</summary>
        internal static Object For(Type type, GameObject owner, string name, int depth, Component self = null)
        {
            if (type.IsAbstract || type == typeof(Object) || type == typeof(Component) || type == typeof(Behaviour) || type == typeof(MonoBehaviour)) return null;
            if (!typeof(GameObject).IsAssignableFrom(type) && !typeof(Component).IsAssignableFrom(type) || assetComponents.Contains(type.Name))
                return Resources.Blank(type, name);
            if (typeof(MonoBehaviour).IsAssignableFrom(type) && !Serialized.IsEngineType(type))
            {
                Component[] declared = Declared.Where(c => c && c != self && type.IsInstanceOfType(c)).ToArray();
                if (declared.Length == 1) return declared[0];
            }
            Transform child = owner.transform.children.Find(c => c.name == name)
                ?? owner.transform.children.Find(c => string.Equals(c.name, name, StringComparison.OrdinalIgnoreCase))
                ?? MakeChild(owner.transform, name);
            return On(type, child.gameObject, depth);
        }

        /// <summary>The object itself, its transform, or its component of that type (added, and its own references filled, if missing).</summary>
        internal static Object On(Type type, GameObject go, int depth)
        {
            if (type == typeof(GameObject)) return go;
            if (type == typeof(Transform)) return go.transform;
            Component c = go.components.FirstOrDefault(x => type.IsInstanceOfType(x));
            if (c == null && !type.IsAbstract)
            {
                c = go.AddComponent(type);
                FillScript(c, depth + 1);
            }
            return c;
        }

        /// <summary>A component that lenient GetComponent adds as unknown scene content: its references get placeholders before it wakes.</summary>
        internal static Component AddFilled(GameObject go, Type type)
        {
            Component c;
            Player.suspended++;
            try
            {
                c = go.AddComponent(type);
                FillScript(c, 1);
            }
            finally
            {
                Player.suspended--;
            }
            Player.WakeTree(go);
            return c;
        }

        /// <summary>A new lenient child (a prefab's child stays part of the asset).</summary>
        internal static Transform MakeChild(Transform parent, string name)
        {
            bool wasAsset = Player.buildingAsset;
            Player.buildingAsset = parent.gameObject.isAsset;
            GameObject go;
            try
            {
                go = new GameObject(name);
            }
            finally
            {
                Player.buildingAsset = wasAsset;
            }
            go.lenient = true;
            go.transform.SetParent(parent, false);
            return go.transform;
        }
    }
}
