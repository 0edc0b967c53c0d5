// Stand-in for UnityEngine.AnimationClip: a named clip with a length; the host makes them.
namespace UnityEngine
{
    public class AnimationClip : Object
    {
        public float length { get; private set; } = 1f;

        /// <summary>Host helper: a clip of the given length (seconds).</summary>
        public static AnimationClip Create(string name, float length)
        {
            AnimationClip clip = new AnimationClip();
            clip.name = name;
            clip.length = length;
            return clip;
        }
    }
}
