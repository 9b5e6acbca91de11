/*
 * Pre-round screen where the player swaps between the bus and the car and tints the current
 * vehicle with three sliders. Load sets the default colour (0, 1, 0.35) and hooks each slider to
 * UpdatePlayerColor. OnEnable applies that colour and puts the current vehicle at the start
 * marker, and Continue leaves for the round countdown.
 */
using Bratalin;
using System.Collections;
using UnityEngine;

public class PPlayerCustomization : GuiSingleton< PPlayerCustomization >, ILoadable
{
	[SerializeField]
	private UISlider		_rSlider;
	[SerializeField]
	private UISlider		_bSlider;
	[SerializeField]
	private UISlider		_gSlider;



	private VehicleType VehicleType { get { return Player.I.CurrentPlayerVehicleEnum; } }



	private void OnEnable()
	{
		UpdatePlayerColor();
		UpdateGui();
	}



	private void CycleVehicle()
	{
		// Any vehicle other than Bus switches to Bus; only Bus switches to Car.
		SetPlayerType( VehicleType == VehicleType.Bus ? VehicleType.Car : VehicleType.Bus );
		UpdatePlayerColor();
	}



	private void SetPlayerType( VehicleType newVehicleType )
	{
		// If SetVehicle refuses the switch, no vehicle is moved.
		if (!Player.I.SetVehicle(newVehicleType))
		{
			return;
		}

		foreach( PlayerVehicle playerVehicle in Player.I.Vehicles )
		{
			// Every vehicle is parked far above the map, then UpdateGui brings just the current
			// one back to the start marker.
			playerVehicle.ThisT.position = new Vector3( 0, 10000, 0 );
		}

		UpdateGui();
	}



	private void UpdatePlayerColor()
	{
		if( Player.I.CurrentPlayerVehicle != null ) Player.I.CurrentPlayerVehicle.CarColor = new Color( _rSlider.value, _gSlider.value, _bSlider.value );
	}



	private void Continue()
	{
		Destroy(GameObject.Find("housead"));
		GameManager.I.GameState.SetState( GameStates.RoundCountDown );
	}



	private static void UpdateGui()
	{
		Player.I.CurrentPlayerVehicle.ThisT.position	    = GameStartPlayerPosition.I.ThisT.position;
		Player.I.CurrentPlayerVehicle.ThisT.rotation	    = GameStartPlayerPosition.I.ThisT.rotation;
		Player.I.CurrentPlayerVehicle.CControl.steerInput   = 0;
	}



	public IEnumerator Load()
	{
		_rSlider.value	  = 0f;
		_gSlider.value	  = 1f;
		_bSlider.value	  = 0.35f;

		_rSlider.onChange.Add( new EventDelegate( UpdatePlayerColor ) );
		_bSlider.onChange.Add( new EventDelegate( UpdatePlayerColor ) );
		_gSlider.onChange.Add( new EventDelegate( UpdatePlayerColor ) );

		yield break;
	}
}
