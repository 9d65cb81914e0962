// Stand-in for UnityEngine.Resources: assets read from a folder the host points at (Resources.root). A path
// names a file without its extension: ".prefab" (a GameObject in the bundle format) and ".asset" (any asset
// entry of the bundle format), ".png"/".jpg" images (Texture2D), any other file a TextAsset.
using System;
using System.Collections.Generic;
using System.IO;
using System.Text.Json;

namespace UnityEngine
{
    public static partial class Resources
    {
        sealed class Source : IAssetSource
        {
            public string folder { get; set; }
            public Object ResolveAsset(string name, Type type) { return Load(name, type); }
        }

        static readonly Dictionary<string, Object> s_Cache = new Dictionary<string, Object>(StringComparer.Ordinal);
        static string s_Root;

        // The folder Resources.Load reads; by default "<Application.dataPath>/Resources".
        public static string root
        {
            get { return s_Root ?? Path.Combine(Application.dataPath, "Resources"); }
            set { s_Root = value; }
        }

        public static Object Load(string path) { return Load(path, typeof(Object)); }

        // The same object for the same path until it is unloaded; null (no error) when nothing matches.
        public static Object Load(string path, Type systemTypeInstance)
        {
            if (path == null) return null;
            Type type = systemTypeInstance ?? typeof(Object);
            foreach (string file in Candidates(path))
            {
                Type fileType = FileType(file);
                bool matches = fileType != null && (type.IsAssignableFrom(fileType) || (fileType == typeof(GameObject) && typeof(Component).IsAssignableFrom(type)));
                if (!matches) continue;
                Object obj;
                if (!s_Cache.TryGetValue(file, out obj) || !obj)
                {
                    obj = Read(file, path);
                    if (obj == null) continue;
                    s_Cache[file] = obj;
                }
                return AssetLoader.Adapt(obj, type);
            }
            return null;
        }

        static IEnumerable<string> Candidates(string path)
        {
            string p = path.Replace('\\', '/').Trim('/');
            string dir = Path.Combine(root, Path.GetDirectoryName(p) ?? string.Empty);
            string stem = Path.GetFileName(p);
            if (!Directory.Exists(dir)) yield break;
            string[] files = Directory.GetFiles(dir);
            Array.Sort(files, StringComparer.Ordinal);
            foreach (string f in files)
            {
                if (f.EndsWith(".meta", StringComparison.OrdinalIgnoreCase)) continue;
                if (string.Equals(Path.GetFileNameWithoutExtension(f), stem, StringComparison.OrdinalIgnoreCase)) yield return Path.GetFullPath(f);
            }
        }

        static Type FileType(string file)
        {
            string ext = Path.GetExtension(file).ToLowerInvariant();
            if (ext == ".png" || ext == ".jpg" || ext == ".jpeg") return typeof(Texture2D);
            if (ext == ".prefab") return typeof(GameObject);
            if (ext != ".asset") return typeof(TextAsset);
            try
            {
                using (JsonDocument doc = JsonDocument.Parse(File.ReadAllText(file), AssetLoader.JsonOptions))
                {
                    return AssetLoader.EntryType(doc.RootElement);
                }
            }
            catch (Exception e)
            {
                Debug.LogError("Resources: cannot read '" + file + "': " + e.Message);
                return null;
            }
        }

        static Object Read(string file, string path)
        {
            string ext = Path.GetExtension(file).ToLowerInvariant();
            string name = Path.GetFileName(path);
            byte[] data = File.ReadAllBytes(file);
            if (ext == ".png" || ext == ".jpg" || ext == ".jpeg")
            {
                Texture2D tex = new Texture2D(Texture2D.PlaceholderSize, Texture2D.PlaceholderSize);
                tex.LoadImage(data);
                tex.name = name;
                return tex;
            }
            if (ext != ".prefab" && ext != ".asset")
            {
                TextAsset text = new TextAsset(data);
                text.name = name;
                return text;
            }
            using (JsonDocument doc = JsonDocument.Parse(TextAsset.DecodeText(data), AssetLoader.JsonOptions))
            {
                return AssetLoader.Build(doc.RootElement, name, new Source { folder = Path.GetDirectoryName(file) });
            }
        }

        // Frees one asset (not GameObjects or components): references to it stay valid (the engine reloads the
        // data on access), but the Resources and bundle caches drop it, so a later load builds a new object.
        public static void UnloadAsset(Object assetToUnload)
        {
            if (!assetToUnload) return;
            if (assetToUnload is GameObject || assetToUnload is Component || assetToUnload is AssetBundle)
            {
                Debug.LogError("UnloadAsset may only be used on individual assets and can not be used on GameObject's / Components / AssetBundles or GameManagers");
                return;
            }
            foreach (KeyValuePair<string, Object> pair in new List<KeyValuePair<string, Object>>(s_Cache))
            {
                if (ReferenceEquals(pair.Value, assetToUnload)) s_Cache.Remove(pair.Key);
            }
            AssetBundle.Forget(assetToUnload);
        }

        // Assets still referenced stay valid (nothing here can tell which are unused); done on the next frame.
        public static AsyncOperation UnloadUnusedAssets()
        {
            AsyncOperation op = new AsyncOperation();
            AsyncOperation.Start(op);
            return op;
        }
    }
}
