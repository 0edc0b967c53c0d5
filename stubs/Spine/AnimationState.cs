// Stand-in for Spine.AnimationState: tracks of animations that advance in time and report completion.
using System;
using System.Collections.Generic;
using Spine.Unity;

namespace Spine
{
    public class AnimationState
    {
        public delegate void TrackEntryDelegate(TrackEntry trackEntry);

        /// <summary>Raised when an animation reaches its end, and for a looping one at each cycle's end.</summary>
        public event TrackEntryDelegate Complete;

        readonly SkeletonDataAsset data;
        readonly List<TrackEntry> tracks = new List<TrackEntry>();

        internal AnimationState(SkeletonDataAsset data)
        {
            this.data = data;
        }

        public TrackEntry SetAnimation(int trackIndex, string animationName, bool loop)
        {
            Animation animation = data.animations.Find(a => a.Name == animationName);
            if (animation == null)
            {
                throw new ArgumentException("Animation not found: " + animationName, "animationName");
            }
            while (tracks.Count <= trackIndex)
            {
                tracks.Add(null);
            }
            TrackEntry entry = new TrackEntry(animation, loop);
            // Any entry already on the track is replaced outright, with no mixing and no Interrupt
            // or End event, unlike Spine, which mixes from it and raises those.
            tracks[trackIndex] = entry;
            return entry;
        }

        public TrackEntry GetCurrent(int trackIndex)
        {
            return trackIndex < tracks.Count ? tracks[trackIndex] : null;
        }

        public void ClearTrack(int trackIndex)
        {
            if (trackIndex < tracks.Count)
            {
                // Spine raises End for the cleared entry; this stub raises nothing.
                tracks[trackIndex] = null;
            }
        }

        public void Update(float delta)
        {
            foreach (TrackEntry entry in tracks)
            {
                if (entry != null)
                {
                    entry.TrackTime += delta;
                }
            }
        }

        /// <summary>Poses the skeleton at the tracks' times: raises Complete for every end passed since the last pose.</summary>
        internal void Apply()
        {
            List<TrackEntry> completed = new List<TrackEntry>();
            foreach (TrackEntry entry in tracks)
            {
                if (entry == null)
                {
                    continue;
                }
                float duration = entry.Animation.Duration;
                bool complete = entry.Loop
                    ? duration <= 0 || entry.lastApplied >= 0 && Math.Floor(entry.TrackTime / duration) > Math.Floor(entry.lastApplied / duration)
                    : entry.TrackTime >= duration && entry.lastApplied < duration;
                entry.lastApplied = entry.TrackTime;
                if (complete)
                {
                    completed.Add(entry);
                }
            }
            foreach (TrackEntry entry in completed)
            {
                if (Complete != null)
                {
                    Complete(entry);
                }
            }
        }
    }
}
