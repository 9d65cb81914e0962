// The project's own logger: the ILog that CLR creates through the type container; it filters by
// level and writes through UnityEngine.Debug.
using System;

/// <summary>
/// 日志实现——按等级过滤后输出到 UnityEngine.Debug
/// </summary>
[PrineTia.InjectFlag(key = typeof(ILog), isSingleton = true)]
public class Log : ILog
{
    /// <summary>
    /// 全局日志对象（由 CLR 创建）
    /// </summary>
    public static ILog logger { get { return CLR.__Log__; } }

    /// <summary>
    /// Starts at Debug, the lowest level, so every message is written until enableLogType is
    /// raised.
    /// </summary>
    public Log()
    {
        enableLogType = MyLogType.Debug;
    }

    /// <summary>
    /// 输出等级：等级低于此值的日志被丢弃，None 关闭全部输出
    /// </summary>
    public MyLogType enableLogType { get; set; }

    public void Debug(string format, params object[] args)
    {
        if (IsEnable(MyLogType.Debug))
            UnityEngine.Debug.Log(Format(format, args));
    }

    public void Info(string format, params object[] args)
    {
        if (IsEnable(MyLogType.Info))
            UnityEngine.Debug.Log(Format(format, args));
    }

    public void Warn(string format, params object[] args)
    {
        if (IsEnable(MyLogType.Warn))
            UnityEngine.Debug.LogWarning(Format(format, args));
    }

    public void Error(string format, params object[] args)
    {
        if (IsEnable(MyLogType.Error))
            UnityEngine.Debug.LogError(Format(format, args));
    }

    public void Exception(System.Exception e)
    {
        // A null exception is ignored; any other is written through LogError as its full ToString,
        // which includes the stack trace.
        if (e != null && IsEnable(MyLogType.Exception))
            UnityEngine.Debug.LogError(e.ToString());
    }

    private bool IsEnable(MyLogType type)
    {
        // A message passes when its level is at or above the threshold. With Warn set, Debug and
        // Info are dropped, while Warn, Error and Exception are written.
        return enableLogType != MyLogType.None && type >= enableLogType;
    }

    /// <summary>
    /// 无参数时原样输出（文本中的花括号不当作占位符）；格式串与参数不匹配时把参数附在后面
    /// </summary>
    private static string Format(string format, object[] args)
    {
        if (format == null) format = string.Empty;
        // With no arguments the text is returned untouched, so braces such as "{id}" in a plain
        // message cannot throw.
        if (args == null || args.Length == 0) return format;
        try
        {
            return string.Format(format, args);
        }
        catch (FormatException)
        {
            // A bad pattern, such as "{1}" with one argument, is still logged: the arguments are
            // added after the raw text, separated by commas.
            return format + " " + string.Join(", ", args);
        }
    }
}
