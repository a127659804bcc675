/*
 * Arranges content as a grid split along one axis, with separators of type TSplitter between
 * panes. The constructor fixes the orientation and, with it, the axis property key and the band
 * list (Rows or Columns) used as tracks; after that, every lookup reads an item's track index
 * through that key. ApplyLayout places the two abstract panes. InsertPaneAt adds a pane and, where
 * needed, a splitter next to it. ALWB removes an item's track together with one adjacent
 * separator.
 */
using System;
using System.Collections.Generic;

namespace LayoutContainers
{
    public abstract class SplitLayout<TSplitter> : WUWq.GridDefinition where TSplitter : zeL.Neq
    {
        private readonly bool vertical;

        public bool Vertical => vertical;

        /// <summary>
        /// Property key holding each item's track index along the split axis; SetTrackSize and ALWB
        /// read it, and MoveTrack rewrites it.
        /// </summary>
        private readonly global::Prototype.Library.PropertyKey<int> axis;

        public global::Prototype.Library.PropertyKey<int> Axis()
        {
            return axis;
        }

        /// <summary>
        /// The same list object as Rows (vertical) or Columns (horizontal), so edits through
        /// Tracks() change the grid's bands directly.
        /// </summary>
        private readonly List<LUWj.GridLayoutPanel<XOFN.YOFg>.Band> tracks;

        protected List<LUWj.GridLayoutPanel<XOFN.YOFg>.Band> Tracks()
        {
            return tracks;
        }

        public abstract zeL.Neq FirstPane();

        public abstract zeL.Neq SecondPane();

        public IEnumerable<XOFN.YOFg> Splitters()
        {
            // Selects the items from mOsB() matching TSplitter via NVkO; InsertPaneAt and ALWB use
            // the result to decide whether splitters need adding or removing.
            return eVaz.mVap.NVkO<XOFN.YOFg>(mOsB(), typeof(TSplitter));
        }

        public SplitLayout(bool vertical)
        {
            this.vertical = vertical;
            if (Vertical)
            {
                // The single-entry list goes to the method that ApplyLayout later gives the two
                // pane sizes in the other orientation: vertical uses iUWR here and bUWD there,
                // horizontal the reverse.
                iUWR(new List<iU02.GridSize> { iU02.GridSize.PUWI });
                axis = eUWF.ConnectionSettings.gUWs;
                tracks = Rows;
            }
            else
            {
                bUWD(new List<iU02.GridSize> { iU02.GridSize.PUWI });
                axis = eUWF.ConnectionSettings.bUW9;
                tracks = Columns;
            }
            // FirstPane and SecondPane are abstract, so this runs the derived overrides before the
            // derived constructor body has executed.
            ApplyLayout();
        }

        public void ApplyLayout()
        {
            var first = FirstPane();
            var second = SecondPane();
            if (Vertical)
            {
                bUWD(new List<iU02.GridSize> { first.GridSize, second.GridSize });
            }
            else
            {
                iUWR(new List<iU02.GridSize> { first.GridSize, second.GridSize });
            }
            WOFX(new XOFN.YOFg[] { first.ALWi(), second.ALWi() });
        }

        public void SetTrackSize(XOFN.YOFg item, iU02.GridSize size, bool refresh = true)
        {
            using (VOFf(refresh))
            {
                // The item must already carry its track index under Axis(); an index outside
                // Tracks() makes the List indexer throw.
                int index = global::Prototype.Library.Core.ControlExtensions.GetValue<int>(item, Axis());
                Tracks()[index].GridSize = size;
            }
        }

        public void MoveTrack(int from, int to, bool refresh = true)
        {
            // After uVD0 reorders the bands, only the controls in the bands at from and to get
            // their axis value rewritten, e.g. from=1, to=3 stamps 3 then 1.
            eVaz.mVap.uVD0<LUWj.GridLayoutPanel<XOFN.YOFg>.Band>(Tracks(), from, to);
            foreach (var item in Tracks()[to].Controls)
            {
                global::Prototype.Library.Core.ControlExtensions.SetValue<int>(item, Axis(), to);
            }
            foreach (var item in Tracks()[from].Controls)
            {
                global::Prototype.Library.Core.ControlExtensions.SetValue<int>(item, Axis(), from);
            }
            // EOjW gets the same reorder, keeping it in step with Tracks().
            eVaz.mVap.uVD0<XOFN.YOFg>(EOjW, from, to);
            if (refresh)
            {
                bOFW();
            }
        }

