using System;
using System.Collections.Generic;
using prxs = DrxM.prxs;

namespace r9L
{
    /// <summary>
    /// Manages snapping behaviors with the aim of matching other elements and/
    /// or page guides when dragging an element.
    /// </summary>
    public partial class u9t
    {
        /// <summary>
        /// The locations where the snapping routine should search for a given relative location during a drag operation.
        /// </summary>
        public enum SnappingLocation
        {
            /// <summary>
            /// Search the begin locations (Top, Left) for matches.
            /// </summary>
            Begin,

            /// <summary>
            /// Search the center locations for matches.
            /// </summary>
            Center,

            /// <summary>
            /// Search the end locations (Bottom, Right) for matches.
            /// </summary>
            End
        }

        private delegate void IndexHandler(int index);

        private delegate double OffsetAt(int index);

        /// <summary>
        /// A very large rectangle.
        /// </summary>
        public static readonly prxs iglZ = new prxs(-1e5, -1e5, 2e5, 2e5);

        /// <summary>
        /// Snap locations of left and right edges.
        /// </summary>
        private readonly List<SnapLine> xSnaps;

        /// <summary>
        /// Snap locations of horizontal centers.
        /// </summary>
        private readonly List<SnapLine> xCenterSnaps;

        /// <summary>
        /// Snap locations of top and bottom edges.
        /// </summary>
        private readonly List<SnapLine> ySnaps;

        /// <summary>
        /// Snap locations of vertical centers.
        /// </summary>
        private readonly List<SnapLine> yCenterSnaps;

        /// <summary>
        /// Left and right edge snap locations without those of copied elements.
        /// </summary>
        private List<SnapLine> xSnapsWithoutCopies;

        /// <summary>
        /// Horizontal center snap locations without those of copied elements.
        /// </summary>
        private List<SnapLine> xCenterSnapsWithoutCopies;

        /// <summary>
        /// Top and bottom edge snap locations without those of copied elements.
        /// </summary>
        private List<SnapLine> ySnapsWithoutCopies;

        /// <summary>
        /// Vertical center snap locations without those of copied elements.
        /// </summary>
        private List<SnapLine> yCenterSnapsWithoutCopies;

        /// <summary>
        /// Flag to indicate the horizontal snap collections need to be sorted.
        /// </summary>
        private bool xSnapsDirty;

        /// <summary>
        /// Flag to indicate the vertical snap collections need to be sorted.
        /// </summary>
        private bool ySnapsDirty;

        private bool deferSorting;

        private bool copyMode;

        /// <summary>
        /// The padding distance added beside left and right edges.
        /// </summary>
        public static double Hglb;

        /// <summary>
        /// The padding distance added beside top and bottom edges.
        /// </summary>
        public static double JglN;

        /// <summary>
        /// True if padded snap locations are added beside the edges.
        /// </summary>
        public static bool Ygl0;

        public u9t()
        {
            this.xSnaps = new List<SnapLine>();
            this.xCenterSnaps = new List<SnapLine>();
            this.ySnaps = new List<SnapLine>();
            this.yCenterSnaps = new List<SnapLine>();
        }

        private bool IsDeferringSort()
        {
            return this.deferSorting;
        }

        /// <summary>
        /// Setter of the deferral flag. Turning deferral off sorts any axis marked dirty while it
        /// was on. Turning it on, or setting the current value, does nothing else.
        /// </summary>
        private void ApplyDeferSorting(bool value)
        {
            if (this.deferSorting == value)
            {
                return;
            }
            this.deferSorting = value;
            if (this.deferSorting)
            {
                return;
            }
            if (this.xSnapsDirty)
            {
                this.SortXSnaps();
                this.xSnapsDirty = false;
            }
            if (this.ySnapsDirty)
            {
                this.SortYSnaps();
                this.ySnapsDirty = false;
            }
        }

        /// Wraps ApplyDeferSorting and the current flag in a DisposableAction from Set.
        /// Wraps ApplyDeferSorting and the current flag in a DisposableAction from Set.
        /// </summary>
        public Disposal.DisposableAction rgu8()
        {
            return Disposal.DisposableAction.Set(new sHu.JHH<bool>(this.ApplyDeferSorting), this.IsDeferringSort());
        }

        /// <summary>
        /// Sorting also rebuilds the copy-free lists. These are fresh lists, so any stored
        /// reference to an older list stays unsorted and stale.
        /// </summary>
        private void SortYSnaps()
        {
            this.ySnaps.Sort();
            this.ySnapsWithoutCopies = FHt.jHD.c2ed<SnapLine>(FHt.jHD.G2Em<SnapLine>(this.ySnaps, snap => !snap.IsCopy));
            this.yCenterSnaps.Sort();
            this.yCenterSnapsWithoutCopies = FHt.jHD.c2ed<SnapLine>(FHt.jHD.G2Em<SnapLine>(this.yCenterSnaps, snap => !snap.IsCopy));
        }

        private void SortXSnaps()
        {
            // SnapLine.CompareTo treats offsets within 1e-05 as equal, so the order among
            // near-equal lines is not defined by List.Sort.
            this.xSnaps.Sort();
            this.xSnapsWithoutCopies = FHt.jHD.c2ed<SnapLine>(FHt.jHD.G2Em<SnapLine>(this.xSnaps, snap => !snap.IsCopy));
            this.xCenterSnaps.Sort();
            this.xCenterSnapsWithoutCopies = FHt.jHD.c2ed<SnapLine>(FHt.jHD.G2Em<SnapLine>(this.xCenterSnaps, snap => !snap.IsCopy));
        }

        /// <summary>
        /// Gets or sets a value indicating whether snap locations of copied elements are used.
        /// </summary>
        /// <value>
        ///   <c>true</c> if copy; otherwise, <c>false</c>.
        /// </value>
        public bool Copy
        {
            get
            {
                return this.copyMode;
            }
            set
            {
                this.copyMode = value;
            }
        }

        /// <summary>
        /// Gets the active left and right edge snap collection.
        /// </summary>
        private List<SnapLine> ActiveXSnaps
        {
            get
            {
                if (this.Copy)
                {
                    return this.xSnaps;
                }
                return this.xSnapsWithoutCopies;
            }
        }

        /// <summary>
        /// Gets the active horizontal center snap collection.
        /// </summary>
        private List<SnapLine> ActiveXCenterSnaps
        {
            get
            {
                if (this.Copy)
                {
                    return this.xCenterSnaps;
                }
                return this.xCenterSnapsWithoutCopies;
            }
        }

        /// <summary>
        /// Gets the active top and bottom edge snap collection.
        /// </summary>
        private List<SnapLine> ActiveYSnaps
        {
            get
            {
                if (this.Copy)
                {
                    return this.ySnaps;
                }
                return this.ySnapsWithoutCopies;
            }
        }

        /// <summary>
        /// Gets the active vertical center snap collection.
        /// </summary>
        private List<SnapLine> ActiveYCenterSnaps
        {
            get
            {
                if (this.Copy)
                {
                    return this.yCenterSnaps;
                }
                return this.yCenterSnapsWithoutCopies;
            }
        }

        /// <summary>
        /// Initializes the edges for the page: its left edge and, for a page with a width, its right edge and center.
        /// </summary>
        /// <param name="size">The page size.</param>
        public void Oglr(xrnm.wrnp size)
        {
            // A zero-size rectangle at the origin gives the page's top-left lines. The right edge
            // and horizontal center are added only for a positive width.
            Add(new prxs(0.0, 0.0, 0.0, 0.0), false);
            if (size.Width > 0.0)
            {
                Add(new prxs(size.Width, 0.0, 0.0, 0.0), false);
                // The half width is floored before use.
                Add(new prxs(global::Utilities.Numerics.NumericExtensions.Floor(size.Width / 2.0), 0.0, 0.0, 0.0), false);
            }
        }

        /// <summary>
        /// Adds the specified rectangle of a widget who's snap locations should be available when using the snap
        /// function.  This overload is the most common.
        /// </summary>
        /// <param name="rect">The rectangle of the widget.</param>
        /// <param name="copy">Indicates if this snap is for a copied element.</param>
        public void Add(prxs rect, bool copy)
        {
            // The ±1e5 limits match the extent of iglZ, so only coordinates strictly inside it are
            // kept.
            AddXSnaps(rect, copy, true, -1e5, 1e5);
            AddYSnaps(rect, copy, true, -1e5, 1e5);
        }

