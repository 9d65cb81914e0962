/// <summary>
/// 事件参数
/// </summary>
public class EventArgs : IEventArgs
{
    /// <summary>
    /// Stores the event id, the sender and the payload. The setters are protected, so only derived
    /// classes can change them after construction.
    /// </summary>
    public EventArgs(int id, object sender, object data)
    {
        this.id = id;
        this.sender = sender;
        this.data = data;
    }

    public int id { get; protected set; }

    public object sender { get; protected set; }

    public object data { get; protected set; }
}

/// <summary>
/// 带类型数据的事件参数
/// </summary>
public class EventArgs<T> : EventArgs, IEventArgs<T>, IEventArgs
{
    public EventArgs(int id, object sender, T data) : base(id, sender, data)
    {
    }

    /// <summary>
    /// This explicit interface view reads the base object payload through Extends.To and passes
    /// default(T) as that call's fallback argument.
    /// </summary>
    T IEventArgs<T>.data
    {
        get { return Extends.To<T>(data, default(T)); }
    }
}
