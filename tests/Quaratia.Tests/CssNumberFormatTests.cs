using System;
using System.Globalization;
using System.Threading;
using nxAg;
using Xunit;

namespace Quaratia.Tests
{
    // Generate HTML prototype, the CSS writer (build C's Quaratia.Rapid.Exporting.CssStyleConverter): a pinned panel's
    // offsets are rounded to four places and written with their unit, letter spacing as a plain number, sizes as
    // "{0}pt" and colours as rgba(); every number keeps '.' as its decimal mark whatever the user's culture, since a
    // ',' would split the CSS value.
    public class CssNumberFormatTests
    {
        [Fact]
        public void LengthsPointsAndColoursKeepADecimalPointUnderACommaCulture()
        {
            CultureInfo culture = Thread.CurrentThread.CurrentCulture;
            try
            {
                Thread.CurrentThread.CurrentCulture = new CultureInfo("de-DE");

                // The unit after the number is a hidden string, so only the number is checked.
                string margin = global::MelsaVan.StringExtensions.ToUnitString(
                    global::Shared.Numerics.NumberExtensions.Round(-12.345678, 4, MidpointRounding.AwayFromZero));
                Assert.StartsWith("-12.3457", margin);

                Assert.Equal("1.25", global::MelsaVan.StringExtensions.ToCultureString(1.25));
                Assert.Equal("10.5pt", global::MelsaVan.StringExtensions.FormatWith("{0}pt", new object[] { 10.5 }));

                NxAU faintRed = NxAU.zm78(51, 255, 0, 0);
                Assert.Equal("rgba(255,0,0,0.2)", global::MelsaVan.StringExtensions.FormatWith("rgba({0},{1},{2},{3})",
                    new object[] { faintRed.R, faintRed.OmoQ(), faintRed.B, faintRed.cmok() }));
            }
            finally
            {
                Thread.CurrentThread.CurrentCulture = culture;
            }
        }
    }
}
