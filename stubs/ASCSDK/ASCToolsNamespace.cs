// Stand-in for the ASC SDK's ASCTools namespace: the game only imports it.
namespace ASCTools
{
    /// <summary>Marks the namespace.</summary>
    public static class ASCToolsNamespace
    {
    }
}
