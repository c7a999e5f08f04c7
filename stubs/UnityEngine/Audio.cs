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
        private float oneShotsEnd = float.NegativeInfinity;

        public AudioClip clip { get; set; }
        public bool loop { get; set; }
        public bool mute { get; set; }
        public float pitch { get; set; } = 1f;
        public float volume { get; set; } = 1f;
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

        public void Play()
        {
            playing = true;
            paused = false;
            playStart = Time.time;
        }

        public void Stop()
        {
            playing = false;
            paused = false;
            oneShotsEnd = float.NegativeInfinity;
        }

        public void Pause()
        {
            paused = true;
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

        // Would play the clip from a temporary object at the point; nothing is heard, nothing is left behind.
        public static void PlayClipAtPoint(AudioClip clip, Vector3 position)
        {
        }
    }

    public sealed class AudioListener : Behaviour
    {
        public static bool pause { get; set; }
    }
}
