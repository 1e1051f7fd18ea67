/*
 * Deactivates this object Delay seconds after each enable, using a coroutine started in OnEnable.
 */
using UnityEngine;
using System.Collections;

public class DelayedDisable : MonoBehaviour
{
    public float Delay;

    void OnEnable()
    {
        StartCoroutine(Wait());
    }

    IEnumerator Wait()
    {
        yield return Yielders.Seconds(Delay);
        gameObject.SetActive(false);
    }
}
