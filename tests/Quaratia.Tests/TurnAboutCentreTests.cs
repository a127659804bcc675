using Xunit;
using AffineTransform = global::Geometry.AffineTransform;
using Vector2D = global::Geometry.Vector2D;

namespace Quaratia.Tests
{
    // Rotating a widget: it turns about its centre, and its transform is undone by its inverse.
    public class TurnAboutCentreTests
    {
        [Fact]
        public void AWidgetTurnsAboutItsCentreAndTheInverseBringsItBack()
        {
            // A 10 x 4 widget at the origin: a quarter turn takes its top-left corner to (7, -3).
            var centre = new Vector2D(5, 2);
            Vector2D corner = Vector2D.CreateRotation(centre, 1, 0) * new Vector2D(0, 0);
            Assert.Equal(7, corner.X, 6);
            Assert.Equal(-3, corner.Y, 6);

            AffineTransform tilt = Vector2D.CreateRotation(centre, 0.6, 0.8);
            Vector2D back = tilt.Invert() * (tilt * new Vector2D(0, 0));
            Assert.Equal(0, back.X, 6);
            Assert.Equal(0, back.Y, 6);
            Assert.True((tilt * tilt.Invert()).IsIdentity());

            var flattened = new AffineTransform(1, 0, 0, 0, 3, 4);
            Assert.Equal(AffineTransform.Undefined, flattened.Invert());
        }
    }
}
