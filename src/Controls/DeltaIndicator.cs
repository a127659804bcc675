/*
 * Reports the identifier of the assigned item, or an empty Guid when no item is set, and draws a
 * 13-by-13 glyph only when visible and only for index zero.
 */
using Quaratia.Client.ToolBoxes.Components;
using System;

namespace Controls
{
    public class DeltaIndicator : fD0.rDe
    {
        private bool isMarked;
        private qsM.MsA client;
        private byyy.NyyI item;

        public bool IsMarked { get => isMarked; set => isMarked = value; }

        public virtual qsM.MsA Client { get => client; set => client = value; }

        public byyy.NyyI Item { get => item; set => item = value; }

        public override Guid XLZw() => Item != null ? Item.bORZ() : Guid.Empty;

        public override void hLZh(xAkU.PAk1 graphics, int index, bool visible, int selectedIndex)
        {
            if (visible == false) return;
            if (index != 0) return;

            // The last argument is true only when the selected index is also zero, since only
            // index zero gets this far.
            gUig.yUir.Current.pUBX(graphics, new global::Geometry.Rect(0d, 0d, 13d, 13d), selectedIndex == index);
        }
    }
}
