// Stand-in for UnityEngine.Screen and Resolution (Unity 4 engine): a 1920x1080 desktop with common modes; SetResolution prints the new mode.
namespace UnityEngine
{
    public struct Resolution
    {
        public int width;
        public int height;
    }

    public static class Screen
    {
        private static readonly int[] modes = { 800, 600, 1024, 768, 1280, 720, 1280, 960, 1280, 1024, 1366, 768, 1600, 900, 1600, 1200, 1920, 1080 };

        public static int width { get; private set; } = 1920;
        public static int height { get; private set; } = 1080;
        public static bool fullScreen { get; private set; } = true;

        public static Resolution currentResolution
        {
            // Fixed at 1920x1080; in full screen, Unity reports the mode that was set.
            get { return new Resolution { width = 1920, height = 1080 }; }
        }

        public static Resolution[] resolutions
        {
            get
            {
                Resolution[] result = new Resolution[modes.Length / 2];
                for (int i = 0; i < result.Length; i++)
                {
                    result[i] = new Resolution { width = modes[2 * i], height = modes[2 * i + 1] };
                }
                return result;
            }
        }

        public static void SetResolution(int width, int height, bool fullscreen)
        {
            // Takes effect at once; Unity switches at the end of the frame.
            Screen.width = width;
            Screen.height = height;
            fullScreen = fullscreen;
            Engine.Output("screen: " + width + "x" + height + (fullscreen ? " fullscreen" : " windowed"));
        }
    }
}
