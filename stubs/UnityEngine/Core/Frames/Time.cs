// Stand-in for UnityEngine.Time: the host-stepped clock.
namespace UnityEngine
{
    public static class Time
    {
        static float delta, unscaledDelta, scale = 1f;
        internal static bool inFixed;

        public static float deltaTime => inFixed ? fixedDeltaTime : delta;
        public static float unscaledDeltaTime => unscaledDelta;
        public static float time { get; private set; }
        public static float unscaledTime { get; private set; }
        /// <summary>
        /// Moves only by the steps given to Advance, unlike Unity, where it follows wall-clock
        /// time.
        /// </summary>
        public static float realtimeSinceStartup { get; private set; }
        public static int frameCount { get; private set; }
        public static float fixedDeltaTime { get; set; } = 0.02f;
        public static float timeScale { get => scale; set => scale = value < 0f ? 0f : value; }

        internal static void Advance(float dt)
        {
            frameCount++;
            unscaledDelta = dt;
            delta = dt * scale;
            time += delta;
            unscaledTime += dt;
            realtimeSinceStartup += dt;
        }

        internal static void Reset()
        {
            delta = unscaledDelta = 0f;
            scale = 1f;
            time = unscaledTime = realtimeSinceStartup = 0f;
            frameCount = 0;
            fixedDeltaTime = 0.02f;
            inFixed = false;
        }
    }
}
