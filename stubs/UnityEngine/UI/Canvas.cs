// Stand-in for UnityEngine.Canvas: the root a UI is drawn on.
namespace UnityEngine
{
    public sealed class Canvas : Behaviour
    {
        public static void ForceUpdateCanvases()
        {
            // No layout pass runs here, so there is nothing to bring up to date.
        }
    }
}
