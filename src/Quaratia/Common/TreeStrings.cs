using Localizer = Quaratia.Localization.Localizer;

namespace Quaratia.Common
{
    /// <summary>
    /// The tree widget's named texts. Their texts are not in the tree: each is the translation
    /// lookup of a key made from its own path, so an untranslated text shows its key.
    /// </summary>
    public static class TreeStrings
    {
        public static string ExpandCollapseNodes => Localizer.Translate("TreeStrings.ExpandCollapseNodes");
        public static string ExpandCollapseNode => Localizer.Translate("TreeStrings.ExpandCollapseNode");
        public static string ExpandPath => Localizer.Translate("TreeStrings.ExpandPath");
        public static string CollapsePath => Localizer.Translate("TreeStrings.CollapsePath");
        public static string ExpandPathWith => Localizer.Translate("TreeStrings.ExpandPathWith");
        public static string CollapsePathWith => Localizer.Translate("TreeStrings.CollapsePathWith");
    }
}
