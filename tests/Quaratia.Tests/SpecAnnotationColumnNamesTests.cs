using AnnotationTables;
using Quaratia.DocumentModel.SpecGen;
using Xunit;

namespace Quaratia.Tests
{
    // Generate specification (.docx), annotation tables (build C's AnnotationTables.AnnotationTableSpecialFieldText):
    // a special column is shown under its display name and that name reads back as the same field, so the table
    // fills it from the widget's data; any other column name is an ordinary field.
    public class SpecAnnotationColumnNamesTests
    {
        [Fact]
        public void EverySpecialColumnReadsBackFromItsDisplayNameAndOtherNamesAreOrdinary()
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
                string shown = field.ToDisplayName();
                Assert.NotEqual("", shown);
                Assert.Equal(field, shown.FromDisplayName());
            }

            Assert.Equal(AnnotationTableSpecialField.NonSpecial, "Priority".FromDisplayName());
            Assert.Equal("", AnnotationTableSpecialField.NonSpecial.ToDisplayName());
        }
    }
}