        /// <summary>
        /// Adds the left, right and center snap locations of a rectangle.
        /// </summary>
        /// <param name="rect">The rectangle of the widget.</param>
        /// <param name="copy">Indicates if this snap is for a copied element.</param>
        /// <param name="center">Indicates if snap locations should be used for the center of the rectangle.</param>
        /// <param name="minCoord">The coordinate a snap location must be greater than to be added.</param>
        /// <param name="maxCoord">The coordinate a snap location must be less than to be added.</param>
        private void AddXSnaps(prxs rect, bool copy, bool center = true, double minCoord = -1e5, double maxCoord = 1e5)
        {
            double left = rect.Left;
            double right = rect.Right;
            // Bounds are exclusive: a coordinate exactly at minCoord or maxCoord is dropped.
            if (left > minCoord && left < maxCoord)
            {
                this.xSnaps.Add(new SnapLine(rect, SnapToLocation.Begin, left, copy));
            }
            if (right > minCoord && right < maxCoord)
            {
                this.xSnaps.Add(new SnapLine(rect, SnapToLocation.End, right, copy));
            }
            // Padded lines sit Hglb outside each edge. Example: left 50, right 80, Hglb 10 give
            // lines at 40 and 90.
            if (Ygl0)
            {
                double paddedLeft = left - Hglb;
                double paddedRight = right + Hglb;
                if (paddedLeft > minCoord && paddedLeft < maxCoord)
                {
                    this.xSnaps.Add(new SnapLine(rect, SnapToLocation.PaddedBegin, paddedLeft, copy));
                }
                if (paddedRight > minCoord && paddedRight < maxCoord)
                {
                    this.xSnaps.Add(new SnapLine(rect, SnapToLocation.PaddedEnd, paddedRight, copy));
                }
            }
            if (center)
            {
                // One center line per rectangle. Its position comes from that SnapLine
                // constructor, which takes only the rectangle and an axis flag.
                this.xCenterSnaps.Add(new SnapLine(rect, false, copy));
            }
            // Dirty is recorded only while deferring. Otherwise nothing here sorts or marks the
            // list.
            if (this.IsDeferringSort())
            {
                this.xSnapsDirty = true;
            }
        }

        /// <summary>
        /// Adds the top, bottom and center snap locations of a rectangle.
        /// </summary>
        /// <param name="rect">The rectangle of the widget.</param>
        /// <param name="copy">Indicates if this snap is for a copied element.</param>
        /// <param name="center">Indicates if snap locations should be used for the center of the rectangle.</param>
        /// <param name="minCoord">The coordinate a snap location must be greater than to be added.</param>
        /// <param name="maxCoord">The coordinate a snap location must be less than to be added.</param>
        private void AddYSnaps(prxs rect, bool copy, bool center = true, double minCoord = -1e5, double maxCoord = 1e5)
        {
            double top = rect.Top;
            double bottom = rect.Bottom;
            if (top > minCoord && top < maxCoord)
            {
                this.ySnaps.Add(new SnapLine(rect, SnapToLocation.Begin, top, copy));
            }
            if (bottom > minCoord && bottom < maxCoord)
            {
                this.ySnaps.Add(new SnapLine(rect, SnapToLocation.End, bottom, copy));
            }
            if (Ygl0)
            {
                // JglN is applied above the top and below the bottom. Example: top 20, JglN 5
                // gives a line at 15.
                double paddedTop = top - JglN;
                double paddedBottom = bottom + JglN;
                if (paddedTop > minCoord && paddedTop < maxCoord)
                {
                    this.ySnaps.Add(new SnapLine(rect, SnapToLocation.PaddedBegin, paddedTop, copy));
                }
                if (paddedBottom > minCoord && paddedBottom < maxCoord)
                {
                    this.ySnaps.Add(new SnapLine(rect, SnapToLocation.PaddedEnd, paddedBottom, copy));
                }
            }
            if (center)
            {
                this.yCenterSnaps.Add(new SnapLine(rect, true, copy));
            }
            if (this.IsDeferringSort())
            {
                this.ySnapsDirty = true;
            }
        }

        /// <summary>
        /// Finds the vertical offset a rectangle should be moved by in order to best meet or snap
        /// to potential match spots.
        /// </summary>
        /// <param name="source">The source rectangle.</param>
        /// <param name="proposed">The proposed rectangle.</param>
        /// <param name="threshold">The distance within which matches are detected.</param>
        /// <param name="position">The handle position of the operation.</param>
        /// <param name="snapPositions">A collection of snapping locations to be populated.</param>
        /// <returns>The vertical snap offset.</returns>
        public double JglG(prxs source, prxs proposed, double threshold, Quaratia.Platform.Position position, out Dictionary<SnappingLocation, u1l> snapPositions)
        {
            return this.SnapVertically(source, proposed, threshold, position, out snapPositions);
        }

        /// <summary>
        /// Finds the horizontal offset a rectangle should be moved by in order to best meet or snap
        /// to potential match spots.
        /// </summary>
        /// <param name="source">The source rectangle.</param>
        /// <param name="proposed">The proposed rectangle.</param>
        /// <param name="threshold">The distance within which matches are detected.</param>
        /// <param name="position">The handle position of the operation.</param>
        /// <param name="snapPositions">A collection of snapping locations to be populated.</param>
        /// <returns>The horizontal snap offset.</returns>
        public double zglO(prxs source, prxs proposed, double threshold, Quaratia.Platform.Position position, out Dictionary<SnappingLocation, E1z> snapPositions)
        {
            return this.SnapHorizontally(source, proposed, threshold, position, out snapPositions);
        }

        private static double VerticalEdgeDistance(prxs a, prxs b)
        {
            return Math.Abs(a.Top - b.Top) + Math.Abs(a.Bottom - b.Bottom);
        }

        private static double HorizontalEdgeDistance(prxs a, prxs b)
        {
            return Math.Abs(a.Left - b.Left) + Math.Abs(a.Right - b.Right);
        }

        private static double CenterX(prxs a)
        {
            return (a.Left + a.Right) / 2.0;
        }

        private static double CenterY(prxs a)
        {
            return (a.Top + a.Bottom) / 2.0;
        }

        /// <summary>
        /// True when every component is NaN, as in the unset rectangle.
        /// </summary>
        private static bool IsNaN(prxs a)
        {
            return double.IsNaN(a.X) && double.IsNaN(a.Y) && double.IsNaN(a.Width) && double.IsNaN(a.Height);
        }

        /// <summary>
        /// Scans from the highest line down and takes the nearest line to the bottom edge, then to
        /// the center, then to the top. Center and top replace an earlier choice on equal distance,
        /// so on ties top wins over center and center over bottom. A tie with the opposite sign is
        /// skipped.
        /// </summary>
        private double FindVerticalEdgeSnap(prxs rect, double threshold, out IEnumerable<SnappingLocation> locations)
        {
            double previous = 100000.0;
            double offset = 100000.0;
            bool topMatched = false;
            bool centerMatched = false;
            bool bottomMatched = false;

            List<SnapLine> snaps = ActiveYSnaps;
            for (int index = snaps.Count - 1; index >= 0; index--)
            {
                double coord = snaps[index].Offset;
                // Collapses runs of lines: any line within threshold below the last accepted one
                // is ignored, so each cluster is represented by its highest line.
                if (previous - coord <= threshold)
                {
                    continue;
                }
                previous = coord;
                double distance = coord - rect.Bottom;
                // Strict less-than: the first, highest line of equal distance is kept.
                if (Math.Abs(distance) < Math.Abs(offset))
                {
                    offset = distance;
                    if (Math.Abs(offset) <= threshold)
                    {
                        bottomMatched = true;
                    }
                }
                // The list is ascending and scanned downward, so once a line is at or below the
                // edge, all remaining lines are farther away.
                if (coord <= rect.Bottom)
                {
                    break;
                }
            }

            previous = 100000.0;
            List<SnapLine> centers = ActiveYCenterSnaps;
            for (int index = centers.Count - 1; index >= 0; index--)
            {
                double coord = centers[index].Offset;
                if (previous - coord <= threshold)
                {
                    continue;
                }
                previous = coord;
                double center = CenterY(rect);
                double distance = coord - center;
                if (Math.Abs(distance) <= Math.Abs(offset))
                {
                    if (Math.Abs(distance) <= threshold)
                    {
                        // Equal magnitude but opposite direction is skipped, keeping the earlier
                        // offset and its flags.
                        if (Math.Abs(distance) == Math.Abs(offset))
                        {
                            if (distance != offset)
                            {
                                continue;
                            }
                        }
                        else
                        {
                            // A strictly closer center match invalidates the bottom match, since
                            // both can no longer hold at this offset.
                            bottomMatched = false;
                        }
                        centerMatched = true;
                    }
                    offset = distance;
                }
                if (coord <= center)
                {
                    break;
                }
            }

            previous = 100000.0;
            for (int index = snaps.Count - 1; index >= 0; index--)
            {
                double coord = snaps[index].Offset;
                if (previous - coord <= threshold)
                {
                    continue;
                }
                previous = coord;
                double distance = coord - rect.Top;
                if (Math.Abs(distance) <= Math.Abs(offset))
                {
                    if (Math.Abs(distance) <= threshold)
                    {
                        if (Math.Abs(distance) == Math.Abs(offset))
                        {
                            if (distance != offset)
                            {
                                continue;
                            }
                        }
                        else
                        {
                            // A strictly closer top match invalidates both earlier matches.
                            bottomMatched = false;
                            centerMatched = false;
                        }
                        topMatched = true;
                    }
                    offset = distance;
                }
                if (coord <= rect.Top)
                {
                    break;
                }
            }

            // Flags are reported in End, Center, Begin order.
            List<SnappingLocation> list = new List<SnappingLocation>();
            if (bottomMatched)
            {
                list.Add(SnappingLocation.End);
            }
            if (centerMatched)
            {
                list.Add(SnappingLocation.Center);
            }
            if (topMatched)
            {
                list.Add(SnappingLocation.Begin);
            }
            locations = list;
            return offset;
        }

