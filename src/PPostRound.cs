/*
 * Runs the end-of-round screen. It shows a sentence summing up damages, crashes, parks and
 * powerups, a score that counts up to ScoreManager.I.Cnt, and in Time Trial a name box for posting
 * a highscore. UpdateGui_Win or UpdateGui_Fail is the entry point; both first call UpdateGuiCore,
 * which clears the status line, so they set their own status afterwards. Submit posts through
 * BratalinAPI with success and failure callbacks, and _doRespondToResult decides whether a late
 * success may still move to the highscore table.
 */
using Bratalin;
using System;
using System.Collections;
using UnityEngine;

public class PPostRound : GuiSingleton< PPostRound >
{
	[SerializeField]
	private UILabel			_postGameLabel;
	[SerializeField]
	private UILabel			_totalDamagesLabel;
	[SerializeField]
	private UIInput			_scoreInput;
	[SerializeField]
	private UILabel			_statusLabel;
	[SerializeField]
	private UIWidget[]		_submitHighscoreWidgets;

	/// <summary>
	/// Set by Submit and cleared by GoToMenu, so a post that succeeds after the player has gone to
	/// the menu no longer switches to the highscore table.
	/// </summary>
	private bool			_doRespondToResult;
	private BetterCoroutineAdvanced	_bcShowFinalScore;
		


	protected override void Awake()
	{
		base.Awake();

		_scoreInput.onChange.Add( new EventDelegate( OnScoreInputNameChange ) );
		// The input starts filled with the OS user name, which ValidateUsername rejects until the
		// player types something else.
		_scoreInput.defaultText	 = Environment.UserName;
		_scoreInput.value	 = _scoreInput.defaultText;
	}



	private void OnScoreInputNameChange()
	{
		// The text turns green or red only when BratalinAPI.I exists; otherwise the colour is left
		// as it was.
		if( BratalinAPI.I != null ) _scoreInput.activeTextColor = ValidateUsername( _scoreInput.value ) ? Color.green : Color.red;
	}



	private bool ValidateUsername( string value )
	{
		// Empty text, the untouched default, or text containing either placeholder word fails
		// here, before the API's own field check.
		if( string.IsNullOrEmpty( value ) || value == _scoreInput.defaultText || value.Contains( "InputName" ) || value.Contains( "InsertName" ) )
		{
			return false;
		}

		return BratalinAPI.I.IsValidFieldString( value );
	}



	private void PostHighscoresSucess()
	{
		if( !_doRespondToResult ) return;

		GameManager.I.GameState.SetState( GameStates.HighscoreTable );
	}



	private void PostHighscoresFail( Exception exception )
	{
		// Shows the highscore widgets again so the player can retry.
		EnableHighscoreWidgets( true );
		_statusLabel.text = "Failed to post highscore! Sorry about that. Please try again later!";
	}



	private void Submit()
	{
		if( !ValidateUsername( _scoreInput.value ) )
		{
			return;
		}

		_doRespondToResult	  = true;

		BratalinAPI.I.PostHighscores( new HighScore( _scoreInput.value, ScoreManager.I.Cnt ), 1, PostHighscoresSucess, PostHighscoresFail );
		_statusLabel.text   = "Posting epic score...";
		EnableHighscoreWidgets(false);
		
	}



	private void GoToMenu()
	{
		_doRespondToResult  = false;

		PT.FadePanelOut( 0.1f );

		GameManager.I.GameState.SetState( GameStates.Tutorial );
	}



	public void UpdateGui_Fail( string failReason )
	{
		UpdateGuiCore();

		_statusLabel.text = Color.red.Hex() + failReason;
		EnableHighscoreWidgets( false );
	}



	public void UpdateGui_Win()
	{
		UpdateGuiCore();

		bool isLeaderboard  = GameManager.I.GameMode == GameModes.TimeTrial;

		if( !isLeaderboard ) _statusLabel.text = "No highscores in Free Roam!";
		// A Time Trial score of zero or less also hides the posting widgets, e.g. a Cnt of 0.
		if( isLeaderboard && ScoreManager.I.Cnt <= 0 )
		{
			isLeaderboard	= false;
			_statusLabel.text = "Your score is too low to post... Sorry.";
		}

		EnableHighscoreWidgets( isLeaderboard );

		_scoreInput.isSelected = true;
	}



	private void UpdateGuiCore()
	{
		// FinishScore is passed twice; it writes the exact score and plays the "Money" sound.
		BetterCoroutineManager.Begin( ref _bcShowFinalScore, CR_ShowFinalScore(), this, FinishScore, FinishScore, "Show Final Score" );

		String	strColorNormal	    = _totalDamagesLabel.color.Hex();
		String	strColorRed	    = Color.red.Hex();
		String  strColorGreen	    = Color.green.Hex();
		ScoreManager scoreManager   = ScoreManager.I;

		_totalDamagesLabel.text	    = "You totalled " + strColorRed + "$" + scoreManager.TotalRoundDamage.ToString("0.") + strColorNormal + " in damages, crashing a total of " + strColorRed + scoreManager.CrashTimes + strColorNormal + " times! You managed to park " + strColorGreen + scoreManager.ParkTimes + strColorNormal + " times, picking up " + strColorGreen + scoreManager.PickedUpPowerupTimes + strColorNormal + " powerups!";
		_statusLabel.text   = string.Empty;
	}



	private void EnableHighscoreWidgets( bool isOn )
	{
		foreach( UIWidget widget in _submitHighscoreWidgets ) widget.gameObject.SetActive( isOn );
	}



	private void FinishScore()
	{
		_postGameLabel.text = ScoreManager.I.Cnt.ToString("0.00");
		GameSoundsManager.I.SetMusicSource( "Money", true, null );
	}



	private IEnumerator CR_ShowFinalScore()
	{
		float amount = ScoreManager.I.Cnt;
		float current = 0;

		// A score at or below 0.005 skips the loop and goes straight to the final text.
		while( amount > 0.005f )
		{
			yield return new WaitForEndOfFrame();

			// Each frame moves 2% of what is left, so the count slows down; e.g. 100 gives 2, then
			// 1.96, and so on, until less than half a cent is left to show.
			float add	= amount * 0.02f;
			current	       += add;
			amount		-= add;

			string postGameLabelNewText = current.ToString("0.00");
			// The sound is only restarted when the two-decimal text actually changes.
			if( postGameLabelNewText != _postGameLabel.text )
			{
				_postGameLabel.text = postGameLabelNewText;
				GameSoundsManager.I.SetMusicSource( "Money", true, null );
			}
		}

		// The loop stops with under 0.005 still uncounted, so the exact score is written at the
		// end.
		_postGameLabel.text = ScoreManager.I.Cnt.ToString( "0.00" );
	}



	private void OnDisable()
	{
		// Stops the count-up if the panel is disabled partway through.
		if( BetterCoroutineManager.BcIsRunning( _bcShowFinalScore ) ) _bcShowFinalScore.Stop( false );
	}
}
