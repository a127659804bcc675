using Localizer = Quaratia.International.Localizer;

namespace hGr
{
    /// <summary>
    /// The program's named text resources, under the name the files that look here know them by. Their texts are
    /// not in the tree: each is the translation lookup of a key made from its own name, so an untranslated
    /// resource shows its key.
    /// </summary>
    public static class Strings
    {
        public static string MustKeepOneItem => Localizer.Get(nameof(MustKeepOneItem));
        public static string TableDeleteColumnToolTip => Localizer.Get(nameof(TableDeleteColumnToolTip));
        public static string TableDeleteRowToolTip => Localizer.Get(nameof(TableDeleteRowToolTip));
        public static string TableInsertColumnAfterToolTip => Localizer.Get(nameof(TableInsertColumnAfterToolTip));
        public static string TableInsertColumnBeforeToolTip => Localizer.Get(nameof(TableInsertColumnBeforeToolTip));
        public static string TableInsertRowAboveToolTip => Localizer.Get(nameof(TableInsertRowAboveToolTip));
        public static string TableInsertRowAfterToolTip => Localizer.Get(nameof(TableInsertRowAfterToolTip));
        public static string TreeDeleteToolTip => Localizer.Get(nameof(TreeDeleteToolTip));
        public static string TreeDemotionToolTip => Localizer.Get(nameof(TreeDemotionToolTip));
        public static string TreeInsertChildToolTip => Localizer.Get(nameof(TreeInsertChildToolTip));
        public static string TreeInsertSiblingAfterToolTip => Localizer.Get(nameof(TreeInsertSiblingAfterToolTip));
        public static string TreeInsertSiblingBeforeToolTip => Localizer.Get(nameof(TreeInsertSiblingBeforeToolTip));
        public static string TreeMoveDownToolTip => Localizer.Get(nameof(TreeMoveDownToolTip));
        public static string TreeMoveUpToolTip => Localizer.Get(nameof(TreeMoveUpToolTip));
        public static string TreePromotionToolTip => Localizer.Get(nameof(TreePromotionToolTip));
    }
}
