/*
 * Plays the game end to end through the text commands inherited from GameTest, one fact per job a
 * player can do. Most facts reach a known state through Start or StartRound and then pass Run a
 * series of commands such as send, set, wait, key, click, crash and park, in the order a player
 * would act. Each fact then checks singleton state or the text of a UI label read through Label.
 */
using System.Linq;
using System.Reflection;
using UnityEngine;
using Xunit;

/// <summary>
/// One test a job of the game, played with the start's commands.
/// </summary>
public class JobTests : GameTest
{
	/// <summary>
	/// Calls Scenes.Start directly instead of the inherited Start so the splash can be seen before
	/// any time passes. Two seconds of waiting must then bring the menu and a two-vehicle roster,
	/// with the car selected both on the player and on the active vehicle.
	/// </summary>
	[Fact]
	public void Start_ShowsTheSplashThenLoadsTheAssetsAndTheMenu()
	{
		Scenes.Start( GameModes.TimeTrial );
		Assert.Equal( "state: Splash\n  PSplash/Label: Loading", Commands.Show() );
		Assert.StartsWith( "state: Menu", Run( "wait 2" ) );
		Assert.Equal( 2, Player.I.Vehicles.Length );
		Assert.Equal( VehicleType.Car, Player.I.CurrentPlayerVehicleEnum );
		Assert.Equal( VehicleType.Car, Vehicle.VehicleType );
	}

	[Fact]
	public void MenuPlay_ShowsTheTutorialOfTheMode()
	{
		// Play from the menu leads to the tutorial state rather than straight into a round, and
		// the tutorial text is matched by a fragment of its wording.
		Start();
		Run( "send PMenu Play" );
		Assert.Equal( GameStates.Tutorial, GameManager.I.GameState.Enum );
		Assert.Contains( "TEN TIMES", Label( "PTutorial/_tutorial" ) );
	}

	[Fact]
	public void Customization_CyclesCarAndBusRecoloursAndContinues()
	{
		Start();
		Run( "send PMenu Play", "send PTutorial GotIt" );
		// Customization's default car colour is (0, 1, 0.35). Cycling to the bus must also place
		// it at the start position. With the red slider at 1, cycling back gives (1, 1, 0.35), so
		// only the red channel changes, and Continue moves on to the count-down.
		Assert.Equal( new Color( 0, 1, 0.35f ), Vehicle.CarColor );
		Run( "send PPlayerCustomization CycleVehicle" );
		Assert.Equal( VehicleType.Bus, Player.I.CurrentPlayerVehicleEnum );
		Assert.Equal( GameStartPlayerPosition.I.ThisT.position, Vehicle.ThisT.position );
		Run( "set PPlayerCustomization/_rSlider 1", "send PPlayerCustomization CycleVehicle" );
		Assert.Equal( VehicleType.Car, Player.I.CurrentPlayerVehicleEnum );
		Assert.Equal( new Color( 1, 1, 0.35f ), Vehicle.CarColor );
		Run( "send PPlayerCustomization Continue" );
		Assert.Equal( GameStates.RoundCountDown, GameManager.I.GameState.Enum );
	}

	[Fact]
	public void CountDown_Counts321GoThenTheRoundStarts()
	{
		Start();
		Run( "send PMenu Play", "send PTutorial GotIt", "send PPlayerCustomization Continue" );
		// Each pass reads the label while the count-down is still running and then advances one
		// second, so four seconds show 3, 2, 1 and Go! before the round state begins.
		foreach( string shown in new[] { "3", "2", "1", "Go!" } )
		{
			Assert.Equal( GameStates.RoundCountDown, GameManager.I.GameState.Enum );
			Assert.Equal( shown, Label( "PRoundStart/_startTimeLabel" ) );
			Run( "wait 1" );
		}
		Assert.Equal( GameStates.Round, GameManager.I.GameState.Enum );
	}

