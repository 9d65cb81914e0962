/*
 * Describes the build-time index of asset bundles as serializable data. Each AssetBundleTableItem
 * records one asset, its bundle, and the bundle names it depends on. AssetBundleTable is a
 * ScriptableObject that holds the list of items.
 */
using UnityEngine;
using System;
using System.Collections.Generic;

[Serializable]
public class AssetBundleTableItem {

    //资源名字，给游戏逻辑层调用的
    [SerializeField]
    public string objectName;

    //资源名字，给游戏逻辑层调用的
    [SerializeField]
    public string assetName;

    //是否场景资源
    [SerializeField]
    public bool isUnityScene;

    //资源的物理路径信息
    [SerializeField]
    public string filePath;

    //ab包名
    [SerializeField]
    public string assetBundleName;

    //依赖的ab包名字
    [SerializeField]
    public string[] dependenciesAssetBundleNames;

    /// <summary>
    /// Stored as a plain string. Nothing in this file computes or checks it.
    /// </summary>
    [SerializeField]
    public string md5;

}


public class AssetBundleTable: ScriptableObject {

    //资源独立打包的时候单个来打包
    public List<AssetBundleTableItem> tableList;

}
