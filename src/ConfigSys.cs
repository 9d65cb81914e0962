/*
 * Loads one JSON file of configuration tables asynchronously and turns each row into an IConfig
 * object. Rows are indexed by table cid and then by row id in static maps shared by all instances.
 * Every lookup returns null or default until a conversion has finished. Callbacks passed to Load
 * are collected and fire once when the load ends, whether or not it succeeded.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using PrineTia;
[SingletonAttribute]
[InjectFlag(isSingleton = true, key = typeof(IConfigSys))]
public class ConfigSys : Instance<ConfigSys>, IConfigSys, IRelease, IDisposable
{
	/// <summary>
	/// Table cid, then row id, then row object.
	/// </summary>
	private static readonly Dictionary<int, Dictionary<int, IConfig>> _cMaps = new Dictionary<int, Dictionary<int, IConfig>>();
	/// <summary>
	/// Set only at the end of a successful Convert.
	/// </summary>
	private static bool _G_LOADED = false;
	/// <summary>
	/// Callbacks waiting for the current load to end.
	/// </summary>
	private static event CAction DE_Loaded = null;
	
	protected ConfigSys()
	{

	}
	
	/// <summary>
	/// Returns the first row, in Dictionary enumeration order, that passes the condition. With no
	/// condition it returns the first row.
	/// </summary>
	public IConfig GetConfig(int cid, RAction<IConfig, bool> condition)
	{
		if (_G_LOADED == false)
		{
			return null;
		}
		if (_cMaps.ContainsKey(cid))
		{
			var _map = _cMaps[cid];
			if (_map.Count > 0)
			{
				var ator = _map.GetEnumerator();
				while (ator.MoveNext())
				{
					if (condition != null)
					{
						if (!condition(ator.Current.Value))
						{
							continue;
						}
					}
					return ator.Current.Value;
				}
			}
		}
		return null;
	}
	
	public IConfig GetConfig(int cid, int id)
	{
		if (!_G_LOADED)
		{
			return null;
		}
		if (_cMaps.ContainsKey(cid))
		{
			var _map = _cMaps[cid];
			if (_map.Count > 0)
			{
				if (_map.ContainsKey(id))
				{
					return _map[id];
				}
			}
		}
		return null;
	}

	/// <summary>
	/// Skips null rows and rows that are not T. Returns null when not loaded, or when the cid is
	/// unknown or the table is empty. Returns an empty list when rows exist but none match.
	/// </summary>
	public List<T> GetConfigs<T>(int cid, RAction<T, bool> condition = null) where T : IConfig
	{
		if (_G_LOADED == false)
		{
			return null;
		}
		if (_cMaps.Count > 0)
		{
			if (_cMaps.ContainsKey(cid))
			{
				var _map = _cMaps[cid];
				if (_map.Count > 0)
				{
					List<T> _list = new List<T>();
					var ator = _map.GetEnumerator();
					while (ator.MoveNext()) {
						if (ator.Current.Value != null) {
							if (ator.Current.Value is T) {
								var ss = (T) ator.Current.Value;
								if (condition == null || condition(ss)) {
									_list.Add(ss);
								}
							}
						}
					}
					return _list;
				}
			}
		}
		return null;
	}
	
	public T GetConfig<T>(int cid, RAction<T, bool> condition) where T : IConfig
	{
		if (!_G_LOADED)
		{
			return default(T);
		}
		if (_cMaps.Count > 0)
		{
			if (_cMaps.ContainsKey(cid))
			{
				var _map = _cMaps[cid];
				if (_map.Count > 0)
				{
					var _ator = _map.GetEnumerator();
					while (_ator.MoveNext()) {
						if (_ator.Current.Value != null) {
							if (_ator.Current.Value is T) {
								var s = (T) _ator.Current.Value;
								if (condition == null || condition(s)) {
									return s; 
								}
							}
						}
					}
				}
				
			}
		}
		return default(T);
	}

	/// <summary>
	/// Also returns default when the row exists but is of another type.
	/// </summary>
	public T GetConfig<T>(int cid, int id) where T : IConfig
	{
		if (!_G_LOADED)
		{
			return default(T);
		}
		if (_cMaps.Count > 0)
		{
			if (_cMaps.ContainsKey(cid))
			{
				var _map = _cMaps[cid];
				if (_map.Count > 0)
				{
					if (_map.ContainsKey(id))
					{
						var temp = _map[id];
						if (temp != null && temp is T) 
							return (T)temp;
					}
				}
				
			}
		}
		return default(T);
	}
	
	/// <summary>
	/// Unlike the generic form, null rows are kept and are passed to the condition.
	/// </summary>
	public List<IConfig> GetConfigs(int cid, RAction<IConfig, bool> condition = null)
	{
		if (_G_LOADED == false)
		{
			return null;
		}
		if (_cMaps.Count > 0)
		{
			if (_cMaps.ContainsKey(cid))
			{
				var _map = _cMaps[cid];
				if (_map.Count > 0)
				{
					List<IConfig> _list = new List<IConfig>();
					var ator = _map.GetEnumerator();
					while (ator.MoveNext())
					{
						if (condition != null)
						{
							if (!condition(ator.Current.Value))
							{
								continue;
							}
						}
						_list.Add(ator.Current.Value);
					}
					return _list;
				}
			}
		}
		return null;
	}
	
	/// <summary>
	/// Init arguments are an optional path string first and an optional callback second. Without a
	/// path, Load just runs the callback at once.
	/// </summary>
	protected override void OnInit()
	{
		base.OnInit();
		if (_G_LOADED == false)
		{
			CAction _callback = null;
			string _path = null;
			if (_initArgs.Length > 0 && _initArgs[0] is string)
			{
				_path = _initArgs[0].ToString();
			}
			if (_initArgs.Length > 1 && _initArgs[1] is CAction)
			{
				_callback = (_initArgs[1] as CAction);
			}
			Load(_path, _callback);
		}
	}
	
	/// <summary>
	/// When already loaded or given no path, the callback runs at once. Otherwise it is added to
	/// DE_Loaded and fires when the async load reports progress 1.
	/// </summary>
	public void Load(string path, CAction callBack = null)
	{
		if (_G_LOADED == false && string.IsNullOrEmpty(path) == false)
		{
			if (callBack != null)
			{
				DE_Loaded += callBack;
			}
			Global.__LoadSys__.LoadAsync(path, (d) => {
				if (d.progress >= 1)
				{
					try {
						// A load error or a conversion exception still fires the callbacks, but
						// _G_LOADED stays false, so getters keep returning null.
						if (string.IsNullOrEmpty(d.error))
						{
							Convert(d.data);
						}
					} catch (Exception e) {
						Entity.log.Exception(e);
					}
					if (DE_Loaded != null)
					{
						// Clearing before invoking makes each waiting callback fire only once.
						var _loaded = DE_Loaded;
						DE_Loaded = null;
						_loaded();
					}
				}
			});
		}
		else
		{
			if (callBack != null) {
				callBack();
			}
		}
	}

	public void Save(string path)
	{
		
	}

	/// <summary>
	/// JSON text: { "row type name or cid": [ { "id": 1, ... }, ... ] }; tables of unknown types are skipped.
	/// </summary>
	private void Convert (byte[] data)
	{
		var _tabs = MiniJSON.jsonDecode(System.Text.Encoding.UTF8.GetString(data)) as Hashtable;
		if (_tabs == null)
		{
			throw new FormatException("配置表格式错误");
		}
		var _types = new Dictionary<int, Type>();
		// Row types are the concrete IConfig and ITabConvert types in this assembly. A throwaway
		// instance, built through a possibly non-public constructor, supplies each type's cid.
		foreach (var _type in typeof(ConfigSys).Assembly.GetTypes())
		{
			if (!_type.IsAbstract && typeof(IConfig).IsAssignableFrom(_type) && typeof(ITabConvert).IsAssignableFrom(_type))
			{
				_types[((IConfig)Activator.CreateInstance(_type, true)).cid] = _type;
			}
		}
		foreach (DictionaryEntry _tab in _tabs)
		{
			int _cid;
			Type _rowType;
			var _key = _tab.Key.ToString();
			// A numeric key is used as the cid. Any other key is lowercased and hashed the same
			// way AbsConfig derives a default CID. For example, key "StaticConfig" hashes
			// "staticconfig".
			if (!int.TryParse(_key, out _cid))
			{
				_cid = _key.ToLower().GetHashCode();
			}
			if (!_types.TryGetValue(_cid, out _rowType))
			{
				log.Warn("未知配置表: " + _key);
				continue;
			}
			var _map = new Dictionary<int, IConfig>();
			foreach (var _row in (IEnumerable)_tab.Value)
			{
				var _conf = (IConfig)Activator.CreateInstance(_rowType, true);
				((ITabConvert)_conf).From(_row as Hashtable);
				// A later row with the same id replaces an earlier one.
				_map[_conf.id] = _conf;
			}
			// Replaces any earlier table with this cid.
			_cMaps[_cid] = _map;
		}
		_G_LOADED = true;
	}


}
