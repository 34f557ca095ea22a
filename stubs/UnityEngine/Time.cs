// Stand-in for UnityEngine.Time (Unity 4 engine): simulated time, a fixed 1/30 s per frame; nothing waits on the clock.
namespace UnityEngine
{
    public static class Time
    {
        public static float deltaTime { get { return Engine.FrameTime; } }

        public static float time { get { return (float)Engine.Now; } }

        public static float realtimeSinceStartup { get { return (float)Engine.Now; } }
    }
}
