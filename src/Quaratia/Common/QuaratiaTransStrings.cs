using Localizer = Quaratia.Localization.Localizer;

namespace Quaratia.Common
{
    /// <summary>
    /// The program's shared named texts. Their texts are not in the tree: each is the translation
    /// lookup of a key made from its own path, so an untranslated text shows its key.
    /// </summary>
    public static class QuaratiaTransStrings
    {
        public static string Expanded1 => Localizer.Translate("QuaratiaTransStrings.Expanded1");
        public static string Collapsed => Localizer.Translate("QuaratiaTransStrings.Collapsed");
    }
}
