// Stand-in for UnityEngine.GameObject (Unity 4 engine): a named, tagged holder of components with a Transform; activating it wakes its scripts.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public sealed class GameObject : Object
    {
        internal readonly List<Component> components = new List<Component>();
        internal bool selfActive = true;
        internal bool isPrefab;
        internal bool dontDestroyOnLoad;

        public GameObject(string name)
        {
            this.name = name;
            transform = new Transform();
            Attach(transform);
            Engine.objects.Add(this);
        }

        public Transform transform { get; private set; }

        public string tag { get; set; } = "Untagged";

        public bool activeSelf { get { return selfActive; } }

        public bool activeInHierarchy
        {
            get { return selfActive && (transform.parent == null || transform.parent.gameObject.activeInHierarchy); }
        }

        // In a loaded scene (or kept across loads): not destroyed and not part of a prefab.
        internal bool InWorld { get { return !dying && !destroyed && !transform.Root.gameObject.isPrefab; } }

        public Renderer renderer { get { return GetComponent<Renderer>(); } }

        public void SetActive(bool value)
        {
            if (selfActive != value)
            {
                selfActive = value;
                MonoBehaviour.RefreshHierarchy(this, true);
            }
        }

        // Adds the [RequireComponent] types first; outside a scene build an active object wakes the script at once.
        public Component AddComponent(Type type)
        {
            foreach (RequireComponent required in type.GetCustomAttributes(typeof(RequireComponent), true))
            {
                if (GetComponent(required.type) == null)
                {
                    AddComponent(required.type);
                }
            }
            Component component = (Component)Activator.CreateInstance(type, true);
            Attach(component);
            if (component is MonoBehaviour)
            {
                MonoBehaviour.Refresh((MonoBehaviour)component);
            }
            return component;
        }

        public T AddComponent<T>() where T : Component
        {
            return (T)AddComponent(typeof(T));
        }

        internal void Attach(Component component)
        {
            component.gameObject = this;
            components.Add(component);
        }

        public Component GetComponent(Type type)
        {
            return components.Find(c => type.IsInstanceOfType(c));
        }

        public T GetComponent<T>() where T : Component
        {
            return (T)GetComponent(typeof(T));
        }

        public T GetComponentInChildren<T>() where T : Component
        {
            T[] found = GetComponentsInChildren<T>();
            return found.Length > 0 ? found[0] : null;
        }

        // Depth first, this object first; objects inactive in the hierarchy are skipped.
        public T[] GetComponentsInChildren<T>() where T : Component
        {
            List<GameObject> gos = new List<GameObject>();
            Collect(gos);
            List<T> found = new List<T>();
            foreach (GameObject go in gos)
            {
                if (go.activeInHierarchy)
                {
                    foreach (Component c in go.components)
                    {
                        if (c is T)
                        {
                            found.Add((T)c);
                        }
                    }
                }
            }
            return found.ToArray();
        }

        internal void Collect(List<GameObject> into)
        {
            into.Add(this);
            foreach (Transform child in transform.children)
            {
                child.gameObject.Collect(into);
            }
        }

        public static GameObject Find(string name)
        {
            foreach (GameObject go in Engine.ActiveObjects())
            {
                // Only the whole name is compared; Unity also reads a name containing '/' as a
                // path down the hierarchy.
                if (go.name == name)
                {
                    return go;
                }
            }
            return null;
        }

        public static GameObject FindGameObjectWithTag(string tag)
        {
            foreach (GameObject go in Engine.ActiveObjects())
            {
                // Any tag string is accepted here and an unknown one gives null; Unity throws a
                // UnityException for a tag not defined in its Tag Manager.
                if (go.tag == tag)
                {
                    return go;
                }
            }
            return null;
        }

        public void SendMessage(string methodName, object value = null, SendMessageOptions options = SendMessageOptions.RequireReceiver)
        {
            bool received = MonoBehaviour.Deliver(this, methodName, value);
            if (!received && options == SendMessageOptions.RequireReceiver)
            {
                Debug.LogError("SendMessage " + methodName + " has no receiver!");
            }
        }

        public void SendMessage(string methodName, SendMessageOptions options)
        {
            SendMessage(methodName, null, options);
        }

        // SendMessage to this object and every descendant active in the hierarchy.
        public void BroadcastMessage(string methodName, SendMessageOptions options)
        {
            List<GameObject> gos = new List<GameObject>();
            Collect(gos);
            bool received = false;
            foreach (GameObject go in gos)
            {
                received |= MonoBehaviour.Deliver(go, methodName, null);
            }
            if (!received && options == SendMessageOptions.RequireReceiver)
            {
                Debug.LogError("BroadcastMessage " + methodName + " has no receiver!");
            }
        }
    }
}
