/*
 * Hooks NGUI's text symbol callbacks so that rich text can embed atlas sprites. Each symbol string
 * is parsed into a SymbolInfo entry cached under the full string, and the lookup callback returns
 * a sized BMSymbol built from it. The execute callback only queues the label object, its symbol
 * keys and their positions; Update later drains that queue, returns the label's pooled child
 * sprites and places one sprite per symbol. Sprites carrying the marker name are reused through a
 * queue and parked under an inactive pool object.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// 富文本扩展，图文混排代理
/// 测试版支持NGUI3.0
/// </summary>
[Singleton]
public class CImageText : MonoInstance<CImageText>
{
    private const string C_IMG_PIX = "[IMG]";

    class SymbolInfo
    {
        public string key;
        public string atlas;
        public string itemName;
        public string fullParam; //全路径名
        public BMSymbol symbol;
        public int width;
        public int height;
        public int offsetX;
        public int offsetY;
    }
    static NGUIText.OnExcuteBMSymbolCallBack cs;  //强制引用了匿名方法！！！！

    static Transform _poolTrans = null;
    /// <summary>
    /// Keyed by the whole symbol string, including its size and offset fields, so the same sprite
    /// at two sizes gets two entries.
    /// </summary>
    static Dictionary<string, SymbolInfo> _symbols = new Dictionary<string, SymbolInfo>();
    /// <summary>
    /// Each entry holds the label GameObject, its symbol strings and their positions, in the order
    /// Excute reads them.
    /// </summary>
    static Queue<object[]> _caches = new Queue<object[]>();
    static Queue<UISprite> _spPools = new Queue<UISprite>();

    protected override void Awake()
    {
        base.Awake();
        // The pool object is inactive, so sprites reparented under it stop drawing while they wait
        // for reuse.
        GameObject go = new GameObject("__Pool__");
        go.SetActive(false);
        _poolTrans = go.transform;
        _poolTrans.parent = transform;

        NGUIText.GetBMSymbolCallBack = OnGetBMSymbol;
        // Placement is deferred to Update rather than done inside the callback; entries whose
        // target is null or destroyed are dropped.
        NGUIText.GetExcuteBMSymbolCallBack = (target, sys, ps) =>
        {
            if (target)
            {
                _caches.Enqueue(new object[] { target, sys, ps });
            }
        };
    }

    void Update()
    {
        if (_caches != null && _caches.Count > 0)
        {
            // The queue is drained fully each frame, so a label queued several times is rebuilt
            // once per entry, in order.
            while (_caches.Count > 0)
            {
                object[] objs = _caches.Dequeue();
                Excute(objs[0] as GameObject, objs[1] as string[], objs[2] as Vector2[]);
            }
        }
    }

    BMSymbol OnGetBMSymbol(string str)
    {
        // Outside play mode no symbol is returned.
        if (Application.isPlaying)
        {
            SymbolInfo info = Convert2Sym(str);
            if (info != null)
            {
                info.symbol.Validate(C2S.GetAtlas(info.atlas));
                // A width or height of 0, whether absent or unparsable, keeps the symbol's own
                // size; offsets are kept from the symbol.
                info.symbol.Set(info.width > 0 ? info.width : info.symbol.width, info.height > 0 ? info.height : info.symbol.height,
                                     info.symbol.offsetX, info.symbol.offsetY);
                return info.symbol;
            }
        }
        return null;
    }

    SymbolInfo Convert2Sym(string str, bool reinit = true)
    {
        if (!string.IsNullOrEmpty(str))
        {
            string key = str;
            SymbolInfo info = _symbols.ContainsKey(key) ? _symbols[key] : null;
            // With reinit false, the cached entry is returned as is, or null if the key was never
            // parsed; Excute relies on OnGetBMSymbol having parsed it first.
            if (reinit)
            {
                // Format is atlas/sprite|width|height|offsetX|offsetY; e.g. "ui/star|32|32|0|4"
                // gives atlas "ui", sprite "star", size 32x32 and offset (0,4).
                string[] args = str.Split('|');
                str = args[0];
                if (!_symbols.ContainsKey(key))
                {
                    _symbols[key] = new SymbolInfo() { symbol = new BMSymbol() };
                    info = _symbols[key];
                }
                string[] dataarr = str.Split('/');
                info.key = key;
                info.atlas = dataarr[0];
                // Precondition: the part before the first '|' must contain '/', otherwise this
                // index throws.
                info.itemName = dataarr[1];
                info.fullParam = key;
                info.symbol.spriteName = info.itemName;
                info.symbol.symbolName = info.key;
                info.symbol.sequence = string.Empty;
                int.TryParse(args.Length > 1 ? args[1] : "0", out info.width);
                int.TryParse(args.Length > 2 ? args[2] : "0", out info.height);
                int.TryParse(args.Length > 3 ? args[3] : "0", out info.offsetX);
                int.TryParse(args.Length > 4 ? args[4] : "0", out info.offsetY);
            }
            return info;
        }
        return null;
    }

    void Excute(GameObject go, string[] symbols, Vector2[] ps)
    {
        // Every marker-named sprite under the label goes back to the pool before new ones are
        // placed, so a rebuild leaves no stale images.
        RecoverSp(go.GetComponentsInChildren<UISprite>());
        if (symbols == null) return; 
        if (symbols.Length > 0)
        {
            // Only pairs present in both arrays are placed; extra symbols or positions are
            // ignored.
            int len = symbols.Length <= ps.Length ? symbols.Length : ps.Length;
            for (int i = 0, length = len; i < length; i++)
            {
                string sym = i < len ? symbols[i] : null;

                UISprite sp = null;
                if (sym == null && sp == null) continue;
                if (sym == null && sp != null)
                {
                    RecoverSp(sp);
                    continue;
                }
                else if (sym != null)
                {
                    SymbolInfo info = Convert2Sym(sym, false);
                    if (info != null)
                    {
                        UIAtlas atlas = C2S.GetAtlas(info.atlas);
                        if (atlas != null)
                        {
                            UISpriteData data = atlas.GetSprite(info.itemName);
                            if (data != null)
                            {
                                if (sym != null && sp == null)
                                    sp = GetSp(go, atlas);
                                else
                                    sp.atlas = atlas;
                                sp.spriteName = data.name;
                                Vector2 xy = ps[i];
                                sp.SetDimensions(info.symbol.width, info.symbol.height);
                                // The position is the glyph position from the text layout plus the
                                // offset parsed from the symbol string.
                                sp.transform.localPosition = new Vector3(xy.x + info.offsetX, xy.y + info.offsetY, 0);
                                continue;
                            }
                        }
                        // Reached when the atlas or the sprite is not found; no sprite is placed
                        // for that symbol.
                        RecoverSp(sp);
                    }
                }
            }
        }
    }

    /// <summary>
    /// 回收UISprite
    /// </summary>
    void RecoverSp(params UISprite[] sps)
    {
        if (sps != null && sps.Length > 0)
        {
            for (int i = 0, length = sps.Length; i < length; i++)
            {
                if (sps[i])
                {
                    UISprite sp = sps[i];
                    // Only sprites created by GetSp carry this name, so other sprites under the
                    // label are left in place.
                    if (sp.name.StartsWith(C_IMG_PIX))
                    {
                        sp.transform.parent = _poolTrans;
                        _spPools.Enqueue(sp);
                    }
                }
            }
        }
    }

    UISprite GetSp(GameObject parent, UIAtlas atlas)
    {
        if (parent)
        {
            UISprite sp = null;
            // Destroyed sprites still in the queue are skipped until a live one is found.
            while (_spPools.Count > 0)
            {
                sp = _spPools.Dequeue();
                if (sp) break;
            }

            if (!sp)
            {
                // New sprites are added at the highest depth so they draw above the label.
                sp = NGUITools.AddSprite(parent, atlas, null, int.MaxValue);
                sp.name = C_IMG_PIX;
            }
            else
            {
                sp.atlas = atlas;
                C2S.SetParent(sp.transform, parent.transform, true, false);
            }

            return sp;
        }
        return null;
    }
}
