// Stand-in for UnityEngine.Mathf (Unity 4 engine): float maths helpers.
using System;

namespace UnityEngine
{
    public static class Mathf
    {
        public static int Abs(int value) { return Math.Abs(value); }
        public static float Abs(float value) { return Math.Abs(value); }
        public static int Min(int a, int b) { return a < b ? a : b; }
        public static float Min(float a, float b) { return a < b ? a : b; }
        public static int Max(int a, int b) { return a > b ? a : b; }
        public static float Max(float a, float b) { return a > b ? a : b; }

        public static int Clamp(int value, int min, int max)
        {
            return value < min ? min : value > max ? max : value;
        }

        public static float Clamp(float value, float min, float max)
        {
            return value < min ? min : value > max ? max : value;
        }

        // t is clamped to 0..1.
        public static float Lerp(float from, float to, float t)
        {
            return from + (to - from) * Clamp(t, 0f, 1f);
        }

        public static int FloorToInt(float f) { return (int)Math.Floor(f); }

        // Halves round to the even number, as the engine does.
        public static int RoundToInt(float f) { return (int)Math.Round(f); }
    }
}
