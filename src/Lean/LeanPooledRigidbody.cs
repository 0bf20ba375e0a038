using UnityEngine;

namespace Lean
{
	/// <summary>This script allows you to pool Rigidbody components, so they can be safely stored even when they're despawned with LeanPool (e.g. in a projectile pool).
	/// NOTE: This script, by itself, will not prevent the rigidbody from moving! You should combine it with a script that implements the Despawn method!</summary>
	[RequireComponent(typeof(Rigidbody))]
	public class LeanPooledRigidbody : MonoBehaviour
	{
		protected virtual void OnSpawn()
		{
		}

		/// <summary>
		/// Clears linear and angular velocity so a reused body starts still; position and rotation
		/// are left unchanged.
		/// </summary>
		protected virtual void OnDespawn()
		{
			var rigidbody = GetComponent<Rigidbody>();

			rigidbody.velocity        = Vector3.zero;
			rigidbody.angularVelocity = Vector3.zero;
		}
	}
}
