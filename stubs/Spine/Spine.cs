// Stand-in for the Spine runtime (spine-csharp: Spine) and spine-unity (Spine.Unity): skeleton data with
// its animations' names and durations, an AnimationState that keeps the animation set on each track,
// and the SkeletonAnimation component that holds it. Nothing is drawn.
// The data comes from a placeholder-friendly string "name:seconds,name:seconds" (see SkeletonDataAsset).
using System;
using System.Collections.Generic;
using System.Globalization;
using UnityEngine;

namespace Spine
{
    public class Animation
    {
        public Animation(string name, float duration) { Name = name; Duration = duration; }
        public string Name { get; }
        public float Duration { get; set; }
    }

    public class SkeletonData
    {
        internal readonly List<Animation> animations = new List<Animation>();
        public Animation FindAnimation(string animationName) => animations.Find(a => a.Name == animationName);
    }

    public class AnimationStateData
    {
        public AnimationStateData(SkeletonData skeletonData) { SkeletonData = skeletonData; }
        public SkeletonData SkeletonData { get; }
    }

    public class Skeleton
    {
        /// <summary>The skeleton's colour alpha.</summary>
        public float A { get; set; } = 1;
        internal string skinName;
        public void SetSkin(string skinName) => this.skinName = skinName;
    }

    public class TrackEntry
    {
        public Animation Animation { get; internal set; }
        public bool Loop { get; set; }
    }

    public class AnimationState
    {
        readonly Dictionary<int, TrackEntry> tracks = new Dictionary<int, TrackEntry>();

        public AnimationState(AnimationStateData data) { Data = data; }
        public AnimationStateData Data { get; }

        public TrackEntry GetCurrent(int trackIndex) => tracks.TryGetValue(trackIndex, out TrackEntry e) ? e : null;

        public TrackEntry SetAnimation(int trackIndex, string animationName, bool loop)
        {
            Animation animation = Data.SkeletonData.FindAnimation(animationName)
                ?? throw new ArgumentException("Animation not found: " + animationName, nameof(animationName));
            return SetAnimation(trackIndex, animation, loop);
        }

        public TrackEntry SetAnimation(int trackIndex, Animation animation, bool loop)
        {
            var entry = new TrackEntry { Animation = animation, Loop = loop };
            tracks[trackIndex] = entry;
            return entry;
        }

        public void ClearTrack(int trackIndex) => tracks.Remove(trackIndex);
    }
}

namespace Spine.Unity
{
    public class SkeletonDataAsset : UnityEngine.Object
    {
        /// <summary>Stand-in data: the animations and their seconds, "name:seconds" separated by ',' or ';'
        /// (a name without seconds lasts 1 second).</summary>
        public string animations = "";
        [NonSerialized] AnimationStateData stateData;

        public SkeletonData GetSkeletonData(bool quiet) => GetAnimationStateData().SkeletonData;

        public AnimationStateData GetAnimationStateData()
        {
            if (stateData != null) return stateData;
            var data = new SkeletonData();
            foreach (string part in (animations ?? "").Split(',', ';'))
            {
                string[] kv = part.Split(':');
                if (kv[0].Trim().Length == 0) continue;
                float seconds = kv.Length > 1 ? float.Parse(kv[1].Trim(), CultureInfo.InvariantCulture) : 1;
                data.animations.Add(new Spine.Animation(kv[0].Trim(), seconds));
            }
            return stateData = new AnimationStateData(data);
        }
    }

    /// <summary>Plays a skeleton's animations: `state` holds the one on each track.
    /// In a prefab placeholder: SkeletonAnimation(animations=Stand:1,Walk:0.8; AnimationName=Stand; loop=true).</summary>
    public class SkeletonAnimation : MonoBehaviour
    {
        public SkeletonDataAsset skeletonDataAsset;
        /// <summary>Stand-in: the animations of the SkeletonDataAsset made for this skeleton when it has none
        /// ("name:seconds" separated by ',').</summary>
        public string animations = "";
        public string initialSkinName;
        [SerializeField] string _animationName;
        public bool loop;
        public float timeScale = 1;
        public bool disableRenderingOnOverride = true;
        public bool fixDrawOrder;
        /// <summary>Stand-in: the extent (units) that the skeleton draws; Initialize puts it in the MeshFilter's mesh,
        /// as spine-unity's mesh generator does, so that the mesh's bounds can size a collider.</summary>
        public Vector2 size = Vector2.one;
        [NonSerialized] public Skeleton skeleton;
        [NonSerialized] public Spine.AnimationState state;

        public Skeleton Skeleton { get { Initialize(false); return skeleton; } }

        /// <summary>The animation on track 0; setting it plays that animation (with `loop`) if the data has it.</summary>
        public string AnimationName
        {
            get => state == null ? _animationName : state.GetCurrent(0)?.Animation.Name;
            set
            {
                if (state == null) { _animationName = value; return; }
                if (_animationName == value && state.GetCurrent(0) is TrackEntry e && e.Loop == loop) return;
                _animationName = value;
                if (string.IsNullOrEmpty(value)) { state.ClearTrack(0); return; }
                Spine.Animation a = skeletonDataAsset.GetSkeletonData(false).FindAnimation(value);
                if (a != null) state.SetAnimation(0, a, loop);
            }
        }

        void Awake()
        {
            // spine-unity's renderer requires a MeshFilter and a MeshRenderer (Unity adds them with the component)
            if (GetComponent<MeshFilter>() == null) gameObject.AddComponent<MeshFilter>();
            if (GetComponent<MeshRenderer>() == null) gameObject.AddComponent<MeshRenderer>();
            Initialize(false);
        }

        public void Initialize(bool overwrite, bool quiet = false)
        {
            if (state != null && !overwrite) return;
            if (skeletonDataAsset == null || string.IsNullOrEmpty(skeletonDataAsset.animations) && !string.IsNullOrEmpty(animations))
                skeletonDataAsset = new SkeletonDataAsset { name = skeletonDataAsset != null ? skeletonDataAsset.name : name + "_SkeletonData", animations = animations };
            SkeletonData data = skeletonDataAsset.GetSkeletonData(quiet);
            skeleton = new Skeleton();
            if (!string.IsNullOrEmpty(initialSkinName)) skeleton.SetSkin(initialSkinName);
            state = new Spine.AnimationState(skeletonDataAsset.GetAnimationStateData());
            Spine.Animation a = string.IsNullOrEmpty(_animationName) ? null : data.FindAnimation(_animationName);
            if (a != null) state.SetAnimation(0, a, loop);
            if (GetComponent<MeshFilter>() is MeshFilter mf) mf.mesh.vertices = new[] { new Vector3(-size.x / 2, 0), new Vector3(size.x / 2, size.y) };
        }

        protected internal override string ScreenText() => string.IsNullOrEmpty(AnimationName) ? null : "anim:" + AnimationName;
    }
}
