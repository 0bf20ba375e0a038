/*
 * Keeps a static list of spare instances for each class type. Despawn adds an instance to the
 * list, and Spawn removes one and returns it, taking the newest unless a predicate picks the first
 * match. Spawn returns null when the list is empty or nothing matches, so the caller must create a
 * new instance itself.
 */
using System.Collections.Generic;

namespace Lean
{
    /// <summary>This class provides an extremely fast way to create/destroy classes.
    /// NOTE: This only works if the class gets destroyed when it can still be removed from the list.</summary>
    public static class LeanClassPool<T>
        where T : class
    {
        /// <summary>
        /// There is one list for each closed type T, shared by every caller of that type.
        /// </summary>
        private static List<T> cache = new List<T>();

        public static T Spawn()
        {
            return Spawn(null, null);
        }

        public static T Spawn(System.Action<T> onSpawn)
        {
            return Spawn(null, onSpawn);
        }

        public static T Spawn(System.Predicate<T> match)
        {
            return Spawn(match, null);
        }

        public static T Spawn(System.Predicate<T> match, System.Action<T> onSpawn)
        {
            // With no predicate the last element is taken, which is cheap to remove; an empty list
            // gives -1, the same value FindIndex returns on a miss.
            var index = match != null ? cache.FindIndex(match) : cache.Count - 1;

            if (index >= 0)
            {
                var instance = cache[index];

                cache.RemoveAt(index);

                if (onSpawn != null)
                {
                    onSpawn(instance);
                }

                return instance;
            }

            return null;
        }

        public static void Despawn(T instance)
        {
            Despawn(instance, null);
        }

        public static void Despawn(T instance, System.Action<T> onDespawn)
        {
            // A null instance is ignored, and nothing checks whether the instance is already in
            // the list.
            if (instance != null)
            {
                if (onDespawn != null)
                {
                    onDespawn(instance);
                }

                cache.Add(instance);
            }
        }
    }
}
