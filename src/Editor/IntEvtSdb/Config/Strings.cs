using Localizer = Quaratia.Localization.Localizer;

namespace Editor.IntEvtSdb.Config
{
    /// <summary>
    /// The program's named text resources, under the name the files that look here know them by. Their texts are
    /// not in the tree: each is the translation lookup of a key made from its own name, so an untranslated
    /// resource shows its key.
    /// </summary>
    public static class Strings
    {
        public static string BringToFront => Localizer.Translate(nameof(BringToFront));
        public static string LiveView => Localizer.Translate(nameof(LiveView));
        public static string OtherActions => Localizer.Translate(nameof(OtherActions));
        public static string SendToBack => Localizer.Translate(nameof(SendToBack));
    }
}
