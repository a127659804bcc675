using hVv;

namespace Rq3 {
    /// <summary>
    /// The program's named text resources, under the name the files that look here know them by. Their texts are
    /// not in the tree: each is the translation lookup of a key made from its own name, so an untranslated
    /// resource shows its key.
    /// </summary>
    public static class Strings {
        public static string PointsFormat_TwoArgs_WidthHeight => VV2.DT1g(nameof(PointsFormat_TwoArgs_WidthHeight));
        public static string ToolTips_CloseMenu => VV2.DT1g(nameof(ToolTips_CloseMenu));
        public static string VCFormat_TwoArgs_WidthHeight => VV2.DT1g(nameof(VCFormat_TwoArgs_WidthHeight));
        public static string pFormat_TwoArgs_IndexCount => VV2.DT1g(nameof(pFormat_TwoArgs_IndexCount));
    }
}
