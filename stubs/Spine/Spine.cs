// Stand-in for Spine runtime and spine-unity (Spine, Spine.Unity): a plain stand-in that records track animations.
using System;
using System.Collections.Generic;
using System.Runtime.CompilerServices;

namespace Spine
{
    public class Animation
    {
        public Animation(string name) { Name = name; }
        public string Name { get; private set; }
    }

    public class TrackEntry
    {
        public int TrackIndex;
        public Animation Animation;
        public bool Loop;
    }

    /// Keeps the current entry of each track.
    public class AnimationState
    {
        readonly Dictionary<int, TrackEntry> tracks = new Dictionary<int, TrackEntry>();

        public TrackEntry SetAnimation(int trackIndex, string animationName, bool loop)
        {
            TrackEntry entry = new TrackEntry { TrackIndex = trackIndex, Animation = new Animation(animationName), Loop = loop };
            tracks[trackIndex] = entry;
            return entry;
        }

        public TrackEntry GetCurrent(int trackIndex)
        {
            TrackEntry entry;
            return tracks.TryGetValue(trackIndex, out entry) ? entry : null;
        }
    }
}

namespace Spine.Unity
{
    public class SkeletonAnimation : UnityEngine.MonoBehaviour
    {
        static readonly ConditionalWeakTable<SkeletonAnimation, Spine.AnimationState> states = new ConditionalWeakTable<SkeletonAnimation, Spine.AnimationState>();

        /// This component's own animation state (never shared with a clone).
        public Spine.AnimationState state
        {
            get { return states.GetValue(this, k => new Spine.AnimationState()); }
        }
    }

    [AttributeUsage(AttributeTargets.Field)]
    public class SpineAnimation : Attribute
    {
        public SpineAnimation(string startsWith = "", string dataField = "", bool includeNone = true, bool fallbackToTextField = false) { }
    }
}
