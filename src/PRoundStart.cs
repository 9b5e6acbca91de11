/*
 * Shows the seconds left before the round, with 0 displayed as "Go!".
 */
using UnityEngine;

public class PRoundStart : GuiSingleton<PRoundStart>
{
	[SerializeField]
	private UILabel	_startTimeLabel;



	public void SetTime( int secondsLeft )
	{
		_startTimeLabel.text	= secondsLeft != 0 ? secondsLeft.ToString() : "Go!";
	}
}
