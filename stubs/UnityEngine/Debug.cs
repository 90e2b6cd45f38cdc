// Stand-in for the Unity engine's Debug and logging: messages go to standard output and to
// Application.logMessageReceived.
using System;
using System.Diagnostics;

namespace UnityEngine
{
    public enum LogType { Error = 0, Assert = 1, Warning = 2, Log = 3, Exception = 4 }

    public interface ILogHandler
    {
        void LogFormat(LogType logType, Object context, string format, params object[] args);
        void LogException(Exception exception, Object context);
    }

    public interface ILogger : ILogHandler
    {
        ILogHandler logHandler { get; set; }
        bool logEnabled { get; set; }
        LogType filterLogType { get; set; }
        void Log(LogType logType, object message);
        void Log(object message);
        void Log(string tag, object message);
        void LogWarning(string tag, object message);
        void LogError(string tag, object message);
        void LogException(Exception exception);
    }

    public class Logger : ILogger
    {
        public Logger(ILogHandler logHandler)
        {
            this.logHandler = logHandler;
            logEnabled = true;
            filterLogType = LogType.Log;
        }

        public ILogHandler logHandler { get; set; }
        public bool logEnabled { get; set; }
        public LogType filterLogType { get; set; }

        private bool Allowed(LogType t)
        {
            return logEnabled && (t == LogType.Exception || (int)t <= (int)filterLogType || filterLogType == LogType.Exception);
        }

        public void Log(LogType logType, object message) { if (Allowed(logType)) logHandler.LogFormat(logType, null, "{0}", Debug.Text(message)); }
        public void Log(object message) { Log(LogType.Log, message); }
        public void Log(string tag, object message) { Log(LogType.Log, tag + ": " + Debug.Text(message)); }
        public void LogWarning(string tag, object message) { Log(LogType.Warning, tag + ": " + Debug.Text(message)); }
        public void LogError(string tag, object message) { Log(LogType.Error, tag + ": " + Debug.Text(message)); }
        public void LogException(Exception exception) { LogException(exception, null); }
        public void LogException(Exception exception, Object context) { if (logEnabled) logHandler.LogException(exception, context); }
        public void LogFormat(LogType logType, Object context, string format, params object[] args) { if (Allowed(logType)) logHandler.LogFormat(logType, context, format, args); }
    }

    internal sealed class ConsoleLogHandler : ILogHandler
    {
        public void LogFormat(LogType logType, Object context, string format, params object[] args)
        {
            string message = args == null || args.Length == 0 ? format : string.Format(format, args);
            Debug.Write(logType, message, new StackTrace(3, false).ToString());
        }

        public void LogException(Exception exception, Object context)
        {
            Debug.Write(LogType.Exception, exception.GetType().FullName + ": " + exception.Message, exception.StackTrace ?? string.Empty);
        }
    }

    public static class Debug
    {
        private static readonly ILogger defaultLogger = new Logger(new ConsoleLogHandler());

        public static ILogger unityLogger { get { return defaultLogger; } }

        [Obsolete] public static ILogger logger { get { return defaultLogger; } }

        /// <summary>
        /// Always true in this stub; in Unity it is true only in the editor and in development
        /// builds.
        /// </summary>
        public static bool isDebugBuild { get { return true; } }

        public static bool developerConsoleVisible { get; set; }

        internal static string Text(object message) { return message == null ? "Null" : message.ToString(); }

        internal static void Write(LogType type, string message, string stackTrace)
        {
            string prefix = type == LogType.Log ? "" : type == LogType.Warning ? "Warning: " : type == LogType.Exception ? "Exception: " : type == LogType.Assert ? "Assert: " : "Error: ";
            // As the engine's log file does, an exception is followed by its stack trace.
            string text = type == LogType.Exception && stackTrace.Length > 0 ? prefix + message + Environment.NewLine + stackTrace : prefix + message;
            lock (defaultLogger) Console.Out.WriteLine(text);
            Application.RaiseLog(message, stackTrace, type);
        }

        public static void Log(object message) { defaultLogger.Log(LogType.Log, message); }

        /// <summary>
        /// The context is ignored here and in the other overloads that take one; Unity uses it to
        /// link the message to that object in the editor's console.
        /// </summary>
        public static void Log(object message, Object context) { defaultLogger.Log(LogType.Log, message); }

        public static void LogFormat(string format, params object[] args) { defaultLogger.LogFormat(LogType.Log, null, format, args); }

        public static void LogFormat(Object context, string format, params object[] args) { defaultLogger.LogFormat(LogType.Log, context, format, args); }

        public static void LogWarning(object message) { defaultLogger.Log(LogType.Warning, message); }

        public static void LogWarning(object message, Object context) { defaultLogger.Log(LogType.Warning, message); }

        public static void LogWarningFormat(string format, params object[] args) { defaultLogger.LogFormat(LogType.Warning, null, format, args); }

        public static void LogWarningFormat(Object context, string format, params object[] args) { defaultLogger.LogFormat(LogType.Warning, context, format, args); }

        public static void LogError(object message) { defaultLogger.Log(LogType.Error, message); }

        public static void LogError(object message, Object context) { defaultLogger.Log(LogType.Error, message); }

        public static void LogErrorFormat(string format, params object[] args) { defaultLogger.LogFormat(LogType.Error, null, format, args); }

        public static void LogErrorFormat(Object context, string format, params object[] args) { defaultLogger.LogFormat(LogType.Error, context, format, args); }

        public static void LogException(Exception exception) { defaultLogger.LogException(exception, null); }

        public static void LogException(Exception exception, Object context) { defaultLogger.LogException(exception, context); }

        public static void LogAssertion(object message) { defaultLogger.Log(LogType.Assert, message); }

        public static void Assert(bool condition) { if (!condition) LogAssertion("Assertion failed"); }

        public static void Assert(bool condition, object message) { if (!condition) LogAssertion(message); }

        public static void Assert(bool condition, string message) { if (!condition) LogAssertion(message); }

        public static void AssertFormat(bool condition, string format, params object[] args) { if (!condition) LogAssertion(string.Format(format, args)); }

        /// <summary>
        /// Does nothing in this stub; Unity pauses play mode in the editor.
        /// </summary>
        public static void Break() { }

        /// <summary>
        /// Draws nothing in this stub, and neither do the other DrawLine and DrawRay overloads;
        /// Unity draws these lines in the editor's Scene view.
        /// </summary>
        public static void DrawLine(Vector3 start, Vector3 end) { }

        public static void DrawLine(Vector3 start, Vector3 end, Color color) { }

        public static void DrawLine(Vector3 start, Vector3 end, Color color, float duration) { }

        public static void DrawRay(Vector3 start, Vector3 dir) { }

        public static void DrawRay(Vector3 start, Vector3 dir, Color color) { }

        public static void DrawRay(Vector3 start, Vector3 dir, Color color, float duration) { }
    }
}
