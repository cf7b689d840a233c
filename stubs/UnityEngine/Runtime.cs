// Stand-in for the Unity engine (not Unity): Time, Debug, Application, Input, Screen, SystemInfo, Graphics, GUIUtility and SceneManager.
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Globalization;
using System.IO;
using System.Text;

namespace UnityEngine
{
    public static class Time
    {
        static readonly Stopwatch s_Clock = Stopwatch.StartNew();
        static double s_LastFrame = -1;
        static float s_DeltaTime, s_FixedDeltaTime = 0.02f;
        static bool s_InFixed;
        public static float time { get; private set; }
        public static float unscaledTime { get; private set; }
        public static float fixedTime { get; private set; }
        public static float deltaTime => s_InFixed ? s_FixedDeltaTime : s_DeltaTime;
        public static float fixedDeltaTime { get => s_FixedDeltaTime; set => s_FixedDeltaTime = Math.Max(0.0001f, value); }
        /// <summary>Largest deltaTime of one frame (as in Unity, 1/3 s); settable.</summary>
        public static float maximumDeltaTime { get; set; } = 1f / 3f;
        public static float timeScale { get; set; } = 1f;
        public static int frameCount { get; private set; }

        internal static void Advance()
        {
            double now = s_Clock.Elapsed.TotalSeconds;
            float raw = s_LastFrame < 0 ? 1f / 30f : (float)(now - s_LastFrame);
            s_LastFrame = now;
            raw = Math.Min(Math.Max(raw, 0f), maximumDeltaTime);
            s_DeltaTime = raw * timeScale;
            time += s_DeltaTime; unscaledTime += raw; frameCount++;
        }
        internal static void RunFixedSteps(Action step)
        {
            int n = 0;
            while (fixedTime + s_FixedDeltaTime <= time && n++ < 50)
            {
                fixedTime += s_FixedDeltaTime;
                s_InFixed = true;
                try { step(); } finally { s_InFixed = false; }
            }
        }
        internal static void ResetState()
        {
            s_LastFrame = -1; s_DeltaTime = 0; time = unscaledTime = fixedTime = 0; frameCount = 0;
            s_FixedDeltaTime = 0.02f; timeScale = 1f; maximumDeltaTime = 1f / 3f;
        }
    }

    public enum LogType { Error = 0, Assert = 1, Warning = 2, Log = 3, Exception = 4 }

    public static class Debug
    {
        static readonly object s_Out = new object();
        static readonly string[] s_Names = { "Error", "Assert", "Warning", "Log", "Exception" };
        internal static void Write(LogType type, string text)
        {
            // No Enum.ToString here: it wraps a ThreadAbortException of the game's socket threads into another exception.
            if (Engine.EchoToConsole) lock (s_Out) Console.WriteLine("[" + s_Names[(int)type] + "] " + text);
            Engine.RaiseLog(type, text);
            Application.RaiseLog(text, type);
        }
        static string S(object m) => m == null ? "Null" : m.ToString();
        public static void Log(object message) => Write(LogType.Log, S(message));
        public static void LogWarning(object message) => Write(LogType.Warning, S(message));
        public static void LogError(object message) => Write(LogType.Error, S(message));
        public static void LogException(Exception exception) => Write(LogType.Exception, exception == null ? "Null" : exception.GetType().FullName + ": " + exception.Message + "\n" + exception.StackTrace);
    }

    public enum RuntimePlatform { OSXEditor = 0, OSXPlayer = 1, WindowsPlayer = 2, WindowsEditor = 7, IPhonePlayer = 8, Android = 11, LinuxPlayer = 13, LinuxEditor = 16, WebGLPlayer = 17 }
    public enum NetworkReachability { NotReachable = 0, ReachableViaCarrierDataNetwork = 1, ReachableViaLocalAreaNetwork = 2 }
    public enum SystemLanguage
    {
        Afrikaans = 0, Arabic = 1, Basque = 2, Belarusian = 3, Bulgarian = 4, Catalan = 5, Chinese = 6, Czech = 7, Danish = 8, Dutch = 9, English = 10, Estonian = 11, Faroese = 12, Finnish = 13, French = 14, German = 15, Greek = 16, Hebrew = 17, Icelandic = 19, Indonesian = 20, Italian = 21, Japanese = 22, Korean = 23, Latvian = 24, Lithuanian = 25, Norwegian = 26, Polish = 27, Portuguese = 28, Romanian = 29, Russian = 30, SerboCroatian = 31, Slovak = 32, Slovenian = 33, Spanish = 34, Swedish = 35, Thai = 36, Turkish = 37, Ukrainian = 38, Vietnamese = 39, ChineseSimplified = 40, ChineseTraditional = 41, Unknown = 42, Hungarian = 18
    }

