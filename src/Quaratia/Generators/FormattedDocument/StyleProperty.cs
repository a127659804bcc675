namespace Quaratia.Generators.FormattedDocument
{
    /// <summary>
    /// Keys for style values; the prefix tells which block kind a key applies to.
    /// </summary>
    public enum StyleProperty
    {
        TextBold,
        TextItalic,
        TextUnderline,
        TextFontFamily,
        TextFontSize,
        TextFontColor,
        ParagraphAlignment,
        ParagraphOnOnePage,
        ImageBorder,
        /// <summary>
        /// The four border width keys are set one side at a time, so every side needs its own
        /// value.
        /// </summary>
        TableCellLeftBorderWidth,
        TableCellRightBorderWidth,
        TableCellTopBorderWidth,
        TableCellBottomBorderWidth,
        TableCellBorderColor,
        TableCellFillColor,
        TableCellHorizontalSpan,
        TableType,
        TableBorderStyle,
        /// <summary>
        /// The value's text is written as the cell's vAlign (Nk3.WkV); added last so the others keep
        /// their values.
        /// </summary>
        TableCellVerticalAlignment
    }
}
