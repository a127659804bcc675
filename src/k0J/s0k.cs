namespace k0J
{
    /// <summary>
    /// The list with column headers (G0o.j0F) closed over the column header button E0c.G0B; its
    /// rows are stacks of cell controls. It has no side column and no second header row (build A:
    /// VUXB.cUXi).
    /// </summary>
    public class s0k : G0o.j0F<E0c.G0B>
    {
        protected override bool fC43()
        {
            return false;
        }

        protected override E0c.G0B eC4c(string text, double width, int index, G0o.j0F<E0c.G0B> owner, bool gridMode)
        {
            // Each call builds a new header, so no two columns share one.
            E0c.G0B header = new E0c.G0B();
            header.esGr(false);
            header.Qs8T(false);
            header.Text = text;
            header.MinimumWidth = width;
            header.PsvH(owner);
            header.hsv5(20d);
            // The text is drawn 3 in from the edge in grid mode and 11 otherwise.
            header.jsvN(gridMode ? 3d : 11d);
            header.Font = norratra.HtN.Current.OvNJ();
            return header;
        }

        protected override GnV.JnP cC4O(double size, int index)
        {
            return null;
        }

        /// <summary>
        /// Cells of the second header row are asked for only while fC43 holds, which it never does
        /// here.
        /// </summary>
        protected override GnV.JnP xC4m(double size, int column)
        {
            return null;
        }

        /// <summary>With no second header row there is nothing of its own to paint.</summary>
        protected override void IC48(object sender, rvy.pvb e)
        {
        }

        /// <summary>
        /// Gives every column the same whole width so that together they fill the visible width of
        /// the rows less their item padding; the last column takes what the rounding leaves (build
        /// A: hUXG.TUXY.XUXE, build B: ACY.DistributeColumnWidths). Widths stay as they are when
        /// each column would be 30 or narrower; the layout is refreshed either way.
        /// </summary>
        public void UpdateColumnSizes()
        {
            int count = Columns.Count;
            double available = Hsyk().psgQ().Width - Hsyk().ListPadding.Width;
            double columnWidth = System.Math.Floor(available / count);
            if (columnWidth <= 30d)
            {
                UpdateLayout();
                return;
            }
            double[] widths = new double[count];
            for (int index = 0; index < count; index++)
            {
                widths[index] = index == count - 1 ? available - (count - 1) * columnWidth : columnWidth;
            }
            PsMy(widths);
            UpdateLayout();
        }
    }
}
