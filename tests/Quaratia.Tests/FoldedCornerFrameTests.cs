using System.Linq;
using Quaratia.Platform;
using rxAc;
using Xunit;
using Vector2D = global::Geometry.Vector2D;

namespace Quaratia.Tests
{
    // Screenshot widget placeholder: the page frame is drawn with its top-right corner folded, cut the same distance along the top and down the side.
    public class FoldedCornerFrameTests
    {
        [Fact]
        public void TheFoldCutsTheTopRightCornerEquallyOnBothSides()
        {
            // As the screenshot widget builds it: a one-pixel border set afterwards, then the folded frame.
            var frame = new PathData((global::Quaratia.RectD?)null, BoxModel.BorderBox);
            frame.VmNu(new global::Quaratia.RectD(1.0));
            SxqS.SxqM drawn = frame.AddFoldedRectangle(new gxqi.Qxqy(10, 10, 40, 50), 15);

            Assert.Equal(new gxqi.Qxqy(10.5, 10.5, 39, 49), drawn.pWTJ());
            var corners = frame.Paths.Cast<PathData.LineData>().Select(line => line.Start).ToArray();
            Assert.Equal(new[]
            {
                new Vector2D(10.5, 10.5),
                new Vector2D(34.5, 10.5),
                new Vector2D(49.5, 25.5),
                new Vector2D(49.5, 59.5),
                new Vector2D(10.5, 59.5)
            }, corners);
        }
    }
}
