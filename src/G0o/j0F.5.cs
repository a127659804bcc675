/*
 * Tracks a grid selection as a list of rectangles plus an anchor cell, and turns it into a cell
 * mask, row and column lists, and corner outlines. UxCo keeps the rectangles as BxCk values.
 * AddCell starts a new one-cell rectangle and sets the anchor, ExtendTo reshapes only the newest
 * rectangle to span from that anchor to a given cell, and Clear resets everything. GetMask merges
 * all rectangles into one boolean grid, and Outlines scans that grid row by row, splicing each
 * selected cell's four corners into outlines already built through MergeCell. AddCell, ExtendTo
 * and Clear raise SelectionChanged; RemoveColumn does not.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Quaratia.Platform;
using global::MelsaVan.Models.Grid;
using Gnl;
using Q0N;
using oP8;

namespace G0o
{
    public abstract partial class j0F<j0Y> : GridTrackSizeList where j0Y : Unr, D03
    {
        /// <summary>
        /// Names one corner of one cell: Row and Column pick the cell and Position picks which of
        /// its corners, and an outline is an ordered list of these.
        /// </summary>
        public struct CellCorner
        {
            public Position Position { get; }
            public int Row { get; }
            public int Column { get; }

            public CellCorner(int row, int col, Position pos)
            {
                Row = row;
                Column = col;
                Position = pos;
            }
        }

        private partial struct BxCk
        {
            /// <summary>
            /// Parameters run clockwise from the top, so callers pass (top, right, bottom, left)
            /// rather than two corner points; ExtendTo depends on that order.
            /// </summary>
            public BxCk(int t, int r, int b, int l)
            {
                Top = t;
                Right = r;
                Bottom = b;
                Left = l;
            }

            /// <summary>
            /// Grows this rectangle to the smallest one covering both; GetMask uses it to find the
            /// bounding box of the whole selection.
            /// </summary>
            public void Include(BxCk other)
            {
                Top = Math.Min(other.Top, Top);
                Bottom = Math.Max(other.Bottom, Bottom);
                Left = Math.Min(other.Left, Left);
                Right = Math.Max(other.Right, Right);
            }

            /// <summary>
            /// Only a rectangle whose Left..Right span contains col changes, and only by pulling
            /// Right in by one; e.g. Left 2, Right 5 with col 3 becomes Left 2, Right 4. A
            /// one-column rectangle at col ends with Right one less than Left.
            /// </summary>
            public void RemoveColumn(int col)
            {
                if (Left > col)
                {
                    return;
                }

                if (Right < col)
                {
                    return;
                }

                Right = Right - 1;
            }
        }

        public partial class UxCo
        {
            /// <summary>
            /// Rectangles in the order they were started; the last one is the one ExtendTo replaces
            /// and Extent reads.
            /// </summary>
            private List<BxCk> ranges;
            private readonly rVz.qVm selectionChanged;
            /// <summary>
            /// Anchor cell as (row, column), set to (-1, -1) by Clear; ExtendTo measures from it
            /// but never moves it.
            /// </summary>
            private ValueTypes.ValuePair<int, int> selected;
            public event EventHandler SelectionChanged
            {
                add { selectionChanged.Add(value, true); }
                remove { selectionChanged.Remove(value); }
            }
            public ValueTypes.ValuePair<int, int> Selected
            {
                get { return selected; }
                private set { selected = value; }
            }
            /// <summary>
            /// Text for the exception ExtendTo throws when there is no rectangle to extend.
            /// </summary>
            public string EmptySelectionMessage;

            public UxCo()
            {
                selectionChanged = new rVz.qVm();
                ranges = new List<BxCk>();
            }

            private void RaiseSelectionChanged()
            {
                selectionChanged.Raise(this, EventArgs.Empty);
            }

            /// <summary>
            /// BxCk is a struct, so copying the list through an array gives the clone its own
            /// rectangles that later edits here won't touch. The clone gets a fresh event object
            /// from its constructor, so subscribers and EmptySelectionMessage are not carried over.
            /// </summary>
            public UxCo Clone()
            {
                var r = new UxCo();
                BxCk[] a = new BxCk[ranges.Count];
                ranges.CopyTo(a);
                r.ranges = new List<BxCk>(a);
                r.Selected = new ValueTypes.ValuePair<int, int>(this.Selected.First, this.Selected.Second);
                return r;
            }

            public void Clear()
            {
                ranges.Clear();
                // (-1, -1) marks no anchor; listeners are told even if the selection was already
                // empty.
                Selected = new ValueTypes.ValuePair<int, int>(-1, -1);
                RaiseSelectionChanged();
            }

            /// <summary>
            /// Changes rectangles in place without raising SelectionChanged or touching the anchor;
            /// a rectangle that IsEmpty reports as empty after shrinking is dropped.
            /// </summary>
            public void RemoveColumn(int col)
            {
                // backwards to avoid issues with removal
                for (var i = ranges.Count - 1; i >= 0; i--)
                {
                    var range = ranges[i];
                    range.RemoveColumn(col);
                    if (range.IsEmpty)
                    {
                        ranges.RemoveAt(i);
                    }
                    else
                    {
                        // range is a copy of the struct, so the shrunk value must be written back
                        // or the change is lost.
                        ranges[i] = range;
                    }
                }
            }

            public void AddCell(int row, int col)
            {
                // Each call adds a rectangle even when the cell is already covered, so rectangles
                // may overlap; GetMask and the row and column lists handle overlaps.
                ranges.Add(new BxCk(row, col, row, col));
                Selected = new ValueTypes.ValuePair<int, int>(row, col);
                RaiseSelectionChanged();
            }

            public void ExtendTo(int row, int col)
            {
                if (!(ranges.Any<BxCk>()))
                {
                    // Without a started rectangle there is nothing to replace, so this fails
                    // instead of creating one.
                    throw new IndexOutOfRangeException(EmptySelectionMessage);
                }

                // Orders anchor and target into a proper rectangle in (top, right, bottom, left)
                // order; e.g. anchor (2, 5) extended to (4, 3) gives Top 2, Right 5, Bottom 4,
                // Left 3. Only the newest rectangle is replaced, so earlier ones stay as they
                // were.
                var last = new BxCk(Math.Min(row, Selected.First), Math.Max(col, Selected.Second),
                                   Math.Max(row, Selected.First), Math.Min(col, Selected.Second));

                ranges[ranges.Count - 1] = last;

                RaiseSelectionChanged();
            }

            /// <summary>
            /// Returns the corner of the newest rectangle opposite the anchor. With the rectangle
            /// above, Top equals anchor row 2 so Bottom 4 is taken, and Left 3 differs from anchor
            /// column 5 so Left is taken, giving (4, 3). A one-cell rectangle yields the anchor
            /// itself, and Last() throws when there are no rectangles.
            /// </summary>
            public ValueTypes.ValuePair<int, int> Extent
            {
                get
                {
                    var last = ranges.Last();
                    ValueTypes.ValuePair<int, int> r = default;
                    r.First = last.Top != Selected.First ? last.Top : last.Bottom;
                    r.Second = last.Left != Selected.Second ? last.Left : last.Right;
                    return r;
                }
            }

            /// <summary>
            /// Yields each rectangle as ((top, left), (bottom, right)) lazily, so changing the
            /// selection while enumerating makes the list enumerator throw.
            /// </summary>
            public IEnumerable<ValueTypes.ValuePair<ValueTypes.ValuePair<int, int>, ValueTypes.ValuePair<int, int>>> Bounds
            {
                get
                {
                    foreach (var bounds in ranges)
                    {
                        yield return new ValueTypes.ValuePair<ValueTypes.ValuePair<int, int>, ValueTypes.ValuePair<int, int>>(
                            new ValueTypes.ValuePair<int, int>(bounds.Top, bounds.Left),
                            new ValueTypes.ValuePair<int, int>(bounds.Bottom, bounds.Right));
                    }
                }
            }

            /// <summary>
            /// Builds one boolean grid over the bounding box of all rectangles, true wherever any
            /// rectangle covers the cell, with row and col giving the grid's top-left cell. E.g.
            /// rectangles at row 1, columns 1 to 2 and at row 3, column 2 give row 1, col 1, height
            /// 3, width 2, with true at [0,0], [0,1] and [2,1]. An empty selection gives a 0×0 grid
            /// and zeros.
            /// </summary>
            public bool[,] GetMask(out int row, out int col, out int height, out int width)
            {
                if (!this.ranges.Any<BxCk>())
                {
                    row = col = height = width = 0;
                    return new bool[0, 0];
                }

                // Starting from the first rectangle rather than a default one keeps the box from
                // being stretched to include (0, 0).
                var all = ranges.First();
                foreach (var bounds in ranges)
                {
                    all.Include(bounds);
                }

                height = all.Bottom - all.Top + 1;
                width = all.Right - all.Left + 1;

                var r = new bool[height, width];

                foreach (var bounds in ranges)
                {
                    // Offsets by the bounding box's Top and Left so rectangle cells map to the
                    // mask's zero-based indices; overlapping rectangles just set the same cells
                    // again.
                    for (var row2 = bounds.Top - all.Top;
                             row2 <= bounds.Bottom - all.Top;
                             row2++)
                    {
                        for (var col2 = bounds.Left - all.Left;
                                 col2 <= bounds.Right - all.Left;
                                 col2++)
                        {
                            r[row2, col2] = true;
                        }
                    }
                }

                row = all.Top;
                col = all.Left;

                return r;
            }

            /// <summary>
            /// Returns one list per outline of the selected area, each a closed loop of cell
            /// corners. Cells are visited top to bottom and left to right, so when a cell is added
            /// only its upper and left neighbours can already be part of an outline, which is what
            /// MergeCell checks for.
            /// </summary>
            public IEnumerable<List<CellCorner>> Outlines
            {
                get
                {
                    var r = new List<List<CellCorner>>();
                    if (!(this.ranges.Any<BxCk>()))
                    {
                        return r;
                    }

                    var selection = this.GetMask(out var minRow, out var minCol, out var rows,
                                                  out var cols);
                    for (var r2 = 0; r2 < rows; r2++)
                    {
                        for (var c = 0; c < cols; c++)
                        {
                            if (selection[r2, c])
                            {
                                // A lone cell's outline is its four corners in clockwise order:
                                // top-left, top-right, bottom-right, bottom-left.
                                List<CellCorner> seg = new List<CellCorner>();
                                seg.Add(new CellCorner(minRow + r2, minCol + c,
                                                             Position.TopLeft));
                                seg.Add(new CellCorner(minRow + r2, minCol + c,
                                                             Position.TopRight));
                                seg.Add(new CellCorner(minRow + r2, minCol + c,
                                                             Position.BottomRight));
                                seg.Add(new CellCorner(minRow + r2, minCol + c,
                                                             Position.BottomLeft));

                                var seg2 = seg;

                                bool used = false;
                                // Iterates over a copy because r gains and loses outlines inside
                                // the loop.
                                var list = new List<List<CellCorner>>(r);
                                foreach (var existing in list)
                                {
                                    (var p2seg, var p2Existing) = j0F<j0Y>.UxCo.MergeCell(
                                             r2 + minRow, c + minCol,
                                             existing,
                                             used ? seg2 : null
                                             );
                                    // Once the cell has joined one outline, used is true and that
                                    // merged outline goes in as seg2, so any later outline the
                                    // cell also touches is joined with it; the absorbed outline
                                    // leaves r and the result is carried on in seg2.
                                    if (p2seg != null)
                                    {
                                        used = true;
                                        r.Remove(existing);
                                        seg2 = p2seg;
                                    }
                                    // A second result is a separate outline split off during the
                                    // merge and is kept alongside the others.
                                    if (p2Existing != null)
                                    {
                                        r.Add(p2Existing);
                                    }
                                }

                                // Adds either the cell's own square, when it touched no outline,
                                // or the outline it was merged into.
                                r.Add(seg2);
                            }
                        }
                    }

                    return r;
                }
            }

            /// <summary>
            /// Walks seg cyclically, with its last corner as the first prev, copying corners into
            /// ns and splicing in corners of cell (r, c) where that cell borders seg. Returns
            /// (null, null) when nothing is spliced; otherwise the first item is the merged outline
            /// and the second, when not null, a separate outline cut off from it.
            /// </summary>
            private
                static
            (List<CellCorner>, List<CellCorner>)
                MergeCell(int r, int c, List<CellCorner> seg,
                       List<CellCorner> seg2)
            {
                List<CellCorner> newSeg2 = null, newExisting = null;

                var ns = new List<CellCorner>();
                var prev = seg.Last();
                CellCorner next;
                for (var i = 0; i < seg.Count; i++)
                {
                    next = seg[i];

                    // This branch handles the cell sitting in the column just right of next's cell
                    // on the same row.
                    if (G2e.a2K.jvxX(next.Position) &&
                        (!G2e.a2K.jvxX(prev.Position) || next.Column == prev.Column))
                    {
                        if (next.Row == r && (next.Column + 1) == c)
                        {
                            if (prev.Row == r)
                            {
                                // The cell already belongs to outline seg2, so seg2's corners are
                                // spliced in here to join both outlines into one.
                                if (seg2 != null)
                                {
                                    ns.RemoveAt(ns.Count - 1);
                                    ns.Add(new CellCorner(r, c,
                                                        Position.TopLeft));

                                    {
                                        var existingUsed = false;
                                        var i2 = 0;
                                        // Runs round seg2 from its start, beginning to copy after
                                        // a corner of cell (r, c) for which Hvxj holds and
                                        // stopping at the next corner of that cell for which it
                                        // doesn't; the loop ends only once such corners are met.
                                        for (;; i2 = (i2 + 1) % seg2.Count)
                                        {
                                            var existing = seg2[i2];
                                            if (existing.Row == r &&
                                                existing.Column == c)
                                            {
                                                if (G2e.a2K.Hvxj(existing.Position))
                                                {
                                                    existingUsed = true;
                                                    continue;
                                                }

                                                if (existingUsed)
                                                {
                                                    break;
                                                }
                                            }

                                            if (existingUsed)
                                            {
                                                ns.Add(existing);
                                            }
                                        }

                                    }

                                    next = new CellCorner(
                                                            r, c,
                                                            Position
                                                                .BottomRight);
                                }
                                else if (newSeg2 != null)
                                {
                                    // we already added a segment
                                    var ns2 = new List<CellCorner>();
                                    // The cell was already spliced into this outline earlier in
                                    // the walk, so meeting it again closes a loop; corners back to
                                    // the one at (r - 1, c) move out of ns into a separate outline
                                    // starting at the cell's top-left.
                                    ns2.Add(new CellCorner(r, c, Position.TopLeft));
                                    newExisting = ns2;
                                    ns.RemoveAt(ns.Count - 1);
                                    for (var i2 = i - 2;; i2--)
                                    {
                                        var existing = seg[i2];
                                        ns.RemoveAt(ns.Count - 1);
                                        if (existing.Row == r - 1 &&
                                            existing.Column == c)
                                        {
                                            break;
                                        }

                                        newExisting.Add(existing);
                                    }

                                    // Skips the following corner of seg, which the split has
                                    // replaced.
                                    next = seg[++i];
                                }
                                else
                                {
                                    // First splice from the left on the same row: the last copied
                                    // corner is replaced so the edge runs on to the cell's
                                    // top-right and then down to its bottom-right.
                                    ns.RemoveAt(ns.Count - 1);
                                    ns.Add(new CellCorner(
                                                        r, c,
                                                        Position
                                                            .TopRight));
                                    next = new CellCorner(
                                                        r, c,
                                                        Position
                                                            .BottomRight);
                                }
                            }
                            else
                            {
                                // prev is on another row, so a step is inserted, across the left
                                // neighbour's top-right to the new cell's top-right, then down its
                                // right side.
                                ns.Add(new CellCorner(r,
                                                            c - 1,
                                                            Position
                                                                .TopRight));
                                ns.Add(new CellCorner(
                                                            r, c,
                                                            Position
                                                                .TopRight));
                                next = new CellCorner(r, c,
                                                            Position
                                                                .BottomRight);
                            }

                            newSeg2 = ns;
                        }
                    }
                    else if (G2e.a2K.jvxX(prev.Position))
                    {
                        // This branch handles the cell in the row just below prev's cell, under an
                        // edge from prev to next that spans column c.
                        if (!G2e.a2K.jvxX(next.Position) || prev.Row == next.Row)
                        {
                            if ((prev.Row + 1) == r && c <= prev.Column &&
                                c >= next.Column)
                            {
                                // The edge is exactly this cell's width, so the outline simply
                                // drops down around the cell's bottom-right and bottom-left.
                                if (next.Column == c && prev.Column == c)
                                {
                                    ns.RemoveAt(ns.Count - 1);
                                    ns.Add(new CellCorner(
                                                            r, c, Position
                                                                .BottomRight));
                                    next = new CellCorner(
                                                            r, c,
                                                            Position
                                                                .BottomLeft);
                                }
                                else if (G2e.a2K.jvxX(next.Position) &&
                                         (next.Column + 1) == c)
                                {
                                    // The cell also sits right of next, so both contacts are
                                    // joined at once and i++ skips the corner of seg that follows.
                                    if (prev.Column == c)
                                    {
                                        ns.RemoveAt(ns.Count - 1);
                                    }
                                    else
                                    {
                                        ns.Add(new CellCorner(
                                                                r - 1, c,
                                                                Position
                                                                    .BottomRight));
                                    }

                                    next = new CellCorner(
                                                            r, c,
                                                            Position
                                                                .BottomRight);
                                    i++;
                                }
                                else if (prev.Column == c)
                                {
                                    // Column c is where the edge starts at prev, so prev is
                                    // replaced and the outline goes around the cell's bottom
                                    // before returning to row r - 1.
                                    ns.RemoveAt(ns.Count - 1);
                                    ns.Add(new CellCorner(
                                                            r, c,
                                                            Position
                                                                .BottomRight));
                                    ns.Add(new CellCorner(
                                                            r, c,
                                                            Position
                                                                .BottomLeft));
                                    ns.Add(new CellCorner(
                                                            r - 1, c,
                                                            Position
                                                                .BottomLeft));
                                }
                                else if (next.Column == c)
                                {
                                    // Column c is where the edge ends at next, so the outline
                                    // leaves row r - 1 and rejoins at the cell's bottom-left.
                                    ns.Add(new CellCorner(
                                                            r - 1, c,
                                                            Position
                                                                .BottomRight));
                                    ns.Add(new CellCorner(
                                                            r, c,
                                                            Position
                                                                .BottomRight));
                                    next = new CellCorner(
                                                            r, c,
                                                            Position
                                                                .BottomLeft);
                                }
                                else
                                {
                                    // Column c lies strictly inside the edge, so a full notch down
                                    // around the cell is inserted.
                                    ns.Add(new CellCorner(
                                                            r - 1, c,
                                                            Position
                                                                .BottomRight));
                                    ns.Add(new CellCorner(
                                                            r, c,
                                                            Position
                                                                .BottomRight));
                                    ns.Add(new CellCorner(
                                                            r, c,
                                                            Position
                                                                .BottomLeft));
                                    ns.Add(new CellCorner(r - 1,
                                                            c,
                                                            Position
                                                                .BottomLeft));
                                }

                                newSeg2 = ns;
                            }
                        }
                    }

                    // Every corner, original or replaced, is copied, and prev follows what was
                    // just written so the next step compares against the updated outline.
                    ns.Add(next);

                    prev = next;
                }

                return (newSeg2, newExisting);
            }

            /// <summary>
            /// Lists each column covered by any rectangle once, in first-seen order rather than
            /// sorted; e.g. columns 3 to 4 then 1 to 3 give [3, 4, 1, 2]. Contains is a linear
            /// scan, so cost grows with the square of the count.
            /// </summary>
            public List<int> SelectedColumns()
            {
                var all = new List<int>();
                foreach (var c in ranges)
                {
                    for (var c2 = c.Left; c2 <= c.Right; c2++)
                    {
                        if (!all.Contains(c2))
                        {
                            all.Add(c2);
                        }
                    }
                }
                return all;
            }

            /// <summary>
            /// Same as SelectedColumns, but over each rectangle's Top..Bottom rows.
            /// </summary>
            public List<int> SelectedRows()
            {
                var all = new List<int>();
                foreach (var c in ranges)
                {
                    for (var c2 = c.Top; c2 <= c.Bottom; c2++)
                    {
                        if (!all.Contains(c2))
                        {
                            all.Add(c2);
                        }
                    }
                }
                return all;
            }
        }
    }
}
