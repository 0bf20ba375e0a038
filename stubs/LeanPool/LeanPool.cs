// Stand-in for Lean Pool's LeanPool: Spawn reuses a despawned clone of the prefab or instantiates
// a new one; Despawn deactivates a clone and returns it to its prefab's pool.
using System.Collections.Generic;
using UnityEngine;

namespace Lean
{
    public static class LeanPool
    {
        private static readonly Dictionary<GameObject, List<GameObject>> pools = new Dictionary<GameObject, List<GameObject>>();
        private static readonly Dictionary<GameObject, GameObject> prefabs = new Dictionary<GameObject, GameObject>();

        public static GameObject Spawn(GameObject prefab, Vector3 position, Quaternion rotation)
        {
            List<GameObject> pool;
            if (!pools.TryGetValue(prefab, out pool)) pools[prefab] = pool = new List<GameObject>();
            pool.RemoveAll(c => c == null);
            if (pool.Count > 0)
            {
                GameObject clone = pool[pool.Count - 1];
                pool.RemoveAt(pool.Count - 1);
                clone.transform.position = position;
                clone.transform.rotation = rotation;
                // No spawn notification reaches a reused clone here, while Lean Pool can send
                // OnSpawn to it.
                clone.SetActive(true);
                return clone;
            }
            GameObject created = (GameObject)Object.Instantiate(prefab, position, rotation);
            prefabs[created] = prefab;
            return created;
        }

        public static void Despawn(Component clone, float delay)
        {
            if (delay > 0f) clone.gameObject.AddComponent<DelayedDespawn>().remaining = delay;
            else Despawn(clone.gameObject);
        }

        private static void Despawn(GameObject clone)
        {
            GameObject prefab;
            if (!prefabs.TryGetValue(clone, out prefab))
            {
                Object.Destroy(clone);
                return;
            }
            // Likewise, no OnDespawn is sent before the clone is deactivated.
            clone.SetActive(false);
            pools[prefab].Add(clone);
        }

        private sealed class DelayedDespawn : MonoBehaviour
        {
            public float remaining;

            private void Update()
            {
                remaining -= Time.deltaTime;
                if (remaining > 0f) return;
                Destroy(this);
                Despawn(gameObject);
            }
        }
    }
}
