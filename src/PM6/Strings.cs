using hVv;

namespace PM6
{
    /// <summary>
    /// The program's named text resources, under the name the files that look here know them by. Their texts are
    /// not in the tree: each is the translation lookup of a key made from its own name, so an untranslated
    /// resource shows its key.
    /// </summary>
    public static class Strings
    {
        /// <summary>The translation of key with args put in its placeholders.</summary>
        public static string Format(string key, params object[] args)
        {
            return VV2.IT1i(key, args);
        }

        public static string StylePropertyType => VV2.DT1g(nameof(StylePropertyType));
    }
}
