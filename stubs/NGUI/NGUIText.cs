// Stand-in for NGUI's NGUIText: the static text settings a label loads before measuring, and a
// simple fixed-width glyph model (narrow characters are fontSize/2 wide, CJK and other wide
// characters fontSize; lines are fontSize + spacingY apart). Handles [..] encoding tags, line
// wrapping, printed size, and this project's image symbols: a "[img=KEY]" sequence asks
// GetBMSymbolCallBack for a BMSymbol and takes its width; labels report the symbols and their
// positions through GetExcuteBMSymbolCallBack.
using System.Collections.Generic;
using System.Text;
using UnityEngine;

public static class NGUIText
{
    public enum Alignment { Automatic, Left, Center, Right, Justified }
    public enum SymbolStyle { None, Normal, Colored }

    public delegate BMSymbol OnGetBMSymbolCallBack(string sequence);
    public delegate void OnExcuteBMSymbolCallBack(GameObject target, string[] symbols, Vector2[] positions);

    /// <summary>Resolves the KEY of a "[img=KEY]" sequence to a symbol (null: the sequence stays text).</summary>
    public static OnGetBMSymbolCallBack GetBMSymbolCallBack;
    /// <summary>Told, after a label laid its text out, which symbol keys it shows and where (label space,
    /// centers of the symbols); symbols is null when a label that had symbols has none any more.</summary>
    public static OnExcuteBMSymbolCallBack GetExcuteBMSymbolCallBack;

    public static int fontSize = 16;
    public static float fontScale = 1f;
    public static int finalSize = 16;
    public static float spacingX;
    public static float spacingY;
    public static int maxLines;
    public static int rectWidth = 1000000;
    public static int rectHeight = 1000000;
    public static Alignment alignment = Alignment.Left;
    public static bool encoding = true;
    public static SymbolStyle symbolStyle = SymbolStyle.Normal;

    struct Piece
    {
        public int start, length;
        public float width;
        public string symbol;
        public bool isBreak, isSpace, isTag;
    }

    /// <summary>Applies fontSize * fontScale.</summary>
    public static void Update() { finalSize = Mathf.Max(1, Mathf.RoundToInt(fontSize * fontScale)); }

    public static float GetGlyphWidth(char ch)
    {
        if (ch < ' ') return 0f;
        return IsWide(ch) ? finalSize : finalSize * 0.5f;
    }

    static bool IsWide(char ch)
    {
        return (ch >= 0x1100 && ch <= 0x115F) || (ch >= 0x2E80 && ch <= 0xA4CF) || (ch >= 0xAC00 && ch <= 0xD7A3) ||
               (ch >= 0xF900 && ch <= 0xFAFF) || (ch >= 0xFE30 && ch <= 0xFE4F) || (ch >= 0xFF00 && ch <= 0xFF60) ||
               (ch >= 0xFFE0 && ch <= 0xFFE6) || char.IsSurrogate(ch);
    }

    static bool IsEncodingTag(string tag)
    {
        switch (tag)
        {
            case "-": case "b": case "/b": case "i": case "/i": case "u": case "/u": case "s": case "/s":
            case "sub": case "/sub": case "sup": case "/sup": case "c": case "/c": case "/url":
                return true;
        }
        if (tag.StartsWith("url=")) return true;
        if (tag.Length != 6 && tag.Length != 8) return false;
        for (int i = 0; i < tag.Length; ++i) if (!System.Uri.IsHexDigit(tag[i])) return false;
        return true;
    }

    static List<Piece> Split(string text)
    {
        List<Piece> pieces = new List<Piece>();
        int i = 0;
        while (i < text.Length)
        {
            char c = text[i];
            if (c == '\n')
            {
                pieces.Add(new Piece { start = i, length = 1, isBreak = true });
                ++i;
                continue;
            }
            if (c == '[')
            {
                int close = text.IndexOf(']', i + 1);
                if (close > i)
                {
                    string tag = text.Substring(i + 1, close - i - 1);
                    if (symbolStyle != SymbolStyle.None && tag.StartsWith("img=") && GetBMSymbolCallBack != null)
                    {
                        string key = tag.Substring(4);
                        BMSymbol sym = GetBMSymbolCallBack(key);
                        if (sym != null)
                        {
                            float w = sym.advance > 0 ? sym.advance : sym.width;
                            pieces.Add(new Piece { start = i, length = close - i + 1, width = w, symbol = key });
                            i = close + 1;
                            continue;
                        }
                    }
                    else if (encoding && IsEncodingTag(tag))
                    {
                        pieces.Add(new Piece { start = i, length = close - i + 1, isTag = true });
                        i = close + 1;
                        continue;
                    }
                }
            }
            pieces.Add(new Piece { start = i, length = 1, width = GetGlyphWidth(c), isSpace = c == ' ' });
            ++i;
        }
        return pieces;
    }

