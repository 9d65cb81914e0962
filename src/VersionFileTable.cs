/*
 * Serialisable data for a version table: the version string plus, for each entry, an object name,
 * a hash and an asset bundle name.
 */
using System.Collections.Generic;
using UnityEngine;

[System.Serializable]
public class VersionFileTableItem {
	
	[SerializeField] public string objectName;
	[SerializeField] public string md5;
	[SerializeField] public string assetBundleName;
}



public class VersionFileTable : ScriptableObject
{
	public List<VersionFileTableItem> tableList;  
	public string version;

	/// <summary>
	/// Keeps the digits once the dots are removed, so 1.2.3 gives 123; any other character makes
	/// Int32.Parse throw.
	/// </summary>
	public int versionInt {
		get{ return System.Int32.Parse(version.Replace(".", string.Empty)); }
	}
}
