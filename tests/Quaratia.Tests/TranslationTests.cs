using System.IO;
using Quaratia.Localization;
using Xunit;

namespace Quaratia.Tests
{
    // Translation: build C's lookup (hVv.VV2) reads through the translation table of Localizer.
    public class TranslationTests
    {
        [Fact]
        public void ATextWithNoEntryStaysAsItIs()
        {
            Assert.Equal("Open", hVv.VV2.DT1g("Open"));
            Assert.Equal("Page 3", hVv.VV2.IT1i("Page {0}", 3));
        }

        [Fact]
        public void AnEntryLineWithTwoSeparatorsFailsTheWholeTable()
        {
            // The separator is one of the program's hidden strings.
            string separator = wxDc.FxDB.bJku(236674);
            string path = Path.GetTempFileName();
            File.WriteAllLines(path, new[] { "a " + separator + " b " + separator + " c" });

            Assert.Null(Localizer.ReadTranslations(path, out string error));
            Assert.NotNull(error);
            Assert.Empty(Localizer.ReadTranslations(path + ".missing", out error));
            Assert.Null(error);
            File.Delete(path);
        }
    }
}
