// Stand-in for UnityEngine.AssetBundle: a bundle is one JSON text file of this stand-in's own format (a list of
// named assets, see AssetsFormat.cs), read directly. Assets are built on first load and shared until the
// bundle is unloaded; a file that is already loaded cannot be loaded a second time, as with the engine.
using System;
using System.Collections.Generic;
using System.IO;
using System.Text.Json;

namespace UnityEngine
{
    public sealed partial class AssetBundle : Object, IAssetSource
    {
        sealed class Entry
        {
            public string name;
            public string shortName;
            public JsonElement json;
            public Type type;
            public Object loaded;
        }

        static readonly List<AssetBundle> s_Loaded = new List<AssetBundle>();

        readonly List<Entry> m_Entries = new List<Entry>();
        string m_Path;
        string m_Folder;
        bool m_Unloaded;

        AssetBundle() { }

        string IAssetSource.folder { get { return m_Folder; } }

        // Device paths ("<dataPath>!assets/...") read from the streaming assets folder. Errors are logged and give null.
        public static AssetBundle LoadFromFile(string path)
        {
            if (string.IsNullOrEmpty(path))
            {
                Debug.LogError("AssetBundle.LoadFromFile: empty path");
                return null;
            }
            string file = Path.GetFullPath(Application.ResolvePath(path));
            if (!File.Exists(file))
            {
                Debug.LogError("Unable to open archive file: " + path);
                return null;
            }
            foreach (AssetBundle b in s_Loaded)
            {
                if (b.m_Path == file)
                {
                    Debug.LogError("The AssetBundle '" + path + "' can't be loaded because another AssetBundle with the same files is already loaded.");
                    return null;
                }
            }
            AssetBundle bundle = new AssetBundle();
            bundle.name = Path.GetFileName(file);
            bundle.m_Path = file;
            bundle.m_Folder = Path.GetDirectoryName(file);
            try
            {
                using (JsonDocument doc = JsonDocument.Parse(File.ReadAllText(file), AssetLoader.JsonOptions))
                {
                    JsonElement root = doc.RootElement;
                    JsonElement list = root;
                    if (root.ValueKind == JsonValueKind.Object && !root.TryGetProperty("assets", out list))
                    {
                        throw new FormatException("no \"assets\" list");
                    }
                    foreach (JsonElement e in list.EnumerateArray())
                    {
                        string name = AssetLoader.GetString(e, "name");
                        if (name == null) throw new FormatException("an asset without \"name\"");
                        bundle.m_Entries.Add(new Entry { name = name, shortName = AssetLoader.ShortName(name), json = e.Clone() });
                    }
                }
            }
            catch (Exception e)
            {
                Debug.LogError("Failed to read data for the AssetBundle '" + path + "': " + e.Message);
                return null;
            }
            s_Loaded.Add(bundle);
            return bundle;
        }

        public static AssetBundle[] GetAllLoadedAssetBundles() { return s_Loaded.ToArray(); }

        // ---- queries ----

        // An asset matches by its full name or by its short name (last segment without extension), ignoring case.
        Entry Find(string name, Type type)
        {
            if (name == null) return null;
            foreach (bool full in new[] { true, false })
            {
                foreach (Entry e in m_Entries)
                {
                    string key = full ? e.name : e.shortName;
                    if (string.Equals(key, name, StringComparison.OrdinalIgnoreCase) && Matches(e, type)) return e;
                }
            }
            return null;
        }

        static bool Matches(Entry e, Type type)
        {
            if (e.type == null) e.type = AssetLoader.EntryType(e.json);
            if (e.type == null) return type == typeof(Object);
            return type.IsAssignableFrom(e.type) || (e.type == typeof(GameObject) && typeof(Component).IsAssignableFrom(type));
        }

        Object Get(Entry e, Type type)
        {
            if (!e.loaded)
            {
                e.loaded = AssetLoader.Build(e.json, e.name, this);
            }
            return AssetLoader.Adapt(e.loaded, type);
        }

        bool CheckUsable()
        {
            if (!m_Unloaded) return true;
            Debug.LogError("AssetBundle '" + name + "' was unloaded; it cannot load assets any more.");
            return false;
        }

        // ---- loading ----

        public Object LoadAsset(string name) { return LoadAsset(name, typeof(Object)); }

        public T LoadAsset<T>(string name) where T : Object { return (T)LoadAsset(name, typeof(T)); }

        public Object LoadAsset(string name, Type type)
        {
            if (!CheckUsable()) return null;
            Entry e = Find(name, type ?? typeof(Object));
            return e != null ? Get(e, type ?? typeof(Object)) : null;
        }

        public Object[] LoadAllAssets() { return LoadAllAssets(typeof(Object)); }

        public T[] LoadAllAssets<T>() where T : Object
        {
            Object[] all = LoadAllAssets(typeof(T));
            T[] result = new T[all.Length];
            for (int i = 0; i < all.Length; i++) result[i] = (T)all[i];
            return result;
        }

        public Object[] LoadAllAssets(Type type)
        {
            List<Object> result = new List<Object>();
            if (!CheckUsable()) return result.ToArray();
            foreach (Entry e in m_Entries)
            {
                if (!Matches(e, type)) continue;
                Object o = Get(e, type);
                if (o != null) result.Add(o);
            }
            return result.ToArray();
        }

        public AssetBundleRequest LoadAssetAsync(string name) { return LoadAssetAsync(name, typeof(Object)); }

        // The asset is built on the next frame.
        public AssetBundleRequest LoadAssetAsync(string name, Type type)
        {
            AssetBundleRequest request = new AssetBundleRequest(() =>
            {
                Object o = LoadAsset(name, type);
                return o != null ? new[] { o } : new Object[0];
            });
            AsyncOperation.Start(request);
            return request;
        }

        // Frees the bundle; with unloadAllLoadedObjects the assets built from it are destroyed too.
        public void Unload(bool unloadAllLoadedObjects)
        {
            if (m_Unloaded) return;
            m_Unloaded = true;
            s_Loaded.Remove(this);
            foreach (Entry e in m_Entries)
            {
                if (unloadAllLoadedObjects && e.loaded) e.loaded.DestroyNow();
                e.loaded = null;
            }
        }

        // References from this bundle's assets: its own assets first, then those of the other loaded bundles.
        Object IAssetSource.ResolveAsset(string name, Type type)
        {
            Entry e = Find(name, type);
            if (e != null) return Get(e, type);
            foreach (AssetBundle b in s_Loaded)
            {
                if (b == this) continue;
                e = b.Find(name, type);
                if (e != null) return b.Get(e, type);
            }
            return null;
        }

        // Resources.UnloadAsset: a later load builds the asset again.
        internal static void Forget(Object asset)
        {
            foreach (AssetBundle b in s_Loaded)
            {
                foreach (Entry e in b.m_Entries)
                {
                    if (ReferenceEquals(e.loaded, asset)) e.loaded = null;
                }
            }
        }
    }
}
