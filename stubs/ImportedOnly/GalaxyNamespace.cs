// Stand-in for the Galaxy namespace: the game only imports it.
namespace Galaxy
{
    /// <summary>Marks the namespace.</summary>
    public static class GalaxyNamespace
    {
    }
}
