/// <summary>
/// Extensions of the game's own types: an Assets value's bundle name.
/// </summary>
public static class TransformExtensions
{
    /// <summary>
    /// The bundle's file name: the value's name in lower case, e.g. "locations_common".
    /// </summary>
    public static string GetString(this AssetLoadingManager.Assets asset)
    {
        return asset.ToString().ToLowerInvariant();
    }
}
