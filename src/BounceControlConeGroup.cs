/*
 * Moves a spawned group of cones left at the shared current speed each physics step. It returns
 * the group to the LeanPool when it reaches the despawn detector or a new game starts. Its Bounds
 * covers the group origin and the child cone colliders.
 */
using Lean;
using UnityEngine;

public class BounceControlConeGroup : MonoBehaviour {

	const string DespawnDetectorName = "DespawnDetector";

	BounceControlSpeedManager speedManager;
	Rigidbody2D rigidBody;
	int coneCount;

	//
	// PROPERTIES
	//

	public Bounds Bounds { 
		get {
			Bounds bounds = new Bounds(transform.position, Vector3.zero);
			// Counts only the children present at Awake, and each of them must carry a
			// PolygonCollider2D.
			for(int i = 0; i < coneCount; i++){
				bounds.Encapsulate(transform.GetChild(i).GetComponent<PolygonCollider2D>().bounds);
			}
			return bounds;
		} 
	}

	//
	// METHODS
	//

	void Awake(){
		speedManager = FindObjectOfType<BounceControlSpeedManager>();
		rigidBody = GetComponent<Rigidbody2D>();
		coneCount = transform.childCount;
		AddMessengerListeners();
	}

	void AddMessengerListeners(){
		Messenger.AddListener("bc new game", Despawn);
	}

	void FixedUpdate(){
		rigidBody.velocity = new Vector2(-speedManager.CurrentSpeed, 0f);
	}

	void OnTriggerEnter2D(Collider2D collider){
		if(collider.gameObject.name == DespawnDetectorName){
			Despawn();
		}
	}

	void Despawn(){
		// Only active groups are despawned, so groups already in the pool ignore new games.
		if(gameObject.activeInHierarchy){
			LeanPool.Despawn(this, 0f);
		}
	}
}
