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

        // Build B's image-fill button (vNz.TNl) covers its preview frame the same way (wrnp.ocI5), small images
        // scaled up and large ones down; its fitted image (wrnp.dcIS) still fits inside.
        [Fact]
        public void BuildBsFillButtonPreviewIsScaledToCoverItsFrame()
        {
            var frame = new DrxM.prxs(10, 10, 100, 100);
            Assert.Equal(new double[] { -40, 10, 200, 100 }, Rect(new xrnm.wrnp(50, 25).ocI5(frame, Position.Center)));
            Assert.Equal(new double[] { 10, -40, 100, 200 }, Rect(new xrnm.wrnp(400, 800).ocI5(frame, Position.Center)));
            Assert.Equal(new double[] { 0, 25, 100, 50 }, Rect(new xrnm.wrnp(200, 100).dcIS(new xrnm.wrnp(100, 100), Position.Center)));
        }

        private static double[] Rect(DrxM.prxs rect)
        {
            return new[] { rect.X, rect.Y, rect.Width, rect.Height };
        }
    }
}
