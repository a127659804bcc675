using Localizer = Quaratia.Localization.Localizer;

namespace Quaratia.DocumentModel
{
    /// <summary>
    /// The document model's named texts. Their texts are not in the tree: each is the translation
    /// lookup of a key made from its own path, so an untranslated text shows its key.
    /// </summary>
    public static class Resources
    {
        public static string LinearEase => Localizer.Translate("LinearEase");
        public static string FadeIn => Localizer.Translate("FadeIn");
        public static string SlideRight => Localizer.Translate("SlideRight");
        public static string SlideLeft => Localizer.Translate("SlideLeft");
        public static string SlideUp => Localizer.Translate("SlideUp");
        public static string SlideDown => Localizer.Translate("SlideDown");
        public static string FlipRight => Localizer.Translate("FlipRight");
        public static string FlipLeft => Localizer.Translate("FlipLeft");
        public static string FlipUp => Localizer.Translate("FlipUp");
        public static string FlipDown => Localizer.Translate("FlipDown");
        public static string ElasticEase => Localizer.Translate("ElasticEase");
        public static string Linear => Localizer.Translate("Linear");
        public static string BackEaseIn => Localizer.Translate("BackEaseIn");
        public static string BackEaseOut => Localizer.Translate("BackEaseOut");
        public static string BackEaseInOut => Localizer.Translate("BackEaseInOut");
        public static string BounceEaseOut => Localizer.Translate("BounceEaseOut");
        public static string ElasticEaseOut => Localizer.Translate("ElasticEaseOut");

        public static class Strings
        {
            public static string DummyFCall => Localizer.Translate("Strings.DummyFCall");
            public static string FCall => Localizer.Translate("Strings.FCall");
        }

        public static class Categories
        {
            public static class ANames
            {
                public static string AppearanceCategory => Localizer.Translate("Categories.ANames.AppearanceCategory");
                public static string MiscEventCategory => Localizer.Translate("Categories.ANames.MiscEventCategory");
            }
        }

        public static class Actions
        {
            public static class IxSetItemsPerRepeaterPageAction
            {
                public static string DefaultInfoText => Localizer.Translate("Actions.IxSetItemsPerRepeaterPageAction.DefaultInfoText");
                public static string ItemsPerPageDefaultValue => Localizer.Translate("Actions.IxSetItemsPerRepeaterPageAction.ItemsPerPageDefaultValue");
                public static string ItemsPerPageNoLimitWording => Localizer.Translate("Actions.IxSetItemsPerRepeaterPageAction.ItemsPerPageNoLimitWording");
                public static string ItemsPerPageWordWording => Localizer.Translate("Actions.IxSetItemsPerRepeaterPageAction.ItemsPerPageWordWording");
                public static string NoLimitWording => Localizer.Translate("Actions.IxSetItemsPerRepeaterPageAction.NoLimitWording");
                public static string ZeroItemsPerPageWording => Localizer.Translate("Actions.IxSetItemsPerRepeaterPageAction.ZeroItemsPerPageWording");
            }

            public static class IxSetOpacityAction
            {
                public static string DefaultInfoText => Localizer.Translate("Actions.IxSetOpacityAction.DefaultInfoText");
                public static string KeywordFormat => Localizer.Translate("Actions.IxSetOpacityAction.KeywordFormat");
                public static string Opacity => Localizer.Translate("Actions.IxSetOpacityAction.Opacity");
            }
        }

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
}
