// Stand-in for the Unity engine's player loop: the host (the launcher, or a test) runs frames with
// EngineLoop.Step()/RunFrames(n). It calls the script methods named Awake, OnEnable, Start, Update,
// LateUpdate, OnDisable and OnDestroy as the engine does, resumes coroutines and performs Destroy.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Diagnostics;
using System.Linq;
using System.Reflection;
using System.Threading;

namespace UnityEngine
{
    public static class EngineLoop
    {
        private static readonly List<GameObject> gameObjects = new List<GameObject>();
        private static readonly List<MonoBehaviour> behaviours = new List<MonoBehaviour>();
        private static readonly List<ScriptableObject> scriptableObjects = new List<ScriptableObject>();
        private static readonly List<KeyValuePair<Object, float>> pendingDestroy = new List<KeyValuePair<Object, float>>();
        private static readonly Dictionary<Type, Dictionary<string, MethodInfo>> methodCache = new Dictionary<Type, Dictionary<string, MethodInfo>>();
        internal static readonly CoroutineScheduler Coroutines = new CoroutineScheduler();
        internal static readonly InvokeScheduler Invokes = new InvokeScheduler();
        internal static readonly List<AsyncOperation> pendingOperations = new List<AsyncOperation>();
        private static readonly FrameContext syncContext = new FrameContext();
        internal static readonly Stopwatch clock = Stopwatch.StartNew();

        /// <summary>Seconds of game time a frame lasts (before Time.timeScale).</summary>
        public static float FrameTime = 1f / 30f;

        /// <summary>When true, each frame waits for the wall clock to catch up with the game clock.</summary>
        public static bool Paced;

        public static bool QuitRequested { get; internal set; }

        private static bool shutDown;

        /// <summary>The host sets the folders Application reports. The thread that does so is the
        /// engine's main thread: as in the engine, what the scripts post to it from other threads
        /// runs there in the next frame, also when posted before the first frame.</summary>
        public static void SetFolders(string dataPath, string persistentDataPath, string temporaryCachePath)
        {
            if (SynchronizationContext.Current == null) SynchronizationContext.SetSynchronizationContext(syncContext);
            Application.dataPathValue = dataPath;
            Application.persistentDataPathValue = persistentDataPath;
            Application.temporaryCachePathValue = temporaryCachePath;
        }

        /// <summary>Runs the action on the engine's main thread in the next frame, as a native plugin's
        /// callback reaches the scripts.</summary>
        public static void Post(Action action) { syncContext.Post(_ => action(), null); }

        /// <summary>Runs frames until the count is reached or Application.Quit is called; returns the frames run.</summary>
        public static int RunFrames(int frames)
        {
            int run = 0;
            while (run < frames && !QuitRequested)
            {
                Step();
                run++;
            }
            return run;
        }

        /// <summary>Runs one frame.</summary>
        public static void Step()
        {
            if (SynchronizationContext.Current == null) SynchronizationContext.SetSynchronizationContext(syncContext);
            Time.BeginFrame();
            if (Paced)
            {
                double wait = Time.unscaledTime - clock.Elapsed.TotalSeconds;
                if (wait > 0) Thread.Sleep(TimeSpan.FromSeconds(wait));
            }
            foreach (var op in pendingOperations.ToList())
            {
                pendingOperations.Remove(op);
                op.Finish();
            }
            syncContext.RunPending();

            foreach (var mb in behaviours.ToList())
                if (!mb.started && mb.awoken && mb.isActiveAndEnabled) CallStart(mb);
            foreach (var mb in behaviours.ToList())
                if (mb.started && mb.isActiveAndEnabled) Call(mb, "Update");
            Invokes.Run();
            Coroutines.Resume(false);
            foreach (var mb in behaviours.ToList())
                if (mb.started && mb.isActiveAndEnabled) Call(mb, "LateUpdate");
            Coroutines.Resume(true);
            ProcessDestroyQueue(false);
            Time.EndFrame();
        }

