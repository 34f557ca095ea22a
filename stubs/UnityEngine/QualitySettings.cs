// Stand-in for UnityEngine.QualitySettings (Unity 4 engine): the six standard quality levels, starting at the highest.
namespace UnityEngine
{
    public static class QualitySettings
    {
        private static readonly string[] names = { "Fastest", "Fast", "Simple", "Good", "Beautiful", "Fantastic" };
        private static int level = names.Length - 1;

        public static void DecreaseLevel(bool applyExpensiveChanges)
        {
            if (level > 0)
            {
                level--;
                Engine.Output("quality: " + names[level]);
            }
        }
    }
}
