using System.Collections;
using System.Linq;
using UnityEngine;

/// <summary>
/// The game flow: every state shows its own panels, a round is reset and counted down before it
/// runs, and the round's time, parks and crashes are counted while it runs.
/// </summary>
public class GameManager : BetterMonoBehaviourSingleton<GameManager>
{
	public const int		PARKS_TO_WIN = 10;



	/// <summary>
	/// The scene's setting; Time Trial unless set.
	/// </summary>
	public GameModes		GameMode;
	/// <summary>
	/// Milliseconds of the round so far.
	/// </summary>
	public float			RoundTime;

	private BetterCoroutine		_bcCountDown;



	public GameState GameState { get; private set; }



	protected override void Awake()
	{
		base.Awake();

		GameState	= new GameState( OnStateChange );
	}



	/// <summary>
	/// Every loader in the scene runs in turn before the menu shows.
	/// </summary>
	private IEnumerator Start()
	{
		ParkingChecker.I.Parked		+= OnParked;
		// There are no highscores in Free Roam.
		PSettings.I.ShowHighscoreButton	 = GameMode == GameModes.TimeTrial;

		foreach( ILoadable loadable in FindObjectsOfType<MonoBehaviour>().OfType<ILoadable>() )
		{
			yield return loadable.Load();
		}

		GameState.SetState( GameStates.Menu );
	}



	private void Update()
	{
		if( GameState.Enum == GameStates.Round ) RoundTime += Time.deltaTime * 1000;
	}



	public static bool ColliderIsPlayer( Collider col )
	{
		return col == Player.I.CurrentPlayerVehicle.collider;
	}



	public void RestartRound()
	{
		GameState.SetState( GameStates.RoundCountDown );
	}



	public void SetStateRoundFail( string reason )
	{
		GameState.SetState( GameStates.RoundFail );
		PPostRound.I.UpdateGui_Fail( reason );
	}



	/// <summary>
	/// A crash in a round adds to the park's damage: none while invulnerable, and with cash for crash
	/// it is taken off the round time instead.
	/// </summary>
	public void OnCollide( float damage )
	{
		if( GameState.Enum != GameStates.Round ) return;

		if( !PuInvulnerable.Invulnerable )
		{
			if( PuCashForCrash.CashForCrash ) RoundTime -= damage;
			else ScoreManager.I.CurrentParkDamage += damage;
		}

		PHints.I.ShowHintCollision();
	}



	/// <summary>
	/// Each park moves the target and shuffles the parked vehicles; the tenth wins the round.
	/// </summary>
	private void OnParked()
	{
		if( GameState.Enum != GameStates.Round ) return;

		ScoreManager scoreManager	 = ScoreManager.I;

		scoreManager.ParkTimes++;
		scoreManager.CurrentParkDamage	 = 0;
		PHints.I.ShowHintParked();
		ParkingChecker.I.Reset();
		VehicleSorter.I.Shuffle();
		PowerUpCollider.I.ResetPowerup();

		if( scoreManager.ParkTimes < PARKS_TO_WIN ) return;

		GameState.SetState( GameStates.RoundWin );
		PPostRound.I.UpdateGui_Win();
	}



	private void OnStateChange( GameStates state )
	{
		// A panel is shown by enabling and activating it, and hidden the other way round.
		MonoBehaviour[] shownPanels	= Panels( state );

		foreach( MonoBehaviour panel in System.Enum.GetValues( typeof( GameStates ) ).Cast<GameStates>().SelectMany( Panels ).Distinct() )
		{
			panel.enabled	= shownPanels.Contains( panel );
			panel.gameObject.SetActive( panel.enabled );
		}

		bool isRound	= state == GameStates.Round;

		Player.I.enabled		= isRound;
		ParkingChecker.I.enabled	= isRound;
		PHints.I.ShowHints	= isRound;

		if( state != GameStates.RoundCountDown && BetterCoroutineManager.BcIsRunning( _bcCountDown ) ) _bcCountDown.Stop( false );

		switch( state )
		{
			case GameStates.Tutorial:
				PTutorial.I.UpdateTutorialText();
				break;
			case GameStates.RoundCountDown:
				// The round's end force-stops the running power-ups.
				PowerUpManager.I.RunPowerUps	= false;
				ResetRound();
				BetterCoroutineManager.Begin( ref _bcCountDown, CR_CountDown(), this, "Round Count Down" );
				break;
			case GameStates.Round:
				PowerUpManager.I.RunPowerUps	= true;
				break;
			case GameStates.RoundWin:
			case GameStates.RoundFail:
				PowerUpManager.I.RunPowerUps	= false;
				break;
		}
	}



	private static MonoBehaviour[] Panels( GameStates state )
	{
		switch( state )
		{
			case GameStates.Splash:
				return new MonoBehaviour[] { PSplash.I };
			case GameStates.Menu:
				return new MonoBehaviour[] { PTitle.I, PMenu.I, PSettings.I };
			case GameStates.Tutorial:
				return new MonoBehaviour[] { PTutorial.I, PSettings.I };
			case GameStates.PlayerCustomization:
				return new MonoBehaviour[] { PPlayerCustomization.I };
			case GameStates.RoundCountDown:
				return new MonoBehaviour[] { PRoundStart.I, PHud.I };
			case GameStates.Round:
				return new MonoBehaviour[] { PHud.I };
			case GameStates.PauseMenu:
				return new MonoBehaviour[] { PPauseMenu.I, PHud.I };
			case GameStates.RoundWin:
			case GameStates.RoundFail:
				return new MonoBehaviour[] { PPostRound.I };
			case GameStates.HighscoreTable:
				return new MonoBehaviour[] { PHighscoreTableScreen.I };
			default:
				return new MonoBehaviour[ 0 ];
		}
	}



	private void ResetRound()
	{
		ScoreManager.I.Reset();
		RoundTime	= 0;

		foreach( IResettable resettable in FindObjectsOfType<MonoBehaviour>().OfType<IResettable>() ) resettable.Reset();

		VehicleSorter.I.Shuffle();
		PowerUpCollider.I.ResetPowerup();
		PHud.I.UpdateAllGui();
	}



	/// <summary>
	/// 3, 2, 1 and "Go!" a second apart, then the round.
	/// </summary>
	private IEnumerator CR_CountDown()
	{
		for( int secondsLeft = 3; secondsLeft >= 0; secondsLeft-- )
		{
			PRoundStart.I.SetTime( secondsLeft );
			yield return new WaitForSeconds( 1 );
		}

		GameState.SetState( GameStates.Round );
	}
}
