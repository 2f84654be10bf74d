// Stands in for the Spine runtime (Spine.AnimationState, TrackEntry, Animation, Skeleton, Bone): animations are timed, nothing is drawn.
using System.Collections.Generic;

namespace Spine
{
    public delegate void TrackEntryDelegate(TrackEntry trackEntry);

    public class Animation
    {
        public Animation(string name, float duration)
        {
            Name = name;
            Duration = duration;
        }

        public string Name { get; private set; }
        public float Duration { get; private set; }
    }

    /// <summary>The animation playing on one track.</summary>
    public class TrackEntry
    {
        internal float time;
        internal bool completed;

        public Animation animation { get; internal set; }
        public bool Loop { get; internal set; }
    }

    /// <summary>
    /// Plays one animation per track. Skeleton data here is blank, so every animation lasts Animation length
    /// seconds; Complete is raised when it ends (and again at the end of every loop).
    /// </summary>
    public class AnimationState
    {
        /// <summary>How long an animation of blank skeleton data lasts, in seconds.</summary>
        public const float AnimationLength = 1f;

        readonly List<TrackEntry> tracks = new List<TrackEntry>();

        public event TrackEntryDelegate Complete;

        public TrackEntry SetAnimation(int trackIndex, string animationName, bool loop)
        {
            while (tracks.Count <= trackIndex) tracks.Add(null);
            TrackEntry entry = new TrackEntry { animation = new Animation(animationName, AnimationLength), Loop = loop };
            tracks[trackIndex] = entry;
            return entry;
        }

        /// <summary>Advances every track by delta seconds (already scaled) and raises Complete where an animation ends.</summary>
        public void Update(float delta)
        {
            foreach (TrackEntry entry in tracks.ToArray())
            {
                if (entry == null || entry.completed) continue;
                entry.time += delta;
                while (entry.time >= entry.animation.Duration && tracks.Contains(entry))
                {
                    if (entry.Loop) entry.time -= entry.animation.Duration;
                    else entry.completed = true;
                    if (Complete != null) Complete(entry);
                    if (entry.completed) break;
                }
            }
        }
    }

    public class Bone
    {
        public Bone(string name) { Name = name; }

        public string Name { get; private set; }
        public float X { get; set; }
        public float Y { get; set; }
    }

    /// <summary>The posed skeleton; its bones are made as they are looked up (blank data names none).</summary>
    public class Skeleton
    {
        readonly Dictionary<string, Bone> bones = new Dictionary<string, Bone>();

        public bool FlipX { get; set; }

        public Bone FindBone(string boneName)
        {
            Bone bone;
            if (!bones.TryGetValue(boneName, out bone)) bones[boneName] = bone = new Bone(boneName);
            return bone;
        }
    }
}
