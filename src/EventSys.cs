/*
 * Integer-keyed publish/subscribe with priorities, an optional sender filter and one-shot
 * listeners. A key folds together the event id, the sender's hash, the priority and a once flag.
 * On and Once combine delegates in _events. Capture keeps a single delegate per event in
 * _captures, and Trigger consults it first: when it exists and has the matching type, no listener
 * runs. Otherwise listeners run from priority 16 down to 0. If a sender was given, the trigger
 * then repeats with no sender so sender-less listeners also fire, still receiving the original
 * sender. Clear empties _events only; captures remain.
 */
using System.Collections.Generic;
using System.Text;
using PrineTia;

/// <summary>
/// 事件管理类
/// </summary>
[Singleton]
[InjectFlag(key = typeof(IEventSys), isSingleton = true)]
public class EventSys : Instance<EventSys>, IEventSys
{
    /// <summary>
    /// GetListenerID clamps higher priorities down to this value. Negative priorities are not
    /// clamped.
    /// </summary>
    private const int G_MAX_PRIORITY = 16;

    private readonly Dictionary<int, System.Delegate> _captures = new Dictionary<int, System.Delegate>();
    private readonly Dictionary<int, System.Delegate> _events = new Dictionary<int, System.Delegate>();

    protected EventSys()
    {
    }

    public void Capture(int eventID, CAction<IEventArgs> call, object sender = null)
    {
        if (null == call) return;

        int id = GetEventID(eventID, sender);
        // Captures always use the once slot at priority 8, in their own dictionary, so they cannot
        // collide with listeners stored in _events.
        int listenerID = GetListenerID(id, true, 8);
        // Assignment replaces any earlier capture for the same event and sender instead of
        // combining with it.
        _captures[listenerID] = call;
    }

    public void Capture<T>(int eventID, CAction<IEventArgs<T>> call, object sender = null)
    {
        if (null == call) return;

        int id = GetEventID(eventID, sender);
        int listenerID = GetListenerID(id, true, 8);
        _captures[listenerID] = call;
    }

    public void Off(int eventID, CAction<IEventArgs> call, object sender = null, int priority = 8)
    {
        int id = GetEventID(eventID, sender);
        // Both the persistent key and the once key at the given priority are cleared. The priority
        // must match the one used when registering, since each priority has its own key.
        int listenerID = GetListenerID(id, false, priority);
        RemoveEventByKey<IEventArgs>(listenerID, call);
        listenerID = GetListenerID(id, true, priority);
        RemoveEventByKey<IEventArgs>(listenerID, call);
    }

    public void Off<T>(int eventID, CAction<IEventArgs<T>> call, object sender = null, int priority = 8)
    {
        int id = GetEventID(eventID, sender);
        int listenerID = GetListenerID(id, false, priority);
        RemoveEventByKey<IEventArgs<T>>(listenerID, call);
        listenerID = GetListenerID(id, true, priority);
        RemoveEventByKey<IEventArgs<T>>(listenerID, call);
    }

    public void On(int eventID, CAction<IEventArgs> call, object sender = null, int priority = 8)
    {
        Listen<IEventArgs>(eventID, call, sender, priority, false);
    }

    public void On<T>(int eventID, CAction<IEventArgs<T>> call, object sender = null, int priority = 8)
    {
        Listen<IEventArgs<T>>(eventID, call, sender, priority, false);
    }

    public void Once(int eventID, CAction<IEventArgs> call, object sender = null, int priority = 8)
    {
        Listen<IEventArgs>(eventID, call, sender, priority, true);
    }

    public void Once<T>(int eventID, CAction<IEventArgs<T>> call, object sender = null, int priority = 8)
    {
        Listen<IEventArgs<T>>(eventID, call, sender, priority, true);
    }

    public void Trigger(int eventID, object sender = null, params object[] args)
    {
        object origin = sender;
        if (sender is SenderCache)
        {
            // The second, sender-less pass is marked by SenderCache. The key is built with no
            // sender, but the handlers still see the original sender, and because sender is now
            // null that pass does not recurse again.
            origin = ((SenderCache) sender).cache;
            sender = null;
        }

        int id = GetEventID(eventID, sender);
        int captureID = GetListenerID(id, true, 8);
        // The params array itself becomes the payload.
        IEventArgs e = new EventArgs(eventID, origin, args);
        // A matching capture returns early. That skips every listener and also skips the
        // sender-less repeat below.
        if (Call<IEventArgs>(captureID, e, _captures)) return;

        // At each priority, persistent listeners run before once listeners. A once key is dropped
        // by Call just before its callbacks run, so a trigger from inside them does not run them
        // again.
        for (int priority = G_MAX_PRIORITY; priority >= 0; priority--)
        {
            int listenerID = GetListenerID(id, false, priority);
            Call<IEventArgs>(listenerID, e, _events);
            listenerID = GetListenerID(id, true, priority);
            Call<IEventArgs>(listenerID, e, _events, true);
        }

        if (null != sender)
        {
            // Repeats with the sender wrapped, so listeners registered without a sender also
            // receive this event.
            Trigger(eventID, new SenderCache(sender), args);
        }
    }

    /// <summary>
    /// Same flow as Trigger, with a typed payload. Listeners must have been registered through the
    /// generic overloads with the same T; otherwise Call logs a type mismatch and skips them.
    /// </summary>
    public void TriggerEx<T>(int eventID, T args, object sender = null)
    {
        object origin = sender;
        if (sender is SenderCache)
        {
            origin = ((SenderCache) sender).cache;
            sender = null;
        }

        int id = GetEventID(eventID, sender);
        int captureID = GetListenerID(id, true, 8);
        IEventArgs<T> e = new EventArgs<T>(eventID, origin, args);
        if (Call<IEventArgs<T>>(captureID, e, _captures)) return;

        for (int priority = G_MAX_PRIORITY; priority >= 0; priority--)
        {
            int listenerID = GetListenerID(id, false, priority);
            Call<IEventArgs<T>>(listenerID, e, _events);
            listenerID = GetListenerID(id, true, priority);
            Call<IEventArgs<T>>(listenerID, e, _events, true);
        }

        if (null != sender)
        {
            TriggerEx<T>(eventID, args, new SenderCache(sender));
        }
    }

