// Stand-in for UnityEngine.AudioListener: the ears of the scene and the game's master volume.
namespace UnityEngine
{
    public sealed class AudioListener : Behaviour
    {
        static AudioListener()
        {
            EngineHost.OnReset += () => volume = 1f;
        }

        public static float volume { get; set; } = 1f;
    }
}
