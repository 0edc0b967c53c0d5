/// <summary>
/// Tells which feature generation the save belongs to, from the version it started with.
/// </summary>
public static class VersionDependController
{
    public const int NEW_WEAR_AND_LOCATION_CHOISE_VERSION = 2256;

    public static VersionGeneration GetVersionGeneration()
    {
        VersionGeneration generation = VersionGeneration.None;
        if (Singleton<DBController>.Instance.GetGameVersion() >= NEW_WEAR_AND_LOCATION_CHOISE_VERSION)
        {
            generation |= VersionGeneration.NewWearAndLocationChoise;
        }
        return generation;
    }
}