    public static class Application
    {
        public delegate void LogCallback(string condition, string stackTrace, LogType type);
        static string s_Persistent;
        /// <summary>Writable data directory; the host/test may set it (default: a folder under the temp directory). Created on read.</summary>
        public static string persistentDataPath
        {
            get { if (s_Persistent == null) s_Persistent = Path.Combine(Path.GetTempPath(), "unity-persistent"); Directory.CreateDirectory(s_Persistent); return s_Persistent; }
            set => s_Persistent = value;
        }
        /// <summary>Settable; Android by default (the game's phone branch).</summary>
        public static RuntimePlatform platform { get; set; } = RuntimePlatform.Android;
        public static SystemLanguage systemLanguage { get; set; } = LanguageFromCulture();
        public static NetworkReachability internetReachability { get; set; } = NetworkReachability.ReachableViaLocalAreaNetwork;
        public static int targetFrameRate { get; set; } = -1;
        /// <summary>Every URL passed to OpenURL since the last Reset.</summary>
        public static readonly List<string> OpenedURLs = new List<string>();
        public static string LastOpenedURL => OpenedURLs.Count > 0 ? OpenedURLs[OpenedURLs.Count - 1] : null;
        public static event LogCallback logMessageReceived;
        public static event LogCallback logMessageReceivedThreaded;
        /// <summary>
        /// URLs are only recorded and logged, and no browser or app is opened as in Unity.
        /// </summary>
        public static void OpenURL(string url) { lock (OpenedURLs) OpenedURLs.Add(url); Debug.Log("Application.OpenURL: " + url); }
        /// <summary>
        /// Quit does not end the process: it sets Engine.QuitRequested, logs and passes
        /// OnApplicationQuit to Engine.Broadcast, and later calls return at once.
        /// </summary>
        public static void Quit() { if (Engine.QuitRequested) return; Engine.QuitRequested = true; Debug.Log("Application.Quit"); Engine.Broadcast("OnApplicationQuit"); }
        /// <summary>
        /// Both events get an empty stack trace and run on whichever thread logged, and handler
        /// exceptions are dropped; Unity passes the captured stack trace.
        /// </summary>
        internal static void RaiseLog(string text, LogType type) { try { logMessageReceived?.Invoke(text, "", type); logMessageReceivedThreaded?.Invoke(text, "", type); } catch { } }
        internal static void ResetState()
        {
            lock (OpenedURLs) OpenedURLs.Clear();
            platform = RuntimePlatform.Android; systemLanguage = LanguageFromCulture(); internetReachability = NetworkReachability.ReachableViaLocalAreaNetwork; targetFrameRate = -1;
            Screen.width = 1080; Screen.height = 1920; SystemInfo.systemMemorySize = 4096; Graphics.activeTier = Rendering.GraphicsTier.Tier1;
        }
        /// <summary>
        /// Only Chinese cultures change the result: zh-TW, zh-HK or a name containing Hant give
        /// ChineseTraditional, other zh names give ChineseSimplified, and any other culture, such
        /// as de-DE, gives English instead of the device language Unity reports.
        /// </summary>
        static SystemLanguage LanguageFromCulture()
        {
            var c = CultureInfo.CurrentUICulture;
            if (c.Name.StartsWith("zh", StringComparison.OrdinalIgnoreCase)) return c.Name.IndexOf("Hant", StringComparison.OrdinalIgnoreCase) >= 0 || c.Name.EndsWith("TW") || c.Name.EndsWith("HK") ? SystemLanguage.ChineseTraditional : SystemLanguage.ChineseSimplified;
            return SystemLanguage.English;
        }
    }

