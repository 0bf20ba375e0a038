/*
 * Shuffles a list in place with the Fisher–Yates method, using one shared Random.
 */
using System;
using System.Collections.Generic;

public static class SystemExtensions
{
    private static Random rng = new Random();

    public static void Shuffle<T>(this IList<T> list)
    {
        int n = list.Count;
        while (n > 1)
        {
            n--;
            // k falls in 0..n, so an element may stay where it is. Lists of 0 or 1 items are left
            // untouched.
            int k = rng.Next(n + 1);
            T value = list[k];
            list[k] = list[n];
            list[n] = value;
        }
    }
}
