/*
 * Spins the ball model from the 2D body's motion and swaps its material on hc change ball. The y
 * spin is 100 times the smaller of -vx and 2, so a vx of -5 gives 200 degrees per second and a vx
 * of 3 gives -300.
 */
using UnityEngine;

namespace MiniGames.HeadControl {
	public class HeadControlBall3D : MonoBehaviour {

		[SerializeField] Rigidbody2D ballRigidBody;
		[SerializeField] Material defaultBallMaterial;
		[SerializeField] Material goldBallMaterial;

		Renderer meshRenderer;

		void Awake(){
			meshRenderer = GetComponent<Renderer>();
			AddMessengerListeners();
		}

		void AddMessengerListeners(){
			Messenger.AddListener<HeadControlBallType>("hc change ball", ChangeBall);
		}

		void Update(){
			transform.RotateAround(transform.position, new Vector3(0f, 1f, 0f), Mathf.Min(-ballRigidBody.velocity.x, 2f) * 100f * Time.deltaTime);
			transform.RotateAround(transform.position, new Vector3(1f, 0f, 0f), -500f * Time.deltaTime);
		}

		void ChangeBall(HeadControlBallType ballType){
			// Other ball types leave the material unchanged.
			if(ballType == HeadControlBallType.Default){
				meshRenderer.material = defaultBallMaterial;
			}
			else if(ballType == HeadControlBallType.Golden){
				meshRenderer.material = goldBallMaterial;
			}
		}
	}
}
