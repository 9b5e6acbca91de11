/*
 * Drives the in-round HUD. Score and timer refresh every frame during a round or pause. The
 * damage, parks-done, fly-cam and mode labels refresh on demand, and the damage label also
 * refreshes through ScoreManager's OnDamagesChange event, which Start subscribes to. Other code
 * reads steering through SteerAmount from the touch wheel, whose object is shown or hidden with
 * this component's enabled flag.
 */
using UnityEngine;

public class PHud : GuiSingleton<PHud>
{
	[SerializeField]
	private UILabel			_damagesLabel;
	[SerializeField]
	private UILabel			_scoreLabel;
	[SerializeField]
	private UILabel			_thisParkLabel;
	[SerializeField]
	private UILabel			_timerLabel;
	[SerializeField]
	private UILabel			_gameModeLabel;
	[SerializeField]
	private UISlider		_flyCamTimeSlider;
	[SerializeField]
	private TouchWheelNick		_steerWheel;

	[SerializeField]
	public Pedal			GasPedal;
	[SerializeField]
	public Pedal			BrakePedal;


	public float SteerAmount { get { return _steerWheel.CurrentFloat; } }



	private void Start()
	{
		// Subscribed in Start, so the damage label follows every damage change from then on.
		ScoreManager.I.OnDamagesChange += UpdateDamagesTimesParkedLabel;

		UpdateAllGui();
	}



	public void UpdateAllGui()
	{
		_steerWheel.gameObject.SetActive( enabled );

		UpdateDamagesTimesParkedLabel();
		UpdateFlyCamSlider();
		UpdateGameModeLabel();
	}



	public void UpdateGameModeLabel()
	{
		switch( GameManager.I.GameMode )
		{
			case GameModes.TimeTrial:
				_gameModeLabel.text	 = "Time Trial";
				break;
			case GameModes.FreeRoam:
				_gameModeLabel.text	 = "Free Roam";
				break;
			default:
				// Any mode besides these two throws, so a new GameModes value needs a case here.
				throw new System.ArgumentOutOfRangeException();
		}
	}



	private void PauseMenu()
	{
		// Loads the "housead" resource and creates a copy before the state changes. The pause
		// menu's buttons destroy an object found by that name.
		Instantiate( Resources.Load( "housead" ));

		GameManager.I.GameState.SetState( GameStates.PauseMenu );
	}



	private void CycleCamera()
	{
		CameraManager.I.CycleAndSetCamera();
	}



	public void UpdateFlyCamSlider()
	{
		// Maps FlyCamTime onto the slider's 0..1 range; the most fly-cam time fills the bar.
		_flyCamTimeSlider.value = Player.I.FlyCamTime / Player.MAX_FLY_CAM_TIME;
	}



	private void Update()
	{
		if( GameManager.I.GameState.Enum == GameStates.Round ||
		    GameManager.I.GameState.Enum == GameStates.PauseMenu )
		{
			// The score is padded to two digits, e.g. 7 shows as "07". RoundTime is scaled by
			// 0.001, so 12345 shows as "12.3".
			_scoreLabel.text   = ScoreManager.I.Cnt.ToString( "00" );
			_timerLabel.text   = (GameManager.I.RoundTime * 0.001f).ToString( "0.0" );
		}
		else
		{
			// In any other state, the labels show their captions instead of numbers.
			_scoreLabel.text   = "Score";
			_timerLabel.text   = "Time";
		}
	}



	public void UpdateDamagesTimesParkedLabel()
	{
		ScoreManager scoreManager = ScoreManager.I;

		// Shows damage of the current park and parks done out of the parks to win, e.g. "$250  3 / 10".
		_damagesLabel.text	   = Color.red.Hex() + "$" + scoreManager.CurrentParkDamage.ToString("0") + Color.white.Hex() + "  " + scoreManager.ParkTimes + " / " + GameManager.PARKS_TO_WIN;
		// Points left for this park: 1000 minus its damage, never below zero. For example, 250
		// damage shows 750 and 1200 damage shows 0.
		_thisParkLabel.text = ((1000f - scoreManager.CurrentParkDamage) > 0 ? (1000f - scoreManager.CurrentParkDamage) : 0f).ToString("0");
	}



	public void UpdateFlyCamSliderColor( Color color )
	{
		_flyCamTimeSlider.foregroundWidget.color = color;
	}



	private void OnEnable()
	{
		// Keeps the steering wheel's active state matching this component's enabled flag. The null
		// check covers a missing wheel reference.
		if( _steerWheel != null ) _steerWheel.gameObject.SetActive( enabled );
	}



	private void OnDisable()
	{
		if( _steerWheel != null ) _steerWheel.gameObject.SetActive( enabled );
	}
}
