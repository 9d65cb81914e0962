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

        public delegate void LogCallback(string condition, string stackTrace, LogType type);
        public delegate void LowMemoryCallback();
        public delegate void AdvertisingIdentifierCallback(string advertisingId, bool trackingEnabled, string errorMsg);

        public static event LogCallback logMessageReceived;
        public static event LogCallback logMessageReceivedThreaded;

        // Until the host calls SetPaths: the working folder, nothing created on disk.
        static Application()
        {
            string cwd = Directory.GetCurrentDirectory();
            s_DataPath = Normalize(cwd);
            s_StreamingAssetsPath = s_DataPath + "/StreamingAssets";
            s_PersistentDataPath = s_DataPath + "/PersistentData";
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

        public static bool isPlaying { get; internal set; } = true;
        public static int targetFrameRate { get; set; } = -1;
        public static ThreadPriority backgroundLoadingPriority { get; set; } = ThreadPriority.BelowNormal;

        // Asks the player loop to stop after the current frame (PlayerLoop.Run then quits).
        public static void Quit() { PlayerLoop.RequestQuit(); }

        public static void OpenURL(string url) { Debug.Log("Application.OpenURL: " + url); }

        internal static void DispatchLog(string condition, string stackTrace, LogType type)
        {
            if (t_InLogCallback) return;
            t_InLogCallback = true;
            try
            {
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
        WindowsEditor = 7,
        Android = 11
    }

    public enum ThreadPriority
    {
        Low = 0,
        BelowNormal = 1
    }
}
