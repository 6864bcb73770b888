// Part of a stand-in for the Unity engine, not the engine: time, advanced by Engine.Step.
namespace UnityEngine
{
    /// <summary>Frame time. Engine.Step(dt) sets unscaledDeltaTime = dt, deltaTime = dt * timeScale and adds deltaTime to time.</summary>
    public static class Time
    {
        public static float time { get; internal set; }
        public static float deltaTime { get; internal set; }
        public static float unscaledTime { get; internal set; }
        public static float unscaledDeltaTime { get; internal set; }
        public static float fixedDeltaTime { get; set; } = 0.02f;
        public static float timeScale { get; set; } = 1f;
        public static int frameCount { get; internal set; }

        /// <summary>Unscaled time since the start (frame time of the stand-in, not the wall clock).</summary>
        public static float realtimeSinceStartup => unscaledTime;

        internal static void Reset()
        {
            time = 0f;
            deltaTime = 0f;
            unscaledTime = 0f;
            unscaledDeltaTime = 0f;
            fixedDeltaTime = 0.02f;
            timeScale = 1f;
            frameCount = 0;
        }
    }
}
