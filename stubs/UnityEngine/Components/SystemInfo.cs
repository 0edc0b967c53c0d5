// Stand-in for UnityEngine.SystemInfo: the Android device the player runs on.
namespace UnityEngine
{
    public static class SystemInfo
    {
        public static string operatingSystem
        {
            get { return "Android OS 9 / API-28"; }
        }

        /// <summary>No GPU here, so no image effects.</summary>
        public static bool supportsImageEffects
        {
            get { return false; }
        }
    }
}