        private double FindHorizontalEdgeSnap(prxs rect, double threshold, out IEnumerable<SnappingLocation> locations)
        {
            double previous = 100000.0;
            double offset = 100000.0;
            bool leftMatched = false;
            bool centerMatched = false;
            bool rightMatched = false;

            List<SnapLine> snaps = ActiveXSnaps;
            for (int index = snaps.Count - 1; index >= 0; index--)
            {
                double coord = snaps[index].Offset;
                if (previous - coord <= threshold)
                {
                    continue;
                }
                previous = coord;
                double distance = coord - rect.Right;
                if (Math.Abs(distance) < Math.Abs(offset))
                {
                    offset = distance;
                    if (Math.Abs(offset) <= threshold)
                    {
                        rightMatched = true;
                    }
                }
                if (coord <= rect.Right)
                {
                    break;
                }
            }

            previous = 100000.0;
            List<SnapLine> centers = ActiveXCenterSnaps;
            for (int index = centers.Count - 1; index >= 0; index--)
            {
                double coord = centers[index].Offset;
                if (previous - coord <= threshold)
                {
                    continue;
                }
                previous = coord;
                double center = CenterX(rect);
                double distance = coord - center;
                if (Math.Abs(distance) <= Math.Abs(offset))
                {
                    if (Math.Abs(distance) <= threshold)
                    {
                        if (Math.Abs(distance) == Math.Abs(offset))
                        {
                            if (distance != offset)
                            {
                                continue;
                            }
                        }
                        else
                        {
                            rightMatched = false;
                        }
                        centerMatched = true;
                    }
                    offset = distance;
                }
                if (coord <= center)
                {
                    break;
                }
            }

            previous = 100000.0;
            for (int index = snaps.Count - 1; index >= 0; index--)
            {
                double coord = snaps[index].Offset;
                if (previous - coord <= threshold)
                {
                    continue;
                }
                previous = coord;
                double distance = coord - rect.Left;
                if (Math.Abs(distance) <= Math.Abs(offset))
                {
                    if (Math.Abs(distance) <= threshold)
                    {
                        if (Math.Abs(distance) == Math.Abs(offset))
                        {
                            if (distance != offset)
                            {
                                continue;
                            }
                        }
                        else
                        {
                            rightMatched = false;
                            centerMatched = false;
                        }
                        leftMatched = true;
                    }
                    offset = distance;
                }
                if (coord <= rect.Left)
                {
                    break;
                }
            }

            List<SnappingLocation> list = new List<SnappingLocation>();
            if (rightMatched)
            {
                list.Add(SnappingLocation.End);
            }
            if (centerMatched)
            {
                list.Add(SnappingLocation.Center);
            }
            if (leftMatched)
            {
                list.Add(SnappingLocation.Begin);
            }
            locations = list;
            return offset;
        }

        /// <summary>
        /// Picks, from all lines within threshold of the top, center or bottom, the one with the
        /// lowest squared distance times the average difference of the horizontal edges. Example: 3
        /// units away with left and right differing by 2 and 4 gives 9 * 3 = 27. A line from a
        /// rectangle with identical left and right scores 0 and wins regardless of distance. Ties
        /// keep the earliest candidate: top, then center, then bottom.
        /// </summary>
        private double FindNearestVerticalSnap(prxs rect, double threshold, out IEnumerable<SnappingLocation> locations)
        {
            double bestScore = 100000.0;
            double offset = 100000.0;

            foreach (SnapLine snap in ActiveYSnaps)
            {
                double coord = snap.Offset;
                if (coord < rect.Top - threshold)
                {
                    continue;
                }
                // Sorted ascending, so the first line past the window ends the pass.
                if (coord > rect.Top + threshold)
                {
                    break;
                }
                double score = coord - rect.Top;
                score = score * score;
                double widthDifference = (Math.Abs(rect.Right - snap.Bounds.Right) + Math.Abs(rect.Left - snap.Bounds.Left)) / 2.0;
                score = score * widthDifference;
                if (score < bestScore)
                {
                    bestScore = score;
                    offset = coord - rect.Top;
                }
            }

            foreach (SnapLine snap in ActiveYCenterSnaps)
            {
                double coord = snap.Offset;
                double center = CenterY(rect);
                if (coord < center - threshold)
                {
                    continue;
                }
                if (coord > center + threshold)
                {
                    break;
                }
                double score = coord - center;
                score = score * score;
                double widthDifference = (Math.Abs(rect.Right - snap.Bounds.Right) + Math.Abs(rect.Left - snap.Bounds.Left)) / 2.0;
                score = score * widthDifference;
                if (score < bestScore)
                {
                    bestScore = score;
                    offset = coord - center;
                }
            }

            foreach (SnapLine snap in ActiveYSnaps)
            {
                double coord = snap.Offset;
                if (coord < rect.Bottom - threshold)
                {
                    continue;
                }
                if (coord > rect.Bottom + threshold)
                {
                    break;
                }
                double score = coord - rect.Bottom;
                score = score * score;
                double widthDifference = (Math.Abs(rect.Right - snap.Bounds.Right) + Math.Abs(rect.Left - snap.Bounds.Left)) / 2.0;
                score = score * widthDifference;
                if (score < bestScore)
                {
                    bestScore = score;
                    offset = coord - rect.Bottom;
                }
            }

            List<SnappingLocation> list = new List<SnappingLocation>();

            // After choosing, every edge that the offset also aligns exactly (within 1e-05) is
            // reported, not just the one that won.
            double top = offset + rect.Top;
            foreach (SnapLine snap in ActiveYSnaps)
            {
                double coord = snap.Offset;
                if (global::Utilities.Numerics.NumericExtensions.IsNear(top, coord, 1e-05))
                {
                    list.Add(SnappingLocation.Begin);
                    break;
                }
                if (coord > top)
                {
                    break;
                }
            }

            double centerLine = offset + CenterY(rect);
            foreach (SnapLine snap in ActiveYCenterSnaps)
            {
                double coord = snap.Offset;
                if (global::Utilities.Numerics.NumericExtensions.IsNear(centerLine, coord, 1e-05))
                {
                    list.Add(SnappingLocation.Center);
                    break;
                }
                if (coord > centerLine)
                {
                    break;
                }
            }

            double bottom = offset + rect.Bottom;
            foreach (SnapLine snap in ActiveYSnaps)
            {
                double coord = snap.Offset;
                if (global::Utilities.Numerics.NumericExtensions.IsNear(bottom, coord, 1e-05))
                {
                    list.Add(SnappingLocation.End);
                    break;
                }
                if (coord > bottom)
                {
                    break;
                }
            }

            locations = list;
            return offset;
        }