        protected void InsertPane(XOFN.YOFg item, TSplitter splitter, bool refresh = true, iU02.GridSize size = null)
        {
            var count = eVaz.mVap.Count(mOsB());
            var trackSize = size;
            // A null size falls back to VUWy, so InsertPane can be called without a size.
            if (size == null)
            {
                trackSize = iU02.GridSize.VUWy;
            }
            InsertPaneAt(count, trackSize, item, splitter, refresh);
        }

        protected void InsertPaneAt(int index, iU02.GridSize size, XOFN.YOFg item, TSplitter splitter, bool refresh = true)
        {
            using (VOFf(refresh))
            {
                // Position 0 is bumped to 1 and position Count is pulled back to Count-1, so with
                // three items a request for 0 lands at 1 and one for 3 lands at 2.
                if (index == 0)
                {
                    index = index + 1;
                }
                else if (index == eVaz.mVap.Count(mOsB()))
                {
                    index = index - 1;
                }
                bUWn(index, size, Axis(), new XOFN.YOFg[] { item });

                int splitterIndex = -1;
                // Counted after the pane is inserted. At index 1 the splitter goes after the pane;
                // otherwise it goes before it, or after it when only the following item is not a
                // TSplitter.
                if (eVaz.mVap.Count(Splitters()) > 1)
                {
                    if (index == 1)
                    {
                        splitterIndex = index + 1;
                    }
                    else if (index == eVaz.mVap.Count(this) - 2)
                    {
                        splitterIndex = index;
                    }
                    else if (eVaz.mVap.yVRs<XOFN.YOFg>(mOsB(), index - 1).GetType() != typeof(TSplitter))
                    {
                        splitterIndex = index;
                    }
                    else if (eVaz.mVap.yVRs<XOFN.YOFg>(mOsB(), index + 1).GetType() != typeof(TSplitter))
                    {
                        splitterIndex = index + 1;
                    }
                }
                // Stays -1 when no case matched, and then no splitter is added.
                if (splitterIndex != -1)
                {
                    bUWn(splitterIndex, splitter.GridSize, Axis(), new XOFN.YOFg[] { splitter.ALWi() });
                }
            }
        }

        public override void ALWB(XOFN.YOFg item)
        {
            // When xOsn() is true, removal is left entirely to the base class.
            if (xOsn())
            {
                base.ALWB(item);
                return;
            }
            using (VOFf(true))
            {
                var index = global::Prototype.Library.Core.ControlExtensions.GetValue<int>(item, Axis());
                // Removes the item's own track first; a removed splitter needs no further cleanup.
                YUWv(index, Axis());
                if (item is TSplitter)
                {
                    return;
                }
                if (eVaz.mVap.yV7Q<XOFN.YOFg>(Splitters()))
                {
                    // Only one neighbour is removed: the item at index-1 if xLWF() is false for
                    // it, otherwise the item now at index under the same test.
                    var previous = eVaz.mVap.yVRs<XOFN.YOFg>(mOsB(), index - 1) as zeL.Neq;
                    if (previous != null && !previous.xLWF())
                    {
                        YUWv(index - 1, Axis());
                        return;
                    }
                    var next = eVaz.mVap.yVRs<XOFN.YOFg>(mOsB(), index) as zeL.Neq;
                    if (next != null && !next.xLWF())
                    {
                        YUWv(index, Axis());
                    }
                }
                else
                {
                    // With the yV7Q test on Splitters() false, the parent from vO9I is asked to
                    // remove this layout; without a parent, nothing further happens.
                    var parent = vO9I();
                    if (parent != null)
                    {
                        parent.ALWB(this);
                    }
                }
            }
        }
    }
}
