// Stand-in for the Unity engine (UnityEngine): ParticleSystem; plain: settings are kept, no particles are
// simulated (a played system counts as alive for its duration).
namespace UnityEngine
{
    public sealed class ParticleSystem : Component
    {
        private float m_PlayStart = -1f;

        public float duration { get; set; } = 5f;
        public float time { get; set; }
        public bool loop { get; set; } = true;
        public float startDelay { get; set; }
        public float startLifetime { get; set; } = 5f;
        public float startSpeed { get; set; } = 5f;
        public float startSize { get; set; } = 1f;
        public Color startColor { get; set; } = Color.white;
        public float playbackSpeed { get; set; } = 1f;
        public bool playOnAwake { get; set; } = true;
        /// <summary>
        /// particleCount is always 0 in this stub, even while playing, while Unity reports the
        /// number of live particles.
        /// </summary>
        public int particleCount { get { return 0; } }
        public bool isPlaying { get { return m_PlayStart >= 0f && (loop || Time.time - m_PlayStart < duration); } }
        public bool isStopped { get { return !isPlaying; } }
        public bool isPaused { get { return false; } }
        public bool isEmitting { get { return isPlaying; } }
        public bool enableEmission { get; set; } = true;
        public float emissionRate { get; set; } = 10f;
        public MainModule main { get { return new MainModule(this); } }
        public EmissionModule emission { get { return new EmissionModule(this); } }

        public void Play() { Play(true); }
        public void Play(bool withChildren) { m_PlayStart = Time.time; }
        public void Stop() { Stop(true); }
        public void Stop(bool withChildren) { m_PlayStart = -1f; }
        public void Stop(bool withChildren, ParticleSystemStopBehavior stopBehavior) { Stop(withChildren); }
        public void Pause() { }
        public void Pause(bool withChildren) { }
        public void Clear() { }
        public void Clear(bool withChildren) { }
        /// <summary>
        /// Emit and Simulate do nothing in this stub, while Unity spawns the particles at once or
        /// advances the simulation by the given time.
        /// </summary>
        public void Emit(int count) { }
        public void Simulate(float t) { }
        public void Simulate(float t, bool withChildren) { }
        public void Simulate(float t, bool withChildren, bool restart) { }
        public bool IsAlive() { return isPlaying; }
        public bool IsAlive(bool withChildren) { return isPlaying; }

        public struct MainModule
        {
            private readonly ParticleSystem m_System;

            internal MainModule(ParticleSystem system) : this() { m_System = system; }

            public float duration { get { return m_System.duration; } set { m_System.duration = value; } }
            public bool loop { get { return m_System.loop; } set { m_System.loop = value; } }
            public float simulationSpeed { get { return m_System.playbackSpeed; } set { m_System.playbackSpeed = value; } }
            public bool playOnAwake { get { return m_System.playOnAwake; } set { m_System.playOnAwake = value; } }
            public MinMaxCurve startDelay { get { return m_System.startDelay; } set { m_System.startDelay = value.constant; } }
            public MinMaxCurve startLifetime { get { return m_System.startLifetime; } set { m_System.startLifetime = value.constant; } }
            public MinMaxCurve startSpeed { get { return m_System.startSpeed; } set { m_System.startSpeed = value.constant; } }
            public MinMaxCurve startSize { get { return m_System.startSize; } set { m_System.startSize = value.constant; } }
            public MinMaxGradient startColor { get { return m_System.startColor; } set { m_System.startColor = value.color; } }
            /// <summary>
            /// maxParticles is kept in this module copy instead of the system, so a value set on
            /// one copy is lost and the next read of main gives 0, while Unity writes it through to
            /// the system (default 1000).
            /// </summary>
            public int maxParticles { get; set; }
        }

        public struct EmissionModule
        {
            private readonly ParticleSystem m_System;

            internal EmissionModule(ParticleSystem system) { m_System = system; }

            public bool enabled { get { return m_System.enableEmission; } set { m_System.enableEmission = value; } }
            public MinMaxCurve rateOverTime { get { return m_System.emissionRate; } set { m_System.emissionRate = value.constant; } }
            public MinMaxCurve rate { get { return m_System.emissionRate; } set { m_System.emissionRate = value.constant; } }
        }

        public struct MinMaxCurve
        {
            public MinMaxCurve(float constant) { this.constant = constant; constantMin = constant; constantMax = constant; }
            public MinMaxCurve(float min, float max) { constant = max; constantMin = min; constantMax = max; }

            public float constant { get; set; }
            public float constantMin { get; set; }
            public float constantMax { get; set; }

            public float Evaluate(float time) { return constant; }

            public static implicit operator MinMaxCurve(float constant) { return new MinMaxCurve(constant); }
        }

        public struct MinMaxGradient
        {
            public MinMaxGradient(Color color) { this.color = color; }

            public Color color { get; set; }

            public static implicit operator MinMaxGradient(Color color) { return new MinMaxGradient(color); }
        }
    }

    public enum ParticleSystemStopBehavior
    {
        StopEmittingAndClear = 0,
        StopEmitting = 1
    }

    public sealed class ParticleSystemRenderer : Renderer
    {
    }
}
