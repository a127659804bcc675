using Xunit;

namespace Quaratia.Tests
{
    // Build B's rect overlap tests are those of build A's first-commit Geometry.Rect at the twin sites: EFWK and bc7g
    // are Intersects (C's MChw at rQC.cs:294 where B's eVh.cs:197 has EFWK; A's gA5P at dAJX.cs:357 where
    // Qrx3.cs:366 has bc7g), oc7n is RangesIntersect (A's GA58 at dAJX.cs:386 where Qrx3.cs:395 has oc7n), Yc7q is
    // IntersectsWithin (A's PA55 at XACV.cs:798, C's qWMU at ArcFiller.cs:887, where zrbO.cs:1006 has Yc7q).
    public class RectOverlapBuildBTests
    {
        [Fact]
        public void RectsThatOnlyTouchDoNotOverlapButAZeroWidthRectOnTheEdgeDoes()
        {
            var rect = new DrxM.prxs(0d, 0d, 10d, 10d);
            Assert.False(rect.EFWK(new DrxM.prxs(10d, 0d, 10d, 10d)));
            Assert.True(rect.EFWK(new DrxM.prxs(10d, 2d, 0d, 5d)));
            Assert.True(rect.bc7g(new DrxM.prxs(9d, 9d, 10d, 10d)));
            Assert.False(DrxM.prxs.oc7n(10d, 0d, 20d, 10d));
        }

        [Fact]
        public void ReachWidensTheRangesStrictly()
        {
            var rect = new DrxM.prxs(0d, 0d, 10d, 10d);
            Assert.False(rect.Yc7q(new DrxM.prxs(12d, 0d, 5d, 5d), 2d));
            Assert.True(rect.Yc7q(new DrxM.prxs(12d, 0d, 5d, 5d), 2.5));
        }

        // VcjN is ConstrainTo (C's UWMd(Qxqy) at rHT.cs:566 where B's WNk.cs:723 keeps a floating window on the
        // screen's working area, A's first-commit Rect.ConstrainTo).
        [Fact]
        public void AWindowIsMovedOntoTheScreen()
        {
            var screen = new DrxM.prxs(0d, 0d, 800d, 600d);
            var moved = new DrxM.prxs(750d, -20d, 100d, 50d).VcjN(screen);
            Assert.Equal(new[] { 700d, 0d, 100d, 50d }, new[] { moved.X, moved.Y, moved.Width, moved.Height });
        }

        // Yc77 is ExtendToOrigin (C's pWMe at Uab.5.cs:487, A's HA5D at qraY.cs:145, where B's FSM.4.cs:401 gives a
        // fit-to-content panel state its bounds; A's first-commit Rect.ExtendToOrigin).
        [Fact]
        public void AFitToContentStateReachesFromTheOrigin()
        {
            var bounds = new DrxM.prxs(10d, 20d, 30d, 40d).Yc77();
            Assert.Equal(new[] { 0d, 0d, 40d, 60d }, new[] { bounds.X, bounds.Y, bounds.Width, bounds.Height });
        }

        // bc7r is Sanitize, every component rounded down (A's zA5k at lggG.cs:73, C's mWMf at YG8.cs:59, where B's
        // nAg.cs:63 has bc7r for the same 96 x 20 hint area).
        [Fact]
        public void WholeUnitsRoundEveryComponentDown()
        {
            var hint = new DrxM.prxs(10.6, 20.3, 96.5, 20.7).bc7r();
            Assert.Equal(new[] { 10d, 20d, 96d, 20d }, new[] { hint.X, hint.Y, hint.Width, hint.Height });
        }
    }
}
