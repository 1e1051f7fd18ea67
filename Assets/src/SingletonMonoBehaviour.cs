using UnityEngine;

/// <summary>
/// A MonoBehaviour of which the scene holds one; Instance finds it.
/// </summary>
public class SingletonMonoBehaviour<T> : MonoBehaviour where T : SingletonMonoBehaviour<T>
{
    static T mInstance;

    public static T Instance
    {
        get
        {
            if (mInstance == null)
                mInstance = FindObjectOfType<T>();
            return mInstance;
        }
    }
}
