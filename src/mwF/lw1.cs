namespace mwF
{
    /// <summary>
    /// An element that shows text in a font of its own (labels, text cells); an in-place editor
    /// opened over it takes the same font.
    /// </summary>
    public interface lw1
    {
        orKY.DrKi Font { get; }
    }
}
