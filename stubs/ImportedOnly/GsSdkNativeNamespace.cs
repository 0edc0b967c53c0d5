// Stand-in for the GsSdkNative namespace: the game only imports it.
namespace GsSdkNative
{
    /// <summary>Marks the namespace.</summary>
    public static class GsSdkNativeNamespace
    {
    }
}