	[Fact]
	public void Hud_ShowsScoreAndTimeOnlyInARound()
	{
		Start();
		Run( "send PMenu Play", "send PTutorial GotIt", "send PPlayerCustomization Continue" );
		// Before the round the timer label holds placeholder text. After the four-second
		// count-down and one crash, it shows RoundTime scaled by 0.001 with one decimal, for
		// example 12345 as 12.3, and the score padded to two digits. The damage and park labels
		// are checked against fixed strings for that one crash.
		Assert.Equal( "Time", Label( "PHud/_timerLabel" ) );
		Assert.Equal( "Time Trial", Label( "PHud/_gameModeLabel" ) );
		Run( "wait 4", "crash 11 125" );
		Assert.Equal( ( GameManager.I.RoundTime * 0.001f ).ToString( "0.0" ), Label( "PHud/_timerLabel" ) );
		Assert.Equal( ScoreManager.I.Cnt.ToString( "00" ), Label( "PHud/_scoreLabel" ) );
		Assert.Equal( "[ff0000]$250[ffffff]  0 / 10", Label( "PHud/_damagesLabel" ) );
		Assert.Equal( "750", Label( "PHud/_thisParkLabel" ) );
	}

	[Fact]
	public void PedalsAndWheel_DriveTheVehicleOnlyInARound()
	{
		Start();
		Run( "send PMenu Play", "send PTutorial GotIt", "send PPlayerCustomization Continue", "send GasPedal OnPress true" );
		// The gas press made during the count-down has no effect then. Once the round runs, motor
		// input reads 1 and both pedals read full, while a wheel drag of 50 gives a steer input of
		// 0.5.
		Assert.Equal( 0, Vehicle.CControl.motorInput );
		Run( "wait 4", "send _steerWheel OnDrag 50,0", "send BrakePedal OnPress true" );
		Assert.Equal( 1, Vehicle.CControl.motorInput );
		Assert.Equal( 1, Vehicle.CControl.brakeInput );
		Assert.Equal( 0.5f, Vehicle.CControl.steerInput );
	}

	[Fact]
	public void FlyCam_ShiftAndTheCameraIconSwitchItItDrainsAndRefills()
	{
		// Flying reparents the camera under the vehicle's fly position. Two seconds of flight
		// leave the budget just under 3, and one second after switching back it has refilled to
		// between 3.2 and 3.35. With the budget forced to 0.5, the icon toggle followed by Shift
		// leaves the player out of fly mode.
		StartRound();
		Run( "key LeftShift" );
		Assert.Equal( Vehicle.CamFlyPositionT, CameraManager.I.ThisT.parent );
		Run( "wait 2" );
		Assert.InRange( Player.I.FlyCamTime, 2.9f, 3 );
		Run( "send PHud CycleCamera", "wait 1" );
		Assert.Equal( Vehicle.CamPositionT, CameraManager.I.ThisT.parent );
		Assert.InRange( Player.I.FlyCamTime, 3.2f, 3.35f );
		Player.I.FlyCamTime = 0.5f;
		Run( "send PHud CycleCamera", "key LeftShift" );
		Assert.False( Player.I.InFlyCam );
	}

	[Fact]
	public void Crashes_CostDamageByLayerButNotWhileInvulnerable()
	{
		StartRound();
		// Three crashes of 10 on layers 11, 12 and 5 must total 32 damage to three decimal places
		// yet count as only two crashes, so layers are not treated alike. After the invulnerable
		// pickup, a further crash adds no damage.
		Run( "crash 11 10", "crash 12 10", "crash 5 10" );
		Assert.Equal( 32, ScoreManager.I.CurrentParkDamage, 3 );
		Assert.Equal( 2, ScoreManager.I.CrashTimes );
		PickUp<PuInvulnerable>();
		Run( "crash 11 10" );
		Assert.Equal( 0, ScoreManager.I.CurrentParkDamage );
		// Ends the round through the pause menu, which the power-up fact shows also ends running
		// power-ups.
		Run( "send PHud PauseMenu", "send PPauseMenu Quit" );
	}

