// Stand-in for the Unity engine's Application: folders the host sets, the platform the build targets
// (Android), the log callback, and Quit, which ends the host's frame loop.
using System;
using System.IO;

namespace UnityEngine
{
    public enum RuntimePlatform
    {
        OSXEditor = 0, OSXPlayer = 1, WindowsPlayer = 2, OSXWebPlayer = 3, OSXDashboardPlayer = 4, WindowsWebPlayer = 5,
        WindowsEditor = 7, IPhonePlayer = 8, XBOX360 = 10, PS3 = 9, Android = 11, NaCl = 12, LinuxPlayer = 13,
        FlashPlayer = 15, LinuxEditor = 16, WebGLPlayer = 17, MetroPlayerX86 = 18, WSAPlayerX86 = 18, MetroPlayerX64 = 19,
        WSAPlayerX64 = 19, MetroPlayerARM = 20, WSAPlayerARM = 20, WP8Player = 21, BlackBerryPlayer = 22, TizenPlayer = 23,
        PSP2 = 24, PS4 = 25, PSM = 26, XboxOne = 27, SamsungTVPlayer = 28, WiiU = 30, tvOS = 31, Switch = 32
    }

    public enum SystemLanguage
    {
        Afrikaans, Arabic, Basque, Belarusian, Bulgarian, Catalan, Chinese, Czech, Danish, Dutch, English, Estonian, Faroese,
        Finnish, French, German, Greek, Hebrew, Hugarian, Icelandic, Indonesian, Italian, Japanese, Korean, Latvian, Lithuanian,
        Norwegian, Polish, Portuguese, Romanian, Russian, SerboCroatian, Slovak, Slovenian, Spanish, Swedish, Thai, Turkish,
        Ukrainian, Vietnamese, ChineseSimplified, ChineseTraditional, Unknown, Hungarian = 18
    }

    public enum NetworkReachability { NotReachable = 0, ReachableViaCarrierDataNetwork = 1, ReachableViaLocalAreaNetwork = 2 }

    public static class Application
    {
        internal static string dataPathValue = Directory.GetCurrentDirectory();
        internal static string persistentDataPathValue;
        internal static string temporaryCachePathValue;

        public delegate void LogCallback(string condition, string stackTrace, LogType type);

        public delegate void LowMemoryCallback();

        public static event LogCallback logMessageReceived;

        public static event LogCallback logMessageReceivedThreaded;

        public static event LowMemoryCallback lowMemory;

        public static event Action quitting;

        internal static void RaiseLog(string condition, string stackTrace, LogType type)
        {
            logMessageReceivedThreaded?.Invoke(condition, stackTrace, type);
            logMessageReceived?.Invoke(condition, stackTrace, type);
        }

        public static string dataPath { get { return dataPathValue; } }

        public static string streamingAssetsPath { get { return Path.Combine(dataPathValue, "StreamingAssets"); } }

        public static string persistentDataPath { get { return Folder(ref persistentDataPathValue, "persistent"); } }

        public static string temporaryCachePath { get { return Folder(ref temporaryCachePathValue, "cache"); } }

        private static string Folder(ref string value, string kind)
        {
            if (value == null) value = Path.Combine(Path.GetTempPath(), "BravoNor", kind);
            Directory.CreateDirectory(value);
            return value;
        }

        /// <summary>
        /// Always Android, whatever the host runs on; Unity reports the real player.
        /// </summary>
        public static RuntimePlatform platform { get { return RuntimePlatform.Android; } }

        public static bool isEditor { get { return false; } }

        public static bool isPlaying { get { return true; } }

        public static bool isMobilePlatform { get { return true; } }

        public static bool isFocused { get { return true; } }

        public static bool runInBackground { get; set; }

        public static int targetFrameRate { get; set; } = -1;

        /// <summary>
        /// Always English, unlike Unity, which reads the device's language.
        /// </summary>
        public static SystemLanguage systemLanguage { get { return SystemLanguage.English; } }

        /// <summary>
        /// Always reports a local network, whatever the host's connection.
        /// </summary>
        public static NetworkReachability internetReachability { get { return NetworkReachability.ReachableViaLocalAreaNetwork; } }

        public static string version { get; set; } = "1.0";

        public static string unityVersion { get { return "5.6.0f3"; } }

        public static string productName { get; set; } = "BravoNor";

        public static string companyName { get; set; } = string.Empty;

        public static string identifier { get; set; } = "com.bravonor";

        [Obsolete] public static string bundleIdentifier { get { return identifier; } }

        public static void Quit()
        {
            if (EngineLoop.QuitRequested) return;
            EngineLoop.QuitRequested = true;
            quitting?.Invoke();
        }

        /// <summary>
        /// The exit code is ignored.
        /// </summary>
        public static void Quit(int exitCode) { Quit(); }

        /// <summary>
        /// Only logs the address instead of opening it as Unity does.
        /// </summary>
        public static void OpenURL(string url) { Debug.Log("OpenURL " + url); }
    }
}
