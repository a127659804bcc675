using Xunit;

namespace Quaratia.Tests
{
    // Geometry under moving, sizing and pinning: a turned rect's bounding box holds its corners.
    public class RotatedRectTests
    {
        [Fact]
        public void ATurnedSquaresBoundingBoxGrowsToHoldItsCorners()
        {
            var square = new gxqi.Qxqy(0, 0, 10, 10);
            var turned = new SxqS.SxqM(square, new global::Geometry.Vector2D(5, 5), 45);
            Assert.Equal(10 * System.Math.Sqrt(2), turned.BoundingRect.Width, 6);

            var unturned = new SxqS.SxqM(square, new global::Geometry.Vector2D(5, 5), 0);
            Assert.Equal(10, unturned.BoundingRect.Width, 6);
        }
    }
}
