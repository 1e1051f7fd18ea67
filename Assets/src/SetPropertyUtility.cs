/*
 * Assigns a new value through a ref only when it differs, and returns true on a change so callers
 * can skip redundant updates.
 */
using UnityEngine;
using System;

public static class SetPropertyUtility
{
    public static bool SetColor(ref Color currentValue, Color newValue)
    {
        // Compares each channel exactly, so any float difference counts as a change.
        if (currentValue.r == newValue.r && currentValue.g == newValue.g && currentValue.b == newValue.b && currentValue.a == newValue.a)
            return false;
        currentValue = newValue;
        return true;
    }

    public static bool SetEquatableStruct<T>(ref T currentValue, T newValue) where T : IEquatable<T>
    {
        if (currentValue.Equals(newValue))
            return false;
        currentValue = newValue;
        return true;
    }

    public static bool SetStruct<T>(ref T currentValue, T newValue) where T : struct
    {
        // Types without their own Equals fall back to field-by-field comparison.
        if (currentValue.Equals(newValue))
            return false;
        currentValue = newValue;
        return true;
    }

    public static bool SetClass<T>(ref T currentValue, T newValue) where T : class
    {
        // Two nulls count as equal; a null current value with a non-null new value counts as a
        // change.
        if ((currentValue == null && newValue == null) || (currentValue != null && currentValue.Equals(newValue)))
            return false;
        currentValue = newValue;
        return true;
    }
}