    public enum KeyCode
    {
        None = 0, Backspace = 8, Tab = 9, Clear = 12, Return = 13, Pause = 19, Escape = 27, Space = 32,
        Alpha0 = 48, Alpha1 = 49, Alpha2 = 50, Alpha3 = 51, Alpha4 = 52, Alpha5 = 53, Alpha6 = 54, Alpha7 = 55, Alpha8 = 56, Alpha9 = 57,
        A = 97, B = 98, C = 99, D = 100, E = 101, F = 102, G = 103, H = 104, I = 105, J = 106, K = 107, L = 108, M = 109, N = 110, O = 111, P = 112, Q = 113, R = 114, S = 115, T = 116, U = 117, V = 118, W = 119, X = 120, Y = 121, Z = 122,
        Delete = 127, UpArrow = 273, DownArrow = 274, RightArrow = 275, LeftArrow = 276, Menu = 319, Mouse0 = 323, Mouse1 = 324, Mouse2 = 325
    }

    public static class Input
    {
        static readonly object s_Gate = new object();
        static HashSet<KeyCode> s_Pending = new HashSet<KeyCode>(), s_Current = new HashSet<KeyCode>();
        /// <summary>
        /// Keys come only from Press, not from a device as in Unity, and count as down for the one
        /// frame after the next NextFrame call.
        /// </summary>
        internal static void Press(KeyCode k) { lock (s_Gate) s_Pending.Add(k); }
        internal static void NextFrame() { lock (s_Gate) { s_Current = s_Pending; s_Pending = new HashSet<KeyCode>(); } }
        internal static void ResetState() { lock (s_Gate) { s_Current = new HashSet<KeyCode>(); s_Pending = new HashSet<KeyCode>(); } }
        public static bool GetKeyDown(KeyCode key) { lock (s_Gate) return s_Current.Contains(key); }
    }

    public static class Screen
    {
        public static int width { get; set; } = 1080;
        public static int height { get; set; } = 1920;
    }

    public static class SystemInfo
    {
        public static string deviceUniqueIdentifier { get; set; } = "4f1c2a9e7b3d4c5e8a6b0d1e2f3a4b5c";
        public static int systemMemorySize { get; set; } = 4096;
    }

    public static class Graphics
    {
        public static Rendering.GraphicsTier activeTier { get; set; } = Rendering.GraphicsTier.Tier1;
    }

    public static class GUIUtility
    {
        /// <summary>
        /// This is a process-local string, not the system clipboard that Unity reads and writes.
        /// </summary>
        static string s_Buffer = "";
        /// <summary>The device clipboard.</summary>
        public static string systemCopyBuffer { get { lock (typeof(GUIUtility)) return s_Buffer; } set { lock (typeof(GUIUtility)) s_Buffer = value ?? ""; } }
    }
}

namespace UnityEngine.Rendering
{
    public enum GraphicsTier { Tier1 = 0, Tier2 = 1, Tier3 = 2 }
}

namespace UnityEngine.SceneManagement
{
    public enum LoadSceneMode { Single = 0, Additive = 1 }
    public struct Scene
    {
        internal string m_Name;
        public string name => m_Name;
        /// <summary>
        /// Every root not marked DontDestroyOnLoad is returned, whatever this Scene's name.
        /// </summary>
        public GameObject[] GetRootGameObjects() => Array.FindAll(Engine.Roots(), g => !g.m_DontDestroy);
    }
    public static class SceneManager
    {
        internal static string s_Active = "";
        public static event Events.UnityAction<Scene, LoadSceneMode> sceneLoaded;
        public static Scene GetActiveScene() => new Scene { m_Name = s_Active };
        public static void LoadScene(string sceneName) => Engine.RequestLoad(sceneName);
        internal static void RaiseLoaded() { try { sceneLoaded?.Invoke(GetActiveScene(), LoadSceneMode.Single); } catch (Exception e) { Engine.ReportException(e); } }
    }
}
