// Stand-in for Unity's SceneManager, Scene, AsyncOperation and Resources: scenes are build
// functions registered by the host, and a load keeps the roots given to DontDestroyOnLoad;
// Resources.Load gives a blank object for a placeholder shipped in src/Resources.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;

namespace UnityEngine
{
    public class AsyncOperation
    {
        public bool isDone { get; internal set; }
    }

    public static class Resources
    {
        /// <summary>
        /// Here only the file's existence is checked, and a new blank GameObject named after the
        /// path comes back. Unity's Resources.Load returns the stored asset itself.
        /// </summary>
        public static Object Load(string path)
        {
            string file = Path.Combine(AppContext.BaseDirectory, "Resources", path + ".prefab");
            if (!File.Exists(file)) return null;
            GameObject asset = new GameObject(path);
            World.objects.Remove(asset);
            return asset;
        }
    }
}

namespace UnityEngine.SceneManagement
{
    public struct Scene
    {
        public string name { get; internal set; }
    }

    public static class SceneManager
    {
        internal static readonly List<(string name, Action build)> registered = new List<(string, Action)>();
        internal static string loaded;
        static string pending;
        static AsyncOperation pendingOperation;

        internal static void Reset()
        {
            registered.Clear();
            loaded = pending = null;
            pendingOperation = null;
        }

        internal static bool Known(string name)
        {
            if (registered.Any(s => s.name == name)) return true;
            string message = "Scene '" + name + "' couldn't be loaded because it has not been added to the build settings or the AssetBundle has not been loaded.";
            World.errors.Add(message);
            Debug.LogError(message);
            return false;
        }

        public static void LoadScene(string sceneName)
        {
            if (Known(sceneName)) pending = sceneName;
        }
        public static AsyncOperation LoadSceneAsync(string sceneName)
        {
            if (!Known(sceneName)) return null;
            pending = sceneName;
            pendingOperation = new AsyncOperation();
            return pendingOperation;
        }
        /// <summary>
        /// The index is ignored here and the active scene is returned. Unity's GetSceneAt returns
        /// the loaded scene at that index.
        /// </summary>
        public static Scene GetSceneAt(int index) { return GetActiveScene(); }
        public static Scene GetActiveScene()
        {
            return new Scene { name = loaded };
        }

        internal static void LoadPending()
        {
            if (pending == null) return;
            string name = pending;
            AsyncOperation operation = pendingOperation;
            pending = null;
            pendingOperation = null;
            LoadNow(name);
            if (operation != null) operation.isDone = true;
        }

        internal static void LoadNow(string name)
        {
            foreach (GameObject g in World.objects.Where(g => g.transform.parent == null && !g.kept).ToList()) World.Destroy(g);
            loaded = name;
            World.building = true;
            registered.First(s => s.name == name).build();
            World.FinishBuild();
        }
    }
}
