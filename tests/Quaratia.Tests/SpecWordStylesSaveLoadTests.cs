using goT;
using Xunit;

namespace Quaratia.Tests
{
    // Generate specification (.docx): the Word style names and the "rows may break across pages" option are
    // saved with the document and read back; a file older than 6.0 holds no options, so theirs stay at the defaults.
    public class SpecWordStylesSaveLoadTests
    {
        private static RoG SaveAndLoad(RoG styles, fXY.SXF fileVersion)
        {
            var data = new Wzu.ezq(new zzz.yzm(null, fileVersion), styles);
            styles.AttachStoredData(data);
            styles.CommitObjectData();

            var loaded = new RoG(null, styles.EmsJ());
            loaded.AttachStoredData(data);
            loaded.LoadObjectData();
            return loaded;
        }

        [Fact]
        public void StyleNamesComeBackAndTheOptionsOnlyFromA60OrNewerFile()
        {
            var styles = new RoG(null);
            styles.y0Dx("Spec Heading 1");
            styles.m0DQ("Spec Heading 4");
            styles.I0Dc("Spec Body");
            styles.l0Dn(true);
            styles.P0D6(false);

            RoG current = SaveAndLoad(styles, new fXY.SXF(10, 0, 1, 0));
            Assert.Equal(("Spec Heading 1", "Spec Heading 4", "Spec Body"), (current.T0DR(), current.b0DK(), current.K0De()));
            Assert.Equal((true, false), (current.Y0DS(), current.w0DY()));

            RoG old = SaveAndLoad(styles, new fXY.SXF(5, 5, 0, 0));
            Assert.Equal(("Spec Heading 1", "Spec Body"), (old.T0DR(), old.K0De()));
            Assert.Equal((false, true), (old.Y0DS(), old.w0DY()));
        }
    }
}