	[Fact]
	public void Parking_OnTheTargetCountsMovesTheTargetAndTheTenthWins()
	{
		StartRound();
		// The target position is saved first so the fact can show that a good park moves it. Nine
		// more parks make ten, which wins the round and is reported in green on the results
		// screen.
		Vector3 target = ParkingChecker.I.ThisT.position;
		Run( "park" );
		Assert.Equal( 1, ScoreManager.I.ParkTimes );
		Assert.NotEqual( target, ParkingChecker.I.ThisT.position );
		Run( Enumerable.Repeat( "park", 9 ).ToArray() );
		Assert.Equal( GameStates.RoundWin, GameManager.I.GameState.Enum );
		Assert.Contains( "park [00ff00]10[ffffff] times", Label( "PPostRound/_totalDamagesLabel" ) );
	}

	[Fact]
	public void PowerUps_TakeEffectAndTheRoundsEndUndoesThem()
	{
		StartRound();
		// The bomb must launch the first parked car upward at once and, after 3.5 seconds, move it
		// to x 10000. Extra time lowers RoundTime by more than 2000, so a lower RoundTime means
		// more time left. Half cars disables the second car within a second, and the four pickups
		// leave three running.
		Transform parkedCar = VehicleSorter.I.AllVehicles[ VehicleType.Car ][ 0 ].VehicleT;
		PickUp<PuBomb>();
		Assert.True( parkedCar.rigidbody.velocity.y > 0 );
		Run( "wait 3.5" );
		Assert.Equal( 10000, parkedCar.localPosition.x );
		float roundTime = GameManager.I.RoundTime;
		PickUp<PuExtraTime>();
		Assert.True( GameManager.I.RoundTime < roundTime - 2000 );
		PickUp<PuInvulnerable>();
		Assert.True( PuInvulnerable.Invulnerable );
		Transform halvedCar = VehicleSorter.I.AllVehicles[ VehicleType.Car ][ 1 ].VehicleT;
		PickUp<PuHalfCars>();
		Run( "wait 1" );
		Assert.False( halvedCar.gameObject.activeSelf );
		Assert.Equal( 3, PowerUpManager.I.RunningPowerUps.Count );
		// Quitting must undo every lasting effect: the disabled car comes back, invulnerability
		// ends and the running list empties.
		Run( "send PHud PauseMenu", "send PPauseMenu Quit" );
		Assert.True( halvedCar.gameObject.activeSelf );
		Assert.False( PuInvulnerable.Invulnerable );
		Assert.Empty( PowerUpManager.I.RunningPowerUps );
	}

	[Fact]
	public void Score_ComesFromRoundTimeAndDamageAndTheThirdParkAsksForAnAd()
	{
		StartRound();
		// With RoundTime forced to 1000000 and one crash of 50, the score must be 2900. No
		// interstitial is asked for after two parks, but one is after the third.
		GameManager.I.RoundTime = 1000000;
		Run( "crash 11 50" );
		Assert.Equal( 2900, ScoreManager.I.Cnt );
		Run( "park", "park" );
		Assert.DoesNotContain( "interstitial", Output.ToString() );
		Run( "park" );
		Assert.Contains( "AdmobAd: interstitial", Output.ToString() );
	}

