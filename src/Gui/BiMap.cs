namespace Gui
{
    /// <summary>
    /// The map from keys to values under the name the readable callers use: the build's hdO.ydF.
    /// </summary>
    public class BiMap<TKey, TValue> : hdO.ydF<TKey, TValue>
    {
    }
}
