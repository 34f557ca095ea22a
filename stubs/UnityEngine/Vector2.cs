// Stand-in for UnityEngine.Vector2 (Unity 4 engine): a 2D vector.
using System;

namespace UnityEngine
{
    public struct Vector2
    {
        public float x;
        public float y;

        public Vector2(float x, float y)
        {
            this.x = x;
            this.y = y;
        }

        // Unsigned angle in degrees, 0 to 180.
        public static float Angle(Vector2 from, Vector2 to)
        {
            double lengths = Math.Sqrt((from.x * from.x + from.y * from.y) * (double)(to.x * to.x + to.y * to.y));
            // A zero vector gives 0 here; Unity 4 gives 90 for it.
            if (lengths < 1e-15)
            {
                return 0f;
            }
            double cos = Math.Max(-1.0, Math.Min(1.0, (from.x * to.x + from.y * to.y) / lengths));
            return (float)(Math.Acos(cos) * 180.0 / Math.PI);
        }
    }
}
