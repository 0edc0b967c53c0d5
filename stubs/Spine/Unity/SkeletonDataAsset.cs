// Stand-in for Spine.Unity.SkeletonDataAsset: the exported skeleton, as host data (animations with lengths, slot names).
using System.Collections.Generic;

namespace Spine.Unity
{
    public class SkeletonDataAsset : UnityEngine.Object
    {
        public List<Spine.Animation> animations = new List<Spine.Animation>();

        public List<string> slotNames = new List<string>();
    }
}
