/*
 * Tests the game's scenes end to end. Each test feeds typed lines to a fresh Game, whose
 * constructor boots the engine and runs the first frame. The test then reads the scene name,
 * object activity, PlayerPrefs, Time.timeScale and the captured console output. Because Engine and
 * PlayerPrefs are static, a Game built later wipes all state left by an earlier one. Times are
 * counted in 0.1 s frames, so "wait 1.2" runs 12 frames.
 */
using System;
using System.IO;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

// The engine's state is static: one test at a time.
[assembly: CollectionBehavior (DisableTestParallelization = true)]

// Each test launches the game anew through the start and types the player's input lines to it.
public class GameTests {
	/// <summary>
	/// Collects everything printed, including the stub SDK lines and OpenURL lines that the asserts
	/// search.
	/// </summary>
	readonly StringWriter output = new StringWriter ();
	Game game;

	public GameTests () {
		// Must come before new Game so the first frame's output, such as the loading screen's
		// interstitial, is captured.
		Console.SetOut (output);
		game = new Game ();
	}

	void Do (params string[] lines) {
		foreach (var line in lines)
			game.Run (line);
	}

	void OpenLevel (int level) {
		// From boot, 1.2 s passes the loading screen to the Main Menu. Play opens Level Selection,
		// the button routes through Loading, and the last 1.2 s reaches the level. The "00" format
		// gives names such as Level01.
		Do ("wait 1.2", "click Play", "click Level" + level.ToString ("00"), "wait 1.2");
	}

	static bool Active (string name) { return Game.Find (name).activeSelf; }

	static string Scene { get { return Application.loadedLevelName; } }

	static RCCCarControllerV2 Car { get { return Game.Find ("Car").GetComponent<RCCCarControllerV2> (); } }

	static float Bar { get { return Game.Find ("ParkingBar").GetComponent<Image> ().fillAmount; } }

	[Fact]
	public void LoadingScreenShowsAnAdAndOpensTheMainMenuAfterOneSecond () {
		Assert.Contains ("AdMob: showInterstitial", output.ToString ());
		// The constructor already ran one frame. Eight more leave the loading screen up, and three
		// more reach the menu.
		Do ("wait 0.8");
		Assert.Equal ("Loading", Scene);
		Do ("wait 0.3");
		Assert.Equal ("Main Menu", Scene);
	}

	[Fact]
	public void EscapeOnTheLoadingScreenQuitsWhenStartAppDoesNotTakeIt () {
		Do ("escape");
		Assert.Contains ("StartApp: onBackPressed", output.ToString ());
		Assert.True (Engine.quit);
	}

	[Fact]
	public void MainMenuButtons () {
		Do ("wait 1.2", "click SettingsButton");
		Assert.Contains ("AdMob: removeBanner", output.ToString ());
		Assert.True (Active ("ControlsPanel"));
		Assert.False (Active ("MainPanel"));
		Do ("click AboutUsButton");
		Assert.True (Active ("AboutUs"));
		Do ("click Back", "click RateUs", "click More", "click FBButton");
		Assert.False (Active ("AboutUs"));
		Assert.True (Active ("MainPanel"));
		Assert.Contains ("OpenURL https://play.google.com/store/apps/details", output.ToString ());
		Assert.Contains ("OpenURL https://play.google.com/store/apps/developer", output.ToString ());
		Assert.Contains ("OpenURL https://web.facebook.com", output.ToString ());
		Do ("click Play");
		Assert.Equal ("Level Selection", Scene);
	}

	[Fact]
	public void LevelSelectionUnlocksLevelTwoAndOpensLevelOne () {
		Do ("wait 1.2", "click Play", "click Back");
		Assert.Equal ("Main Menu", Scene);
		Do ("click Play");
		Assert.True (Active ("level02L"));
		// Sets the key directly. One frame then lets the open scene act on it.
		PlayerPrefs.SetInt ("Level01", 1);
		Do ("wait 0.1");
		Assert.False (Active ("level02L"));
		Assert.True (Active ("level03L"));
		Do ("click Level01");
		Assert.Equal ("Loading", Scene);
		Do ("wait 1.2");
		Assert.Equal ("Level 1", Scene);
	}

