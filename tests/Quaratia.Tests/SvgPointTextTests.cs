using Rp.Core.Elements;
using Xunit;
using Vector2D = global::Geometry.Vector2D;

namespace Quaratia.Tests
{
    // Import SVG / XML vector content: path segments and the translate transform write their points in the fixed-culture form, as build A's twins do.
    public class SvgPointTextTests
    {
        // The format strings are the program's hidden strings; the test only passes them through.
        private static string Invariant(Vector2D p) => MelsaVan.StringExtensions.FormatWith(wxDc.FxDB.bJku(526674), p.X, p.Y);

        [Fact]
        public void ArcSegmentsAndTheTranslateTextUseTheFixedCulturePointForm()
        {
            var end = new Vector2D(1.5, -2.25);
            Assert.Equal(wxDc.FxDB.bJku(526240) + Invariant(end) + wxDc.FxDB.bJku(3272), new CircularArcParameters(end).Serialize());
            Assert.Equal(wxDc.FxDB.bJku(534292) + Invariant(end) + wxDc.FxDB.bJku(22070), bxaG.Qxa8.wWaF(end));
        }
    }
}
