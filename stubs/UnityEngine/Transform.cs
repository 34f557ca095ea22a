// Stand-in for UnityEngine.Transform (Unity 4 engine): position, rotation (Euler angles, applied z, x, then y) and scale, local to the parent; world values follow the parent chain.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public class Transform : Component
    {
        internal readonly List<Transform> children = new List<Transform>();
        private Transform parentTransform;
        private Vector3 euler;

        public Vector3 localPosition { get; set; }

        public Vector3 localScale { get; set; } = Vector3.one;

        public Quaternion localRotation
        {
            get { return Quaternion.Euler(euler.x, euler.y, euler.z); }
            set { euler = value.eulerAngles; }
        }

        public Vector3 localEulerAngles
        {
            get { return euler; }
            set { euler = Quaternion.Euler(value.x, value.y, value.z).eulerAngles; }
        }

        internal Transform Root { get { return parentTransform == null ? this : parentTransform.Root; } }

        public int childCount { get { return children.Count; } }

        public Transform GetChild(int index)
        {
            // An index out of range throws the list's ArgumentOutOfRangeException; Unity throws a
            // UnityException instead.
            return children[index];
        }

        // Setting it keeps the world position, rotation and scale, as the engine does.
        public Transform parent
        {
            get { return parentTransform; }
            set
            {
                Vector3 worldPosition = position;
                double[] worldRotation = WorldMatrix;
                Vector3 worldScale = LossyScale;
                Attach(value);
                Vector3 parentScale = value == null ? Vector3.one : value.LossyScale;
                localScale = new Vector3(Divide(worldScale.x, parentScale.x), Divide(worldScale.y, parentScale.y), Divide(worldScale.z, parentScale.z));
                euler = ToEuler(value == null ? worldRotation : Multiply(Transpose(value.WorldMatrix), worldRotation));
                position = worldPosition;
                MonoBehaviour.RefreshHierarchy(gameObject, true);
            }
        }

        // Moves this transform under newParent with its local values unchanged.
        internal void Attach(Transform newParent)
        {
            if (parentTransform != null)
            {
                parentTransform.children.Remove(this);
            }
            parentTransform = newParent;
            if (newParent != null)
            {
                newParent.children.Add(this);
                if (newParent.Root.gameObject.isPrefab)
                {
                    Engine.MoveToPrefabs(gameObject);
                }
            }
        }

        public Vector3 position
        {
            // Each parent's scale is taken from the whole chain and applied before its world
            // rotation, so an ancestor with non-uniform scale above a rotated parent gives
            // positions unlike Unity's.
            get { return parentTransform == null ? localPosition : parentTransform.position + Apply(parentTransform.WorldMatrix, Scale(parentTransform.LossyScale, localPosition)); }
            set
            {
                if (parentTransform == null)
                {
                    localPosition = value;
                    return;
                }
                Vector3 local = Apply(Transpose(parentTransform.WorldMatrix), value - parentTransform.position);
                Vector3 scale = parentTransform.LossyScale;
                localPosition = new Vector3(Divide(local.x, scale.x), Divide(local.y, scale.y), Divide(local.z, scale.z));
            }
        }

        public Quaternion rotation
        {
            get
            {
                Vector3 e = ToEuler(WorldMatrix);
                return Quaternion.Euler(e.x, e.y, e.z);
            }
            set
            {
                double[] world = Matrix(value.eulerAngles);
                euler = ToEuler(parentTransform == null ? world : Multiply(Transpose(parentTransform.WorldMatrix), world));
            }
        }

        private Vector3 LossyScale
        {
            // This multiplies local scales up the chain and ignores rotation; Unity's lossyScale
            // comes from the world matrix, so under rotated, non-uniformly scaled parents the two
            // differ.
            get { return parentTransform == null ? localScale : Scale(parentTransform.LossyScale, localScale); }
        }

        private double[] WorldMatrix
        {
            get { return parentTransform == null ? Matrix(euler) : Multiply(parentTransform.WorldMatrix, Matrix(euler)); }
        }

        private static float Divide(float a, float b)
        {
            return b == 0 ? a : a / b;
        }

        private static Vector3 Scale(Vector3 a, Vector3 b)
        {
            return new Vector3(a.x * b.x, a.y * b.y, a.z * b.z);
        }

        // Row-major 3x3 rotation Ry * Rx * Rz of Euler angles in degrees.
        private static double[] Matrix(Vector3 e)
        {
            double x = e.x * Math.PI / 180, y = e.y * Math.PI / 180, z = e.z * Math.PI / 180;
            double cx = Math.Cos(x), sx = Math.Sin(x), cy = Math.Cos(y), sy = Math.Sin(y), cz = Math.Cos(z), sz = Math.Sin(z);
            return new double[]
            {
                cy * cz + sy * sx * sz, -cy * sz + sy * sx * cz, sy * cx,
                cx * sz, cx * cz, -sx,
                -sy * cz + cy * sx * sz, sy * sz + cy * sx * cz, cy * cx,
            };
        }

        private static Vector3 ToEuler(double[] m)
        {
            double x = Math.Asin(Math.Max(-1, Math.Min(1, -m[5])));
            double y, z;
            if (Math.Abs(m[5]) < 0.99999)
            {
                y = Math.Atan2(m[2], m[8]);
                z = Math.Atan2(m[3], m[4]);
            }
            else
            {
                y = Math.Atan2(-m[6], m[0]);
                z = 0;
            }
            return new Vector3(Degrees(x), Degrees(y), Degrees(z));
        }

        // In 0..360, with rounding noise of the matrix products snapped away.
        private static float Degrees(double radians)
        {
            double d = radians * 180 / Math.PI;
            // Values within 1e-4 of a whole degree are snapped, which Unity does not do; for
            // example, 89.99997 reads as 90 here.
            if (Math.Abs(d - Math.Round(d)) < 1e-4)
            {
                d = Math.Round(d);
            }
            d %= 360;
            return (float)(d < 0 ? d + 360 : d);
        }

        private static double[] Multiply(double[] a, double[] b)
        {
            double[] m = new double[9];
            for (int r = 0; r < 3; r++)
            {
                for (int c = 0; c < 3; c++)
                {
                    m[r * 3 + c] = a[r * 3] * b[c] + a[r * 3 + 1] * b[3 + c] + a[r * 3 + 2] * b[6 + c];
                }
            }
            return m;
        }

        private static double[] Transpose(double[] m)
        {
            return new double[] { m[0], m[3], m[6], m[1], m[4], m[7], m[2], m[5], m[8] };
        }

        private static Vector3 Apply(double[] m, Vector3 v)
        {
            return new Vector3((float)(m[0] * v.x + m[1] * v.y + m[2] * v.z),
                               (float)(m[3] * v.x + m[4] * v.y + m[5] * v.z),
                               (float)(m[6] * v.x + m[7] * v.y + m[8] * v.z));
        }
    }
}
