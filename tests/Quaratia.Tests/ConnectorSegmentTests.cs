using Quaratia.DocumentModel.Objects;
using Quaratia.Platform;
using Xunit;

namespace Quaratia.Tests
{
    // Flow diagrams (connectors): each straight piece of a connector knows whether it runs vertically
    // or horizontally, which side it comes from and its length, and a vertical piece dragged sideways
    // stays vertical.
    public class ConnectorSegmentTests
    {
        [Fact]
        public void ASegmentKnowsItsAxisItsSideAndItsLengthAndStaysOnItsAxisWhenDragged()
        {
            var down = new ConnectorSegment(null, new UnitPoint(10, 0), new UnitPoint(10, 30));
            Assert.Equal((Orientation.Vertical, Direction.Up, 30.0), (down.Orientation, down.Direction, down.Length));

            var leftward = new ConnectorSegment(null, new UnitPoint(40, 5), new UnitPoint(0, 5.005));
            Assert.Equal((Orientation.Horizontal, Direction.Right, 40.0), (leftward.Orientation, leftward.Direction, leftward.Length));

            var slanted = new ConnectorSegment(null, new UnitPoint(0, 0), new UnitPoint(10, 10));
            Assert.Equal((Orientation.None, Direction.None), (slanted.Orientation, slanted.Direction));

            down.Left(25);
            Assert.Equal((25.0, 0.0, 25.0, 30.0), (down.FromPoint.X, down.FromPoint.Y, down.ToPoint.X, down.ToPoint.Y));
            Assert.Equal(Orientation.Vertical, down.Orientation);
        }
    }
}
