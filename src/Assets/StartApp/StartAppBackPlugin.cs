using UnityEngine;
#if UNITY_IPHONE
#endif

public class StartAppBackPlugin : MonoBehaviour
{

	#region Unity event functions

	void Start() {
		StartApp.StartAppWrapper.loadAd ();
	}

	void Update () {
		if (Input.GetKeyUp(KeyCode.Escape) && !StartApp.StartAppWrapper.onBackPressed(gameObject.name)) {
			exit ();
		}
	}

	#endregion

	private void exit(){
		Application.Quit ();
	}

}
