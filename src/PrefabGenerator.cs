using System;
using Lean;
using UnityEngine;

/// <summary>
/// Spawns pooled copies of its prefab at its own position when asked, while spawning is enabled;
/// the SpawnController on the same object decides when.
/// </summary>
public class PrefabGenerator : MonoBehaviour {

    [SerializeField]
    private GameObject prefab;

    public bool SpawnEnabled { get; set; }

    public event Action<GameObject> OnSpawn;

    private void Awake() {
        SpawnEnabled = true;
        GetComponent<SpawnController>().PrefabGenerator = this;
    }

    public void SpawnPrefab() {
        if (SpawnEnabled) {
            GameObject spawned = LeanPool.Spawn(prefab, transform.position, Quaternion.identity);
            if (OnSpawn != null) OnSpawn(spawned);
        }
    }
}
