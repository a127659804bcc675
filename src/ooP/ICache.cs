/*
 * Disposable keyed cache of reference-type values, with a contravariant key and an optional
 * validating lookup.
 */
using System;

namespace ooP
{
    public interface ICache<in TKey, TValue> : IDisposable where TValue : class
    {
        TValue this[TKey key] { get;  set; } 
        bool ContainsKey(TKey key, bool validate = false);
        TValue Find(TKey key);
    }
}
