// Stand-in for Spine.TrackEntry: one animation playing on a track, with its time.
namespace Spine
{
    public class TrackEntry
    {
        internal float lastApplied = -1;

        internal TrackEntry(Animation animation, bool loop)
        {
            Animation = animation;
            Loop = loop;
        }

        public Animation Animation { get; private set; }

        public bool Loop { get; private set; }

        public float TrackTime { get; set; }

        /// <summary>True once the animation has played to its end (a looping one: its first cycle).</summary>
        public bool IsComplete
        {
            get { return TrackTime >= Animation.Duration; }
        }
    }
}
