using Quaratia.Constants;
using Xunit;

namespace Quaratia.Tests
{
    // Style property keys: the readable StyleProperties.PropertyKeyExtensions names a property from the same table as
    // nI9b.oI9j, whose first-commit readable version (PNameExtensions) fills it with nI9b.xI9c.yI9S().
    public class StylePropertyNameTableTests
    {
        [Fact]
        public void APropertyIsNamedFromTheTable()
        {
            Assert.Equal(nI9b.oI9j.Name(PName.FILL), StyleProperties.PropertyKeyExtensions.Name(PName.FILL));
        }
    }
}
