using Quaratia.Localization;

namespace Quaratia.Constants
{
    /// <summary>
    /// Text resources of the key helpers. Their texts are not in the tree: each is the translation
    /// lookup of its own name, so an untranslated resource shows its key.
    /// </summary>
    internal static class AxKeysStrings
    {
        /// <summary>Shortcut text: {0} the modifiers, {1} the key name.</summary>
        public static string Shortcut => Localizer.Translate(nameof(Shortcut));
    }
}
