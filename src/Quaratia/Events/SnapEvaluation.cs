/*
 * Collects snap targets from rectangles and, for a rectangle being moved, picks the offset along X
 * or Y that best lines up its edges or its center with those targets, together with the guide
 * lines that show the match. Add and the two Populate methods split each rect into edge values
 * (pushed outward by the static offsets when padding is on) and center values, stored in four
 * lists: one per axis for edges and one per axis for centers. Baking sorts those lists and builds
 * baked copies without copy snaps, which queries read while Copy is off. The public Evaluate and
 * Best methods run GetYBestSnap or GetXBestSnap. These sweep the sorted lists in windows around
 * the source's begin edge, center and end edge, group targets that share an offset, weight each
 * group by closeness and cross-axis alignment, and keep the heaviest group. The sweeps share their
 * running group state through ref parameters, and each pass ends with a null-snap call that closes
 * its last group before the next pass starts.
 */
using System;
using System.Collections.Generic;
using System.Linq;

using Quaratia.Types;
using Shared.Numerics;
using G2e;

using Quaratia.Platform;
using Rect = global::gxqi.Qxqy;
using Size = global::Quaratia.SizeD;

namespace Quaratia.Events
{
    public partial class SnapEvaluation
    {
        /// <summary>
        /// Built from -100000, with 200000 in its last two arguments: the same magnitude as the
        /// default min and max limits that Add and the Populate methods use.
        /// </summary>
        public static readonly Rect NoClip = new Rect(-100000, -100000, 200000, 200000);

        /// <summary>
        /// Left and right edge values (X) of every added rect, plus padded values when
        /// PaddingEnabled is on; copy snaps included. Baking sorts this list in place.
        /// </summary>
        private readonly List<Snap> _targetSnapsVerticalLine;
        /// <summary>
        /// Center X of every added rect, from the Snap constructor called with vertical false.
        /// </summary>
        private readonly List<Snap> _targetSnapsVerticalCenter;
        /// <summary>
        /// Top and bottom edge values (Y) of every added rect, plus padded values; copy snaps
        /// included.
        /// </summary>
        private readonly List<Snap> _targetSnapsHorizontalLine;
        /// <summary>
        /// Center Y of every added rect, from the Snap constructor called with vertical true.
        /// </summary>
        private readonly List<Snap> _targetSnapsHorizontalCenter;
        /// <summary>
        /// This field and the next three hold the sorted raw lists minus copy snaps. They are null
        /// until the first bake and replaced by new lists on each bake, so snaps added later only
        /// reach them at the next bake.
        /// </summary>
        private List<Snap> _bakedSnapsVerticalLine;
        private List<Snap> _bakedSnapsVerticalCenter;
        private List<Snap> _bakedSnapsHorizontalLine;
        private List<Snap> _bakedSnapsHorizontalCenter;

        /// <summary>
        /// Set by an add made while Bake is on. The Bake setter rebuilds the vertical baked lists
        /// on the next switch from on to off and clears this flag; adds made while Bake is off
        /// never set it.
        /// </summary>
        private bool _verticalSnapsDirty;
        /// <summary>
        /// Same as the vertical flag, for the horizontal line and center lists.
        /// </summary>
        private bool _horizontalSnapsDirty;
        private bool _bake;
        private bool _copy;

        /// <summary>
        /// Static and shared by every instance: how far padded left and right values sit outside a
        /// rect. It is read only when a rect is added, so changing it later leaves existing snaps
        /// as they are.
        /// </summary>
        public static double HorizontalOffset = 0;
        /// <summary>
        /// Static: how far padded top and bottom values sit outside a rect; read at add time like
        /// HorizontalOffset.
        /// </summary>
        public static double VerticalOffset = 0;
        /// <summary>
        /// Static switch that makes both Populate methods add the padded edge values.
        /// </summary>
        public static bool PaddingEnabled = false;

        /// <summary>
        /// Which side of the moving rect a result matched: Begin is its top or left edge, Center
        /// its middle, End its bottom or right edge. These values are the keys of the guide
        /// dictionaries returned by the snap queries.
        /// </summary>
        public enum SnappingLocation
        {
            Begin = 0,
            Center = 1,
            End = 2
        }

        /// <summary>
        /// The kind of target value a Snap holds: a rect edge, an edge pushed outward by the
        /// padding offsets, or a center. Edge scoring weighs the kinds differently: for a top edge,
        /// a Begin target always counts, while End and PaddedEnd targets count only when the rects
        /// overlap.
        /// </summary>
        private enum SnapToLocation
        {
            PaddedBegin = 0,
            Begin = 1,
            End = 2,
            PaddedEnd = 3,
            Center = 4
        }

        private delegate double IndexValueFunction(int index);

        private delegate void IndexAction(int index);

        /// <summary>
        /// A horizontal line at Y = Value that serves as a guide. Left and Right grow to cover
        /// every rect passed to Expand, and Start and End add the margin on both sides. As a
        /// struct, copies share one Rects list but keep their own Left and Right, so a copy already
        /// stored in a list or dictionary does not see bounds widened by a later Expand on another
        /// copy.
        /// </summary>
        public struct HorizontalGuide
        {
            public readonly double Value;
            public double Left;
            public double Right;
            private readonly double _margin;
            public List<Rect> Rects;

            /// <summary>
            /// A default(HorizontalGuide) has a null Rects list, so Expand must only run on guides
            /// built through this constructor, which replaces a null list with an empty one. Every
            /// call in this class passes a margin of 10.
            /// </summary>
            public HorizontalGuide(double value, double left, double right, double margin = 10, List<Rect> rects = null)
            {
                Value = value;
                Left = left;
                Right = right;
                _margin = margin;
                Rects = rects ?? new List<Rect>();
            }

            /// <summary>
            /// Widens the span to include the rect's left and right and records the rect; Value
            /// never changes. Example: a guide spanning 20..60, expanded with a rect from 10 to 40,
            /// spans 10..60.
            /// </summary>
            public void Expand(Rect rect)
            {
                Expand(rect.Left, rect.Right, rect);
            }

            private void Expand(double x0, double x1, Rect rect)
            {
                if (x0 < Left)
                {
                    Left = x0;
                }
                if (x1 > Right)
                {
                    Right = x1;
                }
                Rects.Add(rect);
            }

            /// <summary>
            /// Left minus the margin; with the margin of 10 and Left at 20 this gives 10.
            /// </summary>
            public double Start()
            {
                return Left - _margin;
            }

            /// <summary>
            /// Right plus the margin, so the drawn line extends past the outermost rect on both
            /// ends.
            /// </summary>
            public double End()
            {
                return Right + _margin;
            }
        }

        /// <summary>
        /// HorizontalGuide turned on its side: a vertical line at X = Value whose Top and Bottom
        /// grow to cover expanded rects. The same copy rule applies to its shared Rects list.
        /// </summary>
        public struct VerticalGuide
        {
            public readonly double Value;
            public double Top;
            public double Bottom;
            private readonly double _margin;
            public List<Rect> Rects;

            public VerticalGuide(double value, double top, double bottom, double margin = 10, List<Rect> rects = null)
            {
                Value = value;
                Top = top;
                Bottom = bottom;
                _margin = margin;
                Rects = rects ?? new List<Rect>();
            }

            public void Expand(Rect rect)
            {
                Expand(rect.Top, rect.Bottom, rect);
            }

            private void Expand(double y0, double y1, Rect rect)
            {
                if (y0 < Top)
                {
                    Top = y0;
                }
                if (y1 > Bottom)
                {
                    Bottom = y1;
                }
                Rects.Add(rect);
            }

            /// <summary>
            /// Top minus the margin; End gives Bottom plus the margin.
            /// </summary>
            public double Start()
            {
                return Top - _margin;
            }

            public double End()
            {
                return Bottom + _margin;
            }
        }

        private partial struct Snap : IComparable<Snap>
        {
            /// <summary>
            /// The rect the value came from. Scoring reads its edges on the other axis to measure
            /// how well it lines up with the destination.
            /// </summary>
            public readonly Rect Rect;
            public readonly SnapToLocation SnapLocation;
            /// <summary>
            /// Position along the list's axis; lists are sorted on this value through CompareTo.
            /// </summary>
            public readonly double Value;
            /// <summary>
            /// Copy snaps stay in the raw lists but are left out of the baked lists.
            /// </summary>
            public readonly bool IsCopy;
            /// <summary>
            /// Set only by the center constructor. Edge snaps always carry false, so the list that
            /// holds a snap is what tells its axis.
            /// </summary>
            public readonly bool IsVertical;

            public Snap(Rect rect, bool vertical, bool copy)
            {
                Rect = rect;
                IsVertical = vertical;
                // vertical true gives the center Y, which goes to the horizontal center list;
                // false gives the center X. Example: a rect from 10 to 50 gives 30.
                Value = IsVertical ? (Rect.Top + Rect.Bottom) / 2 : (Rect.Right + Rect.Left) / 2;
                IsCopy = copy;
                SnapLocation = SnapToLocation.Center;
            }

