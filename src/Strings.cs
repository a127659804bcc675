using Localizer = Quaratia.International.Localizer;

/// <summary>
/// The program's named text resources, under the name that files outside namespace Quaratia
/// know them by. Their texts are not in the tree: each resource is the translation lookup of a key made
/// from its own name, so an untranslated resource shows its key. Get(int) is the obfuscator's string
/// decoder under this name: it forwards to the decoder stand-in (StringTable), which decodes nothing.
/// </summary>
public static class Strings
{
    public static string Get(int id)
    {
        return StringTable.Get(id);
    }

    /// <summary>The translation of key; an untranslated key is itself the text.</summary>
    public static string Get(string key)
    {
        return Localizer.Get(key);
    }

    public static string GetString(string key)
    {
        return Localizer.Get(key);
    }

    /// <summary>The translation of key with args put in its placeholders.</summary>
    public static string Format(string key, params object[] args)
    {
        return Localizer.Format(key, args);
    }

    public static string AddButtonText => Localizer.Get(nameof(AddButtonText));
    public static string AddStyle => Localizer.Get(nameof(AddStyle));
    public static string AlternateDeleteText => Localizer.Get(nameof(AlternateDeleteText));
    public static string BackgroundMenuItemText => Localizer.Get(nameof(BackgroundMenuItemText));
    public static string BaseStyleAction => Localizer.Get(nameof(BaseStyleAction));
    public static string BaseStyleActionToolTip => Localizer.Get(nameof(BaseStyleActionToolTip));
    public static string BringToFront => Localizer.Get(nameof(BringToFront));
    public static string Cloud => Localizer.Get(nameof(Cloud));
    public static string CopyButtonText => Localizer.Get(nameof(CopyButtonText));
    public static string CustomStyleHeader => Localizer.Get(nameof(CustomStyleHeader));
    public static string CutButtonText => Localizer.Get(nameof(CutButtonText));
    public static string DefaultRepeatedGridName => Localizer.Get(nameof(DefaultRepeatedGridName));
    public static string DefaultRepeatedListName => Localizer.Get(nameof(DefaultRepeatedListName));
    public static string DefaultRepeatedPanelName => Localizer.Get(nameof(DefaultRepeatedPanelName));
    public static string DefaultStyleHeader => Localizer.Get(nameof(DefaultStyleHeader));
    public static string DeleteButtonText => Localizer.Get(nameof(DeleteButtonText));
    public static string DeleteStyle => Localizer.Get(nameof(DeleteStyle));
    public static string DuplicateButtonText => Localizer.Get(nameof(DuplicateButtonText));
    public static string DuplicateStyle => Localizer.Get(nameof(DuplicateStyle));
    public static string EnterValue => Localizer.Get(nameof(EnterValue));
    public static string FileType_FilesLibrary => Localizer.Get(nameof(FileType_FilesLibrary));
    public static string FileType_Folder => Localizer.Get(nameof(FileType_Folder));
    public static string FileType_Project => Localizer.Get(nameof(FileType_Project));
    public static string FileType_StickyIcon => Localizer.Get(nameof(FileType_StickyIcon));
    public static string FileType_StickyIconLibrary => Localizer.Get(nameof(FileType_StickyIconLibrary));
    public static string Initial => Localizer.Get(nameof(Initial));
    public static string InvalidStyleNameCaption => Localizer.Get(nameof(InvalidStyleNameCaption));
    public static string LiveView => Localizer.Get(nameof(LiveView));
    public static string LocalFileProvider_UseDefaultFilesLibrary => Localizer.Get(nameof(LocalFileProvider_UseDefaultFilesLibrary));
    public static string LocalFileProvider_UseDefaultRibbonIconLibrary => Localizer.Get(nameof(LocalFileProvider_UseDefaultRibbonIconLibrary));
    public static string LocalFileProvider_UseDefaultRibbonWidgetLibrary => Localizer.Get(nameof(LocalFileProvider_UseDefaultRibbonWidgetLibrary));
    public static string LocalHostText => Localizer.Get(nameof(LocalHostText));
    public static string MoveDown => Localizer.Get(nameof(MoveDown));
    public static string MoveDownText => Localizer.Get(nameof(MoveDownText));
    public static string MoveDownToolTip => Localizer.Get(nameof(MoveDownToolTip));
    public static string MoveUp => Localizer.Get(nameof(MoveUp));
    public static string MoveUpText => Localizer.Get(nameof(MoveUpText));
    public static string MoveUpToolTip => Localizer.Get(nameof(MoveUpToolTip));
    public static string MustKeepOneItem => Localizer.Get(nameof(MustKeepOneItem));
    public static string NewBaseStyleName => Localizer.Get(nameof(NewBaseStyleName));
    public static string NewObjectStyleName => Localizer.Get(nameof(NewObjectStyleName));
    public static string NotesLabel => Localizer.Get(nameof(NotesLabel));
    public static string ObjectStyleAction => Localizer.Get(nameof(ObjectStyleAction));
    public static string OrganizeSitemap_PrimaryFolderName => Localizer.Get(nameof(OrganizeSitemap_PrimaryFolderName));
    public static string OtherActions => Localizer.Get(nameof(OtherActions));
    public static string Overwrite => Localizer.Get(nameof(Overwrite));
    public static string OverwriteHelpText => Localizer.Get(nameof(OverwriteHelpText));
    public static string Package_Files_Project => Localizer.Get(nameof(Package_Files_Project));
    public static string Package_Library_Project => Localizer.Get(nameof(Package_Library_Project));
    public static string Package_RibbonWidgets_Project => Localizer.Get(nameof(Package_RibbonWidgets_Project));
    public static string Package_StickyIcons_Project => Localizer.Get(nameof(Package_StickyIcons_Project));
    public static string ParameterView_AlternateLocation => Localizer.Get(nameof(ParameterView_AlternateLocation));
    public static string ParameterView_Label1 => Localizer.Get(nameof(ParameterView_Label1));
    public static string ParameterView_LabelPrefix => Localizer.Get(nameof(ParameterView_LabelPrefix));
    public static string ParameterView_LabelSuffix => Localizer.Get(nameof(ParameterView_LabelSuffix));
    public static string ParameterView_UseDefaultLocation => Localizer.Get(nameof(ParameterView_UseDefaultLocation));
    public static string ParameterView_chbAlternate => Localizer.Get(nameof(ParameterView_chbAlternate));
    public static string PointsFormat_TwoArgs_WidthHeight => Localizer.Get(nameof(PointsFormat_TwoArgs_WidthHeight));
    public static string PublishText => Localizer.Get(nameof(PublishText));
    public static string Publish_All => Localizer.Get(nameof(Publish_All));
    public static string Publish_BackMain => Localizer.Get(nameof(Publish_BackMain));
    public static string Publish_DeletePathFailNotice => Localizer.Get(nameof(Publish_DeletePathFailNotice));
    public static string Publish_DoYouWantCreateFolder => Localizer.Get(nameof(Publish_DoYouWantCreateFolder));
    public static string Publish_ExportLocal => Localizer.Get(nameof(Publish_ExportLocal));
    public static string Publish_ExportSelected => Localizer.Get(nameof(Publish_ExportSelected));
    public static string Publish_ExtensionError => Localizer.Get(nameof(Publish_ExtensionError));
    public static string Publish_FolderCreateFailed => Localizer.Get(nameof(Publish_FolderCreateFailed));
    public static string Publish_HtmlFile => Localizer.Get(nameof(Publish_HtmlFile));
    public static string Publish_NoDefaultPath => Localizer.Get(nameof(Publish_NoDefaultPath));
    public static string Publish_PathNotExists => Localizer.Get(nameof(Publish_PathNotExists));
    public static string Section_General => Localizer.Get(nameof(Section_General));
    public static string Section_Layout => Localizer.Get(nameof(Section_Layout));
    public static string Section_Masters => Localizer.Get(nameof(Section_Masters));
    public static string Section_Pages => Localizer.Get(nameof(Section_Pages));
    public static string Section_Properties => Localizer.Get(nameof(Section_Properties));
    public static string Section_Screenshot => Localizer.Get(nameof(Section_Screenshot));
    public static string Section_WidgetTables => Localizer.Get(nameof(Section_WidgetTables));
    public static string Section_WordTemplate => Localizer.Get(nameof(Section_WordTemplate));
    public static string SendToBack => Localizer.Get(nameof(SendToBack));
    public static string StyleEditor_NotesCategory => Localizer.Get(nameof(StyleEditor_NotesCategory));
    public static string StyleNameEmpty => Localizer.Get(nameof(StyleNameEmpty));
    public static string StyleNameExists => Localizer.Get(nameof(StyleNameExists));
    public static string StyleNameReserved => Localizer.Get(nameof(StyleNameReserved));
    public static string StylePropertyType => Localizer.Get(nameof(StylePropertyType));
    public static string TableDeleteColumnToolTip => Localizer.Get(nameof(TableDeleteColumnToolTip));
    public static string TableDeleteRowToolTip => Localizer.Get(nameof(TableDeleteRowToolTip));
    public static string TableInsertColumnAfterToolTip => Localizer.Get(nameof(TableInsertColumnAfterToolTip));
    public static string TableInsertColumnBeforeToolTip => Localizer.Get(nameof(TableInsertColumnBeforeToolTip));
    public static string TableInsertRowAboveToolTip => Localizer.Get(nameof(TableInsertRowAboveToolTip));
    public static string TableInsertRowAfterToolTip => Localizer.Get(nameof(TableInsertRowAfterToolTip));
    public static string TeamHelpText => Localizer.Get(nameof(TeamHelpText));
    public static string TeamProject => Localizer.Get(nameof(TeamProject));
    public static string ToolTips_CloseMenu => Localizer.Get(nameof(ToolTips_CloseMenu));
    public static string TreeDeleteToolTip => Localizer.Get(nameof(TreeDeleteToolTip));
    public static string TreeDemotionToolTip => Localizer.Get(nameof(TreeDemotionToolTip));
    public static string TreeInsertChildToolTip => Localizer.Get(nameof(TreeInsertChildToolTip));
    public static string TreeInsertSiblingAfterToolTip => Localizer.Get(nameof(TreeInsertSiblingAfterToolTip));
    public static string TreeInsertSiblingBeforeToolTip => Localizer.Get(nameof(TreeInsertSiblingBeforeToolTip));
    public static string TreeMoveDownToolTip => Localizer.Get(nameof(TreeMoveDownToolTip));
    public static string TreeMoveUpToolTip => Localizer.Get(nameof(TreeMoveUpToolTip));
    public static string TreeNodeIconStyleProperty => Localizer.Get(nameof(TreeNodeIconStyleProperty));
    public static string TreePromotionToolTip => Localizer.Get(nameof(TreePromotionToolTip));
    public static string Update => Localizer.Get(nameof(Update));
    public static string UpdateCssHelpText => Localizer.Get(nameof(UpdateCssHelpText));
    public static string VCFormat_TwoArgs_WidthHeight => Localizer.Get(nameof(VCFormat_TwoArgs_WidthHeight));
    public static string ValueNote => Localizer.Get(nameof(ValueNote));
    public static string Web => Localizer.Get(nameof(Web));
    public static string pFormat_TwoArgs_IndexCount => Localizer.Get(nameof(pFormat_TwoArgs_IndexCount));
}
