using G7N;
using irxv;
using Quaratia.Platform;
using Xunit;

namespace Quaratia.Tests
{
    // Drag and drop onto the canvas (the OLE drop target's drag-over and drop events, G7N.I7e): the pointer comes in
    // rounded to whole pixels, halves away from zero; a target that handles the drop in its own coordinates sees its
    // point only inside the scope it opens, and the effect it picks is what goes back to the dragging program.
    public class DropPointScopeTests
    {
        [Fact]
        public void ThePointIsRoundedAndATargetsOwnPointLastsOnlyForItsScope()
        {
            // The dragged data is carried along untouched; the drop target reads it, not the event.
            var args = new I7e(null, AxDragDropEffects.Copy | AxDragDropEffects.Move, AxDragDropEffects.None, new srxh(10.5, -2.5));
            Assert.Equal(new srxh(11, -3), args.Location);

            args.UqFf(AxDragDropEffects.Copy);
            using (args.EqFs(new srxh(1.25, 2)))
            {
                Assert.Equal(new srxh(1.25, 2), args.Location);
                using (args.EqFs(new srxh(-4, 0)))
                {
                    Assert.Equal(new srxh(-4, 0), args.Location);
                }
                Assert.Equal(new srxh(1.25, 2), args.Location);
            }
            Assert.Equal(new srxh(11, -3), args.Location);
            Assert.Equal(AxDragDropEffects.Copy, args.kqFK());
        }
    }
}
