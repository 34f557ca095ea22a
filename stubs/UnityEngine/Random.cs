// Stand-in for UnityEngine.Random (Unity 4 engine): a seedable random source.
namespace UnityEngine
{
    public static class Random
    {
        private static System.Random source = new System.Random();

        // Setting the seed restarts the sequence, so runs with one seed repeat.
        public static int seed
        {
            set { source = new System.Random(value); }
        }

        // 0 to 1, both inclusive.
        public static float value { get { return (float)(source.Next(0x1000001) / (double)0x1000000); } }

        // max is exclusive; max <= min gives min.
        public static int Range(int min, int max)
        {
            return max <= min ? min : min + source.Next(max - min);
        }

        // max is inclusive.
        public static float Range(float min, float max)
        {
            return min + (max - min) * value;
        }
    }
}
