using UnityEngine;
using System.Collections.Generic;
using UnityEngine.SceneManagement;
using System.Collections;
using ExEvent;
using System.Linq;
using System;
using UnityEngine.Purchasing;

/// <summary>
/// Methods with Utility characteristik
/// </summary>
public static class Utility
{
    /// <summary>
    /// Returns a random element of collection
    /// </summary>
    /// <typeparam name="T">type of collection elements</typeparam>
    /// <param name="collection">initial collection</param>
    /// <returns>random element of iniial collection</returns>
    public static T Random<T>(this IEnumerable<T> collection)
    {
        // The integer Range excludes its max, so the index is in [0, Count). The collection is
        // enumerated twice. For an empty collection, Range(0, 0) returns 0 and ElementAt throws.
        return collection.ElementAt( UnityEngine.Random.Range(0, collection.Count()) );
    }

    /// <summary>
    /// Returns a random elements of collection
    /// </summary>
    /// <typeparam name="T">type of collection elements</typeparam>
    /// <param name="collection">initial collection</param>
    /// <param name="amount">amount</param>
    /// <returns>random elements of iniial collection</returns>
    public static IEnumerable<T> Random<T>(this IEnumerable<T> collection, int amount)
    {
        // This is an iterator, so the copy and the argument check run at the first MoveNext, not
        // at the call.
        List<T> collectionToTake = collection.ToList();

        if (collectionToTake.Count < amount)
            throw new ArgumentException("Less elements then needed");

        for (int i = 0; i < amount; i++)
        {
            T elem = Random(collectionToTake);
            // Remove drops only the first equal element, so duplicates in the source can each be
            // returned once.
            collectionToTake.Remove(elem);
            yield return elem;
        }
    }
}
