using System.Linq;
using Gx7D;
using nxAg;
using nxqb;
using QxQ9;
using Xunit;
using Vector2D = global::Geometry.Vector2D;

namespace Quaratia.Tests
{
    // HTML output: a linear gradient fill becomes a CSS angle and stop positions along the gradient line across the shape.
    public class CssGradientStopsTests
    {
        private static double[] Project(Vector2D from, Vector2D to, out double angle)
        {
            var gradient = new LinearGradient(from, to);
            gradient.cmAO(new[] { new WxQE(0, NxAU.Um7F(255, 0, 0)), new WxQE(1, NxAU.Um7F(0, 0, 255)) });
            var shape = new gxqi.Qxqy(0, 0, 200, 100);
            return gradient.ProjectStops((IPointQuad)shape, out angle).Select(stop => stop.umAQ()).ToArray();
        }

        [Fact]
        public void StopsAreMeasuredAlongTheShapeAndAGradientFromTheCentreStartsHalfway()
        {
            double[] topToBottom = Project(new Vector2D(0.5, 0), new Vector2D(0.5, 1), out double angle);
            Assert.Equal(90, angle, 6);
            Assert.Equal(0, topToBottom[0], 6);
            Assert.Equal(1, topToBottom[1], 6);

            double[] centreToRight = Project(new Vector2D(0.5, 0.5), new Vector2D(1, 0.5), out angle);
            Assert.Equal(0, angle, 6);
            Assert.Equal(0.5, centreToRight[0], 6);
            Assert.Equal(1, centreToRight[1], 6);

            // Corner to corner on a wide shape: the line runs at its own angle and still spans the whole shape.
            double[] diagonal = Project(new Vector2D(0, 0), new Vector2D(1, 1), out angle);
            Assert.Equal(26.565051, angle, 5);
            Assert.Equal(0, diagonal[0], 6);
            Assert.Equal(1, diagonal[1], 6);
        }
    }
}
