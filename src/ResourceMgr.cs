/*
 * Loads assets from asset bundles listed in a table, caches them, and hands out pooled instances.
 * Each instance is tracked so its asset can be released once the instance is destroyed. A path is
 * looked up in resDependenciesDic; LoadAssetBundleAndTable loads and caches the dependency
 * bundles; the root asset is loaded from the cached root bundle and registered with AssetCacheMgr;
 * InstantiateObjectByRoot then clones it through the SpawnPool and records the clone against its
 * root. Async loads run as coroutines, queued by default, and share asyncLoadingList so that a
 * path is loaded only once at a time. After each scene load, a check every second releases roots
 * whose instances are gone and, past a threshold, runs the Lua, managed and Unity unused-asset
 * collections.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using DG.Tweening;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.SceneManagement;

public class ResourceMgr : MonoBehaviour
{
    /// <summary>
    /// Set only by the Instance getter, which also creates the log and pool that the loading
    /// methods rely on.
    /// </summary>
    private static ResourceMgr instance = null;
    public static ResourceMgr Instance
    {
        get
        {
            if (instance == null)
            {
                // The component sits on its own new GameObject, so its lifetime does not depend on
                // any scene object.
                instance = new GameObject("ResourceManager").AddComponent<ResourceMgr>();
                // 加载场景自动 destroy 资源管理器会置空，可能导致，该次加载过程中
                // 相关资源找不到 根对象信息
               DontDestroyOnLoad(instance.gameObject);
                // Copied once at creation; Init reads it to decide whether the bundle table is
                // loaded.
                instance.isInternalRes = Global.IsLocalRes;
                instance.log = CLR.__Log__;
                instance.pool = new SpawnPool(instance.transform);
            }

            return instance;
        }
    }

    #region    Local Resource 本地资源

    /// <summary>
    /// Once the running total of released instances goes above this, ResourceCheckTick runs a full
    /// collection.
    /// </summary>
    const int resourceUnloadMaxCount = 30; //最大释放阈值

    bool isInternalRes = false;
    ILog log;

    //对象池
    SpawnPool pool = null;

    //释放资源检查时间间隔
    WaitForSeconds resourceCheckTicker;

    /// <summary>
    /// Maps an instance ID (of a clone, or of a root handed out uninstantiated) to its root asset;
    /// ReleaseGameObjectByInstanceID uses it to untag that root.
    /// </summary>
    Dictionary<int, UnityEngine.Object> gameObjectRootDic = new Dictionary<int, UnityEngine.Object>(1024);  //GameObjectInstance , root
    /// <summary>
    /// Same keys, holding the handed-out object itself, so that ReleaseObject can tell through
    /// Unity's overloaded null check when it has been destroyed.
    /// </summary>
    Dictionary<int, UnityEngine.Object> gameObjectInstanceDic = new Dictionary<int, UnityEngine.Object>(1024); // GameObjectInstance , GameObjectInstance

    /// <summary>
    /// Memoized bundle paths under Global.AssetBundlePath, so each name is formatted only once.
    /// </summary>
    Dictionary<string, string> assetBundlePathDic = new Dictionary<string, string>(1024); // assetBundleName , AssetBundle path
    /// <summary>
    /// Memoized paths under Global.AssetBundleLuaPath.
    /// </summary>
    Dictionary<string, string> assetBundleLuaPathDic = new Dictionary<string, string>(1024); // assetBundleLuaName , AssetBundleLua path
    /// <summary>
    /// Memoized paths under Global.AssetBundlePersistentPath, checked first when loading a bundle.
    /// </summary>
    Dictionary<string, string> assetBundlePersistentPathDic = new Dictionary<string, string>(1024); // assetBundleName , AssetBundle Persistent path

    /// <summary>
    /// Each table item is stored twice, under its objectName and under its filePath, so a load path
    /// may be either one.
    /// </summary>
    Dictionary<string, AssetBundleTableItem> resDependenciesDic = new Dictionary<string, AssetBundleTableItem>();

    //ResCache
    AssetCacheMgr cacheMgr = new AssetCacheMgr();

    //release item
    List<int> removedObjectList = new List<int>(128);

    /// <summary>
    /// Live-instance count per root; when a root's count drops to zero, its cache count is given
    /// back.
    /// </summary>
    Dictionary<UnityEngine.Object, int> rootTagDic = new Dictionary<UnityEngine.Object, int>();


    /// <summary>
    /// Name of the bundle holding the asset table that Init and UpdateLoadResDataTable read.
    /// </summary>
    const string assetBundleTableName = "resourecesdatatable.telrevo"; //ab table在 ab 文件中的资源名

    /// <summary>
    /// Seconds between release checks.
    /// </summary>
    float resourceCheckTickTime = 1f;

    /// <summary>
    /// Threshold read by ResourceCheckTick; reset to the maximum after each collection.
    /// </summary>
    int resourceUnloadCount = resourceUnloadMaxCount;

    /// <summary>
    /// 队列异步加载时，如果外面的类  destroy 了 ResourceMgr
    /// 异步加载的内部回调还是会执行，强引用了destroy 的lua 「id 又 instance 到 root 的c0before」，导致内存泄露
    /// 这可能会导致 加载中的不存在的ab 加载失败，可能导致异步加载流程异常（由对象池 Inst -》 instan root ）
    /// </summary>
    bool isQueueLoad = true;

    /// <summary>
    /// Pending load coroutines, run one after another by GetLoadObjectAsyncCoroutine when
    /// isQueueLoad is set.
    /// </summary>
    Queue<IEnumerator> loadCoroutineList = new Queue<IEnumerator>();
    /// <summary>
    /// Paths whose bundle load is under way; a second request for the same path waits on the cache
    /// instead of loading again.
    /// </summary>
    HashSet<string> asyncLoadingList = new HashSet<string>();

    #endregion

    #region life

    /// <summary>
    /// With bundle resources, this reads the table that every path lookup needs, so lookups made
    /// before Init find nothing. Touching ShaderCacherMgr.Instance creates that manager here. The
    /// sceneLoaded hook is what starts release checks, so nothing is released until a scene loads
    /// after Init.
    /// </summary>
    public void Init()
    {
        if (!isInternalRes)
        {
            LoadResDataTable(assetBundleTableName);
        }

        var shaderCacher = ShaderCacherMgr.Instance;

        SceneManager.sceneLoaded += SwitchSceneLoaded;
    }



    /// <summary>
    /// Forwards the frame tick to the spawn pool.
    /// </summary>
    private void Update()
    {
        if (pool != null)
        {
            pool.Update();
        }
    }

    #region sync load

    /// <summary>
    /// Loads and instantiates once, then hands the object straight back to the pool. The instance
    /// stays recorded against its root, so the root stays cached, and a later LoadGoResourceSync of
    /// the same path can take the pooled object.
    /// </summary>
    public void PreloadGoResourceSync(string path)
    {
        GameObject go = LoadGoResourceSync(path, true);


        GcGo(go);


        return;
    }

    public GameObject LoadGoResourceSync(string path, bool isInstantiate = true, bool isActive = true)
    {
        return LoadResourceSync<GameObject>(path, isInstantiate, isActive);
    }

    /// <summary>
    /// Returns the root asset itself and records no instance, so the cache count taken by the
    /// lookup or load is held until ReleaseTexture. A given uiTexture is pointed at the result,
    /// which is null when loading fails.
    /// </summary>
    public UnityEngine.Texture LoadTextureSync(string path, UITexture uiTexture = null)
    {
        Texture texture = LoadRootObject(path) as Texture;

        if (uiTexture)
        {
            uiTexture.mainTexture = texture;
        }
        return texture;
    }

    /// <summary>
    /// Like textures, the clip is the cached root itself, and its count is given back with
    /// ReleaseAudio.
    /// </summary>
    public UnityEngine.AudioClip LoadAudioSync(string path)
    {
        return LoadRootObject(path) as AudioClip;
    }

    /// <summary>
    /// 图集 走 prefab
    /// </summary>
    /// <param name="uiSprite"> uiSprite </param>
    /// <param name="spriteName"> 图集精灵名</param>
    void LoadAtlasGoSync(UISprite uiSprite, string path, string spriteName)
    {

        // With isInstantiate false, the atlas prefab root is used directly and tagged under its
        // own instance ID.
        GameObject go = LoadResourceSync<GameObject>(path, false);
        uiSprite.atlas = go.GetComponent<UIAtlas>();
        uiSprite.spriteName = spriteName;
    }


    /// <summary>
    /// Returns null both when loading fails and when the result is not a T, because the as cast
    /// gives null.
    /// </summary>
    public T LoadResourceSync<T>(string path, bool isInstantiate, bool isActive = true) where T : UnityEngine.Object
    {

        UnityEngine.Object root = LoadRootObject(path);

        if (root != null)
        {

            return InstantiateObjectByRoot(root, path, isInstantiate, isActive) as T;
        }
        else
        {
            return null;
        }
    }

    /// <summary>
    /// Checks the cache first, and only on a miss are bundles read. Either way the cache holds one
    /// count for this request, which the caller gives back through instancing or a Release call.
    /// </summary>
    UnityEngine.Object LoadRootObject(string path)
    {
        UnityEngine.Object root = null;

        cacheMgr.GetRootObject(path, out root);
        root = root ?? LoadObjectSync(path);

        return root;
    }

    /// <summary>
    /// Fully synchronous: bundles are read from file and the asset is loaded within this frame.
    /// </summary>
    UnityEngine.Object LoadObjectSync(string rootFilePath)
    {
        string rootObjectName = null;
        string[] dependencyPaths = null;
        string _rootAssetName = null;
        AssetBundle assetBundle = LoadAssetBundleAndTable(rootFilePath, out rootObjectName, out dependencyPaths, out _rootAssetName);

        if (assetBundle == null)
        {
            return null;
        }


        UnityEngine.Object root = assetBundle.LoadAsset(_rootAssetName);

        //add root
        cacheMgr.AddRootObject(rootFilePath, root, dependencyPaths);

        // Clones copy this name in InstantiateObjectByRoot, so instances carry the table's
        // objectName.
        root.name = rootObjectName;

        return root;
    }

    #endregion

    #region async load

    /// <summary>
    /// The callback runs on a later frame with a pooled or new clone, or with null.
    /// </summary>
    public void LoadGoResourceAsync(string prefabPath, Action<UnityEngine.Object> callBack)
    {
        LoadObjectAsync(prefabPath, (rootFilePath, root) =>
        {
            if (root == null)
            {

                Debug.LogError("资源异步加载失败 prefabPath = " + prefabPath + "尝试使用同步加载");
                // Fallback for a failed async load: the root alone, instantiated once below. When
                // that fails too the callback gets null.
                root = LoadRootObject(rootFilePath);
                if (root == null)
                {
                    callBack(null);
                    return;
                }
            }

            // InstantiateObjectByRoot tags the root for the new instance.
            callBack(InstantiateObjectByRoot(root, rootFilePath, true));


            return;
        });
    }


    /// <summary>
    /// With isQueueLoad, the request joins the shared queue and another draining coroutine is
    /// started. Otherwise it runs at once, alongside any other loads.
    /// </summary>
    void LoadObjectAsync(string rootFilePath, Action<string, UnityEngine.Object> callBack)
    {
        if (isQueueLoad)
        {
            IEnumerator loadCoroutine = LoadObjectAsyncCoroutine(rootFilePath, callBack);
            loadCoroutineList.Enqueue(loadCoroutine);
            StartCoroutine(GetLoadObjectAsyncCoroutine());
        }
        else
        {
            StartCoroutine(LoadObjectAsyncCoroutine(rootFilePath, callBack));
        }
    }

    /// <summary>
    /// Handles three cases: a cached root, a path nobody is loading (load it, then read the cache),
    /// or a path another coroutine is loading (poll the cache once a frame until that load adds
    /// it). The callback gets null only when the load in the second case fails.
    /// </summary>
    IEnumerator LoadObjectAsyncCoroutine(string rootFilePath, Action<string, UnityEngine.Object> callBack)
    {
        UnityEngine.Object _root = null;

        cacheMgr.GetRootObject(rootFilePath, out _root);


        if (_root == null)
        {
            if (!asyncLoadingList.Contains(rootFilePath))
            {
                // Yielding the nested IEnumerator makes Unity run it to completion before this
                // coroutine resumes.
                yield return LoadObjectAsync(rootFilePath);
                cacheMgr.GetRootObject(rootFilePath, out _root);
                // The add in the load already counted this request: the lookup's count is given back.
                cacheMgr.RemoveRootObjectByTagCount(_root);
            }
            else
            {
                while (true)
                {
                    cacheMgr.GetRootObject(rootFilePath, out _root);
                    if (_root == null)
                    {

                        yield return null;
                    }
                    else
                    {
                        break;

                    }
                }
            }
        }


        callBack(rootFilePath, _root);
    }

    /// <summary>
    /// Marks the path as loading for the whole run so that concurrent requests wait; the mark is
    /// cleared on both the failure and the success path. Bundles are still loaded synchronously by
    /// LoadAssetBundleAndTable; only the asset load is asynchronous.
    /// </summary>
    IEnumerator LoadObjectAsync(string rootFilePath)
    {
        //ADD
        AddLoadingAsync(rootFilePath);


        string _rootObjectName = null;
        string[] _dependencyPaths = null;
        string _rootAssetName = null;
        AssetBundle _assetBundle = LoadAssetBundleAndTable(rootFilePath, out _rootObjectName, out _dependencyPaths, out _rootAssetName);

        if (_assetBundle == null)
        {
            //REMOVE
            RemoveLoadingAsync(rootFilePath);

            yield break;
        }

        AssetBundleRequest _assetBundleRequest = _assetBundle.LoadAssetAsync(_rootAssetName);
        yield return _assetBundleRequest;

        UnityEngine.Object _rootObject = _assetBundleRequest.asset;

        //add root
        cacheMgr.AddRootObject(rootFilePath, _rootObject, _dependencyPaths);

        //REMOVE
        RemoveLoadingAsync(rootFilePath);

    }

    void AddLoadingAsync(string rootFilePath)
    {
        asyncLoadingList.Add(rootFilePath);
    }

    void RemoveLoadingAsync(string rootFilePath)
    {
        asyncLoadingList.Remove(rootFilePath);
    }

    /// <summary>
    /// Waits one frame before the first dequeue, then loops forever. Each queued load runs to
    /// completion before the next is dequeued, and the loop idles a frame at a time while the queue
    /// is empty.
    /// </summary>
    IEnumerator GetLoadObjectAsyncCoroutine()
    {

        yield return null;
        while (true)
        {

            if (loadCoroutineList.Count <= 0)
            {
                yield return null;
                continue;
            }

            IEnumerator item = loadCoroutineList.Dequeue();

            yield return item;
        }
    }

    #endregion

    /// <summary>
    /// This adds one tag to the root for every object first handed out; a pooled object handed out
    /// again keeps its tag. When isInstantiate is false the root itself is returned and recorded
    /// under its own instance ID.
    /// </summary>
    UnityEngine.Object InstantiateObjectByRoot(UnityEngine.Object root, string path, bool isInstantiate, bool isActive = true)
    {

        UnityEngine.Object go = root;
        if (isInstantiate)
        {
            // Reuses a pooled object for this path when GetSpawn has one; otherwise a new clone is
            // made and registered with the pool under the path.
            go = pool.GetSpawn(path);
            if (go == null)
            {
                go = GameObject.Instantiate(root);

                pool.CacheSpawn(go, path);
            }
            else
            {
                // Only a reused object is reactivated. isActive false never deactivates it, and a
                // new clone keeps the root's active state.
                if (!((go as GameObject).activeSelf) && isActive)
                {
                    (go as GameObject).SetActive(isActive);
                }
            }
        }

        int instanceID = go.GetInstanceID();
        // The instance-to-root mapping and the root tag are recorded once per instance ID, to match
        // the single release when the instance is destroyed. The cache keeps one count for all the
        // instances of a root, released with the last of them, so the count that this load's lookup
        // added is given back for any other instance and for a pooled object handed out again.
        if (!gameObjectRootDic.ContainsKey(instanceID))
        {
            // Example: the first clone of a root takes the tag to 1 and keeps the cache count; a
            // second clone takes it to 2 and gives its count back, so the cache still holds one.
            if (TagRootObject(root, true) > 1) cacheMgr.RemoveRootObjectByTagCount(root);
            gameObjectRootDic.Add(instanceID, root);
            gameObjectInstanceDic.Add(instanceID, go);
        }
        else
        {
            cacheMgr.RemoveRootObjectByTagCount(root);
        }


        go.name = root.name;

        return go;
    }


    //1.标记计数
    //2.多个跟对象引用了相同的
    //3.一个根对象被谁引用了根释放没有被调用 
    int TagRootObject(UnityEngine.Object root, bool isAdd)
    {
        // Moves a root's live-instance count by one and returns the new count; a null root is
        // ignored and reports 0.
        if (root == null)
        {
            return 0;
        }


        int add = isAdd ? 1 : -1;

        int count = 0;
        if (rootTagDic.TryGetValue(root, out count))
        {
            count += add;

            // Example: a count of 1 released gives 0, and the entry is dropped rather than stored,
            // so a root missing from rootTagDic has no live instances.
            if (count > 0)
            {
                rootTagDic[root] = count;
            }
            else
            {
                rootTagDic.Remove(root);
            }
        }
        else
        {
            // Releasing a root that was never tagged returns -1 and is logged as an error.
            count = add;
            rootTagDic.Add(root, count);

            if (add < 0)
            {
                log.Error("error 根对象没有标记过就删除 ,检查对根对象的 标记");
            }
        }

        return count;
    }


    /// <summary>
    /// Every dependency bundle is loaded and cached before the root bundle is looked up. A
    /// dependency that fails to load is not cached, so a later call tries it again. The root bundle
    /// itself comes only from the cache.
    /// </summary>
    AssetBundle LoadAssetBundleAndTable(string rootFilePath, out string rootObjectName, out string[] dependencyPaths, out string _rootAssetName)
    {
        AssetBundleTableItem item = null;
        rootObjectName = null;
        dependencyPaths = null;
        _rootAssetName = null;

        // rootFilePath may be either an objectName or a filePath from the table, because both are
        // keys.
        if (!GetAssetBundleDependencyTable(rootFilePath, out item))
        {
            log.Error("ab资源配置没有找到 rootFilePath = " + rootFilePath);
            return null;
        }

        rootObjectName = item.objectName;
        _rootAssetName = item.assetName;


        //root dependency
        dependencyPaths = new string[item.dependenciesAssetBundleNames.Length];
        // The dependency paths are handed back to the caller, which passes them to AddRootObject
        // together with the root.
        for (int i = 0; i < item.dependenciesAssetBundleNames.Length; i++)
        {

            dependencyPaths[i] = GetAssetBundlePath(item.dependenciesAssetBundleNames[i]);

            if (string.IsNullOrEmpty(dependencyPaths[i]))
            {
                log.Error(string.Format("依赖的ab资源路径为null  依赖的ab资源名 = {0} 资源名 = {1}", item.dependenciesAssetBundleNames[i], rootObjectName));
                return null;
            }

            // Bundles already in the cache are not loaded again, because Unity refuses to load the
            // same bundle twice.
            if (cacheMgr.HasAssetBundle(dependencyPaths[i]))
            {
                continue;
            }

            AssetBundle assetBundle = LoadAssetBundle(item.dependenciesAssetBundleNames[i]);

            // A dependency that fails to load is only logged, and loading continues.
            if (assetBundle == null)
            {
                log.Error(string.Format("依赖的ab资源 为null  依赖的ab资源名 = {0} 资源名 = {1}", item.dependenciesAssetBundleNames[i], rootObjectName));
            }
            else
            {
                cacheMgr.AddAssetBundle(dependencyPaths[i], assetBundle);
            }

        }

        string path = GetAssetBundlePath(item.assetBundleName);

        AssetBundle rootAssetBundle = cacheMgr.GetAssetBundle(path);

        return rootAssetBundle;
    }

    /// <summary>
    /// Example: the name "ui" becomes "{AssetBundlePath}/ui" on the first call and comes from
    /// assetBundlePathDic after that. A null name makes TryGetValue throw.
    /// </summary>
    public string GetAssetBundlePath(string assetBundleName)
    {
        string path = null;
        if (!assetBundlePathDic.TryGetValue(assetBundleName, out path))
        {
            path = string.Format("{0}/{1}", Global.AssetBundlePath, assetBundleName);
            assetBundlePathDic.Add(assetBundleName, path);
        }

        return path;
    }

    /// <summary>
    /// Same memoization as GetAssetBundlePath, rooted at Global.AssetBundlePersistentPath.
    /// </summary>
    public string GetAssetBundlePersistentPath(string assetBundleName)
    {
        string path = null;
        if (!assetBundlePersistentPathDic.TryGetValue(assetBundleName, out path))
        {
            path = string.Format("{0}/{1}", Global.AssetBundlePersistentPath, assetBundleName);
            assetBundlePersistentPathDic.Add(assetBundleName, path);
        }

        return path;
    }

    /// <summary>
    /// Prefers the persistent copy when the file exists; if it is absent or fails to load, the
    /// bundle under AssetBundlePath is loaded instead. Returns null when both fail.
    /// </summary>
    AssetBundle LoadAssetBundle(string assetBundleName)
    {
        AssetBundle assetBundle = null;

        string persistentPath = GetAssetBundlePersistentPath(assetBundleName);
        if (System.IO.File.Exists(persistentPath))
        {
            assetBundle = AssetBundle.LoadFromFile(persistentPath);
        }

        return assetBundle ?? AssetBundle.LoadFromFile(GetAssetBundlePath(assetBundleName));

    }

    #region Release


    /// <summary>
    /// Gives back the cache count that LoadAudioSync's lookup or load took, once per load.
    /// </summary>
    public void ReleaseAudio(AudioClip audio)
    {
        if (audio == null)
        {
            log.Error("Release  null obj");
            return;
        }
        cacheMgr.RemoveRootObjectByTagCount(audio);
    }

    /// <summary>
    /// Gives back the count that LoadTextureSync took, once per load.
    /// </summary>
    public void ReleaseTexture(UnityEngine.Object obj)
    {
        if (obj == null)
        {
            log.Error("Release  null obj");
            return;
        }
        cacheMgr.RemoveRootObjectByTagCount(obj);
    }

    /// <summary>
    /// The same release, keyed by name instead of by object.
    /// </summary>
    public void ReleaseTexture(string resName)
    {
        cacheMgr.RemoveRootObjectByTagCount(resName);
    }


    /// <summary>
    /// Resources.UnloadAsset accepts only assets that are not GameObjects, so GameObject roots are
    /// skipped. Cache and tag counts are left unchanged.
    /// </summary>
    public void RemoveRootObjectCache(UnityEngine.Object rootObject)
    {
        if (!typeof(GameObject).IsAssignableFrom(rootObject.GetType()))
        {
            Resources.UnloadAsset(rootObject);
        }
    }


    /// <summary>
    /// Destruction is deferred to the end of the frame; ReleaseObject later clears the instance's
    /// records once Unity reports the object destroyed.
    /// </summary>
    public void Destroy(GameObject obj)
    {
        UnityEngine.GameObject.Destroy(obj);
    }
    public void Destroy(UnityEngine.Component obj)
    {

        UnityEngine.GameObject.Destroy(obj);
    }

    public void Destroy(UnityEngine.Texture obj)
    {
        UnityEngine.GameObject.Destroy(obj);
    }

    public void Destroy(UnityEngine.Material obj)
    {
        UnityEngine.GameObject.Destroy(obj);
    }

    #endregion

    #region check

    /// <summary>
    /// Every scene load starts another check loop; each loop runs until the manager is destroyed.
    /// </summary>
    void SwitchSceneLoaded(Scene scene, LoadSceneMode mode)
    {
        StartCoroutine(ResourceCheckTick());
    }

    /// <summary>
    /// Example: with the threshold at 30, ticks releasing 12, 10 and 9 reach 31. That triggers a
    /// collection and resets the total, and the loop waits for the collection to finish before its
    /// next tick.
    /// </summary>
    IEnumerator ResourceCheckTick()
    {
        int unloadCount = 0;
        while (true)
        {
            yield return new WaitForSeconds(resourceCheckTickTime);
            unloadCount += ReleaseObject();

            if (unloadCount > resourceUnloadCount)
            {
                unloadCount = 0;
                SetResourceUnloadCount(resourceUnloadMaxCount);
                yield return ReleaseLuaAndUnityGc();
            }
        }
    }

    /// <summary>
    /// Keys are gathered first because a dictionary cannot be changed while it is being enumerated.
    /// Returns how many instances were released.
    /// </summary>
    public int ReleaseObject()
    {
        int releaseCount = 0;
        removedObjectList.Clear();

        foreach (var item in gameObjectInstanceDic)
        {
            if (null == item.Value)
            {
                removedObjectList.Add(item.Key);
            }
        }

        releaseCount = removedObjectList.Count;
        for (int i = 0; i < removedObjectList.Count; i++)
        {
            ReleaseGameObjectByInstanceID(removedObjectList[i]);
        }
        removedObjectList.Clear();
        return releaseCount;
    }

    /// <summary>
    /// Drops both mappings and untags the root. The root's cache count is given back only when its
    /// last instance goes, matching the single count kept by InstantiateObjectByRoot.
    /// </summary>
    void ReleaseGameObjectByInstanceID(int instanceID)
    {
        UnityEngine.Object root = null;
        gameObjectRootDic.TryGetValue(instanceID, out root);

        if (root != null)
        {
            gameObjectRootDic.Remove(instanceID);
            gameObjectInstanceDic.Remove(instanceID);

            int count = TagRootObject(root, false);
            if (count == 0)
            {
                cacheMgr.RemoveRootObjectByTagCount(root);
            }
        }
        else
        {
            log.Error("没有找到释放对象的根资源对象 instanceID" + instanceID);
        }
    }

    void SetResourceUnloadCount(int count = resourceUnloadMaxCount)
    {
        resourceUnloadCount = count;
    }

    /// <summary>
    /// The Lua and managed collections run first, so objects they free are no longer referenced
    /// when UnloadUnusedAssets scans. ResourceCheckTick yields on the returned operation.
    /// </summary>
    AsyncOperation ReleaseLuaAndUnityGc()
    {
        MonoInstance<LuaSys>.Inst.GC();
        System.GC.Collect();
        return Resources.UnloadUnusedAssets();
    }

    #endregion


    #region  AB 规则表

    /// <summary>
    /// Re-reads the table from the bundle that LoadAssetBundle picks, persistent copy first.
    /// </summary>
    public void UpdateLoadResDataTable()
    {
        LoadResDataTable(assetBundleTableName);
    }

    /// <summary>
    /// If the bundle is missing, returns false and keeps the previous table, because clearing
    /// happens only after the bundle loads. Only the first AssetBundleTable is read, and an empty
    /// bundle throws on list[0]. The table asset is destroyed with allowDestroyingAssets true, and
    /// the bundle is unloaded together with its loaded assets.
    /// </summary>
    bool LoadResDataTable(string depDataName)
    {
        bool b = false;
        AssetBundle resDataBundle = LoadAssetBundle(depDataName);
        if (null == resDataBundle)
        {
            return b;
        }
        resDependenciesDic.Clear();
        AssetBundleTable[] list = resDataBundle.LoadAllAssets<AssetBundleTable>();
        UpdateDependencies(list[0]);

        GameObject.DestroyImmediate(list[0], true);

        list = null;

        resDataBundle.Unload(true);

        b = true;
        return b;
    }

    /// <summary>
    /// Example: an item with objectName "Hero" and filePath "Prefabs/Hero" is added under both
    /// keys. An item whose objectName or filePath is already a key is skipped with an error, and
    /// the first item is kept.
    /// </summary>
    void UpdateDependencies(AssetBundleTable resDataTable)
    {
        AssetBundleTableItem item = null;

        for (int i = 0; i < resDataTable.tableList.Count; i++)
        {
            item = resDataTable.tableList[i];
            if (resDependenciesDic.ContainsKey(item.objectName))
            {
                log.Error("资源规则错误 :  存在同资源名的资源" + item.filePath);
                continue;
            }
            if (resDependenciesDic.ContainsKey(item.filePath))
            {
                log.Error("资源规则错误 : 存在同路径的资源" + item.filePath);
                continue;
            }
            resDependenciesDic.Add(item.objectName, item);
            resDependenciesDic.Add(item.filePath, item);
        }
    }

    /// <summary>
    /// False when the path is neither an objectName nor a filePath in the table, including before
    /// the table has been read.
    /// </summary>
    bool GetAssetBundleDependencyTable(string filePath, out AssetBundleTableItem item)
    {
        item = null;
        return resDependenciesDic.TryGetValue(filePath, out item);
    }
    #endregion

    #region Lua 的 ab

    /// <summary>
    /// Returns the first LuaAssetBundleTable in that bundle and leaves the bundle loaded. Returns
    /// null when the bundle cannot be loaded; an empty bundle throws on list[0].
    /// </summary>
    public LuaAssetBundleTable LoadLuaAssetBundle()
    {
        AssetBundle bundle = LoadLuaAssetBundle("luadatatable.telrevo");
        if (null == bundle)
        {
            return null;
        }
        LuaAssetBundleTable[] list = bundle.LoadAllAssets<LuaAssetBundleTable>();
        return list[0];
    }

    /// <summary>
    /// Same order as LoadAssetBundle, persistent copy first, but the fallback is under
    /// Global.AssetBundleLuaPath.
    /// </summary>
    public AssetBundle LoadLuaAssetBundle(string assetBundleName)
    {
        AssetBundle assetBundle = null;

        string persistentPath = GetAssetBundlePersistentPath(assetBundleName);
        if (System.IO.File.Exists(persistentPath))
        {
            assetBundle = AssetBundle.LoadFromFile(persistentPath);
        }

        return assetBundle ?? AssetBundle.LoadFromFile(GetLuaAssetBundlePath(assetBundleName));

    }

    /// <summary>
    /// Memoized like GetAssetBundlePath, rooted at Global.AssetBundleLuaPath.
    /// </summary>
    string GetLuaAssetBundlePath(string assetBundleName)
    {
        string path = null;
        if (!assetBundleLuaPathDic.TryGetValue(assetBundleName, out path))
        {
            path = string.Format("{0}/{1}", Global.AssetBundleLuaPath, assetBundleName);
            assetBundleLuaPathDic.Add(assetBundleName, path);
        }

        return path;
    }
    #endregion

    #region Gc Res
    /// <summary>
    /// Hands the object back to the spawn pool instead of destroying it. Its instance stays
    /// recorded, so its root stays tagged while it waits in the pool, and InstantiateObjectByRoot
    /// gives back the extra count when it is handed out again.
    /// </summary>
    public void GcGo(GameObject go)
    {
        pool.GcSpawn(go);
    }

    /// <summary>
    /// The Transform and Component overloads pool the owning GameObject.
    /// </summary>
    public void GcGo(Transform trans)
    {
        GcGo(trans.gameObject);
    }

    public void GcGo(Component comp)
    {
        GcGo(comp.gameObject);
    }

    #endregion

    #region 特殊

    /// <summary>
    /// Static, so it works without Instance; logs and returns null when ShaderCacherMgr has no
    /// shader of that name.
    /// </summary>
    public static Shader FindShader(string name)
    {
        Shader shader = ShaderCacherMgr.Instance.FindShader(name);


        if (shader == null)
        {
            Debug.LogError(string.Format("find can't  shader name = {0} ", name));
        }
        return shader;
    }
    #endregion

    #endregion
}