            /// <summary>An edge snap at the given value, for the given side of the rect.</summary>
            public Snap(Rect rect, SnapToLocation location, double value, bool copy)
            {
                Rect = rect;
                SnapLocation = location;
                Value = value;
                IsCopy = copy;
                IsVertical = false;
            }

            public int CompareTo(Snap other)
            {
                // Values within 1e-05 compare as equal, so List.Sort treats them as ties. That
                // sort is not stable, so targets at the same value may come out in any order.
                if (Value.IsNear(other.Value, 1e-05)) return 0;
                if (Value < other.Value) return -1;
                return 1;
            }
        }

        public SnapEvaluation()
        {
            // Only the raw lists exist after construction; the baked lists stay null until a bake
            // runs.
            _targetSnapsVerticalLine = new List<Snap>();
            _targetSnapsVerticalCenter = new List<Snap>();
            _targetSnapsHorizontalLine = new List<Snap>();
            _targetSnapsHorizontalCenter = new List<Snap>();
        }

        public bool Bake
        {
            get { return _bake; }
            set
            {
                // Setting the current value again does nothing, so no bake is triggered.
                if (_bake == value) return;
                _bake = value;

                // Switching on only starts collecting dirty flags; the sorting happens when the
                // flag is switched off.
                if (_bake) return;

                // Only an axis that received adds while the flag was on is re-sorted and
                // refiltered.
                if (_verticalSnapsDirty)
                {
                    BakeVerticalSnaps();
                    _verticalSnapsDirty = false;
                }
                if (_horizontalSnapsDirty)
                {
                    BakeHorizontalSnaps();
                    _horizontalSnapsDirty = false;
                }
            }
        }

        public IDisposable TargetBake()
        {
            // Passes the current flag, so a scope opened inside one that already bakes leaves both
            // the flag and the final bake to the outer scope. Typical use wraps a batch of Add
            // calls in a using block.
            return new BakeScope(this, Bake);
        }

        /// <summary>
        /// The scope TargetBake gives out: it turns Bake on while it lives and off again when it is
        /// disposed, so adds made inside a using block are sorted once at its end. Inside a scope
        /// that already bakes it changes nothing (as the other builds' guard skips when the flag is on).
        /// </summary>
        private sealed class BakeScope : IDisposable
        {
            /// <summary>
            /// Stays null when the scope has nothing to undo, which makes Dispose do nothing. It is
            /// cleared after the first Dispose, so disposing twice changes the flag only once.
            /// </summary>
            private SnapEvaluation owner;
            /// <summary>
            /// The Bake value seen at creation; Dispose restores it.
            /// </summary>
            private readonly bool value;

            public BakeScope(SnapEvaluation owner, bool value)
            {
                this.value = value;
                if (value)
                {
                    // Already baking: owner stays null, so neither this constructor nor Dispose
                    // touches the flag.
                    return;
                }
                this.owner = owner;
                // value is false here, so !value switches Bake on.
                owner.SetBakeSnaps(!value);
            }

            public void Dispose()
            {
                if (owner != null)
                {
                    // value is false here, so this switches Bake off, which runs any pending bakes
                    // through the setter.
                    owner.SetBakeSnaps(value);
                    owner = null;
                }
            }
        }

        private void BakeHorizontalSnaps()
        {
            // Sorts the raw list in place, then takes its non-copy snaps in that sorted order as
            // the new baked list. Because the raw list is sorted too, Copy mode also sees
            // ascending values, up to the snaps added after this bake.
            _targetSnapsHorizontalLine.Sort();
            _bakedSnapsHorizontalLine =
                _targetSnapsHorizontalLine.Where(snap => !snap.IsCopy).ToList();

            _targetSnapsHorizontalCenter.Sort();
            _bakedSnapsHorizontalCenter =
                _targetSnapsHorizontalCenter.Where(snap => !snap.IsCopy).ToList();
        }

        private void BakeVerticalSnaps()
        {
            _targetSnapsVerticalLine.Sort();
            _bakedSnapsVerticalLine =
                _targetSnapsVerticalLine.Where(snap => !snap.IsCopy).ToList();

            _targetSnapsVerticalCenter.Sort();
            _bakedSnapsVerticalCenter =
                _targetSnapsVerticalCenter.Where(snap => !snap.IsCopy).ToList();
        }

        /// <summary>
        /// Chooses which lists every query reads. When on, queries read the raw lists, copy snaps
        /// included; when off, the baked lists without them. The scans assume ascending values,
        /// which the raw lists hold only for snaps added before the last bake, and the baked lists
        /// exist only after a bake.
        /// </summary>
        public bool Copy
        {
            get
            {
                return _copy;
            }
            set
            {
                _copy = value;
            }
        }

        /// <summary>
        /// Each of these four properties picks a raw list or its baked counterpart by Copy, and
        /// returns the list itself, which callers then walk by index or foreach.
        /// </summary>
        private List<Snap> CurrentTargetSnapsVerticalLine
        {
            get
            {
                return Copy ? _targetSnapsVerticalLine : _bakedSnapsVerticalLine;
            }
        }

        private List<Snap> CurrentTargetSnapsVerticalCenter
        {
            get
            {
                return Copy ? _targetSnapsVerticalCenter : _bakedSnapsVerticalCenter;
            }
        }

        private List<Snap> CurrentTargetSnapsHorizontalLine
        {
            get
            {
                return Copy ? _targetSnapsHorizontalLine : _bakedSnapsHorizontalLine;
            }
        }

        private List<Snap> CurrentTargetSnapsHorizontalCenter
        {
            get
            {
                return Copy ? _targetSnapsHorizontalCenter : _bakedSnapsHorizontalCenter;
            }
        }

        /// <summary>
        /// Adds targets for a surface of the given size: a rect built from 0, and, when the width
        /// is positive, two more built from the width and from the rounded half width. Each goes
        /// through Add, so each also feeds the horizontal lists.
        /// </summary>
        public void AddVerticalSnaps(Size size)
        {
            Add(new Rect(0, 0, 0, 0), false);
            // A zero or negative width adds only the rect built from 0.
            if (size.Width > 0)
            {
                Add(new Rect(size.Width, 0, 0, 0), false);
                Add(new Rect((size.Width / 2).Round(), 0, 0, 0), false);
            }
        }

        public void Add(Rect rect, bool copy)
        {
            // Feeds the rect to both planes with limits of ±100000 on the edge values; centers are
            // added with no limit check.
            PopulateTargetSnapsVerticalPlane(rect, copy, true, -100000, 100000);
            PopulateTargetSnapsHorizontalPlane(rect, copy, true, -100000, 100000);
        }

        /// <summary>
        /// Appends the left and right values to the vertical line list when each lies strictly
        /// between min and max, padded values pushed outward by HorizontalOffset when
        /// PaddingEnabled is on, and the center X unless addCenter is false. Example: left 10,
        /// right 50 and offset 8 give 10, 50, padded 2 and 58, and center 30. New values go
        /// unsorted at the end of the raw list.
        /// </summary>
        public void PopulateTargetSnapsVerticalPlane(Rect wRect, bool copy, bool addCenter = true, double min = -100000, double max = 100000)
        {
            double left = wRect.Left;
            double right = wRect.Right;
            // Both bounds are exclusive: a value equal to min or max is dropped.
            if (left > min && left < max)
            {
                _targetSnapsVerticalLine.Add(new Snap(wRect, SnapToLocation.Begin, left, copy));
            }
            if (right > min && right < max)
            {
                _targetSnapsVerticalLine.Add(new Snap(wRect, SnapToLocation.End, right, copy));
            }
            // The padding statics are read here, so changing them later does not alter snaps
            // already added.
            if (PaddingEnabled)
            {
                double paddedLeft = left - HorizontalOffset;
                double paddedRight = right + HorizontalOffset;
                if (paddedLeft > min && paddedLeft < max)
                {
                    _targetSnapsVerticalLine.Add(new Snap(wRect, SnapToLocation.PaddedBegin, paddedLeft, copy));
                }
                if (paddedRight > min && paddedRight < max)
                {
                    _targetSnapsVerticalLine.Add(new Snap(wRect, SnapToLocation.PaddedEnd, paddedRight, copy));
                }
            }
            if (addCenter)
            {
                _targetSnapsVerticalCenter.Add(new Snap(wRect, false, copy));
            }
            // Only marks the axis dirty; sorting waits until Bake is switched off. With Bake off
            // nothing is marked, so the baked lists miss this rect until a later bake.
            if (Bake)
            {
                _verticalSnapsDirty = true;
            }
        }

