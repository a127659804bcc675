using AxHn;
using Quaratia.Platform;
using Xunit;

namespace Quaratia.Tests
{
    // Annotations: a renamed custom note field is found under its new name only, so its old name is free again.
    public class AnnotationFieldRenameTests
    {
        [Fact]
        public void TheOldNameNoLongerResolvesAndCanBeAddedAgain()
        {
            var fields = new NamespaceManager(null);
            fields.Nml4("Status", DocumentDataType.SelectList);
            fields.Nml4("Owner", DocumentDataType.Text);

            fields.wmlZ("Status", "State");

            Assert.False(fields.omli("Status"));
            Assert.Equal(0, fields.tmlP("State"));
            Assert.Equal(1, fields.tmlP("Owner"));
            fields.Nml4("Status", DocumentDataType.Number);
            Assert.Equal(2, fields.tmlP("Status"));
            Assert.Equal(DocumentDataType.SelectList, fields.KmlG("State"));
        }
    }
}
