// Stands in for the Naver plug-ins: GLinkNaverId (Naver sign-in) signs in the local test account (setting
// signin_id) and, as the plug-in does, answers by messages to the scene; GLink (Naver Cafe) only prints the
// page it would open.
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using UnityEngine;

public class GLinkNaverId
{
    static GLinkNaverId instance;
    bool loggedIn;

    public static GLinkNaverId sharedInstance() { return instance ?? (instance = new GLinkNaverId()); }

    public void init(string clientId, string clientSecret) { Debug.Log("[Naver] init " + clientId); }

    /// <summary>Signs in, then tells the scene: its getProfile is called on the next frame.</summary>
    public void login()
    {
        loggedIn = true;
        Debug.Log("[Naver] signed in as " + Settings.Get("signin_id"));
        PluginMessages.Post("getProfile", null);
    }

    public bool isLogin() { return loggedIn; }

    public void logout() { loggedIn = false; }

    /// <summary>Hands the profile JSON to the scene's Profile(string) on the next frame.</summary>
    public void getProfile()
    {
        string json = loggedIn
            ? "{\"resultcode\":\"00\",\"message\":\"success\",\"response\":{\"id\":\"" + Settings.Get("signin_id") + "\",\"nickname\":\"\",\"age\":\"\",\"gender\":\"\",\"birthday\":\"\"}}"
            : "{\"resultcode\":\"024\",\"message\":\"Authentication failed\"}";
        PluginMessages.Post("Profile", json);
    }
}

public class GLink
{
    static GLink instance;

    public static GLink sharedInstance() { return instance ?? (instance = new GLink()); }

    public void executeHome() { Debug.Log("[Naver Cafe] would open the cafe home page"); }
    public void executeArticlePost() { Debug.Log("[Naver Cafe] would open the article post page"); }
}

/// <summary>Delivers a plug-in's answers as Unity does, by message on the next frame, to the active objects whose scripts declare the method.</summary>
class PluginMessages : MonoBehaviour
{
    static readonly List<KeyValuePair<string, object>> queue = new List<KeyValuePair<string, object>>();
    static PluginMessages runner;

    public static void Post(string method, object value)
    {
        queue.Add(new KeyValuePair<string, object>(method, value));
        if (runner == null)
        {
            runner = new GameObject("PluginMessages").AddComponent<PluginMessages>();
            DontDestroyOnLoad(runner.gameObject);
        }
    }

    void Update()
    {
        KeyValuePair<string, object>[] due = queue.ToArray();
        queue.Clear();
        foreach (KeyValuePair<string, object> m in due)
        {
            const BindingFlags flags = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic;
            GameObject[] receivers = FindObjectsOfType<MonoBehaviour>()
                .Where(mb => mb.GetType().GetMethods(flags).Any(x => x.Name == m.Key && x.DeclaringType.Assembly != typeof(PluginMessages).Assembly))
                .Select(mb => mb.gameObject).Distinct().ToArray();
            foreach (GameObject go in receivers)
                go.SendMessage(m.Key, m.Value, SendMessageOptions.DontRequireReceiver);
        }
    }
}