        /// <summary>Ends the run: OnApplicationQuit on every script, then all objects are destroyed.</summary>
        public static void Shutdown()
        {
            if (shutDown) return;
            shutDown = true;
            Application.Quit();
            foreach (var mb in behaviours.ToList()) Call(mb, "OnApplicationQuit");
            foreach (var go in gameObjects.Where(g => g.transform.parentField == null).ToList()) go.DestroyNow();
        }

        /// <summary>Forgets every object and restarts the clocks (the frame clock and the wall clock the
        /// pacing follows), so a test starts from an empty scene.</summary>
        public static void Reset()
        {
            foreach (var go in gameObjects.Where(g => g.transform.parentField == null).ToList()) go.DestroyNow();
            gameObjects.Clear();
            behaviours.Clear();
            scriptableObjects.Clear();
            pendingDestroy.Clear();
            pendingOperations.Clear();
            syncContext.Clear();
            Coroutines.Clear();
            Invokes.Clear();
            PrefabContents.Clear();
            AssetContents.Clear();
            PlaceholderLoaded = null;
            QuitRequested = false;
            shutDown = false;
            Time.ResetClock();
            clock.Restart();
        }

        // Registry -----------------------------------------------------------------------------

        internal static void RegisterGameObject(GameObject go) { gameObjects.Add(go); }

        // A loaded asset (a prefab) is not in the scene: only its instances are.
        internal static GameObject Asset(GameObject go) { gameObjects.Remove(go); go.isAsset = true; return go; }

        /// <summary>The prefabs' part, played by the host: what a prefab that is not shipped holds, by its
        /// Resources path. Each is run on the blank placeholder loaded for that path (an asset: its
        /// components wake only in its instances).</summary>
        public static readonly Dictionary<string, Action<GameObject>> PrefabContents = new Dictionary<string, Action<GameObject>>();

        /// <summary>The assets' part, played by the host: what a scriptable object asset that is not shipped
        /// holds, by its Resources path. Each is run on a blank asset of the type loaded and on the blank
        /// prefab that holds the objects it refers to; what it refers to that the host leaves unset is
        /// blank, as in a prefab that is not shipped.</summary>
        public static readonly Dictionary<string, Action<ScriptableObject, GameObject>> AssetContents = new Dictionary<string, Action<ScriptableObject, GameObject>>();

        internal static ScriptableObject DeclaredAsset(Type type, Action<ScriptableObject, GameObject> contents)
        {
            var asset = ScriptableObject.CreateInstance(type);
            var holder = Asset(new GameObject(type.Name) { isPlaceholder = true });
            contents(asset, holder);
            Blanks.Fill(asset, holder);
            // What the host and the blanks put under the holder is part of it, an asset too.
            foreach (var t in holder.GetComponentsInChildren<Transform>(true))
            {
                t.gameObject.isPlaceholder = true;
                gameObjects.Remove(t.gameObject);
            }
            return asset;
        }

        /// <summary>Told the path of each prefab that is not shipped when its blank placeholder loads.</summary>
        public static event Action<string> PlaceholderLoaded;

        internal static GameObject Placeholder(string path, GameObject blank)
        {
            Action<GameObject> contents;
            if (PrefabContents.TryGetValue(path, out contents)) contents(blank);
            // What the host put under the placeholder is part of it, an asset too.
            foreach (var t in blank.GetComponentsInChildren<Transform>(true))
            {
                t.gameObject.isPlaceholder = true;
                gameObjects.Remove(t.gameObject);
            }
            PlaceholderLoaded?.Invoke(path);
            return blank;
        }

        internal static void RegisterComponent(Component c)
        {
            var mb = c as MonoBehaviour;
            if (mb != null) behaviours.Add(mb);
        }

        internal static void RegisterScriptableObject(ScriptableObject so) { scriptableObjects.Add(so); }