	[Fact]
	public void EachLockFollowsThePreviousLevelsKey () {
		Do ("wait 1.2", "click Play");
		for (int level = 1; level <= 9; level++) {
			var nextLock = "level" + (level + 1).ToString ("00") + "L";
			Assert.True (Active (nextLock));
			PlayerPrefs.SetInt ("Level" + level.ToString ("00"), 1);
			Do ("wait 0.1");
			Assert.False (Active (nextLock));
		}
	}

	[Fact]
	public void EachLevelButtonOpensItsSceneThroughTheLoadingScreen () {
		for (int level = 1; level <= 10; level++) {
			Do ("wait 1.2", "click Play", "click Level" + level.ToString ("00"));
			Assert.Equal ("Loading", Scene);
			Do ("wait 1.2");
			Assert.Equal ("Level " + level, Scene);
			Do ("click Home");
		}
	}

	// The controls chosen in the main menu steer the car when a level starts.
	[Theory]
	[InlineData ("Buttons", false, false)]
	[InlineData ("Tilt", true, false)]
	[InlineData ("Steer", false, true)]
	public void LevelStartShowsHelpAndSteersAsChosen (string controls, bool tilt, bool steeringWheel) {
		Do ("wait 1.2", "click Steer", "click SettingsButton", "click " + controls);
		Assert.True (Active ("MainPanel"));
		Assert.False (Active ("ControlsPanel"));
		Do ("click Play", "click Level01", "wait 1.2");
		Assert.Contains ("AdMob: showBannerRelative", output.ToString ());
		foreach (var panel in new[] { "MissionPanel", "OverPanel", "PausePanel", "QuitPanel", "ControlsPanel" })
			Assert.False (Active (panel));
		Assert.True (Active ("HelpPanel"));
		Assert.Equal ((tilt, steeringWheel), (Car.useAccelerometerForSteer, Car.steeringWheelControl));
	}

	[Fact]
	public void ParkingForFiveSecondsCompletesTheMission () {
		OpenLevel (1);
		Do ("speed 2", "enter", "wait 4.8");
		// The bar grows 0.02 per frame: 48 frames × 0.02 = 0.96. Three more frames pass the 50
		// that fill it.
		Assert.Equal (0.96f, Bar, 0.001f);
		Assert.False (Active ("MissionPanel"));
		Do ("wait 0.3");
		Assert.True (Active ("MissionPanel"));
		Assert.Contains ("AppLovin: ShowInterstitial", output.ToString ());
		Assert.Equal (1, PlayerPrefs.GetInt ("Level01"));
		Assert.Equal (0, Time.timeScale);
	}

	[Fact]
	public void ArrivingAboveSpeedTwoDoesNotPark () {
		OpenLevel (1);
		// Speed 2 parks in the test above, so the limit lies between 2 and 2.5.
		Do ("speed 2.5", "enter", "wait 6");
		Assert.Equal (0, Bar);
		Assert.False (Active ("MissionPanel"));
	}

	[Fact]
	public void DrivingOutSlowlyStopsParkingAndTheBarDrains () {
		OpenLevel (1);
		// Twenty frames fill 0.40. The leave line runs one frame and the wait runs ten, so eleven
		// frames drain 0.02 each: 0.40 − 0.22 = 0.18.
		Do ("speed 1", "enter", "wait 2", "speed 3", "leave", "wait 1");
		Assert.Equal (0.18f, Bar, 0.001f);
		Do ("wait 4");
		// The drain stops at 0 because Image clamps fillAmount.
		Assert.Equal (0, Bar);
		Assert.False (Active ("MissionPanel"));
	}

	[Fact]
	public void CompletingALevelSetsItsOwnKeyAndNoOther () {
		for (int level = 1; level <= 10; level++) {
			// A new Game clears PlayerPrefs, so each level starts with no keys set.
			game = new Game ();
			OpenLevel (level);
			// 5.1 s is 51 frames, past the 50 needed to fill the bar.
			Do ("enter", "wait 5.1");
			for (int other = 1; other <= 10; other++)
				Assert.Equal (other == level ? 1 : 0, PlayerPrefs.GetInt ("Level" + other.ToString ("00")));
		}
	}

