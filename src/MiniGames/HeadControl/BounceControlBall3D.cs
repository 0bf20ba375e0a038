/*
 * Spins the ball model while bouncing; the z speed is 50 times the larger of |vy| and 10, so a vy
 * of 4 gives 500 degrees per second.
 */
using UnityEngine;

namespace MiniGames.HeadControl {
	public class BounceControlBall3D : MonoBehaviour {

		[SerializeField] Rigidbody2D ballRigidBody;
		[SerializeField] BounceControlBall ball;

		void Update(){
			if(!ball.BounceDisabled){
				transform.RotateAround(transform.position, new Vector3(0f, 0f, 1f), Mathf.Max(Mathf.Abs(ballRigidBody.velocity.y), 10f) * -50f * Time.deltaTime);
				transform.RotateAround(transform.position, new Vector3(1f, 0f, 0f), -500f * Time.deltaTime);
			}
		}
	}
}
