using System.Collections.Generic;

namespace hdO
{
    /// <summary>
    /// Build B's dictionary: a plain hash map. Reading a missing key through the indexer throws,
    /// as with Dictionary.
    /// </summary>
    public class ydF<TKey, TValue> : Dictionary<TKey, TValue>
    {
    }
}
