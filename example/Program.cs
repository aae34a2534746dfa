// The start: plays the Unity engine's part for the game. It builds each scene's objects as its scene file would,
// runs frames of 0.1 s, and turns each typed line into the player's input, then prints the scene.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;

var game = new Game ();
Console.WriteLine (game.State ());
string line;
while (!Engine.quit && (line = Console.ReadLine ()) != null) {
	game.Run (line);
	Console.WriteLine (game.State ());
}

public class Game {
	public const float FrameSeconds = 0.1f;
	GameObject carInSpot;

	// Launches the game: scene 0 opens at the first frame.
	public Game () {
		// Static, so each launch sets it again; 1 is Main Menu's build index below.
		Loading.levelToLoad = 1;
		var scenes = new List<(string, Action)> { ("Loading", LoadingScene), ("Main Menu", MainMenuScene), ("Level Selection", LevelSelectionScene) };
		// Level n is build index n + 2: Level 1 is 3, Level 10 is 12.
		for (int level = 1; level <= 10; level++)
			scenes.Add (("Level " + level, LevelScene));
		Engine.Boot (scenes);
		Frame ();
	}

	public static GameObject Find (string name) {
		return Engine.objects.Find (o => o.name == name);
	}

	public void Run (string line) {
		var words = line.Split (' ', StringSplitOptions.RemoveEmptyEntries);
		switch (words.FirstOrDefault ()) {
		case "wait":
			// Rounds to whole frames: wait 1.2 runs 12, wait 0.04 none; a missing number throws.
			for (int frames = (int)Math.Round (float.Parse (words[1], CultureInfo.InvariantCulture) / FrameSeconds); frames > 0; frames--)
				Frame ();
			break;
		case "escape":
			Frame (KeyCode.Escape);
			break;
		case "click":
			// Any public method counts; with several, the earliest object's behaviour wins.
			var button = Engine.objects.SelectMany (o => o.GetComponents<MonoBehaviour> ()).FirstOrDefault (b => b.GetType ().GetMethod (words[1]) != null);
			button?.GetType ().GetMethod (words[1]).Invoke (button, null);
			Console.WriteLine (button == null ? "No button calls " + words[1] : "Clicked " + words[1]);
			// A scene the click loads opens in this frame, so the printed state shows it.
			Frame ();
			break;
		case "speed":
			Find ("Car")?.GetComponent<RCCCarControllerV2> ().speed = float.Parse (words[1], CultureInfo.InvariantCulture);
			break;
		case "enter":
			// Sends no message; OnTriggerStay reaches the spot from the next frame.
			carInSpot = Find ("Car");
			break;
		case "leave":
			// A scene load drops the old car, so no exit reaches the new spot.
			if (Engine.objects.Contains (carInSpot))
				Engine.SendMessage (Find ("ParkingSpot"), "OnTriggerExit", carInSpot.GetComponent<Collider> ());
			carInSpot = null;
			Frame ();
			break;
		case "crash":
			if (Find ("Car") is GameObject car)
				Engine.SendMessage (car, "OnCollisionEnter", new Collision { gameObject = Find ("Obstacle") });
			Frame ();
			break;
		default:
			Console.WriteLine ("Input words: wait SECONDS, escape, click METHOD, speed N, enter, leave, crash");
			break;
		}
	}

	public string State () {
		var state = Application.loadedLevelName + ": " + string.Join (", ", Engine.objects.Where (o => o.activeSelf).Select (o => o.name));
		if (Find ("TimerText") is GameObject timer)
			state += "\n" + timer.GetComponent<Text> ().text + ", parking bar " + Find ("ParkingBar").GetComponent<Image> ().fillAmount.ToString ("0.00", CultureInfo.InvariantCulture);
		return state;
	}

	// While the car is in the parking spot of this scene, OnTriggerStay reaches the spot each frame that time runs.
	void Frame (KeyCode key = KeyCode.None) {
		Engine.Frame (FrameSeconds, key, () => {
			if (Engine.objects.Contains (carInSpot))
				Engine.SendMessage (Find ("ParkingSpot"), "OnTriggerStay", carInSpot.GetComponent<Collider> ());
		});
	}

	static T Add<T> (string name) where T : Component, new () {
		return new GameObject (name).AddComponent<T> ();
	}

	// Gives each GameObject field of the script left empty an object of the field's name, as the inspector would.
	static void Wire (MonoBehaviour script) {
		foreach (var field in script.GetType ().GetFields ().Where (f => f.FieldType == typeof (GameObject) && f.GetValue (script) == null))
			field.SetValue (script, new GameObject (field.Name));
	}

	static void LoadingScene () {
		Add<Loading> ("Loading");
		Add<StartAppBackPlugin> ("StartAppBackPlugin");
	}

	static void MainMenuScene () {
		Wire (Add<MainMenu> ("MainMenu"));
	}

	static void LevelSelectionScene () {
		Wire (Add<LevelSelection> ("LevelSelection"));
	}

	static void LevelScene () {
		var car = new GameObject ("Car") { tag = "Player" };
		car.AddComponent<RCCCarControllerV2> ();
		car.AddComponent<VehicleHealth> ();
		car.AddComponent<Collider> ();
		// Named ParkingSpot because Run and Frame send trigger messages to that name.
		var manager = Add<GameManager> ("ParkingSpot");
		manager.gameObject.AddComponent<Collider> ();
		manager.PlayerCar = car;
		manager.TimerText = Add<Text> ("TimerText");
		manager.ParkingBar = Add<Image> ("ParkingBar");
		// Last, since Wire fills only fields still null and PlayerCar is set above.
		Wire (manager);
		Add<Collider> ("Obstacle").gameObject.tag = "Objects";
		Add<Rotation> ("Rotation");
	}
}
