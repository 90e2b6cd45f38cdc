// Stand-in for the Unity engine's input and device types (Input, Touch, Screen, SystemInfo, Cursor,
// QualitySettings …). No device is attached: no touches, no keys, a fixed landscape screen.
using System;

namespace UnityEngine
{
    public enum TouchPhase { Began = 0, Moved = 1, Stationary = 2, Ended = 3, Canceled = 4 }

    public enum TouchType { Direct, Indirect, Stylus }

    public struct Touch
    {
        public int fingerId { get; set; }
        public Vector2 position { get; set; }
        public Vector2 rawPosition { get; set; }
        public Vector2 deltaPosition { get; set; }
        public float deltaTime { get; set; }
        public int tapCount { get; set; }
        public TouchPhase phase { get; set; }
        public TouchType type { get; set; }
    }

    public enum KeyCode
    {
        None = 0, Backspace = 8, Tab = 9, Clear = 12, Return = 13, Pause = 19, Escape = 27, Space = 32,
        Alpha0 = 48, Alpha1 = 49, Alpha2 = 50, Alpha3 = 51, Alpha4 = 52, Alpha5 = 53, Alpha6 = 54, Alpha7 = 55, Alpha8 = 56, Alpha9 = 57,
        A = 97, B = 98, C = 99, D = 100, E = 101, F = 102, G = 103, H = 104, I = 105, J = 106, K = 107, L = 108, M = 109,
        N = 110, O = 111, P = 112, Q = 113, R = 114, S = 115, T = 116, U = 117, V = 118, W = 119, X = 120, Y = 121, Z = 122,
        Delete = 127, UpArrow = 273, DownArrow = 274, RightArrow = 275, LeftArrow = 276, Insert = 277, Home = 278, End = 279,
        PageUp = 280, PageDown = 281, F1 = 282, F2 = 283, F3 = 284, F4 = 285, F5 = 286, F6 = 287, F7 = 288, F8 = 289, F9 = 290,
        F10 = 291, F11 = 292, F12 = 293, RightShift = 303, LeftShift = 304, RightControl = 305, LeftControl = 306, RightAlt = 307,
        LeftAlt = 308, RightCommand = 309, LeftCommand = 310, Mouse0 = 323, Mouse1 = 324, Mouse2 = 325, Menu = 319
    }

    public static class Input
    {
        public static int touchCount { get { return 0; } }
        public static Touch[] touches { get { return new Touch[0]; } }
        public static bool touchSupported { get { return true; } }
        public static bool multiTouchEnabled { get; set; } = true;
        public static bool mousePresent { get { return false; } }
        public static Vector3 mousePosition { get { return Vector3.zero; } }
        public static Vector2 mouseScrollDelta { get { return Vector2.zero; } }
        public static bool anyKey { get { return false; } }
        public static bool anyKeyDown { get { return false; } }
        public static string inputString { get { return string.Empty; } }
        public static Vector3 acceleration { get { return Vector3.zero; } }
        public static DeviceOrientation deviceOrientation { get { return DeviceOrientation.LandscapeLeft; } }

        public static Touch GetTouch(int index) { throw new ArgumentException("Index out of bounds."); }
        public static bool GetKey(KeyCode key) { return false; }
        /// <summary>
        /// Any key name gives false here; Unity throws an ArgumentException for a key name it does
        /// not know.
        /// </summary>
        public static bool GetKey(string name) { return false; }
        public static bool GetKeyDown(KeyCode key) { return false; }
        public static bool GetKeyDown(string name) { return false; }
        public static bool GetKeyUp(KeyCode key) { return false; }
        public static bool GetKeyUp(string name) { return false; }
        public static bool GetMouseButton(int button) { return false; }
        public static bool GetMouseButtonDown(int button) { return false; }
        public static bool GetMouseButtonUp(int button) { return false; }
        /// <summary>
        /// Any button or axis name gives false or 0 in this stub, where Unity throws an
        /// ArgumentException for a name not set up in its input manager.
        /// </summary>
        public static bool GetButton(string buttonName) { return false; }
        public static bool GetButtonDown(string buttonName) { return false; }
        public static bool GetButtonUp(string buttonName) { return false; }
        public static float GetAxis(string axisName) { return 0f; }
        public static float GetAxisRaw(string axisName) { return 0f; }
    }

    public enum DeviceOrientation { Unknown, Portrait, PortraitUpsideDown, LandscapeLeft, LandscapeRight, FaceUp, FaceDown }

    public enum ScreenOrientation { Unknown = 0, Portrait = 1, PortraitUpsideDown = 2, LandscapeLeft = 3, Landscape = 3, LandscapeRight = 4, AutoRotation = 5 }

    public struct Resolution
    {
        public int width { get; set; }
        public int height { get; set; }
        public int refreshRate { get; set; }
        public override string ToString() { return width + " x " + height + " @ " + refreshRate + "Hz"; }
    }

