/*
 * Settings panel for volume, quality level, full screen and a way to the highscore table. Awake
 * hooks both sliders, restores their values from PlayerPrefs (defaults 0.5 for volume, 1 for
 * quality) and applies the volume. Each later slider change is applied at once and saved back
 * under the same key.
 */
using UnityEngine;

public class PSettings : GuiSingleton<PSettings>
{
	[SerializeField]
	private UILabel		_qualityLabel;
	[SerializeField]
	private UISlider	_qualitySlider;
	[SerializeField]
	private UILabel		_qualitySliderLabel;
	[SerializeField]
	private UILabel		_volumeLabel;
	[SerializeField]
	private UISlider	_volumeSlider;
	[SerializeField]
	private UILabel		_volumeSliderLabel;
	[SerializeField]
	private UIWidget	 _highscoreButton;
	private bool		_showHighscoreButton;



	protected override void Awake()
	{
		base.Awake();

		// Audio is muted here and only set to the stored volume by the OnVolumeSliderChange call
		// at the end of Awake.
		AudioListener.volume		= 0;
		// Six steps give quality levels 0 to 5.
		_qualitySlider.numberOfSteps	= 6;
		
		_volumeSlider.onChange.Add( new EventDelegate( OnVolumeSliderChange ) );
		_qualitySlider.onChange.Add( new EventDelegate( OnQualitySliderChange ) );

		_volumeSlider.value = PlayerPrefs.GetFloat( "Volume", 0.5f );
		_qualitySlider.value = PlayerPrefs.GetFloat( "Quality", 1 );

		OnVolumeSliderChange();
	}



	public bool ShowHighscoreButton
	{
		get { return _showHighscoreButton; }
		set
		{
			_showHighscoreButton = value;

			_highscoreButton.gameObject.SetActive( _showHighscoreButton );
		}
	}



	private void FullScreen()
	{
		if( Screen.fullScreen )
		{
			// Leaving full screen always drops to a 960x600 window; entering full screen uses the
			// monitor's current resolution and refresh rate.
			Screen.SetResolution( 960, 600, false );
		}
		else
		{
			Resolution curRes = Screen.currentResolution;
			Screen.SetResolution( curRes.width, curRes.height, true, curRes.refreshRate );
		}

		if( PBlack.I != null ) PBlack.I.UpdatePreloaderStretch();
	}



	private void Highscores()
	{
		GameManager.I.GameState.SetState( GameStates.HighscoreTable );
	}



	private void OnVolumeSliderChange()
	{
		// A value of 0.5 shows "50"; exactly 0 shows "Off" and tints the label red.
		_volumeSliderLabel.text = _volumeSlider.value > 0 ? Mathf.RoundToInt( _volumeSlider.value * 100f ).ToString() : "Off";
		AudioListener.volume	= _volumeSlider.value;
		TweenColor.Begin( _volumeLabel.gameObject, 1, _volumeSlider.value > 0 ? Color.white : Color.red );

		PlayerPrefs.SetFloat( "Volume", _volumeSlider.value );
	}



	private void OnQualitySliderChange()
	{
		// Maps the stepped 0..1 value to a level. For example, 0.4 × 5 = 2 gives level 2, shown as
		// "3".
		int qualityLevel	    = Mathf.RoundToInt( _qualitySlider.value * ( _qualitySlider.numberOfSteps - 1 ) );

		_qualitySliderLabel.text    = (qualityLevel+1).ToString();
		QualitySettings.SetQualityLevel( qualityLevel );
		TweenColor.Begin( _qualityLabel.gameObject, 1, Color.Lerp( Color.red, Color.green, _qualitySlider.value ) );

		PlayerPrefs.SetFloat( "Quality", _qualitySlider.value );
	}
}
