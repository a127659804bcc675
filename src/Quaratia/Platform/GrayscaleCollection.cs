/*
 * A fixed palette without drag and drop. It holds eight equal-channel grays first, then the
 * Standard colors blended with WnfR at 0.5, then the Standard colors unchanged, then the Standard
 * colors blended with Black at 0.333.
 */
using System.Collections.Generic;

namespace Quaratia.Platform
{
    public partial class AxColorPalette
    {
        public class GrayscaleCollection : AxColorPalette
        {
            public GrayscaleCollection(rbg.abS backgroundFill)
                : base(backgroundFill, false)
            {
                _allowDragDrop = false;

                _fills = new System.Collections.Generic.List<GrVi.drVX>();

                foreach (int i in new int[] { 0, 51, 85, 127, 170, 215, 242, 255 })
                    _fills.Add(new Mrn8.Xrna(XrKJ.WrKo.inQj(i, i, i))); 

                foreach (var note in Standard)         
                    _fills.Add(new Mrn8.Xrna(note.unQJ(XrKJ.WrKo.WnfR(), 0.5)));        

                foreach (var note in Standard)
                    _fills.Add(new Mrn8.Xrna(note));

                foreach (var note in Standard)
                    _fills.Add(new Mrn8.Xrna(note.unQJ(XrKJ.WrKo.Black, 0.333)));                         

                // 4 rows of 8 hold exactly the 32 fills added above, so none are truncated.
                _rows = 4;
                _columns = 8;
                _calculateInitialRects();
            }
        }
    }
}
