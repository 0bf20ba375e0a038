/*
 * Returns Vector3.zero as the spawn position regardless of the GameObject given.
 */
using UnityEngine;

public class PointSpawner : ISpawner {

    GameObject gameObject;

    public PointSpawner(GameObject gameObject) {
        this.gameObject = gameObject;
    }

    public Vector3 GetSpawnPosition() {
        return Vector3.zero;
    }
}
