// Stand-in for the ASC SDK's ASCSDK namespace: the game only imports it.
namespace ASCSDK
{
    /// <summary>Marks the namespace.</summary>
    public static class ASCSDKNamespace
    {
    }
}
