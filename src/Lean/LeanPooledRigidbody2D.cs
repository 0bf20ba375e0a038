using UnityEngine;

namespace Lean
{
	/// <summary>This script allows you to pool Rigidbody2D components, so they can be safely stored even when they're despawned with LeanPool (e.g. in a projectile pool).
	/// NOTE: This script, by itself, will not prevent the rigidbody from moving! You should combine it with a script that implements the Despawn method!</summary>
	[RequireComponent(typeof(Rigidbody2D))]
	public class LeanPooledRigidbody2D : MonoBehaviour
	{
		protected virtual void OnSpawn()
		{
		}

		protected virtual void OnDespawn()
		{
			var rigidbody = GetComponent<Rigidbody2D>();

			rigidbody.velocity        = Vector2.zero;
			// Rigidbody2D angular velocity is a single float for rotation around Z, so it is reset
			// to 0 rather than a vector.
			rigidbody.angularVelocity = 0.0f;
		}
	}
}