        /// <summary>
        /// Groups lines with equal distance to top, center or bottom. For the top, Begin and
        /// PaddedEnd lines add 1 and End lines add 0.5. For the bottom, PaddedBegin and End add 1
        /// and Begin adds 0.5. Each group is weighted by count times absolute distance, and the
        /// largest wins.
        /// </summary>
        private double FindBestVerticalSnap(prxs rect, double threshold, out IEnumerable<SnappingLocation> locations)
        {
            double offset = 100000.0;
            double bestWeight = 0.0;
            double distance = 100000.0;
            double weight = 0.0;

            foreach (SnapLine snap in ActiveYSnaps)
            {
                double coord = snap.Offset;
                if (coord < rect.Top - threshold)
                {
                    continue;
                }
                // Group boundary: the previous group's total is compared before the counters are
                // reset. distance starts at 100000 so the first line always opens a group.
                if (distance != coord - rect.Top)
                {
                    double groupWeight = weight * Math.Abs(distance);
                    if (groupWeight > bestWeight)
                    {
                        bestWeight = groupWeight;
                        offset = distance;
                    }
                    distance = coord - rect.Top;
                    weight = 0.0;
                }
                // Checked after the boundary so a group ended by an out-of-range line is still
                // evaluated.
                if (coord > rect.Top + threshold)
                {
                    break;
                }
                switch (snap.Location)
                {
                    case SnapToLocation.Begin:
                    case SnapToLocation.PaddedEnd:
                        weight = weight + 1.0;
                        break;
                    case SnapToLocation.End:
                        weight = weight + 0.5;
                        break;
                }
            }
            // Evaluates the group still open when the loop ends.
            double lastWeight = weight * Math.Abs(distance);
            if (lastWeight > bestWeight)
            {
                bestWeight = lastWeight;
                offset = distance;
            }

            distance = 100000.0;
            weight = 0.0;
            foreach (SnapLine snap in ActiveYCenterSnaps)
            {
                double coord = snap.Offset;
                double center = CenterY(rect);
                if (coord < center - threshold)
                {
                    continue;
                }
                if (distance != coord - center)
                {
                    double groupWeight = weight * Math.Abs(distance);
                    if (groupWeight > bestWeight)
                    {
                        bestWeight = groupWeight;
                        offset = distance;
                    }
                    distance = coord - center;
                    weight = 0.0;
                }
                if (coord > center + threshold)
                {
                    break;
                }
                weight = weight + 1.0;
            }
            lastWeight = weight * Math.Abs(distance);
            if (lastWeight > bestWeight)
            {
                bestWeight = lastWeight;
                offset = distance;
            }

            distance = 100000.0;
            weight = 0.0;
            foreach (SnapLine snap in ActiveYSnaps)
            {
                double coord = snap.Offset;
                if (coord < rect.Bottom - threshold)
                {
                    continue;
                }
                if (distance != coord - rect.Bottom)
                {
                    double groupWeight = weight * Math.Abs(distance);
                    if (groupWeight > bestWeight)
                    {
                        bestWeight = groupWeight;
                        offset = distance;
                    }
                    distance = coord - rect.Bottom;
                    weight = 0.0;
                }
                if (coord > rect.Bottom + threshold)
                {
                    break;
                }
                switch (snap.Location)
                {
                    case SnapToLocation.PaddedBegin:
                    case SnapToLocation.End:
                        weight = weight + 1.0;
                        break;
                    case SnapToLocation.Begin:
                        weight = weight + 0.5;
                        break;
                }
            }
            lastWeight = weight * Math.Abs(distance);
            if (lastWeight > bestWeight)
            {
                bestWeight = lastWeight;
                offset = distance;
            }

            List<SnappingLocation> list = new List<SnappingLocation>();
            locations = list;
            // When no group carried weight, the returned value is bestWeight and locations stays
            // empty.
            if (global::Utilities.Numerics.NumericExtensions.IsZero(bestWeight, 1e-05))
            {
                return bestWeight;
            }

            double top = offset + rect.Top;
            foreach (SnapLine snap in ActiveYSnaps)
            {
                double coord = snap.Offset;
                // Finds the first line at or above the target and reports a match only if it
                // equals the target.
                if (coord < top)
                {
                    continue;
                }
                if (global::Utilities.Numerics.NumericExtensions.IsNear(top, coord, 1e-05))
                {
                    list.Add(SnappingLocation.Begin);
                }
                break;
            }

            double centerLine = offset + CenterY(rect);
            foreach (SnapLine snap in ActiveYCenterSnaps)
            {
                double coord = snap.Offset;
                if (coord < centerLine)
                {
                    continue;
                }
                if (global::Utilities.Numerics.NumericExtensions.IsNear(centerLine, coord, 1e-05))
                {
                    list.Add(SnappingLocation.Center);
                }
                break;
            }

            double bottom = offset + rect.Bottom;
            foreach (SnapLine snap in ActiveYSnaps)
            {
                double coord = snap.Offset;
                if (coord < bottom)
                {
                    continue;
                }
                if (global::Utilities.Numerics.NumericExtensions.IsNear(bottom, coord, 1e-05))
                {
                    list.Add(SnappingLocation.End);
                }
                break;
            }

            return offset;
        }

        /// <summary>
        /// Finds the vertical offset to apply to proposed so that its top, center or bottom lands
        /// on stored snap lines, and fills snapPositions with the guides to draw. Each candidate
        /// offset groups every line at that distance. A group's score is the sum of 1/weight per
        /// line, so near lines and lines from rectangles with similar horizontal extents count
        /// most. The offset of the best-scoring group wins. If nothing scores, it returns 100000.
        /// </summary>
        private double SnapVertically(prxs source, prxs proposed, double threshold, Quaratia.Platform.Position position, out Dictionary<SnappingLocation, u1l> snapPositions)
        {
            double bestOffset = 100000.0;
            double bestScore = 0.0;
            double score = 0.0;
            double offset = -100000.0;
            u1l metrics = default(u1l);
            snapPositions = new Dictionary<SnappingLocation, u1l>();

            List<u1l> topMetrics = new List<u1l>();
            // When the handle is A16E, the top is not scored. Instead, AddYAnchorMatch only
            // reports a guide for rectangles already sharing that exact top.
            if (!global::Quaratia.Platform.PlatformEnumExtensions.A16E(position))
            {
                SnapToLocation[] locations = new SnapToLocation[] { SnapToLocation.Begin, SnapToLocation.PaddedEnd, SnapToLocation.End };
                foreach (SnapLine snap in ActiveYSnaps)
                {
                    if (!ScoreYEdge(proposed, threshold, source.Top, proposed.Top, topMetrics, locations, ref offset, ref score, ref bestScore, ref bestOffset, ref metrics, snap))
                    {
                        break;
                    }
                }
                // Flushes the last group of the top-edge pass. Without this, a best match on the
                // highest line would never be compared.
                ScoreYEdge(proposed, threshold, source.Top, proposed.Top, topMetrics, locations, ref offset, ref score, ref bestScore, ref bestOffset, ref metrics, null);
                foreach (SnapLine snap in ActiveYCenterSnaps)
                {
                    if (!ScoreYEdgeOnCenterLine(proposed, threshold, source.Top, proposed.Top, topMetrics, ref offset, ref score, ref bestScore, ref bestOffset, ref metrics, snap))
                    {
                        break;
                    }
                }
                ScoreYEdgeOnCenterLine(proposed, threshold, source.Top, proposed.Top, topMetrics, ref offset, ref score, ref bestScore, ref bestOffset, ref metrics, null);
            }
            else
            {
                AddYAnchorMatch(proposed, true, topMetrics, snapPositions, bestScore, ref bestOffset, ref offset, ref metrics);
            }

            List<u1l> centerMetrics = new List<u1l>();
            double centerThreshold;
            // Center matching uses half the threshold while dragging A16E or K16m handles.
            if (!global::Quaratia.Platform.PlatformEnumExtensions.A16E(position) && !global::Quaratia.Platform.PlatformEnumExtensions.K16m(position))
            {
                centerThreshold = threshold;
            }
            else
            {
                centerThreshold = threshold / 2.0;
            }
            foreach (SnapLine snap in ActiveYCenterSnaps)
            {
                if (!ScoreYCenter(source, proposed, position, centerThreshold, centerMetrics, ref offset, ref score, ref bestScore, ref bestOffset, ref metrics, snap))
                {
                    break;
                }
            }
            ScoreYCenter(source, proposed, position, centerThreshold, centerMetrics, ref offset, ref score, ref bestScore, ref bestOffset, ref metrics, null);

            List<u1l> bottomMetrics = new List<u1l>();
            if (global::Quaratia.Platform.PlatformEnumExtensions.K16m(position))
            {
                AddYAnchorMatch(proposed, false, bottomMetrics, snapPositions, bestScore, ref bestOffset, ref offset, ref metrics);
            }
            else
            {
                SnapToLocation[] locations = new SnapToLocation[] { SnapToLocation.End, SnapToLocation.PaddedBegin, SnapToLocation.Begin };
                foreach (SnapLine snap in ActiveYSnaps)
                {
                    if (!ScoreYEdge(proposed, threshold, source.Bottom, proposed.Bottom, bottomMetrics, locations, ref offset, ref score, ref bestScore, ref bestOffset, ref metrics, snap))
                    {
                        break;
                    }
                }
                ScoreYEdge(proposed, threshold, source.Bottom, proposed.Bottom, bottomMetrics, locations, ref offset, ref score, ref bestScore, ref bestOffset, ref metrics, null);
                foreach (SnapLine snap in ActiveYCenterSnaps)
                {
                    if (!ScoreYEdgeOnCenterLine(proposed, threshold, source.Bottom, proposed.Bottom, bottomMetrics, ref offset, ref score, ref bestScore, ref bestOffset, ref metrics, snap))
                    {
                        break;
                    }
                }
                ScoreYEdgeOnCenterLine(proposed, threshold, source.Bottom, proposed.Bottom, bottomMetrics, ref offset, ref score, ref bestScore, ref bestOffset, ref metrics, null);
            }

            // bestOffset is added to source, not proposed, so the guide positions are where the
            // source edges end up after snapping.
            double top = bestOffset + source.Top;
            foreach (SnapLine snap in ActiveYSnaps)
            {
                double coord = snap.Offset;
                RecordYMatch(coord, top, topMetrics, snapPositions, SnappingLocation.Begin);
                // Lists are ascending, so the scan stops at the first line at or above the target.
                if (!(coord < top))
                {
                    break;
                }
            }
            foreach (SnapLine snap in ActiveYCenterSnaps)
            {
                double coord = snap.Offset;
                RecordYMatch(coord, top, topMetrics, snapPositions, SnappingLocation.Begin);
                if (!(coord < top))
                {
                    break;
                }
            }

            double center = bestOffset + CenterY(source);
            foreach (SnapLine snap in ActiveYCenterSnaps)
            {
                double coord = snap.Offset;
                RecordYMatch(coord, center, centerMetrics, snapPositions, SnappingLocation.Center);
                if (!(coord < center))
                {
                    break;
                }
            }

            double bottom = bestOffset + source.Bottom;
            foreach (SnapLine snap in ActiveYSnaps)
            {
                double coord = snap.Offset;
                RecordYMatch(coord, bottom, bottomMetrics, snapPositions, SnappingLocation.End);
                if (!(coord < bottom))
                {
                    break;
                }
            }
            foreach (SnapLine snap in ActiveYCenterSnaps)
            {
                double coord = snap.Offset;
                RecordYMatch(coord, bottom, bottomMetrics, snapPositions, SnappingLocation.End);
                if (!(coord < bottom))
                {
                    break;
                }
            }

            return bestOffset;
        }

