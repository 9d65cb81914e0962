/*
 * Static key/value settings in three layers. The first is persistent settings saved in PlayerPrefs
 * under a switchable prefix. The second is session values held in memory. The third is defaults
 * read from app.cfg in streaming assets when the component starts. Awake records platform and
 * device flags. Start then downloads the file, loads the persistent layer and calls Init. Typed
 * getters all go through GetStr and fall back to a caller default, and OnDelete saves before
 * clearing everything.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Text;
using UnityEngine;

[Singleton]
public class Config : MonoInstance<Config>
{
	public static bool isRuntime { get; private set; }
	
	public static bool isGuide { get; private set; }
	
	public static string deviceUniqueIdentifier { get; private set; }
	
	public static bool isGM { get; private set; }
	
	public Config()
	{
		
	}
	
	protected override void Awake()
	{
		isInit = true;
		// False only in the Windows or macOS editor.
		isRuntime = !(Application.platform == RuntimePlatform.WindowsEditor || Application.platform == RuntimePlatform.OSXEditor);
		isGuide = GameRoot.Inst.isGuide;
		deviceUniqueIdentifier = SystemInfo.deviceUniqueIdentifier;
		isGM = false;
		base.Awake();
	}
	
	/// <summary>
	/// Runs as a coroutine and waits for the file download. On error the defaults layer becomes
	/// empty, so lookups fall through to the caller's default.
	/// </summary>
	private IEnumerator Start()
	{
		isInit = false;
		string path = Application.streamingAssetsPath + cfgname;
		WWW www = new WWW(path);
		yield return www;
		if (string.IsNullOrEmpty(www.error))
		{
			_cache = Util.IniParser(www.text.Split(new char[]{'\r', '\n'}, StringSplitOptions.RemoveEmptyEntries));
		}
		else
		{
			Log.logger.Error(www.error);
			_cache = new Dictionary<string, string>();
		}
		www.Dispose();
		www = null;
		Load();
		Init();

	}
	
	protected override void OnDelete()
	{
		base.OnDelete();
		// Saves before clearing, so persistent settings changed in this session are written out.
		Save ();
		_setting.Clear();
		_temp.Clear();
		_cache.Clear();
	}
	
	private static readonly string cfgname = "/app.cfg";
	
	private static Dictionary<string, string> _cache = new Dictionary<string, string>();
	
	private static Dictionary<string, string> _setting = new Dictionary<string, string>();
	
	private static Dictionary<string, string> _temp = new Dictionary<string, string>();
	
	private static Dictionary<object, object> _objs = new Dictionary<object, object>();
	
	private static string _prefix = null;
	
	/// <summary>
	/// Switches the persistent namespace. It saves settings under the old prefix, drops session
	/// values and objects, then loads the new prefix's settings. An empty prefix, or the current
	/// one, is ignored.
	/// </summary>
	public static void SetPrefix (string prefix)
	{
		if (string.IsNullOrEmpty (prefix) == false && _prefix != prefix) {
			Save ();
			_prefix = prefix;
			_temp.Clear ();
			_objs.Clear ();
			Load ();
		}
	}
	/// <summary>
	/// Lookup order: persistent settings by prefixed key, then session values, then file defaults.
	/// Example with prefix "p1": GetStr("vol") checks _setting["p1vol"], then _temp["vol"], then
	/// _cache["vol"].
	/// </summary>
	public static string GetStr (string key, string defValue = null)
	{
		if (string.IsNullOrEmpty (key) == false) {
			var key2 = _prefix + key;
			if (_setting.ContainsKey (key2))
				return _setting [key2];
			else if (_temp.ContainsKey (key))
				return _temp [key];
			else if (_cache.ContainsKey (key))
				return _cache [key];
		}
		return defValue;
	}
	
	/// <summary>
	/// Empty or non-integer text gives defValue. For example "12" gives 12 and "abc" gives the
	/// default.
	/// </summary>
	public static int GetInt (string key, int defValue = 0)
	{
		string value = Config.GetStr (key);
		if (string.IsNullOrEmpty (value)) {
			return defValue;
		}
		int defvalue = defValue;
		try {
			if (!int.TryParse (value, out defvalue))
				defvalue = defValue;
		} catch (Exception) {
		}
		return defvalue;
	}
	
	public static float GetFloat (string key, float defvalue = 0.0f)
	{
		string value = Config.GetStr (key);
		// Only null returns here. Empty text fails TryParse and also yields the default.
		if (value == null) {
			return defvalue;
		}
		float ret;
		return float.TryParse (value, out ret) ? ret : defvalue;
	}
	
	public static bool GetBool (string key, bool defvalue = false)
	{
		// Booleans are stored as integers, so any value above zero is true. Text such as "true"
		// fails the integer parse and gives the default.
		return Config.GetInt (key, defvalue == true ? 1 : 0) > 0;
	}
	
	/// <summary>
	/// Missing or unparsable text returns default(DateTime), not an error.
	/// </summary>
	public static DateTime GetDate (string key)
	{
		string value = Config.GetStr (key);
		if (string.IsNullOrEmpty (value) == false) {
			try {
				return DateTime.Parse (value);
			} catch (Exception) {
			}
		}
		return default(DateTime);
	}
	
	/// <summary>
	/// With needsave the value goes under the prefixed key into the persistent layer, which Save
	/// writes out. Otherwise it goes into the session layer, which SetPrefix clears.
	/// </summary>
	public static void Set (string key, string value, bool needsave = false)
	{
		if (needsave) {
			key = _prefix + key;
			_setting [key] = value;
			if (_temp.ContainsKey (key)) {
				_temp.Remove (key);
			}
		} else {
			_temp [key] = value;
		}
	}
	
	public static void Set (string key, int value, bool needsave = false)
	{
		Set (key, value.ToString (), needsave);
	}
	
	public static void Set (string key, bool value, bool needsave = false)
	{
		// Written as "1" or "0" so GetBool can read it back through GetInt.
		Set (key, (value == true ? 1 : 0).ToString (), needsave);
	}
	
	public static void Set (string key, float value, bool needsave = false)
	{
		Set (key, value.ToString (), needsave);
	}
	
	public static void Set (string key, DateTime value, bool needsave = false)
	{
		Set (key, value.ToString (), needsave);
	}
	
	/// <summary>
	/// Object store kept in memory only and cleared on every prefix change.
	/// </summary>
	public static void SetObj (object key, object value)
	{
		_objs [key] = value;
	}
	
	public static object GetObj (object key, object defvalue = null)
	{
		if (key != null && _objs.ContainsKey (key)) {
			return _objs [key];
		}
		return defvalue;
	}
	
	/// <summary>
	/// Writes all persistent settings as "key=value" lines into one PlayerPrefs string keyed by
	/// prefix plus class name. An empty set writes nothing, so the stored string keeps its old
	/// content.
	/// </summary>
	protected static void Save ()
	{
		if (_setting.Count > 0) {
			string key = _prefix + MonoInstance<Config>.__CNAME__;
			StringBuilder hsb = new StringBuilder ();
			foreach (var pair in _setting) {
				hsb.Append (pair.Key);
				hsb.Append ("=");
				hsb.AppendLine (pair.Value);
			}
			PlayerPrefs.SetString (key, hsb.ToString ());
		}
	}
	
	/// <summary>
	/// Reverse of Save: AppendLine ends lines with Environment.NewLine, so splitting on it restores
	/// the pairs. If the key is missing, an empty entry is created and the layer starts empty.
	/// </summary>
	protected static void Load ()
	{
		string key = _prefix + MonoInstance<Config>.__CNAME__;
		if (_setting != null) {
			_setting.Clear ();
		}
		if (PlayerPrefs.HasKey (key)) {
			var str = PlayerPrefs.GetString (key);
			_setting = Util.IniParser (str.Split (new string[]{Environment.NewLine}, StringSplitOptions.RemoveEmptyEntries));
			if (_setting == null) {
				_setting = new Dictionary<string, string>();
			}
		} else {
			PlayerPrefs.SetString (key, string.Empty);
			_setting = new Dictionary<string, string> ();
		}
	}


}
