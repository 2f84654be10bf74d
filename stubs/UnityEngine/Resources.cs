// Stands in for UnityEngine.Resources: files under Player.ResourcesFolder (src/Resources copied beside the program).
// <path>.txt/.json/.csv/.bytes gives a TextAsset, <path>.prefab the prefab (see SceneFile.cs), <path>.asset holding a
// type name a blank asset of that type (skeleton data), anything else a blank
// asset of the requested type named after the path's last part, so art is never needed.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;

namespace UnityEngine
{
    public static partial class Resources
    {
        static readonly string[] textExtensions = { ".txt", ".json", ".csv", ".bytes" };
        static readonly Dictionary<string, Object> loaded = new Dictionary<string, Object>();

        internal static void Clear() { loaded.Clear(); }

        public static Object Load(string path) { return Load(path, typeof(Object)); }
        public static T Load<T>(string path) where T : Object { return Load(path, typeof(T)) as T; }

        public static Object Load(string path, Type type)
        {
            string file = Path.Combine(Player.ResourcesFolder, path);
            foreach (string ext in textExtensions)
                if (type.IsAssignableFrom(typeof(TextAsset)) && File.Exists(file + ext))
                    return Cached(path + ext, () => new TextAsset(File.ReadAllBytes(file + ext)) { name = Path.GetFileName(path) });
            if (File.Exists(file + ".prefab") && (type.IsAssignableFrom(typeof(GameObject)) || typeof(Component).IsAssignableFrom(type)))
            {
                GameObject prefab = (GameObject)Cached(path + ".prefab", () => SceneFile.Build(File.ReadAllLines(file + ".prefab"), true));
                return type.IsAssignableFrom(typeof(GameObject)) ? prefab : prefab.GetComponent(type);
            }
            if (File.Exists(file + ".asset"))
            {
                Type assetType = Serialized.FindType(File.ReadAllText(file + ".asset").Trim());
                if (assetType != null && type.IsAssignableFrom(assetType)) return Cached(path + ".asset", () => Blank(assetType, Path.GetFileName(path)));
            }
            if (type == typeof(Object)) type = path.StartsWith("Atlas/") ? Serialized.FindType("UIAtlas") ?? typeof(GameObject) : typeof(GameObject);
            return Cached(path + ":" + type.FullName, () => Blank(type, Path.GetFileName(path)));
        }

        public static Object[] LoadAll(string path) { return LoadAll(path, typeof(Object)); }

        /// <summary>Every file in the folder, sorted by name, each loaded as by Load; a "name.asset" file holding a type name gives a blank asset of that type.</summary>
        public static Object[] LoadAll(string path, Type type)
        {
            string folder = Path.Combine(Player.ResourcesFolder, path);
            if (!Directory.Exists(folder)) return new Object[0];
            List<Object> found = new List<Object>();
            foreach (string file in Directory.GetFiles(folder).OrderBy(f => Path.GetFileName(f), StringComparer.Ordinal))
            {
                string name = Path.GetFileNameWithoutExtension(file), assetPath = path.TrimEnd('/') + "/" + name;
                if (Path.GetExtension(file) == ".asset")
                {
                    Type assetType = Serialized.FindType(File.ReadAllText(file).Trim());
                    if (assetType != null && type.IsAssignableFrom(assetType))
                        found.Add(Cached(assetPath + ".asset", () => Blank(assetType, name)));
                }
                else
                {
                    Object o = Load(assetPath, type);
                    if (o != null && !found.Contains(o)) found.Add(o);
                }
            }
            return found.ToArray();
        }

        static Object Cached(string key, Func<Object> make)
        {
            Object o;
            if (!loaded.TryGetValue(key, out o) || !o) loaded[key] = o = make();
            return o;
        }

        /// <summary>A blank asset: a component lives on a hidden inactive object of its own, a GameObject is an empty (lenient) prefab.</summary>
        internal static Object Blank(Type type, string name)
        {
            if (type.IsAbstract || type.IsInterface || !typeof(Object).IsAssignableFrom(type)) return null;
            if (type == typeof(GameObject) || typeof(Component).IsAssignableFrom(type))
            {
                bool wasAsset = Player.buildingAsset;
                Player.buildingAsset = true;
                GameObject go;
                try
                {
                    go = new GameObject(name) { lenient = true };
                }
                finally
                {
                    Player.buildingAsset = wasAsset;
                }
                if (type == typeof(GameObject)) return go;
                go.activeSelfField = false;
                return go.AddComponent(type);
            }
            Object o = (Object)Activator.CreateInstance(type, true);
            o.name = name;
            return o;
        }
    }
}
