using System.Collections.Generic;
using MelsaVan.Models.Grid;

namespace QuaratiaRP.Ui
{
    /// <summary>
    /// The grid panel under the name the readable callers use: build C's grid of controls
    /// (GridTrackSizeList), with its members under readable names.
    /// </summary>
    public class GridPanel : GridTrackSizeList
    {
        public void SetRows(IEnumerable<GridTrackSize> sizes)
        {
            nshJ(sizes);
        }

        public void SetColumns(IEnumerable<GridTrackSize> sizes)
        {
            Oshq(sizes);
        }

        /// <summary>The space between neighbouring cells.</summary>
        public void SetSpacing(double value)
        {
            eshP(value);
        }

        /// <summary>Adds the controls in order, filling the cells row by row.</summary>
        public void AddRange(GnV.JnP[] controls)
        {
            AddControls(controls);
        }
    }
}
