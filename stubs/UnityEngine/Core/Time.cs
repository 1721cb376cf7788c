// Stands in for UnityEngine.Time: driven by the frame loop, a fixed 1/60 s a frame, scaled by timeScale.
namespace UnityEngine
{
    public static class Time
    {
        public const float FrameSeconds = 1f / 60f;
        // Frames of 1/60 s summed in floats fall just short of whole seconds; waits allow this much.
        internal const float Slack = 1e-4f;
        static float scale = 1f;

        public static float time { get; private set; }
        public static float deltaTime => inFixedTimeStep ? fixedDeltaTime : FrameSeconds * scale;
        public static float unscaledTime { get; private set; }
        public static float unscaledDeltaTime => FrameSeconds;
        public static float realtimeSinceStartup => unscaledTime;
        public static float timeSinceLevelLoad => time;
        public static float fixedDeltaTime { get; set; } = 0.02f;
        public static float fixedTime => time;
        public static int frameCount { get; private set; }
        internal static bool inFixedTimeStep;

        public static float timeScale
        {
            get => scale;
            set => scale = value < 0f ? 0f : value;
        }

        internal static void Advance()
        {
            frameCount++;
            unscaledTime += FrameSeconds;
            time += FrameSeconds * scale;
        }

        internal static void ResetClock()
        {
            time = unscaledTime = 0f;
            frameCount = 0;
            scale = 1f;
        }
    }
}
