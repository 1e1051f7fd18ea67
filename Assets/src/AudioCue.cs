/*
 * Plays one clip of this asset through an AudioSource on a proxy GameObject that all cues share
 * through a static field. Play and PlayOneShot both call Setup first, so the source exists and
 * takes the cue's current volume and mixer group before playback.
 */
using System;
using UnityEngine;
using UnityEngine.Audio;
using UnityEngine.Serialization;

[CreateAssetMenu(menuName = "RBCustom/Audio Cue")]
public class AudioCue : ScriptableObject
{
    //Static
    private static GameObject sourceObj;

    //Private

    [SerializeField]
    private AudioMixerGroup group;

    [SerializeField]
    private bool isDefaultOneShot;

    [Range(0f,1f)]
    [SerializeField]
    private float volume = 1f;

    [SerializeField]
    private AudioClip[] clips;

    private AudioSource source;

    public void PlayDefault()
    {
        if (isDefaultOneShot)
        {
            PlayOneShot();
        }
        else
        {
            Play();
        }
    }

    /// <summary>
    /// Play the cue.
    /// </summary>
    public void Play()
    {
        Setup();
        // Play swaps the clip on this cue's single source, so a second Play restarts it;
        // PlayOneShot layers clips instead.
        source.clip = GetClip();
        source.Play();
    }

    /// <summary>
    /// Play the cue as a one shot.
    /// </summary>
    /// <param name="volumeScale">the volume scale of the one shot.</param>
    public void PlayOneShot(float volumeScale = 1f)
    {
        Setup();
        source.PlayOneShot(GetClip(), volumeScale);
    }

    //Utility
    private void Setup()
    {
        if (source == null)
        {
            // Unity reports a destroyed object as null, so the proxy is recreated if it is
            // destroyed.
            if (sourceObj == null)
                sourceObj = new GameObject("AudioCueProxy");
            
            source = sourceObj.AddComponent<AudioSource>();
        }
        
        source.volume = this.volume;
        source.outputAudioMixerGroup = this.group;
    }
    private AudioClip GetClip()
    {
        // With no clips, this logs an error and returns null to the caller.
        if (clips.Length == 0)
        {
            GLog.LogErrorFormat(GLogCategory.COMMON, "No clips defined in cue '{0}'", this.name);
            return null;
        }
        else if (clips.Length == 1)
            return clips[0];
        else
            return clips[UnityEngine.Random.Range(0, clips.Length)];
    }
}
