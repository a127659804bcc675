using System.Collections.Generic;

namespace OUIl
{
    /// <summary>
    /// What the theme needs to draw a button group (build C: fvY.DvF): the common control
    /// description and, for the visible buttons in group order, their widths and states.
    /// </summary>
    public class hUIK : AUV7.yUVk
    {
        private KABK.fABu fill;

        private int focusedIndex = -1;

        private int activeIndex = -1;

        private bool noFill;

        private bool segmented;

        /// <summary>In the adaptive bar, whether edits apply to every adaptive view.</summary>
        public bool EditAllAdaptive { get; set; }

        /// <summary>Widths of the visible buttons, margins included.</summary>
        public IEnumerable<double> ButtonWidths { get; set; } = new List<double>();

        /// <summary>States of the visible buttons.</summary>
        public IEnumerable<Quaratia.Platform.ControlState> ButtonStates { get; set; } = new List<Quaratia.Platform.ControlState>();

        /// <summary>The fill of a hot segment outside tabs and segmented groups.</summary>
        public KABK.fABu MUyU() { return fill; }

        /// <summary>The segment that shows the focus marker, or -1.</summary>
        public int VUI2() { return focusedIndex; }

        /// <summary>The segment drawn as the active one, or -1.</summary>
        public int eUyx() { return activeIndex; }

        /// <summary>True when no segment is filled.</summary>
        public bool SUyI() { return noFill; }

        /// <summary>True when the group is drawn as a segmented control with frame and separators.</summary>
        public bool zUyN() { return segmented; }
    }
}