        /// <summary>
        /// Scores center lines against proposed's vertical center. Lines below the source center
        /// minus threshold are skipped without ending the scan.
        /// </summary>
        private static bool ScoreYCenter(prxs source, prxs proposed, Quaratia.Platform.Position position, double threshold, List<u1l> metricsList, ref double offset, ref double score, ref double bestScore, ref double bestOffset, ref u1l metrics, SnapLine? snap)
        {
            // A null snap is a sentinel far beyond every real line. It forces UpdateYGroup to
            // close and compare the last open group after the loop.
            double coord = snap.HasValue ? snap.GetValueOrDefault().Offset : 1000000.0;
            double center = CenterY(source);
            if (coord < center - threshold)
            {
                return true;
            }
            double weight = 0.0;
            prxs snapRect = snap.HasValue ? snap.GetValueOrDefault().Bounds : prxs.Pc7C;
            if (UpdateYGroup(proposed, coord, metricsList, center, CenterY(proposed), threshold, snapRect, ref offset, ref score, ref bestScore, ref bestOffset, ref metrics, ref weight))
            {
                return false;
            }
            // Equal-height rectangles are skipped: if their centers align, their top and bottom
            // edges align as well and are already scored by the edge passes.
            if (!global::Utilities.Numerics.NumericExtensions.IsNear(snapRect.Height, proposed.Height, 1e-05))
            {
                double factor;
                // When dragging the handles A16E or K16m, center matches count only a fifth as
                // much and use half the threshold, so edge matches win.
                if (!global::Quaratia.Platform.PlatformEnumExtensions.A16E(position) && !global::Quaratia.Platform.PlatformEnumExtensions.K16m(position))
                {
                    factor = 1.0;
                }
                else
                {
                    factor = 0.2;
                }
                score = score + factor / weight;
                metrics.Expand(snapRect);
            }
            return true;
        }

        /// <summary>
        /// Scores edge lines against one edge of proposed. locations lists, in order: the same-kind
        /// edge (full weight, always counted), the padded opposite edge (full weight), and the
        /// plain opposite edge (half weight). The last two count only when the two rectangles
        /// overlap or touch horizontally.
        /// </summary>
        private static bool ScoreYEdge(prxs proposed, double threshold, double sourceEdge, double proposedEdge, List<u1l> metricsList, SnapToLocation[] locations, ref double offset, ref double score, ref double bestScore, ref double bestOffset, ref u1l metrics, SnapLine? snap)
        {
            double coord = snap.HasValue ? snap.GetValueOrDefault().Offset : 1000000.0;
            if (coord < sourceEdge - threshold)
            {
                return true;
            }
            double weight = 0.0;
            prxs snapRect = snap.HasValue ? snap.GetValueOrDefault().Bounds : prxs.Pc7C;
            if (UpdateYGroup(proposed, coord, metricsList, sourceEdge, proposedEdge, threshold, snapRect, ref offset, ref score, ref bestScore, ref bestOffset, ref metrics, ref weight))
            {
                return false;
            }
            // Reached only when snap has a value. For the null flush call, coord 1000000 is past
            // any anchor + threshold, so UpdateYGroup has already returned true.
            SnapToLocation location = snap.Value.Location;
            if (location == locations[0])
            {
                score = score + 1.0 / weight;
                metrics.Expand(snapRect);
            }
            else if (snapRect.Left - proposed.Right <= 0.0 && proposed.Left - snapRect.Right <= 0.0)
            {
                if (location == locations[1])
                {
                    score = score + 1.0 / weight;
                    metrics.Expand(snapRect);
                }
                else if (location == locations[2])
                {
                    score = score + 0.5 / weight;
                    metrics.Expand(snapRect);
                }
            }
            return true;
        }

        private static bool ScoreYEdgeOnCenterLine(prxs proposed, double threshold, double sourceEdge, double proposedEdge, List<u1l> metricsList, ref double offset, ref double score, ref double bestScore, ref double bestOffset, ref u1l metrics, SnapLine? snap)
        {
            double coord = snap.HasValue ? snap.GetValueOrDefault().Offset : 1000000.0;
            if (coord < sourceEdge - threshold)
            {
                return true;
            }
            double weight = 0.0;
            prxs snapRect = snap.HasValue ? snap.GetValueOrDefault().Bounds : prxs.Pc7C;
            if (UpdateYGroup(proposed, coord, metricsList, sourceEdge, proposedEdge, threshold, snapRect, ref offset, ref score, ref bestScore, ref bestOffset, ref metrics, ref weight))
            {
                return false;
            }
            score = score + 1.0 / weight;
            metrics.Expand(snapRect);
            return true;
        }

