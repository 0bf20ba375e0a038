/*
 * Gives the 3D ball the selected material and spins it each frame from the 2D ball's velocity.
 */
using UnityEngine;

public class Ball3DController : MonoBehaviour
{

    [SerializeField]
    private Rigidbody2D ballRigidBody;

    private MeshRenderer meshRenderer; 
 
    private void Awake()
    {
        meshRenderer = GetComponent<MeshRenderer>();
        // Indexes GameData's ball list with the Ball setting from GameSettings.
        meshRenderer.material = GameData.Instance.LoadBallMaterial(GameSettings.Instance.Ball);
    }

    void Update()
    {
        Rotate();
    }

    private void Rotate()
    {
		// Y-axis spin is min(-vx*5, 20)*50 degrees per second. vx = -2 gives 500; vx = -10 hits
		// the cap and gives 1000.
		transform.RotateAround(transform.position, new Vector3(0, 1, 0), 
        Mathf.Min(-ballRigidBody.velocity.x * 5, 20) * 50 * Time.deltaTime);
		
		transform.RotateAround(transform.position, new Vector3(1, 0, 0), 
        Mathf.Min(ballRigidBody.velocity.y * 5, 20) * 50 * Time.deltaTime);
    }

}
