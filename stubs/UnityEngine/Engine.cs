// Stand-in for the Unity 4 player loop: the scene list, frames of simulated time, end-of-frame destroys and scene loads, and the hooks the host drives.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public static class Engine
    {
        /// <summary>
        /// Each frame advances simulated time by exactly this fixed step, unlike Unity, where the
        /// time between frames follows the real frame duration.
        /// </summary>
        internal const float FrameTime = 1f / 30f;

        private static readonly Dictionary<string, Action> scenes = new Dictionary<string, Action>();
        private static readonly List<Object> destroyQueue = new List<Object>();
        private static readonly List<AsyncOperation> loading = new List<AsyncOperation>();
        private static string pendingLoad;
        private static string playerPrefsFile;
        private static bool inFrame;

        // Every GameObject not yet destroyed and not part of a prefab, in creation order.
        internal static readonly List<GameObject> objects = new List<GameObject>();
        // The prefabs' objects, kept out of the walks over objects that every frame does.
        internal static readonly List<GameObject> prefabObjects = new List<GameObject>();
        internal static int frame;
        // While above zero, objects coming alive wait: a scene builder or a clone is not finished.
        internal static int deferDepth;
        internal static string levelName;

        public static Action<string> Output = Console.WriteLine;

        public static bool QuitRequested { get; internal set; }

        public static string DataPath { get; set; }

        public static string PlayerPrefsFile
        {
            get { return playerPrefsFile; }
            set
            {
                playerPrefsFile = value;
                PlayerPrefs.Load();
            }
        }

        internal static double Now { get { return frame * (double)FrameTime; } }

        public static void RegisterScene(string name, Action build)
        {
            scenes[name] = build;
        }

        public static void LoadScene(string name)
        {
            if (inFrame)
            {
                pendingLoad = name;
            }
            else
            {
                Load(name, false);
            }
        }

        public static GameObject CreatePrefab(string name)
        {
            GameObject prefab = new GameObject(name);
            prefab.isPrefab = true;
            MoveToPrefabs(prefab);
            return prefab;
        }

        internal static void MoveToPrefabs(GameObject go)
        {
            List<GameObject> gos = new List<GameObject>();
            go.Collect(gos);
            foreach (GameObject g in gos)
            {
                if (objects.Remove(g))
                {
                    prefabObjects.Add(g);
                }
            }
        }

        public static void PressKey(string key)
        {
            Input.pendingKeys.Add(key);
        }

        public static void TypeChar(char c)
        {
            Input.pendingChars += c;
        }

        public static void MouseUp(int button)
        {
            Input.pendingMouseUps.Add(button);
        }

        public static IEnumerable<GameObject> ActiveObjects()
        {
            return objects.FindAll(go => go.InWorld && go.activeInHierarchy);
        }

        public static void RunFor(float seconds)
        {
            for (int i = (int)Math.Ceiling(seconds / FrameTime - 1e-4); i > 0; i--)
            {
                Step();
            }
        }

        // Start, Update, coroutines, the stand-ins' own frame work, then the end of the frame.
        public static void Step()
        {
            inFrame = true;
            frame++;
            Input.BeginFrame();
            List<MonoBehaviour> live = new List<MonoBehaviour>();
            foreach (GameObject go in ActiveObjects())
            {
                foreach (Component c in go.components.ToArray())
                {
                    if (c is MonoBehaviour)
                    {
                        live.Add((MonoBehaviour)c);
                    }
                }
            }
            foreach (MonoBehaviour b in live)
            {
                if (!b.started && b.awoken && b.enabled && b.Live)
                {
                    b.started = true;
                    if (MonoBehaviour.Call(b, "Start", null, false) is System.Collections.IEnumerator routine)
                    {
                        b.StartCoroutine(routine);
                    }
                }
            }
            // No FixedUpdate or LateUpdate is called here, whereas Unity runs both during each
            // frame alongside Update.
            foreach (MonoBehaviour b in live)
            {
                if (b.started && b.enabled && b.Live)
                {
                    MonoBehaviour.Call(b, "Update", null, false);
                }
            }
            Coroutine.RunAll();
            foreach (GameObject go in ActiveObjects())
            {
                foreach (Component c in go.components.ToArray())
                {
                    c.EngineFrame();
                }
            }
            EndFrame();
            Input.EndFrame();
            inFrame = false;
        }

        private static void EndFrame()
        {
            ProcessDestroys();
            while (pendingLoad != null)
            {
                string name = pendingLoad;
                pendingLoad = null;
                Load(name, false);
            }
            foreach (AsyncOperation op in loading.ToArray())
            {
                op.elapsed += FrameTime;
                // Progress grows linearly, so every load takes one simulated second whatever the
                // scene holds; in Unity the time depends on the actual loading work.
                op.progress = Math.Min(0.9f, 0.9f * op.elapsed);
                if (op.elapsed >= 1f - 1e-4f)
                {
                    loading.Remove(op);
                    Load(op.scene, op.additive);
                    op.progress = 1f;
                    op.isDone = true;
                }
            }
        }

        internal static AsyncOperation LoadAsync(string name, bool additive)
        {
            AsyncOperation op = new AsyncOperation { scene = name, additive = additive };
            loading.Add(op);
            return op;
        }

        // A full load destroys every root not kept by DontDestroyOnLoad before building.
        private static void Load(string name, bool additive)
        {
            Action build;
            if (!scenes.TryGetValue(name, out build))
            {
                Debug.LogError("Level '" + name + "' couldn't be loaded because it has not been registered");
                return;
            }
            if (!additive)
            {
                foreach (GameObject go in objects.ToArray())
                {
                    if (go.InWorld && go.transform.parent == null && !go.dontDestroyOnLoad)
                    {
                        DestroyNow(go);
                    }
                }
                levelName = name;
            }
            deferDepth++;
            try
            {
                build();
            }
            finally
            {
                deferDepth--;
            }
            foreach (GameObject go in objects.ToArray())
            {
                MonoBehaviour.RefreshHierarchy(go, false);
            }
            ProcessDestroys();
        }

        public static void Reset()
        {
            while (objects.Exists(go => go.InWorld))
            {
                foreach (GameObject go in objects.ToArray())
                {
                    if (go.InWorld && go.transform.parent == null)
                    {
                        DestroyNow(go);
                    }
                }
            }
            foreach (GameObject go in prefabObjects.ToArray())
            {
                if (go.transform.parent == null)
                {
                    DestroyNow(go);
                }
            }
            objects.Clear();
            prefabObjects.Clear();
            destroyQueue.Clear();
            loading.Clear();
            Coroutine.running.Clear();
            pendingLoad = null;
            levelName = null;
            frame = 0;
            QuitRequested = false;
            Input.BeginFrame();
            Input.EndFrame();
        }

        internal static void QueueDestroy(Object obj)
        {
            destroyQueue.Add(obj);
        }

        // Destroying may queue more, which is handled in the same pass.
        private static void ProcessDestroys()
        {
            while (destroyQueue.Count > 0)
            {
                Object obj = destroyQueue[0];
                destroyQueue.RemoveAt(0);
                DestroyNow(obj);
            }
        }

        // OnDisable, then OnDestroy on each script; only afterwards does the object compare equal to null.
        internal static void DestroyNow(Object obj)
        {
            if (ReferenceEquals(obj, null) || obj.destroyed || obj.dying)
            {
                return;
            }
            GameObject root = obj as GameObject;
            List<Component> comps = new List<Component>();
            List<GameObject> gos = new List<GameObject>();
            if (root != null)
            {
                root.Collect(gos);
                foreach (GameObject go in gos)
                {
                    go.dying = true;
                    comps.AddRange(go.components);
                }
            }
            else if (!(obj is Transform))
            {
                comps.Add((Component)obj);
            }
            foreach (Component c in comps)
            {
                c.dying = true;
                if (c is MonoBehaviour)
                {
                    MonoBehaviour.Refresh((MonoBehaviour)c);
                }
            }
            foreach (Component c in comps)
            {
                if (c is MonoBehaviour && ((MonoBehaviour)c).awoken)
                {
                    MonoBehaviour.Call((MonoBehaviour)c, "OnDestroy", null, false);
                }
                c.destroyed = true;
            }
            if (root != null)
            {
                root.transform.Attach(null);
                foreach (GameObject go in gos)
                {
                    go.destroyed = true;
                    if (!objects.Remove(go))
                    {
                        prefabObjects.Remove(go);
                    }
                }
            }
            else if (comps.Count > 0)
            {
                comps[0].gameObject.components.Remove(comps[0]);
            }
        }
    }
}