        /// <summary>
        /// Same as the vertical plane, on Y: top and bottom edges padded by VerticalOffset, and the
        /// center Y added to the horizontal center list.
        /// </summary>
        public void PopulateTargetSnapsHorizontalPlane(Rect wRect, bool copy, bool addCenter = true, double min = -100000, double max = 100000)
        {
            double top = wRect.Top;
            double bottom = wRect.Bottom;
            if (top > min && top < max)
            {
                _targetSnapsHorizontalLine.Add(new Snap(wRect, SnapToLocation.Begin, top, copy));
            }
            if (bottom > min && bottom < max)
            {
                _targetSnapsHorizontalLine.Add(new Snap(wRect, SnapToLocation.End, bottom, copy));
            }
            if (PaddingEnabled)
            {
                double paddedTop = top - VerticalOffset;
                double paddedBottom = bottom + VerticalOffset;
                if (paddedTop > min && paddedTop < max)
                {
                    _targetSnapsHorizontalLine.Add(new Snap(wRect, SnapToLocation.PaddedBegin, paddedTop, copy));
                }
                if (paddedBottom > min && paddedBottom < max)
                {
                    _targetSnapsHorizontalLine.Add(new Snap(wRect, SnapToLocation.PaddedEnd, paddedBottom, copy));
                }
            }
            if (addCenter)
            {
                _targetSnapsHorizontalCenter.Add(new Snap(wRect, true, copy));
            }
            if (Bake)
            {
                _horizontalSnapsDirty = true;
            }
        }

        /// <summary>
        /// Finds the Y offset; the guides it reports are horizontal lines keyed by the side of the
        /// moving rect they match. Returns 100000 when no group gained weight and AddFixedYEdge set
        /// nothing.
        /// </summary>
        public double EvaluateVerticalSnap(Rect sourceRect, Rect wDestinationRect, double dist, Position placement,
            out Dictionary<SnappingLocation, HorizontalGuide> snaps)
        {
            return GetYBestSnap(sourceRect, wDestinationRect, dist, placement, out snaps);
        }

        /// <summary>
        /// Finds the X offset and reports vertical guide lines; 100000 has the same meaning as for
        /// the Y query.
        /// </summary>
        public double BestHorizontalSnap(Rect sourceRect, Rect nDestinationRect, double dist, Position placement, out Dictionary<SnappingLocation, VerticalGuide> snaps)
        {
            return GetXBestSnap(sourceRect, nDestinationRect, dist, placement, out snaps);
        }

        /// <summary>
        /// Sum of the top and bottom gaps. Example: tops 10 and 12 with bottoms 50 and 47 give 2 +
        /// 3 = 5; zero means both rects cover the same Y range.
        /// </summary>
        private static double VerticalEdgeDistance(Rect first, Rect second)
        {
            return Math.Abs(first.Top - second.Top) + Math.Abs(first.Bottom - second.Bottom);
        }

        /// <summary>
        /// Sum of the left and right gaps; the Y scoring uses it as a penalty for how poorly two
        /// rects line up across X.
        /// </summary>
        private static double HorizontalEdgeDistance(Rect first, Rect second)
        {
            return Math.Abs(first.Left - second.Left) + Math.Abs(first.Right - second.Right);
        }

        private static double CenterX(Rect rect)
        {
            return (rect.Left + rect.Right) / 2;
        }

        private static double CenterY(Rect rect)
        {
            return (rect.Top + rect.Bottom) / 2;
        }

        /// <summary>
        /// Nearest-line search along Y in three passes from the largest value down: the bottom
        /// edge, then the center, then the top edge. Each pass keeps the offset of smallest
        /// magnitude. A later pass wins only if it is at least as close, and on an exact tie only
        /// with the same sign; a strict win clears the flags of earlier passes. Returns the offset
        /// to add to the rect, or 100000 when the lists are empty.
        /// </summary>
        private double GetVerticalSnap(Rect sourceRect, double dist, out IEnumerable<SnappingLocation> locations)
        {
            // A value is skipped when it lies within dist below the last value used, so close
            // neighbours are checked only once.
            double previousValue = 100000;
            double bestValue = 100000;
            bool snapsBegin = false;
            bool snapsCenter = false;
            bool snapsEnd = false;

            var lines = CurrentTargetSnapsHorizontalLine;
            for (int i = lines.Count - 1; i >= 0; i--)
            {
                double value = lines[i].Value;
                if (previousValue - value <= dist) continue;
                previousValue = value;
                // How far the rect must move to put its bottom on this value.
                double offset = value - sourceRect.Bottom;
                // Strictly closer only, so of two equally near values the first one seen, the
                // higher, is kept.
                if (Math.Abs(offset) < Math.Abs(bestValue))
                {
                    bestValue = offset;
                    if (Math.Abs(bestValue) <= dist)
                    {
                        snapsEnd = true;
                    }
                }
                // The list is walked downward, so once a value at or below the bottom has been
                // checked, every later value is farther away.
                if (value <= sourceRect.Bottom) break;
            }

            previousValue = 100000;
            var centers = CurrentTargetSnapsHorizontalCenter;
            for (int i = centers.Count - 1; i >= 0; i--)
            {
                double value = centers[i].Value;
                if (previousValue - value <= dist) continue;
                previousValue = value;
                double center = CenterY(sourceRect);
                double offset = value - center;
                // At least as close: a center match can take over from an equally near bottom
                // match.
                if (Math.Abs(offset) <= Math.Abs(bestValue))
                {
                    if (Math.Abs(offset) <= dist)
                    {
                        if (Math.Abs(offset) == Math.Abs(bestValue))
                        {
                            // Same distance in the opposite direction: the move already chosen
                            // stays, and continue also skips the break test below.
                            if (offset != bestValue) continue;
                        }
                        else
                        {
                            // Strictly closer than the bottom match, so the bottom edge no longer
                            // lands on a line.
                            snapsEnd = false;
                        }
                        snapsCenter = true;
                    }
                    // Stored even when outside dist, so the top pass must beat this value as well.
                    bestValue = offset;
                }
                if (value <= center) break;
            }

            // Example with dist 5, bottom 100, top 60 and line values 103 and 58. The bottom pass
            // keeps 3 and sets End. The top pass finds 58 - 60 = -2, which is strictly closer, so
            // it clears End, sets Begin, and the result is -2 with Begin only.
            previousValue = 100000;
            for (int i = lines.Count - 1; i >= 0; i--)
            {
                double value = lines[i].Value;
                if (previousValue - value <= dist) continue;
                previousValue = value;
                double offset = value - sourceRect.Top;
                if (Math.Abs(offset) <= Math.Abs(bestValue))
                {
                    if (Math.Abs(offset) <= dist)
                    {
                        if (Math.Abs(offset) == Math.Abs(bestValue))
                        {
                            if (offset != bestValue) continue;
                        }
                        else
                        {
                            snapsEnd = false;
                            snapsCenter = false;
                        }
                        snapsBegin = true;
                    }
                    bestValue = offset;
                }
                if (value <= sourceRect.Top) break;
            }

            // Locations come out in End, Center, Begin order; several appear together only when
            // they matched at the same offset.
            var snaps = new List<SnappingLocation>();
            if (snapsEnd)
            {
                snaps.Add(SnappingLocation.End);
            }
            if (snapsCenter)
            {
                snaps.Add(SnappingLocation.Center);
            }
            if (snapsBegin)
            {
                snaps.Add(SnappingLocation.Begin);
            }

            locations = snaps;

            return bestValue;
        }

