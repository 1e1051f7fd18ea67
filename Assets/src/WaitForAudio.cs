/*
 * Keeps a coroutine waiting while the source is still playing the clip it held at construction. A
 * null clip, a clip change, stopping, or reaching the clip's length ends the wait.
 */
using UnityEngine;

public class WaitForAudio : CustomYieldInstruction
{
    AudioSource source;
    AudioClip initialClip;

    public WaitForAudio(AudioSource source)
    {
        this.source = source;
        this.initialClip = source.clip;
    }

    public override bool keepWaiting
    {
        get
        {
            return initialClip != null &&
                source.clip == initialClip && 
                source.time < initialClip.length && source.isPlaying;
            
        }
    }
}
