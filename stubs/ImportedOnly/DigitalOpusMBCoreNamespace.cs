// Stand-in for the DigitalOpus.MB.Core namespace: the game only imports it.
namespace DigitalOpus.MB.Core
{
    /// <summary>Marks the namespace.</summary>
    public static class DigitalOpusMBCoreNamespace
    {
    }
}
