/*
 * Runs one timed parking level. The player car must stay inside this object's trigger at low speed
 * until a five-second parking bar fills, and it must do so before the countdown in Timer runs out.
 * OnTriggerStay and OnTriggerExit set _isParking. Update turns that flag into ParkingTimer
 * progress, and at five seconds into _isMission, which makes Complete save the level's unlock key
 * and freeze the game. The static _isOver flag, which VehicleHealth sets when the car hits an
 * "Objects"-tagged body, leads to Fail, and so does a negative Timer.
 */
using UnityEngine;

public class GameManager : MonoBehaviour {
	/// <summary>
	/// Static, so it keeps its value across scene loads; Start clears it, or a reloaded level would
	/// fail on its first frame.
	/// </summary>
	public static bool _isOver = false;
	/// <summary>
	/// Fail runs every frame after a loss, and this flag is set once the fail ad has been tried, so
	/// each scene load gets at most one attempt; adBool2 does the same for Complete.
	/// </summary>
	public bool adBool;
	public bool adBool2;
	public bool _isMission= false;
	public bool _isParking= false;
	public GameObject MissionPanel;
	public GameObject OverPanel;
	public GameObject PausePanel;
	public GameObject PlayerCar;
	public GameObject QuitPanel;
	public GameObject ControlsPanel;
	public GameObject HelpPanel;
	/// <summary>
	/// Seconds spent parked, shown as ParkingTimer/5 on ParkingBar, so 2.5 seconds fills the bar
	/// halfway; it drains back toward 0 while the car is outside the trigger.
	/// </summary>
	public float ParkingTimer ;
	public float Timer = 10f;
	public float minutes;
	public float seconds;
	public UnityEngine.UI.Text TimerText;
	public UnityEngine.UI.Image ParkingBar;
	// Use this for initialization
	void Start () {
		admob.Admob.Instance().showBannerRelative(admob.AdSize.Banner, admob.AdPosition.TOP_RIGHT, 0);

		_isOver = false;
		// Fail and pause leave timeScale at 0, and Restart reloads the scene without resetting it,
		// so without this line the level would start frozen.
		Time.timeScale = 1;
		PlayerCar = GameObject.FindGameObjectWithTag ("Player");
		PausePanel.SetActive (false);
		OverPanel.SetActive (false);
		MissionPanel.SetActive (false);
		QuitPanel.SetActive (false);
		ControlsPanel.SetActive(false);
		HelpPanel.SetActive (true);

		adBool = false;
		adBool2 = false;
		AudioListener.pause = false;
		// MainMenu writes ControllerType as 0 for buttons, 1 for tilt and 2 for the steering
		// wheel; an unset key reads as 0, and any other value leaves the car's own settings.
		if(PlayerPrefs.GetInt("ControllerType") == 0)
		{
			PlayerCar.GetComponent<RCCCarControllerV2>().useAccelerometerForSteer = false;
			PlayerCar.GetComponent<RCCCarControllerV2>().steeringWheelControl = false;
		}
		else if(PlayerPrefs.GetInt("ControllerType") == 1)
		{
			PlayerCar.GetComponent<RCCCarControllerV2>().useAccelerometerForSteer = true;
			PlayerCar.GetComponent<RCCCarControllerV2>().steeringWheelControl = false;
		}
		else if(PlayerPrefs.GetInt("ControllerType") == 2)
		{
			PlayerCar.GetComponent<RCCCarControllerV2>().useAccelerometerForSteer = false;
			PlayerCar.GetComponent<RCCCarControllerV2>().steeringWheelControl = true;
		}
	}

	// Update is called once per frame
	void Update () {
		if (Input.GetKeyDown (KeyCode.Escape)) {
			AudioListener.pause = true;
			Time.timeScale = 0;
			QuitPanel.SetActive (true);
		}

		// This block runs before the _isMission check, so the frame that reaches five seconds also
		// calls Complete.
		if (_isParking == true) {
			ParkingTimer += Time.deltaTime;
			ParkingBar.fillAmount = ParkingTimer/5f;
			if (ParkingTimer >= 5f) {
				Debug.Log ("Car is Parked");
				_isMission = true;
			}
		}

		// Nothing clears _isMission, so Complete runs every frame until the scene changes.
		if(_isMission == true)
		{
			Complete ();
		}

		if (_isParking == false) {
			ParkingTimer -= Time.deltaTime;
			ParkingBar.fillAmount = ParkingTimer/5f;
			if (ParkingTimer <= 0f) {
				ParkingTimer = 0f;
			}
		}

		if (_isOver == true) {
			Fail ();
		}
		// Example: Timer 75 gives minutes 1 and seconds 15, shown as "Timer 1 : 15"; the {1:00}
		// format rounds, so 14.6 seconds shows as 15.
		if (_isMission == false) {
			Timer -= Time.deltaTime;
			minutes = Mathf.Floor (Timer / 60);
			seconds = Timer % 60;
			if (Timer < 0) {
				Debug.Log ("Mission Failed");
				Fail ();
				Time.timeScale = 0;
				AudioListener.pause = true;
				minutes = 0;
				seconds = 0;
			}
			TimerText.text = string.Format ("Timer {0:0} : {1:00}", minutes, seconds);
		}

	}

