// Stands in for Unity's static services: Time, Debug, Application, Screen, SystemInfo, Input, LayerMask.
using System;
using System.Collections.Generic;
using System.IO;

namespace UnityEngine
{
    /// <summary>Advanced by the player loop (Player.Frame), in simulated or real seconds.</summary>
    public static partial class Time
    {
        public static float time { get; internal set; }
        public static float deltaTime { get; internal set; }
        public static float unscaledDeltaTime { get; internal set; }
        public static float timeScale { get; set; } = 1f;
    }

    public static partial class Debug
    {
        public static void Log(object message) { Console.WriteLine(message); }
        public static void Log(object message, Object context) { Log(message); }
        public static void LogError(object message) { Console.WriteLine("Error: " + message); }
        public static void LogError(object message, Object context) { LogError(message); }
        public static void LogException(Exception exception) { Console.WriteLine("Exception: " + exception); }
    }

    public enum RuntimePlatform { OSXEditor = 0, OSXPlayer = 1, WindowsPlayer = 2, WindowsEditor = 7, IPhonePlayer = 8, Android = 11, LinuxPlayer = 13 }

    public static partial class Application
    {
        /// <summary>The data folder setting, beside the program unless absolute.</summary>
        public static string persistentDataPath
        {
            get { return Path.Combine(AppDomain.CurrentDomain.BaseDirectory, Settings.Get("data_folder") ?? "data"); }
        }

        public static string version { get { return Settings.Get("version") ?? "1.0.0"; } }
        /// <summary>
        /// Always reports Android here, whereas Unity reports the platform the player actually runs
        /// on.
        /// </summary>
        public static RuntimePlatform platform { get { return RuntimePlatform.Android; } }
        public static bool isPlaying { get { return true; } }

        public static void Quit() { Player.Quit = true; }
        public static void OpenURL(string url) { Console.WriteLine("[OpenURL] " + url); }
    }

    public static partial class Screen
    {
        /// <summary>
        /// Fixed at a 720x1280 portrait screen, unlike Unity, which gives the current window or
        /// display size; SetResolution below changes nothing.
        /// </summary>
        public static int width { get { return 720; } }
        public static int height { get { return 1280; } }
        public static int sleepTimeout { get; set; }
        public static void SetResolution(int width, int height, bool fullscreen) { }
    }

    public static partial class SleepTimeout
    {
        public const int NeverSleep = -1;
    }

    public static partial class SystemInfo
    {
        public static string deviceUniqueIdentifier { get { return Settings.Get("device_id"); } }
    }

    public enum KeyCode { None = 0, Backspace = 8, Tab = 9, Return = 13, Escape = 27, Space = 32, Menu = 319 }

    /// <summary>No touches or buttons; a key goes down only through Player.PressKey.</summary>
    public static partial class Input
    {
        internal static readonly HashSet<KeyCode> down = new HashSet<KeyCode>();

        public static bool GetKeyDown(KeyCode key) { return down.Contains(key); }
        public static bool GetButton(string buttonName) { return false; }
        public static bool GetButtonDown(string buttonName) { return false; }
        public static float GetAxisRaw(string axisName) { return 0f; }
        public static Vector3 mousePosition { get { return Vector3.zero; } }
    }

    public partial struct LayerMask
    {
        static readonly List<string> names = new List<string> { "Default", "TransparentFX", "Ignore Raycast", "", "Water", "UI" };

        /// <summary>The built-in layers by their index; any other name gets the next free user layer (8 and up).</summary>
        public static int NameToLayer(string layerName)
        {
            int i = names.IndexOf(layerName);
            // Unity returns -1 for a layer name that is not defined; this stub instead gives any
            // new name the next slot from 8 up. For example, the first unknown name pads the list
            // to 8 entries and gets layer 8.
            if (i >= 0 && layerName != "") return i;
            if (names.Count < 8) names.AddRange(new string[8 - names.Count]);
            names.Add(layerName);
            return names.Count - 1;
        }
    }
}
