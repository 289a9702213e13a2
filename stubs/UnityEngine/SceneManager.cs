// Stand-in for Unity's UnityEngine.SceneManagement: the active scene's root objects, the
// DontDestroyOnLoad scene, and LoadScene, which at the start of the next frame swaps the scene's
// objects for the ones the loader registered under that name builds (the host registers them).
using System;
using System.Collections.Generic;

namespace UnityEngine.SceneManagement
{
    public struct Scene
    {
        internal string sceneName;

        public string name { get { return sceneName; } }
        public bool IsValid() { return sceneName != null; }
        public GameObject[] GetRootGameObjects() { return SceneManager.Roots().ToArray(); }
    }

    public enum LoadSceneMode { Single, Additive }

    public static class SceneManager
    {
        private static readonly Dictionary<string, Action> loaders = new Dictionary<string, Action>();
        private static readonly List<GameObject> roots = new List<GameObject>();
        private static readonly List<GameObject> kept = new List<GameObject>();
        private static string activeName = "";
        private static string pending;

        static SceneManager()
        {
            PlayerLoop.onReset += () =>
            {
                // The old objects are gone, so the scripts' "== null" checks see no leftover singleton.
                foreach (GameObject root in AllRoots()) Forget(root);
                roots.Clear(); kept.Clear(); activeName = ""; pending = null;
            };
        }

        private static void Forget(GameObject go)
        {
            foreach (Transform child in go.transform) Forget(child.gameObject);
            foreach (Component c in go.RawComponents()) c.destroyed = true;
            go.destroyed = true;
        }

        /// <summary>Registers what builds a scene's objects (the part a scene file plays in Unity).</summary>
        public static void RegisterLoader(string sceneName, Action build) { loaders[sceneName] = build; }

        public static Scene GetActiveScene() { return new Scene { sceneName = activeName }; }

        public static void LoadScene(string sceneName) { LoadScene(sceneName, LoadSceneMode.Single); }

        public static void LoadScene(string sceneName, LoadSceneMode mode)
        {
            if (!loaders.ContainsKey(sceneName))
                throw new ArgumentException("Scene '" + sceneName + "' couldn't be loaded because it has not been added to the build settings");
            pending = sceneName;
        }

        /// <summary>Loads a scene at once: the host's start, or a pending LoadScene at a frame's start.</summary>
        public static void LoadNow(string sceneName)
        {
            pending = null;
            foreach (GameObject root in roots.ToArray()) Object.DestroyImmediate(root);
            activeName = sceneName;
            PlayerLoop.BeginLoad();
            try { loaders[sceneName](); }
            finally { PlayerLoop.EndLoad(); }
            Debug.sink("[scene] " + sceneName + " loaded");
        }

        internal static void ApplyPendingLoad()
        {
            if (pending != null) LoadNow(pending);
        }

        internal static void AddRoot(GameObject go) { if (!roots.Contains(go) && !kept.Contains(go)) roots.Add(go); }
        internal static void RemoveRoot(GameObject go) { roots.Remove(go); kept.Remove(go); }

        internal static void MoveToDontDestroy(GameObject go)
        {
            if (go.transform.parent != null) return;
            roots.Remove(go);
            if (!kept.Contains(go)) kept.Add(go);
        }

        internal static List<GameObject> Roots() { return new List<GameObject>(roots); }

        /// <summary>The roots of the active scene, then those kept by DontDestroyOnLoad.</summary>
        public static List<GameObject> AllRoots()
        {
            List<GameObject> all = new List<GameObject>(roots);
            all.AddRange(kept);
            return all;
        }
    }
}
