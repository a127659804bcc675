namespace Quaratia.Platform.Controls
{
    /// <summary>
    /// Widget-specific properties that the inspector shows beside the common style properties;
    /// each widget type lists the ones it supports. None marks "no property yet" in loops that
    /// group them.
    /// </summary>
    public enum WidgetSpecificProps
    {
        None,
        HasIxStyle,
        Tooltip,
        ErrorStyle,
        Hint,
        Propagate,
        AssignRadio,
        Disable,
        InputType,
        Selected,
        SelectionGroup,
        ExpandCollapse,
        IsolateRadioButtons,
        IsolateSelectionButtons,
        Readonly,
        ShapeReferencePage,
        AssignSubmit,
        MaxLength,
        ImportImage,
        PinToBrowser,
        FitToContent,
        IsPercentWidth,
        SelectShape,
        DPScrollBars,
        PreserveCorners,
        FitToImage,
        FitToHtmlContent,
        ShowTreeNodeIcon,
        AutoFitWidth,
        AutoFitHeight,
        TreeNodeIcon,
        ListItems,
        AutoUpdate,
        SvgToShapes,
        VectorOps,
        RolloverStyle,
        MouseDownStyle,
        SelectedStyle,
        DisabledStyle,
        TreeNodeGrid,
        FramePreview,
        SliceCrop,
        Flip,
        CellGrid,
        MenuPadding,
        MenuItemGrid,
        InitMap,
        Align,
        ReferencePageViewer,
        AnalyticsPromo
    }
}
