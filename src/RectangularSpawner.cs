using UnityEngine;

/// <summary>
/// Stores the BoxCollider2D given to its constructor for use as an ISpawner.
/// </summary>
public class RectangularSpawner : ISpawner {

    BoxCollider2D area;

    public RectangularSpawner(BoxCollider2D area) {
        this.area = area;
    }
}
