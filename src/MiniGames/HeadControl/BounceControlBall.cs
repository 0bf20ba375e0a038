/*
 * Controls the Bounce Control ball. Each wall contact launches it upward at maxVelocity and allows
 * one tap, which switches gravity to the bounce scale. Touching a cone stops the ball, ends the
 * run through a chain of broadcasts and disables bouncing. Bouncing stays off until bc reset ball
 * restores the starting position and state.
 */
using UnityEngine;

namespace MiniGames.HeadControl {
	public class BounceControlBall : MonoBehaviour {

		[SerializeField] AudioSource ballBounceSound;
		[SerializeField] BounceControlGameplayData gameplayData;
		[SerializeField] float maxVelocity;
		[SerializeField] float normalGravityScale;
		[SerializeField] float bounceGravityScale;

		Rigidbody2D rigidBody;
		bool canBounce;
		bool bounceDisabled;
		bool collidedCone;
		Vector3 resetPosition;

		//
		// PROPERTIES
		//

		public bool BounceDisabled { get { return bounceDisabled; } }

		//
		// METHODS
		//

		void Awake(){
			rigidBody = GetComponent<Rigidbody2D>();
			resetPosition = transform.localPosition;
			AddMessengerListeners();
			Reset();
		}

		void AddMessengerListeners(){
			Messenger.AddListener("bc reset ball", Reset);
		}

		void FixedUpdate(){
			if(!bounceDisabled){
				// Caps speed at maxVelocity while bouncing is enabled; once the ball is stopped,
				// velocity and gravity are forced to zero every step.
				rigidBody.velocity = Vector2.ClampMagnitude(rigidBody.velocity, maxVelocity);
			}
			else{
				rigidBody.velocity = Vector2.zero;
				rigidBody.gravityScale = 0f;
			}
		}

		void OnTriggerEnter2D(Collider2D collider){
			// collidedCone makes the game over sequence run once per game, even if more cones are
			// touched.
			if(collider.gameObject.CompareTag("Cone") && !collidedCone){
				collidedCone = true;
				Stop();
				Messenger.Broadcast("bc stop cones");
				Messenger.Broadcast("bc disb cone spawn");
				Messenger.Broadcast("bc hide scr");
				Messenger.Broadcast("hc save score");
				// The best score is read after hc save score has been broadcast.
				Messenger.Broadcast<int, int>("hc show gover", gameplayData.Score, BounceControlScores.Data.bestScore);
				Messenger.Broadcast("bc play lose snd");
			}
		}

		void OnCollisionEnter2D(Collision2D collision){
			if(collision.gameObject.CompareTag("Wall")){
				rigidBody.velocity = new Vector2(0f, maxVelocity);
				rigidBody.gravityScale = normalGravityScale;
				canBounce = true;
				ballBounceSound.Play();
			}
		}

		void Update(){
			if(canBounce && !bounceDisabled && TouchUtilities.OnTap){
				Bounce();
			}
		}

		void Bounce(){
			rigidBody.gravityScale = bounceGravityScale;
			// canBounce stays false until the next wall contact, so only one tap counts per
			// bounce.
			canBounce = false;
		}

		void Stop(){
			rigidBody.velocity = Vector2.zero;
			rigidBody.gravityScale = 0f;
			bounceDisabled = true;
		}

		void Reset(){
			rigidBody.gravityScale = normalGravityScale;
			rigidBody.velocity = Vector2.zero;
			transform.localPosition = resetPosition;
			canBounce = true;
			bounceDisabled = false;
			collidedCone = false;
		}
	}
}
