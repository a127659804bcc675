namespace env
{
    /// <summary>
    /// A control that shows text in a font of its own (the text label); the popup text editor
    /// opened over such a control takes the same font.
    /// </summary>
    public interface Un2
    {
        pxAF.gxAJ Font { get; }
    }
}
