using System.Collections;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

/// <summary>
/// Finds the background's TopObjectPlace marks and has BackgroundController spawn each one's prop.
/// </summary>
public class TopObjectRegistrator : Singleton<TopObjectRegistrator>
{
    public List<TopObjectPlace> places = new List<TopObjectPlace>();

    protected override void Awake()
    {
        instance = this;
    }

    /// <summary>
    /// One place a frame.
    /// </summary>
    public IEnumerator RegisterAll()
    {
        places = FindObjectsOfType<TopObjectPlace>().ToList();
        foreach (TopObjectPlace place in places)
        {
            Singleton<BackgroundController>.Instance.SpawnTopObject(place);
            yield return null;
        }
    }
}
