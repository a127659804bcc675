using Localizer = Quaratia.International.Localizer;

namespace Quaratia
{
    /// <summary>
    /// The program's named text resources, under the name the files that look here know them by. Their texts are
    /// not in the tree: each is the translation lookup of a key made from its own name, so an untranslated
    /// resource shows its key.
    /// The few that callers pass through a translation lookup themselves are that key, untranslated.
    /// Get(int) is the obfuscator's string decoder under this name: it forwards to the decoder stand-in
    /// (StringTable), which decodes nothing.
    /// </summary>
    public static class Strings
    {
        public static string Get(int id)
        {
            return StringTable.Get(id);
        }

        /// <summary>The translated text naming what to include, with the two names put in its placeholders.</summary>
        public static string IncludeItems(object items, object details)
        {
            return Localizer.Format(nameof(IncludeItems), items, details);
        }

        public static string ActionDescriptionFormat_SetRepeaterToPageInfo => Localizer.Get(nameof(ActionDescriptionFormat_SetRepeaterToPageInfo));
        public static string ActionDragOrRotate => Localizer.Get(nameof(ActionDragOrRotate));
        public static string ActionToReferencesFormat_Item => Localizer.Get(nameof(ActionToReferencesFormat_Item));
        public static string ActionToReferencesFormat_Items => Localizer.Get(nameof(ActionToReferencesFormat_Items));
        public static string ActionToReferencesFormat_Items_LowerCase => Localizer.Get(nameof(ActionToReferencesFormat_Items_LowerCase));
        public static string Action_SelectTextOnFocus => Localizer.Get(nameof(Action_SelectTextOnFocus));
        public static string Action_SetFocusOnWidget_Description => Localizer.Get(nameof(Action_SetFocusOnWidget_Description));
        public static string AnnotationConfigDialog_cbEnableFooter_Text => Localizer.Get(nameof(AnnotationConfigDialog_cbEnableFooter_Text));
        public static string AnnotationConfigDialog_cbHeaderCell_Text => Localizer.Get(nameof(AnnotationConfigDialog_cbHeaderCell_Text));
        public static string AnnotationConfigDialog_cbWidgetsWithFootnotes_Text => Localizer.Get(nameof(AnnotationConfigDialog_cbWidgetsWithFootnotes_Text));
        public static string AnnotationConfigDialog_footnoteSpecialStringInteractions => Localizer.Get(nameof(AnnotationConfigDialog_footnoteSpecialStringInteractions));
        public static string AnnotationConfigDialog_footnoteSpecialStringWidgetText => Localizer.Get(nameof(AnnotationConfigDialog_footnoteSpecialStringWidgetText));
        public static string AnnotationConfigDialog_leftcolumnFields => Localizer.Get(nameof(AnnotationConfigDialog_leftcolumnFields));
        public static string AnnotationConfigDialog_leftcolumnHeader => Localizer.Get(nameof(AnnotationConfigDialog_leftcolumnHeader));
        public static string AnnotationConfigDialog_rightcolumn_Footer => Localizer.Get(nameof(AnnotationConfigDialog_rightcolumn_Footer));
        public static string AnnotationConfigDialog_rightcolumn_Sort_Filter => Localizer.Get(nameof(AnnotationConfigDialog_rightcolumn_Sort_Filter));
        public static string Base_Style_Label => Localizer.Get(nameof(Base_Style_Label));
        public static string BindSuiteFailDialogMessage => Localizer.Get(nameof(BindSuiteFailDialogMessage));
        public static string Border_Line_label => Localizer.Get(nameof(Border_Line_label));
        public static string Border_Sides_Label => Localizer.Get(nameof(Border_Sides_Label));
        public static string COMMON_TEAM_CheckIn => Localizer.Get(nameof(COMMON_TEAM_CheckIn));
        public static string COMMON_TEAM_CheckOut => Localizer.Get(nameof(COMMON_TEAM_CheckOut));
        public static string COMMON_TEAM_GetChanges => Localizer.Get(nameof(COMMON_TEAM_GetChanges));
        public static string COMMON_TEAM_SendChanges => Localizer.Get(nameof(COMMON_TEAM_SendChanges));
        public static string COMMON_TEAM_UndoCheckOut => Localizer.Get(nameof(COMMON_TEAM_UndoCheckOut));
        public static string Color_Style_Label => Localizer.Get(nameof(Color_Style_Label));
        public static string ComboBox_Shortname => Localizer.Get(nameof(ComboBox_Shortname));
        public static string ConditionTypeAll => Localizer.Get(nameof(ConditionTypeAll));
        public static string ConditionTypeAny => Localizer.Get(nameof(ConditionTypeAny));
        public static string ConditionTypeSmart => Localizer.Get(nameof(ConditionTypeSmart));
        public static string DefaultInfoText_SetRepeaterPage => Localizer.Get(nameof(DefaultInfoText_SetRepeaterPage));
        public static string DefaultInfoText_SetWidgetVariableSize => Localizer.Get(nameof(DefaultInfoText_SetWidgetVariableSize));
        public static string Dialog_DestinationTreeViewLabel => Localizer.Get(nameof(Dialog_DestinationTreeViewLabel));
        public static string Document_Actions_FireEvents => Localizer.Get(nameof(Document_Actions_FireEvents));
        public static string Empty => nameof(Empty);
        public static string Fill_Color_Label => Localizer.Get(nameof(Fill_Color_Label));
        public static string Fill_label => Localizer.Get(nameof(Fill_label));
        public static string FilterContains => Localizer.Get(nameof(FilterContains));
        public static string FilterDoesNotContain => Localizer.Get(nameof(FilterDoesNotContain));
        public static string FilterDoesNotEqual => Localizer.Get(nameof(FilterDoesNotEqual));
        public static string FilterEquals => Localizer.Get(nameof(FilterEquals));
        public static string FilterIsNotOneOf => Localizer.Get(nameof(FilterIsNotOneOf));
        public static string FilterIsOneOf => Localizer.Get(nameof(FilterIsOneOf));
        public static string FilterOperatorContains => Localizer.Get(nameof(FilterOperatorContains));
        public static string FilterOperatorDoesNotContain => Localizer.Get(nameof(FilterOperatorDoesNotContain));
        public static string FilterOperatorEquals => Localizer.Get(nameof(FilterOperatorEquals));
        public static string FlowGenerator_UnsupportedFlowStyle => Localizer.Get(nameof(FlowGenerator_UnsupportedFlowStyle));
        public static string Foreground_Label => Localizer.Get(nameof(Foreground_Label));
        public static string Format_AutoWidth => Localizer.Get(nameof(Format_AutoWidth));
        public static string GraffleObject_DisplayName_Ellipsis => Localizer.Get(nameof(GraffleObject_DisplayName_Ellipsis));
        public static string GraffleObject_DisplayName_Prefix => Localizer.Get(nameof(GraffleObject_DisplayName_Prefix));
        public static string Grid => Localizer.Get(nameof(Grid));
        public static string GroupFormat_ThisItem => Localizer.Get(nameof(GroupFormat_ThisItem));
        public static string Image_Alignment_Label => Localizer.Get(nameof(Image_Alignment_Label));
        public static string Image_Repeat_Label => Localizer.Get(nameof(Image_Repeat_Label));
        public static string Inspector_Message => Localizer.Get(nameof(Inspector_Message));
        public static string Inspector_UsesVariables => Localizer.Get(nameof(Inspector_UsesVariables));
        public static string InvalidZoomPercentageErrorMessage => Localizer.Get(nameof(InvalidZoomPercentageErrorMessage));
        public static string InvalidZoomPercentageErrorMessageTitle => Localizer.Get(nameof(InvalidZoomPercentageErrorMessageTitle));
        public static string LengthFormat => Localizer.Get(nameof(LengthFormat));
        public static string Menu => Localizer.Get(nameof(Menu));
        public static string More_Options_Tooltip => Localizer.Get(nameof(More_Options_Tooltip));
        public static string NotesOnly => Localizer.Get(nameof(NotesOnly));
        public static string Outer_Shadow_Label => Localizer.Get(nameof(Outer_Shadow_Label));
        public static string Page_Alignment_Label => Localizer.Get(nameof(Page_Alignment_Label));
        public static string PlainTextObject_Button => Localizer.Get(nameof(PlainTextObject_Button));
        public static string PlainTextObject_Checkbox => Localizer.Get(nameof(PlainTextObject_Checkbox));
        public static string Popup_Center_Window => Localizer.Get(nameof(Popup_Center_Window));
        public static string Popup_Height => Localizer.Get(nameof(Popup_Height));
        public static string Popup_Unit => Localizer.Get(nameof(Popup_Unit));
        public static string Popup_Width => Localizer.Get(nameof(Popup_Width));
        public static string Popup_X => Localizer.Get(nameof(Popup_X));
        public static string Popup_Y => Localizer.Get(nameof(Popup_Y));
        public static string PrintAll => Localizer.Get(nameof(PrintAll));
        public static string PrintAllMasters => Localizer.Get(nameof(PrintAllMasters));
        public static string PublishingFailedDialogMessage => Localizer.Get(nameof(PublishingFailedDialogMessage));
        public static string QTreeEx_AttributeNotFoundAtGivenPath => Localizer.Get(nameof(QTreeEx_AttributeNotFoundAtGivenPath));
        public static string RemoveSortFromRepeaterInteraction => Localizer.Get(nameof(RemoveSortFromRepeaterInteraction));
        public static string RepeaterRemoveAllFilters => Localizer.Get(nameof(RepeaterRemoveAllFilters));
        public static string RepeaterRemoveLabel2 => Localizer.Get(nameof(RepeaterRemoveLabel2));
        public static string RepeaterRemoveNoLabel => Localizer.Get(nameof(RepeaterRemoveNoLabel));
        public static string RpWidget_NamePrefix => Localizer.Get(nameof(RpWidget_NamePrefix));
        public static string RpWidget_TypeName => Localizer.Get(nameof(RpWidget_TypeName));
        public static string SelectWidgetsToExport => Localizer.Get(nameof(SelectWidgetsToExport));
        public static string Select_image_Label => Localizer.Get(nameof(Select_image_Label));
        public static string SetDittanceStepDialog_CheckBox => Localizer.Get(nameof(SetDittanceStepDialog_CheckBox));
        public static string SetDittanceStepDialog_Text => Localizer.Get(nameof(SetDittanceStepDialog_Text));
        public static string SetDittanceStepDialog_Text1 => Localizer.Get(nameof(SetDittanceStepDialog_Text1));
        public static string SetRepeaterItemTo_Label => Localizer.Get(nameof(SetRepeaterItemTo_Label));
        public static string SetRepeaterToPage_Description => Localizer.Get(nameof(SetRepeaterToPage_Description));
        public static string SetTextFieldDialog_Label => Localizer.Get(nameof(SetTextFieldDialog_Label));
        public static string Shadow_Label => Localizer.Get(nameof(Shadow_Label));
        public static string StatusBar_PreferencesItem_Ix => Localizer.Get(nameof(StatusBar_PreferencesItem_Ix));
        public static string StatusBar_PreferencesItem_Ix_ToolTip => Localizer.Get(nameof(StatusBar_PreferencesItem_Ix_ToolTip));
        public static string StatusBar_PreferencesItem_Text => Localizer.Get(nameof(StatusBar_PreferencesItem_Text));
        public static string StatusBar_PreferencesItem_TextAndIx => Localizer.Get(nameof(StatusBar_PreferencesItem_TextAndIx));
        public static string StatusBar_PreferencesItem_TextAndIx_ToolTip => Localizer.Get(nameof(StatusBar_PreferencesItem_TextAndIx_ToolTip));
        public static string StatusBar_PreferencesItem_Text_ToolTip => Localizer.Get(nameof(StatusBar_PreferencesItem_Text_ToolTip));
        public static string StatusBar_TeamPackageFilter_AvailableForCheckout => Localizer.Get(nameof(StatusBar_TeamPackageFilter_AvailableForCheckout));
        public static string StatusBar_TeamPackageFilter_CheckedOutByMe => Localizer.Get(nameof(StatusBar_TeamPackageFilter_CheckedOutByMe));
        public static string StatusBar_TeamPackageFilter_CheckedOutByOthers => Localizer.Get(nameof(StatusBar_TeamPackageFilter_CheckedOutByOthers));
        public static string StatusBar_TeamPackageFilter_Conflicted => Localizer.Get(nameof(StatusBar_TeamPackageFilter_Conflicted));
        public static string StatusBar_TeamPackageFilter_Show => Localizer.Get(nameof(StatusBar_TeamPackageFilter_Show));
        public static string Style_Label => Localizer.Get(nameof(Style_Label));
        public static string TEAM_PANEL_TITLE => Localizer.Get(nameof(TEAM_PANEL_TITLE));
        public static string TEAM_STATUS_CHECKED_OUT => Localizer.Get(nameof(TEAM_STATUS_CHECKED_OUT));
        public static string TEAM_STATUS_CHECKED_OUT_BY_OTHER => Localizer.Get(nameof(TEAM_STATUS_CHECKED_OUT_BY_OTHER));
        public static string TEAM_STATUS_OUT_OF_DATE => Localizer.Get(nameof(TEAM_STATUS_OUT_OF_DATE));
        public static string TEAM_STATUS_UNKNOWN => Localizer.Get(nameof(TEAM_STATUS_UNKNOWN));
        public static string TEAM_STATUS_UP_TO_DATE => Localizer.Get(nameof(TEAM_STATUS_UP_TO_DATE));
        public static string Title_WaitingForValdeRo => Localizer.Get(nameof(Title_WaitingForValdeRo));
        public static string ToggleResize => Localizer.Get(nameof(ToggleResize));
        public static string Unknown => Localizer.Get(nameof(Unknown));
        public static string ValidRangeErrorMessage => Localizer.Get(nameof(ValidRangeErrorMessage));
        public static string ValidationOption_Alpha => Localizer.Get(nameof(ValidationOption_Alpha));
        public static string ValidationOption_AlphaNumeric => Localizer.Get(nameof(ValidationOption_AlphaNumeric));
        public static string ValidationOption_Numeric => Localizer.Get(nameof(ValidationOption_Numeric));
        public static string ValidationOption_OneOf => Localizer.Get(nameof(ValidationOption_OneOf));
        public static string VarIdentifier_UnknownGlobalVarNodeType => Localizer.Get(nameof(VarIdentifier_UnknownGlobalVarNodeType));
        public static string Widget => Localizer.Get(nameof(Widget));
        public static string WidgetInteraction_TypeName => Localizer.Get(nameof(WidgetInteraction_TypeName));
        public static string Width => Localizer.Get(nameof(Width));

