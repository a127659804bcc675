using Localizer = Quaratia.Localization.Localizer;

namespace Quaratia.Resources.Text
{
    /// <summary>
    /// The Valdero dialogs' named texts. Their texts are not in the tree: each is the translation
    /// lookup of a key made from its own name, so an untranslated text shows its key.
    /// </summary>
    public static class RM_Valdero
    {
        public static string SR_Button_CloseWindow => Localizer.Translate(nameof(SR_Button_CloseWindow));
        public static string SR_CompressionTooLongPath => Localizer.Translate(nameof(SR_CompressionTooLongPath));
        public static string SR_ResolveISEOffline => Localizer.Translate(nameof(SR_ResolveISEOffline));
        public static string SR_ShareExport_Heading => Localizer.Translate(nameof(SR_ShareExport_Heading));
        public static string SR_ShareExport_ProjectLabel => Localizer.Translate(nameof(SR_ShareExport_ProjectLabel));
    }
}
