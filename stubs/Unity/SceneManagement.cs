// Stand-in for UnityEngine.SceneManagement: a scene is a builder that the Player registers by
// name. LoadScene clears the live objects and runs the builder at the end of the frame; additive
// stage scenes and unloads are bookkeeping that completes at once.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine.SceneManagement
{
    public enum LoadSceneMode { Single, Additive }

    public struct Scene
    {
        public string name { get; internal set; }
        public bool isLoaded { get { return name != null && SceneManager.g_Loaded.Contains(name); } }
    }

    public static class SceneManager
    {
        static readonly Dictionary<string, Action> g_Builders = new Dictionary<string, Action>();
        internal static readonly List<string> g_Loaded = new List<string>();
        static string g_Pending;
        static string g_Active;

        /// <summary>
        /// Registers what builds the named scene's objects.
        /// </summary>
        public static void Register(string name, Action builder) { g_Builders[name] = builder; }

        /// <summary>
        /// Clears the scene and builds the named one now.
        /// </summary>
        public static void Open(string name)
        {
            Action builder;
            if (!g_Builders.TryGetValue(name, out builder))
            {
                Debug.LogError("Scene '" + name + "' couldn't be loaded because it has not been added to the build settings");
                return;
            }
            Engine.ClearScene();
            g_Loaded.Clear();
            g_Loaded.Add(name);
            g_Active = name;
            builder();
        }

        public static void LoadScene(string name) { g_Pending = name; }

        internal static void LoadPending()
        {
            if (g_Pending == null) return;
            string name = g_Pending;
            g_Pending = null;
            Open(name);
        }

        public static AsyncOperation LoadSceneAsync(string name, LoadSceneMode mode)
        {
            if (mode == LoadSceneMode.Single) LoadScene(name);
            else if (!g_Loaded.Contains(name)) g_Loaded.Add(name);
            return new AsyncOperation();
        }

        /// <summary>
        /// The last loaded scene can't be unloaded.
        /// </summary>
        public static bool UnloadScene(Scene scene)
        {
            if (g_Loaded.Count <= 1 || !g_Loaded.Remove(scene.name)) return false;
            if (g_Active == scene.name) g_Active = g_Loaded[0];
            return true;
        }

        public static int sceneCount { get { return g_Loaded.Count; } }
        public static Scene GetSceneAt(int index) { return new Scene { name = g_Loaded[index] }; }
        public static Scene GetSceneByName(string name) { return new Scene { name = g_Loaded.Contains(name) ? name : null }; }

        public static bool SetActiveScene(Scene scene)
        {
            if (!scene.isLoaded) return false;
            g_Active = scene.name;
            return true;
        }
    }
}
