/// <summary>
/// 无返回值委托族
/// </summary>
public delegate void CAction();
/// <summary>
/// The number of type arguments sets the arity: CAction&lt;string, bool&gt; takes a string and then
/// a bool.
/// </summary>
public delegate void CAction<T1>(T1 arg1);
public delegate void CAction<T1, T2>(T1 arg1, T2 arg2);
public delegate void CAction<T1, T2, T3>(T1 arg1, T2 arg2, T3 arg3);
public delegate void CAction<T1, T2, T3, T4>(T1 arg1, T2 arg2, T3 arg3, T4 arg4);

/// <summary>
/// 带返回值委托族（最后一个类型参数为返回值）
/// </summary>
public delegate TResult RAction<TResult>();
/// <summary>
/// For example, RAction&lt;int, bool&gt; takes an int and returns a bool.
/// </summary>
public delegate TResult RAction<T1, TResult>(T1 arg1);
public delegate TResult RAction<T1, T2, TResult>(T1 arg1, T2 arg2);
public delegate TResult RAction<T1, T2, T3, TResult>(T1 arg1, T2 arg2, T3 arg3);
