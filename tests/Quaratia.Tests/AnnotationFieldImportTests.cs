using System.Linq;
using Quaratia.Platform;
using wxHE;
using Xunit;

namespace Quaratia.Tests
{
    // Import from another document, note fields (the import wizard's wxHE.VxHh.wmIC): the chosen fields and field
    // views come over; a field of another type is made again with the imported type, a select list takes the
    // imported entries, and each imported view lists the document's own fields in the imported order.
    public class AnnotationFieldImportTests
    {
        private static VxHh FieldSet(params (string Name, DocumentDataType Type, string Entries)[] fields)
        {
            var set = new VxHh((wxsG.ixs8)null);
            foreach (var field in fields)
            {
                set.jmIH().Nml4(field.Name, field.Type, field.Entries);
            }
            return set;
        }

        private static void AddView(VxHh set, string name, params string[] fields)
        {
            var view = new nxH2.NameManager(set.Vmsi(), name, set.jmIH());
            foreach (string field in fields)
            {
                view.cmIX(set.jmIH().aml1(field));
            }
            set.rmIG(view);
        }

        [Fact]
        public void ChosenFieldsAndViewsComeOverAndPointAtTheDocumentsOwnFields()
        {
            VxHh document = FieldSet(("Status", DocumentDataType.Text, ""), ("Owner", DocumentDataType.Text, ""));
            AddView(document, "Review", "Owner");
            VxHh imported = FieldSet(("Status", DocumentDataType.SelectList, "Open\nDone"), ("Cost", DocumentDataType.Number, ""), ("Risk", DocumentDataType.Text, ""));
            AddView(imported, "Review", "Status", "Cost");
            AddView(imported, "Dev", "Cost");

            document.wmIC(new[] { "Status", "Cost" }, new[] { "Review" }, imported);

            Assert.Equal(new[] { "Owner", "Status", "Cost" }, document.jmIH().umlo());
            Assert.Equal(DocumentDataType.SelectList, document.jmIH().KmlG("Status"));
            Assert.Equal(new[] { "Open", "Done" }, document.jmIH().kmlE("Status"));
            Assert.Equal(DocumentDataType.Number, document.jmIH().KmlG("Cost"));
            Assert.False(document.jmIH().omli("Risk"));
            Assert.Equal(new[] { "Review" }, document.tmId());
            var review = document.VmIl("Review").jmlw().ToList();
            Assert.Equal(2, review.Count);
            Assert.Same(document.jmIH().aml1("Status"), review[0]);
            Assert.Same(document.jmIH().aml1("Cost"), review[1]);
        }

        // With overwrite, the fields and views that were not chosen leave the document, and its views drop them.
        [Fact]
        public void OverwriteRemovesOnlyWhatWasNotChosen()
        {
            VxHh document = FieldSet(("Status", DocumentDataType.Text, ""), ("Owner", DocumentDataType.Text, ""));
            AddView(document, "Review", "Owner", "Status");
            AddView(document, "Other", "Owner");
            VxHh imported = FieldSet(("Status", DocumentDataType.Text, ""));
            AddView(imported, "Review", "Status");

            document.wmIC(new[] { "Status" }, new[] { "Review" }, imported, true);

            Assert.Equal(new[] { "Status" }, document.jmIH().umlo());
            Assert.Equal(new[] { "Review" }, document.tmId());
            Assert.Same(document.jmIH().aml1("Status"), Assert.Single(document.VmIl("Review").jmlw()));
        }
    }
}
