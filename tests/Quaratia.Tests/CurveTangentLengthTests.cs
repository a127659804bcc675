using System.Reflection;
using hxAP;
using LxAn;
using Xunit;
using Vector2D = global::Geometry.Vector2D;

namespace Quaratia.Tests
{
    // Canvas editing (vector shapes): a curve's tangent floor and a segment's zero test measure vectors by
    // their Manhattan length, as build A's twins (aAet, Geometry.Lines.Segment) do.
    public class CurveTangentLengthTests
    {
        [Fact]
        public void AShortFirstHandleAbove1PercentOfTheChordStillGivesTheDerivative()
        {
            // The derivative at t = 0 is 3 (P1 - P0) = (0.6, 0.6): 1.2 against the chord's 100 is
            // above the 1% floor, so it is not swapped for the finite difference.
            var curve = new xxAf(new Vector2D(0, 0), new Vector2D(0.2, 0.2), new Vector2D(80, 40), new Vector2D(100, 0), 0);
            var tangent = (Vector2D)typeof(xxAf).GetMethod("xCxM", BindingFlags.Instance | BindingFlags.NonPublic).Invoke(curve, new object[] { 0.0 });
            Assert.Equal(0.6, tangent.X, 6);
            Assert.Equal(0.6, tangent.Y, 6);
        }

        [Fact]
        public void ASegmentIsAPointOnlyWhenItsManhattanLengthIsBelow1E05()
        {
            // (7E-06, 7E-06) is 1.4E-05 long, so it is a segment and gets a parameter (0: the dot
            // product counts vectors within 1E-05 on each axis as zero).
            var segment = new LineSegment(new Vector2D(0, 0), new Vector2D(0.000007, 0.000007)) { Point = new Vector2D(1, 0) };
            Assert.Equal(0, segment.GetProjectionParameter());

            // (4E-06, 4E-06) is 8E-06 long: no parameter, the start stands for the segment.
            var point = new LineSegment(new Vector2D(0, 0), new Vector2D(0.000004, 0.000004)) { Point = new Vector2D(1, 0) };
            Assert.True(double.IsNaN(point.GetProjectionParameter()));
        }
    }
}
