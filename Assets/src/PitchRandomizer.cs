/*
 * Gives an AudioSource a random pitch between MinPitch and MaxPitch each time the component is
 * enabled. If no source is assigned, Awake falls back to an AudioSource on the same object.
 */
using UnityEngine;

public class PitchRandomizer : MonoBehaviour
{
    public AudioSource Source;
    [Range(-3f, 3f)]
    public float MinPitch = 1;
    [Range(-3f, 3f)]
    public float MaxPitch = 1;

    void Awake()
    {
        if (Source == null)
        {
            Source = GetComponent<AudioSource>();
        }
    }

    public void OnEnable()
    {
        RandomizePitch();
    }

    public void RandomizePitch()
    {
        // If Awake found no source either, the call does nothing; with both limits left at 1 the
        // pitch is always 1.
        if (Source != null)
        {
            Source.pitch = UnityEngine.Random.Range(MinPitch, MaxPitch);
        }
    }
}
