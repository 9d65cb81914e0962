// Stand-in for UnityEngine.Debug: log messages written to the console (stdout) and passed to Application's log callbacks.
using System;
using System.Diagnostics;

namespace UnityEngine
{
    public static partial class Debug
    {
        static readonly object s_Lock = new object();

        public static void Log(object message) { Write(LogType.Log, message, null); }
        public static void LogWarning(object message) { Write(LogType.Warning, message, null); }
        /// <summary>
        /// The context object is dropped here, whereas Unity attaches it to the log entry so the
        /// editor can point at that object.
        /// </summary>
        public static void LogWarning(object message, Object context) { Write(LogType.Warning, message, null); }
        public static void LogError(object message) { Write(LogType.Error, message, null); }
        public static void LogException(Exception exception) { LogException(exception, null); }

        public static void LogException(Exception exception, Object context)
        {
            Write(LogType.Exception, exception.GetType().Name + ": " + exception.Message, exception.ToString());
        }

        static void Write(LogType type, object message, string stackTrace)
        {
            string text = message == null ? "Null" : message.ToString();
            if (stackTrace == null)
            {
                stackTrace = type == LogType.Log || type == LogType.Warning ? string.Empty : new StackTrace(2, false).ToString();
            }
            lock (s_Lock)
            {
                switch (type)
                {
                    case LogType.Log: Console.Out.WriteLine(text); break;
                    case LogType.Warning: Console.Out.WriteLine("Warning: " + text); break;
                    case LogType.Exception: Console.Out.WriteLine("Exception: " + stackTrace); break;
                    default: Console.Out.WriteLine(type + ": " + text); break;
                }
            }
            Application.DispatchLog(text, stackTrace, type);
        }
    }

    public enum LogType
    {
        /// <summary>
        /// Unity's LogType also has Assert = 1, which this enum lacks.
        /// </summary>
        Error = 0,
        Warning = 2,
        Log = 3,
        Exception = 4
    }
}
