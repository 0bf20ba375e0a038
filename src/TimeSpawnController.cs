/*
 * Spawns through PrefabGenerator each time a timer runs out, then restarts the timer with a new
 * random delay between the min and max fields. Update advances the timer by frame time.
 * PrefabGenerator must be set before the first trigger.
 */
using UnityEngine;

public class TimeSpawnController : SpawnController {

    public float minSpawnDelay = 1f;
    public float maxSpawnDelay = 1f;
    private Timer spawnTimer;

	private void Awake() {
        spawnTimer = new Timer(GetRandomDelay());
        spawnTimer.OnTrigger += OnTimerEnd;
        spawnTimer.Start();
    }
	
	private void Update() {
        spawnTimer.Update(Time.deltaTime);
    }

    private void OnTimerEnd() {
        PrefabGenerator.SpawnPrefab();
        spawnTimer.Start(GetRandomDelay());
    }

    private float GetRandomDelay() {
        return Random.Range(minSpawnDelay, maxSpawnDelay);
    }

}
