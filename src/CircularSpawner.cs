/*
 * Stores the CircleCollider2D given to its constructor for use as an ISpawner.
 */
using UnityEngine;


public class CircularSpawner : ISpawner {

    CircleCollider2D area;

    public CircularSpawner(CircleCollider2D area) {
        this.area = area;
    }
}
