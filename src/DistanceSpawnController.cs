using UnityEngine;

/// <summary>
/// Spawns a prefab each time the accumulated distance passes a randomly drawn threshold.
/// </summary>
public class DistanceSpawnController : SpawnController {

    [System.Serializable]
    public struct Distance {
        public float min;
        public float max;
        public float chance;
    }

    [SerializeField]
    private Distance[] distances;
    private RandomList<Distance> randomDistances;
    private float spawnDistance;
    private float advancedDistance;

    private void Awake() {
        InitializeRandomList();
        Reset();
    }

    private void InitializeRandomList() {
        randomDistances = new RandomList<Distance>();
        foreach (var distance in distances) {
            randomDistances.Add(distance, distance.chance);
        }
        // The inspector array is dropped after copying, so the list cannot be rebuilt later.
        distances = null; //Save memory
    }

    /// <summary>
    /// Advances the spawn controller a distance. If the accumulated distance is greater than the spawn distance, this controller spawns a prefab.
    /// </summary>
    /// <param name="distance">The distance to advance.</param>
    public void Advance(float distance) {
        advancedDistance += distance;
        // Distance past the threshold is discarded, not carried over.
        if (advancedDistance >= spawnDistance) {
            Reset();
            PrefabGenerator.SpawnPrefab();
        }
    }

    /// <summary>
    /// Resets the controller. This means calculating the next prefab spawn distance and resetting the advanced distance to zero.
    /// </summary>
    private void Reset() {
        spawnDistance = GetRandomDistance();
        advancedDistance = 0;
    }

    /// <summary>
    /// Gets a random distance using the controller's settings.
    /// </summary>
    /// <returns>A distance.</returns>
    private float GetRandomDistance() {
        if (randomDistances == null || randomDistances.Count == 0) {
            // With no ranges, every Advance call spawns.
            return 0;
        }
        else {
            Distance current = randomDistances.GetRandom();
            return Random.Range(current.min, current.max);
        }
    }

}
