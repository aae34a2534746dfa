/*
 * Level selection screen. Every frame it reads the "LevelNN" keys that GameManager.Complete saves,
 * and for each level N from 1 to 9 it deactivates the level(N+1)L object once level N is complete
 * and activates it otherwise. Each LevelNN button stores a build index in Loading.levelToLoad and
 * then loads scene 0. Escape freezes time behind the quit panel.
 */
using UnityEngine;

public class LevelSelection : MonoBehaviour {
	public GameObject level02L;
	public GameObject level03L;
	public GameObject level04L;
	public GameObject level05L;
	public GameObject level06L;
	public GameObject level07L;
	public GameObject level08L;
	public GameObject level09L;
	public GameObject level10L;
	public GameObject QuitPanel;

	// Use this for initialization
	void Start () {
		QuitPanel.SetActive (false);
	}

	// Update is called once per frame
	void Update () {
		if (Input.GetKeyDown (KeyCode.Escape)) {
			Time.timeScale = 0;
			QuitPanel.SetActive (true);
		}

		// PlayerPrefs.GetInt returns 0 for a missing key, so on a fresh install every one of these
		// objects is active.
		if (PlayerPrefs.GetInt ("Level01") == 1) {
			level02L.SetActive (false);
		} else {
			level02L.SetActive (true);
		}

		if (PlayerPrefs.GetInt ("Level02") == 1) {
			level03L.SetActive (false);
		} else {
			level03L.SetActive (true);
		}

		if (PlayerPrefs.GetInt ("Level03") == 1) {
			level04L.SetActive (false);
		} else {
			level04L.SetActive (true);
		}

		if (PlayerPrefs.GetInt ("Level04") == 1) {
			level05L.SetActive (false);
		} else {
			level05L.SetActive (true);
		}

		if (PlayerPrefs.GetInt ("Level05") == 1) {
			level06L.SetActive (false);
		} else {
			level06L.SetActive (true);
		}

		if (PlayerPrefs.GetInt ("Level06") == 1) {
			level07L.SetActive (false);
		} else {
			level07L.SetActive (true);
		}

		if (PlayerPrefs.GetInt ("Level07") == 1) {
			level08L.SetActive (false);
		} else {
			level08L.SetActive (true);
		}

		if (PlayerPrefs.GetInt ("Level08") == 1) {
			level09L.SetActive (false);
		} else {
			level09L.SetActive (true);
		}

		if (PlayerPrefs.GetInt ("Level09") == 1) {
			level10L.SetActive (false);
		} else {
			level10L.SetActive (true);
		}

			
	}

	/// <summary>
	/// Level N maps to build index N + 2, so Level01 gives 3 and Level10 gives 12; adding a scene
	/// before the levels in the build order would shift all of them.
	/// </summary>
	public void Level01 () {
		Loading.levelToLoad = 3;
		Application.LoadLevel (0);
	}

	public void Level02 () {
		Loading.levelToLoad = 4;
		Application.LoadLevel (0);
	}

	public void Level03 () {
		Loading.levelToLoad = 5;
		Application.LoadLevel (0);
	}

	public void Level04 () {
		Loading.levelToLoad = 6;
		Application.LoadLevel (0);
	}

	public void Level05 () {
		Loading.levelToLoad = 7;
		Application.LoadLevel (0);
	}
	public void Level06 () {
		Loading.levelToLoad = 8;
		Application.LoadLevel (0);
	}
	public void Level07 () {
		Loading.levelToLoad = 9;
		Application.LoadLevel (0);
	}
	public void Level08 () {
		Loading.levelToLoad = 10;
		Application.LoadLevel (0);
	}
	public void Level09 () {
		Loading.levelToLoad = 11;
		Application.LoadLevel (0);
	}
	public void Level10 () {
		Loading.levelToLoad = 12;
		Application.LoadLevel (0);
	}
	public void Back()
	{
		Application.LoadLevel (1);
	}

	public void Yes()
	{
		Application.Quit ();
	}

	public void No() {
		// Undoes the freeze that Escape applied.
		Time.timeScale = 1;
		QuitPanel.SetActive (false);
	}


}