        /// <summary>
        /// The same search on X over the vertical lists: the right edge as End, the center X as
        /// Center, and the left edge as Begin.
        /// </summary>
        private double GetHorizontalSnap(Rect sourceRect, double dist, out IEnumerable<SnappingLocation> locations)
        {
            double previousValue = 100000;
            double bestValue = 100000;
            bool snapsBegin = false;
            bool snapsCenter = false;
            bool snapsEnd = false;

            var lines = CurrentTargetSnapsVerticalLine;
            for (int i = lines.Count - 1; i >= 0; i--)
            {
                double value = lines[i].Value;
                if (previousValue - value <= dist) continue;
                previousValue = value;
                double offset = value - sourceRect.Right;
                if (Math.Abs(offset) < Math.Abs(bestValue))
                {
                    bestValue = offset;
                    if (Math.Abs(bestValue) <= dist)
                    {
                        snapsEnd = true;
                    }
                }
                // Walked downward, so the pass stops after the first value at or left of the right
                // edge.
                if (value <= sourceRect.Right) break;
            }

            previousValue = 100000;
            var centers = CurrentTargetSnapsVerticalCenter;
            for (int i = centers.Count - 1; i >= 0; i--)
            {
                double value = centers[i].Value;
                if (previousValue - value <= dist) continue;
                previousValue = value;
                double center = CenterX(sourceRect);
                double offset = value - center;
                if (Math.Abs(offset) <= Math.Abs(bestValue))
                {
                    if (Math.Abs(offset) <= dist)
                    {
                        if (Math.Abs(offset) == Math.Abs(bestValue))
                        {
                            if (offset != bestValue) continue;
                        }
                        else
                        {
                            snapsEnd = false;
                        }
                        snapsCenter = true;
                    }
                    bestValue = offset;
                }
                // Stop once the source center has been passed; later values lie farther left.
                if (value <= center) break;
            }

            previousValue = 100000;
            for (int i = lines.Count - 1; i >= 0; i--)
            {
                double value = lines[i].Value;
                if (previousValue - value <= dist) continue;
                previousValue = value;
                double offset = value - sourceRect.Left;
                if (Math.Abs(offset) <= Math.Abs(bestValue))
                {
                    if (Math.Abs(offset) <= dist)
                    {
                        if (Math.Abs(offset) == Math.Abs(bestValue))
                        {
                            if (offset != bestValue) continue;
                        }
                        else
                        {
                            snapsEnd = false;
                            snapsCenter = false;
                        }
                        snapsBegin = true;
                    }
                    bestValue = offset;
                }
                if (value <= sourceRect.Left) break;
            }

            var snaps = new List<SnappingLocation>();
            if (snapsEnd)
            {
                snaps.Add(SnappingLocation.End);
            }
            if (snapsCenter)
            {
                snaps.Add(SnappingLocation.Center);
            }
            if (snapsBegin)
            {
                snaps.Add(SnappingLocation.Begin);
            }

            locations = snaps;

            return bestValue;
        }

        /// <summary>
        /// Scores each target within dist of the top, center or bottom as the squared offset times
        /// the mean left and right gap between the source and the target's rect, and keeps the
        /// lowest score. Lists are walked upward and each pass stops past its window. Example: top
        /// 50 and a line at 53 whose rect's left and right differ by 4 and 6 give 3² × 5 = 45. A
        /// target whose rect has the same left and right as the source scores 0.
        /// </summary>
        private double GetWeightedVerticalSnap(Rect sourceRect, double dist, out IEnumerable<SnappingLocation> locations)
        {
            double bestScore = 100000;
            double bestValue = 100000;

            foreach (var snap in CurrentTargetSnapsHorizontalLine)
            {
                double value = snap.Value;
                if (value < sourceRect.Top - dist) continue;
                if (value > sourceRect.Top + dist) break;
                double score = value - sourceRect.Top;
                score = score * score;
                double edgeDistance = Math.Abs(sourceRect.Right - snap.Rect.Right);
                edgeDistance = edgeDistance + Math.Abs(sourceRect.Left - snap.Rect.Left);
                edgeDistance = edgeDistance / 2;
                score = score * edgeDistance;
                // Strict comparison, so of equal scores the earlier pass and the lower value win.
                // bestValue stays 100000 when no target lay in any window.
                if (score < bestScore)
                {
                    bestScore = score;
                    bestValue = value - sourceRect.Top;
                }
            }

            foreach (var snap in CurrentTargetSnapsHorizontalCenter)
            {
                double value = snap.Value;
                double center = CenterY(sourceRect);
                if (value < center - dist) continue;
                if (value > center + dist) break;
                double score = value - center;
                score = score * score;
                double edgeDistance = Math.Abs(sourceRect.Right - snap.Rect.Right);
                edgeDistance = edgeDistance + Math.Abs(sourceRect.Left - snap.Rect.Left);
                edgeDistance = edgeDistance / 2;
                score = score * edgeDistance;
                if (score < bestScore)
                {
                    bestScore = score;
                    bestValue = value - center;
                }
            }

            foreach (var snap in CurrentTargetSnapsHorizontalLine)
            {
                double value = snap.Value;
                if (value < sourceRect.Bottom - dist) continue;
                if (value > sourceRect.Bottom + dist) break;
                double score = value - sourceRect.Bottom;
                score = score * score;
                double edgeDistance = Math.Abs(sourceRect.Right - snap.Rect.Right);
                edgeDistance = edgeDistance + Math.Abs(sourceRect.Left - snap.Rect.Left);
                edgeDistance = edgeDistance / 2;
                score = score * edgeDistance;
                if (score < bestScore)
                {
                    bestScore = score;
                    bestValue = value - sourceRect.Bottom;
                }
            }

            var snaps = new List<SnappingLocation>();

            // Reports each side that lands on a target after the move, in Begin, Center, End
            // order. Each scan stops at its first match or at the first value past its point.
            double top = bestValue + sourceRect.Top;
            foreach (var snap in CurrentTargetSnapsHorizontalLine)
            {
                double value = snap.Value;
                if (top.IsNear(value, 1e-05))
                {
                    snaps.Add(SnappingLocation.Begin);
                    break;
                }
                if (value > top) break;
            }

            double center2 = bestValue + (sourceRect.Top + sourceRect.Bottom) / 2;
            foreach (var snap in CurrentTargetSnapsHorizontalCenter)
            {
                double value = snap.Value;
                if (center2.IsNear(value, 1e-05))
                {
                    snaps.Add(SnappingLocation.Center);
                    break;
                }
                if (value > center2) break;
            }

            double bottom = bestValue + sourceRect.Bottom;
            foreach (var snap in CurrentTargetSnapsHorizontalLine)
            {
                double value = snap.Value;
                if (bottom.IsNear(value, 1e-05))
                {
                    snaps.Add(SnappingLocation.End);
                    break;
                }
                if (value > bottom) break;
            }

            locations = snaps;

            return bestValue;
        }

        /// <summary>
        /// Groups the targets in each window by identical offset, weights each group by the kinds
        /// of snaps in it, scores it as weight times the absolute offset, and keeps the highest
        /// score. Example: top 40 and dist 5, with line values 42 Begin, 42 End and 44 Begin. The
        /// group at offset 2 weighs 1.5 and scores 3, the group at 4 weighs 1 and scores 4, so 4 is
        /// chosen.
        /// </summary>
        private double GetGroupedVerticalSnap(Rect sourceRect, double dist, out IEnumerable<SnappingLocation> locations)
        {
            double bestValue = 100000;
            double bestScore = 0;
            double offset = 100000;
            double weight = 0;

            foreach (var snap in CurrentTargetSnapsHorizontalLine)
            {
                double value = snap.Value;
                if (value < sourceRect.Top - dist) continue;
                // Groups split on exact inequality of offsets. The group just closed is scored
                // before the new one starts; the first close scores 0 because weight starts at 0.
                if (offset != value - sourceRect.Top)
                {
                    double score = weight * Math.Abs(offset);
                    if (score > bestScore)
                    {
                        bestScore = score;
                        bestValue = offset;
                    }
                    offset = value - sourceRect.Top;
                    weight = 0;
                }
                // The break comes after the close, so the last group inside the window is scored.
                // The lines after the loop cover a list that ends inside the window.
                if (value > sourceRect.Top + dist) break;
                switch (snap.SnapLocation)
                {
                    // For the top edge, Begin and PaddedEnd count fully and End counts half;
                    // PaddedBegin adds nothing.
                    case SnapToLocation.Begin:
                    case SnapToLocation.PaddedEnd:
                        weight = weight + 1;
                        break;
                    case SnapToLocation.End:
                        weight = weight + 0.5;
                        break;
                }
            }
            double topScore = weight * Math.Abs(offset);
            if (topScore > bestScore)
            {
                bestScore = topScore;
                bestValue = offset;
            }
            offset = 100000;
            weight = 0;

            foreach (var snap in CurrentTargetSnapsHorizontalCenter)
            {
                double value = snap.Value;
                double center = CenterY(sourceRect);
                if (value < center - dist) continue;
                if (offset != value - center)
                {
                    double score = weight * Math.Abs(offset);
                    if (score > bestScore)
                    {
                        bestScore = score;
                        bestValue = offset;
                    }
                    offset = value - center;
                    weight = 0;
                }
                if (value > center + dist) break;
                // Every center target in the window counts fully, whatever its kind.
                weight = weight + 1;
            }
            double centerScore = weight * Math.Abs(offset);
            if (centerScore > bestScore)
            {
                bestScore = centerScore;
                bestValue = offset;
            }
            offset = 100000;
            weight = 0;

            foreach (var snap in CurrentTargetSnapsHorizontalLine)
            {
                double value = snap.Value;
                if (value < sourceRect.Bottom - dist) continue;
                if (offset != value - sourceRect.Bottom)
                {
                    double score = weight * Math.Abs(offset);
                    if (score > bestScore)
                    {
                        bestScore = score;
                        bestValue = offset;
                    }
                    offset = value - sourceRect.Bottom;
                    weight = 0;
                }
                if (value > sourceRect.Bottom + dist) break;
                switch (snap.SnapLocation)
                {
                    // For the bottom edge, PaddedBegin and End count fully and Begin counts half;
                    // PaddedEnd adds nothing.
                    case SnapToLocation.PaddedBegin:
                    case SnapToLocation.End:
                        weight = weight + 1;
                        break;
                    case SnapToLocation.Begin:
                        weight = weight + 0.5;
                        break;
                }
            }
            double bottomScore = weight * Math.Abs(offset);
            if (bottomScore > bestScore)
            {
                bestScore = bottomScore;
                bestValue = offset;
            }

            var snaps = new List<SnappingLocation>();
            locations = snaps;

            // No group scored above zero: returns the score, which is about 0, with an empty
            // location list.
            if (bestScore.IsZero(1e-05))
            {
                return bestScore;
            }

            double top = bestValue + sourceRect.Top;
            // Each scan looks only at the first target at or past its point, and adds the side
            // only when that target lies on it.
            foreach (var snap in CurrentTargetSnapsHorizontalLine)
            {
                if (snap.Value < top) continue;
                if (top.IsNear(snap.Value, 1e-05))
                {
                    snaps.Add(SnappingLocation.Begin);
                }
                break;
            }

            double centerValue = bestValue + CenterY(sourceRect);
            foreach (var snap in CurrentTargetSnapsHorizontalCenter)
            {
                if (snap.Value < centerValue) continue;
                if (centerValue.IsNear(snap.Value, 1e-05))
                {
                    snaps.Add(SnappingLocation.Center);
                }
                break;
            }

            double bottom = bestValue + sourceRect.Bottom;
            foreach (var snap in CurrentTargetSnapsHorizontalLine)
            {
                if (snap.Value < bottom) continue;
                if (bottom.IsNear(snap.Value, 1e-05))
                {
                    snaps.Add(SnappingLocation.End);
                }
                break;
            }

            return bestValue;
        }

