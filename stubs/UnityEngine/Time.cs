// Stand-in for the Unity engine's Time: a frame clock advanced by EngineLoop, a fixed step per frame.
namespace UnityEngine
{
    public static class Time
    {
        private static float timeValue, unscaledTimeValue, deltaValue, unscaledDeltaValue, levelLoadTime;

        internal static bool inFrame;

        public static float time { get { return timeValue; } }

        public static float deltaTime { get { return deltaValue; } }

        public static float unscaledTime { get { return unscaledTimeValue; } }

        public static float unscaledDeltaTime { get { return unscaledDeltaValue; } }

        public static float smoothDeltaTime { get { return deltaValue; } }

        public static float fixedTime { get { return timeValue; } }

        public static float fixedDeltaTime { get; set; } = 0.02f;

        public static float fixedUnscaledTime { get { return unscaledTimeValue; } }

        public static float maximumDeltaTime { get; set; } = 0.3333333f;

        public static float timeScale { get; set; } = 1f;

        public static int frameCount { get; private set; }

        public static float realtimeSinceStartup { get { return (float)EngineLoop.clock.Elapsed.TotalSeconds; } }

        public static float timeSinceLevelLoad { get { return timeValue - levelLoadTime; } }

        public static int captureFramerate { get; set; }

        /// <summary>
        /// The step is EngineLoop.FrameTime with no maximumDeltaTime clamp, captureFramerate is
        /// ignored, and fixedTime and smoothDeltaTime just echo time and deltaTime, unlike Unity.
        /// </summary>
        internal static void BeginFrame()
        {
            frameCount++;
            inFrame = true;
            unscaledDeltaValue = frameCount == 1 ? 0f : EngineLoop.FrameTime;
            deltaValue = unscaledDeltaValue * timeScale;
            unscaledTimeValue += unscaledDeltaValue;
            timeValue += deltaValue;
        }

        internal static void EndFrame() { inFrame = false; }

        internal static void LevelLoaded() { levelLoadTime = timeValue; }

        internal static void ResetClock()
        {
            timeValue = unscaledTimeValue = deltaValue = unscaledDeltaValue = levelLoadTime = 0f;
            frameCount = 0;
            timeScale = 1f;
            inFrame = false;
        }
    }
}
