/*
 * Scores one point and refreshes the score label when a cone flagged IsLast meets the score
 * detector.
 */
using UnityEngine;

public class BounceControlCone : MonoBehaviour {

	const string ScoreDetectorName = "ScoreDetector";

	public bool IsLast;

	void OnTriggerEnter2D(Collider2D collider){
		if(IsLast && collider.gameObject.name == ScoreDetectorName){
			Messenger.Broadcast("bc incr score", 1);
			Messenger.Broadcast("bc dspl score");
		}
	}
}