    public static class Screen
    {
        public static int width { get; private set; } = 1920;
        public static int height { get; private set; } = 1080;
        public static float dpi { get { return 320f; } }
        public static bool fullScreen { get; set; } = true;
        public static ScreenOrientation orientation { get; set; } = ScreenOrientation.LandscapeLeft;
        public static bool autorotateToPortrait { get; set; }
        public static bool autorotateToPortraitUpsideDown { get; set; }
        public static bool autorotateToLandscapeLeft { get; set; } = true;
        public static bool autorotateToLandscapeRight { get; set; } = true;
        public static int sleepTimeout { get; set; } = SleepTimeout.SystemSetting;
        public static Resolution currentResolution { get { return new Resolution { width = width, height = height, refreshRate = 60 }; } }
        public static Resolution[] resolutions { get { return new[] { currentResolution }; } }
        public static Rect safeArea { get { return new Rect(0f, 0f, width, height); } }

        /// <summary>
        /// The new size takes effect at once, so width and height change on the spot; Unity applies
        /// a new resolution only once the current frame ends.
        /// </summary>
        public static void SetResolution(int w, int h, bool fullscreen)
        {
            width = w;
            height = h;
            fullScreen = fullscreen;
        }

        /// <summary>
        /// The preferred refresh rate is ignored, and currentResolution keeps reporting 60.
        /// </summary>
        public static void SetResolution(int w, int h, bool fullscreen, int preferredRefreshRate) { SetResolution(w, h, fullscreen); }
    }

    public static class SleepTimeout
    {
        public const int NeverSleep = -1;
        public const int SystemSetting = -2;
    }

    public enum CursorMode { Auto, ForceSoftware }

    public enum CursorLockMode { None, Locked, Confined }

    public static class Cursor
    {
        public static bool visible { get; set; } = true;
        public static CursorLockMode lockState { get; set; }
        /// <summary>
        /// Does nothing here; Unity changes the cursor image.
        /// </summary>
        public static void SetCursor(Texture2D texture, Vector2 hotspot, CursorMode cursorMode) { }
    }

    public enum DeviceType { Unknown, Handheld, Console, Desktop }

    public enum OperatingSystemFamily { Other, MacOSX, Windows, Linux }

    public static class SystemInfo
    {
        public const string unsupportedIdentifier = "n/a";
        private static string deviceId;

        public static string deviceUniqueIdentifier
        {
            get
            {
                if (deviceId == null)
                {
                    // The id is a random GUID kept in a file under persistentDataPath, so it
                    // changes if that file is removed; Unity derives it from the device itself.
                    string file = System.IO.Path.Combine(Application.persistentDataPath, "device-id");
                    if (System.IO.File.Exists(file)) deviceId = System.IO.File.ReadAllText(file).Trim();
                    else
                    {
                        deviceId = Guid.NewGuid().ToString("N");
                        System.IO.File.WriteAllText(file, deviceId);
                    }
                }
                return deviceId;
            }
        }

        public static string deviceModel { get { return "Generic Android Device"; } }
        public static string deviceName { get { return Environment.MachineName; } }
        public static DeviceType deviceType { get { return DeviceType.Handheld; } }
        public static string operatingSystem { get { return "Android OS 7.0 / API-24"; } }
        public static OperatingSystemFamily operatingSystemFamily { get { return OperatingSystemFamily.Other; } }
        public static int systemMemorySize { get { return 4096; } }
        public static int graphicsMemorySize { get { return 1024; } }
        public static string graphicsDeviceName { get { return "None"; } }
        public static string graphicsDeviceVendor { get { return "None"; } }
        public static string graphicsDeviceVersion { get { return "None"; } }
        public static int graphicsShaderLevel { get { return 30; } }
        public static string processorType { get { return "ARM64"; } }
        public static int processorCount { get { return Environment.ProcessorCount; } }
        public static int processorFrequency { get { return 2000; } }
        public static int maxTextureSize { get { return 4096; } }
        public static bool supportsGyroscope { get { return false; } }
        public static bool supportsVibration { get { return false; } }
        public static bool SupportsTextureFormat(TextureFormat format) { return true; }
    }

    public static class QualitySettings
    {
        public static int vSyncCount { get; set; }
        public static int antiAliasing { get; set; }
        public static int masterTextureLimit { get; set; }
        public static string[] names { get { return new[] { "Low", "Medium", "High" }; } }
        private static int level = 2;
        public static int GetQualityLevel() { return level; }
        public static void SetQualityLevel(int index) { level = index; }
        public static void SetQualityLevel(int index, bool applyExpensiveChanges) { level = index; }
    }

    public static class Handheld
    {
        /// <summary>
        /// Does nothing here; Unity vibrates the device where it can.
        /// </summary>
        public static void Vibrate() { }
    }
}
