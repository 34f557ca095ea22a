// Stand-in for UnityEngine.Application (Unity 4 engine): scene loading by name through Engine, the data folder and quitting.
namespace UnityEngine
{
    public static class Application
    {
        public static string loadedLevelName { get { return Engine.levelName; } }

        public static string dataPath { get { return Engine.DataPath; } }

        public static void LoadLevel(string name)
        {
            Engine.LoadScene(name);
        }

        public static AsyncOperation LoadLevelAsync(string name)
        {
            return Engine.LoadAsync(name, false);
        }

        // Adds the scene to what is loaded; loadedLevelName stays.
        public static AsyncOperation LoadLevelAdditiveAsync(string name)
        {
            return Engine.LoadAsync(name, true);
        }

        public static void Quit()
        {
            Engine.QuitRequested = true;
        }
    }
}