	[Fact]
	public void Remarks_PutANameInPlaceOfTheToken()
	{
		StartRound();
		// Reads the private _names array by reflection so remarks can be matched against it. Each
		// of 60 zero-damage crashes reads the hint after half a second and then waits 3.5 seconds
		// before the next crash. No remark may keep the #N# token, and at least one must hold a
		// name.
		string[] names = (string[]) typeof( PHints ).GetField( "_names", BindingFlags.Instance | BindingFlags.NonPublic ).GetValue( PHints.I );
		string[] remarks = Enumerable.Range( 0, 60 ).Select( i =>
		{
			Run( "crash 11 0", "wait 0.5" );
			string remark = Label( "PHints/_hintLabel" );
			Run( "wait 3.5" );
			return remark;
		} ).ToArray();
		Assert.DoesNotContain( remarks, remark => remark.Contains( "#N#" ) );
		Assert.Contains( remarks, remark => names.Any( remark.Contains ) );
	}

	[Fact]
	public void Pause_ResumesRestartsAndQuits()
	{
		StartRound();
		// After a park, the pause menu shows an in-house ad object, and Resume removes it. Restart
		// returns to the count-down with parks reset to zero, and Quit after a new count-down ends
		// in the fail state with a red message.
		Run( "park", "send PHud PauseMenu" );
		Assert.NotNull( GameObject.Find( "housead" ) );
		Run( "send PPauseMenu Resume" );
		Assert.Equal( GameStates.Round, GameManager.I.GameState.Enum );
		Assert.Null( GameObject.Find( "housead" ) );
		Run( "send PHud PauseMenu", "send PPauseMenu Restart" );
		Assert.Equal( GameStates.RoundCountDown, GameManager.I.GameState.Enum );
		Assert.Equal( 0, ScoreManager.I.ParkTimes );
		Run( "wait 4", "send PHud PauseMenu", "send PPauseMenu Quit" );
		Assert.Equal( GameStates.RoundFail, GameManager.I.GameState.Enum );
		Assert.Equal( "[ff0000]You quit!", Label( "PPostRound/_statusLabel" ) );
	}

	[Fact]
	public void Results_RefuseAnEmptyOrTheDefaultNameAndPostAGoodOne()
	{
		StartRound();
		Run( Enumerable.Repeat( "park", 10 ).ToArray() );
		// Submitting with the default name and then with an empty name both leave the win state in
		// place. A real name plus a zero wait reaches the highscore table, which lists this
		// round's score.
		Run( "send PPostRound Submit", "set PPostRound/_scoreInput", "send PPostRound Submit" );
		Assert.Equal( GameStates.RoundWin, GameManager.I.GameState.Enum );
		Run( "set PPostRound/_scoreInput Bob", "send PPostRound Submit", "wait 0" );
		Assert.Equal( GameStates.HighscoreTable, GameManager.I.GameState.Enum );
		Assert.Equal( "------ Score\n[ffffff]" + ScoreManager.I.Cnt + "\n", Label( "PHighscoreTableScreen/_tableScoreLabel" ) );
	}

	[Fact]
	public void HighscoreTable_ListsTheBestFirstOrTellsTheServiceFailed()
	{
		Start();
		// Two scores are posted straight to the service, and the table must list the higher one
		// first. With the service marked unreachable, reopening the table shows a failure status
		// and one placeholder row.
		BratalinAPI.I.PostHighscores( new HighScore( "Ann", 10 ), 1, () => { }, null );
		BratalinAPI.I.PostHighscores( new HighScore( "Bob", 30 ), 1, () => { }, null );
		Run( "send PSettings Highscores" );
		Assert.Equal( "Player ------\n[ffffff]Bob\nAnn\n", Label( "PHighscoreTableScreen/_tableNameLabel" ) );
		BratalinAPI.I.IsReachable = false;
		Run( "send PHighscoreTableScreen Back", "send PSettings Highscores" );
		Assert.StartsWith( "Failed to get scores.", Label( "PHighscoreTableScreen/_statusLabel" ) );
		Assert.Equal( "Player ------\n[ffffff]...\n", Label( "PHighscoreTableScreen/_tableNameLabel" ) );
	}

