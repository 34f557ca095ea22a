// Stand-in for the Unity 4 engine's Object.Instantiate copying: a hierarchy is rebuilt with fresh components, then their serialized fields are copied.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
    internal static class Cloner
    {
        // The clone is a new root; references into the copied hierarchy are pointed at the copies, others kept.
        internal static Object Clone(Object original)
        {
            GameObject source = original as GameObject ?? ((Component)original).gameObject;
            Dictionary<Object, Object> map = new Dictionary<Object, Object>();
            Engine.deferDepth++;
            GameObject clone;
            try
            {
                clone = Copy(source, null, map);
                clone.name = source.name + "(Clone)";
                clone.transform.localPosition = source.transform.position;
                clone.transform.localRotation = source.transform.rotation;
                foreach (KeyValuePair<Object, Object> pair in map)
                {
                    if (pair.Key is Component && !(pair.Key is Transform))
                    {
                        CopyFields(pair.Key, pair.Value, map);
                    }
                }
            }
            finally
            {
                Engine.deferDepth--;
            }
            MonoBehaviour.RefreshHierarchy(clone, true);
            return map[original];
        }

        private static GameObject Copy(GameObject source, Transform parent, Dictionary<Object, Object> map)
        {
            GameObject copy = new GameObject(source.name);
            copy.tag = source.tag;
            copy.selfActive = source.selfActive;
            copy.transform.Attach(parent);
            copy.transform.localPosition = source.transform.localPosition;
            copy.transform.localRotation = source.transform.localRotation;
            copy.transform.localScale = source.transform.localScale;
            map[source] = copy;
            map[source.transform] = copy.transform;
            foreach (Component c in source.components)
            {
                if (!(c is Transform))
                {
                    Component fresh = (Component)Activator.CreateInstance(c.GetType(), true);
                    if (c is Behaviour)
                    {
                        ((Behaviour)fresh).isEnabled = ((Behaviour)c).isEnabled;
                    }
                    copy.Attach(fresh);
                    map[c] = fresh;
                }
            }
            foreach (Transform child in source.transform.children)
            {
                Copy(child.gameObject, copy.transform, map);
            }
            return copy;
        }

        // Serialized fields: public or [SerializeField], not [NonSerialized], readonly or delegates.
        private static void CopyFields(object source, object target, Dictionary<Object, Object> map)
        {
            for (Type t = source.GetType(); t != typeof(MonoBehaviour) && t != typeof(Behaviour) && t != typeof(Component) && t != typeof(object); t = t.BaseType)
            {
                foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                {
                    object value;
                    if ((f.IsPublic || f.IsDefined(typeof(SerializeField), false)) && !f.IsDefined(typeof(NonSerializedAttribute), false) && !f.IsInitOnly
                        && !typeof(Delegate).IsAssignableFrom(f.FieldType) && TryCopy(f.GetValue(source), map, out value))
                    {
                        f.SetValue(target, value);
                    }
                }
            }
        }

        // Engine objects are remapped, arrays and Lists copied element by element, the game's [Serializable]
        // classes copied deep, the stand-ins' own value classes (AnimationCurve, ...) shared; other classes
        // are not serialized (false: the clone keeps its own value).
        private static bool TryCopy(object value, Dictionary<Object, Object> map, out object copy)
        {
            copy = value;
            Type type = value == null ? null : value.GetType();
            // A null field of a [Serializable] class type stays null in the clone here, whereas
            // Unity's serializer gives the clone a new instance of that class.
            if (value == null || type.IsValueType || value is string)
            {
                return true;
            }
            if (value is Object)
            {
                Object mapped;
                copy = map.TryGetValue((Object)value, out mapped) ? mapped : value;
                return true;
            }
            if (value is Array || (type.IsGenericType && type.GetGenericTypeDefinition() == typeof(List<>)))
            {
                IList items = (IList)value;
                IList list = value is Array ? Array.CreateInstance(type.GetElementType(), items.Count) : (IList)Activator.CreateInstance(type);
                for (int i = 0; i < items.Count; i++)
                {
                    object item;
                    if (!TryCopy(items[i], map, out item))
                    {
                        return false;
                    }
                    if (value is Array)
                    {
                        list[i] = item;
                    }
                    else
                    {
                        list.Add(item);
                    }
                }
                copy = list;
                return true;
            }
            // This stub shares objects such as AnimationCurve between the original and the clone,
            // whereas Unity's serializer gives the clone its own copy.
            if (type.Assembly == typeof(Object).Assembly)
            {
                return true;
            }
            if (!type.IsDefined(typeof(SerializableAttribute), false) || (type.Namespace ?? "").StartsWith("System"))
            {
                return false;
            }
            copy = Activator.CreateInstance(type, true);
            CopyFields(value, copy, map);
            return true;
        }
    }
}
