// Stand-in for the Unity engine's scenes (UnityEngine.SceneManagement). No scene files are written:
// loading a scene by name destroys the objects not kept with DontDestroyOnLoad and starts an empty
// scene of that name.
using System;
using System.Linq;

namespace UnityEngine.SceneManagement
{
    public enum LoadSceneMode { Single = 0, Additive = 1 }

    public struct Scene
    {
        internal int handle;
        internal string sceneName;

        public string name { get { return sceneName; } }
        public string path { get { return "Assets/Scenes/" + sceneName + ".unity"; } }
        /// <summary>
        /// Always -1, which Unity gives only for scenes missing from the build settings.
        /// </summary>
        public int buildIndex { get { return -1; } }
        public bool isLoaded { get { return handle != 0; } }
        public bool IsValid() { return handle != 0; }
        public int rootCount { get { return GetRootGameObjects().Length; } }
        public GameObject[] GetRootGameObjects() { return EngineLoop.RootObjects().ToArray(); }
        public override int GetHashCode() { return handle; }
        public override bool Equals(object other) { return other is Scene && ((Scene)other).handle == handle; }
        public static bool operator ==(Scene a, Scene b) { return a.handle == b.handle; }
        public static bool operator !=(Scene a, Scene b) { return a.handle != b.handle; }
    }

    public static class SceneManager
    {
        private static int nextHandle = 1;
        private static Scene active = new Scene { handle = 1, sceneName = "Main" };

        public static event Action<Scene, LoadSceneMode> sceneLoaded;
        public static event Action<Scene> sceneUnloaded;
        public static event Action<Scene, Scene> activeSceneChanged;

        public static int sceneCount { get { return 1; } }
        public static int sceneCountInBuildSettings { get { return 1; } }

        public static Scene GetActiveScene() { return active; }

        public static bool SetActiveScene(Scene scene) { active = scene; return true; }

        public static Scene GetSceneAt(int index) { return active; }

        public static Scene GetSceneByName(string name) { return active.name == name ? active : new Scene(); }

        public static void LoadScene(string sceneName) { LoadScene(sceneName, LoadSceneMode.Single); }

        /// <summary>
        /// Loads an empty scene named Scene plus the index, so LoadScene(3) gives Scene3.
        /// </summary>
        public static void LoadScene(int sceneBuildIndex) { LoadScene("Scene" + sceneBuildIndex, LoadSceneMode.Single); }

        /// <summary>
        /// Does all its work and raises its events before returning, where Unity completes a
        /// LoadScene only in the next frame.
        /// </summary>
        public static void LoadScene(string sceneName, LoadSceneMode mode)
        {
            Scene old = active;
            if (mode == LoadSceneMode.Single)
            {
                foreach (var go in EngineLoop.RootObjects().Where(g => !g.dontDestroyOnLoad)) Object.Destroy(go);
                sceneUnloaded?.Invoke(old);
            }
            var scene = new Scene { handle = ++nextHandle, sceneName = sceneName };
            if (mode == LoadSceneMode.Single)
            {
                active = scene;
                Time.LevelLoaded();
                activeSceneChanged?.Invoke(old, scene);
            }
            sceneLoaded?.Invoke(scene, mode);
        }

        public static AsyncOperation LoadSceneAsync(string sceneName) { return LoadSceneAsync(sceneName, LoadSceneMode.Single); }

        public static AsyncOperation LoadSceneAsync(int sceneBuildIndex) { return LoadSceneAsync("Scene" + sceneBuildIndex, LoadSceneMode.Single); }

        public static AsyncOperation LoadSceneAsync(string sceneName, LoadSceneMode mode) { return new AsyncOperation(() => LoadScene(sceneName, mode)); }

        [Obsolete] public static bool UnloadScene(string sceneName) { sceneUnloaded?.Invoke(GetSceneByName(sceneName)); return true; }

        public static AsyncOperation UnloadSceneAsync(string sceneName) { return new AsyncOperation(() => UnloadScene(sceneName)); }
    }
}

