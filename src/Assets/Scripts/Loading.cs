/*
 * Start resets the time scale, sets up the ad SDKs and shows an interstitial. Update then counts
 * Timer down from one second and loads the build index in the static levelToLoad, which callers
 * set before loading this scene.
 */
using UnityEngine;

public class Loading : MonoBehaviour {
	public static int levelToLoad = 1;

	public float Timer;
	// Use this for initialization
	void Start () {
		// Timer advances by Time.deltaTime, which stays 0 while a caller's timeScale of 0 is still
		// in effect.
		Time.timeScale = 1;
		Timer = 1f;
		UnityEngine.Advertisements.Advertisement.Initialize ("YOUR_UNITY_ADS_GAME_ID");
		Heyzap.HeyzapAds.Start ("YOUR_HEYZAP_PUBLISHER_ID", 0);
		Heyzap.HZInterstitialAd.Fetch ();
		admob.Admob.Instance().initAdmob("YOUR_ADMOB_BANNER_UNIT_ID", "YOUR_ADMOB_INTERSTITIAL_UNIT_ID");
		admob.Admob.Instance().loadInterstitial();
		StartApp.StartAppWrapper.init();
		StartApp.StartAppWrapper.loadAd();

		AppLovin.SetSdkKey("YOUR_APPLOVIN_SDK_KEY");
		AppLovin.InitializeSdk();
		AppLovin.PreloadInterstitial();
		admob.Admob.Instance().showInterstitial();
		admob.Admob.Instance().loadInterstitial();
	}
	
	// Update is called once per frame
	void Update () {
		Debug.Log (Timer);
		if (Timer > 0) {
			Timer -= Time.deltaTime;
		}

		if (Timer <= 0) {
			Application.LoadLevel (levelToLoad);
		}
	}
}
