using System;
using Xunit;

namespace Quaratia.Tests
{
    // Build C's comparable stored value ranks object references after the plain types, as its first-commit twins'
    // type lists do (B's Yry4.WryE: Ezh, SzS, rzl; A's wORE sortOrderTypes: ObjectReference, InternalObjectReference, DO7H).
    public class StoredValueReferenceOrderTests
    {
        private class Held : uxsR.yxs6
        {
            private readonly IComparable value;
            public Held(IComparable value) { this.value = value; }
            public override IComparable uCEl() => value;
        }

        [Fact]
        public void AReferenceSortsAfterAString()
        {
            Assert.True(new Held(new hzT.FzG(Guid.NewGuid())).CompareTo(new Held("a")) > 0);
        }
    }
}
