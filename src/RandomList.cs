/*
 * A weighted random pick: items and their chances are stored side by side, and each item's chances
 * add to a running total that GetRandom rolls against.
 */
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Items drawn at random, each with odds in proportion to its chance.
/// </summary>
public class RandomList<T> {

    private List<T> items = new List<T>();
    private List<float> chances = new List<float>();
    private float totalChance;

    public int Count { get { return items.Count; } }

    public void Add(T item) {
        Add(item, 1f);
    }

    public void Add(T item, float chance) {
        items.Add(item);
        chances.Add(chance);
        totalChance += chance;
    }

    public T GetRandom() {
        // Each chance is subtracted from the roll until it goes below 0. With chances 1 and 3, a
        // roll of 2.5 falls to 1.5 and then -1.5, so the second item is picked.
        float roll = Random.Range(0f, totalChance);
        for (int i = 0; i < items.Count; i++) {
            roll -= chances[i];
            if (roll < 0) return items[i];
        }
        return items[items.Count - 1];
    }
}