        public static class Catalog
        {
            public static string Name => nameof(Catalog) + "." + nameof(Name);
            public static string RepeaterDataSet => nameof(Catalog) + "." + nameof(RepeaterDataSet);
            public static string RepeaterDataSets => nameof(Catalog) + "." + nameof(RepeaterDataSets);
            public static string RepeaterSlogan => Localizer.Get(nameof(Catalog) + "." + nameof(RepeaterSlogan));
        }

        public static class MenuItems
        {
            public static string Hyperlink => Localizer.Get(nameof(MenuItems) + "." + nameof(Hyperlink));
        }

        public static class FrameScrollBars
        {
            public static string Auto => Localizer.Get(nameof(FrameScrollBars) + "." + nameof(Auto));
            public static string Always => Localizer.Get(nameof(FrameScrollBars) + "." + nameof(Always));
            public static string Hidden => Localizer.Get(nameof(FrameScrollBars) + "." + nameof(Hidden));
        }

        public static class FramePreview
        {
            public static string None => Localizer.Get(nameof(FramePreview) + "." + nameof(None));
            public static string Video => Localizer.Get(nameof(FramePreview) + "." + nameof(Video));
            public static string Map => Localizer.Get(nameof(FramePreview) + "." + nameof(Map));
            public static string Custom => Localizer.Get(nameof(FramePreview) + "." + nameof(Custom));
        }
    }
}
