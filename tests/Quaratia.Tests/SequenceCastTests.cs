using System;
using System.Linq;
using Xunit;

namespace Quaratia.Tests
{
    // Build A's mVap.qVkl casts each item, as its twins at the same callers do (B's DocumentObjectBase.cs
    // CollectionUtils.Cast after OfType, B's rQI.dll.cs jHD.j2EX, the readable LogicExtensions.cs Seq.Cast):
    // every item is kept in place, and one of another type throws.
    public class SequenceCastTests
    {
        [Fact]
        public void ItemsAreCastNotFiltered()
        {
            object[] items = { "a", null, "b" };

            Assert.Equal(new[] { "a", null, "b" }, eVaz.mVap.qVkl<string>(items).ToArray());
            Assert.Throws<InvalidCastException>(() => eVaz.mVap.qVkl<string>(new object[] { "a", 1 }).ToArray());
        }
    }
}
