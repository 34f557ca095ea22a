// Stand-in for UnityEngine.AnimationClip (Unity 4 legacy animation): curves on Transform properties ("localPosition.x", "localEulerAngles.y", "localScale.z", ...), as long as its last key.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public class AnimationClip : Object
    {
        private class Binding
        {
            public string property;
            public char axis;
            public AnimationCurve curve;
        }

        private readonly List<Binding> bindings = new List<Binding>();

        public float length
        {
            get
            {
                float last = 0f;
                foreach (Binding binding in bindings)
                {
                    last = Math.Max(last, binding.curve.EndTime);
                }
                return last;
            }
        }

        // The curves animate the Animation's own object (relativePath "").
        public void SetCurve(string relativePath, Type type, string propertyName, AnimationCurve curve)
        {
            // The type argument is ignored here; Unity uses it to choose which component the curve
            // drives.
            int dot = propertyName.LastIndexOf('.');
            bindings.Add(new Binding
            {
                property = propertyName.Substring(0, dot),
                axis = propertyName[dot + 1],
                curve = curve
            });
        }

        internal void Sample(Transform target, float time)
        {
            foreach (Binding binding in bindings)
            {
                float value = binding.curve.Evaluate(time);
                switch (binding.property)
                {
                    case "localPosition":
                        target.localPosition = With(target.localPosition, binding.axis, value);
                        break;
                    case "localEulerAngles":
                        target.localEulerAngles = With(target.localEulerAngles, binding.axis, value);
                        break;
                    case "localScale":
                        target.localScale = With(target.localScale, binding.axis, value);
                        break;
                }
            }
        }

        private static Vector3 With(Vector3 vector, char axis, float value)
        {
            if (axis == 'x')
            {
                vector.x = value;
            }
            else if (axis == 'y')
            {
                vector.y = value;
            }
            else
            {
                vector.z = value;
            }
            return vector;
        }
    }
}
