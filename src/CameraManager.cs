/// <summary>
/// The game's camera. Its icon on the HUD switches the player's fly cam as Shift does.
/// </summary>
public class CameraManager : BetterMonoBehaviourSingleton<CameraManager>
{
	public void CycleAndSetCamera()
	{
		Player player	= Player.I;

		// The fly cam can be entered only when there is more than the minimum time stored.
		if( player.InFlyCam || player.FlyCamTime > Player.MIN_FLY_CAM_ACTIVATION_TIME ) player.InFlyCam = !player.InFlyCam;
	}
}
