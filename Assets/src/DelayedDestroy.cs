/*
 * Each enable starts a wait of Delay seconds, after which the object is handed to Recycler.Recycle
 * or, when Recycle is off, destroyed.
 */
using UnityEngine;
using System.Collections;

public class DelayedDestroy : MonoBehaviour
{
    public float Delay;

    public bool Recycle = true;

    void OnEnable()
    {
        StartCoroutine(Wait());
    }

    IEnumerator Wait()
    {
        yield return Yielders.Seconds(Delay);
        if (Recycle)
        {
            Recycler.Recycle(gameObject, true);
        }
        else
        {
            Destroy(gameObject);
        }
    }
}
