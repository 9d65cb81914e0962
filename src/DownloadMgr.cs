/*
 * Downloads one URL with Unity's WWW inside a coroutine started on the GameRoot instance. It can
 * wait a delay first, then passes the finished WWW to the callback, or null when an error is
 * reported, and disposes the WWW afterwards.
 */
using UnityEngine;
using System.Collections;

public class DownloadMgr {
	enum DownState
	{
		Begin = 0,
		Process,
		Finish,
		Error,
	}
	
	DownState downState;
	
	internal DownloadMgr(){}



	public void Download(string url,CAction<WWW> downBack,float delay = 1)
	{
		downState = DownState.Begin;
		MonoInstance<GameRoot>.Inst.StartCoroutine(DownloadCoroutine(url,delay,downBack));
	}
	
	IEnumerator DownloadCoroutine (string url,float delay,CAction<WWW> downBack) 
	{
		downState = DownState.Process;
		if( delay > 0 )
		{
			yield return new WaitForSeconds(delay);
		}
		var _www = new WWW (url);

		yield return _www;

		if ( string.IsNullOrEmpty( _www.error ) && _www.isDone )
		{
			if( downBack != null)
			{
				downState = DownState.Finish;
				downBack( _www );
			}
		}
		else
		{
			CLR.__Log__.Error ("Download failed {0}，url = {1}", _www.error, url);
			downState = DownState.Error;
			if( downBack != null)
				downBack( null );
		}
		
		_www.Dispose();
	}
}
