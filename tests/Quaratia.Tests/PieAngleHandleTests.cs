using Quaratia.Platform.Drawing;
using Shapes.Arcs;
using Xunit;
using Vector2D = global::Geometry.Vector2D;

namespace Quaratia.Tests
{
    // Pie shape: dragging an angle handle sets the arc's start or end angle from the handle's place on the ellipse;
    // dragging one end past the other swaps the ends so the arc does not jump, and crossing 0 degrees alone does not.
    public class PieAngleHandleTests
    {
        // As the smart-point move does it: the handle's position, a fraction of the bounds, becomes an angle.
        private static void Drag(ArcShape pie, SmartPoint handle, Vector2D location)
        {
            pie.SetAngle(handle, ArcShape.PointToAngle(location), null);
        }

        [Fact]
        public void AHandleSetsItsAngleAndSwapsEndsOnlyWhenItSweepsPastTheOther()
        {
            // Angles run clockwise on screen from the right-hand edge.
            Assert.Equal(0, ArcShape.PointToAngle(new Vector2D(1, 0.5)), 6);
            Assert.Equal(90, ArcShape.PointToAngle(new Vector2D(0.5, 1)), 6);
            Assert.Equal(240, ArcShape.PointToAngle(new Vector2D(0.25, 0.25)), 6);
            Assert.Equal(300, ArcShape.PointToAngle(new Vector2D(0.75, 0.25)), 6);

            var pie = new ArcShape { StartAngle = 0, EndAngle = 90 };
            Drag(pie, SmartPoint.Angle1, new Vector2D(0.75, 0.75));
            Assert.Equal(60, pie.StartAngle, 6);
            Assert.Equal(90, pie.EndAngle, 6);

            // From 60 past the other end at 90 to 120: the ends trade roles, and the dragged handle now moves the end angle.
            Drag(pie, SmartPoint.Angle1, new Vector2D(0.25, 0.75));
            Assert.Equal(90, pie.StartAngle, 6);
            Assert.Equal(120, pie.EndAngle, 6);
            Assert.Equal(120, pie.GetAngle(SmartPoint.Angle1), 6);
            Assert.Equal(90, pie.GetAngle(SmartPoint.Angle2), 6);

            // Back the short way over 0 to 300, far from the other end: no swap.
            var wrap = new ArcShape { StartAngle = 10, EndAngle = 90 };
            Drag(wrap, SmartPoint.Angle1, new Vector2D(0.75, 0.25));
            Assert.Equal(300, wrap.StartAngle, 6);
            Assert.Equal(90, wrap.EndAngle, 6);

            // For drawing, the angle is turned by 270 degrees.
            Assert.Equal(0, ArcShape.ToDrawingAngle(90), 6);
            Assert.Equal(270, ArcShape.ToDrawingAngle(0), 6);
        }
    }
}
