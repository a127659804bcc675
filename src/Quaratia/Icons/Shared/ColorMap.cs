using System.Collections.Generic;

namespace Quaratia.Icons.Shared
{
    /// <summary>
    /// A map from one colour to the colour that replaces it, such as Theme.IconColorReplacements;
    /// callers use it as a dictionary.
    /// </summary>
    public class ColorMap<TKey, TValue> : Dictionary<TKey, TValue>
    {
    }
}
