using System;
using czA;
using Quaratia.Platform.ObjectPersistanceContext;
using Xunit;

namespace Quaratia.Tests
{
    // Masters, master behaviour (build C's czA.DzH): setting a master's behaviour tells its listeners only when it
    // really changes, a background master reads as one, and when two documents are compared two copies of a master
    // match only when their behaviour is the same.
    public class MasterBehaviourTests
    {
        [Fact]
        public void BehaviourChangesAreHeardOnceAndCopiesMatchOnlyWithTheSameBehaviour()
        {
            var master = new DzH(null, Guid.NewGuid());
            var copy = new DzH(null, Guid.NewGuid());
            int heard = 0;
            master.MasterModeChanged += (sender, e) => heard++;

            Assert.True(master.UCEt(copy));
            master.dsz6(MasterMode.Background);
            master.dsz6(MasterMode.Background);
            Assert.Equal(1, heard);
            Assert.True(master.MszA());
            Assert.False(master.UCEt(copy));

            copy.dsz6(MasterMode.Background);
            Assert.True(master.UCEt(copy));
            master.dsz6(MasterMode.CustomWidget);
            Assert.Equal(2, heard);
            Assert.False(master.MszA());
            Assert.False(master.UCEt(copy));
        }
    }
}
