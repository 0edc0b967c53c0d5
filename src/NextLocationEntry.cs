/*
 * Names a location to load by bundle and index. It is empty when flagged none, when the bundle is
 * NONE or when the index is negative.
 */
using AssetBundles;
using System;

[Serializable]
public class NextLocationEntry {
    public bool none = true;
	public AssetLoadingManager.Assets asset;
    public int index = -100;
    public bool IsEmpty() {
        return none || asset == AssetLoadingManager.Assets.NONE || index < 0;
    }
}
