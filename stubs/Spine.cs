// Stand-in for Spine and Spine.Unity (a renderer, not rebuilt): a SkeletonAnimation keeps the animation set on it and
// its time scale; SetAnimation gives a TrackEntry whose Complete fires when its animation's time runs out; bones are
// points (in the skeleton's space) that the code reads, made when first asked for.
using System;
using System.Collections.Generic;
using UnityEngine;

namespace Spine
{
    public class Bone
    {
        public string Name { get; }
        public float WorldX { get; set; }
        public float WorldY { get; set; }
        public float Rotation { get; set; }
        public Bone(string name) { Name = name; }
    }

    public class Skeleton
    {
        readonly Dictionary<string, Bone> bones = new Dictionary<string, Bone>();
        public Color color = Color.white;
        public Bone FindBone(string boneName)
        {
            if (!bones.TryGetValue(boneName, out var b)) bones[boneName] = b = new Bone(boneName);
            return b;
        }
    }

    public class TrackEntry
    {
        public string animationName;
        public bool loop;
        /// <summary>Start and end (seconds) of the part of the animation that plays.</summary>
        public float animationStart, animationEnd = 1;
        internal float time;
        public event Action<TrackEntry> Complete;
        internal void Advance(float dt)
        {
            float len = animationEnd - animationStart;
            time += dt;
            if (len > 0 && time >= len) { time -= len; Complete?.Invoke(this); }
        }
    }

    public class AnimationState
    {
        public readonly Dictionary<int, TrackEntry> tracks = new Dictionary<int, TrackEntry>();
        public TrackEntry SetAnimation(int trackIndex, string animationName, bool loop)
        {
            var e = new TrackEntry { animationName = animationName, loop = loop };
            tracks[trackIndex] = e;
            return e;
        }
        internal void Update(float dt) { foreach (var e in new List<TrackEntry>(tracks.Values)) e.Advance(dt); }
    }
}

namespace Spine.Unity
{
    public interface ISkeletonAnimation { }
    public delegate void UpdateBonesDelegate(ISkeletonAnimation animated);

    public class SkeletonRenderer : MonoBehaviour
    {
        [NonSerialized] public Skeleton skeleton = new Skeleton();
    }

    public class SkeletonAnimation : SkeletonRenderer, ISkeletonAnimation
    {
        [NonSerialized] public AnimationState state = new AnimationState();
        public float timeScale = 1;
        public event UpdateBonesDelegate UpdateLocal;
        void Update()
        {
            state.Update(Time.deltaTime * timeScale);
            UpdateLocal?.Invoke(this);
        }
    }

    public static class SkeletonExtensions
    {
        public static void SetColor(this Skeleton skeleton, Color color) => skeleton.color = color;
    }
}
