using Quaratia.DocumentModel.SpecGen;
using Xunit;

namespace Quaratia.Tests
{
    // Annotations: the annotation table's special fields are saved under language-neutral names and read back from them.
    public class AnnotationFieldNameTests
    {
        [Fact]
        public void EveryFieldReadsBackFromItsSavedNameAndOldSpellingsStillRead()
        {
            var fields = new[]
            {
                AnnotationTableSpecialField.Footnote, AnnotationTableSpecialField.Name, AnnotationTableSpecialField.Interactions,
                AnnotationTableSpecialField.WidgetText, AnnotationTableSpecialField.WidgetTooltip, AnnotationTableSpecialField.PageMasterId,
                AnnotationTableSpecialField.PageMaster, AnnotationTableSpecialField.PageMasterName, AnnotationTableSpecialField.PageMasterNumber,
                AnnotationTableSpecialField.MasterBehavior, AnnotationTableSpecialField.ObjectId, AnnotationTableSpecialField.ListOptions,
                AnnotationTableSpecialField.LocationAndSize,
            };
            foreach (var field in fields)
            {
                string saved = AnnotationSectionExtensions.ToInvariantString(field);
                Assert.NotEqual("", saved);
                Assert.Equal(field, AnnotationSectionExtensions.ToAnnotationTableSpecialField_FastButBrittle(saved));
            }

            Assert.Equal(AnnotationTableSpecialField.Name, AnnotationSectionExtensions.ToAnnotationTableSpecialField_FastButBrittle(AnnotationFieldNames.NameLegacy));
            Assert.Equal(AnnotationTableSpecialField.Footnote, AnnotationSectionExtensions.ToAnnotationTableSpecialField_FastButBrittle(AnnotationFieldNames.FootnoteLegacy));
            // An unknown name is not a special field, and nothing is saved for it.
            var unknown = AnnotationSectionExtensions.ToAnnotationTableSpecialField_FastButBrittle("no such field");
            Assert.NotEqual(AnnotationTableSpecialField.Name, unknown);
            Assert.Equal("", AnnotationSectionExtensions.ToInvariantString(unknown));
        }
    }
}
