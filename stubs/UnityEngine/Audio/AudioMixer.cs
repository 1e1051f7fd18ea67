// Stand-in for the Unity engine (UnityEngine.Audio): AudioMixer, groups and snapshots; exposed parameters
// are kept so that what is set is read back; nothing plays.
using System.Collections.Generic;

namespace UnityEngine.Audio
{
    public class AudioMixer : Object
    {
        private readonly Dictionary<string, float> m_Values = new Dictionary<string, float>();
        private AudioMixerGroup m_Master;

        public AudioMixerGroup outputAudioMixerGroup { get; set; }
        public AudioMixerUpdateMode updateMode { get; set; }

        public bool SetFloat(string name, float value) { m_Values[name] = value; return true; }

        /// <summary>
        /// An unset name gives 0 and true here; Unity returns false for a name that is not exposed.
        /// </summary>
        public bool GetFloat(string name, out float value)
        {
            if (m_Values.TryGetValue(name, out value)) return true;
            value = 0f;
            return true;
        }

        public bool ClearFloat(string name) { return m_Values.Remove(name); }

        /// <summary>
        /// Any name gives a new snapshot here; Unity returns null when none matches.
        /// </summary>
        public AudioMixerSnapshot FindSnapshot(string name) { return new AudioMixerSnapshot { name = name, audioMixer = this }; }

        public AudioMixerGroup[] FindMatchingGroups(string subPath)
        {
            if (m_Master == null) m_Master = new AudioMixerGroup { name = "Master", audioMixer = this };
            if (string.IsNullOrEmpty(subPath) || subPath == "Master") return new[] { m_Master };
            return new[] { new AudioMixerGroup { name = subPath, audioMixer = this } };
        }

        public void TransitionToSnapshots(AudioMixerSnapshot[] snapshots, float[] weights, float timeToReach) { }
    }

    public class AudioMixerGroup : Object
    {
        public AudioMixer audioMixer { get; internal set; }
    }

    public class AudioMixerSnapshot : Object
    {
        public AudioMixer audioMixer { get; internal set; }
        public void TransitionTo(float timeToReach) { }
    }

    public enum AudioMixerUpdateMode
    {
        Normal = 0,
        UnscaledTime = 1
    }
}
