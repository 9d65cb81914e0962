/*
 * Base for configuration row types. Each closed type gets a CID, taken from a DefaultValue
 * attribute or else from the hash of its lowercased name. From keeps a copy of the row table and
 * fills matching properties by reflection. The static Get and Gets methods look rows up through
 * the global ConfigSys using that CID.
 */
using System;
using System.Collections;
using System.ComponentModel;
using System.Reflection;

public abstract class AbsConfig<T> : IConfig, ITabConvert where T : AbsConfig<T>
{
    public static readonly int CID;
    protected static readonly Type TYPE;

    /// <summary>
    /// Runs once per row type T. Example: StaticConfig has no attribute, so its CID is
    /// "staticconfig".GetHashCode(), which matches what ConfigSys.Convert computes for a table
    /// keyed "StaticConfig". An attribute value must be an int, or the cast throws.
    /// </summary>
    static AbsConfig()
    {
        TYPE = typeof(T);
        var _attrs = TYPE.GetCustomAttributes(typeof(DefaultValueAttribute), true) as DefaultValueAttribute[];
        if (_attrs != null && _attrs.Length > 0)
        {
            CID = (int)_attrs[0].Value;
        }
        else
        {
            CID = TYPE.Name.ToLower().GetHashCode();
        }
    }

    public object this[string key]
    {
        get
        {
            // Returns null for an empty key or no attributes. A missing key gives null through
            // Hashtable.
            return string.IsNullOrEmpty(key)
            || _attributes.Count == 0
                ? null : _attributes[key];
        }
    }

    public int cid
    {
        get { return CID; }
    }

    public int id
    {
        get;
        protected set;
    }

    private Hashtable _attributes = new Hashtable();

    protected AbsConfig() { }

    public virtual void From(Hashtable tab)
    {
        if (tab != null)
        {
            // Copied, so later edits to the source table do not affect this row.
            _attributes = new Hashtable(tab);
            // Converted with a fallback of 0.
            if (_attributes.ContainsKey("id"))
                id = _attributes["id"].To(0);
            var _attrs = TYPE.GetProperties(BindingFlags.IgnoreCase | BindingFlags.Instance | BindingFlags.Public | BindingFlags.CreateInstance);
            if (_attrs != null && _attrs.Length > 0)
            {
                for (int i = 0, len = _attrs.Length; i < len; i++)
                {
                    var _attr = _attrs[i];
                    if (_attr == null)
                        continue;
                    var _setter = _attr.GetSetMethod(true);
                    // Keys must match property names exactly, because the Hashtable lookup is
                    // case-sensitive. Only properties with both a getter and a setter of any
                    // access are filled. This includes id, whose setter is protected.
                    if (_attributes.ContainsKey(_attr.Name)
                        && _attr.CanWrite
                        && _setter != null)
                    {
                        var val = _attributes[_attr.Name];
                        if (_attr.CanRead)
                        {
                            var set_value = _attr.GetSetMethod(true);
                            if (set_value != null)
                                set_value.Invoke(this, new object[]{val.To(_attr.PropertyType)});
                        }
                    }
                }
            }
        }
    }

    /// <summary>
    /// Returns a copy of the raw table, so changes made to properties after From are not reflected.
    /// </summary>
    public virtual Hashtable To()
    {
        return new Hashtable(_attributes);
    }

    /// <summary>
    /// These lookups return null or default until ConfigSys has loaded.
    /// </summary>
    public static T Get(int id)
    {
        return Global.__ConfigSys__.GetConfig<T>(CID, id);
    }

    public static T Get(RAction<T, bool> condition)
    {
        return Global.__ConfigSys__.GetConfig<T>(CID, condition);
    }
    
    public static System.Collections.Generic.List<T> Gets(RAction<T, bool> condition)
    {
        return Global.__ConfigSys__.GetConfigs<T>(CID, condition);
    }
}

/// <summary>
/// A row type with no extra properties, stored under its lowercased-name CID.
/// </summary>
public class StaticConfig : AbsConfig<StaticConfig>
{
    public StaticConfig()
    {
    }
}
