/// <summary>
/// Facts about this build of the game.
/// </summary>
public static class CommonOld
{
    /// <summary>
    /// This build's version code, the newest gate the code has.
    /// </summary>
    public static int GetCurrentAppVersion()
    {
        return 2284;
    }
}
