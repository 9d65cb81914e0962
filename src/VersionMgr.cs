/*
 * Singleton that brings downloaded resources up to date with a server. StartCheckVersion fixes the
 * server URL and fetches the server's key-value version table. That table is compared with the
 * local copy to list relative paths missing from the persistent folder. After the size prompt is
 * confirmed, OnDownloadUpdateFile fetches the files one by one, then stores the server table and
 * refreshes ResourceMgr. The setters of versionState and updateListIndex report state text,
 * progress and completion through the public callbacks.
 */
using UnityEngine;
using System;
using System.Collections.Generic;
using System.IO;
public class VersionMgr {
	
	
	enum VersionState
	{
		None = 0,
		GetVersion,				//	获取远程版本
		DownConfig,				//	获取配置文件
		CheckDiff,				//	比较差异
		DownloadFull,			//	下载文件
		Error,					//	错误状态
		Finish,					//	完成
		App,
	
	}
	
	enum VersionType
	{
		None = 0,
		App ,
		Download,
	}
	
	private VersionState mVersionState;
	
	/// <summary>
	/// Every assignment, even of the same state, pushes the state text to UpdateVersionStateBack,
	/// and assigning Finish also raises UpdateVersionFinishBack.
	/// </summary>
	VersionState versionState{
		get{
			return mVersionState;
		}
		set{
			mVersionState = value;
			if( UpdateVersionStateBack != null ) UpdateVersionStateBack( versionStateStr );
			
			if(mVersionState == VersionState.Finish && UpdateVersionFinishBack != null) UpdateVersionFinishBack();
		}
	}
	
	string versionStateStr {
		get{
			switch( versionState)
			{
				case VersionState.None:
					return None;
				case VersionState.GetVersion:
					return GetVersion;
				case VersionState.DownConfig:
					return DownConfig;
				case VersionState.CheckDiff:
					return CheckDiff;
				case VersionState.DownloadFull:
					return DownloadFull;
				case VersionState.Error:
					return Error;
				case VersionState.Finish:
					return Finish;
				case VersionState.App:
					return App;
				default:
					return Finish;
			}
		}
	}
	
	
	const string None = "正在更新中";
	const string GetVersion = "获取游戏版本信息";
	const string DownConfig = "下载配置";
	const string CheckDiff = "比较差异";
	const string DownloadFull = "下载文件";
	const string Error = "更新失败，请检查网络连接状态";
	const string Finish = "更新完成";
	const string App = "重新下载包体";
	
	
	int mUpdateListIndex;
	
	/// <summary>
	/// Setting the index reports a 1-based position only while it is inside the list: with 3 files,
	/// 2 reports 3/3 and 3 reports nothing.
	/// </summary>
	int updateListIndex
	{
		get{
			return mUpdateListIndex;
		}
		set{
			mUpdateListIndex = value;
			if( UpdateDownFileBack != null && updateListIndex < updateList.Count)
			{
				UpdateDownFileBack(updateListIndex + 1,updateList.Count);
			}
		}
	}

	string serverUrl = "http://192.168.1.30:8080/resourcefile/";

	/// <summary>
	/// Failure budget that both download callbacks check before anything else.
	/// </summary>
	const int DELAY_COUNT_LIMIT = 5;
	List<string> updateList;
		
	
	
	public CAction<int,int>UpdateDownFileBack = null; 
	public CAction UpdateVersionFinishBack = null;
	
	public CAction<string>UpdateVersionStateBack = null;

	public CAction<string>SetFileSize = null;
	
	private static VersionMgr instance = null;
	
	public VersionMgr(){ }
	
	public static VersionMgr Instance{

		get{
			if(instance == null)
			{
				instance = new VersionMgr();
				instance.downloadMgr = new DownloadMgr();
			}
			return instance;
		}
	}
	
	public void StartCheckVersion()
	{
		string url = Config.GetStr("resUrl",string.Empty);
		// A missing or empty resUrl setting keeps the built-in server URL.
		serverUrl = (string.IsNullOrEmpty(url) || url.Length == 0)?serverUrl:url;
		// Ends the base with a slash, so table and file names are added beneath it.
		serverUrl += (Global.ResUpdateFile + "/");
		CheckVersionType(VersionType.Download);
	}
	
	void CheckVersionType(VersionType type,string url = "")
	{
		switch(type)
		{
			case VersionType.App:
				Application.OpenURL(url);
			break;
			case VersionType.None:
				versionState = VersionState.Finish;
			break;
			case VersionType.Download:
				downloadCount=0;
				DownloadVersionTable();
				
			break;
		}
	}
	
	DownloadMgr downloadMgr;
	int downloadCount = 0;
	/// <summary>
	/// 下载最新的version文件 
	/// </summary>
	void DownloadVersionTable()
	{
		versionState = VersionState.DownConfig;
		string newestVersionUrl = Path.Combine(serverUrl, Global.VERSION_DATA_TABLE);
		downloadMgr.Download( newestVersionUrl,new CAction<WWW>( DownloadVersionTableBack),1f);
	}

