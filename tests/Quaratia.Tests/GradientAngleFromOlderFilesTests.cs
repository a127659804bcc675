using System.Linq;
using Gx7D;
using nxAg;
using nxqb;
using QxQ9;
using Xunit;
using Vector2D = global::Geometry.Vector2D;

namespace Quaratia.Tests
{
    // Gradient fills from older files (stored by their angle alone): the angle becomes the gradient's handles across the
    // widget's box, so the ramp runs corner to corner and exports back at the same angle; the angle is used once only.
    public class GradientAngleFromOlderFilesTests
    {
        private static void AssertPoint(double x, double y, Vector2D point)
        {
            Assert.Equal(x, point.X, 9);
            Assert.Equal(y, point.Y, 9);
        }

        [Fact]
        public void TheStoredAngleBecomesHandlesAcrossTheBoxOnce()
        {
            var box = (IPointQuad)new gxqi.Qxqy(0, 0, 200, 100);
            var gradient = new LinearGradient { Length = 45 };
            gradient.KmAB(new WxQE(0, NxAU.Um7F(255, 0, 0)));
            gradient.KmAB(new WxQE(1, NxAU.Um7F(0, 0, 255)));

            gradient.ApplyLength(box);

            // On a 200 by 100 box the 45 degree line through the centre meets the corners' perpendiculars at
            // (25, -25) and (175, 125).
            AssertPoint(0.125, -0.25, gradient.Center);
            AssertPoint(0.875, 1.25, gradient.ImAi());
            double[] stops = gradient.ProjectStops(box, out double angle).Select(stop => stop.umAQ()).ToArray();
            Assert.Equal(45, angle, 6);
            Assert.Equal(0, stops[0], 6);
            Assert.Equal(1, stops[1], 6);

            gradient.ApplyLength((IPointQuad)new gxqi.Qxqy(0, 0, 50, 50));
            AssertPoint(0.125, -0.25, gradient.Center);

            var across = new LinearGradient { Length = 180 };
            across.ApplyLength(box);
            AssertPoint(1, 0.5, across.Center);
            AssertPoint(0, 0.5, across.ImAi());
        }
    }
}
