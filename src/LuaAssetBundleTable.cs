/*
 * Serializable index of Lua asset bundles. Each item names an asset, its file path and its bundle,
 * and the ScriptableObject holds the list. Unlike the general table, items record no scene flag
 * and no dependencies.
 */
using UnityEngine;
using System;
using System.Collections.Generic;

[Serializable]
public class LuaAssetBundleTableItem {

    //资源名字，给游戏逻辑层调用的
    [SerializeField]
    public string objectName;

    //资源名字，给游戏逻辑层调用的
    [SerializeField]
    public string assetName;

    //资源的物理路径信息
    [SerializeField]
    public string filePath;

    //ab包名
    [SerializeField]
    public string assetBundleName;

    /// <summary>
    /// Stored as a plain string. Nothing in this file computes or checks it.
    /// </summary>
    [SerializeField]
    public string md5;

}


public class LuaAssetBundleTable : ScriptableObject {
 
    //资源独立打包的时候单个来打包
    public List<LuaAssetBundleTableItem> tableList;
}
