// Stand-in for the online highscore service and its client: it keeps the posted scores itself and
// answers on a later frame, as a request over the network would. With IsReachable off every
// request fails, as when the service cannot be reached.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Text.RegularExpressions;

public class HighScore
{
	public HighScore( string user, int score )
	{
		User = user;
		Score = score;
	}

	public string User { get; private set; }
	public int Score { get; private set; }
}

public class BratalinAPI : BetterMonoBehaviourSingleton<BratalinAPI>
{
	private readonly List<HighScore> _highScores = new List<HighScore>();

	public bool IsReachable = true;

	public event Action<HighScore[]> GetHighscoresSuccess;
	public event Action<Exception> GetHighscoresFail;

	/// <summary>
	/// The best count scores, best first, to the callbacks and the events.
	/// </summary>
	public void GetHighscores( int count, int timeout, Action<HighScore[]> success, Action<Exception> fail )
	{
		StartCoroutine( CR_Answer( () =>
		{
			HighScore[] best = _highScores.OrderByDescending( highScore => highScore.Score ).Take( count ).ToArray();
			if( success != null ) success( best );
			if( GetHighscoresSuccess != null ) GetHighscoresSuccess( best );
		}, exception =>
		{
			if( fail != null ) fail( exception );
			if( GetHighscoresFail != null ) GetHighscoresFail( exception );
		} ) );
	}

	public void PostHighscores( HighScore highScore, int timeout, Action success, Action<Exception> fail )
	{
		StartCoroutine( CR_Answer( () =>
		{
			_highScores.Add( highScore );
			success();
		}, fail ) );
	}

	/// <summary>
	/// A name of 1 to 20 letters, digits, spaces, '_' or '-'.
	/// </summary>
	public bool IsValidFieldString( string value )
	{
		return Regex.IsMatch( value, "^[A-Za-z0-9 _-]{1,20}$" );
	}

	private IEnumerator CR_Answer( Action answer, Action<Exception> fail )
	{
		yield return null;

		if( IsReachable ) answer();
		else fail( new Exception( "The highscore service cannot be reached." ) );
	}
}
