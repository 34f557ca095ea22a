// Stand-in for UnityEngine.Quaternion (Unity 4 engine): a rotation kept as Euler angles in degrees (0 to 360).
namespace UnityEngine
{
    public struct Quaternion
    {
        private Vector3 euler;

        public static Quaternion identity { get { return new Quaternion(); } }

        public Vector3 eulerAngles
        {
            get { return euler; }
            // This only wraps each angle into 0..360; Unity reads Euler(180, 0, 0) back as (0,
            // 180, 180).
            set { euler = new Vector3(Wrap(value.x), Wrap(value.y), Wrap(value.z)); }
        }

        public static Quaternion Euler(float x, float y, float z)
        {
            Quaternion q = new Quaternion();
            q.eulerAngles = new Vector3(x, y, z);
            return q;
        }

        private static float Wrap(float angle)
        {
            angle %= 360f;
            return angle < 0 ? angle + 360f : angle;
        }
    }
}
