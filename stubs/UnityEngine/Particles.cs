// Stand-in for Unity's ParticleSystem: play state and a particle count worked out from the emission rate and Time.time, nothing is drawn.
namespace UnityEngine
{
    // Plays on awake, as a new system does in the engine. Particles live 5 seconds; a non-looping system emits for 5 seconds.
    [RequireComponent(typeof(ParticleSystemRenderer))]
    public sealed class ParticleSystem : Component
    {
        private const float Lifetime = 5f;
        private const float Duration = 5f;

        /// <summary>
        /// Only velocity is kept here, while Unity's ParticleSystem.Particle also carries position,
        /// lifetime, size, colour and more.
        /// </summary>
        public struct Particle
        {
            public Vector3 velocity { get; set; }
        }

        internal bool playOnAwake = true;
        private bool everPlayed;
        private bool playing;
        private float playStart;
        private float stopTime;
        private Particle[] stored = new Particle[0];

        public bool loop { get; set; } = true;
        public float emissionRate { get; set; } = 10f;
        public bool enableEmission { get; set; } = true;
        public Color startColor { get; set; } = Color.white;
        public float startSize { get; set; } = 1f;
        public int maxParticles { get; set; } = 1000;

        internal override void EngineAwake()
        {
            if (playOnAwake)
            {
                Play(false);
            }
        }

        public bool isPlaying
        {
            get { return playing && (loop || Time.time < playStart + Duration + Lifetime); }
        }

        public bool isStopped
        {
            get { return !isPlaying; }
        }

        // The particles emitted within the last lifetime, at the current rate, up to maxParticles.
        public int particleCount
        {
            get
            {
                if (!everPlayed || !enableEmission)
                {
                    return 0;
                }
                float now = Time.time;
                float emitEnd = playing ? now : stopTime;
                if (!loop)
                {
                    emitEnd = Mathf.Min(emitEnd, playStart + Duration);
                }
                float span = emitEnd - Mathf.Max(playStart, now - Lifetime);
                if (span <= 0f)
                {
                    return 0;
                }
                return Mathf.Clamp(Mathf.FloorToInt(emissionRate * span), 0, maxParticles);
            }
        }

        public bool IsAlive(bool withChildren = true)
        {
            if (isPlaying || particleCount > 0)
            {
                return true;
            }
            if (withChildren)
            {
                foreach (ParticleSystem child in GetComponentsInChildren<ParticleSystem>())
                {
                    if (child != this && child.IsAlive(false))
                    {
                        return true;
                    }
                }
            }
            return false;
        }

        public void Play(bool withChildren = true)
        {
            if (!isPlaying)
            {
                everPlayed = true;
                playing = true;
                playStart = Time.time;
            }
            if (withChildren)
            {
                foreach (ParticleSystem child in GetComponentsInChildren<ParticleSystem>())
                {
                    if (child != this)
                    {
                        child.Play(false);
                    }
                }
            }
        }

        // Emission stops; the particles already out live on (IsAlive) until their lifetime ends.
        public void Stop(bool withChildren = true)
        {
            if (playing)
            {
                playing = false;
                stopTime = Time.time;
            }
            if (withChildren)
            {
                foreach (ParticleSystem child in GetComponentsInChildren<ParticleSystem>())
                {
                    if (child != this)
                    {
                        child.Stop(false);
                    }
                }
            }
        }

        public int GetParticles(Particle[] particles)
        {
            int count = Mathf.Min(particles.Length, particleCount);
            for (int i = 0; i < count; i++)
            {
                particles[i] = i < stored.Length ? stored[i] : new Particle();
            }
            return count;
        }

        /// <summary>
        /// Unlike Unity, where SetParticles replaces the live particles and so sets particleCount,
        /// this stub only stores a copy, and GetParticles still takes its count from the
        /// rate-and-time particleCount.
        /// </summary>
        public void SetParticles(Particle[] particles, int size)
        {
            Particle[] copy = new Particle[Mathf.Clamp(size, 0, particles.Length)];
            System.Array.Copy(particles, copy, copy.Length);
            stored = copy;
        }
    }
}