	[Fact]
	public void TimerCountsDownAndFailsTheMissionBelowZero () {
		OpenLevel (1);
		Do ("wait 4");
		// A level starts at 10 s (see the Restart check below). Four seconds on, the timer shows
		// 06. It fails only once the full 10 s have run.
		Assert.Equal ("Timer 0 : 06", Game.Find ("TimerText").GetComponent<Text> ().text);
		Do ("wait 5.5");
		Assert.False (Active ("OverPanel"));
		Do ("wait 0.5");
		Assert.True (Active ("OverPanel"));
		Assert.Contains ("StartApp: showAd", output.ToString ());
		Assert.Equal ("Timer 0 : 00", Game.Find ("TimerText").GetComponent<Text> ().text);
		Assert.Equal (0, Time.timeScale);
	}

	[Fact]
	public void CrashingIntoAnObstacleFailsTheLevel () {
		OpenLevel (1);
		// A collision with an object lacking the Obstacle's "Objects" tag must not fail the level.
		Engine.SendMessage (Game.Find ("Car"), "OnCollisionEnter", new Collision { gameObject = Game.Find ("ParkingSpot") });
		Do ("wait 0.1");
		Assert.False (Active ("OverPanel"));
		Do ("crash");
		Assert.True (Active ("OverPanel"));
		Assert.Equal (0, Time.timeScale);
	}

	[Fact]
	public void LevelButtonsPauseSwitchControlsRestartAndLeave () {
		OpenLevel (1);
		Do ("click Pause");
		Assert.True (Active ("PausePanel"));
		Assert.Equal (0, Time.timeScale);
		Do ("click Resume");
		Assert.False (Active ("PausePanel"));
		Assert.Equal (1, Time.timeScale);
		foreach (var (button, tilt, steeringWheel) in new[] { ("TiltControl", true, false), ("SteerControl", false, true), ("ButtonsControl", false, false) }) {
			Do ("click SettingsButton");
			Assert.True (Active ("ControlsPanel"));
			Do ("click " + button);
			Assert.False (Active ("ControlsPanel"));
			Assert.Equal ((tilt, steeringWheel), (Car.useAccelerometerForSteer, Car.steeringWheelControl));
		}
		Do ("click More");
		Assert.Contains ("OpenURL https://play.google.com/store/apps/developer", output.ToString ());
		// Waiting first makes the Restart check meaningful: the timer must read 0 : 10 again.
		Do ("wait 3", "click Restart");
		Assert.Equal ("Level 1", Scene);
		Assert.Equal ("Timer 0 : 10", Game.Find ("TimerText").GetComponent<Text> ().text);
		Do ("click Next");
		Assert.Equal ("Level 2", Scene);
		Do ("click Home");
		Assert.Equal ("Loading", Scene);
		Do ("wait 1.2");
		Assert.Equal ("Main Menu", Scene);
	}

	[Fact]
	public void RotationTurnsFiveDegreesAboutYEachFrame () {
		OpenLevel (1);
		var angles = Game.Find ("Rotation").transform.eulerAngles;
		Do ("wait 1");
		// Ten frames at 5° each give 50° about Y.
		Assert.Equal (angles + new System.Numerics.Vector3 (0, 50, 0), Game.Find ("Rotation").transform.eulerAngles);
	}

	[Theory]
	[InlineData ("Main Menu")]
	[InlineData ("Level Selection", "click Play")]
	[InlineData ("Level 1", "click Play", "click Level01", "wait 1.2")]
	public void QuitPanelsStopTimeNoClosesThemAndYesQuits (string scene, params string[] open) {
		Do ("wait 1.2");
		Do (open);
		Assert.Equal (scene, Scene);
		Do ("escape");
		Assert.True (Active ("QuitPanel"));
		Assert.Equal (0, Time.timeScale);
		Do ("click No");
		Assert.False (Active ("QuitPanel"));
		// In a level, No leaves time stopped and the pause panel open. In the menus it restores
		// time.
		Assert.Equal (scene == "Level 1" ? 0 : 1, Time.timeScale);
		Assert.Equal (scene == "Level 1", Game.Find ("PausePanel")?.activeSelf == true);
		// None of these inputs may quit in any of the three scenes, even where no car exists.
		Do ("speed 1", "leave", "crash");
		Assert.False (Engine.quit);
		Do ("escape", "click Yes");
		Assert.True (Engine.quit);
	}
}
