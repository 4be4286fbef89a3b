// Stand-in for UnityEngine.Video: VideoClip (a blank asset with its length) and VideoPlayer, which plays the
// clip in game time and raises loopPointReached once the clip's length has elapsed. `screen` shows
// "video:<clip name>" while it plays.
namespace UnityEngine.Video
{
    public class VideoClip : Object
    {
        public double length { get; set; } = 1;
    }

    public class VideoPlayer : Behaviour
    {
        public delegate void EventHandler(VideoPlayer source);
        public event EventHandler loopPointReached;

        public VideoClip clip { get; set; }
        public bool playOnAwake { get; set; } = true;
        public bool isLooping { get; set; }
        public bool isPlaying { get; private set; }
        public double time { get; set; }

        public void Play() { isPlaying = clip != null; }

        void Awake() { if (playOnAwake && !isPlaying) Play(); }

        void Update()
        {
            if (!isPlaying) return;
            time += Time.deltaTime;
            if (time < clip.length) return;
            if (isLooping) time %= clip.length;
            else { isPlaying = false; time = 0; }
            loopPointReached?.Invoke(this);
        }

        protected internal override string ScreenText() => isPlaying ? "video:" + clip.name : null;
    }
}
