// Stand-in for Spine runtime and spine-unity (Spine, Spine.Unity): a plain stand-in that records track animations.
using System;
using System.Collections.Generic;

namespace Spine
{
    public class TrackEntry { }

    /// Keeps the current animation of each track.
    public class AnimationState
    {
        readonly Dictionary<int, string> current = new Dictionary<int, string>();

        public TrackEntry SetAnimation(int trackIndex, string animationName, bool loop)
        {
            current[trackIndex] = animationName;
            return new TrackEntry();
        }
    }
}

namespace Spine.Unity
{
    public class SkeletonAnimation : UnityEngine.MonoBehaviour
    {
        /// This component's own animation state (a clone gets a new one).
        [field: NonSerialized] public Spine.AnimationState state { get; } = new Spine.AnimationState();
    }

    [AttributeUsage(AttributeTargets.Field)]
    public class SpineAnimation : Attribute
    {
        public SpineAnimation(string startsWith = "", string dataField = "", bool includeNone = true, bool fallbackToTextField = false) { }
    }
}
