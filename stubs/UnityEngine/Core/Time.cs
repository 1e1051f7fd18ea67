// Stand-in for the Unity engine (UnityEngine): Time, advanced by the frame driver (EngineHost.Frame).
// realtimeSinceStartup is the unscaled time of the frames run, so runs are repeatable.
namespace UnityEngine
{
    public static class Time
    {
        internal static float s_Time;
        internal static float s_FixedTime;
        internal static bool s_InFixedStep;
        private static float s_DeltaTime;
        private static float s_UnscaledDeltaTime;
        private static float s_UnscaledTime;
        private static float s_TimeScale = 1f;
        private static float s_LevelLoadTime;
        private static int s_FrameCount;

        internal static void BeginFrame(float unscaledDelta)
        {
            s_FrameCount++;
            s_UnscaledDeltaTime = unscaledDelta;
            s_UnscaledTime += unscaledDelta;
            float d = unscaledDelta;
            if (d > maximumDeltaTime) d = maximumDeltaTime;
            s_DeltaTime = d * s_TimeScale;
            s_Time += s_DeltaTime;
        }

        internal static void LevelLoaded() { s_LevelLoadTime = s_Time; }

        public static float time { get { return s_InFixedStep ? s_FixedTime : s_Time; } }
        public static float deltaTime { get { return s_InFixedStep ? fixedDeltaTime : s_DeltaTime; } }
        public static float unscaledTime { get { return s_UnscaledTime; } }
        public static float unscaledDeltaTime { get { return s_UnscaledDeltaTime; } }
        public static float realtimeSinceStartup { get { return s_UnscaledTime; } }
        public static float fixedTime { get { return s_FixedTime; } }
        public static float fixedDeltaTime { get; set; } = 0.02f;
        public static float fixedUnscaledDeltaTime { get { return fixedDeltaTime; } }
        public static float maximumDeltaTime { get; set; } = 0.3333333f;
        /// <summary>
        /// Returns the last frame's deltaTime without smoothing, unlike Unity, which smooths it
        /// over recent frames.
        /// </summary>
        public static float smoothDeltaTime { get { return s_DeltaTime; } }
        public static float timeSinceLevelLoad { get { return s_Time - s_LevelLoadTime; } }
        public static int frameCount { get { return s_FrameCount; } }
        public static int renderedFrameCount { get { return s_FrameCount; } }
        /// <summary>
        /// Only stored: BeginFrame ignores it, unlike Unity, where a value above zero makes time
        /// advance by a fixed 1/captureFramerate each frame.
        /// </summary>
        public static int captureFramerate { get; set; }

        public static float timeScale
        {
            get { return s_TimeScale; }
            set { s_TimeScale = value < 0f ? 0f : value; }
        }
    }
}
