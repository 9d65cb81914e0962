/*
 * Lets any thread hand a callback to the main thread, which is the first thread that calls
 * SetMainThread. Callbacks passed in on the main thread run at once. Callbacks from other threads
 * are queued, and OnUpdate runs up to ten of them per update.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Threading;
using PrineTia;

[SingletonAttribute]
[InjectFlag(isSingleton = true, key = typeof(IActionSys))]
public class ActionSys : Instance<ActionSys>, IActionSys
{
	/// <summary>
	/// Managed thread id of the main thread. Zero means unset, and the first thread to call
	/// SetMainThread claims it.
	/// </summary>
	private static int G_MAIN_ID = 0;
	
	private const int max = 10;
	
	private Queue<CAction> _calls = new Queue<CAction>();
	
	private readonly object _lockSet = new object();
	
	private readonly object _lockGet = new object();
	
	private int count = max;
	
	protected ActionSys()
	{

	}
	
	public virtual void Excute(CAction call)
	{
		if (SetMainThread())
		{
			Call(call);
		}
		else
		{
			// A null callback from another thread is never queued.
			if (call != null)
			{
				lock (_lockSet)
				{
					_calls.Enqueue(call);
				}
			}
		}
	}
	
	public virtual bool SetMainThread()
	{
		if (G_MAIN_ID <= 0)
			G_MAIN_ID = Thread.CurrentThread.ManagedThreadId;
		return G_MAIN_ID == Thread.CurrentThread.ManagedThreadId;
	}
	
	protected override void OnUpdate(float deltaTime)
	{
		SetMainThread();
		if (_calls != null && _calls.Count > 0)
		{
			count = max;
			// Once ten callbacks have run, the rest stay queued until the next update.
			while (_calls.Count > 0 && count > 0)
			{
				--count;
				CAction next;
				lock (_lockSet)
				{
					next = _calls.Dequeue();
				}
				Call(next);
			}
		}
	}
	
	/// <summary>
	/// The exception is logged, so one failing callback does not stop the rest of the batch.
	/// </summary>
	private void Call(CAction call)
	{
		try
		{
			if (call != null)
				call();
		}
		catch (Exception e)
		{
			Entity.log.Exception(e);
		}
	}

}