    private void Listen<T>(int eventID, CAction<T> call, object sender = null, int priority = 8, bool once = false)
    {
        if (null == call) return;

        int id = GetEventID(eventID, sender);
        int listenerID = GetListenerID(id, once, priority);
        // The first callback at a key is stored as is.
        if (!_events.ContainsKey(listenerID))
        {
            _events[listenerID] = call;
        }
        else
        {
            // Later callbacks are combined only if the stored delegate has the same type. Adding
            // the same callback twice makes it run twice per trigger.
            CAction<T> calls = _events[listenerID] as CAction<T>;
            if (null != calls)
            {
                calls += call;
                _events[listenerID] = calls;
            }
            else
            {
                // On a type mismatch the new callback is not stored.
                log.Error("监听事件的回调类型不匹配,实际类型【{0}】，传递类型为【{1}】", _events[listenerID].GetType(), call.GetType());
            }
        }
    }

    public void UnCapture(int eventID, CAction<IEventArgs> call, object sender = null)
    {
        if (null == call) return;

        int id = GetEventID(eventID, sender);
        int listenerID = GetListenerID(id, true, 8);
        // Removal happens only when the stored capture equals the given callback. A different
        // callback leaves it in place.
        if (_captures.ContainsKey(listenerID) && _captures[listenerID].Equals(call))
        {
            _captures.Remove(listenerID);
        }
    }

    public void UnCapture<T>(int eventID, CAction<IEventArgs<T>> call, object sender = null)
    {
        if (null == call) return;

        int id = GetEventID(eventID, sender);
        int listenerID = GetListenerID(id, true, 8);
        if (_captures.ContainsKey(listenerID) && _captures[listenerID].Equals(call))
        {
            _captures.Remove(listenerID);
        }
    }

    private void RemoveEventByKey<T>(int key, CAction<T> call = null)
    {
        if (!_events.ContainsKey(key)) return;

        if (null != call)
        {
            CAction<T> calls = _events[key] as CAction<T>;
            if (null != calls)
            {
                // Subtracts one occurrence of the callback. When none are left, the key is deleted
                // rather than kept as null.
                calls -= call;
                if (null == calls)
                {
                    lock (_events)
                    {
                        _events.Remove(key);
                    }
                }
                else
                {
                    _events[key] = calls;
                }
            }
        }
        else
        {
            // A null callback deletes the key whatever delegate type it holds. Call relies on this
            // for once keys.
            lock (_events)
            {
                _events.Remove(key);
            }
        }
    }

    /// <summary>
    /// Returns true when a delegate of the matching type exists. A type mismatch logs and returns
    /// false, while an exception from a listener is logged and swallowed and still counts as
    /// called; the other callbacks combined at the key still run. With once, the whole key is
    /// removed before its callbacks run.
    /// </summary>
    private bool Call<T>(int key, T arg, Dictionary<int, System.Delegate> dic, bool once = false) where T : IEventArgs
    {
        bool called = false;
        if (dic.ContainsKey(key))
        {
            called = true;
            CAction<T> call = dic[key] as CAction<T>;
            try
            {
                if (null != call)
                {
                    // Because call is a local copy, removing the key does not stop the callbacks
                    // already taken from it.
                    if (once) RemoveEventByKey<object>(key, null);
                    foreach (CAction<T> one in call.GetInvocationList())
                    {
                        try { one(arg); }
                        catch (System.Exception e) { log.Exception(e); }
                    }
                }
                else
                {
                    called = false;
                    log.Error("事件触发传递参数错误，监听类型为{0}，传递数据类型为{1}", dic[key].GetType(), arg.data.GetType());
                }
            }
            catch (System.Exception e)
            {
                log.Exception(e);
            }
        }

        return called;
    }

    private static int GetEventID(int id, object sender)
    {
        // Worked example: event 5 with no sender hashes the string "5_0". Any sender changes the
        // middle part to its own hash code.
        StringBuilder builder = new StringBuilder();
        builder.Append(id);
        builder.Append("_");
        builder.Append(null == sender ? 0 : sender.GetHashCode());
        return builder.ToString().GetHashCode();
    }

    /// <summary>
    /// Worked example: id 1000, once, priority 3 gives sign 1, then 3*10 + 1 = 31, so the key is
    /// 1031. Id -1000, persistent, priority 20 is clamped to 16 and gives -1000 - 160 = -1160. An
    /// id of 0 takes the negative sign. Near int.MaxValue the sum wraps in the default unchecked
    /// context.
    /// </summary>
    private static int GetListenerID(int id, bool isOnce, int priority)
    {
        int sign = id > 0 ? 1 : -1;
        priority = (priority > G_MAX_PRIORITY ? G_MAX_PRIORITY : priority) * 10 * sign;
        priority += sign * (isOnce ? 1 : 0);
        return id + priority;
    }

    public void Clear()
    {
        // Only listeners are dropped; captures in _captures survive.
        if (_events.Count > 0)
        {
            _events.Clear();
        }
    }

    /// <summary>
    /// 发送者包装，用于在按发送者触发后再以无发送者触发
    /// </summary>
    private struct SenderCache
    {
        public object cache;

        public SenderCache(object cache)
        {
            this.cache = cache;
        }
    }
}
