using Quaratia.DocumentModel;
using Xunit;

namespace Quaratia.Tests
{
    // Repeater data sets, export and import (a cell's kind is written by name in lower case and read back by the CSV
    // reader): the four stored kinds survive the round trip whatever the case, and any other kind is kept as text.
    public class DataSetCellKindTests
    {
        [Fact]
        public void StoredKindsRoundTripAndOthersFallBackToText()
        {
            foreach (DataType kind in new[] { DataType.Text, DataType.Page, DataType.Image, DataType.Literal })
            {
                string written = DataTypeConverter.ToTypeString(kind);
                Assert.Equal(kind, DataTypeConverter.FromObject(written));
                Assert.Equal(kind, DataTypeConverter.FromObject(written.ToUpperInvariant()));
            }

            Assert.Equal("text", DataTypeConverter.ToTypeString(DataType.Html));
            Assert.Equal("page", DataTypeConverter.ToTypeString(DataType.Page));
            Assert.Equal(DataType.Text, DataTypeConverter.FromObject("number"));
        }
    }
}
