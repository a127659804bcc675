using Localizer = Quaratia.International.Localizer;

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

        public static string AddButtonText => Localizer.Get(nameof(AddButtonText));
        public static string AddStyle => Localizer.Get(nameof(AddStyle));
        public static string AlternateDeleteText => Localizer.Get(nameof(AlternateDeleteText));
        public static string BackgroundMenuItemText => Localizer.Get(nameof(BackgroundMenuItemText));
        public static string BaseStyleAction => Localizer.Get(nameof(BaseStyleAction));
        public static string BaseStyleActionToolTip => Localizer.Get(nameof(BaseStyleActionToolTip));
        public static string CopyButtonText => Localizer.Get(nameof(CopyButtonText));
        public static string CustomStyleHeader => Localizer.Get(nameof(CustomStyleHeader));
        public static string CutButtonText => Localizer.Get(nameof(CutButtonText));
        public static string DefaultStyleHeader => Localizer.Get(nameof(DefaultStyleHeader));
        public static string DeleteButtonText => Localizer.Get(nameof(DeleteButtonText));
        public static string DeleteStyle => Localizer.Get(nameof(DeleteStyle));
        public static string DuplicateButtonText => Localizer.Get(nameof(DuplicateButtonText));
        public static string DuplicateStyle => Localizer.Get(nameof(DuplicateStyle));
        public static string InvalidStyleNameCaption => Localizer.Get(nameof(InvalidStyleNameCaption));
        public static string MoveDown => Localizer.Get(nameof(MoveDown));
        public static string MoveDownText => Localizer.Get(nameof(MoveDownText));
        public static string MoveDownToolTip => Localizer.Get(nameof(MoveDownToolTip));
        public static string MoveUp => Localizer.Get(nameof(MoveUp));
        public static string MoveUpText => Localizer.Get(nameof(MoveUpText));
        public static string MoveUpToolTip => Localizer.Get(nameof(MoveUpToolTip));
        public static string NewBaseStyleName => Localizer.Get(nameof(NewBaseStyleName));
        public static string NewObjectStyleName => Localizer.Get(nameof(NewObjectStyleName));
        public static string ObjectStyleAction => Localizer.Get(nameof(ObjectStyleAction));
        public static string StyleNameEmpty => Localizer.Get(nameof(StyleNameEmpty));
        public static string StyleNameExists => Localizer.Get(nameof(StyleNameExists));
        public static string StyleNameReserved => Localizer.Get(nameof(StyleNameReserved));
    }
}
