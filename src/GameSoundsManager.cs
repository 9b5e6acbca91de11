using System;
using System.Linq;
using UnityEngine;

/// <summary>
/// Plays the game's clips, found by name, on one audio source.
/// </summary>
public class GameSoundsManager : BetterMonoBehaviourSingleton<GameSoundsManager>
{
	[SerializeField] public AudioClip[] Clips;
	[SerializeField]
	private AudioSource		_source;



	/// <summary>
	/// setup may change the source, e.g. its pitch, before the clip plays.
	/// </summary>
	public void SetMusicSource( string clipName, bool play, Action<AudioSource> setup )
	{
		_source.clip	= Clips.First( clip => clip.name == clipName );

		if( setup != null ) setup( _source );
		if( play ) _source.Play();
	}
}