	private byte[] versionDataTableByte;
	
	/// <summary>
	/// 下载最新version文件回调  .得到下载列表
	/// </summary>
	/// <param name="www">Www.</param>
	void DownloadVersionTableBack ( WWW www  )
	{
		// The limit is tested before the result, so once five retries have been used, the next
		// callback ends in Error whatever it received.
		if(downloadCount >= DELAY_COUNT_LIMIT)
		{
			versionState = VersionState.Error;
			return;
		}
		if(www == null)
		{
			downloadCount ++;
			DownloadVersionTable();
			return;
		}
		// The raw bytes are kept so this same table can be written to disk once every listed file
		// has arrived.
		versionDataTableByte = www.bytes;
		Dictionary<string,string> serverVersionDataTable = Util.IniParser(www.text.Split( new char[]{'\n'} ));
		
		www.Dispose();
        www = null;

		// A server version of 0 opens the table's openUrl instead and stops here with state App.
		if(serverVersionDataTable["version"] == "0")
		{
            CheckVersionType(VersionType.App, serverVersionDataTable["openUrl"]);
            versionState = VersionState.App;
			return;
		}
		else
		{
			Dictionary<string,string> clientVersionDataTable = GetVersionFileDataTable();
            string resSize = string.Empty;
            if (clientVersionDataTable != null)
			{
                string newVersion = clientVersionDataTable["version"];
				//比较版本 
                if (CheckVersion(newVersion, serverVersionDataTable["version"]))
				{ //服务器版本较大	 得到更新列表 
					
					GetUpdateFileList( serverVersionDataTable ,out updateList,out mResVersion ,out resSize);
				}
				else
				{ //客户端版本不低于服务器 按本地版本文件检查缺失资源
                    GetUpdateFileList(clientVersionDataTable, out updateList, out mResVersion, out resSize);
				}
			}
			else
			{ //客户端没有资源文件 得到本地文件为空的资源列表
				GetUpdateFileList( serverVersionDataTable ,out updateList,out mResVersion ,out resSize);
			}
            // Resetting the index reports 1/N to the view when the list is not empty, and the
            // failure count starts again for the file downloads.
            updateListIndex = 0;
            downloadCount = 0;
            versionState = VersionState.DownloadFull;

            // With files to fetch, the state stays DownloadFull and waits for the player's
            // confirmation. An empty list, or no SetFileSize listener, finishes at once.
            if (updateList.Count > 0 && SetFileSize !=null)
			{
				SetFileSize(resSize);
			}
			else
			{
				versionState = VersionState.Finish;
			}
		}
	
	}
	/// <summary>
	/// Returns true only when newVersion is higher, and a segment that fails to parse counts as 0.
	/// Example: 1.2 against 1.10 compares 1 with 1, then 2 with 10, and returns true.
	/// </summary>
	bool CheckVersion(string origVersion,string newVersion)
	{
		// Segment by segment, a missing segment counting as 0 (1.2.3 < 2.0).
		string[] origs = origVersion.Split('.');
		string[] news = newVersion.Split('.');
		for(int i = 0; i < Math.Max(origs.Length, news.Length); i++)
		{
			int origInt = 0;
			int newInt = 0;
			if(i < origs.Length) Int32.TryParse( origs[i],out origInt );
			if(i < news.Length) Int32.TryParse( news[i],out newInt );
			if(origInt != newInt) return origInt < newInt;
		}
		return false;
	}
	
	/// <summary>
	/// Entries other than version, resSize and openUrl map names to relative paths. An entry is
	/// listed when its path does not exist under the persistent folder.
	/// </summary>
	void GetUpdateFileList(Dictionary<string,string> versionFileDic,out List<string>fileList,out string resVersion,out string resSize)
	{
		versionState = VersionState.CheckDiff;
		
		fileList = new List<string>();
			
		resVersion = versionFileDic["version"];

		
		if(versionFileDic.ContainsKey("resSize"))
		{
			resSize = versionFileDic["resSize"];
		}
		else
		{
			resSize = "0.0 KB";
		}
		
		string resPath; 
		
		foreach( var pair in versionFileDic )
		{
			if( string.IsNullOrEmpty(pair.Value) ) continue;	//	未变化文件不用检查 
			
			resPath = Path.Combine(Global.AssetBundlePersistentPath,pair.Value);
			
			// The metadata keys are filtered only among missing paths; their values are not meant
			// to be downloaded.
			if( !File.Exists(resPath) )
			{
				if(pair.Key.Equals("openUrl")) continue;
				if(pair.Key.Equals("version")) continue;
				if(pair.Key.Equals("resSize")) continue;
				// Paths that resolve outside the persistent folder, for example through ..
				// segments, are never listed.
				if(!IsUnderPersistentPath(resPath)) continue;
				fileList.Add(pair.Value);
			}
		}

	}

	
	/// <summary>
	/// Both paths are made absolute. The trailing separator keeps a sibling such as .../Bundles2
	/// from matching a root of .../Bundles. Any exception from path handling counts as outside.
	/// </summary>
	private static bool IsUnderPersistentPath(string path)
	{
		try
		{
			string basePath = Global.AssetBundlePersistentPath;
			string root = Path.GetFullPath(string.IsNullOrEmpty(basePath) ? "." : basePath);
			string separator = Path.DirectorySeparatorChar.ToString();
			if(!root.EndsWith(separator)) root += separator;
			string full = Path.GetFullPath(path);
			return full.StartsWith(root, StringComparison.Ordinal);
		}
		catch(Exception)
		{
			return false;
		}
	}

