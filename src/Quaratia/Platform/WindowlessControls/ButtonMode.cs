namespace Quaratia.Platform.WindowlessControls
{
    /// <summary>
    /// Behaviour flags of a windowless button; a button tests and sets them one by one
    /// (HasMode, SetMode). The Not... flags switch capture and hover off.
    /// </summary>
    [System.Flags]
    public enum ButtonMode
    {
        Toggle = 1,
        Picture = 2,
        Link = 4,
        CustomDraw = 8,
        SplitButton = 16,
        NotCapturable = 32,
        NotMouseOverable = 64
    }
}
