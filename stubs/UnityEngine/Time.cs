// Stand-in for the Unity engine: Time. A frame is a fixed 1/30 s (scaled by timeScale), so runs repeat.
namespace UnityEngine
{
    public static class Time
    {
        public static float deltaTime { get { return EngineLoop.FrameTime * EngineLoop.s_timeScale; } }
        public static float fixedDeltaTime { get { return EngineLoop.FrameTime; } }
        public static float time { get { return EngineLoop.s_time; } }
        public static float fixedTime { get { return EngineLoop.s_time; } }
        public static float realtimeSinceStartup { get { return EngineLoop.s_realtime; } }
        public static int frameCount { get { return EngineLoop.s_frameCount; } }

        public static float timeScale
        {
            get { return EngineLoop.s_timeScale; }
            set { EngineLoop.s_timeScale = value < 0f ? 0f : value; }
        }
    }
}
