using System;
using System.Collections.Generic;
using Xunit;

namespace Quaratia.Tests
{
    // Page id remapping (build A's gyUo.RemapReferences): a screenshot with no diagram hands on a null id
    // map, which adds nothing to the ids gathered so far (build A's mVap.GV6c, as build B's jHD.p21o).
    public class NullIdMapMergeTests
    {
        [Fact]
        public void ANullMapAddsNothing()
        {
            Guid oldId = Guid.NewGuid(), newId = Guid.NewGuid();
            var idMap = new Dictionary<Guid, Guid> { { oldId, newId } };

            eVaz.mVap.GV6c<Guid, Guid>(idMap, null);

            Assert.Equal(newId, idMap[oldId]);
            Assert.Single(idMap);
        }
    }
}
