// Stand-in for UnityEngine.Debug (Unity 4 engine): log lines go to Engine.Output.
namespace UnityEngine
{
    public static class Debug
    {
        public static void Log(object message)
        {
            Engine.Output("" + message);
        }

        public static void LogWarning(object message)
        {
            Engine.Output("Warning: " + message);
        }

        public static void LogError(object message)
        {
            Engine.Output("Error: " + message);
        }
    }
}
