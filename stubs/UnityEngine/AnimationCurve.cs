// Stand-in for UnityEngine.AnimationCurve and Keyframe (Unity 4 engine): keys evaluated linearly between neighbours, held flat beyond the ends.
namespace UnityEngine
{
    public struct Keyframe
    {
        public float time;
        public float value;

        public Keyframe(float time, float value)
        {
            this.time = time;
            this.value = value;
        }
    }

    public class AnimationCurve
    {
        private readonly Keyframe[] keyframes;

        // The keys come in time order.
        public AnimationCurve(params Keyframe[] keys)
        {
            keyframes = keys;
        }

        // The last key's time.
        internal float EndTime
        {
            get { return keyframes[keyframes.Length - 1].time; }
        }

        public float Evaluate(float time)
        {
            if (time <= keyframes[0].time)
            {
                return keyframes[0].value;
            }
            for (int i = 1; i < keyframes.Length; i++)
            {
                if (time <= keyframes[i].time)
                {
                    Keyframe from = keyframes[i - 1];
                    Keyframe to = keyframes[i];
                    return from.value + (to.value - from.value) * (time - from.time) / (to.time - from.time);
                }
            }
            return keyframes[keyframes.Length - 1].value;
        }
    }
}
