/*
 * On first start, shows "Loading" and, after two seconds, loads "AssetsScene" additively; if
 * AssetsLoaded.I already exists, it does nothing.
 */
using Bratalin;
using System.Collections;
using UnityEngine;

public class PSplash : GuiSingleton<PSplash>
{
	private const string		SCENE_NAME = "AssetsScene";
	private const string		ASSETS_NAME = "_Assets";
	private float			_percentage;



	public UILabel			Label;
	public UISlider			ProgressBar;



	private float _perc;

	public void Start()
	{
		if( AssetsLoaded.I != null )
		{
			enabled = false;
			return;
		}

		Label.text  = "Loading";
		StartCoroutine( CR_LoadLevel() );


		// Disabling the behaviour does not stop the coroutine started above, so the scene load
		// still happens.
		enabled	 = false;
	}



	private IEnumerator CR_LoadLevel()
	{
		yield return new WaitForSeconds( 2f );
		LoadLevel();
	}



	private void LoadLevel()
	{
		Application.LoadLevelAdditive( SCENE_NAME );
		enabled = false;
	}
}
