using Quaratia.Client.DiagramEditing;
using Xunit;

namespace Quaratia.Tests
{
    // Crop and slice an image (the crop/slice edit mode jSW.ISD and its toolbar nSe.qSK): a slice cuts along the
    // lines of its mode, both ways at once for BothSlices, and crop cuts nothing but shows the crop box; the
    // toolbar's "both" button is checked only for the exact BothSlices mode.
    public class CropSliceModesTests
    {
        [Fact]
        public void EachModeCutsAlongItsOwnLinesAndOnlyCropShowsTheCropBox()
        {
            Assert.Equal((false, true), Cuts(SliceType.Horizontal));
            Assert.Equal((true, false), Cuts(SliceType.Vertical));
            Assert.Equal((true, true), Cuts(SliceType.BothSlices));
            Assert.Equal((false, false), Cuts(SliceType.Crop));

            foreach (SliceType slice in new[] { SliceType.Horizontal, SliceType.Vertical, SliceType.BothSlices })
            {
                Assert.True(SliceTypeExtensions.Slice(slice));
                Assert.False(SliceTypeExtensions.Crop(slice));
            }
            Assert.False(SliceTypeExtensions.Slice(SliceType.Crop));
            Assert.True(SliceTypeExtensions.Crop(SliceType.Crop));

            Assert.True(SliceTypeExtensions.SliceBoth(SliceType.BothSlices));
            Assert.False(SliceTypeExtensions.SliceBoth(SliceType.Vertical));
        }

        // What ISD.Slice hands the editor: (cut vertically, cut horizontally); ISD shows the same lines.
        private static (bool, bool) Cuts(SliceType type)
        {
            return (SliceTypeExtensions.Vertical(type), SliceTypeExtensions.Horizontal(type));
        }
    }
}
