using System;
using System.Collections;
using UnityEngine;

/// <summary>
/// A handle on a running coroutine: it tells whether the routine still runs, and stops it.
/// </summary>
public class BetterCoroutine
{
	public bool IsRunning { get; private set; }



	public IEnumerator Run( IEnumerator routine )
	{
		IsRunning	= true;

		while( IsRunning && routine.MoveNext() ) yield return routine.Current;

		// A stopped routine ends here without its completion.
		if( !IsRunning ) yield break;

		IsRunning	= false;
		OnComplete();
	}



	/// <summary>
	/// Stop(true) runs the stop callback, Stop(false) ends the routine silently.
	/// </summary>
	public void Stop( bool doCallback )
	{
		IsRunning	= false;

		if( doCallback ) OnStop();
	}



	protected virtual void OnComplete()
	{
	}



	protected virtual void OnStop()
	{
	}
}



/// <summary>
/// A coroutine handle with a callback for when the routine ends by itself and one for Stop(true).
/// </summary>
public class BetterCoroutineAdvanced : BetterCoroutine
{
	private readonly Action		_onComplete;
	private readonly Action		_onStop;



	public BetterCoroutineAdvanced( Action onComplete, Action onStop )
	{
		_onComplete	= onComplete;
		_onStop		= onStop;
	}



	protected override void OnComplete()
	{
		if( _onComplete != null ) _onComplete();
	}



	protected override void OnStop()
	{
		if( _onStop != null ) _onStop();
	}
}



public static class BetterCoroutineManager
{
	/// <summary>
	/// The handle is in bc before the routine's first step runs on the owner.
	/// </summary>
	public static void Begin( ref BetterCoroutine bc, IEnumerator routine, MonoBehaviour owner, string name )
	{
		bc	= new BetterCoroutine();
		owner.StartCoroutine( bc.Run( routine ) );
	}



	public static void Begin( ref BetterCoroutineAdvanced bc, IEnumerator routine, MonoBehaviour owner, Action onComplete, Action onStop, string name )
	{
		bc	= new BetterCoroutineAdvanced( onComplete, onStop );
		owner.StartCoroutine( bc.Run( routine ) );
	}



	public static bool BcIsRunning( BetterCoroutine bc )
	{
		return bc != null && bc.IsRunning;
	}
}
