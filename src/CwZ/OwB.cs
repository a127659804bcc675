/*
 * Constructs a bwa<uWj> control whose uWj is built from the given value and the inverse of
 * visible, then sets a regular control size.
 */
using Quaratia.Platform;
using cwp;
using DfF;
using oWl;
using sWC;
using xwo;

namespace CwZ
{
    public class OwB : bwa<uWj>
    {
        public OwB(double value = double.MinValue, bool visible = true, LayoutAlignment alignment = LayoutAlignment.Center) : base(visible, alignment)
        {
            eY9U(new uWj(value, !visible));
            DY9L(ControlSize.Regular);
        }
    }
}
