/*
 * Builds equality comparers from two delegates; Int compares by value and hashes each int to
 * itself, and String compares by character code, case-sensitive.
 */
using System;
using System.Collections.Generic;

/// <summary>
/// Equality comparers built from delegates, and shared ones for int and string keys.
/// </summary>
public static class Comparers
{
    public static readonly IEqualityComparer<int> Int = Create<int>((x, y) => x == y, x => x);

    public static readonly IEqualityComparer<string> String = StringComparer.Ordinal;

    /// <summary>
    /// The hash must agree with equals: two values that equals calls equal must get the same hash,
    /// or hash sets and dictionaries will not find them.
    /// </summary>
    public static IEqualityComparer<T> Create<T>(Func<T, T, bool> equals, Func<T, int> hash)
    {
        return new DelegateComparer<T>(equals, hash);
    }

    class DelegateComparer<T> : IEqualityComparer<T>
    {
        readonly Func<T, T, bool> mEquals;
        readonly Func<T, int> mHash;

        public DelegateComparer(Func<T, T, bool> equals, Func<T, int> hash)
        {
            mEquals = equals;
            mHash = hash;
        }

        public bool Equals(T x, T y)
        {
            return mEquals(x, y);
        }

        public int GetHashCode(T obj)
        {
            return mHash(obj);
        }
    }
}
