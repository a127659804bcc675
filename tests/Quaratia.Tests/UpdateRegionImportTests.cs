using System.Reflection;
using System.Runtime.InteropServices;
using Xunit;

namespace Quaratia.Tests
{
    // Build B's panel paint reads the window's update region into an empty region (krTG.OnPaint, as
    // ControlsView's NativeMethods.GetUpdateRgn); invalidating the empty region instead leaves nothing to draw.
    public class UpdateRegionImportTests
    {
        [Fact]
        public void ThePaintRegionCallReadsTheUpdateRegion()
        {
            var import = typeof(XrBV.erBK).GetMethod("lEcz").GetCustomAttribute<DllImportAttribute>();
            Assert.Equal("GetUpdateRgn", import.EntryPoint);
        }
    }
}
