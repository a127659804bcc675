using System;
using System.Collections.Generic;

namespace Quaratia.Components
{
    /// <summary>
    /// The method forms of ComboBox's properties and events that build A's callers use (they
    /// knew this class as tOxm.jOxd). Each one goes through the property or event it stands for.
    /// </summary>
    public partial class ComboBox
    {
        public int cOrm()
        {
            return SelectedIndex;
        }

        public void MOrh(int index)
        {
            SelectedIndex = index;
        }

        public XOFN.YOFg hOrQ()
        {
            return SelectedItem;
        }

        public void dOrf(XOFN.YOFg item)
        {
            SelectedItem = item;
        }

        public string gOra()
        {
            return SelectedText;
        }

        public void sOrk(string text)
        {
            SelectedText = text;
        }

        public void OOrb(Quaratia.Platform.ControlContext context)
        {
            ControlContext = context;
        }

        public void DOr8(Quaratia.Platform.ControlSize size)
        {
            ControlSize = size;
        }

        public void mOg6(int value)
        {
            MaxDropDownItems = value;
        }

        /// <summary>
        /// The field after MaxDropDownItems, which B's and C's twins keep as the list's maximum
        /// width (B's mWT.XYy3, C's QfZ.xs3o); CloudLibsPool sets it to 400 as LibrariesView does.
        /// </summary>
        public void pOg4(double value)
        {
            DropDownOffset = value;
        }

        /// <summary>The list's maximum width that pOg4 sets (cOxc reads it); zero or less means no limit.</summary>
        public double YOg5()
        {
            return DropDownOffset;
        }

        /// <summary>Replaces the items with one text item for each of texts.</summary>
        public void PONF(IEnumerable<string> texts)
        {
            AddItems(texts, true);
        }

        public void UOrc(IEnumerable<XOFN.YOFg> items)
        {
            AddItems(items);
        }

        public void nON7(EventHandler<B148.r144> handler)
        {
            SelectedItemChanged += handler;
        }
    }
}