        private double GetYBestSnap(Rect sourceRect, Rect wDestinationRect, double dist, Position placement,
            out Dictionary<SnappingLocation, HorizontalGuide> snaps)
        {
            // Running state that every pass shares by ref: the offset and weight of the open
            // group, the best weight and offset so far, and the guide being grown. bestOffset
            // stays 100000 when nothing wins.
            double bestOffset = 100000;
            double bestWeight = 0;
            double currentWeight = 0;
            // -100000 matches no real offset, so the first target in a window opens a fresh guide
            // before Expand can run on the default guide, whose Rects list is null.
            double currentOffset = -100000;
            var currentGuide = default(HorizontalGuide);
            snaps = new Dictionary<SnappingLocation, HorizontalGuide>();
            var topGuides = new List<HorizontalGuide>();

            // When placement.Rvx6() is false, the top edge is scored: line targets first, then
            // center targets that line up with the top. Each loop stops when the helper reports a
            // value past the window.
            if (!placement.Rvx6())
            {
                var locations = new[] { SnapToLocation.Begin, SnapToLocation.PaddedEnd, SnapToLocation.End };
                foreach (var snap in CurrentTargetSnapsHorizontalLine)
                {
                    if (!EvaluateYEdgeSnap(wDestinationRect, dist, sourceRect.Top, wDestinationRect.Top, topGuides, locations,
                        ref currentOffset, ref currentWeight, ref bestWeight, ref bestOffset, ref currentGuide, snap))
                    {
                        break;
                    }
                }
                // A null snap gives the value 1e6, which lies past the window, so the helper only
                // closes and commits the open group and returns before reading the snap. It also
                // moves currentOffset to a value no real target shares, so the next pass cannot
                // merge into a group from this one.
                EvaluateYEdgeSnap(wDestinationRect, dist, sourceRect.Top, wDestinationRect.Top, topGuides, locations,
                    ref currentOffset, ref currentWeight, ref bestWeight, ref bestOffset, ref currentGuide, null);
                foreach (var snap in CurrentTargetSnapsHorizontalCenter)
                {
                    if (!EvaluateYCenterLineSnap(wDestinationRect, dist, sourceRect.Top, wDestinationRect.Top, topGuides,
                        ref currentOffset, ref currentWeight, ref bestWeight, ref bestOffset, ref currentGuide, snap))
                    {
                        break;
                    }
                }
                EvaluateYCenterLineSnap(wDestinationRect, dist, sourceRect.Top, wDestinationRect.Top, topGuides,
                    ref currentOffset, ref currentWeight, ref bestWeight, ref bestOffset, ref currentGuide, null);
            }
            else
            {
                // When placement.Rvx6() is true the top is not scored; AddFixedYEdge only looks
                // for a target already level with the destination's top.
                AddFixedYEdge(wDestinationRect, true, topGuides, snaps, bestWeight, ref bestOffset, ref currentOffset, ref currentGuide);
            }

            var centerGuides = new List<HorizontalGuide>();
            double centerDist;
            // The center window is halved when either placement check holds.
            if (placement.Rvx6() || placement.HvxA())
                centerDist = dist / 2;
            else
                centerDist = dist;
            foreach (var snap in CurrentTargetSnapsHorizontalCenter)
            {
                if (!EvaluateYCenterSnap(sourceRect, wDestinationRect, placement, centerDist, centerGuides,
                    ref currentOffset, ref currentWeight, ref bestWeight, ref bestOffset, ref currentGuide, snap))
                {
                    break;
                }
            }
            // Center groups compete with the top groups through the shared bestWeight, while their
            // guides go to a separate list.
            EvaluateYCenterSnap(sourceRect, wDestinationRect, placement, centerDist, centerGuides,
                ref currentOffset, ref currentWeight, ref bestWeight, ref bestOffset, ref currentGuide, null);

            var bottomGuides = new List<HorizontalGuide>();
            // Bottom edge, mirroring the top: End always counts; PaddedBegin counts fully and
            // Begin counts half, but only when the rects overlap in X.
            if (!placement.HvxA())
            {
                var locations = new[] { SnapToLocation.End, SnapToLocation.PaddedBegin, SnapToLocation.Begin };
                foreach (var snap in CurrentTargetSnapsHorizontalLine)
                {
                    if (!EvaluateYEdgeSnap(wDestinationRect, dist, sourceRect.Bottom, wDestinationRect.Bottom, bottomGuides, locations,
                        ref currentOffset, ref currentWeight, ref bestWeight, ref bestOffset, ref currentGuide, snap))
                    {
                        break;
                    }
                }
                EvaluateYEdgeSnap(wDestinationRect, dist, sourceRect.Bottom, wDestinationRect.Bottom, bottomGuides, locations,
                    ref currentOffset, ref currentWeight, ref bestWeight, ref bestOffset, ref currentGuide, null);
                foreach (var snap in CurrentTargetSnapsHorizontalCenter)
                {
                    if (!EvaluateYCenterLineSnap(wDestinationRect, dist, sourceRect.Bottom, wDestinationRect.Bottom, bottomGuides,
                        ref currentOffset, ref currentWeight, ref bestWeight, ref bestOffset, ref currentGuide, snap))
                    {
                        break;
                    }
                }
                EvaluateYCenterLineSnap(wDestinationRect, dist, sourceRect.Bottom, wDestinationRect.Bottom, bottomGuides,
                    ref currentOffset, ref currentWeight, ref bestWeight, ref bestOffset, ref currentGuide, null);
            }
            else
            {
                AddFixedYEdge(wDestinationRect, false, bottomGuides, snaps, bestWeight, ref bestOffset, ref currentOffset, ref currentGuide);
            }

            // Guide matching: with the chosen offset applied to sourceRect, the guides of each
            // side whose value equals the moved position are put into the dictionary. Each loop
            // walks upward and stops at the first value not below the position, since a matching
            // value cannot come after it.
            double top = bestOffset + sourceRect.Top;
            foreach (var snap in CurrentTargetSnapsHorizontalLine)
            {
                double value = snap.Value;
                MatchYGuides(value, top, topGuides, snaps, SnappingLocation.Begin);
                if (!(value < top)) break;
            }
            // Center targets can also line up with the top edge, so they are checked against the
            // same top guides.
            foreach (var snap in CurrentTargetSnapsHorizontalCenter)
            {
                double value = snap.Value;
                MatchYGuides(value, top, topGuides, snaps, SnappingLocation.Begin);
                if (!(value < top)) break;
            }

            double center = bestOffset + CenterY(sourceRect);
            foreach (var snap in CurrentTargetSnapsHorizontalCenter)
            {
                double value = snap.Value;
                MatchYGuides(value, center, centerGuides, snaps, SnappingLocation.Center);
                if (!(value < center)) break;
            }

            double bottom = bestOffset + sourceRect.Bottom;
            foreach (var snap in CurrentTargetSnapsHorizontalLine)
            {
                double value = snap.Value;
                MatchYGuides(value, bottom, bottomGuides, snaps, SnappingLocation.End);
                if (!(value < bottom)) break;
            }
            foreach (var snap in CurrentTargetSnapsHorizontalCenter)
            {
                double value = snap.Value;
                MatchYGuides(value, bottom, bottomGuides, snaps, SnappingLocation.End);
                if (!(value < bottom)) break;
            }

            return bestOffset;
        }