        internal static IEnumerable<GameObject> AllGameObjects() { return gameObjects.Where(g => !g.destroyed).ToList(); }

        internal static IEnumerable<ScriptableObject> AllScriptableObjects() { return scriptableObjects.Where(s => !s.destroyed).ToList(); }

        internal static IEnumerable<GameObject> RootObjects() { return gameObjects.Where(g => !g.destroyed && g.transform.parentField == null).ToList(); }

        // Lifecycle ----------------------------------------------------------------------------

        // A component added to an active object, or an object that became active in the hierarchy.
        internal static void Wake(Component c)
        {
            var mb = c as MonoBehaviour;
            if (mb == null || mb.destroyed) return;
            if (!mb.awoken)
            {
                mb.awoken = true;
                Call(mb, "Awake");
            }
            if (mb.enabled && !mb.enabledCalled && !mb.destroyed && mb.gameObject.activeInHierarchy)
            {
                mb.enabledCalled = true;
                Call(mb, "OnEnable");
            }
        }

        internal static void Activate(GameObject go)
        {
            if (!go.activeInHierarchy) return;
            foreach (var c in go.LiveComponents()) Wake(c);
            foreach (var child in go.transform.ChildList())
                if (child.gameObject.activeSelf) Activate(child.gameObject);
        }

        internal static void Deactivate(GameObject go)
        {
            foreach (var child in go.transform.ChildList())
                if (child.gameObject.activeSelf) Deactivate(child.gameObject);
            foreach (var mb in go.LiveComponents().OfType<MonoBehaviour>())
            {
                Coroutines.Stop(mb, r => true);
                if (mb.enabledCalled)
                {
                    mb.enabledCalled = false;
                    Call(mb, "OnDisable");
                }
            }
        }

        internal static void EnabledChanged(Behaviour b)
        {
            var mb = b as MonoBehaviour;
            if (mb == null || !mb.awoken || mb.destroyed || !mb.gameObject.activeInHierarchy) return;
            if (mb.enabled && !mb.enabledCalled)
            {
                mb.enabledCalled = true;
                Call(mb, "OnEnable");
            }
            else if (!mb.enabled && mb.enabledCalled)
            {
                mb.enabledCalled = false;
                Call(mb, "OnDisable");
            }
        }

        private static void CallStart(MonoBehaviour mb)
        {
            mb.started = true;
            var routine = Call(mb, "Start") as IEnumerator;
            if (routine != null) Coroutines.Start(mb, routine, null);
        }

        // Destruction --------------------------------------------------------------------------

        internal static void QueueDestroy(Object obj, float when)
        {
            if (pendingDestroy.Any(p => ReferenceEquals(p.Key, obj))) return;
            pendingDestroy.Add(new KeyValuePair<Object, float>(obj, when));
        }

        private static void ProcessDestroyQueue(bool all)
        {
            var due = pendingDestroy.Where(p => all || p.Value <= Time.time).ToList();
            foreach (var p in due)
            {
                pendingDestroy.Remove(p);
                if (!p.Key.destroyed) p.Key.DestroyNow();
            }
        }

        internal static void DestroyGameObject(GameObject go)
        {
            if (go.destroyed) return;
            foreach (var child in go.transform.ChildList()) DestroyGameObject(child.gameObject);
            foreach (var c in go.components.Where(c => !(c is Transform)).Reverse().ToList()) DestroyComponent(c);
            go.transform.SetParentRaw(null);
            go.transform.destroyed = true;
            go.destroyed = true;
            gameObjects.Remove(go);
        }

        internal static void DestroyComponent(Component c)
        {
            if (c.destroyed) return;
            if (c is Transform)
            {
                Debug.LogError("Destroying the transform component is not allowed.");
                return;
            }
            var mb = c as MonoBehaviour;
            if (mb != null)
            {
                Coroutines.Stop(mb, r => true);
                Invokes.Cancel(mb, null);
                if (mb.enabledCalled)
                {
                    mb.enabledCalled = false;
                    Call(mb, "OnDisable");
                }
                if (mb.awoken) Call(mb, "OnDestroy");
                behaviours.Remove(mb);
            }
            c.destroyed = true;
            c.gameObject.components.Remove(c);
        }

