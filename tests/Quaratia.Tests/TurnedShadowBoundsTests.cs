using Xunit;
using Vector2D = global::Geometry.Vector2D;

namespace Quaratia.Tests
{
    // Drawn bounds of a turned shape with an outer shadow (SxqM.TWTh, as VectorShape.ShadowedComponent joins the shape's
    // rect and its shadow's rect): both are turned by the shape's angle about their own centres and joined in that
    // turned frame, so the result, turned the same way, is the tightest turned box around both.
    public class TurnedShadowBoundsTests
    {
        [Fact]
        public void TheJoinIsTakenAlongTheTurnedAxesNotThePageAxes()
        {
            // A 20 x 10 shape about (10, 5), turned 30 degrees; its shadow is the same size, its centre 15 along
            // and 4 across the turned axes: (10, 5) + (15 cos 30 - 4 sin 30, 15 sin 30 + 4 cos 30).
            double cos = System.Math.Cos(System.Math.PI / 6), sin = System.Math.Sin(System.Math.PI / 6);
            var shape = new gxqi.Qxqy(0, 0, 20, 10);
            var shadowCentre = new Vector2D(10 + 15 * cos - 4 * sin, 5 + 15 * sin + 4 * cos);
            var shadow = new gxqi.Qxqy(shadowCentre.X - 10, shadowCentre.Y - 5, 20, 10);

            gxqi.Qxqy joined = SxqS.SxqM.TWTh(shape, shadow, 30);

            // 20 + 15 by 10 + 4, centred half way along and across: (10, 5) + (7.5 cos 30 - 2 sin 30, 7.5 sin 30 + 2 cos 30).
            Assert.Equal(35, joined.Width, 9);
            Assert.Equal(14, joined.Height, 9);
            Assert.Equal(10 + 7.5 * cos - 2 * sin, joined.Center.X, 9);
            Assert.Equal(5 + 7.5 * sin + 2 * cos, joined.Center.Y, 9);
        }
    }
}
