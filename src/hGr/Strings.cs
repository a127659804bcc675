using Localizer = Quaratia.Localization.Localizer;

namespace hGr
{
    /// <summary>
    /// The program's named text resources, under the name the files that look here know them by. Their texts are
    /// not in the tree: each is the translation lookup of a key made from its own name, so an untranslated
    /// resource shows its key.
    /// </summary>
    public static class Strings
    {
        public static string MustKeepOneItem => Localizer.Translate(nameof(MustKeepOneItem));
        public static string TableDeleteColumnToolTip => Localizer.Translate(nameof(TableDeleteColumnToolTip));
        public static string TableDeleteRowToolTip => Localizer.Translate(nameof(TableDeleteRowToolTip));
        public static string TableInsertColumnAfterToolTip => Localizer.Translate(nameof(TableInsertColumnAfterToolTip));
        public static string TableInsertColumnBeforeToolTip => Localizer.Translate(nameof(TableInsertColumnBeforeToolTip));
        public static string TableInsertRowAboveToolTip => Localizer.Translate(nameof(TableInsertRowAboveToolTip));
        public static string TableInsertRowAfterToolTip => Localizer.Translate(nameof(TableInsertRowAfterToolTip));
        public static string TreeDeleteToolTip => Localizer.Translate(nameof(TreeDeleteToolTip));
        public static string TreeDemotionToolTip => Localizer.Translate(nameof(TreeDemotionToolTip));
        public static string TreeInsertChildToolTip => Localizer.Translate(nameof(TreeInsertChildToolTip));
        public static string TreeInsertSiblingAfterToolTip => Localizer.Translate(nameof(TreeInsertSiblingAfterToolTip));
        public static string TreeInsertSiblingBeforeToolTip => Localizer.Translate(nameof(TreeInsertSiblingBeforeToolTip));
        public static string TreeMoveDownToolTip => Localizer.Translate(nameof(TreeMoveDownToolTip));
        public static string TreeMoveUpToolTip => Localizer.Translate(nameof(TreeMoveUpToolTip));
        public static string TreePromotionToolTip => Localizer.Translate(nameof(TreePromotionToolTip));
    }
}
