using System;
using Xunit;

namespace Quaratia.Tests
{
    // Widget styles, fills (build C's stored fill LinearGradients.LinearGradientFill): two linear gradients are the
    // same only with the same angle and the same stops; as build B's first-commit twin LinearGradientFill.2.cs, a
    // gradient with another number of stops differs, whichever side it stands on.
    public class GradientFillComparisonTests
    {
        private class Package : gzw.qzn
        {
            public Package() : base(Guid.NewGuid(), Guid.NewGuid()) { }
            public override string TypeName => "Package";
        }

        [Fact]
        public void GradientsWithAnotherNumberOfStopsDiffer()
        {
            var owner = new Package();
            var twoStops = new LinearGradients.LinearGradientFill(owner, Guid.NewGuid()) { Angle = 90 };
            var threeStops = new LinearGradients.LinearGradientFill(owner, Guid.NewGuid()) { Angle = 90 };
            foreach (var fill in new[] { twoStops, threeStops })
            {
                fill.AddStop(new GradientStops.GradientStop(owner) { Position = 0f, Color = nxAg.NxAU.zm78(255, 0, 0, 0) });
                fill.AddStop(new GradientStops.GradientStop(owner) { Position = 0.5f, Color = nxAg.NxAU.zm78(255, 9, 9, 9) });
            }
            Assert.True(twoStops.IsSameAs(threeStops));

            threeStops.AddStop(new GradientStops.GradientStop(owner) { Position = 1f, Color = nxAg.NxAU.zm78(255, 255, 255, 255) });
            Assert.False(twoStops.IsSameAs(threeStops));
            Assert.False(threeStops.IsSameAs(twoStops));
        }
    }
}