        /// <summary>
        /// Scores one center target for the moving rect's center. The window lies around the source
        /// center, while the offset is measured from the destination center. Returns false to end
        /// the loop once the value is past the window.
        /// </summary>
        private static bool EvaluateYCenterSnap(Rect sourceRect, Rect wDestinationRect, Position placement, double dist, List<HorizontalGuide> guides,
            ref double currentOffset, ref double currentWeight, ref double bestWeight, ref double bestOffset, ref HorizontalGuide currentGuide, Snap? snap)
        {
            double snapValue = snap?.Value ?? 1e6;
            double sourceCenter = CenterY(sourceRect);
            // Below the window: skipped without touching the group state.
            if (snapValue < sourceCenter - dist)
            {
                return true;
            }
            double penalty = 0;
            Rect snapRect = snap?.Rect ?? Rect.rWyH;
            if (UpdateYGuide(wDestinationRect, snapValue, guides, sourceCenter, CenterY(wDestinationRect), dist, snapRect,
                ref currentOffset, ref currentWeight, ref bestWeight, ref bestOffset, ref currentGuide, ref penalty))
            {
                return false;
            }
            // A target as tall as the destination, within 1e-05, adds no weight and no guide,
            // though it still opened the group at its offset.
            if (!snapRect.Height.IsNear(wDestinationRect.Height, 1e-05))
            {
                // Weight 1 when neither placement check holds, 0.2 otherwise, divided by the
                // penalty. Example: a penalty of 99 adds 1/99 or 0.2/99.
                double weight = !placement.Rvx6() && !placement.HvxA() ? 1 : 0.2;
                currentWeight = currentWeight + weight / penalty;
                currentGuide.Expand(snapRect);
            }
            return true;
        }

        /// <summary>
        /// Scores one line target for a top or bottom edge. acceptedLocations lists, in order, the
        /// kind that always counts, the kind that counts fully only on overlap, and the kind that
        /// counts half only on overlap.
        /// </summary>
        private static bool EvaluateYEdgeSnap(Rect wDestinationRect, double dist, double sourceEdge, double targetEdge,
            List<HorizontalGuide> guides, SnapToLocation[] acceptedLocations,
            ref double currentOffset, ref double currentWeight, ref double bestWeight, ref double bestOffset,
            ref HorizontalGuide currentGuide, Snap? snap)
        {
            double snapValue = snap?.Value ?? 1e6;
            if (snapValue < sourceEdge - dist)
            {
                return true;
            }
            double penalty = 0;
            Rect snapRect = snap?.Rect ?? Rect.rWyH;
            if (UpdateYGuide(wDestinationRect, snapValue, guides, sourceEdge, targetEdge, dist, snapRect,
                ref currentOffset, ref currentWeight, ref bestWeight, ref bestOffset, ref currentGuide, ref penalty))
            {
                return false;
            }
            // Reached only with a real snap: a null snap always returns at the check above as long
            // as the edges plus dist stay below 1e6.
            var location = snap.Value.SnapLocation;
            if (location == acceptedLocations[0])
            {
                currentWeight = currentWeight + 1 / penalty;
                currentGuide.Expand(snapRect);
            }
            else if (snapRect.Left - wDestinationRect.Right <= 0 && wDestinationRect.Left - snapRect.Right <= 0)
            {
                // Reached only when the target rect and the destination overlap or touch along X;
                // spans 0..100 and 100..150 count as touching.
                if (location == acceptedLocations[1])
                {
                    currentWeight = currentWeight + 1 / penalty;
                    currentGuide.Expand(snapRect);
                }
                else if (location == acceptedLocations[2])
                {
                    // For the top edge, accepted[2] is End, so a top meeting another rect's bottom
                    // counts half, while that rect's padded bottom counts fully.
                    currentWeight = currentWeight + .5 / penalty;
                    currentGuide.Expand(snapRect);
                }
            }
            return true;
        }

        /// <summary>
        /// Scores one center target against a top or bottom edge. Every target in the window adds
        /// 1/penalty, with no overlap or size condition.
        /// </summary>
        private static bool EvaluateYCenterLineSnap(Rect wDestinationRect, double dist, double sourceEdge, double targetEdge,
            List<HorizontalGuide> guides, ref double currentOffset, ref double currentWeight, ref double bestWeight,
            ref double bestOffset, ref HorizontalGuide currentGuide, Snap? snap)
        {
            double snapValue = snap?.Value ?? 1e6;
            if (snapValue < sourceEdge - dist)
            {
                return true;
            }
            double penalty = 0;
            Rect snapRect = snap?.Rect ?? Rect.rWyH;
            if (UpdateYGuide(wDestinationRect, snapValue, guides, sourceEdge, targetEdge, dist, snapRect,
                ref currentOffset, ref currentWeight, ref bestWeight, ref bestOffset, ref currentGuide, ref penalty))
            {
                return false;
            }
            currentWeight = currentWeight + 1 / penalty;
            currentGuide.Expand(snapRect);
            return true;
        }

        /// <summary>
        /// Finds, among line targets of the same kind whose rect top (or bottom) equals the
        /// destination's and center targets at that value, the one whose rect is closest by
        /// VerticalEdgeDistance. It records a guide to that rect straight into the result. If
        /// bestWeight was zero at the call, the result offset becomes 0.
        /// </summary>
        private void AddFixedYEdge(Rect wDestinationRect, bool start, List<HorizontalGuide> guides,
            Dictionary<SnappingLocation, HorizontalGuide> snaps, double bestWeight, ref double bestOffset,
            ref double currentOffset, ref HorizontalGuide currentGuide)
        {
            double anchor;
            Func<Rect, bool> rectFilter;
            SnappingLocation snappingLocation;
            SnapToLocation location;

            if (start)
            {
                anchor = wDestinationRect.Top;
                // The lambda captures anchor, which both branches assign before any call is made.
                rectFilter = snapRect => anchor.IsNear(snapRect.Top, 1e-05);
                snappingLocation = SnappingLocation.Begin;
                location = SnapToLocation.Begin;
            }
            else
            {
                anchor = wDestinationRect.Bottom;
                rectFilter = snapRect => anchor.IsNear(snapRect.Bottom, 1e-05);
                snappingLocation = SnappingLocation.End;
                location = SnapToLocation.End;
            }

            // closest starts as Rect.rWyH and changes only when TakeClosest takes a candidate.
            var closest = Rect.rWyH;
            // NaN stands for "nothing taken yet"; TakeClosest accepts the first candidate against
            // it.
            var closestDistance = double.NaN;

            foreach (var snap in CurrentTargetSnapsHorizontalLine)
            {
                if (snap.SnapLocation == location && rectFilter(snap.Rect))
                {
                    TakeClosest(wDestinationRect, snap.Rect, false, ref closestDistance, ref closest);
                }
            }
            foreach (var snap in CurrentTargetSnapsHorizontalCenter)
            {
                if (anchor.IsNear(snap.Value, 1e-05))
                {
                    TakeClosest(wDestinationRect, snap.Rect, false, ref closestDistance, ref closest);
                }
            }

            // When this test fails nothing is added, and both offsets keep their values.
            if (!closest.IsEmpty())
            {
                // The guide spans the destination across X and widens to cover the chosen rect.
                currentGuide = new HorizontalGuide(anchor, wDestinationRect.Left, wDestinationRect.Right, 10, null);
                currentGuide.Expand(closest);
                guides.Add(currentGuide);
                // Stored before the match phase, which may later overwrite this entry with a guide
                // from the list.
                snaps[snappingLocation] = currentGuide;
                // bestWeight is passed by value, so this tests the best weight as it stood at the
                // call: 0 for the top edge, the center-pass result for the bottom edge. With
                // currentOffset at 0, a later target at offset 0 joins this guide's group.
                if (bestWeight.IsZero(1e-05))
                {
                    bestOffset = 0;
                    currentOffset = 0;
                }
            }
        }

        /// <summary>
        /// Keeps the first candidate and then any strictly closer one. horizontal true measures
        /// with HorizontalEdgeDistance, false with VerticalEdgeDistance.
        /// </summary>
        private static void TakeClosest(Rect wDestinationRect, Rect snapRect, bool horizontal, ref double closestDistance, ref Rect closest)
        {
            double distance = horizontal
                ? HorizontalEdgeDistance(wDestinationRect, snapRect)
                : VerticalEdgeDistance(wDestinationRect, snapRect);
            if (double.IsNaN(closestDistance) || distance < closestDistance)
            {
                closestDistance = distance;
                closest = snapRect;
            }
        }

