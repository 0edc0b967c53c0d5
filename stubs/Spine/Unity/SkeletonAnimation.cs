// Stand-in for Spine.Unity.SkeletonAnimation: a component that builds the skeleton and plays its animation state each frame.
using UnityEngine;

namespace Spine.Unity
{
    public class SkeletonAnimation : MonoBehaviour
    {
        public SkeletonDataAsset skeletonDataAsset;
        public bool loop;
        public float timeScale = 1;
        [SerializeField] private string _animationName;

        /// <summary>Null until Initialize has a data asset to build from.</summary>
        public Spine.AnimationState state { get; private set; }

        public Skeleton skeleton { get; private set; }

        /// <summary>Track 0's animation; setting it starts that animation (null or empty clears the track).</summary>
        public string AnimationName
        {
            get
            {
                if (state == null)
                {
                    return _animationName;
                }
                TrackEntry entry = state.GetCurrent(0);
                return entry == null ? null : entry.Animation.Name;
            }
            set
            {
                if (_animationName == value)
                {
                    return;
                }
                _animationName = value;
                if (state == null)
                {
                    return;
                }
                if (string.IsNullOrEmpty(value))
                {
                    state.ClearTrack(0);
                }
                else
                {
                    state.SetAnimation(0, value, loop);
                }
            }
        }

        private void Awake()
        {
            Initialize(false);
        }

        /// <summary>Builds a fresh skeleton and state from skeletonDataAsset (again when overwrite) and starts AnimationName.</summary>
        public void Initialize(bool overwrite)
        {
            if (state != null && !overwrite)
            {
                return;
            }
            state = null;
            skeleton = null;
            if (skeletonDataAsset == null)
            {
                return;
            }
            skeleton = new Skeleton(skeletonDataAsset.slotNames);
            state = new Spine.AnimationState(skeletonDataAsset);
            if (!string.IsNullOrEmpty(_animationName))
            {
                state.SetAnimation(0, _animationName, loop);
                Update(0);
            }
        }

        private void Update()
        {
            Update(Time.deltaTime);
        }

        public void Update(float deltaTime)
        {
            if (state == null)
            {
                return;
            }
            state.Update(deltaTime * timeScale);
            state.Apply();
        }
    }
}
