/*
 * Main menu: it shows and hides its panels and stores the chosen steering mode as ControllerType
 * (0 buttons, 1 tilt, 2 wheel), which GameManager.Start applies in each level. Play opens scene 2.
 * Escape freezes time behind the quit panel, and No sets the time scale back to 1.
 */
using UnityEngine;

public class MainMenu : MonoBehaviour {
	public GameObject QuitPanel;
	public GameObject MainPanel;
	public GameObject ControlsPanel;
	public GameObject AboutUs;

	// Use this for initialization
	void Start () {
		Time.timeScale = 1;
		QuitPanel.SetActive (false);
		ControlsPanel.SetActive (false);
		AboutUs.SetActive (false);
		// Removes the banner that GameManager.Start shows in each level.
		admob.Admob.Instance().removeBanner();
	}
	
	// Update is called once per frame
	void Update () {
		if (Input.GetKeyDown (KeyCode.Escape)) {
			Time.timeScale = 0;
			QuitPanel.SetActive (true);
		}

	}

	public void Play () {
		Application.LoadLevel (2);
	}
	public void Buttons()
	{
		ControlsPanel.SetActive (false);
		MainPanel.SetActive (true);
		// GameManager reads this key only in Start, so the choice takes effect the next time a
		// level loads.
		PlayerPrefs.SetInt ("ControllerType", 0);
	}
	public void Tilt()
	{
		ControlsPanel.SetActive (false);
		MainPanel.SetActive (true);
		PlayerPrefs.SetInt ("ControllerType", 1);
	}
	public void Steer()
	{
		ControlsPanel.SetActive (false);
		MainPanel.SetActive (true);
		PlayerPrefs.SetInt ("ControllerType", 2);
	}
	public void RateUs()
	{
		Application.OpenURL ("https://play.google.com/store/apps/details?id=com.example.parkinggame");
	}
	public void More()
	{
		Application.OpenURL ("https://play.google.com/store/apps/developer?id=Example+Games");
	}
	public void Yes()
	{
		Application.Quit ();
	}
	public void No() {
		Time.timeScale = 1;
		QuitPanel.SetActive (false);
	}
	public void Back()
	{
		AboutUs.SetActive (false);
		MainPanel.SetActive (true);
	}
	public void AboutUsButton()
	{
		AboutUs.SetActive (true);
		MainPanel.SetActive (false);
	}
	public void FBButton()
	{
		Application.OpenURL("https://web.facebook.com/examplegames/?fref=ts");
	}
	public void SettingsButton()
	{
		MainPanel.SetActive (false);
		ControlsPanel.SetActive (true);
	}

}