        /// <summary>
        /// The group step shared by every Y pass. When this target's offset from the destination
        /// edge differs from the open group's by more than 1e-05, it commits the open group if that
        /// group outweighs the best so far, keeps the group's guide if it has any weight, and
        /// starts a new guide at the target value. Returns true when the target lies past the
        /// window, which ends the pass; otherwise it sets penalty.
        /// </summary>
        private static bool UpdateYGuide(Rect wDestinationRect, double snapValue, List<HorizontalGuide> guides, double sourceEdge,
            double targetEdge, double dist, Rect snapRect, ref double currentOffset, ref double currentWeight,
            ref double bestWeight, ref double bestOffset, ref HorizontalGuide currentGuide, ref double penalty)
        {
            double offset = snapValue - targetEdge;
            if (!offset.IsNear(currentOffset, 1e-05))
            {
                // Strictly greater, so of equally weighted groups the one closed first wins.
                if (currentWeight > bestWeight)
                {
                    bestOffset = currentOffset;
                    bestWeight = currentWeight;
                }
                if (currentWeight > 0)
                {
                    guides.Add(currentGuide);
                }
                // The new guide spans the destination from X to its right edge, with margin 10.
                currentGuide = new HorizontalGuide(snapValue, wDestinationRect.X, wDestinationRect.Right, 10, null);
                currentWeight = 0;
                currentOffset = offset;
            }
            // A group is opened even for a target past the window, but it never gains weight, so
            // it is never kept or committed.
            if (snapValue > sourceEdge + dist)
            {
                return true;
            }
            // penalty = (|offset| + 1)² × (left and right gap + 1), never below 1. Example: offset
            // 2, destination 0..100 and target rect 10..100 give 3² × 11 = 99, so a full-weight
            // target adds 1/99. An exact, fully aligned target adds 1.
            penalty = Math.Abs(offset) + 1;
            penalty = penalty * penalty;
            penalty = penalty * (HorizontalEdgeDistance(wDestinationRect, snapRect) + 1);
            return false;
        }

        /// <summary>
        /// Acts only when the target lies on the moved position. It copies into the dictionary each
        /// guide at that position met before the first guide whose value is not below it; a later
        /// match overwrites an earlier one. Guides are in the order they were closed, upward within
        /// each pass.
        /// </summary>
        private static void MatchYGuides(double snapValue, double targetValue, List<HorizontalGuide> guides,
            Dictionary<SnappingLocation, HorizontalGuide> snaps, SnappingLocation location)
        {
            if (snapValue.IsNear(targetValue, 1e-05))
            {
                foreach (var guide in guides)
                {
                    if (guide.Value.IsNear(targetValue, 1e-05))
                    {
                        snaps[location] = guide;
                    }
                    if (!(guide.Value < targetValue))
                    {
                        break;
                    }
                }
            }
        }

        /// <summary>
        /// GetYBestSnap on X. HvxU decides whether the left edge is scored, ivxp does the same for
        /// the right edge, either one halves the center window, and the vertical guides span the
        /// destination from top to bottom.
        /// </summary>
        private double GetXBestSnap(Rect sourceRect, Rect wDestinationRect, double dist, Position placement,
            out Dictionary<SnappingLocation, VerticalGuide> snapsOut)
        {
            double bestOffset = 100000;
            double bestWeight = 0;
            double currentWeight = 0;
            double currentOffset = -100000;
            var currentGuide = default(VerticalGuide);
            snapsOut = new Dictionary<SnappingLocation, VerticalGuide>();
            var leftGuides = new List<VerticalGuide>();

            // When placement.HvxU() is false, the left edge is scored from line targets and then
            // center targets, each loop followed by a null-snap flush.
            if (!placement.HvxU())
            {
                var locations = new[] { SnapToLocation.Begin, SnapToLocation.PaddedEnd, SnapToLocation.End };
                foreach (var snap in CurrentTargetSnapsVerticalLine)
                {
                    if (!EvaluateXEdgeSnap(wDestinationRect, dist, sourceRect.Left, wDestinationRect.Left, leftGuides, locations,
                        ref currentOffset, ref currentWeight, ref bestWeight, ref bestOffset, ref currentGuide, snap))
                    {
                        break;
                    }
                }
                EvaluateXEdgeSnap(wDestinationRect, dist, sourceRect.Left, wDestinationRect.Left, leftGuides, locations,
                    ref currentOffset, ref currentWeight, ref bestWeight, ref bestOffset, ref currentGuide, null);
                foreach (var snap in CurrentTargetSnapsVerticalCenter)
                {
                    if (!EvaluateXCenterLineSnap(wDestinationRect, dist, sourceRect.Left, wDestinationRect.Left, leftGuides,
                        ref currentOffset, ref currentWeight, ref bestWeight, ref bestOffset, ref currentGuide, snap))
                    {
                        break;
                    }
                }
                EvaluateXCenterLineSnap(wDestinationRect, dist, sourceRect.Left, wDestinationRect.Left, leftGuides,
                    ref currentOffset, ref currentWeight, ref bestWeight, ref bestOffset, ref currentGuide, null);
            }
            else
            {
                AddFixedXEdge(wDestinationRect, true, leftGuides, snapsOut, bestWeight, ref bestOffset, ref currentOffset, ref currentGuide);
            }

            var centerGuides = new List<VerticalGuide>();
            double centerDist;
            if (!placement.HvxU() && !placement.ivxp())
                centerDist = dist;
            else
                centerDist = dist / 2;
            foreach (var snap in CurrentTargetSnapsVerticalCenter)
            {
                if (!EvaluateXCenterSnap(sourceRect, wDestinationRect, placement, centerDist, centerGuides,
                    ref currentOffset, ref currentWeight, ref bestWeight, ref bestOffset, ref currentGuide, snap))
                {
                    break;
                }
            }
            EvaluateXCenterSnap(sourceRect, wDestinationRect, placement, centerDist, centerGuides,
                ref currentOffset, ref currentWeight, ref bestWeight, ref bestOffset, ref currentGuide, null);

            var rightGuides = new List<VerticalGuide>();
            // When placement.ivxp() is false, the right edge is scored, mirroring the left with
            // End, PaddedBegin and Begin.
            if (!placement.ivxp())
            {
                var locations = new[] { SnapToLocation.End, SnapToLocation.PaddedBegin, SnapToLocation.Begin };
                foreach (var snap in CurrentTargetSnapsVerticalLine)
                {
                    if (!EvaluateXEdgeSnap(wDestinationRect, dist, sourceRect.Right, wDestinationRect.Right, rightGuides, locations,
                        ref currentOffset, ref currentWeight, ref bestWeight, ref bestOffset, ref currentGuide, snap))
                    {
                        break;
                    }
                }
                EvaluateXEdgeSnap(wDestinationRect, dist, sourceRect.Right, wDestinationRect.Right, rightGuides, locations,
                    ref currentOffset, ref currentWeight, ref bestWeight, ref bestOffset, ref currentGuide, null);
                foreach (var snap in CurrentTargetSnapsVerticalCenter)
                {
                    if (!EvaluateXCenterLineSnap(wDestinationRect, dist, sourceRect.Right, wDestinationRect.Right, rightGuides,
                        ref currentOffset, ref currentWeight, ref bestWeight, ref bestOffset, ref currentGuide, snap))
                    {
                        break;
                    }
                }
                EvaluateXCenterLineSnap(wDestinationRect, dist, sourceRect.Right, wDestinationRect.Right, rightGuides,
                    ref currentOffset, ref currentWeight, ref bestWeight, ref bestOffset, ref currentGuide, null);
            }
            else
            {
                AddFixedXEdge(wDestinationRect, false, rightGuides, snapsOut, bestWeight, ref bestOffset, ref currentOffset, ref currentGuide);
            }

            double left = bestOffset + sourceRect.Left;
            foreach (var snap in CurrentTargetSnapsVerticalLine)
            {
                double value = snap.Value;
                MatchXGuides(value, left, leftGuides, snapsOut, SnappingLocation.Begin);
                if (!(value < left)) break;
            }
            foreach (var snap in CurrentTargetSnapsVerticalCenter)
            {
                double value = snap.Value;
                MatchXGuides(value, left, leftGuides, snapsOut, SnappingLocation.Begin);
                if (!(value < left)) break;
            }

            // The same point as CenterX(sourceRect), moved by the chosen offset.
            double center = bestOffset + (sourceRect.Left + sourceRect.Right) / 2;
            foreach (var snap in CurrentTargetSnapsVerticalCenter)
            {
                double value = snap.Value;
                MatchXGuides(value, center, centerGuides, snapsOut, SnappingLocation.Center);
                if (!(value < center)) break;
            }

            double right = bestOffset + sourceRect.Right;
            foreach (var snap in CurrentTargetSnapsVerticalLine)
            {
                double value = snap.Value;
                MatchXGuides(value, right, rightGuides, snapsOut, SnappingLocation.End);
                if (!(value < right)) break;
            }
            foreach (var snap in CurrentTargetSnapsVerticalCenter)
            {
                double value = snap.Value;
                MatchXGuides(value, right, rightGuides, snapsOut, SnappingLocation.End);
                if (!(value < right)) break;
            }

            return bestOffset;
        }

