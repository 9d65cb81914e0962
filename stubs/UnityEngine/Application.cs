// Stand-in for UnityEngine.Application: folders (set by the host; "<dataPath>!assets/" resolves into the
// streaming assets folder as on Android), platform, frame rate, quit, log callbacks and the delegate types.
using System;
using System.IO;

namespace UnityEngine
{
    public static partial class Application
    {
        static string s_DataPath;
        static string s_StreamingAssetsPath;
        static string s_PersistentDataPath;
        [ThreadStatic] static bool t_InLogCallback;
        static LogCallback s_LegacyLogHandler;

        public delegate void LogCallback(string condition, string stackTrace, LogType type);
        public delegate void LowMemoryCallback();
        public delegate void AdvertisingIdentifierCallback(string advertisingId, bool trackingEnabled, string errorMsg);

        public static event LogCallback logMessageReceived;
        public static event LogCallback logMessageReceivedThreaded;
        public static event LowMemoryCallback lowMemory;

        // Until the host calls SetPaths: the working folder, nothing created on disk.
        static Application()
        {
            string cwd = Directory.GetCurrentDirectory();
            s_DataPath = Normalize(cwd);
            s_StreamingAssetsPath = s_DataPath + "/StreamingAssets";
            s_PersistentDataPath = s_DataPath + "/PersistentData";
        }

        // Host setup: dataFolder is the game's data folder (its "StreamingAssets" subfolder holds the streaming
        // assets); persistentFolder is where the game may write. Both are created if missing.
        public static void SetPaths(string dataFolder, string persistentFolder)
        {
            SetPaths(dataFolder, Path.Combine(dataFolder, "StreamingAssets"), persistentFolder);
        }

        public static void SetPaths(string dataFolder, string streamingAssetsFolder, string persistentFolder)
        {
            s_DataPath = Normalize(dataFolder);
            s_StreamingAssetsPath = Normalize(streamingAssetsFolder);
            s_PersistentDataPath = Normalize(persistentFolder);
            Directory.CreateDirectory(s_PersistentDataPath);
        }

        static string Normalize(string folder) { return Path.GetFullPath(folder).Replace('\\', '/').TrimEnd('/'); }

        public static string dataPath { get { return s_DataPath; } }
        public static string streamingAssetsPath { get { return s_StreamingAssetsPath; } }
        public static string persistentDataPath { get { return s_PersistentDataPath; } }
        public static string temporaryCachePath { get { return s_PersistentDataPath + "/Cache"; } }

        // Maps an in-package path "<dataPath>!assets/x" (or "!/assets/x", optionally behind "jar:file://")
        // to "<streamingAssetsPath>/x"; other paths come back unchanged.
        public static string ResolvePath(string path)
        {
            if (string.IsNullOrEmpty(path)) return path;
            string p = path.Replace('\\', '/');
            if (p.StartsWith("jar:file://", StringComparison.Ordinal)) p = p.Substring("jar:file://".Length);
            foreach (string marker in new[] { "!assets/", "!/assets/", "!assets", "!/assets" })
            {
                string prefix = s_DataPath + marker;
                if (p.StartsWith(prefix, StringComparison.Ordinal))
                {
                    string rest = p.Substring(prefix.Length).TrimStart('/');
                    return rest.Length == 0 ? s_StreamingAssetsPath : s_StreamingAssetsPath + "/" + rest;
                }
            }
            return path;
        }

        public static RuntimePlatform platform { get; private set; } = RuntimePlatform.Android;

        // Host/test setup of the platform the game believes it runs on (Android by default).
        public static void SetPlatform(RuntimePlatform value) { platform = value; }

        public static bool isPlaying { get; internal set; } = true;
        public static bool isEditor { get { return platform == RuntimePlatform.WindowsEditor || platform == RuntimePlatform.OSXEditor || platform == RuntimePlatform.LinuxEditor; } }
        public static bool isMobilePlatform { get { return platform == RuntimePlatform.Android || platform == RuntimePlatform.IPhonePlayer; } }
        public static int targetFrameRate { get; set; } = -1;
        public static bool runInBackground { get; set; }
        public static ThreadPriority backgroundLoadingPriority { get; set; } = ThreadPriority.BelowNormal;

        // Asks the player loop to stop after the current frame (PlayerLoop.Run then quits).
        public static void Quit() { PlayerLoop.RequestQuit(); }

        public static void OpenURL(string url) { Debug.Log("Application.OpenURL: " + url); }

        public static bool RequestAdvertisingIdentifierAsync(AdvertisingIdentifierCallback delegateMethod) { return false; }

        public static void RegisterLogCallback(LogCallback handler) { s_LegacyLogHandler = handler; }

        public static void RegisterLogCallbackThreaded(LogCallback handler) { s_LegacyLogHandler = handler; }

        // The host may call this to simulate the system's low-memory warning.
        public static void RaiseLowMemory()
        {
            LowMemoryCallback handler = lowMemory;
            if (handler != null) handler();
        }

        internal static void DispatchLog(string condition, string stackTrace, LogType type)
        {
            if (t_InLogCallback) return;
            t_InLogCallback = true;
            try
            {
                if (s_LegacyLogHandler != null) s_LegacyLogHandler(condition, stackTrace, type);
                if (logMessageReceived != null) logMessageReceived(condition, stackTrace, type);
                if (logMessageReceivedThreaded != null) logMessageReceivedThreaded(condition, stackTrace, type);
            }
            catch (Exception e)
            {
                Console.Out.WriteLine("Exception in log callback: " + e);
            }
            finally
            {
                t_InLogCallback = false;
            }
        }
    }

    public enum RuntimePlatform
    {
        OSXEditor = 0,
        OSXPlayer = 1,
        WindowsPlayer = 2,
        WindowsEditor = 7,
        IPhonePlayer = 8,
        Android = 11,
        LinuxPlayer = 13,
        LinuxEditor = 16,
        WebGLPlayer = 17
    }

    public enum ThreadPriority
    {
        Low = 0,
        BelowNormal = 1,
        Normal = 2,
        High = 4
    }
}
