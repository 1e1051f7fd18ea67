/*
 * Plays the particle system and the audio source on this object together, again and again, at
 * random intervals between interval.x and interval.y seconds. Each play draws the next delay, so
 * the loop runs while the component stays active. If either component is missing, the script
 * disables itself.
 */
using UnityEngine;
using System.Collections;

public class FX_Sync : MonoBehaviour
{
    public Vector2 interval = new Vector2(1, 5);

    private ParticleSystem ps;

    private AudioSource sfx;

    private float delay = 1;

    void OnEnable()
    {
        ps = GetComponent<ParticleSystem>();
        sfx = GetComponent<AudioSource>();
        if (ps == null || sfx == null)
        {
            GLog.Log("Missing Components");
            this.enabled = false;
        }
        else
        {
            Reset();
        }
    }

    private IEnumerator Sync(float delay)
    {
        yield return Yielders.Seconds(delay);
        ps.Play();
        sfx.Play();
        Reset();
    }

    private void Reset()
    {
        delay = Random.Range(interval.x, interval.y);
        StartCoroutine(Sync(delay));
    }
}
