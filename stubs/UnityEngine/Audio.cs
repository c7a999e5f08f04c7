// Stand-in for Unity's AudioClip, AudioSource and AudioListener: playback is tracked against Time.time, nothing is heard.
namespace UnityEngine
{
    public sealed class AudioClip : Object
    {
        // A blank placeholder clip lasts one second.
        internal AudioClip()
        {
        }

        public float length { get; internal set; } = 1f;
    }

    public sealed class AudioSource : Behaviour
    {
        private bool playing;
        private bool paused;
        private float playStart;
        private float pausedAt;
        private float volumeValue = 1f;
        private float oneShotsEnd = float.NegativeInfinity;

        public AudioClip clip { get; set; }
        public bool loop { get; set; }
        public bool mute { get; set; }
        public float pitch { get; set; } = 1f;

        // Kept within 0..1, as the engine does.
        public float volume
        {
            get { return volumeValue; }
            set { volumeValue = Mathf.Clamp01(value); }
        }
        public bool playOnAwake { get; set; } = true;

        // True from Play until the clip's length has passed (for ever with loop), and while a one-shot lasts.
        public bool isPlaying
        {
            get
            {
                if (paused)
                {
                    return false;
                }
                float now = Time.time;
                if (now < oneShotsEnd)
                {
                    return true;
                }
                return playing && clip != null && (loop || now < playStart + clip.length);
            }
        }

        internal override void EngineAwake()
        {
            if (playOnAwake && enabled)
            {
                Play();
            }
        }

        // Play on a paused source resumes it where it was paused.
        public void Play()
        {
            playStart = paused && playing ? Time.time - (pausedAt - playStart) : Time.time;
            playing = true;
            paused = false;
        }

        public void Stop()
        {
            playing = false;
            paused = false;
            oneShotsEnd = float.NegativeInfinity;
        }

        public void Pause()
        {
            if (!paused)
            {
                paused = true;
                pausedAt = Time.time;
            }
        }

        public void PlayOneShot(AudioClip clip, float volumeScale = 1f)
        {
            if (clip == null)
            {
                return;
            }
            paused = false;
            oneShotsEnd = Mathf.Max(oneShotsEnd, Time.time + clip.length);
        }

        // Plays the clip from a temporary object at the point, destroyed once the clip has played.
        public static void PlayClipAtPoint(AudioClip clip, Vector3 position)
        {
            GameObject go = new GameObject("One shot audio");
            go.transform.position = position;
            AudioSource source = go.AddComponent<AudioSource>();
            source.clip = clip;
            source.Play();
            Destroy(go, clip.length);
        }
    }

    public sealed class AudioListener : Behaviour
    {
        public static bool pause { get; set; }
    }
}
