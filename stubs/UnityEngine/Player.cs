// Stand-in runtime, host side (not Unity's API): the player loop, the object lifecycle and scene switching.
// One frame = coroutines and Invoke timers, pending Starts, Updates, LateUpdates, end-of-frame waits,
// deferred destroys, then a requested scene load. The start runs frames in real time, tests in simulated steps.
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;

namespace UnityEngine
{
    public static partial class Player
    {
        static readonly List<GameObject> objects = new List<GameObject>();
        static readonly List<MonoBehaviour> awake = new List<MonoBehaviour>();
        static readonly List<KeyValuePair<Object, float>> destroys = new List<KeyValuePair<Object, float>>();
        static readonly List<AsyncOperation> sceneLoads = new List<AsyncOperation>();
        static readonly HashSet<KeyCode> pressed = new HashSet<KeyCode>();
        static string pendingScene;
        static bool inFrame;

        /// <summary>While positive, scripts added do not wake yet (a file or a copy is being built).</summary>
        internal static int suspended;
        /// <summary>Objects made while a scene or prefab file is built: they are lenient.</summary>
        internal static List<GameObject> building;
        internal static bool buildingAsset;

        /// <summary>Set by Application.Quit.</summary>
        public static bool Quit;
        /// <summary>The scene loaded last.</summary>
        public static string SceneName;
        public static string ScenesFolder = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "Scenes");
        public static string ResourcesFolder = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "Resources");

        /// <summary>Every live GameObject, inactive ones included, in creation order (not prefabs or blank assets).</summary>
        public static IList<GameObject> AllObjects { get { return objects.ToArray(); } }

        /// <summary>Placed by a scene or prefab file (or a copy or placeholder of such), not made by code: what a tap can reach.</summary>
        public static bool Placed(GameObject go) { return go.lenient; }

        /// <summary>The live objects of that type on active GameObjects, in creation order (FindObjectsOfType).</summary>
        internal static IEnumerable<Object> Find(Type type, bool first)
        {
            List<Object> found = new List<Object>();
            foreach (GameObject go in objects)
            {
                if (!go.activeInHierarchy) continue;
                if (type.IsInstanceOfType(go)) found.Add(go);
                foreach (Component c in go.components)
                    if (c && type.IsInstanceOfType(c)) found.Add(c);
                if (first && found.Count > 0) break;
            }
            return found;
        }

        /// <summary>Input.GetKeyDown(key) is true during the next frame only.</summary>
        public static void PressKey(KeyCode key) { pressed.Add(key); }

        /// <summary>Runs frames of 1/30 s (at least one) until the given real seconds have passed.</summary>
        public static void Step(float seconds)
        {
            double left = seconds;
            do
            {
                float dt = (float)Math.Min(1.0 / 30.0, left);
                Frame(dt);
                left -= 1.0 / 30.0;
            } while (left > 1e-5);
        }

        /// <summary>One frame of dt real seconds (Time.deltaTime = dt * Time.timeScale).</summary>
        public static void Frame(float dt)
        {
            if (inFrame) throw new InvalidOperationException("Player.Frame called inside a frame");
            inFrame = true;
            try
            {
                Time.unscaledDeltaTime = dt;
                Time.deltaTime = dt * Time.timeScale;
                Time.time += Time.deltaTime;
                Input.down.Clear();
                Input.down.UnionWith(pressed);
                pressed.Clear();

                // Coroutines resume here, before Start and Update, whereas Unity resumes
                // coroutines that yielded null or WaitForSeconds after Update and before
                // LateUpdate.
                Coroutines.Run(false);
                Invokes.Run();
                foreach (MonoBehaviour mb in awake.ToArray())
                {
                    if (mb.started || !Runs(mb)) continue;
                    mb.started = true;
                    IEnumerator routine = Messages.Call(mb, "Start") as IEnumerator;
                    if (routine != null) mb.StartCoroutine(routine);
                }
                foreach (MonoBehaviour mb in awake.ToArray())
                    if (mb.started && Runs(mb)) Messages.Call(mb, "Update");
                foreach (MonoBehaviour mb in awake.ToArray())
                    if (mb.started && Runs(mb)) Messages.Call(mb, "LateUpdate");
                Coroutines.Run(true);
                RunDestroys();
                LoadRequestedScene();
            }
            finally
            {
                inFrame = false;
                Input.down.Clear();
            }
        }

        /// <summary>Destroys everything (kept objects too), forgets loaded assets, resets time and the PlayerPrefs cache.</summary>
        public static void Reset()
        {
            for (int round = 0; round < 10 && objects.Count > 0; round++)
                foreach (GameObject go in objects.ToArray())
                    if (!go.destroyed && go.transform.parent == null) DestroyTree(go);
            foreach (GameObject go in objects.ToArray())
            {
                go.destroyed = true;
                foreach (Component c in go.components) c.destroyed = true;
            }
            objects.Clear();
            awake.Clear();
            destroys.Clear();
            sceneLoads.Clear();
            pressed.Clear();
            Coroutines.Clear();
            Invokes.Clear();
            Resources.Clear();
            PlayerPrefs.Reload();
            pendingScene = null;
            Time.time = Time.deltaTime = Time.unscaledDeltaTime = 0f;
            Time.timeScale = 1f;
            Quit = false;
            SceneName = null;
        }

        static bool Runs(MonoBehaviour mb) { return mb && mb.enabledField && mb.gameObject.activeInHierarchy; }

        // ---- scenes

        internal static void LoadScene(string name)
        {
            // Inside a frame the load waits until the frame's end, but between frames it happens
            // at once, unlike Unity, where LoadScene always completes in the following frame.
            if (inFrame) pendingScene = name;
            else LoadSceneNow(name);
        }

        internal static AsyncOperation LoadSceneAsync(string name)
        {
            AsyncOperation op = new AsyncOperation { sceneName = name };
            sceneLoads.Add(op);
            return op;
        }

        static void LoadRequestedScene()
        {
            if (pendingScene != null)
            {
                string name = pendingScene;
                pendingScene = null;
                LoadSceneNow(name);
            }
            foreach (AsyncOperation op in sceneLoads.ToArray())
            {
                if (!op.allowSceneActivation) { op.progress = 0.9f; continue; }
                sceneLoads.Remove(op);
                LoadSceneNow(op.sceneName);
                op.progress = 1f;
                op.isDone = true;
            }
        }

        /// <summary>Destroys every object not kept by DontDestroyOnLoad, then builds the scene from its file.</summary>
        static void LoadSceneNow(string name)
        {
            string path = Path.Combine(ScenesFolder, name + ".scene");
            if (!File.Exists(path))
            {
                Debug.LogError("Scene '" + name + "' couldn't be loaded: there is no " + path);
                return;
            }
            foreach (GameObject go in objects.ToArray())
                if (!go.destroyed && go.transform.parent == null && !go.dontDestroy) DestroyTree(go);
            SceneName = name;
            SceneFile.Build(File.ReadAllLines(path), false);
        }

        // ---- lifecycle

        internal static void Created(GameObject go)
        {
            go.lenient = building != null;
            go.isAsset = buildingAsset;
            if (building != null) building.Add(go);
            if (!go.isAsset) objects.Add(go);
        }

        /// <summary>Awake (once) and OnEnable for a script whose object is active.</summary>
        internal static void Wake(Component c)
        {
            MonoBehaviour mb = c as MonoBehaviour;
            if (suspended > 0 || !mb || mb.gameObject == null || mb.gameObject.isAsset || !mb.gameObject.activeInHierarchy) return;
            if (!mb.awoken)
            {
                mb.awoken = true;
                awake.Add(mb);
                Messages.Call(mb, "Awake");
            }
            if (mb && mb.enabledField && !mb.onEnableCalled && mb.gameObject.activeInHierarchy)
            {
                mb.onEnableCalled = true;
                Messages.Call(mb, "OnEnable");
            }
        }

        internal static void WakeTree(GameObject go)
        {
            if (!go.activeInHierarchy) return;
            foreach (Component c in go.components.ToArray()) Wake(c);
            foreach (Transform child in go.transform.children.ToArray()) WakeTree(child.gameObject);
        }

        static void Sleep(MonoBehaviour mb)
        {
            Coroutines.Stop(mb, co => true);
            if (!mb.onEnableCalled) return;
            mb.onEnableCalled = false;
            Messages.Call(mb, "OnDisable");
        }

        static void SleepTree(GameObject go)
        {
            foreach (Component c in go.components.ToArray())
                if (c is MonoBehaviour) Sleep((MonoBehaviour)c);
            foreach (Transform child in go.transform.children.ToArray())
                if (child.gameObject.activeSelfField) SleepTree(child.gameObject);
        }

        /// <summary>After SetActive or a new parent: wakes or puts to sleep the tree whose active state changed.</summary>
        internal static void ActiveChanged(GameObject go, bool wasActive)
        {
            if (suspended > 0 || go.isAsset || go.activeInHierarchy == wasActive) return;
            if (wasActive) SleepTree(go);
            else WakeTree(go);
        }

        internal static void EnabledChanged(Behaviour b)
        {
            MonoBehaviour mb = b as MonoBehaviour;
            if (!mb || !mb.awoken || !mb.gameObject.activeInHierarchy) return;
            if (mb.enabledField && !mb.onEnableCalled)
            {
                mb.onEnableCalled = true;
                Messages.Call(mb, "OnEnable");
            }
            else if (!mb.enabledField && mb.onEnableCalled)
            {
                mb.onEnableCalled = false;
                Messages.Call(mb, "OnDisable");
            }
        }

        // ---- destroying

        internal static void ScheduleDestroy(Object obj, float t)
        {
            destroys.Add(new KeyValuePair<Object, float>(obj, t > 0f ? Time.time + t : float.MinValue));
        }

        static void RunDestroys()
        {
            for (int round = 0; round < 100; round++)
            {
                List<KeyValuePair<Object, float>> due = destroys.Where(d => d.Value <= Time.time).ToList();
                if (due.Count == 0) return;
                destroys.RemoveAll(d => d.Value <= Time.time);
                foreach (KeyValuePair<Object, float> d in due) DestroyNow(d.Key);
            }
        }

        internal static void DestroyNow(Object o)
        {
            if (!o) return;
            if (o is GameObject) DestroyTree((GameObject)o);
            else if (o is Transform) Debug.LogError("Destroying the transform component is not permitted. Destroy the GameObject instead.");
            else if (o is Component) DestroyComponent((Component)o);
            else o.destroyed = true;
        }

        static void DestroyTree(GameObject go)
        {
            if (go.destroyed) return;
            if (go.activeInHierarchy && !go.isAsset) SleepTree(go);
            Transform parent = go.transform.parent;
            Kill(go);
            if (parent != null) parent.children.Remove(go.transform);
        }

        static void Kill(GameObject go)
        {
            foreach (Component c in go.components.ToArray())
            {
                MonoBehaviour mb = c as MonoBehaviour;
                if (mb && mb.awoken) Messages.Call(mb, "OnDestroy");
            }
            foreach (Transform child in go.transform.children.ToArray()) Kill(child.gameObject);
            foreach (Component c in go.components)
            {
                c.destroyed = true;
                if (c is MonoBehaviour) awake.Remove((MonoBehaviour)c);
            }
            go.destroyed = true;
            objects.Remove(go);
        }

        static void DestroyComponent(Component c)
        {
            MonoBehaviour mb = c as MonoBehaviour;
            if (mb != null)
            {
                Sleep(mb);
                if (mb.awoken) Messages.Call(mb, "OnDestroy");
                awake.Remove(mb);
            }
            c.destroyed = true;
            if (c.gameObject != null) c.gameObject.components.Remove(c);
        }
    }
}
