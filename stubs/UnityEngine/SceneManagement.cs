// Stand-in for the Unity engine (UnityEngine.SceneManagement.SceneManager, Scene; UnityEngine.AsyncOperation):
// a scene is a registered build function (SceneManager.RegisterScene) that creates its GameObjects; objects
// created while it runs belong to that scene and get Awake/OnEnable once the whole scene is built.
using System;
using System.Collections.Generic;

namespace UnityEngine.SceneManagement
{
    internal sealed class SceneData
    {
        public string name;
        public bool isLoaded;
        public readonly List<GameObject> roots = new List<GameObject>();
    }

    public struct Scene
    {
        internal readonly SceneData data;
        internal Scene(SceneData data) => this.data = data;
        public string name => data?.name;
        public bool isLoaded => data is object && data.isLoaded;
        public GameObject[] GetRootGameObjects() => data.roots.ToArray();
    }

    public enum LoadSceneMode { Single, Additive }

    public static class SceneManager
    {
        static readonly Dictionary<string, Action> registry = new Dictionary<string, Action>();
        static readonly List<SceneData> loaded = new List<SceneData>();
        internal static readonly SceneData dontDestroyOnLoad = new SceneData { name = "DontDestroyOnLoad", isLoaded = true };
        static SceneData active, building;

        /// <summary>Host API: makes a scene loadable by name; build creates its objects.</summary>
        public static void RegisterScene(string name, Action build) => registry[name] = build;

        /// <summary>Loads the scene now, in single mode (every other scene's objects are destroyed, except DontDestroyOnLoad ones).</summary>
        public static void LoadScene(string sceneName) => Load(sceneName, LoadSceneMode.Single);

        /// <summary>The scene is built at the start of the next frame; the operation is done from then on.</summary>
        public static AsyncOperation LoadSceneAsync(string sceneName, LoadSceneMode mode = LoadSceneMode.Single)
        {
            var op = new AsyncOperation();
            Engine.pendingOps.Add(() => { Load(sceneName, mode); op.Complete(); });
            return op;
        }

        public static Scene GetSceneByName(string name) => new Scene(loaded.Find(s => s.name == name));

        /// <summary>The scene's root objects are destroyed at the start of the next frame.</summary>
        public static AsyncOperation UnloadSceneAsync(Scene scene)
        {
            var op = new AsyncOperation();
            Engine.pendingOps.Add(() => { Unload(scene.data); op.Complete(); });
            return op;
        }

        static void Load(string name, LoadSceneMode mode)
        {
            if (!registry.TryGetValue(name, out var build))
            {
                Debug.LogError("Scene '" + name + "' couldn't be loaded because it has not been added to the build settings.");
                return;
            }
            if (mode == LoadSceneMode.Single) foreach (var s in loaded.ToArray()) Unload(s);
            var scene = new SceneData { name = name };
            loaded.Add(scene);
            if (mode == LoadSceneMode.Single || active is null) active = scene;
            var outer = building;
            building = scene;
            Engine.Suspend();
            try { build(); }
            finally
            {
                building = outer;
                scene.isLoaded = true;
                Engine.Resume(null);
            }
        }

        static void Unload(SceneData scene)
        {
            if (scene is null || !loaded.Contains(scene)) return;
            foreach (var go in scene.roots.ToArray()) Engine.DestroyNow(go);
            scene.isLoaded = false;
            loaded.Remove(scene);
            if (active == scene) active = loaded.Count > 0 ? loaded[0] : null;
        }

        internal static SceneData SceneForNewObjects()
        {
            if (building is object) return building;
            if (active is null) { active = new SceneData { name = "", isLoaded = true }; loaded.Add(active); }
            return active;
        }

        internal static IEnumerable<SceneData> AllScenes()
        {
            foreach (var s in loaded.ToArray()) yield return s;
            yield return dontDestroyOnLoad;
        }

        internal static void Clear()
        {
            loaded.Clear();
            dontDestroyOnLoad.roots.Clear();
            active = building = null;
        }
    }
}

namespace UnityEngine
{
    public class AsyncOperation : YieldInstruction
    {
        public bool isDone { get; private set; }
        public float progress { get; private set; }

        internal void Complete()
        {
            progress = 1;
            isDone = true;
        }
    }
}