        /// <summary>
        /// For a fixed edge, finds the rectangle whose same edge, or whose center line, sits
        /// exactly on that edge. When several match, it keeps the one closest overall by
        /// KeepClosest and records a single guide. The offsets are reset to 0 only when no group
        /// has scored yet, so an earlier real snap is not discarded.
        /// </summary>
        private void AddYAnchorMatch(prxs rect, bool top, List<u1l> metricsList, Dictionary<SnappingLocation, u1l> snapPositions, double bestScore, ref double bestOffset, ref double offset, ref u1l metrics)
        {
            double anchor;
            SnappingLocation snappingLocation;
            SnapToLocation snapLocation;
            Func<prxs, bool> matches;
            if (top)
            {
                anchor = rect.Top;
                matches = snapRect => global::Utilities.Numerics.NumericExtensions.IsNear(anchor, snapRect.Top, 1e-05);
                snappingLocation = SnappingLocation.Begin;
                snapLocation = SnapToLocation.Begin;
            }
            else
            {
                anchor = rect.Bottom;
                matches = snapRect => global::Utilities.Numerics.NumericExtensions.IsNear(anchor, snapRect.Bottom, 1e-05);
                snappingLocation = SnappingLocation.End;
                snapLocation = SnapToLocation.End;
            }
            prxs closest = new prxs(double.NaN, double.NaN, double.NaN, double.NaN);
            double closestDistance = double.NaN;
            foreach (SnapLine snap in ActiveYSnaps)
            {
                if (snap.Location == snapLocation && matches(snap.Bounds))
                {
                    KeepClosest(rect, snap.Bounds, false, ref closestDistance, ref closest);
                }
            }
            foreach (SnapLine snap in ActiveYCenterSnaps)
            {
                if (global::Utilities.Numerics.NumericExtensions.IsNear(anchor, snap.Offset, 1e-05))
                {
                    KeepClosest(rect, snap.Bounds, false, ref closestDistance, ref closest);
                }
            }
            // The guide is created only when IsNaN is false for closest.
            if (!IsNaN(closest))
            {
                metrics = new u1l(anchor, rect.Left, rect.Right, 10.0, null);
                metrics.Expand(closest);
                metricsList.Add(metrics);
                snapPositions[snappingLocation] = metrics;
                if (global::Utilities.Numerics.NumericExtensions.IsZero(bestScore, 1e-05))
                {
                    offset = 0.0;
                    bestOffset = 0.0;
                }
            }
        }

        /// <summary>
        /// closestDistance starts as NaN, so the first candidate is always taken. After that, a
        /// candidate must be strictly nearer, so the first of equal candidates stays.
        /// </summary>
        private static void KeepClosest(prxs rect, prxs snapRect, bool horizontal, ref double closestDistance, ref prxs closest)
        {
            double distance = horizontal ? HorizontalEdgeDistance(rect, snapRect) : VerticalEdgeDistance(rect, snapRect);
            // The distance measure is the sum of both absolute edge differences on the chosen
            // axis.
            if (global::Utilities.Numerics.NumericExtensions.IsNaN(closestDistance) || distance < closestDistance)
            {
                closestDistance = distance;
                closest = snapRect;
            }
        }

        /// <summary>
        /// Shared step of every scoring pass. Lines are visited in ascending order, so lines at the
        /// same distance (within 1e-05 by bVuf) arrive together and form one group. When the
        /// distance changes, the finished group is compared with the best so far, kept in
        /// metricsList if it scored, and a new group starts. Returns true once coord is past
        /// sourceAnchor + threshold, which tells the caller to stop scanning.
        /// </summary>
        private static bool UpdateYGroup(prxs rect, double coord, List<u1l> metricsList, double sourceAnchor, double proposedAnchor, double threshold, prxs snapRect, ref double offset, ref double score, ref double bestScore, ref double bestOffset, ref u1l metrics, ref double weight)
        {
            double distance = coord - proposedAnchor;
            if (!global::Utilities.Numerics.NumericExtensions.IsNear(distance, offset, 1e-05))
            {
                // Strictly greater, so among equal scores the group met first, the one at the
                // lower coordinate, is kept.
                if (score > bestScore)
                {
                    bestOffset = offset;
                    bestScore = score;
                }
                if (score > 0.0)
                {
                    metricsList.Add(metrics);
                }
                // The guide starts as the proposed rectangle's own horizontal span at this coord,
                // and Expand widens it to cover each contributing rectangle.
                metrics = new u1l(coord, rect.X, rect.Right, 10.0, null);
                score = 0.0;
                offset = distance;
            }
            if (coord > sourceAnchor + threshold)
            {
                return true;
            }
            // Worked example: a line 2 units away from a rectangle whose left and right edges
            // differ from proposed's by 1 and 2 gives (2 + 1)^2 * (1 + 2 + 1) = 36. A Begin match
            // then adds 1/36 to the group score. The +1 terms keep the weight at 1 or more, so an
            // exact match cannot divide by zero.
            weight = Math.Abs(distance) + 1.0;
            weight = weight * weight;
            weight = weight * (HorizontalEdgeDistance(rect, snapRect) + 1.0);
            return false;
        }

        /// <summary>
        /// Copies the stored group whose anchor equals target into snapPositions, but only when
        /// coord itself hits target within 1e-05. metricsList was filled while scanning upward, so
        /// anchors are ascending and the loop ends once it passes target. A later equal anchor
        /// overwrites an earlier one.
        /// </summary>
        private static void RecordYMatch(double coord, double target, List<u1l> metricsList, Dictionary<SnappingLocation, u1l> snapPositions, SnappingLocation location)
        {
            if (global::Utilities.Numerics.NumericExtensions.IsNear(coord, target, 1e-05))
            {
                foreach (u1l metrics in metricsList)
                {
                    if (global::Utilities.Numerics.NumericExtensions.IsNear(metrics.bqgA, target, 1e-05))
                    {
                        snapPositions[location] = metrics;
                    }
                    if (!(metrics.bqgA < target))
                    {
                        break;
                    }
                }
            }
        }

        private double SnapHorizontally(prxs source, prxs proposed, double threshold, Quaratia.Platform.Position position, out Dictionary<SnappingLocation, E1z> snapPositions)
        {
            double bestOffset = 100000.0;
            double bestScore = 0.0;
            double score = 0.0;
            double offset = -100000.0;
            E1z metrics = default(E1z);
            snapPositions = new Dictionary<SnappingLocation, E1z>();

            List<E1z> leftMetrics = new List<E1z>();
            // M163 and w16t play the role for left and right edges that A16E and K16m play for top
            // and bottom.
            if (!global::Quaratia.Platform.PlatformEnumExtensions.M163(position))
            {
                SnapToLocation[] locations = new SnapToLocation[] { SnapToLocation.Begin, SnapToLocation.PaddedEnd, SnapToLocation.End };
                foreach (SnapLine snap in ActiveXSnaps)
                {
                    if (!ScoreXEdge(proposed, threshold, source.Left, proposed.Left, leftMetrics, locations, ref offset, ref score, ref bestScore, ref bestOffset, ref metrics, snap))
                    {
                        break;
                    }
                }
                ScoreXEdge(proposed, threshold, source.Left, proposed.Left, leftMetrics, locations, ref offset, ref score, ref bestScore, ref bestOffset, ref metrics, null);
                foreach (SnapLine snap in ActiveXCenterSnaps)
                {
                    if (!ScoreXEdgeOnCenterLine(proposed, threshold, source.Left, proposed.Left, leftMetrics, ref offset, ref score, ref bestScore, ref bestOffset, ref metrics, snap))
                    {
                        break;
                    }
                }
                ScoreXEdgeOnCenterLine(proposed, threshold, source.Left, proposed.Left, leftMetrics, ref offset, ref score, ref bestScore, ref bestOffset, ref metrics, null);
            }
            else
            {
                AddXAnchorMatch(proposed, true, leftMetrics, snapPositions, bestScore, ref bestOffset, ref offset, ref metrics);
            }

            List<E1z> centerMetrics = new List<E1z>();
            double centerThreshold;
            if (!global::Quaratia.Platform.PlatformEnumExtensions.M163(position) && !global::Quaratia.Platform.PlatformEnumExtensions.w16t(position))
            {
                centerThreshold = threshold;
            }
            else
            {
                centerThreshold = threshold / 2.0;
            }
            foreach (SnapLine snap in ActiveXCenterSnaps)
            {
                if (!ScoreXCenter(source, proposed, position, centerThreshold, centerMetrics, ref offset, ref score, ref bestScore, ref bestOffset, ref metrics, snap))
                {
                    break;
                }
            }
            ScoreXCenter(source, proposed, position, centerThreshold, centerMetrics, ref offset, ref score, ref bestScore, ref bestOffset, ref metrics, null);

            List<E1z> rightMetrics = new List<E1z>();
            if (!global::Quaratia.Platform.PlatformEnumExtensions.w16t(position))
            {
                SnapToLocation[] locations = new SnapToLocation[] { SnapToLocation.End, SnapToLocation.PaddedBegin, SnapToLocation.Begin };
                foreach (SnapLine snap in ActiveXSnaps)
                {
                    if (!ScoreXEdge(proposed, threshold, source.Right, proposed.Right, rightMetrics, locations, ref offset, ref score, ref bestScore, ref bestOffset, ref metrics, snap))
                    {
                        break;
                    }
                }
                ScoreXEdge(proposed, threshold, source.Right, proposed.Right, rightMetrics, locations, ref offset, ref score, ref bestScore, ref bestOffset, ref metrics, null);
                foreach (SnapLine snap in ActiveXCenterSnaps)
                {
                    if (!ScoreXEdgeOnCenterLine(proposed, threshold, source.Right, proposed.Right, rightMetrics, ref offset, ref score, ref bestScore, ref bestOffset, ref metrics, snap))
                    {
                        break;
                    }
                }
                ScoreXEdgeOnCenterLine(proposed, threshold, source.Right, proposed.Right, rightMetrics, ref offset, ref score, ref bestScore, ref bestOffset, ref metrics, null);
            }
            else
            {
                AddXAnchorMatch(proposed, false, rightMetrics, snapPositions, bestScore, ref bestOffset, ref offset, ref metrics);
            }

            double left = bestOffset + source.Left;
            foreach (SnapLine snap in ActiveXSnaps)
            {
                double coord = snap.Offset;
                RecordXMatch(coord, left, leftMetrics, snapPositions, SnappingLocation.Begin);
                if (!(coord < left))
                {
                    break;
                }
            }
            foreach (SnapLine snap in ActiveXCenterSnaps)
            {
                double coord = snap.Offset;
                RecordXMatch(coord, left, leftMetrics, snapPositions, SnappingLocation.Begin);
                if (!(coord < left))
                {
                    break;
                }
            }

            double center = bestOffset + CenterX(source);
            foreach (SnapLine snap in ActiveXCenterSnaps)
            {
                double coord = snap.Offset;
                RecordXMatch(coord, center, centerMetrics, snapPositions, SnappingLocation.Center);
                if (!(coord < center))
                {
                    break;
                }
            }

            double right = bestOffset + source.Right;
            foreach (SnapLine snap in ActiveXSnaps)
            {
                double coord = snap.Offset;
                RecordXMatch(coord, right, rightMetrics, snapPositions, SnappingLocation.End);
                if (!(coord < right))
                {
                    break;
                }
            }
            foreach (SnapLine snap in ActiveXCenterSnaps)
            {
                double coord = snap.Offset;
                RecordXMatch(coord, right, rightMetrics, snapPositions, SnappingLocation.End);
                if (!(coord < right))
                {
                    break;
                }
            }

            return bestOffset;
        }

