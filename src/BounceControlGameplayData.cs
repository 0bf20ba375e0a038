/*
 * Holds the current score shared by the game, UI and ball.
 */
using UnityEngine;

public class BounceControlGameplayData : MonoBehaviour {

	//
	// PROPERTIES
	//

	public int Score { get; set; }
}
