namespace Quaratia.Axvg.Graphics
{
    /// <summary>
    /// The kind of a scene item; the JSON reader picks the item class by this number.
    /// </summary>
    public enum SceneItemType
    {
        Layer,
        Shape,
        Artboard
    }
}
