using Localizer = Quaratia.Localization.Localizer;

namespace QuaratiaRP
{
    /// <summary>
    /// The program's named text resources, under the name the files that look here know them by. Their texts are
    /// not in the tree: each is the translation lookup of a key made from its own name, so an untranslated
    /// resource shows its key.
    /// Get(int) is the obfuscator's string decoder under this name: it forwards to the decoder stand-in
    /// (StringTable), which decodes nothing.
    /// </summary>
    public static class Strings
    {
        public static string Get(int id)
        {
            return StringTable.Get(id);
        }

        public static string AddButtonText => Localizer.Translate(nameof(AddButtonText));
        public static string AddStyle => Localizer.Translate(nameof(AddStyle));
        public static string AlternateDeleteText => Localizer.Translate(nameof(AlternateDeleteText));
        public static string BackgroundMenuItemText => Localizer.Translate(nameof(BackgroundMenuItemText));
        public static string BaseStyleAction => Localizer.Translate(nameof(BaseStyleAction));
        public static string BaseStyleActionToolTip => Localizer.Translate(nameof(BaseStyleActionToolTip));
        public static string CopyButtonText => Localizer.Translate(nameof(CopyButtonText));
        public static string CustomStyleHeader => Localizer.Translate(nameof(CustomStyleHeader));
        public static string CutButtonText => Localizer.Translate(nameof(CutButtonText));
        public static string DefaultStyleHeader => Localizer.Translate(nameof(DefaultStyleHeader));
        public static string DeleteButtonText => Localizer.Translate(nameof(DeleteButtonText));
        public static string DeleteStyle => Localizer.Translate(nameof(DeleteStyle));
        public static string DuplicateButtonText => Localizer.Translate(nameof(DuplicateButtonText));
        public static string DuplicateStyle => Localizer.Translate(nameof(DuplicateStyle));
        public static string InvalidStyleNameCaption => Localizer.Translate(nameof(InvalidStyleNameCaption));
        public static string MoveDown => Localizer.Translate(nameof(MoveDown));
        public static string MoveDownText => Localizer.Translate(nameof(MoveDownText));
        public static string MoveDownToolTip => Localizer.Translate(nameof(MoveDownToolTip));
        public static string MoveUp => Localizer.Translate(nameof(MoveUp));
        public static string MoveUpText => Localizer.Translate(nameof(MoveUpText));
        public static string MoveUpToolTip => Localizer.Translate(nameof(MoveUpToolTip));
        public static string NewBaseStyleName => Localizer.Translate(nameof(NewBaseStyleName));
        public static string NewObjectStyleName => Localizer.Translate(nameof(NewObjectStyleName));
        public static string ObjectStyleAction => Localizer.Translate(nameof(ObjectStyleAction));
        public static string StyleNameEmpty => Localizer.Translate(nameof(StyleNameEmpty));
        public static string StyleNameExists => Localizer.Translate(nameof(StyleNameExists));
        public static string StyleNameReserved => Localizer.Translate(nameof(StyleNameReserved));
    }
}