	Dictionary<string,string> GetVersionFileDataTable()
	{
		string dataTableFilePath = Path.Combine(Global.AssetBundlePersistentPath,Global.VERSION_DATA_TABLE);
		
		var versionFileTableDic = Util.IniParser(dataTableFilePath);
		// An unreadable or empty local table comes back as null, which makes the server table the
		// source of the file list.
		if(versionFileTableDic == null || versionFileTableDic.Count == 0) return null;
		return versionFileTableDic;
	}

	/// <summary>
	/// Looks in the persistent folder first. If the file is missing, isInterior falls back to the
	/// packaged AssetBundlePath; otherwise null is returned.
	/// </summary>
	private AssetBundle LoadAssetBundle(string resName, bool isInterior = true)
	{
		string resPath = Path.Combine(Global.AssetBundlePersistentPath, resName);

		if (!File.Exists(resPath))
		{
			if(isInterior)
			{
				resPath = Path.Combine(Global.AssetBundlePath, resName);
			}
			else
			{
				return null;
			}
		}
		return AssetBundle.LoadFromFile(resPath);
	}

	public void OnDownloadUpdateFile()
	{
		DownloadUpdateFile();
	}

	
	string mResVersion;
	
	void DownloadUpdateFile(float delay = 0)
	{
		// Past the last file, the server table bytes are written, so the local table changes only
		// after every file is stored. ResourceMgr then reloads its table and Finish is raised.
		if(updateListIndex >= updateList.Count)
		{
			string versionFilePath = Path.Combine( Global.AssetBundlePersistentPath,Global.VERSION_DATA_TABLE);
			
			WriteUpdateFile(versionFilePath,versionDataTableByte);

            ResourceMgr.Instance.UpdateLoadResDataTable();
            versionState = VersionState.Finish;
			return;
		}

		string resName = updateList[ updateListIndex ];
		
		string resUrl = string.Format("{0}/{1}/{2}",serverUrl, mResVersion, resName);
		
		downloadMgr.Download(resUrl,new CAction<WWW>( DownloadUpdateFileBack),delay);
	}
	
	void DownloadUpdateFileBack( WWW www )
	{
		if(downloadCount >= DELAY_COUNT_LIMIT)
		{
			versionState = VersionState.Error;
			return;
		}
		// The state text switches to Error while the same file is retried after one second.
		if(www == null)
		{
			versionState = VersionState.Error;
			downloadCount ++;
			DownloadUpdateFile(1f);
			return;
		}

		
		string resName = updateList[ updateListIndex ];
		string resPath = Path.Combine( Global.AssetBundlePersistentPath,resName);

		// Checked again before writing, so a listed name cannot write outside the persistent
		// folder.
		if( !IsUnderPersistentPath(resPath) )
		{
			versionState = VersionState.Error;
			return;
		}
		
		if( WriteUpdateFile(resPath,www.bytes) )
		{
			// Advancing the index reports progress before the next file is requested without
			// delay.
			updateListIndex ++;
            DownloadUpdateFile(0f);
		}
		else
		{
			// downloadCount is reset only when the version table is processed, so download and
			// write failures share one budget of five across the whole list.
			downloadCount ++;
			DownloadUpdateFile(1f);
		}
	}
	
	bool WriteUpdateFile(string path,byte [] content)
	{
		try
		{
			string directoryPath = Path.GetDirectoryName(path);
			
			Debug.LogError(directoryPath);
			Debug.LogError(path);
			
			if( !Directory.Exists(directoryPath))
			{
				Directory.CreateDirectory(directoryPath);
			}


			using(FileStream fsFile = new FileStream(path, FileMode.Create))
			{
				fsFile.Write(content,0,content.Length);
				fsFile.Flush();
			}
			return true;
		}
		catch(Exception e)
		{
			Debug.LogError("write  file  exception " + e.ToString());
		}
		return false;
	}




}
