using Localizer = Quaratia.Localization.Localizer;

namespace MelsaVan
{
    /// <summary>
    /// The program's named text resources, under the name the files that look here know them by. Their texts are
    /// not in the tree: each is the translation lookup of a key made from its own name, so an untranslated
    /// resource shows its key.
    /// </summary>
    public static class Strings
    {
        /// <summary>The translation of key; an untranslated key is itself the text.</summary>
        public static string GetString(string key)
        {
            return Localizer.Translate(key);
        }

        public static string ParameterView_AlternateLocation => Localizer.Translate(nameof(ParameterView_AlternateLocation));
        public static string ParameterView_Label1 => Localizer.Translate(nameof(ParameterView_Label1));
        public static string ParameterView_LabelPrefix => Localizer.Translate(nameof(ParameterView_LabelPrefix));
        public static string ParameterView_LabelSuffix => Localizer.Translate(nameof(ParameterView_LabelSuffix));
        public static string ParameterView_UseDefaultLocation => Localizer.Translate(nameof(ParameterView_UseDefaultLocation));
        public static string ParameterView_chbAlternate => Localizer.Translate(nameof(ParameterView_chbAlternate));
        public static string Publish_All => Localizer.Translate(nameof(Publish_All));
        public static string Publish_BackMain => Localizer.Translate(nameof(Publish_BackMain));
        public static string Publish_DeletePathFailNotice => Localizer.Translate(nameof(Publish_DeletePathFailNotice));
        public static string Publish_DoYouWantCreateFolder => Localizer.Translate(nameof(Publish_DoYouWantCreateFolder));
        public static string Publish_ExportLocal => Localizer.Translate(nameof(Publish_ExportLocal));
        public static string Publish_ExportSelected => Localizer.Translate(nameof(Publish_ExportSelected));
        public static string Publish_ExtensionError => Localizer.Translate(nameof(Publish_ExtensionError));
        public static string Publish_FolderCreateFailed => Localizer.Translate(nameof(Publish_FolderCreateFailed));
        public static string Publish_HtmlFile => Localizer.Translate(nameof(Publish_HtmlFile));
        public static string Publish_NoDefaultPath => Localizer.Translate(nameof(Publish_NoDefaultPath));
        public static string Publish_PathNotExists => Localizer.Translate(nameof(Publish_PathNotExists));
        public static string Section_General => Localizer.Translate(nameof(Section_General));
        public static string Section_Layout => Localizer.Translate(nameof(Section_Layout));
        public static string Section_Masters => Localizer.Translate(nameof(Section_Masters));
        public static string Section_Pages => Localizer.Translate(nameof(Section_Pages));
        public static string Section_Properties => Localizer.Translate(nameof(Section_Properties));
        public static string Section_Screenshot => Localizer.Translate(nameof(Section_Screenshot));
        public static string Section_WidgetTables => Localizer.Translate(nameof(Section_WidgetTables));
        public static string Section_WordTemplate => Localizer.Translate(nameof(Section_WordTemplate));
    }
}
