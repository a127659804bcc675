using Localizer = Quaratia.Localization.Localizer;

namespace Quaratia.DocumentModel.Resources
{
    /// <summary>
    /// The named texts of the action categories. Their texts are not in the tree: each is the
    /// translation lookup of a key made from its own path, so an untranslated text shows its key.
    /// </summary>
    public static class Categories
    {
        public static class ANames
        {
            public static string AppearanceCategory => Localizer.Translate("Categories.ANames.AppearanceCategory");
            public static string MiscEventCategory => Localizer.Translate("Categories.ANames.MiscEventCategory");
        }
    }
}
