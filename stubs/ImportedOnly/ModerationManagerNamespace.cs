// Stand-in for the ModerationManager namespace: the game only imports it.
namespace ModerationManager
{
    /// <summary>Marks the namespace.</summary>
    public static class ModerationManagerNamespace
    {
    }
}
