namespace Quaratia.Client.Interaction
{
    /// <summary>
    /// What an interaction expression reads. None (0) reads nothing. The first kinds, counted from
    /// one, are the value sources the value picker offers (literals, variables, widget text and
    /// state, panel states, adaptive views, keys and drag cursor); C's picker labels them through
    /// YTs.lhMw, which switches on them from one. Then come the properties of a widget or of the
    /// current event that A's Ngqe names (its size and place, scroll, mouse and drag coordinates,
    /// checked and selected state, focused text, a local value, and the Or / And joins), and the
    /// widget values that forms read.
    /// </summary>
    public enum ReadValueOperation
    {
        None = 0,
        TextLiteral,
        RichTextLiteral,
        ValueOfVariable,
        LengthOfVariable,
        WidgetText,
        SelectedOption,
        CheckState,
        ErrorState,
        LengthOfObject,
        PanelState,
        WidgetVisibility,
        Widget,
        CheckDisabled,
        BooleanLiteral,
        OptionLiteral,
        PanelDiagramLiteral,
        DragCursor,
        WidgetRectangle,
        FocusedWidgetText,
        KeyPressCombo,
        AdaptiveViewList,
        KeyPressed,
        AdaptiveView,
        Width,
        Height,
        Left,
        Top,
        ScrollLeft,
        ScrollTop,
        Pressed,
        CurrentX,
        CurrentY,
        StartX,
        StartY,
        AbsoluteX,
        AbsoluteY,
        MouseX,
        MouseY,
        DragX,
        DragY,
        Checked,
        Selected,
        FocusedText,
        LocalValue,
        Or,
        And,
        Text,
        SelectedItem,
        SelectedTabName,
        RowData,
        IsChecked,
        IsSelected,
        WidgetValue,
        CheckSelected,
        DropdownItem,
        RadioGroup,
        SelectionGroup,
        TabGroup
    }
}
