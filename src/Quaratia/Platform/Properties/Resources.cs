using Localizer = Quaratia.Localization.Localizer;

namespace Quaratia.Platform.Properties
{
    /// <summary>
    /// The platform's named texts. Their texts are not in the tree: each is the translation lookup
    /// of a key made from its own name, so an untranslated text shows its key.
    /// </summary>
    internal static class Resources
    {
        internal static string APP_COMPONENT_COMMANDS_SPIN_POINT => Localizer.Translate(nameof(APP_COMPONENT_COMMANDS_SPIN_POINT));
        internal static string APP_COMPONENT_COMMANDS_SET_SPIN_VALUE_IS_NOT_FLOAT => Localizer.Translate(nameof(APP_COMPONENT_COMMANDS_SET_SPIN_VALUE_IS_NOT_FLOAT));
        internal static string APP_COMPONENT_COMMANDS_SPIN_VALUE_LESS_THAN_MIN => Localizer.Translate(nameof(APP_COMPONENT_COMMANDS_SPIN_VALUE_LESS_THAN_MIN));
    }
}
