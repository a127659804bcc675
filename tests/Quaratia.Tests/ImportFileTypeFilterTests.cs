using System;
using System.Linq;
using Quaratia.Platform.Utilities;
using Xunit;

namespace Quaratia.Tests
{
    // Open and import dialogs (EnumFilter): the dialog's filter is built from name and pattern pairs, and the
    // allowed file extensions are read back from it, every pattern of an entry or the first one with its name.
    public class ImportFileTypeFilterTests
    {
        [Fact]
        public void EveryPatternGivesABareExtensionAndAnUnpairedFilterGivesNone()
        {
            var dialog = new OpenFileDialog();
            dialog.SetFilter("Images", "*.png;*.jpg", "Text", "*.txt");

            Assert.Equal("Images|*.png;*.jpg|Text|*.txt", dialog.Filter);
            Assert.Equal(new[] { "png", "jpg", "txt" }, dialog.FileExtensions.ToArray());
            Assert.Equal(new[] { Tuple.Create("Images", "png"), Tuple.Create("Text", "txt") }, dialog.NameAndExtensions.ToArray());

            // A name without its pattern makes the whole filter unusable rather than shifting the pairs.
            dialog.SetFilter("Images", "*.png", "Text");
            Assert.Empty(dialog.FileExtensions);
            Assert.Empty(dialog.NameAndExtensions);
        }
    }
}
