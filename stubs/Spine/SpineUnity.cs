// Stands in for spine-unity (SkeletonDataAsset, SkeletonRenderer, SkeletonAnimation, SpineBone, SkeletonExtensions): a skeleton component that times its animations.
using System;
using UnityEngine;

namespace Spine.Unity
{
    /// <summary>Skeleton data exported from Spine; blank here (Resources gives one named after its path).</summary>
    public class SkeletonDataAsset : ScriptableObject { }

    /// <summary>Shows a skeleton made from skeletonDataAsset; like the real one it brings a MeshRenderer.</summary>
    public class SkeletonRenderer : MonoBehaviour
    {
        public SkeletonDataAsset skeletonDataAsset;

        public Skeleton Skeleton { get; private set; }

        protected virtual void Awake()
        {
            if (GetComponents<MeshRenderer>().Length == 0) gameObject.AddComponent<MeshRenderer>();
            Initialize(false);
        }

        /// <summary>Builds the skeleton from skeletonDataAsset (again when overwrite is true); without data there is none.</summary>
        public virtual void Initialize(bool overwrite)
        {
            if (Skeleton != null && !overwrite) return;
            Skeleton = skeletonDataAsset != null ? new Skeleton() : null;
        }
    }

    /// <summary>A skeleton whose AnimationState runs in Update, scaled by timeScale.</summary>
    public class SkeletonAnimation : SkeletonRenderer
    {
        public float timeScale = 1f;
        public bool loop;
        string animationName;

        public AnimationState state { get; private set; }

        /// <summary>Plays the named animation on track 0.</summary>
        public string AnimationName
        {
            get { return animationName; }
            set
            {
                animationName = value;
                if (state != null && !string.IsNullOrEmpty(value)) state.SetAnimation(0, value, loop);
            }
        }

        public override void Initialize(bool overwrite)
        {
            if (Skeleton != null && !overwrite) return;
            base.Initialize(overwrite);
            state = Skeleton != null ? new AnimationState() : null;
            if (state != null && !string.IsNullOrEmpty(animationName)) state.SetAnimation(0, animationName, loop);
        }

        void Update()
        {
            if (state != null) state.Update(Time.deltaTime * timeScale);
        }
    }

    /// <summary>Marks a string field as a bone name of the skeleton in dataField (an editor hint).</summary>
    [AttributeUsage(AttributeTargets.Field)]
    public class SpineBone : Attribute
    {
        public SpineBone(string startsWith = "", bool includeNone = true, string dataField = "", bool fallbackToTextField = false) { }
    }

    public static class SkeletonExtensions
    {
        public static void SetPosition(this Bone bone, Vector3 position)
        {
            bone.X = position.x;
            bone.Y = position.y;
        }
    }
}
