using System.Linq;
using hrN1;
using OldDocumentDatas;
using Quaratia.Platform;
using Xunit;

namespace Quaratia.Tests
{
    // Notes, field views (build B's hrN1.hrNc, a named view of the note fields): the view lists the chosen fields in
    // its own order, moves one only within its bounds, and a field removed from the document's field list drops out
    // of the view as well.
    public class NoteFieldViewTests
    {
        [Fact]
        public void ViewKeepsItsOwnOrderAndLosesFieldsRemovedFromTheDocument()
        {
            var fields = new DocumentDataList(null);
            fields.Add("Status", DocumentDataType.Text);
            fields.Add("Owner", DocumentDataType.Text);
            fields.Add("Due", DocumentDataType.Date);
            var view = new hrNc(null, "Review", fields);
            foreach (string name in new[] { "Due", "Status", "Owner" })
            {
                view.Tn6l(fields.GetEntry(name));
            }

            Assert.True(view.Kn63(fields.GetEntry("Due"), 2));
            Assert.Equal(new[] { "Status", "Owner", "Due" }, view.mn6S().Select(entry => entry.Name));
            Assert.False(view.Kn63(fields.GetEntry("Status"), -1));
            Assert.False(view.Kn63(fields.GetEntry("Due"), 1));

            var owner = fields.GetEntry("Owner");
            fields.Remove("Owner");
            Assert.Equal(new[] { "Status", "Due" }, view.mn6S().Select(entry => entry.Name));
            Assert.False(view.Ln6u(owner.Cnsl()));
        }
    }
}
