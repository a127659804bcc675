using Quaratia.DocumentModel.Printing;
using Quaratia.DocumentModel.Settings;
using Xunit;

namespace Quaratia.Tests
{
    // Page setup: the margins, paper, paper source, orientation and scaling are saved with the document and read back.
    public class PageSetupSaveLoadTests
    {
        [Fact]
        public void EverySettingComesBackFromTheStoredData()
        {
            var setup = new PrintSetup(null);
            setup.SetMargins(new PrintSetup.Margins { Left = 10, Right = 20, Top = 30, Bottom = 40 });
            var paper = new PrintSetup.PaperSize { Width = 827, Height = 1169 };
            paper.SetKind(9);
            paper.SetName("A4");
            setup.SetPaperSize(paper);
            var source = new PrintSetup.PaperSource();
            source.SetKind(7);
            source.SetName("Tray 2");
            setup.SetPaperSource(source);
            setup.Landscape = true;
            setup.SetScale(75);
            setup.SetScaleType(PrintScaleType.FitToWidth);

            var data = new Wzu.ezq(setup.EmsJ(), setup.TypeName);
            setup.AttachStoredData(data);
            setup.CommitObjectData();

            var loaded = new PrintSetup(null, setup.EmsJ());
            loaded.AttachStoredData(data);
            loaded.LoadObjectData();

            var margins = loaded.GetMargins();
            Assert.Equal((10, 20, 30, 40), (margins.Left, margins.Right, margins.Top, margins.Bottom));
            Assert.Equal((827, 1169, 9, "A4"), (loaded.GetPaperSize().Width, loaded.GetPaperSize().Height, loaded.GetPaperSize().GetKind(), loaded.GetPaperSize().GetName()));
            Assert.Equal((7, "Tray 2"), (loaded.GetPaperSource().GetKind(), loaded.GetPaperSource().GetName()));
            Assert.True(loaded.Landscape);
            Assert.Equal(75, loaded.GetScale());
            Assert.Equal(PrintScaleType.FitToWidth, loaded.GetScaleType());
        }
    }
}
