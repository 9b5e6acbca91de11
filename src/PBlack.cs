using UnityEngine;

/// <summary>
/// The black preloader behind the splash.
/// </summary>
public class PBlack : GuiSingleton<PBlack>
{
	[SerializeField]
	private UIWidget		_preloader;



	public void UpdatePreloaderStretch()
	{
		_preloader.width	= Screen.width;
		_preloader.height	= Screen.height;
	}
}
