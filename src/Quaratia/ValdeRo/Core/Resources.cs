using Localizer = Quaratia.Localization.Localizer;

namespace Quaratia.ValdeRo.Core
{
    /// <summary>
    /// The ValdeRo client's named texts, looked up by name. Their texts are not in the tree: a name
    /// is its own translation key, so an untranslated text shows its key.
    /// </summary>
    internal static class Resources
    {
        internal const string HttpCallReturnNull = nameof(HttpCallReturnNull);

        internal static string GetString(string name)
        {
            return Localizer.Translate(name);
        }
    }
}
