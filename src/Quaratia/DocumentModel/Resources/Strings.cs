using Localizer = Quaratia.Localization.Localizer;

namespace Quaratia.DocumentModel.Resources
{
    /// <summary>
    /// The document model's named texts: expression names and animation easing names. Their texts are
    /// not in the tree: each is the translation lookup of a key made from its own path, so an
    /// untranslated text shows its key.
    /// </summary>
    public static class Strings
    {
        public static string DummyFCall => Localizer.Translate("Strings.DummyFCall");
        public static string FCall => Localizer.Translate("Strings.FCall");
        public static string LinearEase => Localizer.Translate("Strings.LinearEase");
        public static string FadeIn => Localizer.Translate("Strings.FadeIn");
        public static string SlideRight => Localizer.Translate("Strings.SlideRight");
        public static string SlideLeft => Localizer.Translate("Strings.SlideLeft");
        public static string SlideUp => Localizer.Translate("Strings.SlideUp");
        public static string SlideDown => Localizer.Translate("Strings.SlideDown");
        public static string FlipRight => Localizer.Translate("Strings.FlipRight");
        public static string FlipLeft => Localizer.Translate("Strings.FlipLeft");
        public static string FlipUp => Localizer.Translate("Strings.FlipUp");
        public static string FlipDown => Localizer.Translate("Strings.FlipDown");
        public static string ElasticEase => Localizer.Translate("Strings.ElasticEase");
        public static string Linear => Localizer.Translate("Strings.Linear");
        public static string BackEaseIn => Localizer.Translate("Strings.BackEaseIn");
        public static string BackEaseOut => Localizer.Translate("Strings.BackEaseOut");
        public static string BackEaseInOut => Localizer.Translate("Strings.BackEaseInOut");
        public static string BounceEaseOut => Localizer.Translate("Strings.BounceEaseOut");
        public static string ElasticEaseOut => Localizer.Translate("Strings.ElasticEaseOut");
    }
}
