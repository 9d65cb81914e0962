// The project's own helpers: ini-style "key=value" parsing used by Config (app.cfg, saved
// settings) and VersionMgr (version tables).
using System.Collections.Generic;
using System.IO;

/// <summary>
/// 公共工具
/// </summary>
public static class Util
{
    /// <summary>
    /// 解析 key=value 行：键和值去除首尾空白，值可含 '='；
    /// 空行、没有 '=' 的行、空键以及以 '#' 或 ';' 开头的注释行被跳过；重复的键以最后一次为准。
    /// </summary>
    public static Dictionary<string, string> IniParser(string[] lines)
    {
        var ret = new Dictionary<string, string>();
        if (lines == null) return ret;

        for (int i = 0; i < lines.Length; i++)
        {
            var line = lines[i];
            if (string.IsNullOrEmpty(line)) continue;

            // 文本开头可能带 UTF-8 BOM
            line = line.Trim().TrimStart('\uFEFF');
            if (line.Length == 0 || line[0] == '#' || line[0] == ';') continue;

            int index = line.IndexOf('=');
            if (index <= 0) continue;

            var key = line.Substring(0, index).Trim();
            if (key.Length == 0) continue;

            ret[key] = line.Substring(index + 1).Trim();
        }

        return ret;
    }

    /// <summary>
    /// 读取文件后按行解析；文件不存在或无法读取时返回空字典
    /// </summary>
    public static Dictionary<string, string> IniParser(string path)
    {
        if (string.IsNullOrEmpty(path) || !File.Exists(path))
            return new Dictionary<string, string>();

        try
        {
            return IniParser(File.ReadAllLines(path));
        }
        catch (IOException)
        {
            return new Dictionary<string, string>();
        }
        catch (System.UnauthorizedAccessException)
        {
            return new Dictionary<string, string>();
        }
    }
}
