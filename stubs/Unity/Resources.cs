// Stand-in for UnityEngine.Resources and the downloads: a file under the Resources folder is a
// TextAsset; a prefab, sprite, material, clip or other path with no file is a blank placeholder,
// as the engine's assets are not here. WWW and AssetBundle download nothing.
using System;
using System.Collections.Generic;
using System.IO;

namespace UnityEngine
{
    public class TextAsset : Object
    {
        public TextAsset(string text) { this.text = text; }
        public string text { get; private set; }
        public byte[] bytes { get { return System.Text.Encoding.UTF8.GetBytes(text); } }
        public override string ToString() { return text; }
    }

    public static class Resources
    {
        /// <summary>
        /// The folder that holds the game's Resources (the Player sets it).
        /// </summary>
        public static string Folder = Path.Combine(AppContext.BaseDirectory, "Resources");
        static readonly Dictionary<string, Object> g_Loaded = new Dictionary<string, Object>();

        public static Object Load(string path) { return Load(path, typeof(Object)); }
        public static T Load<T>(string path) where T : Object { return (T)Load(path, typeof(T)); }

        public static Object Load(string path, Type type)
        {
            string key = type.Name + ":" + path;
            Object asset;
            if (g_Loaded.TryGetValue(key, out asset) && asset) return asset;
            asset = Find(path, type);
            if (asset != null) g_Loaded[key] = asset;
            return asset;
        }

        static Object Find(string path, Type type)
        {
            foreach (var ext in new[] { ".txt", ".xml", ".bytes", ".json", "" })
            {
                string file = Path.Combine(Folder, path + ext);
                if (File.Exists(file))
                    return type.IsAssignableFrom(typeof(TextAsset)) ? new TextAsset(File.ReadAllText(file)) { name = Path.GetFileName(path) } : null;
            }
            if (type == typeof(TextAsset)) return null;
            if (type == typeof(Object) || type == typeof(GameObject) || typeof(Component).IsAssignableFrom(type))
            {
                var go = Engine.NewPlaceholder(Path.GetFileName(path), false);
                return type == typeof(Object) || type == typeof(GameObject) ? (Object)go : go.GetComponent(type);
            }
            if (type.IsAbstract) return null;
            var blank = (Object)Activator.CreateInstance(type, true);
            blank.name = Path.GetFileName(path);
            return blank;
        }

        public static AsyncOperation UnloadUnusedAssets() { return new AsyncOperation(); }
    }

    public class AssetBundle : Object
    {
        public T LoadAsset<T>(string n) where T : Object { return null; }
    }

    /// <summary>
    /// No downloads here: a request is done at once and holds nothing.
    /// </summary>
    public class WWW : CustomYieldInstruction
    {
        public WWW(string url) { this.url = url; }
        public string url { get; private set; }
        public bool isDone { get { return true; } }
        public string error { get { return "no network access in this build"; } }
        public string text { get { return string.Empty; } }
        public AssetBundle assetBundle { get { return null; } }
        public override bool keepWaiting { get { return false; } }
        public static WWW LoadFromCacheOrDownload(string url, int version) { return new WWW(url); }
    }
}