        private static bool ScoreXCenter(prxs source, prxs proposed, Quaratia.Platform.Position position, double threshold, List<E1z> metricsList, ref double offset, ref double score, ref double bestScore, ref double bestOffset, ref E1z metrics, SnapLine? snap)
        {
            double coord = snap.HasValue ? snap.GetValueOrDefault().Offset : 1000000.0;
            double center = CenterX(source);
            if (coord < center - threshold)
            {
                return true;
            }
            double weight = 0.0;
            prxs snapRect = snap.HasValue ? snap.GetValueOrDefault().Bounds : prxs.Pc7C;
            if (UpdateXGroup(proposed, coord, metricsList, center, CenterX(proposed), threshold, snapRect, ref offset, ref score, ref bestScore, ref bestOffset, ref metrics, ref weight))
            {
                return false;
            }
            // Unlike the vertical pass, widths are compared exactly, with no tolerance.
            if (snapRect.Width != proposed.Width)
            {
                double factor;
                if (!global::Quaratia.Platform.PlatformEnumExtensions.M163(position) && !global::Quaratia.Platform.PlatformEnumExtensions.w16t(position))
                {
                    factor = 1.0;
                }
                else
                {
                    factor = 0.2;
                }
                score = score + factor / weight;
                metrics.Expand(snapRect);
            }
            return true;
        }

        private static bool ScoreXEdge(prxs proposed, double threshold, double sourceEdge, double proposedEdge, List<E1z> metricsList, SnapToLocation[] locations, ref double offset, ref double score, ref double bestScore, ref double bestOffset, ref E1z metrics, SnapLine? snap)
        {
            double coord = snap.HasValue ? snap.GetValueOrDefault().Offset : 1000000.0;
            if (coord < sourceEdge - threshold)
            {
                return true;
            }
            double weight = 0.0;
            prxs snapRect = snap.HasValue ? snap.GetValueOrDefault().Bounds : prxs.Pc7C;
            if (UpdateXGroup(proposed, coord, metricsList, sourceEdge, proposedEdge, threshold, snapRect, ref offset, ref score, ref bestScore, ref bestOffset, ref metrics, ref weight))
            {
                return false;
            }
            SnapToLocation location = snap.Value.Location;
            if (location == locations[0])
            {
                score = score + 1.0 / weight;
                metrics.Expand(snapRect);
            }
            else if (snapRect.Top - proposed.Bottom <= 0.0 && proposed.Top - snapRect.Bottom <= 0.0)
            {
                if (location == locations[1])
                {
                    score = score + 1.0 / weight;
                    metrics.Expand(snapRect);
                }
                else if (location == locations[2])
                {
                    score = score + 0.5 / weight;
                    metrics.Expand(snapRect);
                }
            }
            return true;
        }

        private static bool ScoreXEdgeOnCenterLine(prxs proposed, double threshold, double sourceEdge, double proposedEdge, List<E1z> metricsList, ref double offset, ref double score, ref double bestScore, ref double bestOffset, ref E1z metrics, SnapLine? snap)
        {
            double coord = snap.HasValue ? snap.GetValueOrDefault().Offset : 1000000.0;
            if (coord < sourceEdge - threshold)
            {
                return true;
            }
            double weight = 0.0;
            prxs snapRect = snap.HasValue ? snap.GetValueOrDefault().Bounds : prxs.Pc7C;
            if (UpdateXGroup(proposed, coord, metricsList, sourceEdge, proposedEdge, threshold, snapRect, ref offset, ref score, ref bestScore, ref bestOffset, ref metrics, ref weight))
            {
                return false;
            }
            score = score + 1.0 / weight;
            metrics.Expand(snapRect);
            return true;
        }

        private void AddXAnchorMatch(prxs rect, bool left, List<E1z> metricsList, Dictionary<SnappingLocation, E1z> snapPositions, double bestScore, ref double bestOffset, ref double offset, ref E1z metrics)
        {
            double anchor;
            SnappingLocation snappingLocation;
            SnapToLocation snapLocation;
            Func<prxs, bool> matches;
            if (left)
            {
                anchor = rect.Left;
                matches = snapRect => global::Utilities.Numerics.NumericExtensions.IsNear(anchor, snapRect.Left, 1e-05);
                snappingLocation = SnappingLocation.Begin;
                snapLocation = SnapToLocation.Begin;
            }
            else
            {
                anchor = rect.Right;
                matches = snapRect => global::Utilities.Numerics.NumericExtensions.IsNear(anchor, snapRect.Right, 1e-05);
                snappingLocation = SnappingLocation.End;
                snapLocation = SnapToLocation.End;
            }
            prxs closest = new prxs(double.NaN, double.NaN, double.NaN, double.NaN);
            double closestDistance = double.NaN;
            foreach (SnapLine snap in ActiveXSnaps)
            {
                if (snap.Location == snapLocation && matches(snap.Bounds))
                {
                    KeepClosest(rect, snap.Bounds, true, ref closestDistance, ref closest);
                }
            }
            foreach (SnapLine snap in ActiveXCenterSnaps)
            {
                if (global::Utilities.Numerics.NumericExtensions.IsNear(anchor, snap.Offset, 1e-05))
                {
                    KeepClosest(rect, snap.Bounds, true, ref closestDistance, ref closest);
                }
            }
            if (!IsNaN(closest))
            {
                metrics = new E1z(anchor, rect.Top, rect.Bottom, 10.0, null);
                metrics.Expand(closest);
                metricsList.Add(metrics);
                snapPositions[snappingLocation] = metrics;
                if (global::Utilities.Numerics.NumericExtensions.IsZero(bestScore, 1e-05))
                {
                    offset = 0.0;
                    bestOffset = 0.0;
                }
            }
        }

