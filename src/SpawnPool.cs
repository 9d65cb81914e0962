/*
 * Pools GameObjects so that released instances can be handed out again instead of being recreated.
 * Objects are grouped by the file name of their path, so different folders with the same file name
 * share one list. CacheSpawn registers an object as in use and records its path in tagDic. GcSpawn
 * parks it inactive under a hidden container. GetSpawn returns an idle one with its captured local
 * transform restored. Update destroys idle entries whose timers have run out and drops keys whose
 * entries have all expired.
 */
using System;
using System.Collections.Generic;
using System.IO;
using UnityEngine;

public class SpawnPool
{
    /// <summary>
    /// Y coordinate that parked objects are moved to.
    /// </summary>
    private const float MAX = 20000f;
    /// <summary>
    /// Only the initial capacity of pool.
    /// </summary>
    private const int SPAWN_COUNT = 200;

    private Dictionary<string, List<SpawnItem>> pool = new Dictionary<string, List<SpawnItem>>(SPAWN_COUNT);
    /// <summary>
    /// Maps instance ID to full path. Entries are added only by CacheSpawn; GcSpawn and RemoveSpawn
    /// depend on finding an object here.
    /// </summary>
    private Dictionary<int, string> tagDic = new Dictionary<int, string>();

    private Transform tran;

    /// <summary>
    /// Scratch lists reused across Update calls, because pool cannot be changed while it is being
    /// enumerated.
    /// </summary>
    private List<string> removeKey = new List<string>();

    List<SpawnItem> _removeList = new List<SpawnItem>();
    static Predicate<SpawnItem> gcg;

    public SpawnPool(Transform tran)
    {
        // The container is inactive, so every object parked under it is inactive in the hierarchy.
        GameObject go = new GameObject("SpawnPool");
        go.transform.parent = tran;
        go.SetActive(false);
        this.tran = go.transform;
    }

    /// <summary>
    /// 进行缓存管理
    /// </summary>
    public void Update()
    {
        int count = 0;
        foreach (var item in pool)
        {
            count = 0;
            for (int i = 0; i < item.Value.Count; i++)
            {
                
                if (item.Value[i].TimeOut())
                {
                    _removeList.Add(item.Value[i]);
                    count++;
                }
            }
            // A key is dropped only when every entry has timed out. For example, 3 entries with 3
            // expired drops the key. An empty list also matches, because 0 equals 0.
            if (item.Value.Count == count)
                removeKey.Add(item.Key);          
        }

        for (int i =_removeList.Count-1;i>=0;i--)
        {
            // Logs entries whose object is already null, then removal still runs.
            if (_removeList[i].go == null)
            {
                Debug.LogError("基佬说把东西还给我 "+ _removeList[i].goName);
            }

            RemoveSpawn(_removeList[i]);

        }
        for (int i =0;i<removeKey.Count;i++)
        {
            pool.Remove(removeKey[i]);
        }
        _removeList.Clear();
        removeKey.Clear();
    }

    public void ShutDown()
    {
        foreach (var kv in pool)
        {
            // Destroys in-use entries as well as idle ones.
            foreach (var item in kv.Value)
            {
                UnityEngine.Object.Destroy(item.go);
            }
        }
        pool.Clear();
        tagDic.Clear();
    }

    public void CacheSpawn(UnityEngine.Object obj, string path)
    {
        // Non-GameObject assets are ignored. For an instance ID, the first path recorded wins.
        if (!typeof(GameObject).IsAssignableFrom(obj.GetType()))
        {
            return;
        }

        GameObject _go = obj as GameObject;
        
        string name = Path.GetFileName(path);
       

        List<SpawnItem> list = null;
        SpawnItem item = null;
        int insID = _go.GetInstanceID();
        if (!tagDic.ContainsKey(insID))
            tagDic.Add(insID, path);

        // Reuses the idle entry for this same object if there is one, otherwise adds a new entry.
        // ReUse then marks it in use and restarts its timer.
        if (pool.TryGetValue(name, out list))
        {
            item = list.Find(
                 delegate (SpawnItem item_)
                 {
                     return item_.go == _go && !item_.isUse;
                 });

            if (item == null)
            {
                item = new SpawnItem(_go);
                list.Add(item);
            }
        }
        else
        {
            list = new List<SpawnItem>();
            item = new SpawnItem(_go);
            list.Add(item);
            pool.Add(name, list);
        }
        item.ReUse();
    }

