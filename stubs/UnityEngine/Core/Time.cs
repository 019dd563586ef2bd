// Stand-in for UnityEngine's Time (Unity can't be had here): game time that advances by Host.Step scaled by timeScale each frame.
namespace UnityEngine
{
    /// <summary>
    /// Frame time: each frame lasts <see cref="Host.Step"/> unscaled seconds, and Host.Step * timeScale of game time.
    /// </summary>
    public static class Time
    {
        internal static double timeValue;
        internal static double unscaledTimeValue;

        // how much earlier than asked a wait may end (steps and delays are floats)
        internal const double tolerance = 1e-5;

        /// <summary>
        /// Game time at the start of this frame.
        /// </summary>
        public static float time => (float)timeValue;

        public static float deltaTime => Host.Step * timeScale;

        public static float unscaledDeltaTime => Host.Step;

        public static float timeScale { get; set; } = 1f;

        public static int frameCount { get; private set; }

        // the end of a frame
        internal static void Advance()
        {
            timeValue += deltaTime;
            unscaledTimeValue += Host.Step;
            frameCount++;
        }

        internal static void Reset()
        {
            timeValue = 0;
            unscaledTimeValue = 0;
            timeScale = 1f;
            frameCount = 0;
        }
    }
}