	void OnTriggerStay(Collider Car){
		// The speed check applies only while setting the flag: _isParking stays true until
		// OnTriggerExit, even if the car speeds up inside the trigger.
		if (Car.tag == "Player" && PlayerCar.GetComponent<RCCCarControllerV2> ().speed <= 2) {
			_isParking = true;
		}

	}
	void OnTriggerExit(Collider Car){
		if (Car.tag == "Player") {
			_isParking = false;
		}
	}
	void Complete()
	{
		// Tries Unity Ads first and falls back to AppLovin; the flag is set either way, so later
		// frames don't try again.
		if (adBool2 == false) {
			if (UnityEngine.Advertisements.Advertisement.IsReady ()) {
				UnityEngine.Advertisements.Advertisement.Show ();
				adBool2 = true;
			} else {
				AppLovin.ShowInterstitial ();
				adBool2 = true;
			}
		}


		// Each "Level N" scene name maps to a "LevelNN" key, which LevelSelection reads to unlock
		// level N+1; a scene name not listed here saves nothing.
		if (Application.loadedLevelName == "Level 1") {
			PlayerPrefs.SetInt ("Level01", 1);
		}		
		if (Application.loadedLevelName == "Level 2") {
			PlayerPrefs.SetInt ("Level02", 1);
		}		
		if (Application.loadedLevelName == "Level 3") {
			PlayerPrefs.SetInt ("Level03", 1);
		}		

		if (Application.loadedLevelName == "Level 4") {
			PlayerPrefs.SetInt ("Level04", 1);
		}		
		if (Application.loadedLevelName == "Level 5") {
			PlayerPrefs.SetInt ("Level05", 1);
		}		

		if (Application.loadedLevelName == "Level 6") {
			PlayerPrefs.SetInt ("Level06", 1);
		}		
		if (Application.loadedLevelName == "Level 7") {
			PlayerPrefs.SetInt ("Level07", 1);
		}		

		if (Application.loadedLevelName == "Level 8") {
			PlayerPrefs.SetInt ("Level08", 1);
		}		
		if (Application.loadedLevelName == "Level 9") {
			PlayerPrefs.SetInt ("Level09", 1);
		}		

		if (Application.loadedLevelName == "Level 10") {
			PlayerPrefs.SetInt ("Level10", 1);
		}		

		Time.timeScale = 0;
		MissionPanel.SetActive (true);
		AudioListener.pause = true;
	}

	void Fail()
	{
		// Tries Heyzap, then Unity Ads, then StartApp; after showing, the Heyzap and StartApp
		// branches fetch their next ad.
		if (adBool == false) {
			if (Heyzap.HZInterstitialAd.IsAvailable ()) {
				Heyzap.HZInterstitialAd.Show ();
				Heyzap.HZInterstitialAd.Fetch ();
				adBool = true;

			} else if (UnityEngine.Advertisements.Advertisement.IsReady ()) {

				UnityEngine.Advertisements.Advertisement.Show ();
				adBool = true;
			} else {
				StartApp.StartAppWrapper.showAd ();
				StartApp.StartAppWrapper.loadAd ();

				adBool = true;
			}
		}

		Time.timeScale = 0;
		OverPanel.SetActive (true);
		AudioListener.pause = true;
	}

	public void Pause()
	{
		// Unlike Complete and Fail, pausing shows an ad on every call.
		if (UnityEngine.Advertisements.Advertisement.IsReady ()) {
			UnityEngine.Advertisements.Advertisement.Show ();

		} else if (AppLovin.HasPreloadedInterstitial ()) {
			AppLovin.ShowInterstitial ();
		} else {
			StartApp.StartAppWrapper.showAd ();
			StartApp.StartAppWrapper.loadAd ();
		}
		Time.timeScale = 0;
		PausePanel.SetActive (true);
		AudioListener.pause = true;
	}
	public void Resume()
	{
		Time.timeScale = 1;
		PausePanel.SetActive (false);
		AudioListener.pause = false;
	}

	public void Restart()
	{
		AudioListener.pause = false;
		// Reloading by index restarts the level, and Start then restores timeScale and clears
		// _isOver.
		Application.LoadLevel (Application.loadedLevel);
	}

	public void Home()
	{
		// Loading.levelToLoad must be set before scene 0 loads, because Loading.Update opens that
		// index once its one-second timer ends.
		Loading.levelToLoad = 1;
		Application.LoadLevel (0);
	}

	public void Next()
	{
		// LevelSelection sends level N to build index N + 2, so this moves to the next level's
		// scene.
		Application.LoadLevel (Application.loadedLevel + 1);
	}
	public void Yes()
	{
		Application.Quit ();
	}
	public void No() {
		// Returns to the pause panel with time still frozen and audio still paused; Resume
		// restores both.
		Time.timeScale = 0;
		QuitPanel.SetActive (false);
		PausePanel.SetActive (true);
	}
	public void More()
	{
		Application.OpenURL ("https://play.google.com/store/apps/developer?id=Example+Games");
	}

	public void SettingsButton()
	{
		ControlsPanel.SetActive (true);
	}
	public void ButtonsControl()
	{
		ControlsPanel.SetActive(false);
		// Applies the same settings as ControllerType 0 in Start, but only for the current scene,
		// because PlayerPrefs is not updated.
		PlayerCar.GetComponent<RCCCarControllerV2>().useAccelerometerForSteer = false;
		PlayerCar.GetComponent<RCCCarControllerV2>().steeringWheelControl = false;
	}
	public void TiltControl()
	{
		ControlsPanel.SetActive(false);
		PlayerCar.GetComponent<RCCCarControllerV2>().useAccelerometerForSteer = true;
		PlayerCar.GetComponent<RCCCarControllerV2>().steeringWheelControl = false;
	}
	public void SteerControl()
	{
		ControlsPanel.SetActive(false);
		PlayerCar.GetComponent<RCCCarControllerV2>().useAccelerometerForSteer = false;
		PlayerCar.GetComponent<RCCCarControllerV2>().steeringWheelControl = true;
	}
}