        // Calling script methods ---------------------------------------------------------------

        internal static MethodInfo FindMethod(Type type, string methodName, bool withArgument)
        {
            Dictionary<string, MethodInfo> byName;
            if (!methodCache.TryGetValue(type, out byName)) methodCache[type] = byName = new Dictionary<string, MethodInfo>();
            string key = methodName + (withArgument ? "/1" : "/0");
            MethodInfo found;
            if (byName.TryGetValue(key, out found)) return found;
            for (Type t = type; t != null && t != typeof(MonoBehaviour) && t != typeof(object) && found == null; t = t.BaseType)
            {
                found = t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)
                    .FirstOrDefault(m => m.Name == methodName && !m.IsGenericMethodDefinition && m.GetParameters().Length == (withArgument ? 1 : 0));
            }
            byName[key] = found;
            return found;
        }

        internal static object Call(MonoBehaviour mb, string methodName)
        {
            MethodInfo m = FindMethod(mb.GetType(), methodName, false);
            if (m == null) return null;
            return Invoke(mb, m, null);
        }

        internal static void CallScriptable(ScriptableObject so, string methodName)
        {
            for (Type t = so.GetType(); t != null && t != typeof(ScriptableObject); t = t.BaseType)
            {
                MethodInfo m = t.GetMethod(methodName, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly, null, Type.EmptyTypes, null);
                if (m == null) continue;
                try { m.Invoke(so, null); }
                catch (TargetInvocationException e) { Debug.LogException(e.InnerException ?? e); }
                return;
            }
        }

        internal static object CallMethod(MonoBehaviour mb, string methodName, object value)
        {
            MethodInfo m = value != null ? FindMethod(mb.GetType(), methodName, true) : null;
            if (m != null) return Invoke(mb, m, new[] { value });
            m = FindMethod(mb.GetType(), methodName, false);
            if (m != null) return Invoke(mb, m, null);
            m = FindMethod(mb.GetType(), methodName, true);
            return m != null ? Invoke(mb, m, new object[] { null }) : null;
        }

        internal static bool CallMessage(MonoBehaviour mb, string methodName, object value)
        {
            if (FindMethod(mb.GetType(), methodName, true) == null && FindMethod(mb.GetType(), methodName, false) == null) return false;
            CallMethod(mb, methodName, value);
            return true;
        }

        private static object Invoke(MonoBehaviour mb, MethodInfo m, object[] args)
        {
            try
            {
                return m.Invoke(mb, args);
            }
            catch (TargetInvocationException e)
            {
                Debug.LogException(e.InnerException ?? e, mb);
                return null;
            }
        }

        // Continuations posted from other threads (async/await, callbacks) run on the frame's thread.
        private sealed class FrameContext : SynchronizationContext
        {
            private readonly Queue<KeyValuePair<SendOrPostCallback, object>> queue = new Queue<KeyValuePair<SendOrPostCallback, object>>();

            public override void Post(SendOrPostCallback d, object state)
            {
                lock (queue) queue.Enqueue(new KeyValuePair<SendOrPostCallback, object>(d, state));
            }

            internal void Clear()
            {
                lock (queue) queue.Clear();
            }

            // What is posted while these run waits for the next frame.
            internal void RunPending()
            {
                int count;
                lock (queue) count = queue.Count;
                for (int i = 0; i < count; i++)
                {
                    KeyValuePair<SendOrPostCallback, object> item;
                    lock (queue)
                    {
                        if (queue.Count == 0) return;
                        item = queue.Dequeue();
                    }
                    try { item.Key(item.Value); }
                    catch (Exception e) { Debug.LogException(e); }
                }
            }
        }
    }
}
