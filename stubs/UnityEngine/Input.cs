// Stand-in for UnityEngine.Input (Unity 4 engine): what the host fed through Engine holds for one frame; the mouse is never moved from (0, 0).
using System.Collections.Generic;

namespace UnityEngine
{
    public static class Input
    {
        internal static readonly HashSet<string> pendingKeys = new HashSet<string>();
        internal static readonly HashSet<int> pendingMouseUps = new HashSet<int>();
        internal static string pendingChars = string.Empty;
        private static readonly HashSet<string> keys = new HashSet<string>();
        private static readonly HashSet<int> mouseUps = new HashSet<int>();

        public static Vector3 mousePosition { get; }

        public static string inputString { get; private set; } = string.Empty;

        /// <summary>
        /// Only keys fed through PressKey count here; Unity's anyKeyDown also turns true on a mouse
        /// button press.
        /// </summary>
        public static bool anyKeyDown { get { return keys.Count > 0; } }

        public static bool GetKeyDown(string name)
        {
            return keys.Contains(name);
        }

        public static bool GetMouseButtonUp(int button)
        {
            return mouseUps.Contains(button);
        }

        internal static void BeginFrame()
        {
            keys.UnionWith(pendingKeys);
            mouseUps.UnionWith(pendingMouseUps);
            inputString = pendingChars;
            pendingKeys.Clear();
            pendingMouseUps.Clear();
            pendingChars = string.Empty;
        }

        internal static void EndFrame()
        {
            keys.Clear();
            mouseUps.Clear();
            inputString = string.Empty;
        }
    }
}
