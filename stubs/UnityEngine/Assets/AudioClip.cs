// Stand-in for the Unity engine (UnityEngine): AudioClip; a silent placeholder.
namespace UnityEngine
{
    public sealed class AudioClip : Object
    {
        public float length { get; internal set; }
        public int samples { get { return 0; } }
        public int channels { get { return 1; } }
        public int frequency { get { return 44100; } }
        public bool LoadAudioData() { return true; }
    }
}
