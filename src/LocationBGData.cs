using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// A location's background: the scene loaded behind it, its portal and the top objects that
/// replace the shared ones.
/// </summary>
[Serializable]
public class LocationBGData
{
    public AssetLoadingManager.AssetBundleAssetEntry BGScene = new AssetLoadingManager.AssetBundleAssetEntry();
    public GameObject portalPrefab;
    public Vector3 portalPosition;
    public List<BgObjectEntry> SpecificBgObjectEntries;
}
