/*
 * Reference-counts root objects loaded from asset bundles, keyed both by file path and by the
 * object itself, and tracks how many cached roots depend on each cached bundle. AddRootObject
 * registers a root with a count of one and raises useCount on each dependency bundle already
 * cached. Each GetRootObject hit raises the root's count, and RemoveRootObjectByTagCount lowers
 * it. At zero, RemoveRootObject drops both dictionary entries, notifies ResourceMgr and lowers the
 * dependency useCounts. Bundles must be added through AddAssetBundle before any root that depends
 * on them, or that dependency is logged and not counted. Nothing here removes a bundle entry.
 */
using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// 资源缓存管理类
/// </summary>
public class AssetCacheMgr {

    //缓存资源的字典
    private Dictionary<string, UnityEngine.Object> rootObjectsCacheDic = new Dictionary<string, UnityEngine.Object>();
    //缓存资源依赖ab包名字的字典
    private Dictionary<UnityEngine.Object, ObjectData> rootObjectDataCacheDic = new Dictionary<UnityEngine.Object, ObjectData>();
    //缓存ab包的字典
    private Dictionary<string, AssetBundleData> assetBundleCacheDic = new Dictionary<string, AssetBundleData>();


    //缓存资源依赖的ab包信息
    private class ObjectData {

        internal readonly string filePath;

        internal readonly string[] dependencyPaths;

        /// <summary>
        /// Starts at 1 for the registering call. Each cache hit adds one, and the root is released
        /// once this drops to 0 or below.
        /// </summary>
        internal int tagCount;

        public ObjectData(string path, string[] dependency) {
            this.tagCount = 1;
            this.filePath = path;
            this.dependencyPaths = dependency;
        }
    }

    //缓存assetbundle信息
    private class AssetBundleData {

        /// <summary>
        /// Counts the cached roots that list this bundle as a dependency. It starts at 0 when the
        /// bundle is added.
        /// </summary>
        internal int useCount;

        internal readonly string assetBundleFilePath;

        internal readonly AssetBundle ab;

        public AssetBundleData(string path,AssetBundle ab) {
            assetBundleFilePath = path;
            this.ab = ab;
            useCount = 0;
        }
    }


    //缓存资源对象
    //增加对象的时候，个assetbundle增加依赖，以后可以从ab里面加载资源
    public void AddRootObject(string filePath,Object root,string[] dependencyPath) {
        // A path that is already cached is ignored entirely: its count is not raised and its
        // dependencies are not touched.
        if (!rootObjectsCacheDic.ContainsKey(filePath)) {
            rootObjectsCacheDic.Add(filePath, root);
            // The object itself is the key here, so one object must not be cached under a second
            // path. Dictionary.Add throws on the duplicate key.
            rootObjectDataCacheDic.Add(root, new ObjectData(filePath,dependencyPath));
            string s;
            AssetBundleData abData = null;
            // dependencyPath must be non-null, because its Length is read. An empty array
            // registers no dependencies.
            for (int i = 0; i < dependencyPath.Length; i++) {
                s = dependencyPath[i];
                if (assetBundleCacheDic.TryGetValue(s, out abData)) {
                    abData.useCount++;
                }
                else {
                    CLR.__Log__.Error(string.Format("资源{0} 的依赖ab资源 {1} 不存在 ", filePath, s));
                }
            }

        }
     
    }

    //加载资源的时候，对资源的引用又增加1
    public bool GetRootObject(string path, out UnityEngine.Object root) {
        root = null;
        // Null or empty paths report a miss and leave root null.
        if (path.IsNullOrEmpty())
        {
            return false;
        }
        rootObjectsCacheDic.TryGetValue(path, out root);
        if(root!=null)
        {
            ObjectData objData = null;
            rootObjectDataCacheDic.TryGetValue(root, out objData);
            if(objData==null)
            {
                CLR.__Log__.Error("有缓存资源，没信息..这是bug ");
            }
            else
            {
                // Worked example: after AddRootObject the count is 1, and two hits make it 3, so
                // three removals are needed before the object is released.
                objData.tagCount++;
            }
        }
        // The second lookup supplies the return value and sets root again. A root found without
        // its data entry is still returned as true.
        return rootObjectsCacheDic.TryGetValue(path, out root);
    }

    //加载资源的时候，对资源防止报错，
    public bool RemoveRootObjectByTagCount(string rootName){
        UnityEngine.Object root=null;
        // A plain lookup: GetRootObject would raise the count this call is meant to lower.
        if (!rootName.IsNullOrEmpty()) rootObjectsCacheDic.TryGetValue(rootName, out root);
        // An empty or unknown name reaches the overload with null, which returns false.
        return RemoveRootObjectByTagCount(root);
    }
    //资源销毁的时候，对象的引用减少1
    public bool RemoveRootObjectByTagCount(UnityEngine.Object obj) {
        bool isReleased = false;
        ObjectData tempData=null;
        if (obj == null) {
            return isReleased;
        }
        if (rootObjectDataCacheDic.TryGetValue(obj,out tempData)){
            // Pre-decrement: a count of 1 becomes 0 here and triggers release in this call.
            if(--tempData.tagCount<=0){
                RemoveRootObject(obj,tempData);
                isReleased = true;
            }
        }
        return isReleased;
    }


    //当资源引用为0的时候，销毁resourctemanager里面的资源引用计数，也是资源被删除的地方
    private void RemoveRootObject(Object obj,ObjectData objData){
        // Both dictionary entries go before ResourceMgr is notified. Dependency bundles whose
        // entries have since disappeared are skipped when lowering counts.
        rootObjectsCacheDic.Remove(objData.filePath);
        rootObjectDataCacheDic.Remove(obj);
        ResourceMgr.Instance.RemoveRootObjectCache(obj);
        AssetBundleData tempData=null;
        for (int i = 0; i < objData.dependencyPaths.Length; i++) {
            if (assetBundleCacheDic.TryGetValue(objData.dependencyPaths[i], out tempData))
            {
                tempData.useCount--;
            }
        }
    }


    //缓存ab包信息
    public bool HasAssetBundle(string filePath) {
        return assetBundleCacheDic.ContainsKey(filePath);
    }

    public void AddAssetBundle(string filePath, AssetBundle assetbundle) {
        // A second bundle under an existing path is dropped, and the first one stays cached.
        if(!HasAssetBundle(filePath)) {
            assetBundleCacheDic.Add(filePath, new AssetBundleData(filePath,assetbundle));
        }
    }

    public AssetBundle GetAssetBundle(string path) {
        AssetBundleData data=null;
        assetBundleCacheDic.TryGetValue(path, out data);
        // Returns null for an unknown path.
        return data != null ? data.ab : null;
    }
}
