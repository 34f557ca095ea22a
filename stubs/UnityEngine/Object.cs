// Stand-in for UnityEngine.Object (Unity 4 engine): the base of engine objects; a destroyed object compares equal to null.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public class Object
    {
        private static int nextId;
        private readonly int id = ++nextId;
        private string objectName = string.Empty;
        internal bool dying;
        internal bool destroyed;

        public virtual string name
        {
            get { return objectName; }
            set { objectName = value; }
        }

        public int GetInstanceID()
        {
            return id;
        }

        public static bool operator ==(Object a, Object b)
        {
            bool aNull = ReferenceEquals(a, null) || a.destroyed;
            bool bNull = ReferenceEquals(b, null) || b.destroyed;
            return aNull || bNull ? aNull && bNull : ReferenceEquals(a, b);
        }

        public static bool operator !=(Object a, Object b)
        {
            return !(a == b);
        }

        // Takes effect at the end of the frame.
        public static void Destroy(Object obj)
        {
            Engine.QueueDestroy(obj);
        }

        public static void DontDestroyOnLoad(Object target)
        {
            // A target that is neither a GameObject nor a Component fails this cast; Unity accepts
            // any Object.
            GameObject go = target as GameObject ?? ((Component)target).gameObject;
            go.transform.Root.gameObject.dontDestroyOnLoad = true;
        }

        public static T Instantiate<T>(T original) where T : Object
        {
            return (T)Cloner.Clone(original);
        }

        public static Object FindObjectOfType(Type type)
        {
            Object[] found = FindObjectsOfType(type);
            return found.Length > 0 ? found[0] : null;
        }

        // Components of active objects in the loaded scenes, in an array of the asked type.
        public static Object[] FindObjectsOfType(Type type)
        {
            List<Component> found = new List<Component>();
            foreach (GameObject go in Engine.ActiveObjects())
            {
                // Only components are gathered, so asking for GameObject gives an empty array,
                // while Unity returns the active GameObjects.
                found.AddRange(go.components.FindAll(c => type.IsInstanceOfType(c)));
            }
            Object[] result = (Object[])Array.CreateInstance(type, found.Count);
            found.ToArray().CopyTo(result, 0);
            return result;
        }
    }
}
