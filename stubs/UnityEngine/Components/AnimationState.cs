// Stand-in for UnityEngine.AnimationState: one clip's playback on an Animation (time, speed, enabled).
namespace UnityEngine
{
    /// <summary>
    /// Advance stops and rewinds the state once time passes either end, whichever way speed plays.
    /// </summary>
    public sealed class AnimationState
    {
        internal AnimationState(AnimationClip clip)
        {
            this.clip = clip;
        }

        public AnimationClip clip { get; private set; }

        public float length
        {
            get { return clip.length; }
        }

        public float time { get; set; }

        public float speed { get; set; } = 1f;

        public bool enabled { get; set; }

        internal void Advance(float dt)
        {
            time += dt * speed;
            if ((speed >= 0f && time >= length) || (speed < 0f && time <= 0f))
            {
                enabled = false;
                time = 0f;
            }
        }
    }
}