        /// <summary>
        /// Horizontal counterpart of UpdateYGroup. The weight uses the vertical edge difference,
        /// and the guide starts at proposed's top and bottom.
        /// </summary>
        private static bool UpdateXGroup(prxs rect, double coord, List<E1z> metricsList, double sourceAnchor, double proposedAnchor, double threshold, prxs snapRect, ref double offset, ref double score, ref double bestScore, ref double bestOffset, ref E1z metrics, ref double weight)
        {
            double distance = coord - proposedAnchor;
            if (!global::Utilities.Numerics.NumericExtensions.IsNear(distance, offset, 1e-05))
            {
                if (score > bestScore)
                {
                    bestOffset = offset;
                    bestScore = score;
                }
                if (score > 0.0)
                {
                    metricsList.Add(metrics);
                }
                metrics = new E1z(coord, rect.Top, rect.Bottom, 10.0, null);
                score = 0.0;
                offset = distance;
            }
            if (coord > sourceAnchor + threshold)
            {
                return true;
            }
            weight = Math.Abs(distance) + 1.0;
            weight = weight * weight;
            weight = weight * (VerticalEdgeDistance(rect, snapRect) + 1.0);
            return false;
        }

        /// <summary>
        /// Horizontal counterpart of RecordYMatch, keyed on Xqgm.
        /// </summary>
        private static void RecordXMatch(double coord, double target, List<E1z> metricsList, Dictionary<SnappingLocation, E1z> snapPositions, SnappingLocation location)
        {
            if (global::Utilities.Numerics.NumericExtensions.IsNear(coord, target, 1e-05))
            {
                foreach (E1z metrics in metricsList)
                {
                    if (global::Utilities.Numerics.NumericExtensions.IsNear(metrics.Xqgm, target, 1e-05))
                    {
                        snapPositions[location] = metrics;
                    }
                    if (!(metrics.Xqgm < target))
                    {
                        break;
                    }
                }
            }
        }

        /// <summary>
        /// The extent of a horizontal snap guide and the rectangles that produced it.
        /// </summary>
        public struct u1l
        {
            /// <summary>
            /// The anchor.
            /// </summary>
            public readonly double bqgA;

            /// <summary>
            /// The min coordinate of the line.
            /// </summary>
            public double Jqg6;

            /// <summary>
            /// The max coordinate of the line.
            /// </summary>
            public double Pqgs;

            /// <summary>
            /// The padding distance on either side of the line.
            /// </summary>
            private readonly double padding;

            /// <summary>
            /// A list of the rectangles that provided this metrics.
            /// </summary>
            public List<prxs> Uqg9;

            /// <summary>
            /// A null rects gets its own new list, so Expand never adds to a shared default.
            /// </summary>
            public u1l(double anchor, double min, double max, double padding = 10.0, List<prxs> rects = null)
            {
                this.bqgA = anchor;
                this.Jqg6 = min;
                this.Pqgs = max;
                this.padding = padding;
                this.Uqg9 = ((rects != null) ? rects : new List<prxs>());
            }

            /// <summary>
            /// Expands the specified rectangle.
            /// </summary>
            /// <param name="rect">The rectangle.</param>
            public void Expand(prxs rect)
            {
                this.Expand(rect.Left, rect.Right, rect);
            }

            /// <summary>
            /// Expands the specified coordinates and rectangle.
            /// </summary>
            /// <param name="x0">The minimum x value.</param>
            /// <param name="x1">The maximum x value.</param>
            /// <param name="rect">The rectangle.</param>
            private void Expand(double x0, double x1, prxs rect)
            {
                // Only widens: the span never shrinks, and every call appends rect, even when the
                // bounds do not change.
                if (x0 < this.Jqg6)
                {
                    this.Jqg6 = x0;
                }
                if (x1 > this.Pqgs)
                {
                    this.Pqgs = x1;
                }
                this.Uqg9.Add(rect);
            }

            /// <summary>
            /// Gets the start value of distance with the padding removed.
            /// </summary>
            /// <returns></returns>
            public double Start()
            {
                // Start and End extend the span by padding on both sides. Example: span 30..70
                // with padding 10 gives 20..80.
                return this.Jqg6 - this.padding;
            }

            /// <summary>
            /// Gets the end value of distance with the padding added.
            /// </summary>
            /// <returns></returns>
            public double End()
            {
                return this.Pqgs + this.padding;
            }
        }

        /// <summary>
        /// The extent of a vertical snap guide and the rectangles that produced it.
        /// </summary>
        public struct E1z
        {
            /// <summary>
            /// The anchor.
            /// </summary>
            public readonly double Xqgm;

            /// <summary>
            /// The min coordinate of the line
            /// </summary>
            public double TqgU;

            /// <summary>
            /// The max coordinate of the line
            /// </summary>
            public double HqgQ;

            /// <summary>
            /// The padding distance on either side of the line.
            /// </summary>
            private readonly double padding;

            /// <summary>
            /// A list of the rectangles that provided this metrics.
            /// </summary>
            public List<prxs> yqgh;

            public E1z(double anchor, double min, double max, double padding = 10.0, List<prxs> rects = null)
            {
                this.Xqgm = anchor;
                this.TqgU = min;
                this.HqgQ = max;
                this.padding = padding;
                this.yqgh = ((rects != null) ? rects : new List<prxs>());
            }

            /// <summary>
            /// Expands the specified rectangle.
            /// </summary>
            /// <param name="rect">The rectangle.</param>
            public void Expand(prxs rect)
            {
                this.Expand(rect.Top, rect.Bottom, rect);
            }

            /// <summary>
            /// Expands the specified coordinates and rectangle.
            /// </summary>
            /// <param name="y0">The minimum y value.</param>
            /// <param name="y1">The maximum y value.</param>
            /// <param name="rect">The rectangle.</param>
            private void Expand(double y0, double y1, prxs rect)
            {
                if (y0 < this.TqgU)
                {
                    this.TqgU = y0;
                }
                if (y1 > this.HqgQ)
                {
                    this.HqgQ = y1;
                }
                this.yqgh.Add(rect);
            }

            /// <summary>
            /// Gets the start value of distance with the padding removed.
            /// </summary>
            /// <returns></returns>
            public double Start()
            {
                return this.TqgU - this.padding;
            }

            /// <summary>
            /// Gets the end value of distance with the padding added.
            /// </summary>
            /// <returns></returns>
            public double End()
            {
                return this.HqgQ + this.padding;
            }
        }

        /// <summary>
        /// A struct to manage snap locations.
        /// </summary>
        private partial struct SnapLine : IComparable<SnapLine>
        {
            /// <summary>
            /// The bounds of the shape that's responsible for this snap
            /// </summary>
            public readonly prxs Bounds;

            /// <summary>
            /// The edge of the shape this snap refers to.
            /// </summary>
            public readonly SnapToLocation Location;

            /// <summary>
            /// The actual offset value
            /// </summary>
            public readonly double Offset;

            /// <summary>
            /// Indicates if the snap belongs to a copied element.
            /// </summary>
            public readonly bool IsCopy;

            public readonly bool Flag;

            /// <summary>
            /// Flag is always false from this constructor.
            /// </summary>
            public SnapLine(prxs bounds, SnapToLocation location, double offset, bool isCopy)
            {
                this.Bounds = bounds;
                this.Location = location;
                this.Offset = offset;
                this.IsCopy = isCopy;
                this.Flag = false;
            }

            /// <summary>
            /// A center line of bounds: through its vertical center when vertical is set, else
            /// through its horizontal center. Flag keeps the axis.
            /// </summary>
            public SnapLine(prxs bounds, bool vertical, bool isCopy)
            {
                this.Bounds = bounds;
                this.Location = SnapToLocation.Center;
                this.Offset = vertical ? bounds.Center.Y : bounds.Center.X;
                this.IsCopy = isCopy;
                this.Flag = vertical;
            }

            /// <summary>
            /// Offsets within 1e-05 compare equal. This is the same tolerance the matching code
            /// uses to treat lines as coincident.
            /// </summary>
            public int CompareTo(SnapLine other)
            {
                if (global::Utilities.Numerics.NumericExtensions.IsNear(this.Offset, other.Offset, 1e-05))
                {
                    return 0;
                }
                if (this.Offset < other.Offset)
                {
                    return -1;
                }
                return 1;
            }
        }

        private enum SnapToLocation
        {
            /// <summary>
            /// A begin edge (left or top) moved out by the padding distance.
            /// </summary>
            PaddedBegin,
            /// <summary>
            /// A begin edge, like left or top.
            /// </summary>
            Begin,
            /// <summary>
            /// An end edge, like right or bottom.
            /// </summary>
            End,
            /// <summary>
            /// An end edge (right or bottom) moved out by the padding distance.
            /// </summary>
            PaddedEnd,
            /// <summary>
            /// A center line.
            /// </summary>
            Center
        }
    }
}
