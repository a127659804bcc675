using System.Reflection;
using wxDc;
using Xunit;

namespace Quaratia.Tests
{
    // Generate specification (.docx): the numbering part's attributes carry the w: prefix of their
    // elements (w:numId on w:num), as the readable DocxGeneratorContext writes them with WriteAttributeString.
    public class DocxNumberingAttributeTests
    {
        [Fact]
        public void ANumEntryWritesItsIdAndIndentAsPrefixedAttributes()
        {
            var type = typeof(XmlOutput.RawXmlWriter).Assembly.GetType("Dko.NumberingPart");
            object part = System.Activator.CreateInstance(type, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic, null, new object[] { "numbering.xml" }, null);
            var xml = (string)type.GetMethod("BuildNum", BindingFlags.Instance | BindingFlags.NonPublic).Invoke(part, new object[] { 7, 3 });

            // The element's own prefix, as its end tag shows it.
            string prefix = FxDB.bJku(182906) + FxDB.bJku(162);
            Assert.Contains(FxDB.bJku(281444) + prefix + FxDB.bJku(270548), xml);
            Assert.Contains(FxDB.bJku(3272) + prefix + FxDB.bJku(270744) + FxDB.bJku(281426) + "7", xml);
            Assert.Contains(FxDB.bJku(3272) + prefix + FxDB.bJku(270502) + FxDB.bJku(281426) + "3", xml);
        }
    }
}
