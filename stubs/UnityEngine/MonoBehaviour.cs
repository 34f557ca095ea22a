// Stand-in for UnityEngine.MonoBehaviour (Unity 4 engine): a script; its Awake/OnEnable/Start/Update/OnDisable/OnDestroy and messages are found by name, private ones and base classes' too.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
    public class MonoBehaviour : Behaviour
    {
        private static readonly Dictionary<KeyValuePair<Type, string>, MethodInfo[]> methods = new Dictionary<KeyValuePair<Type, string>, MethodInfo[]>();
        internal bool awoken;
        internal bool started;
        internal bool onEnableCalled;

        internal bool Live { get { return !dying && gameObject.InWorld && gameObject.activeInHierarchy; } }

        public Coroutine StartCoroutine(IEnumerator routine)
        {
            return Coroutine.Start(this, routine, null);
        }

        public Coroutine StartCoroutine(string methodName)
        {
            IEnumerator routine = (IEnumerator)Call(this, methodName, null, true);
            return routine == null ? null : Coroutine.Start(this, routine, methodName);
        }

        // Stops only the coroutines started by this name.
        public void StopCoroutine(string methodName)
        {
            Coroutine.Stop(this, methodName);
        }

        internal static void RefreshHierarchy(GameObject go, bool children)
        {
            foreach (Component c in go.components.ToArray())
            {
                if (c is MonoBehaviour)
                {
                    Refresh((MonoBehaviour)c);
                }
            }
            if (children)
            {
                foreach (Transform child in go.transform.children.ToArray())
                {
                    RefreshHierarchy(child.gameObject, true);
                }
            }
        }

        // Brings the script's state in line with its object: Awake once when first live, OnEnable/OnDisable
        // as it goes on and off; leaving the live world (deactivated or destroyed) also ends its coroutines.
        internal static void Refresh(MonoBehaviour b)
        {
            if (!b.Live)
            {
                if (b.onEnableCalled)
                {
                    b.onEnableCalled = false;
                    Call(b, "OnDisable", null, false);
                }
                Coroutine.Stop(b, null);
                return;
            }
            if (Engine.deferDepth > 0)
            {
                return;
            }
            if (!b.awoken)
            {
                b.awoken = true;
                Call(b, "Awake", null, false);
            }
            bool on = b.enabled && b.Live;
            if (on != b.onEnableCalled)
            {
                b.onEnableCalled = on;
                Call(b, on ? "OnEnable" : "OnDisable", null, false);
            }
        }

        // SendMessage to one object: every script having the method, even disabled ones; none on an inactive object.
        internal static bool Deliver(GameObject go, string name, object value)
        {
            bool received = false;
            if (go.activeInHierarchy)
            {
                foreach (Component c in go.components.ToArray())
                {
                    if (c is MonoBehaviour && Find(c.GetType(), name, value) != null)
                    {
                        received = true;
                        Call((MonoBehaviour)c, name, value, false);
                    }
                }
            }
            return received;
        }

        // Calls the method with value when it takes one, else with no argument; an exception is logged, as the engine does.
        internal static object Call(MonoBehaviour b, string name, object value, bool logMissing)
        {
            MethodInfo method = Find(b.GetType(), name, value);
            if (method == null)
            {
                if (logMissing)
                {
                    Debug.LogError("Coroutine '" + name + "' couldn't be started!");
                }
                return null;
            }
            try
            {
                return method.Invoke(b, method.GetParameters().Length == 0 ? null : new object[] { value });
            }
            catch (TargetInvocationException e)
            {
                Debug.LogError(e.InnerException);
                return null;
            }
        }

        private static MethodInfo Find(Type type, string name, object value)
        {
            KeyValuePair<Type, string> key = new KeyValuePair<Type, string>(type, name);
            MethodInfo[] candidates;
            if (!methods.TryGetValue(key, out candidates))
            {
                candidates = new MethodInfo[0];
                for (Type t = type; candidates.Length == 0 && t != typeof(MonoBehaviour); t = t.BaseType)
                {
                    candidates = Array.FindAll(t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly),
                                               m => m.Name == name && m.GetParameters().Length <= 1);
                }
                methods[key] = candidates;
            }
            MethodInfo none = Array.Find(candidates, m => m.GetParameters().Length == 0);
            MethodInfo one = Array.Find(candidates, m => m.GetParameters().Length == 1);
            Type parameter = one == null ? null : one.GetParameters()[0].ParameterType;
            if (one != null && (value != null ? parameter.IsInstanceOfType(value) : none == null && !parameter.IsValueType))
            {
                return one;
            }
            return none;
        }
    }
}
