using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Text;
using UnityEngine;

/// <summary>
/// The start's typed commands: what a user's taps, typing, waiting and back key do, and `show`, which
/// prints the screen as text. The tests run jobs through the same commands.
/// </summary>
public static class Commands
{
    /// <summary>Lets the game run; the start waits in real time, the tests in simulated steps.</summary>
    public static Action<float> Wait = Player.Step;

    const BindingFlags AnyMethod = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic;

    /// <summary>Sets the settings' server and key into the game before its first scene, as the build does.</summary>
    public static void Configure()
    {
        DefineClass.PROJECT_URL = "http://" + Settings.Get("server_host") + ":" + Settings.Get("server_port") + "/bridge";
        DefineClass.MCRYPT_KEY = Settings.Get("mcrypt_key");
        DefineClass.MCRYPT_IV = Settings.Get("mcrypt_iv");
    }

    /// <summary>Runs one command line; returns what it prints.</summary>
    public static string Execute(string line)
    {
        string[] words = line.Trim().Split(new[] { ' ' }, 4, StringSplitOptions.RemoveEmptyEntries);
        if (words.Length == 0) return "";
        try
        {
            switch (words[0])
            {
                case "send":
                    if (words.Length < 3) return "usage: send <object> <method> [arg ...]";
                    return Send(words[1], words[2], line.Trim().Split(new[] { ' ' }, StringSplitOptions.RemoveEmptyEntries).Skip(3).ToArray());
                case "type":
                    if (words.Length < 2) return "usage: type <object> [text]";
                    return Type(words[1], words.Length < 3 ? "" : line.Trim().Split(new[] { ' ' }, 3, StringSplitOptions.RemoveEmptyEntries)[2]);
                case "wait":
                    Wait(words.Length > 1 ? float.Parse(words[1], System.Globalization.CultureInfo.InvariantCulture) : 1f);
                    return "";
                case "key":
                    Player.PressKey(KeyCode.Escape);
                    Wait(0.1f);
                    return "";
                case "show":
                    return Show();
                case "quit":
                    Player.Quit = true;
                    return "";
            }
        }
        catch (Exception e)
        {
            return "error: " + (e is TargetInvocationException && e.InnerException != null ? e.InnerException : e) + "\n";
        }
        return "unknown command: " + words[0] + " (send, type, wait, key escape, show, quit)";
    }

    /// <summary>A GameObject by name (active ones first), or the object of a script of that type name; "name[n]" is
    /// the n-th active object of that name in screen (hierarchy) order, as a card in a grid. Only what a scene or prefab
    /// file places is found: the framework objects that the code makes itself are out of a tap's reach.</summary>
    public static GameObject Find(string name)
    {
        var all = Player.AllObjects.Where(o => o != null && Player.Placed(o)).ToList();
        int open = name.LastIndexOf('['), n;
        if (open > 0 && name.EndsWith("]") && int.TryParse(name.Substring(open + 1, name.Length - open - 2), out n))
            return all.Where(o => o.name == name.Substring(0, open) && o.activeInHierarchy).OrderBy(o => Place(o.transform)).ElementAtOrDefault(n - 1);
        return all.FirstOrDefault(o => o.name == name && o.activeInHierarchy)
            ?? all.FirstOrDefault(o => o.name == name)
            ?? all.FirstOrDefault(o => o.GetComponents<MonoBehaviour>().Any(c => c != null && c.GetType().Name == name));
    }

    static string Send(string objectName, string methodName, string[] args)
    {
        GameObject go = Find(objectName);
        if (go == null) return "no object " + objectName;
        foreach (MonoBehaviour script in go.GetComponents<MonoBehaviour>().Where(c => c != null))
        {
            if (script.GetType().Name != objectName && go.name != objectName && !objectName.StartsWith(go.name + "[")) continue;
            for (System.Type t = script.GetType(); t != null; t = t.BaseType)
            {
                MethodInfo method = t.GetMethods(AnyMethod | BindingFlags.DeclaredOnly)
                    .FirstOrDefault(m => m.Name == methodName && m.GetParameters().Length == args.Length)
                    ?? t.GetMethods(AnyMethod | BindingFlags.DeclaredOnly).FirstOrDefault(m => m.Name == methodName);
                if (method == null) continue;
                ParameterInfo[] ps = method.GetParameters();
                method.Invoke(script, ps.Select((p, i) => i < args.Length ? Convert(args[i], p.ParameterType)
                    : p.HasDefaultValue ? p.DefaultValue : Convert(null, p.ParameterType)).ToArray());
                return "";
            }
        }
        return "no method " + methodName + " on " + objectName;
    }

    static object Convert(string arg, System.Type type)
    {
        if (typeof(UnityEngine.Object).IsAssignableFrom(type))
        {
            if (arg == null) return null;
            GameObject go = Find(arg) ?? new GameObject(arg);
            if (type == typeof(GameObject)) return go;
            if (type == typeof(Transform)) return go.transform;
            return go.GetComponent(type) ?? go.AddComponent(type);
        }
        if (arg == null) return type.IsValueType ? Activator.CreateInstance(type) : null;
        if (type.IsEnum) return Enum.Parse(type, arg, true);
        return System.Convert.ChangeType(arg, type, System.Globalization.CultureInfo.InvariantCulture);
    }

    static string Type(string objectName, string text)
    {
        GameObject go = Find(objectName);
        if (go == null) return "no object " + objectName;
        UIInput input = go.GetComponent<UIInput>() ?? go.GetComponentInChildren<UIInput>();
        if (input != null) { input.value = text; return ""; }
        UILabel label = go.GetComponent<UILabel>() ?? go.GetComponentInChildren<UILabel>();
        if (label == null) return "no input or label on " + objectName;
        label.text = text;
        return "";
    }

    /// <summary>The screen in text: the current scene and every active label with its path.</summary>
    public static string Show()
    {
        var sb = new StringBuilder("scene: " + Player.SceneName + "\n");
        foreach (GameObject go in Player.AllObjects.Where(o => o != null && o.activeInHierarchy))
            foreach (UILabel label in go.GetComponents<UILabel>())
                if (label.enabled && !string.IsNullOrEmpty(label.text))
                    sb.Append(PathOf(go.transform)).Append(": ").Append(label.text.Replace("\n", "\\n")).Append('\n');
        return sb.ToString();
    }

    static string Place(Transform t)
    {
        return t.parent == null ? "" : Place(t.parent) + t.parent.Cast<Transform>().ToList().IndexOf(t).ToString("D5");
    }

    static string PathOf(Transform t)
    {
        return t.parent == null ? t.name : PathOf(t.parent) + "/" + t.name;
    }
}
