/*
 * Lays out content cells along one axis of a grid definition, picked by the constructor flag,
 * between a leading and a trailing splitter that derived classes create. The constructor fixes the
 * axis, the cell list and the Row or Column property that each operation reads to map a control to
 * its cell. Insertion keeps content off both end positions and may add a TSplitter beside it. nFrK
 * removes a control with one adjacent splitter, or passes the request to xYQN().
 */
using System;
using System.Collections.Generic;

using Cell = MC3.WCq<Qw3.kwG>.Trhu;

namespace SplitGrids {
    public abstract class SplitGrid<TSplitter> : GridDefinitions.GridDefinition where TSplitter : fKQ.yKm {
        private readonly bool vertical;
        private readonly QwD.Pair<int> indexProperty;
        private readonly List<Cell> cells;

        /// <summary>
        /// Called from the base constructor through InitializeSplitters, so overrides run before
        /// the derived constructor body and cannot rely on state it sets.
        /// </summary>
        public abstract fKQ.yKm CreateLeadingSplitter();
        public abstract fKQ.yKm CreateTrailingSplitter();

        public bool Vertical {
            get {
                return vertical;
            }
        }

        public QwD.Pair<int> IndexProperty {
            get {
                return indexProperty;
            }
        }

        protected List<Cell> Cells {
            get {
                return cells;
            }
        }

        public IEnumerable<Qw3.kwG> Splitters {
            get {
                return FHt.jHD.Y2Eo<Qw3.kwG>(FYQI(), typeof(TSplitter));
            }
        }

        public SplitGrid(bool vertical) {
            this.vertical = vertical;
            // The cross axis gets a single Star entry here; InitializeSplitters passes the
            // splitter sizes to the other call for the same orientation.
            if (Vertical) {
                CYrC(new List<GridSizing.GridSize> { GridSizing.GridSize.Star });
                indexProperty = GridCells.GridCellArea.Row;
                cells = IYjl;
            } else {
                qYrN(new List<GridSizing.GridSize> { GridSizing.GridSize.Star });
                indexProperty = GridCells.GridCellArea.Column;
                cells = Columns;
            }
            InitializeSplitters();
        }

        public void InitializeSplitters() {
            fKQ.yKm leading = CreateLeadingSplitter();
            fKQ.yKm trailing = CreateTrailingSplitter();
            if (Vertical) {
                qYrN(new List<GridSizing.GridSize> { leading.GridSize, trailing.GridSize });
            } else {
                CYrC(new List<GridSizing.GridSize> { leading.GridSize, trailing.GridSize });
            }
            LYU6(new Qw3.kwG[] { leading.XFrB(), trailing.XFrB() });
        }

        public void SetCellSize(Qw3.kwG control, GridSizing.GridSize size, bool suspendLayout = true) {
            using (cYUy(suspendLayout)) {
                // The control's Row or Column value picks the cell, so it must already hold a
                // valid index into Cells.
                int index = Quaratia.Platform.Controls.ControlExtensions.GetProperty<int>(control, IndexProperty);
                Cells[index].GridSize = size;
            }
        }

        public void SwapCells(int first, int second, bool relayout = true) {
            FHt.jHD.U2ef<Cell>(Cells, first, second);
            // After the swap Cells[second] holds the cell that was at first, so its controls are
            // renumbered to second; swapping 1 and 3 gives the old cell 1's controls the value 3.
            foreach (Qw3.kwG control in Cells[second].zcCe) {
                Quaratia.Platform.Controls.ControlExtensions.SetProperty<int>(control, IndexProperty, second);
            }
            foreach (Qw3.kwG control in Cells[first].zcCe) {
                Quaratia.Platform.Controls.ControlExtensions.SetProperty<int>(control, IndexProperty, first);
            }
            // qYKA is swapped at the same two positions, keeping it aligned with Cells.
            FHt.jHD.U2ef<Qw3.kwG>(qYKA, first, second);
            if (relayout) {
                JYUA();
            }
        }

        protected void AppendCell(Qw3.kwG content, TSplitter splitter, bool suspendLayout = true, GridSizing.GridSize size = null) {
            InsertCellAt(FHt.jHD.Count(FYQI()), size ?? GridSizing.GridSize.Fit, content, splitter, suspendLayout);
        }

        protected void InsertCellAt(int index, GridSizing.GridSize size, Qw3.kwG content, TSplitter splitter, bool suspendLayout = true) {
            using (cYUy(suspendLayout)) {
                // Content never takes position 0 or the last position, so the end splitters stay
                // at the ends; with only those two, a count of 2 turns an append at 2 into index
                // 1.
                if (index == 0) {
                    index = index + 1;
                } else if (index == FHt.jHD.Count(FYQI())) {
                    index = index - 1;
                }
                tYrP(index, size, IndexProperty, new Qw3.kwG[] { content });

                // Stays -1, so no separator is added, when Splitters has at most one entry or no
                // branch below matches.
                int splitterIndex = -1;
                if (FHt.jHD.Count(Splitters) > 1) {
                    // Tracing the first append: with L, C, T after inserting at 1, the separator
                    // goes to 2, right after the new content.
                    if (index == 1) {
                        splitterIndex = index + 1;
                    } else if (index == FHt.jHD.Count(this) - 2) {
                        splitterIndex = index;
                    } else if (FHt.jHD.S21S<Qw3.kwG>(FYQI(), index - 1).GetType() != typeof(TSplitter)) {
                        splitterIndex = index;
                    } else if (FHt.jHD.S21S<Qw3.kwG>(FYQI(), index + 1).GetType() != typeof(TSplitter)) {
                        splitterIndex = index + 1;
                    }
                }

                if (splitterIndex != -1) {
                    tYrP(splitterIndex, splitter.GridSize, IndexProperty, new Qw3.kwG[] { splitter.XFrB() });
                }
            }
        }

        public override void nFrK(Qw3.kwG control) {
            // When CYQ4() is true only the base handling runs, with none of the splitter cleanup.
            if (CYQ4()) {
                base.nFrK(control);
                return;
            }

            using (cYUy(true)) {
                int index = Quaratia.Platform.Controls.ControlExtensions.GetProperty<int>(control, IndexProperty);
                // Removal comes first, so index-1 still holds the earlier neighbour and index now
                // holds the later one.
                rYrZ(index, IndexProperty);
                // The is test also matches subclasses, unlike the exact type checks in
                // InsertCellAt.
                if (control is TSplitter) {
                    return;
                }

                if (FHt.jHD.F2en<Qw3.kwG>(Splitters)) {
                    fKQ.yKm before = FHt.jHD.S21S<Qw3.kwG>(FYQI(), index - 1) as fKQ.yKm;
                    // A neighbour is removed only when NFre() is false, and at most one is
                    // removed, the earlier one checked first.
                    if (before != null && !before.NFre()) {
                        rYrZ(index - 1, IndexProperty);
                        return;
                    }
                    fKQ.yKm after = FHt.jHD.S21S<Qw3.kwG>(FYQI(), index) as fKQ.yKm;
                    if (after != null && !after.NFre()) {
                        rYrZ(index, IndexProperty);
                    }
                    return;
                }

                // Reached only when F2en on Splitters is false; the request goes to xYQN() with
                // this grid as the control, if it is non-null.
                Qw3.kwG parent = xYQN();
                if (parent != null) {
                    parent.nFrK(this);
                }
            }
        }
    }
}
