using Localizer = Quaratia.International.Localizer;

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
            return Localizer.Get(key);
        }

        public static string ParameterView_AlternateLocation => Localizer.Get(nameof(ParameterView_AlternateLocation));
        public static string ParameterView_Label1 => Localizer.Get(nameof(ParameterView_Label1));
        public static string ParameterView_LabelPrefix => Localizer.Get(nameof(ParameterView_LabelPrefix));
        public static string ParameterView_LabelSuffix => Localizer.Get(nameof(ParameterView_LabelSuffix));
        public static string ParameterView_UseDefaultLocation => Localizer.Get(nameof(ParameterView_UseDefaultLocation));
        public static string ParameterView_chbAlternate => Localizer.Get(nameof(ParameterView_chbAlternate));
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
    }
}