	[Fact]
	public void Settings_ApplyAndKeepVolumeAndQualityAndSwitchFullScreen()
	{
		Start();
		// Volume starts at 50. Sliders at 0 and 0.6 give silent audio and quality level 3, and
		// full screen makes the preloader as wide as the screen. After a second Start the labels
		// read Off and 4, so both settings outlast the restart.
		Assert.Equal( "50", Label( "PSettings/_volumeSliderLabel" ) );
		Run( "set PSettings/_volumeSlider 0", "set PSettings/_qualitySlider 0.6", "send PSettings FullScreen" );
		Assert.Equal( 0, AudioListener.volume );
		Assert.Equal( 3, QualitySettings.GetQualityLevel() );
		Assert.True( Screen.fullScreen );
		Assert.Equal( Screen.currentResolution.width, GameObject.Find( "PBlack/_preloader" ).GetComponent<UIWidget>().width );
		Start();
		Assert.Equal( "Off", Label( "PSettings/_volumeSliderLabel" ) );
		Assert.Equal( "4", Label( "PSettings/_qualitySliderLabel" ) );
	}

	[Fact]
	public void InHouseAds_OpenTheBannerLinkAndMoreGamesAndTheTestButtonsWork()
	{
		Start();
		// Clicks land at fixed screen points. The banner opens a web link and the more-games path
		// opens a store link. The last three clicks use the test buttons, which close the in-house
		// ad and its more button and ask for an interstitial and a smart banner.
		Run( "click 20 580", "wait 0.1", "send banner OnClick", "wait 0.1" );
		Assert.Contains( "OpenURL http://", Output.ToString() );
		Run( "click 20 480", "click 810 510" );
		Assert.Contains( "OpenURL market://", Output.ToString() );
		Run( "click 20 380", "click 170 580", "click 170 480" );
		Assert.Null( GameObject.Find( "housead" ) );
		Assert.Null( GameObject.Find( "housead_more_btn(Clone)" ) );
		Assert.Contains( "AdmobAd: interstitial", Output.ToString() );
		Assert.Contains( "AdmobAd: SMART_BANNER banner", Output.ToString() );
	}

	[Fact]
	public void Pooler_GivesBackPooledObjectsSkippingDestroyedOnes()
	{
		// Pooling deactivates the object. A pooled object that was destroyed is skipped, so Get
		// returns the second one, and an empty pool returns null.
		Scenes.Start( GameModes.TimeTrial );
		Pedal first = new GameObject( "first" ).AddComponent<Pedal>();
		Pedal second = new GameObject( "second" ).AddComponent<Pedal>();
		Pooler<Pedal>.Pool( first );
		Pooler<Pedal>.Pool( second );
		Assert.False( first.gameObject.activeSelf );
		Object.Destroy( first.gameObject );
		Assert.Same( second, Pooler<Pedal>.Get() );
		Assert.Null( Pooler<Pedal>.Get() );
	}

	[Fact]
	public void FreeRoam_HasItsOwnTutorialAFreeFlyCamAndNoHighscores()
	{
		// Free Roam hides the highscore button and shows its own green tutorial. It keeps the fly
		// budget at its maximum after two seconds of flight, and ten parks end with a message that
		// no highscores are kept.
		Start( GameModes.FreeRoam );
		Assert.Null( GameObject.Find( "PSettings/_highscoreButton" ) );
		Run( "send PMenu Play" );
		Assert.StartsWith( "[00ff00]DRIVE AROUND", Label( "PTutorial/_tutorial" ) );
		Run( "send PTutorial GotIt", "send PPlayerCustomization Continue", "wait 4", "key LeftShift", "wait 2" );
		Assert.Equal( "Free Roam", Label( "PHud/_gameModeLabel" ) );
		Assert.Equal( Player.MAX_FLY_CAM_TIME, Player.I.FlyCamTime );
		Run( Enumerable.Repeat( "park", 10 ).ToArray() );
		Assert.Equal( "No highscores in Free Roam!", Label( "PPostRound/_statusLabel" ) );
	}
}
