// Stand-in for the Unity engine (UnityEngine): AudioSource and AudioListener; plain: settings are kept,
// nothing plays (isPlaying stays false).
namespace UnityEngine
{
    public sealed class AudioSource : Behaviour
    {
        public AudioClip clip { get; set; }
        public Audio.AudioMixerGroup outputAudioMixerGroup { get; set; }
        public float volume { get; set; } = 1f;
        public float pitch { get; set; } = 1f;
        public float time { get; set; }
        public int timeSamples { get; set; }
        public bool loop { get; set; }
        public bool mute { get; set; }
        public bool playOnAwake { get; set; } = true;
        /// <summary>
        /// isPlaying is always false here, unlike Unity, where it is true while a clip plays; Play
        /// and the other play calls below do nothing.
        /// </summary>
        public bool isPlaying { get { return false; } }
        public bool ignoreListenerPause { get; set; }
        public bool ignoreListenerVolume { get; set; }
        public bool bypassEffects { get; set; }
        public float spatialBlend { get; set; }
        public float panStereo { get; set; }
        public float dopplerLevel { get; set; } = 1f;
        public float spread { get; set; }
        public int priority { get; set; } = 128;
        public float minDistance { get; set; } = 1f;
        public float maxDistance { get; set; } = 500f;
        public AudioRolloffMode rolloffMode { get; set; }

        public void Play() { }
        public void Play(ulong delay) { }
        public void PlayDelayed(float delay) { }
        public void PlayScheduled(double time) { }
        public void PlayOneShot(AudioClip clip) { }
        public void PlayOneShot(AudioClip clip, float volumeScale) { }
        public void Stop() { }
        public void Pause() { }
        public void UnPause() { }

        public static void PlayClipAtPoint(AudioClip clip, Vector3 position) { }
        public static void PlayClipAtPoint(AudioClip clip, Vector3 position, float volume) { }
    }

    public sealed class AudioListener : Behaviour
    {
        public static float volume { get; set; } = 1f;
        public static bool pause { get; set; }
    }

    public enum AudioRolloffMode
    {
        Logarithmic = 0,
        Linear = 1,
        Custom = 2
    }
}
