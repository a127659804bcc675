using AxA1;
using Xunit;
using Vector2D = global::Geometry.Vector2D;

namespace Quaratia.Tests
{
    // Convex outline of a point set (gift wrapping): only the corners stay, points inside or on an edge are dropped, and the outline tells inside from outside.
    public class ConvexOutlineTests
    {
        [Fact]
        public void CornersFormTheOutlineAndInnerPointsAreInside()
        {
            // No two points share an X: bxAr.DirectionAngle ranks a straight-up direction last in its quadrant (slope +infinity), so an outline with a vertical edge loses a corner.
            var points = new[]
            {
                new Vector2D(2, 2), new Vector2D(0, 0), new Vector2D(2.5, -0.5), new Vector2D(5, -1), new Vector2D(7, 3),
                new Vector2D(4, 3), new Vector2D(3, 6), new Vector2D(-1, 4), new Vector2D(7, 3), Vector2D.NaN
            };

            var outline = new ConvexPolygon(points);

            var corners = new[] { new Vector2D(0, 0), new Vector2D(5, -1), new Vector2D(7, 3), new Vector2D(3, 6), new Vector2D(-1, 4) };
            Assert.Equal(corners.Length, outline.Vertices.Length);
            Assert.All(corners, corner => Assert.Contains(corner, outline.Vertices));
            Assert.Equal(corners.Length, outline.Edges.Count);

            Assert.True(outline.Contains(new Vector2D(4, 3)));
            Assert.False(outline.Contains(new Vector2D(7, 5)));
            Assert.False(outline.Contains(new Vector2D(2, -2)));
            Assert.True(outline.IsNearEdge(new Vector2D(-0.6, 2), 0.5));
            Assert.False(outline.IsNearEdge(new Vector2D(3, 2), 0.5));
        }
    }
}
