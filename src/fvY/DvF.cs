using System.Collections.Generic;

namespace fvY
{
    /// <summary>
    /// What the theme needs to draw a button group (build A holds it as OUIl.hUIK): the common
    /// control description and, for the visible buttons in group order, their widths and states.
    /// </summary>
    public class DvF : WvJ.yvk
    {
        private IEnumerable<double> widths = new List<double>();

        private IEnumerable<Quaratia.Platform.ControlState> states = new List<Quaratia.Platform.ControlState>();

        private nxAg.NxAU fill;

        private int focusedIndex = -1;

        private int activeIndex = -1;

        private bool noFill;

        private bool segmented;

        /// <summary>In the adaptive bar, whether edits apply to every adaptive view.</summary>
        public bool EditAllAdaptive { get; set; }

        public IEnumerable<double> AvZV() { return widths; }

        public IEnumerable<Quaratia.Platform.ControlState> RvZ5() { return states; }

        /// <summary>The fill of a hot segment outside tabs and segmented groups.</summary>
        public nxAg.NxAU KvCT() { return fill; }

        /// <summary>The segment that shows the focus marker, or -1.</summary>
        public int KvZr() { return focusedIndex; }

        /// <summary>The segment drawn as the active one, or -1.</summary>
        public int cvZA() { return activeIndex; }

        /// <summary>True when no segment is filled.</summary>
        public bool PvCh() { return noFill; }

        /// <summary>True when the group is drawn as a segmented control with frame and separators.</summary>
        public bool evZz() { return segmented; }
    }
}
