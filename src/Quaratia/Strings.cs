using Localizer = Quaratia.Localization.Localizer;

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

        /// <summary>The translated description of a row deletion, with the data set and the target widget put in its placeholders.</summary>
        public static string DeleteItemsFromDataSetDescription(object dataSetName, object widgetName)
        {
            return Localizer.Format(nameof(DeleteItemsFromDataSetDescription), dataSetName, widgetName);
        }

        public static string ActionDescriptionFormat_SetRepeaterToPageInfo => Localizer.Translate(nameof(ActionDescriptionFormat_SetRepeaterToPageInfo));
        public static string ActionDragOrRotate => Localizer.Translate(nameof(ActionDragOrRotate));
        public static string ActionToReferencesFormat_Item => Localizer.Translate(nameof(ActionToReferencesFormat_Item));
        public static string ActionToReferencesFormat_Items => Localizer.Translate(nameof(ActionToReferencesFormat_Items));
        public static string ActionToReferencesFormat_Items_LowerCase => Localizer.Translate(nameof(ActionToReferencesFormat_Items_LowerCase));
        public static string Action_SelectTextOnFocus => Localizer.Translate(nameof(Action_SelectTextOnFocus));
        public static string Action_SetFocusOnWidget_Description => Localizer.Translate(nameof(Action_SetFocusOnWidget_Description));
        public static string AnnotationConfigDialog_cbEnableFooter_Text => Localizer.Translate(nameof(AnnotationConfigDialog_cbEnableFooter_Text));
        public static string AnnotationConfigDialog_cbHeaderCell_Text => Localizer.Translate(nameof(AnnotationConfigDialog_cbHeaderCell_Text));
        public static string AnnotationConfigDialog_cbWidgetsWithFootnotes_Text => Localizer.Translate(nameof(AnnotationConfigDialog_cbWidgetsWithFootnotes_Text));
        public static string AnnotationConfigDialog_footnoteSpecialStringInteractions => Localizer.Translate(nameof(AnnotationConfigDialog_footnoteSpecialStringInteractions));
        public static string AnnotationConfigDialog_footnoteSpecialStringWidgetText => Localizer.Translate(nameof(AnnotationConfigDialog_footnoteSpecialStringWidgetText));
        public static string AnnotationConfigDialog_leftcolumnFields => Localizer.Translate(nameof(AnnotationConfigDialog_leftcolumnFields));
        public static string AnnotationConfigDialog_leftcolumnHeader => Localizer.Translate(nameof(AnnotationConfigDialog_leftcolumnHeader));
        public static string AnnotationConfigDialog_rightcolumn_Footer => Localizer.Translate(nameof(AnnotationConfigDialog_rightcolumn_Footer));
        public static string AnnotationConfigDialog_rightcolumn_Sort_Filter => Localizer.Translate(nameof(AnnotationConfigDialog_rightcolumn_Sort_Filter));
        public static string Base_Style_Label => Localizer.Translate(nameof(Base_Style_Label));
        public static string BindSuiteFailDialogMessage => Localizer.Translate(nameof(BindSuiteFailDialogMessage));
        public static string Border_Line_label => Localizer.Translate(nameof(Border_Line_label));
        public static string Border_Sides_Label => Localizer.Translate(nameof(Border_Sides_Label));
        public static string COMMON_TEAM_CheckIn => Localizer.Translate(nameof(COMMON_TEAM_CheckIn));
        public static string COMMON_TEAM_CheckOut => Localizer.Translate(nameof(COMMON_TEAM_CheckOut));
        public static string COMMON_TEAM_GetChanges => Localizer.Translate(nameof(COMMON_TEAM_GetChanges));
        public static string COMMON_TEAM_SendChanges => Localizer.Translate(nameof(COMMON_TEAM_SendChanges));
        public static string COMMON_TEAM_UndoCheckOut => Localizer.Translate(nameof(COMMON_TEAM_UndoCheckOut));
        public static string Color_Style_Label => Localizer.Translate(nameof(Color_Style_Label));
        public static string ComboBox_Shortname => Localizer.Translate(nameof(ComboBox_Shortname));
        public static string ConditionTypeAll => Localizer.Translate(nameof(ConditionTypeAll));
        public static string ConditionTypeAny => Localizer.Translate(nameof(ConditionTypeAny));
        public static string ConditionTypeSmart => Localizer.Translate(nameof(ConditionTypeSmart));
        public static string DefaultInfoText_SetRepeaterPage => Localizer.Translate(nameof(DefaultInfoText_SetRepeaterPage));
        public static string DefaultInfoText_SetWidgetVariableSize => Localizer.Translate(nameof(DefaultInfoText_SetWidgetVariableSize));
        public static string DeleteItemsFromDataSetInfo_TypeName => Localizer.Translate(nameof(DeleteItemsFromDataSetInfo_TypeName));
        public static string Dialog_DestinationTreeViewLabel => Localizer.Translate(nameof(Dialog_DestinationTreeViewLabel));
        public static string Document_Actions_FireEvents => Localizer.Translate(nameof(Document_Actions_FireEvents));
        public static string Empty => nameof(Empty);
        public static string Fill_Color_Label => Localizer.Translate(nameof(Fill_Color_Label));
        public static string Fill_label => Localizer.Translate(nameof(Fill_label));
        public static string FilterContains => Localizer.Translate(nameof(FilterContains));
        public static string FilterDoesNotContain => Localizer.Translate(nameof(FilterDoesNotContain));
        public static string FilterDoesNotEqual => Localizer.Translate(nameof(FilterDoesNotEqual));
        public static string FilterEquals => Localizer.Translate(nameof(FilterEquals));
        public static string FilterIsNotOneOf => Localizer.Translate(nameof(FilterIsNotOneOf));
        public static string FilterIsOneOf => Localizer.Translate(nameof(FilterIsOneOf));
        public static string FilterOperatorContains => Localizer.Translate(nameof(FilterOperatorContains));
        public static string FilterOperatorDoesNotContain => Localizer.Translate(nameof(FilterOperatorDoesNotContain));
        public static string FilterOperatorEquals => Localizer.Translate(nameof(FilterOperatorEquals));
        public static string FlowGenerator_UnsupportedFlowStyle => Localizer.Translate(nameof(FlowGenerator_UnsupportedFlowStyle));
        public static string Foreground_Label => Localizer.Translate(nameof(Foreground_Label));
        public static string Format_AutoWidth => Localizer.Translate(nameof(Format_AutoWidth));
        public static string GraffleObject_DisplayName_Ellipsis => Localizer.Translate(nameof(GraffleObject_DisplayName_Ellipsis));
        public static string GraffleObject_DisplayName_Prefix => Localizer.Translate(nameof(GraffleObject_DisplayName_Prefix));
        public static string Grid => Localizer.Translate(nameof(Grid));
        public static string GroupFormat_ThisItem => Localizer.Translate(nameof(GroupFormat_ThisItem));
        public static string Image_Alignment_Label => Localizer.Translate(nameof(Image_Alignment_Label));
        public static string Image_Repeat_Label => Localizer.Translate(nameof(Image_Repeat_Label));
        public static string Inspector_Message => Localizer.Translate(nameof(Inspector_Message));
        public static string Inspector_UsesVariables => Localizer.Translate(nameof(Inspector_UsesVariables));
        public static string InvalidZoomPercentageErrorMessage => Localizer.Translate(nameof(InvalidZoomPercentageErrorMessage));
        public static string InvalidZoomPercentageErrorMessageTitle => Localizer.Translate(nameof(InvalidZoomPercentageErrorMessageTitle));
        public static string ItemSelectionSectionName => Localizer.Translate(nameof(ItemSelectionSectionName));
        public static string IxDeleteItemsFromDataSetAction_TypeName => Localizer.Translate(nameof(IxDeleteItemsFromDataSetAction_TypeName));
        public static string IxSetAdaptiveViewText_DefaultAdaptiveView => Localizer.Translate(nameof(IxSetAdaptiveViewText_DefaultAdaptiveView));
        public static string IxSetAdaptiveViewText_EditorText => Localizer.Translate(nameof(IxSetAdaptiveViewText_EditorText));
        public static string IxSetAdaptiveViewText_NoView => Localizer.Translate(nameof(IxSetAdaptiveViewText_NoView));
        public static string IxSetRepeaterDataSetCaseTextEx => Localizer.Translate(nameof(IxSetRepeaterDataSetCaseTextEx));
        public static string IxSetRepeaterNoRepeatersText => Localizer.Translate(nameof(IxSetRepeaterNoRepeatersText));
        public static string IxSetRepeaterToBlank => Localizer.Translate(nameof(IxSetRepeaterToBlank));
        public static string IxSetRepeaterToBlank_SetToSelf => Localizer.Translate(nameof(IxSetRepeaterToBlank_SetToSelf));
        public static string LengthFormat => Localizer.Translate(nameof(LengthFormat));
        public static string Menu => Localizer.Translate(nameof(Menu));
        public static string More_Options_Tooltip => Localizer.Translate(nameof(More_Options_Tooltip));
        public static string NotesOnly => Localizer.Translate(nameof(NotesOnly));
        public static string Outer_Shadow_Label => Localizer.Translate(nameof(Outer_Shadow_Label));
        public static string Page_Alignment_Label => Localizer.Translate(nameof(Page_Alignment_Label));
        public static string PlainTextObject_Button => Localizer.Translate(nameof(PlainTextObject_Button));
        public static string PlainTextObject_Checkbox => Localizer.Translate(nameof(PlainTextObject_Checkbox));
        public static string Popup_Center_Window => Localizer.Translate(nameof(Popup_Center_Window));
        public static string Popup_Height => Localizer.Translate(nameof(Popup_Height));
        public static string Popup_Unit => Localizer.Translate(nameof(Popup_Unit));
        public static string Popup_Width => Localizer.Translate(nameof(Popup_Width));
        public static string Popup_X => Localizer.Translate(nameof(Popup_X));
        public static string Popup_Y => Localizer.Translate(nameof(Popup_Y));
        public static string PrintAll => Localizer.Translate(nameof(PrintAll));
        public static string PrintAllMasters => Localizer.Translate(nameof(PrintAllMasters));
        public static string PublishingFailedDialogMessage => Localizer.Translate(nameof(PublishingFailedDialogMessage));
        public static string QTreeEx_AttributeNotFoundAtGivenPath => Localizer.Translate(nameof(QTreeEx_AttributeNotFoundAtGivenPath));
        public static string RemoveSortFromRepeaterInteraction => Localizer.Translate(nameof(RemoveSortFromRepeaterInteraction));
        public static string RepeaterRemoveAllFilters => Localizer.Translate(nameof(RepeaterRemoveAllFilters));
        public static string RepeaterRemoveLabel2 => Localizer.Translate(nameof(RepeaterRemoveLabel2));
        public static string RepeaterRemoveNoLabel => Localizer.Translate(nameof(RepeaterRemoveNoLabel));
        public static string RpWidget_NamePrefix => Localizer.Translate(nameof(RpWidget_NamePrefix));
        public static string RpWidget_TypeName => Localizer.Translate(nameof(RpWidget_TypeName));
        public static string SectionNames1 => Localizer.Translate(nameof(SectionNames1));
        public static string SelectWidgetsToExport => Localizer.Translate(nameof(SelectWidgetsToExport));
        public static string Select_image_Label => Localizer.Translate(nameof(Select_image_Label));
        public static string SetDittanceStepDialog_CheckBox => Localizer.Translate(nameof(SetDittanceStepDialog_CheckBox));
        public static string SetDittanceStepDialog_Text => Localizer.Translate(nameof(SetDittanceStepDialog_Text));
        public static string SetDittanceStepDialog_Text1 => Localizer.Translate(nameof(SetDittanceStepDialog_Text1));
        public static string SetRepeaterItemTo_Label => Localizer.Translate(nameof(SetRepeaterItemTo_Label));
        public static string SetRepeaterToPage_Description => Localizer.Translate(nameof(SetRepeaterToPage_Description));
        public static string SetTextFieldDialog_Label => Localizer.Translate(nameof(SetTextFieldDialog_Label));
        public static string Shadow_Label => Localizer.Translate(nameof(Shadow_Label));
        public static string StatusBar_PreferencesItem_Ix => Localizer.Translate(nameof(StatusBar_PreferencesItem_Ix));
        public static string StatusBar_PreferencesItem_Ix_ToolTip => Localizer.Translate(nameof(StatusBar_PreferencesItem_Ix_ToolTip));
        public static string StatusBar_PreferencesItem_Text => Localizer.Translate(nameof(StatusBar_PreferencesItem_Text));
        public static string StatusBar_PreferencesItem_TextAndIx => Localizer.Translate(nameof(StatusBar_PreferencesItem_TextAndIx));
        public static string StatusBar_PreferencesItem_TextAndIx_ToolTip => Localizer.Translate(nameof(StatusBar_PreferencesItem_TextAndIx_ToolTip));
        public static string StatusBar_PreferencesItem_Text_ToolTip => Localizer.Translate(nameof(StatusBar_PreferencesItem_Text_ToolTip));
        public static string StatusBar_TeamPackageFilter_AvailableForCheckout => Localizer.Translate(nameof(StatusBar_TeamPackageFilter_AvailableForCheckout));
        public static string StatusBar_TeamPackageFilter_CheckedOutByMe => Localizer.Translate(nameof(StatusBar_TeamPackageFilter_CheckedOutByMe));
        public static string StatusBar_TeamPackageFilter_CheckedOutByOthers => Localizer.Translate(nameof(StatusBar_TeamPackageFilter_CheckedOutByOthers));
        public static string StatusBar_TeamPackageFilter_Conflicted => Localizer.Translate(nameof(StatusBar_TeamPackageFilter_Conflicted));
        public static string StatusBar_TeamPackageFilter_Show => Localizer.Translate(nameof(StatusBar_TeamPackageFilter_Show));
        public static string Style_Label => Localizer.Translate(nameof(Style_Label));
        public static string TEAM_PANEL_TITLE => Localizer.Translate(nameof(TEAM_PANEL_TITLE));
        public static string TEAM_STATUS_CHECKED_OUT => Localizer.Translate(nameof(TEAM_STATUS_CHECKED_OUT));
        public static string TEAM_STATUS_CHECKED_OUT_BY_OTHER => Localizer.Translate(nameof(TEAM_STATUS_CHECKED_OUT_BY_OTHER));
        public static string TEAM_STATUS_OUT_OF_DATE => Localizer.Translate(nameof(TEAM_STATUS_OUT_OF_DATE));
        public static string TEAM_STATUS_UNKNOWN => Localizer.Translate(nameof(TEAM_STATUS_UNKNOWN));
        public static string TEAM_STATUS_UP_TO_DATE => Localizer.Translate(nameof(TEAM_STATUS_UP_TO_DATE));
        public static string Title_WaitingForValdeRo => Localizer.Translate(nameof(Title_WaitingForValdeRo));
        public static string ToggleResize => Localizer.Translate(nameof(ToggleResize));
        public static string Unknown => Localizer.Translate(nameof(Unknown));
        public static string UpdateItemsInDataSetInfo_LabelTemplate => Localizer.Translate(nameof(UpdateItemsInDataSetInfo_LabelTemplate));
        public static string ValidRangeErrorMessage => Localizer.Translate(nameof(ValidRangeErrorMessage));
        public static string ValidationOption_Alpha => Localizer.Translate(nameof(ValidationOption_Alpha));
        public static string ValidationOption_AlphaNumeric => Localizer.Translate(nameof(ValidationOption_AlphaNumeric));
        public static string ValidationOption_Numeric => Localizer.Translate(nameof(ValidationOption_Numeric));
        public static string ValidationOption_OneOf => Localizer.Translate(nameof(ValidationOption_OneOf));
        public static string VarIdentifier_UnknownGlobalVarNodeType => Localizer.Translate(nameof(VarIdentifier_UnknownGlobalVarNodeType));
        public static string Widget => Localizer.Translate(nameof(Widget));
        public static string WidgetInteraction_TypeName => Localizer.Translate(nameof(WidgetInteraction_TypeName));
        public static string Width => Localizer.Translate(nameof(Width));

        public static class Catalog
        {
            public static string Name => nameof(Catalog) + "." + nameof(Name);
            public static string RepeaterDataSet => nameof(Catalog) + "." + nameof(RepeaterDataSet);
            public static string RepeaterDataSets => nameof(Catalog) + "." + nameof(RepeaterDataSets);
            public static string RepeaterSlogan => Localizer.Translate(nameof(Catalog) + "." + nameof(RepeaterSlogan));
        }

        public static class IxSetPageType
        {
            public static string Value => nameof(IxSetPageType) + "." + nameof(Value);
            public static string Previous => nameof(IxSetPageType) + "." + nameof(Previous);
            public static string Next => nameof(IxSetPageType) + "." + nameof(Next);
            public static string Last => nameof(IxSetPageType) + "." + nameof(Last);
        }

        public static class MenuItems
        {
            public static string Hyperlink => Localizer.Translate(nameof(MenuItems) + "." + nameof(Hyperlink));
        }

        public static class FrameScrollBars
        {
            public static string Auto => Localizer.Translate(nameof(FrameScrollBars) + "." + nameof(Auto));
            public static string Always => Localizer.Translate(nameof(FrameScrollBars) + "." + nameof(Always));
            public static string Hidden => Localizer.Translate(nameof(FrameScrollBars) + "." + nameof(Hidden));
        }

        public static class FramePreview
        {
            public static string None => Localizer.Translate(nameof(FramePreview) + "." + nameof(None));
            public static string Video => Localizer.Translate(nameof(FramePreview) + "." + nameof(Video));
            public static string Map => Localizer.Translate(nameof(FramePreview) + "." + nameof(Map));
            public static string Custom => Localizer.Translate(nameof(FramePreview) + "." + nameof(Custom));
        }
    }
}
