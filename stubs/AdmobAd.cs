// Stand-in for the ad service's client: it prints what it is asked to show and shows nothing.
using System;

public class AdmobAd
{
	public enum BannerAdType
	{
		SMART_BANNER
	}

	public enum AdLayout
	{
		Top
	}

	private static AdmobAd _instance;
	private string _adUnitId;

	public static AdmobAd Instance()
	{
		return _instance ?? ( _instance = new AdmobAd() );
	}

	public void Init( string adUnitId )
	{
		_adUnitId = adUnitId;
	}

	public void LoadInterstitialAd()
	{
		Console.WriteLine( "AdmobAd: interstitial ad of " + _adUnitId );
	}

	public void LoadBannerAd( BannerAdType type, AdLayout layout )
	{
		Console.WriteLine( "AdmobAd: " + type + " banner ad of " + _adUnitId + " at " + layout );
	}

	public void DestroyBannerAd()
	{
		Console.WriteLine( "AdmobAd: banner ad removed" );
	}
}