        /// <summary>
        /// Scores one center target for the moving rect's center X, with the same window, offset
        /// and weight rules as the Y version.
        /// </summary>
        private static bool EvaluateXCenterSnap(Rect sourceRect, Rect wDestinationRect, Position placement, double dist, List<VerticalGuide> guides,
            ref double currentOffset, ref double currentWeight, ref double bestWeight, ref double bestOffset, ref VerticalGuide currentGuide, Snap? snap)
        {
            double snapValue = snap?.Value ?? 1e6;
            double sourceCenter = CenterX(sourceRect);
            if (snapValue < sourceCenter - dist)
            {
                return true;
            }
            double penalty = 0;
            Rect snapRect = snap?.Rect ?? Rect.rWyH;
            if (UpdateXGuide(wDestinationRect, snapValue, guides, sourceCenter, CenterX(wDestinationRect), dist, snapRect,
                ref currentOffset, ref currentWeight, ref bestWeight, ref bestOffset, ref currentGuide, ref penalty))
            {
                return false;
            }
            // A target exactly as wide as the destination adds no weight and no guide.
            if (snapRect.Width != wDestinationRect.Width)
            {
                double weight = !placement.HvxU() && !placement.ivxp() ? 1 : 0.2;
                currentWeight = currentWeight + weight / penalty;
                currentGuide.Expand(snapRect);
            }
            return true;
        }

        /// <summary>
        /// Scores one line target for a left or right edge, using the same accepted-kinds order as
        /// the Y version.
        /// </summary>
        private static bool EvaluateXEdgeSnap(Rect wDestinationRect, double dist, double sourceEdge, double targetEdge,
            List<VerticalGuide> guides, SnapToLocation[] acceptedLocations,
            ref double currentOffset, ref double currentWeight, ref double bestWeight, ref double bestOffset,
            ref VerticalGuide currentGuide, Snap? snap)
        {
            double snapValue = snap?.Value ?? 1e6;
            if (snapValue < sourceEdge - dist)
            {
                return true;
            }
            double penalty = 0;
            Rect snapRect = snap?.Rect ?? Rect.rWyH;
            if (UpdateXGuide(wDestinationRect, snapValue, guides, sourceEdge, targetEdge, dist, snapRect,
                ref currentOffset, ref currentWeight, ref bestWeight, ref bestOffset, ref currentGuide, ref penalty))
            {
                return false;
            }
            var location = snap.Value.SnapLocation;
            if (location == acceptedLocations[0])
            {
                currentWeight = currentWeight + 1 / penalty;
                currentGuide.Expand(snapRect);
            }
            else if (snapRect.Top - wDestinationRect.Bottom <= 0 && wDestinationRect.Top - snapRect.Bottom <= 0)
            {
                // Reached only when the target rect and the destination overlap or touch along Y.
                if (location == acceptedLocations[1])
                {
                    currentWeight = currentWeight + 1 / penalty;
                    currentGuide.Expand(snapRect);
                }
                else if (location == acceptedLocations[2])
                {
                    currentWeight = currentWeight + .5 / penalty;
                    currentGuide.Expand(snapRect);
                }
            }
            return true;
        }

        /// <summary>
        /// Scores one center target against a left or right edge; every target in the window adds
        /// 1/penalty.
        /// </summary>
        private static bool EvaluateXCenterLineSnap(Rect wDestinationRect, double dist, double sourceEdge, double targetEdge,
            List<VerticalGuide> guides, ref double currentOffset, ref double currentWeight, ref double bestWeight,
            ref double bestOffset, ref VerticalGuide currentGuide, Snap? snap)
        {
            double snapValue = snap?.Value ?? 1e6;
            if (snapValue < sourceEdge - dist)
            {
                return true;
            }
            double penalty = 0;
            Rect snapRect = snap?.Rect ?? Rect.rWyH;
            if (UpdateXGuide(wDestinationRect, snapValue, guides, sourceEdge, targetEdge, dist, snapRect,
                ref currentOffset, ref currentWeight, ref bestWeight, ref bestOffset, ref currentGuide, ref penalty))
            {
                return false;
            }
            currentWeight = currentWeight + 1 / penalty;
            currentGuide.Expand(snapRect);
            return true;
        }

        /// <summary>
        /// AddFixedYEdge for the left and right edges: the anchor is the destination's left or
        /// right, and the closest rect is chosen by HorizontalEdgeDistance.
        /// </summary>
        private void AddFixedXEdge(Rect wDestinationRect, bool start, List<VerticalGuide> guides,
            Dictionary<SnappingLocation, VerticalGuide> snaps, double bestWeight, ref double bestOffset,
            ref double currentOffset, ref VerticalGuide currentGuide)
        {
            double anchor;
            Func<Rect, bool> rectFilter;
            SnappingLocation snappingLocation;
            SnapToLocation location;

            if (start)
            {
                anchor = wDestinationRect.Left;
                rectFilter = snapRect => anchor.IsNear(snapRect.Left, 1e-05);
                snappingLocation = SnappingLocation.Begin;
                location = SnapToLocation.Begin;
            }
            else
            {
                anchor = wDestinationRect.Right;
                rectFilter = snapRect => anchor.IsNear(snapRect.Right, 1e-05);
                snappingLocation = SnappingLocation.End;
                location = SnapToLocation.End;
            }

            var closest = Rect.rWyH;
            var closestDistance = double.NaN;

            foreach (var snap in CurrentTargetSnapsVerticalLine)
            {
                if (snap.SnapLocation == location && rectFilter(snap.Rect))
                {
                    TakeClosest(wDestinationRect, snap.Rect, true, ref closestDistance, ref closest);
                }
            }
            foreach (var snap in CurrentTargetSnapsVerticalCenter)
            {
                if (anchor.IsNear(snap.Value, 1e-05))
                {
                    TakeClosest(wDestinationRect, snap.Rect, true, ref closestDistance, ref closest);
                }
            }

            if (!closest.IsEmpty())
            {
                currentGuide = new VerticalGuide(anchor, wDestinationRect.Top, wDestinationRect.Bottom, 10, null);
                currentGuide.Expand(closest);
                guides.Add(currentGuide);
                snaps[snappingLocation] = currentGuide;
                if (bestWeight.IsZero(1e-05))
                {
                    bestOffset = 0;
                    currentOffset = 0;
                }
            }
        }

        /// <summary>
        /// UpdateYGuide on X. The guide spans the destination's top to bottom, and the penalty uses
        /// the top and bottom gap. Example: offset 1 with a gap of 3 gives 2² × 4 = 16.
        /// </summary>
        private static bool UpdateXGuide(Rect wDestinationRect, double snapValue, List<VerticalGuide> guides, double sourceEdge,
            double targetEdge, double dist, Rect snapRect, ref double currentOffset, ref double currentWeight,
            ref double bestWeight, ref double bestOffset, ref VerticalGuide currentGuide, ref double penalty)
        {
            double offset = snapValue - targetEdge;
            if (!offset.IsNear(currentOffset, 1e-05))
            {
                if (currentWeight > bestWeight)
                {
                    bestOffset = currentOffset;
                    bestWeight = currentWeight;
                }
                if (currentWeight > 0)
                {
                    guides.Add(currentGuide);
                }
                currentGuide = new VerticalGuide(snapValue, wDestinationRect.Top, wDestinationRect.Bottom, 10, null);
                currentWeight = 0;
                currentOffset = offset;
            }
            if (snapValue > sourceEdge + dist)
            {
                return true;
            }
            penalty = Math.Abs(offset) + 1;
            penalty = penalty * penalty;
            penalty = penalty * (VerticalEdgeDistance(wDestinationRect, snapRect) + 1);
            return false;
        }

        /// <summary>
        /// MatchYGuides for vertical guides, with the same stop rule and the same overwrite of
        /// earlier matches.
        /// </summary>
        private static void MatchXGuides(double snapValue, double targetValue, List<VerticalGuide> guides,
            Dictionary<SnappingLocation, VerticalGuide> snaps, SnappingLocation location)
        {
            if (snapValue.IsNear(targetValue, 1e-05))
            {
                foreach (var guide in guides)
                {
                    if (guide.Value.IsNear(targetValue, 1e-05))
                    {
                        snaps[location] = guide;
                    }
                    if (!(guide.Value < targetValue))
                    {
                        break;
                    }
                }
            }
        }

        /// <summary>
        /// Goes through the Bake setter, so switching off here runs any pending bakes.
        /// </summary>
        private void SetBakeSnaps(bool b) { Bake = b; }
    }
}
