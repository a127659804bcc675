using Xunit;

namespace Quaratia.Tests
{
    // Build B's rect DrxM.prxs has the sentinels of build A's first-commit Geometry.Rect and build C's Qxqy at the
    // same sites: Pc7C is the empty rect (0, 0, 0, 0) (C's rWyH at RMZ.12.cs:164 where B's HQ4.12.cs:310 has Pc7C),
    // tc7z the NaN rect (C's BWy2 at RMZ.2.cs:121 and PathSegment.2.cs:5, A's MA4k), Mc7t the largest rect (C's PWyV
    // at rQC.cs:223 and qMR.cs:67 where B's eVh.cs:100 and WQs.cs:36 have Mc7t).
    public class RectSentinelsBuildBTests
    {
        // Sc7D is every component NaN (C's LWyC, A's xA4n at RMZ.2.cs:141 / Mc1u.2.cs:154 where HQ4.2.cs:159 has
        // Sc7D); Kc7H any NaN (C's jWyl, A's PA4f at xxAf.cs:1637 / aAet.cs:1755 where ErKC.cs:1607 has Kc7H).
        [Fact]
        public void TheNoBoundsRectIsTheNaNRect()
        {
            var oneNaN = new DrxM.prxs(5d, 5d, double.NaN, 10d);
            Assert.True(DrxM.prxs.tc7z.Sc7D());
            Assert.True(double.IsNaN(DrxM.prxs.tc7z.X));
            Assert.False(oneNaN.Sc7D());
            Assert.True(oneNaN.Kc7H());
            Assert.False(new DrxM.prxs(0d, 0d, -1d, -1d).Kc7H());
        }

        // jc7M is C's aWyE (equal to the empty rect) at the ruler's tick colour (JSw.cs:110 where B's DBA.cs:133
        // and Node.Graphics.cs:152 have jc7M).
        [Fact]
        public void TheEmptyRectIsTheZeroRect()
        {
            Assert.True(DrxM.prxs.Pc7C.jc7M());
            Assert.True(new DrxM.prxs(0d, 0d, 0d, 0d).jc7M());
            Assert.False(new DrxM.prxs(0d, 5d, 100d, 20d).jc7M());
        }

        [Fact]
        public void TheLargestRectMeetsAnyHeader()
        {
            Assert.True(new DrxM.prxs(5000d, -3000d, 10d, 10d).EFWK(DrxM.prxs.Mc7t));
            Assert.False(double.IsInfinity(DrxM.prxs.Mc7t.Right));
        }

        // IsEmpty is A's first-commit Rect.IsEmpty(both) (Rect.cs:303): either side within 1e-05 of zero, or with both
        // set both sides (B's SliceOverlay.cs:247 leaves a zero-size slice area unhandled).
        [Fact]
        public void AZeroSizedAreaIsEmptyAndANegativeOneIsNot()
        {
            Assert.True(new DrxM.prxs(3d, 4d, 0d, 0d).IsEmpty(true));
            Assert.False(new DrxM.prxs(3d, 4d, 0d, 5d).IsEmpty(true));
            Assert.True(new DrxM.prxs(3d, 4d, 1e-07, 5d).IsEmpty(false));
            Assert.False(new DrxM.prxs(3d, 4d, -2d, 5d).IsEmpty(false));
        }

        // gc7Z is the area, width times height, as A's Rect.Area (IA4t at jqIl.cs:967, C's pWy1 at Fxjf.cs:1027, where
        // B's UrvC.cs:870 has gc7Z): the NaN rect has no number for it (B's NRt.cs:575 then takes the bounds as too large).
        [Fact]
        public void TheNaNRectHasNoArea()
        {
            Assert.True(double.IsNaN(DrxM.prxs.tc7z.gc7Z()));
            Assert.Equal(200d, new DrxM.prxs(1d, 2d, 10d, 20d).gc7Z());
        }
    }
}
