// Stand-in for UnityEngine.Handheld: the phone's busy spinner.
namespace UnityEngine
{
    public static class Handheld
    {
        public static void StartActivityIndicator()
        {
            // The spinner is the phone's own overlay: nothing of the game's changes.
        }

        public static void StopActivityIndicator()
        {
            // The spinner is the phone's own overlay: nothing of the game's changes.
        }
    }
}
