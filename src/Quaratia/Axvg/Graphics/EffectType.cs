namespace Quaratia.Axvg.Graphics
{
    /// <summary>
    /// The kind of an effect; the JSON reader picks Blur or Shadow by this number.
    /// </summary>
    public enum EffectType
    {
        Blur,
        Shadow
    }
}
