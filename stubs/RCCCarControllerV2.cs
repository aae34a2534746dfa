// Stand-in for Realistic Car Controller's RCCCarControllerV2: the three fields the game sets and reads.
// Driving isn't simulated; the start sets the speed.
using UnityEngine;

public class RCCCarControllerV2 : MonoBehaviour {
	public bool useAccelerometerForSteer;
	public bool steeringWheelControl;
	public float speed;
}