    static float LineWidth(List<Piece> line)
    {
        float w = 0f;
        int visible = 0;
        for (int i = 0; i < line.Count; ++i)
        {
            if (line[i].isTag) continue;
            w += line[i].width;
            ++visible;
        }
        return visible > 1 ? w + spacingX * (visible - 1) : w;
    }

    /// <summary>Cuts the pieces into lines at line breaks and, when wrapping, where a line would get wider
    /// than maxWidth (after the last space of the line if there is one, else before the piece).</summary>
    static List<List<Piece>> BreakLines(List<Piece> pieces, bool wrap, float maxWidth)
    {
        List<List<Piece>> lines = new List<List<Piece>>();
        List<Piece> line = new List<Piece>();
        lines.Add(line);
        for (int i = 0; i < pieces.Count; ++i)
        {
            Piece p = pieces[i];
            if (p.isBreak)
            {
                line = new List<Piece>();
                lines.Add(line);
                continue;
            }
            line.Add(p);
            if (!wrap || p.isTag || line.Count == 1 || LineWidth(line) <= maxWidth) continue;

            line.RemoveAt(line.Count - 1);
            int space = line.FindLastIndex(x => x.isSpace);
            List<Piece> next = new List<Piece>();
            if (space > 0)
            {
                next.AddRange(line.GetRange(space + 1, line.Count - space - 1));
                line.RemoveRange(space, line.Count - space);
            }
            if (!(p.isSpace && next.Count == 0)) next.Add(p);
            line = next;
            lines.Add(line);
        }
        return lines;
    }

    static string LineText(string text, List<Piece> line)
    {
        StringBuilder sb = new StringBuilder();
        for (int i = 0; i < line.Count; ++i) sb.Append(text, line[i].start, line[i].length);
        return sb.ToString();
    }

    /// <summary>Wraps text to rectWidth and cuts it to maxLines and rectHeight. False when it was cut.</summary>
    public static bool WrapText(string text, out string finalText)
    {
        if (string.IsNullOrEmpty(text))
        {
            finalText = "";
            return true;
        }
        List<List<Piece>> lines = BreakLines(Split(text), true, rectWidth);
        int fitting = Mathf.FloorToInt((rectHeight + spacingY) / (finalSize + spacingY));
        int count = Mathf.Min(lines.Count, Mathf.Max(fitting, 0));
        if (maxLines > 0) count = Mathf.Min(count, maxLines);
        StringBuilder sb = new StringBuilder();
        for (int i = 0; i < count; ++i)
        {
            if (i > 0) sb.Append('\n');
            sb.Append(LineText(text, lines[i]));
        }
        finalText = sb.ToString();
        return count == lines.Count;
    }

    /// <summary>Size of the text with the current settings, lines split at line breaks only.</summary>
    public static Vector2 CalculatePrintedSize(string text)
    {
        if (string.IsNullOrEmpty(text)) return Vector2.zero;
        List<List<Piece>> lines = BreakLines(Split(text), false, 0f);
        float w = 0f;
        for (int i = 0; i < lines.Count; ++i) w = Mathf.Max(w, LineWidth(lines[i]));
        return new Vector2(w, lines.Count * finalSize + (lines.Count - 1) * spacingY);
    }

    /// <summary>Keys of the symbols in already wrapped text and their centers, relative to the top-left
    /// of the text block (y down is negative), lines aligned within rectWidth.</summary>
    public static void GetSymbols(string text, List<string> keys, List<Vector2> centers)
    {
        if (string.IsNullOrEmpty(text)) return;
        List<List<Piece>> lines = BreakLines(Split(text), false, 0f);
        for (int li = 0; li < lines.Count; ++li)
        {
            List<Piece> line = lines[li];
            float lw = LineWidth(line);
            float x = alignment == Alignment.Center ? (rectWidth - lw) * 0.5f : (alignment == Alignment.Right ? rectWidth - lw : 0f);
            float y = -(li * (finalSize + spacingY) + finalSize * 0.5f);
            bool first = true;
            for (int i = 0; i < line.Count; ++i)
            {
                Piece p = line[i];
                if (p.isTag) continue;
                if (!first) x += spacingX;
                first = false;
                if (p.symbol != null)
                {
                    keys.Add(p.symbol);
                    centers.Add(new Vector2(x + p.width * 0.5f, y));
                }
                x += p.width;
            }
        }
    }
}
