namespace Quaratia.Platform.Win32.Direct2d.Text
{
    /// <summary>
    /// Which text-run properties a format carries. The bit values are the ones DxTextPropsExtensions
    /// tests (FontFamilyName 1, FontSize 4 ... ListInfo 16384); Font is what a font description
    /// fills in (family, size, weight, style, stretch and underline) and All every property.
    /// </summary>
    [System.Flags]
    public enum DxTextProps
    {
        None = 0,
        FontFamilyName = 1,
        FontSize = 4,
        FontWeight = 8,
        FontStretch = 16,
        FontStyle = 32,
        Color = 64,
        Hyperlink = 128,
        HasUnderline = 256,
        HasStrikethrough = 512,
        CharacterSpacing = 1024,
        TextBaseline = 2048,
        LineSpacing = 4096,
        HorizontalAlignment = 8192,
        ListInfo = 16384,
        Font = FontFamilyName | FontSize | FontWeight | FontStretch | FontStyle | HasUnderline,
        All = Font | Color | Hyperlink | HasStrikethrough | CharacterSpacing | TextBaseline | LineSpacing | HorizontalAlignment | ListInfo
    }
}
