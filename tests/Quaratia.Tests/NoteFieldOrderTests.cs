using System.Linq;
using OldDocumentDatas;
using Quaratia.Platform;
using Xunit;

namespace Quaratia.Tests
{
    // Notes, custom fields (build B's DocumentDataList): fields are added once by name, moved up or down,
    // removed and renamed, and each is still found by name at its new place with its value.
    public class NoteFieldOrderTests
    {
        [Fact]
        public void MovedRemovedAndRenamedFieldsAreFoundAtTheirNewPlaces()
        {
            var fields = new DocumentDataList(null);
            fields.Add("Status", DocumentDataType.Text, "Draft");
            fields.Add("Owner", DocumentDataType.Text, "Ann");
            fields.Add("Due", DocumentDataType.Date, "Friday");
            fields.Add("Status", DocumentDataType.Number);
            Assert.Equal(new[] { "Status", "Owner", "Due" }, fields.GetNames().ToArray());

            Assert.True(fields.Move("Due", -2));
            Assert.Equal(new[] { 0, 1, 2 }, new[] { "Due", "Status", "Owner" }.Select(fields.IndexOf).ToArray());
            Assert.True(fields.Move("Due", 2));
            Assert.Equal(new[] { 0, 1, 2 }, new[] { "Status", "Owner", "Due" }.Select(fields.IndexOf).ToArray());
            Assert.False(fields.Move("Due", 1));

            fields.Remove("Status");
            Assert.False(fields.Contains("Status"));
            Assert.Equal(new[] { 0, 1 }, new[] { "Owner", "Due" }.Select(fields.IndexOf).ToArray());
            Assert.Equal("Friday", fields.GetValue("Due"));

            fields.Rename("Owner", "Lead");
            Assert.Equal(-1, fields.IndexOf("Owner"));
            Assert.Equal("Ann", fields.GetValue("Lead"));
            Assert.Equal("Friday", fields.GetEntryAt(fields.IndexOf("Due")).GetValue());
        }
    }
}
