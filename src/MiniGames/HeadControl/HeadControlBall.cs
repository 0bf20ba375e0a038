/*
 * Controls the Head Control ball, whose speed and local position are clamped each physics step.
 * Each hit on a Bun keeps the ball's direction and picks a random speed. The hit also rates
 * precision from the horizontal distance to the Bun, broadcasts scoring messages and plays one of
 * the four kick sounds. Reaching the game over detector broadcasts the end-of-game messages,
 * including hc stop game, which this ball also listens to for its own Stop. hc new game
 * reactivates the ball and drops it from a random side.
 */
using UnityEngine;

namespace MiniGames.HeadControl {
	public class HeadControlBall : MonoBehaviour {

		const float PerfectOffset = 0.3f;
		const float AwesomeOffset = 0.7f;
		const float ResetPositionY = 250f;

		[SerializeField] HeadControlGameplayData gameplayData;
		[SerializeField] HeadControlSounds sounds;
		[SerializeField] float minVelocity;
		[SerializeField] float maxVelocity;
		[SerializeField] float gravityScale;

		Rigidbody2D rigidBody;
		RandomList<AudioSource> kickAudioSources;

		//
		// METHODS
		//

		void Awake(){
			rigidBody = GetComponent<Rigidbody2D>();
			AddMessengerListeners();
			InitializeSounds();
		}

		void AddMessengerListeners(){
			Messenger.AddListener("hc new game", () => {
				EnableBall();
				Reset();
			});
			Messenger.AddListener("hc stop game", Stop);
			Messenger.AddListener("hc enable ball", EnableBall);
			Messenger.AddListener("hc disable ball", DisableBall);
		}

		void InitializeSounds(){
			kickAudioSources = new RandomList<AudioSource>();
			kickAudioSources.Add(sounds.ballKick1);
			kickAudioSources.Add(sounds.ballKick2);
			kickAudioSources.Add(sounds.ballKick3);
			kickAudioSources.Add(sounds.ballKick4);
		}

		void EnableBall(){
			gameObject.SetActive(true);
		}

		void DisableBall(){
			Stop();
			gameObject.SetActive(false);
		}

		void FixedUpdate(){
			rigidBody.velocity = Vector2.ClampMagnitude(rigidBody.velocity, maxVelocity);
			transform.localPosition = ClampPosition(transform.localPosition);
		}

		Vector3 ClampPosition(Vector3 position){
			// x is kept in -200..200 and y in -1580..385, and z is forced to 0.
			return new Vector3(Mathf.Clamp(position.x, -200f, 200f), Mathf.Clamp(position.y, -1580f, 385f), 0f);
		}

		void OnCollisionEnter2D(Collision2D collision){
			if(collision.gameObject.CompareTag("Bun")){
				// normalized keeps only the direction, so a zero velocity stays zero.
				rigidBody.velocity = rigidBody.velocity.normalized * GetRandomVelocity();
				HeadControlBallPrecision precision = GetPrecision(GetCollisionOffset(collision.gameObject).x);
				Messenger.Broadcast("hc increase score");
				Messenger.Broadcast("hc show scr");
				Messenger.Broadcast<HeadControlBallPrecision>("hc chk chain", precision);
				Messenger.Broadcast<HeadControlBallPrecision>("hc show prec indicator", precision);
				PlayRandomKickSound();
			}
		}

		void OnTriggerEnter2D(Collider2D collider){
			if(collider.gameObject.CompareTag("GameOverDetector")){
				Messenger.Broadcast("hc hide scr");
				Messenger.Broadcast("hc save score");
				Messenger.Broadcast("hc stop game");
				Messenger.Broadcast<int, int>("hc show gover", gameplayData.Score, HeadControlScores.Data.bestScore);
				Messenger.Broadcast("hc stop msc");
				sounds.gameOver.Play();
			}
		}

		void PlayRandomKickSound(){
			AudioSource audioSource = kickAudioSources.GetRandom();
			audioSource.Play();
		}

		float GetRandomVelocity(){
			return Random.Range(minVelocity, maxVelocity);
		}

		HeadControlBallPrecision GetPrecision(float offsetX){
			// The thresholds are strict: 0.2 is Perfect, 0.3 and 0.5 are Awesome, and 0.7 or more
			// is Good.
			if(offsetX < PerfectOffset){
				return HeadControlBallPrecision.Perfect;
			}
			else if(offsetX < AwesomeOffset){
				return HeadControlBallPrecision.Awesome;
			}
			return HeadControlBallPrecision.Good;
		}

		Vector2 GetCollisionOffset(GameObject other){
			// Uses the object centres, not the contact point; the y part is computed, but
			// GetPrecision receives only x.
			return new Vector2(Mathf.Abs(other.transform.position.x - transform.position.x), Mathf.Abs(other.transform.position.y - transform.position.y));
		}

		void Reset(){
			transform.localPosition = GetRandomResetPosition();
			rigidBody.velocity = Vector2.zero;
			rigidBody.gravityScale = gravityScale;
		}

		void Stop(){
			rigidBody.velocity = Vector2.zero;
			rigidBody.gravityScale = 0f;
		}

		Vector3 GetRandomResetPosition(){
			// Integer Random.Range excludes its max, so this yields 1 or 2 with even odds. The x
			// lands in 10..20 or in -20..-10, at height 250.
			if(Random.Range(1, 3) == 1){
				return new Vector3(Random.Range(10f, 20f), ResetPositionY, 0f);
			}
			return new Vector3(Random.Range(-20f, -10f), ResetPositionY, 0f);
		}
	}
}
