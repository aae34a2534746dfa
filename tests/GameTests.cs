using System;
using System.IO;
using UnityEngine;
using Xunit;

// The engine's state is static: one test at a time.
[assembly: CollectionBehavior (DisableTestParallelization = true)]

// Each test launches the game anew through the start and types the player's input lines to it.
public class GameTests {
	readonly StringWriter output = new StringWriter ();
	Game game;

	public GameTests () {
		Console.SetOut (output);
		game = new Game ();
	}

	void Do (params string[] lines) {
		foreach (var line in lines)
			game.Run (line);
	}

	static string Scene { get { return Application.loadedLevelName; } }

	[Fact]
	public void LoadingScreenShowsAnAdAndOpensTheMainMenuAfterOneSecond () {
		Assert.Contains ("AdMob: showInterstitial", output.ToString ());
		Do ("wait 0.8");
		Assert.Equal ("Loading", Scene);
		Do ("wait 0.3");
		Assert.Equal ("Main Menu", Scene);
	}
}
