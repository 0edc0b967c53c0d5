// Stand-in for UnityDeeplinks: hands on the link the app was launched with; this player is never launched with one.
public static class UnityDeeplinks
{
    /// <summary>No link was passed at launch, so there is nothing to hand on.</summary>
    public static void CheckDeeplinks()
    {
    }
}
