using Localizer = Quaratia.Localization.Localizer;

namespace Quaratia.DocumentModel.Resources
{
    /// <summary>
    /// The specification generator's named texts. Their texts are not in the tree: each is the
    /// translation lookup of a key made from its own path, so an untranslated text shows its key.
    /// </summary>
    public static class SpecificationGenerator
    {
        public static class Strings
        {
            public static class AnnotationAttributes
            {
                public static string Interactions => Localizer.Translate("SpecificationGenerator.Strings.AnnotationAttributes.Interactions");

                public static class CoreProperties
                {
                    public static string Footnote => Localizer.Translate("SpecificationGenerator.Strings.AnnotationAttributes.CoreProperties.Footnote");
                    public static string FootnoteAlternate => Localizer.Translate("SpecificationGenerator.Strings.AnnotationAttributes.CoreProperties.FootnoteAlternate");
                    public static string FootnoteLegacy => Localizer.Translate("SpecificationGenerator.Strings.AnnotationAttributes.CoreProperties.FootnoteLegacy");
                    public static string LocationAndSize => Localizer.Translate("SpecificationGenerator.Strings.AnnotationAttributes.CoreProperties.LocationAndSize");
                    public static string Name => Localizer.Translate("SpecificationGenerator.Strings.AnnotationAttributes.CoreProperties.Name");
                    public static string QuaratiaId => Localizer.Translate("SpecificationGenerator.Strings.AnnotationAttributes.CoreProperties.QuaratiaId");
                }

                public static class PageDependentProps
                {
                    public static string PageMaster => Localizer.Translate("SpecificationGenerator.Strings.AnnotationAttributes.PageDependentProps.PageMaster");
                    public static string PageMasterId => Localizer.Translate("SpecificationGenerator.Strings.AnnotationAttributes.PageDependentProps.PageMasterId");
                    public static string PageMasterName => Localizer.Translate("SpecificationGenerator.Strings.AnnotationAttributes.PageDependentProps.PageMasterName");
                    public static string PageMasterNumber => Localizer.Translate("SpecificationGenerator.Strings.AnnotationAttributes.PageDependentProps.PageMasterNumber");
                }

                public static class PageMasterDependentProps
                {
                    public static string MasterBehavior => Localizer.Translate("SpecificationGenerator.Strings.AnnotationAttributes.PageMasterDependentProps.MasterBehavior");
                }

                public static class TableListOptions
                {
                    public static string ListLocationAndSize => Localizer.Translate("SpecificationGenerator.Strings.AnnotationAttributes.TableListOptions.ListLocationAndSize");
                }

                public static class WidgetDependentProps
                {
                    public static string Tooltip => Localizer.Translate("SpecificationGenerator.Strings.AnnotationAttributes.WidgetDependentProps.Tooltip");
                    public static string WidgetText => Localizer.Translate("SpecificationGenerator.Strings.AnnotationAttributes.WidgetDependentProps.WidgetText");
                }
            }
        }
    }
}
