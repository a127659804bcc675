namespace Quaratia.Platform.RichTextServices
{
    /// <summary>
    /// How the height of a text line is worked out when rich text is measured and drawn:
    /// the default metrics, the browser's (CSS) rules, exactly one times the font height, the
    /// spacing used for multi-line editors, a fixed line height, and the CSS and Adobe rules
    /// chosen by a document's line-height setting.
    /// </summary>
    public enum LineHeightOptions
    {
        Default,
        Browser,
        MultipleOne,
        Multiline,
        Fixed,
        CSSMode,
        AdobeMode
    }
}
