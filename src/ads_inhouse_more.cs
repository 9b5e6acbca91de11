/*
 * Debug panel of IMGUI buttons that spawns the in-house ad prefabs from Resources, destroys them
 * by scene name, and initializes, loads or destroys AdMob interstitial and banner ads through the
 * AdmobAd singleton. Each button acts only on the frame it is clicked.
 */
using UnityEngine;
using System.Xml.Serialization;

public class ads_inhouse_more : MonoBehaviour
{
	// Use this for initialization
	void Start ()
{
}
	
	// Update is called once per frame
	void Update ()
{
}

    void OnGUI()
{
if (GUI.Button(new Rect(10, 10, 150, 100), "inHouse")) {
    	Instantiate(Resources.Load("housead"));
	}

    
    if (GUI.Button(new Rect(10,110,150,100), "inHouse / more btn")) {
		Instantiate(Resources.Load("housead_more_btn"));
	}
if (GUI.Button(new Rect(10,210,150,100), "destroy inhouse")) {
		// Matches the name the houseadnew component gives its ancestor, not the clone name that
		// Instantiate assigns.
		Destroy(GameObject.Find("housead"));
        Destroy(GameObject.Find("housead_more_btn(Clone)"));
    }

	if(GUI.Button(new Rect(160,10,150,100), "Admob Int")) {
		AdmobAd.Instance().Init("YOUR_ADMOB_INTERSTITIAL_AD_UNIT_ID");
		AdmobAd.Instance().LoadInterstitialAd();
	}

	if (GUI.Button(new Rect(160,110,150,100), "Banner Ad")) {
        AdmobAd.Instance().Init("YOUR_ADMOB_BANNER_AD_UNIT_ID");	
		AdmobAd.Instance().LoadBannerAd(AdmobAd.BannerAdType.SMART_BANNER, AdmobAd.AdLayout.Top);
	}

	if (GUI.Button(new Rect(160,210,150,100), "Destroy banner")) {
		AdmobAd.Instance().DestroyBannerAd();
	}

}
}
