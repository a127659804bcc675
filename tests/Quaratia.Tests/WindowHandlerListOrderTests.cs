using System.Linq;
using Xunit;

namespace Quaratia.Tests
{
    // Build C's native window gives its added handlers in the order they were added, as its first-commit twins'
    // observer getters do (B's HrmE.pICV, A's mLc2.rLVy); C's panel oxLP walks them to draw its layers, as B's krTG:408.
    public class WindowHandlerListOrderTests
    {
        [Fact]
        public void AddedHandlersComeInTheOrderAdded()
        {
            var window = new CxiR.Nxi6();
            var first = new IxiF.RxiJ();
            var second = new IxiF.RxiJ();
            window.OBLb(first);
            window.OBLb(second);
            window.MBL9 = new IxiF.RxiJ();
            Assert.Equal(new Qxik.VxiN[] { first, second }, window.MBL8().ToArray());
        }
    }
}
