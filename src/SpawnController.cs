using UnityEngine;

/// <summary>
/// Base MonoBehaviour for spawners, holding the PrefabGenerator that subclasses spawn through.
/// </summary>
public abstract class SpawnController : MonoBehaviour {

    public PrefabGenerator PrefabGenerator { get; set; }
}
