// Stand-in for the vehicle physics controller: it keeps its inputs, and while readUserInput is on
// it takes them each frame from the HUD's wheel and pedals. The vehicle is not simulated.
using UnityEngine;

public class CarControl : MonoBehaviour
{
	public float steerInput;
	public float motorInput;
	public float brakeInput;
	public int gearInput;
	public bool readUserInput;

	private void Update()
	{
		if( !readUserInput ) return;

		steerInput = PHud.I.SteerAmount;
		motorInput = PHud.I.GasPedal.IsPressed ? 1 : 0;
		brakeInput = PHud.I.BrakePedal.IsPressed ? 1 : 0;
	}
}
