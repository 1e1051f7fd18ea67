/*
 * Carries an event type, an ordered list of arguments, a failure flag and success and failure
 * callbacks. SetData appends values under increasing integer keys. Get reads them back in the same
 * order through a separate read cursor, or at an explicit index. PrepareForDelegateCallback
 * rewinds only that cursor, so each handler reads from the first argument. Reset clears everything
 * so the message can be reused.
 */
using System;
using System.Collections.Generic;

using UnityEngine;

public class GameMessage
{
    public GameEvent type;
    public bool used;
    public bool failed;
    public List<Action> onSuccessActions = new List<Action>();
    public List<Action> onFailureActions = new List<Action>();
    /// <summary>
    /// Keys run from 0 to n-1 in the order the values were added.
    /// </summary>
    private Dictionary<int, object> msgData = new Dictionary<int, object>();

    private int setDataOffset = 0;
    private int getDataOffset = 0;

    public GameMessage(GameEvent type)    
    {
        this.type = type;
    }

    #region Properties
    public int dataCount
    {
        get { return msgData.Count; }
    }
    #endregion

    public override string ToString()
    {
        return string.Format("GameMessage Type: {0} Args: {1}", type, msgData.Count);
    }

    public void Reset()    
    {
        used = false;
        failed = false;
        msgData.Clear();
        setDataOffset = 0;
        getDataOffset = 0;

        onSuccessActions.Clear();
        onFailureActions.Clear();
    }
    /// <summary>
    /// Only the read position is rewound; the stored data and callbacks stay.
    /// </summary>
    public void PrepareForDelegateCallback()
    {
        getDataOffset = 0;
    }
    public T Get<T>(int indexOffset = -1)
    {
        try
        {
            // The default of -1 means a sequential read. Any other index is read directly and
            // leaves the cursor unchanged.
            if (indexOffset == -1)
            {
                // A MonoBehaviour stored in the message can be read as its GameObject or
                // Transform, and that read advances the cursor like any other.
                if (msgData[getDataOffset] is MonoBehaviour)
                {
                    if (typeof(T) == typeof(GameObject))
                        return Cast<T>(((MonoBehaviour)msgData[getDataOffset++]).gameObject);
                    else if (typeof(T) == typeof(Transform))
                        return Cast<T>(((MonoBehaviour)msgData[getDataOffset++]).transform);
                }

                // For example, after SetData(5, "a"), the first Get<int>() returns 5 and the next
                // Get<string>() returns "a".
                T value = (T)msgData[getDataOffset];
                ++getDataOffset;
                return value;
            }
            else
            {
                return (T)msgData[indexOffset];
            }
        }
        catch (InvalidCastException ex)
        {
            GLog.LogErrorFormat(GLogCategory.EVENTS, "Cannot cast from {0} to {1}", msgData[getDataOffset].GetType().Name, typeof(T).Name);
            throw ex;
        }
        catch (Exception ex)
        {
            // Other errors are logged and default(T) is returned, for example the missing key when
            // reading past the last argument.
            GLog.LogException(GLogCategory.EVENTS, ex);
        }

        return default(T);
    }

    public GameMessage SetData(params object[] values)
    {
        // Once used is set, the call only logs an error and leaves the arguments unchanged.
        if (used)
        {
            GLog.LogError(GLogCategory.EVENTS, "GameMessage.used = true. SetData should not be called after a message has been processed.");
            return this;
        }

        for (int i = 0; i < values.Length; ++i)
        {
            // Dictionary.Add throws on a duplicate key. The running setDataOffset keeps keys
            // unique until Reset sets it back to zero.
            msgData.Add(setDataOffset, values[i]);

            ++setDataOffset;
        }

        return this;
    }

    public GameMessage OnSuccess(Action action)
    {
        onSuccessActions.Add(action);
        return this;
    }

    public GameMessage OnFailure(Action action)
    {
        onFailureActions.Add(action);
        return this;
    }

    public void SetAsFailed()
    {
        failed = true;
    }

    private T Cast<T>(object obj)
    {
        return (T)obj;
    }
}
