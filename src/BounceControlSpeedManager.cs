/*
 * Shares the cone speed and its ratio to the default speed.
 */
using UnityEngine;

public class BounceControlSpeedManager : MonoBehaviour {

	public float defaultSpeed;
	public float CurrentSpeed;

	//
	// PROPERTIES
	//

	public float SpeedScale { get { return CurrentSpeed / defaultSpeed; } }
}
