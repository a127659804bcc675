using System.Collections.Generic;

namespace frU
{
    /// <summary>
    /// A sequence sorted by one or more keys; each ThenBy adds a key that breaks the ties of the
    /// keys before it (build C's twin of IOrderedEnumerable, made by Wgh.zgc.XTqv).
    /// </summary>
    public interface Orp<T> : IEnumerable<T>
    {
        Orp<T> ThenBy<TKey>(YgM.igb<T, TKey> keySelector);

        Orp<T> ThenByDescending<TKey>(YgM.igb<T, TKey> keySelector);
    }
}
