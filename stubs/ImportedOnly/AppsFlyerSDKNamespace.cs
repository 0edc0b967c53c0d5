// Stand-in for the AppsFlyerSDK namespace: the game only imports it.
namespace AppsFlyerSDK
{
    /// <summary>Marks the namespace.</summary>
    public static class AppsFlyerSDKNamespace
    {
    }
}
