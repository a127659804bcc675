namespace QuaratiaRP.Ui
{
    /// <summary>
    /// The map from keys to values under the name the readable callers use: build C's sPO.LPv.
    /// </summary>
    public class BiMap<TKey, TValue> : sPO.LPv<TKey, TValue>
    {
    }
}
