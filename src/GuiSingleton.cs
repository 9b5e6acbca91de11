using System.Collections;
using UnityEngine;

/// <summary>
/// A screen panel. PT fades the alpha of the panel's UIPanel in or out over the given seconds; a
/// fade never deactivates the panel.
/// </summary>
public class GuiSingleton<T> : BetterMonoBehaviourSingleton<T> where T : GuiSingleton<T>
{
	private BetterCoroutine		_bcFade;



	public static T PT { get { return I; } }



	public void FadePanelIn( float seconds )
	{
		Fade( 1, seconds );
	}



	public void FadePanelOut( float seconds )
	{
		Fade( 0, seconds );
	}



	private void Fade( float alpha, float seconds )
	{
		// A new fade takes over from one still running.
		if( BetterCoroutineManager.BcIsRunning( _bcFade ) ) _bcFade.Stop( false );

		BetterCoroutineManager.Begin( ref _bcFade, CR_Fade( GetComponent<UIPanel>(), alpha, seconds ), this, "Fade Panel" );
	}



	private IEnumerator CR_Fade( UIPanel panel, float alpha, float seconds )
	{
		float startAlpha	= panel.alpha;

		for( float time = 0; time < seconds; time += Time.deltaTime )
		{
			panel.alpha	= startAlpha + ( alpha - startAlpha ) * time / seconds;
			yield return null;
		}

		panel.alpha	= alpha;
	}
}
