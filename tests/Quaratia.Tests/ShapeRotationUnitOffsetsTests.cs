using Xunit;
using Qxqy = gxqi.Qxqy;

namespace Quaratia.Tests
{
    // Turning a vector shape (VectorShape rotation): the path bounds' corners are measured in the
    // unit frame of the unrotated bounds at the origin (SxqM.QWyL on the rect), where 1 is one
    // full width or height.
    public class ShapeRotationUnitOffsetsTests
    {
        [Fact]
        public void CornerShiftsAreInUnitsOfTheBoundsSize()
        {
            var bounds = new Qxqy(0, 0, 10, 20);
            var path = new Qxqy(5, 10, 10, 20);

            SxqS.SxqM.QWyL(bounds, path, out var corner, out var versor);

            Assert.Equal(0.5, corner.X, 6);
            Assert.Equal(0.5, corner.Y, 6);
            Assert.Equal(0.5, versor.X, 6);
            Assert.Equal(0.5, versor.Y, 6);
        }
    }
}
