using UnityEngine;

public class VehicleHealth : MonoBehaviour {
	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}
	void OnCollisionEnter(Collision Objects){
		Debug.Log ("Collision Detected");
		if (Objects.gameObject.tag == "Objects") {
			// Any hit on an object tagged "Objects" ends the level through GameManager's Update.
			GameManager._isOver = true;
		}
	}
}
