using Quaratia;
using Quaratia.Platform;
using Xunit;

namespace Quaratia.Tests
{
    // Image widgets: an image that keeps its proportions is fitted inside the widget's box and placed there by the widget's
    // alignment (ImageAsset.Draw adds the box's location); the image-fill button's preview covers its frame instead, scaled
    // up until both sides reach it and centred, so the overflow is cut evenly (CHz.iHm).
    public class ImageAspectFitTests
    {
        private static void AssertRect(double x, double y, double width, double height, gxqi.Qxqy rect)
        {
            Assert.Equal(new[] { x, y, width, height }, new[] { rect.X, rect.Y, rect.Width, rect.Height });
        }

        [Fact]
        public void AFittedImageKeepsItsProportionAndSitsWhereTheAlignmentSays()
        {
            var wide = new SizeD(200, 100);
            var box = new SizeD(100, 100);
            AssertRect(0, 0, 100, 50, wide.FitTo(box, Position.TopLeft));
            AssertRect(0, 25, 100, 50, wide.FitTo(box, Position.Center));
            AssertRect(0, 50, 100, 50, wide.FitTo(box, Position.BottomRight));
            AssertRect(25, 0, 50, 100, new SizeD(50, 100).FitTo(box, Position.Center));

            AssertRect(-40, 10, 200, 100, wide.FillTo(new gxqi.Qxqy(10, 10, 100, 100), Position.Center));
        }
    }
}