    /// <summary>
    /// Returns null when no idle entry with a live object exists. The returned object is still
    /// under the hidden container and inactive, so the caller must reparent and activate it.
    /// </summary>
    public GameObject GetSpawn(string path)
    {
        List<SpawnItem> list = null;
        string pathKey = Path.GetFileName(path);
        GameObject go = null;
        if (pool.TryGetValue(pathKey, out list))
        {
            if (list.Count > 0)
            {
                SpawnItem item = list.Find(
                    delegate (SpawnItem item_)
                    {
                        return !item_.isUse && item_.go!=null;
                    });
                if (item != null)
                {
                    item.ResetPos();
                    go = item.go;
                    item.ReUse();
                }
            }
        }
        return go;
    }

    public void GcSpawn(GameObject go)
    {
        List<SpawnItem> list = null;
        int id = go.GetInstanceID();
        string path = null;
        if(!tagDic.TryGetValue(id,out path))
        {
            Debug.LogError("基佬说这个不是亲生的，我不收!!! name "+ go.name);
            return;
        }
        string name = Path.GetFileName(path);
        if (pool.TryGetValue(name, out list))
        {
            SpawnItem item = list.Find(
                 delegate (SpawnItem item_)
                 {
                     return item_.go == go && item_.isUse;
                 });

            // Having no in-use entry means the object was already returned or never marked in use;
            // its idle entry is reused, or a new one added, so it is still parked with one entry.
            if (item == null)
            {
                item = list.Find(
                     delegate (SpawnItem item_)
                     {
                         return item_.go == go;
                     });
                if (item == null)
                {
                    item = new SpawnItem(go);
                    list.Add(item);
                }
               Debug.LogError("基佬说不可能会进来这里的!!你是不是多次回收了!!! go name = " +go.name);
            }
            // Deactivates the object, moves it under the container at height MAX, and restarts its
            // timer.
            item.UnUse(tran);
        }
        else
        {
            // The key is missing, for example after Update dropped it. The new entry starts idle,
            // but the object is not passed through UnUse, so it keeps its parent and active state.
            list = new List<SpawnItem>();
            SpawnItem item = new SpawnItem(go);
            list.Add(item);
            pool.Add(name, list);
            Debug.LogError("基佬说不可能会进来这里的!!");
        }
        
    }

    void RemoveSpawn(SpawnItem item)
    {
        // Destroys and unlinks the entry only when its path is known and its key still exists.
        int insID = item.go.GetInstanceID();
        string path = null;

        if (!tagDic.TryGetValue(insID, out path))
            return;
        string pathKey = Path.GetFileName(path);
        List<SpawnItem> list = null;
        if (pool.TryGetValue(pathKey, out list))
        {
            UnityEngine.Object.Destroy(item.go);
            list.Remove(item);
        }

    }

    /// <summary>
    /// Holds the object, its local transform captured when the entry was created, an in-use flag,
    /// and an expiry time.
    /// </summary>
    public class SpawnItem
    {
        private Vector3 pos;
        private Quaternion quat;
        private Vector3 scale;
        private float duration;
        public string goName;
        public bool isUse = false;
        public GameObject go;
        public SpawnItem(GameObject go)
        {
            this.go = go;
            pos = go.transform.localPosition;
            scale = go.transform.localScale;
            quat = go.transform.localRotation;
            isUse = false;
            goName = go.name;
            SetTime();
        }

        private void SetTime()
        {
            float intervalTime = 300;
            // Expiry is 300 seconds of Time.time from now. For example, SetTime at t=10 gives
            // duration 310.
            duration = Time.time + intervalTime;
        }

        public bool TimeOut()
        {
            // In-use entries never expire. An idle entry with duration 310 times out from t just
            // over 310.
            return !isUse && (duration - Time.time < 0);
        }

        public void ResetPos()
        {
            go.transform.localPosition = pos;
            go.transform.localScale = scale;
            go.transform.localRotation = quat;
        }

        public void ReUse()
        {
            isUse = true;
            SetTime();
        }

        public void UnUse(Transform parent)
        {
            isUse = false;
            // Runs only while the object is active, so the call is effectively SetActive(false).
            if (go.activeSelf)
                go.SetActive(!go.activeSelf);
            go.transform.parent = parent;
            // Sets the world position, not the local one.
            go.transform.position = new Vector3(0, MAX, 0);
            SetTime();
        }

    }
}
