/*
 * Finds where orthogonal connectors in one container cross each other's perpendicular segments,
 * and keeps those crossings in a list for each connector. Calculate gathers every segment of the
 * container's orthogonal connectors and tags each one as coming before, at or after the current
 * connector in container order. It then tests each of the current connector's segments against the
 * opposite orientation. Each crossing with another connector is also handed to that connector
 * through Add, and DetachFromOthers later removes those copies with the matching remove searches.
 * Inserts and removes locate entries by the same key: the owning segment's index first, then a
 * coordinate along that segment.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Quaratia.Platform;
using DirectionHelper = G2e.a2K;

namespace Quaratia.DocumentModel.Objects
{
    partial class ConnectorIntersections
    {
        /// <summary>
        /// Axis-aligned vertical piece of a connector, stored with its Y range sorted so that Top
        /// is never greater than Bottom, whichever way the segment runs.
        /// </summary>
        public struct VerticalSegment
        {
            public readonly double Top;
            public readonly double Bottom;
            /// <summary>
            /// Read from FromPoint only, so the segment is assumed to have the same X at both ends.
            /// </summary>
            public readonly double X;
            public readonly Connector Owner;
            /// <summary>
            /// Position of the segment in its owner's Segments sequence at the time it was built;
            /// Add and the remove searches look it up again by this index.
            /// </summary>
            public readonly int Index;
            /// <summary>
            /// Relative to the connector whose Calculate built the segment, not to the segment's
            /// own owner.
            /// </summary>
            public readonly SegmentPosition Position;
            public VerticalSegment(ConnectorSegment segment, Connector owner, int index, SegmentPosition position)
            {
                // Equal Y values take the else branch, which gives the same result.
                if (segment.FromPoint.Y < segment.ToPoint.Y)
                {
                    this.Top = segment.FromPoint.Y;
                    this.Bottom = segment.ToPoint.Y;
                }
                else
                {
                    this.Top = segment.ToPoint.Y;
                    this.Bottom = segment.FromPoint.Y;
                }
                this.X = segment.FromPoint.X;
                this.Owner = owner;
                this.Index = index;
                this.Position = position;
            }
        }

        public partial struct HorizontalSegment
        {
            public readonly double Left;
            public readonly double Right;
            public readonly double Y;
            public readonly Connector Owner;
            public readonly int Index;
            public readonly SegmentPosition Position;
            /// <summary>
            /// Mirror of VerticalSegment for the X axis: Left is never greater than Right, and Y is
            /// read from FromPoint.
            /// </summary>
            public HorizontalSegment(ConnectorSegment segment, Connector owner, int index, SegmentPosition position)
            {
                if (segment.FromPoint.X < segment.ToPoint.X)
                {
                    this.Left = segment.FromPoint.X;
                    this.Right = segment.ToPoint.X;
                }
                else
                {
                    this.Left = segment.ToPoint.X;
                    this.Right = segment.FromPoint.X;
                }
                this.Y = segment.FromPoint.Y;
                this.Owner = owner;
                this.Index = index;
                this.Position = position;
            }
        }

        public partial struct Intersection
        {
            /// <summary>
            /// These fields can be reassigned, but vertOnTop is computed once in the constructor
            /// and does not follow later changes.
            /// </summary>
            public VerticalSegment Vertical;
            public HorizontalSegment Horizontal;
            public double X
            {
                get
                {
                    return this.Vertical.X;
                }
            }
            public double Y
            {
                get
                {
                    return this.Horizontal.Y;
                }
            }
            /// <summary>
            /// Example: a vertical segment tagged Before (-1) crossing a horizontal segment tagged
            /// Current (0) gives false, so the horizontal segment lies on top; two Current segments
            /// with indices 3 and 0 give true.
            /// </summary>
            private readonly bool vertOnTop;
            /// <summary>
            /// The segment of the connector drawn later lies on top: positions give the container
            /// order around the current connector, and within one connector the later segment wins.
            /// </summary>
            public Intersection(VerticalSegment vertical, HorizontalSegment horizontal)
            {
                this.Vertical = vertical;
                this.Horizontal = horizontal;
                this.vertOnTop = vertical.Position != horizontal.Position ? vertical.Position > horizontal.Position : vertical.Index > horizontal.Index;
            }
            public readonly bool VertOnTop
            {
                get
                {
                    return this.vertOnTop;
                }
            }
        }

        /// <summary>
        /// The numeric order Before &lt; Current &lt; After is what the Intersection constructor
        /// compares, so these values must keep that order.
        /// </summary>
        public enum SegmentPosition
        {
            Before = -1,
            Current = 0,
            After = 1
        }

        /// <summary>
        /// Replaced by a new list on each Calculate; crossings added by other connectors land in
        /// this same list through Add.
        /// </summary>
        private List<Intersection> intersections;
        private readonly Connector owner;
        internal ConnectorIntersections(Connector owner)
        {
            this.owner = owner;
            this.intersections = new List<Intersection>();
        }

        internal int Count
        {
            get
            {
                return this.intersections.Count;
            }
        }

        /// <summary>
        /// After Calculate, entries are grouped by the owner's segment index in segment order, and
        /// within each group they are ordered along that segment.
        /// </summary>
        public Intersection this[int index]
        {
            get
            {
                return this.intersections[index];
            }
        }

        /// <summary>
        /// Rebuilds this connector's crossings from scratch and pushes each crossing with another
        /// connector into that connector's list, so every other connector's list must be current
        /// before this runs.
        /// </summary>
        internal void Calculate()
        {
            this.intersections = new List<Intersection>();
            // When there is no container, the method returns with the new empty list, so Count
            // becomes zero.
            var container = this.owner.M0TD();
            if (container == null)
            {
                return;
            }
            List<HorizontalSegment> list = new List<HorizontalSegment>();
            List<VerticalSegment> list2 = new List<VerticalSegment>();
            // The owner's own segments are collected too, tagged Current, so that a connector
            // crossing itself is found.
            ConnectorIntersections.CollectSegments(container.DiagramObjects, list, list2, this.owner);
            // Counts segments in the same order CollectSegments uses, so the index of each owner
            // segment here matches the Index of its collected copy.
            int num = 0;
            using (IEnumerator<ConnectorSegment> enumerator = this.owner.Segments.GetEnumerator())
            {
                while (enumerator.MoveNext())
                {
                    ConnectorSegment connectorSegment = enumerator.Current;
                    if (DirectionHelper.Horizontal(connectorSegment.Direction))
                    {
                        HorizontalSegment horizontalSegment = new HorizontalSegment(connectorSegment, this.owner, num, SegmentPosition.Current);
                        // The last argument orders the new entries in the direction the segment
                        // runs, from FromPoint toward ToPoint.
                        AddHorizontalIntersections(horizontalSegment, list2, this.intersections, connectorSegment.FromPoint.X < connectorSegment.ToPoint.X);
                    }
                    else
                    {
                        VerticalSegment verticalSegment = new VerticalSegment(connectorSegment, this.owner, num, SegmentPosition.Current);
                        AddVerticalIntersections(verticalSegment, list, this.intersections, connectorSegment.FromPoint.Y < connectorSegment.ToPoint.Y);
                    }
                    num++;
                }
            }
        }
        /// <summary>
        /// Walks the diagram objects in order and tags each segment with a position that starts at
        /// Before, switches to Current on the first segment of the current connector, and switches
        /// to After on the next segment that belongs to another connector.
        /// </summary>
        private static void CollectSegments(IEnumerable<YJv.oJ2> diagramObjects, List<HorizontalSegment> horizontals, List<VerticalSegment> verticals, Connector current)
        {
            SegmentPosition segmentPosition = SegmentPosition.Before;
            using (IEnumerator<YJv.oJ2> enumerator = diagramObjects.GetEnumerator())
            {
                Connector connector;
                while (enumerator.MoveNext())
                {
                    connector = (enumerator.Current as Connector);
                    if (!(connector == null) && connector.IsOrthogonal)
                    {
                        // Fit is called before Segments is read, so the collected coordinates and
                        // indices come from the fitted layout, including the current connector's
                        // own layout.
                        connector.Fit();
                        int num = 0;
                        using (IEnumerator<ConnectorSegment> enumerator2 = connector.Segments.GetEnumerator())
                        {
                            while (enumerator2.MoveNext())
                            {
                                ConnectorSegment connectorSegment = enumerator2.Current;
                                // The check runs for each segment, not each connector, so a
                                // connector with no segments never changes the position. If the
                                // current connector is not among the objects, every segment stays
                                // Before.
                                if (segmentPosition == SegmentPosition.Before && current == connector)
                                {
                                    segmentPosition = SegmentPosition.Current;
                                }
                                else
                                {
                                    if (segmentPosition == SegmentPosition.Current && current != connector)
                                    {
                                        segmentPosition = SegmentPosition.After;
                                    }
                                }
                                if (DirectionHelper.Horizontal(connectorSegment.Direction))
                                {
                                    horizontals.Add(new HorizontalSegment(connectorSegment, connector, num, segmentPosition));
                                }
                                else
                                {
                                    verticals.Add(new VerticalSegment(connectorSegment, connector, num, segmentPosition));
                                }
                                num++;
                            }
                        }
                    }
                }
            }
        }
        /// <summary>
        /// Adds the crossings of one horizontal segment of the current connector with every
        /// collected vertical segment, sorting them by X into the part of the list that belongs to
        /// this segment.
        /// </summary>
        private static void AddHorizontalIntersections(HorizontalSegment horizontal, IEnumerable<VerticalSegment> verticals, List<Intersection> list, bool ascending)
        {
            // Entries before this count belong to earlier segments; the insert only searches the
            // range from here to the end, so those entries keep their order.
            int count = list.Count;
            using (IEnumerator<VerticalSegment> enumerator = verticals.GetEnumerator())
            {
                VerticalSegment verticalSegment;
                while (enumerator.MoveNext())
                {
                    verticalSegment = enumerator.Current;
                    // The inequalities are strict, so a vertical segment that only touches the
                    // horizontal line at an end, or sits exactly at Left or Right, is not a
                    // crossing. A self-crossing is skipped while the other segment has the higher
                    // index: for own segments 0 and 3, it is recorded once, while segment 3 is
                    // processed.
                    if (!(verticalSegment.Top >= horizontal.Y) && !(verticalSegment.Bottom <= horizontal.Y) && !(horizontal.Left >= verticalSegment.X) && !(horizontal.Right <= verticalSegment.X) && (verticalSegment.Position != SegmentPosition.Current || !(verticalSegment.Index > horizontal.Index)))
                    {
                        Intersection intersection = new Intersection(verticalSegment, horizontal);
                        ConnectorIntersections.InsertByX(list, intersection, count, list.Count, ascending);
                        // Crossings with the connector's own segments stay only in this list;
                        // crossings with other connectors are copied into the other connector's
                        // list as well.
                        if (verticalSegment.Position != SegmentPosition.Current)
                        {
                            verticalSegment.Owner.Intersections.Add(intersection);
                            // The other connector is recorded only when its vertical segment is
                            // drawn over this connector's horizontal segment.
                            if (intersection.VertOnTop)
                            {
                                horizontal.Owner.InvalidatedConnectors[verticalSegment.Owner] = null;
                            }
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Binary insertion into the range from start to end, which must already be sorted by X in
        /// the given direction. Example, ascending, with X values [1,3,5] and an item at 4: the
        /// middle value is 3, so start becomes 2; then 5 is greater than 4, so the item goes in at
        /// index 2, giving [1,3,4,5].
        /// </summary>
        public static void InsertByX(List<Intersection> list, Intersection item, int start, int end, bool ascending)
        {
            while (true)
            {
                // An empty range inserts at start, which is where the first crossing of a segment
                // lands.
                if (start == end)
                {
                    list.Insert(start, item);
                    return;
                }
                // With one element left, the XOR with ascending flips the comparison, so a
                // descending range gets the larger X first.
                if (start + 1 == end)
                {
                    Intersection intersection = list[start];
                    if (intersection.X > item.X ^ ascending)
                    {
                        list.Insert(end, item);
                        return;
                    }
                    list.Insert(start, item);
                    return;
                }
                else
                {
                    // Both bounds are list indices, so their sum stays within int range for any
                    // real list size.
                    int num = (start + end) / 2;
                    Intersection intersection = list[num];
                    if (item.X > intersection.X ^ ascending)
                    {
                        end = num;
                    }
                    else
                    {
                        start = num + 1;
                    }
                }
            }
        }
        /// <summary>
        /// Mirror of AddHorizontalIntersections for one vertical segment of the current connector,
        /// sorting by Y. The other connector is recorded when its horizontal segment is on top,
        /// which is when VertOnTop is false.
        /// </summary>
        private static void AddVerticalIntersections(VerticalSegment vertical, IEnumerable<HorizontalSegment> horizontals, List<Intersection> list, bool ascending)
        {
            int count = list.Count;
            using (IEnumerator<HorizontalSegment> enumerator = horizontals.GetEnumerator())
            {
                HorizontalSegment horizontalSegment;
                while (enumerator.MoveNext())
                {
                    horizontalSegment = enumerator.Current;
                    if (!(vertical.Top >= horizontalSegment.Y) && !(vertical.Bottom <= horizontalSegment.Y) && !(horizontalSegment.Left >= vertical.X) && !(horizontalSegment.Right <= vertical.X) && (horizontalSegment.Position != SegmentPosition.Current || !(horizontalSegment.Index > vertical.Index)))
                    {
                        Intersection intersection = new Intersection(vertical, horizontalSegment);
                        ConnectorIntersections.InsertByY(list, intersection, count, list.Count, ascending);
                        if (horizontalSegment.Position != SegmentPosition.Current)
                        {
                            horizontalSegment.Owner.Intersections.Add(intersection);
                            if (!intersection.VertOnTop)
                            {
                                vertical.Owner.InvalidatedConnectors[horizontalSegment.Owner] = null;
                            }
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Same binary insertion as InsertByX, but comparing Y.
        /// </summary>
        public static void InsertByY(List<Intersection> list, Intersection item, int start, int end, bool ascending)
        {
            while (true)
            {
                if (start == end)
                {
                    list.Insert(start, item);
                    return;
                }
                if (start + 1 == end)
                {
                    Intersection intersection = list[start];
                    if (intersection.Y > item.Y ^ ascending)
                    {
                        list.Insert(end, item);
                        return;
                    }
                    list.Insert(start, item);
                    return;
                }
                else
                {
                    int num = (start + end) / 2;
                    Intersection intersection = list[num];
                    if (item.Y > intersection.Y ^ ascending)
                    {
                        end = num;
                    }
                    else
                    {
                        start = num + 1;
                    }
                }
            }
        }
        /// <summary>
        /// Receives a crossing computed by another connector and places it in this list, keyed by
        /// the index of this connector's own segment in that crossing.
        /// </summary>
        public void Add(Intersection intersection)
        {
            // Exactly one side of a crossing pushed from another connector belongs to this
            // connector, so testing the vertical owner is enough to find which side is ours.
            bool onVertical = intersection.Vertical.Owner == this.owner;
            // The stored segment index is looked up in this connector's current Segments, so those
            // segments must not have been reordered since the crossing was computed.
            List<ConnectorSegment> list = this.owner.Segments.ToList<ConnectorSegment>();
            if (onVertical)
            {
                int index = intersection.Vertical.Index;
                // The flag is true for every direction except Down, and it flips the Y comparison
                // in the search.
                this.InsertAlongVertical(intersection, 0, this.intersections.Count, list[index].Direction != Direction.Down);
            }
            else
            {
                int index = intersection.Horizontal.Index;
                this.InsertAlongHorizontal(intersection, 0, this.intersections.Count, list[index].Direction != Direction.Right);
            }
        }
        /// <summary>
        /// Binary search over the whole list, keyed first by which of this connector's segments
        /// each entry belongs to, then by Y within that segment, with the Y comparison flipped when
        /// reverse is set.
        /// </summary>
        private void InsertAlongVertical(Intersection item, int start, int end, bool reverse)
        {
            while (start != end)
            {
                int num = (start + end) / 2;
                VerticalSegment vertical = this.intersections[num].Vertical;
                HorizontalSegment horizontal = this.intersections[num].Horizontal;
                int index = item.Vertical.Index;
                int otherIndex;
                // Finds which side of the middle entry is this connector's segment. For a
                // self-crossing both sides are ours and the higher index is used, which matches
                // the segment Calculate filed it under.
                if (vertical.Owner != this.owner)
                {
                    otherIndex = horizontal.Index;
                }
                else if (horizontal.Owner != this.owner)
                {
                    otherIndex = vertical.Index;
                }
                else
                {
                    otherIndex = Math.Max(horizontal.Index, vertical.Index);
                }
                // With one candidate left, the item goes before or after it by segment index. When
                // the indices are equal, reverse false puts a larger Y before a smaller one, and
                // reverse true does the opposite.
                if (start + 1 == end)
                {
                    if (index < otherIndex)
                    {
                        this.intersections.Insert(start, item);
                    }
                    else if (index > otherIndex)
                    {
                        this.intersections.Insert(end, item);
                    }
                    else if (item.Y < this.intersections[start].Y ^ reverse)
                    {
                        this.intersections.Insert(end, item);
                    }
                    else
                    {
                        this.intersections.Insert(start, item);
                    }
                    return;
                }
                // The narrowing uses the same key as the final step, so the list stays sorted by
                // segment index and then by Y within each segment.
                if (index > otherIndex)
                {
                    start = num + 1;
                }
                else if (index < otherIndex)
                {
                    end = num;
                }
                else if (item.Y > this.intersections[num].Y ^ reverse)
                {
                    end = num;
                }
                else
                {
                    start = num + 1;
                }
            }
            // Reached only when the range is empty to begin with, as happens for an empty list.
            this.intersections.Insert(start, item);
        }
        /// <summary>
        /// Mirror of InsertAlongVertical using this connector's horizontal segment index and X.
        /// With reverse false, a larger X is placed before a smaller one within the same segment.
        /// </summary>
        private void InsertAlongHorizontal(Intersection item, int start, int end, bool reverse)
        {
            while (start != end)
            {
                int num = (start + end) / 2;
                VerticalSegment vertical = this.intersections[num].Vertical;
                HorizontalSegment horizontal = this.intersections[num].Horizontal;
                int index = item.Horizontal.Index;
                int otherIndex;
                if (vertical.Owner != this.owner)
                {
                    otherIndex = horizontal.Index;
                }
                else if (horizontal.Owner != this.owner)
                {
                    otherIndex = vertical.Index;
                }
                else
                {
                    otherIndex = Math.Max(horizontal.Index, vertical.Index);
                }
                if (start + 1 == end)
                {
                    if (index > otherIndex)
                    {
                        this.intersections.Insert(end, item);
                    }
                    else if (index < otherIndex)
                    {
                        this.intersections.Insert(start, item);
                    }
                    else if (item.X > this.intersections[start].X ^ reverse)
                    {
                        this.intersections.Insert(start, item);
                    }
                    else
                    {
                        this.intersections.Insert(end, item);
                    }
                    return;
                }
                if (index > otherIndex)
                {
                    start = num + 1;
                }
                else if (index < otherIndex)
                {
                    end = num;
                }
                else if (item.X > this.intersections[num].X ^ reverse)
                {
                    end = num;
                }
                else
                {
                    start = num + 1;
                }
            }
            this.intersections.Insert(start, item);
        }
        /// <summary>
        /// Removes from each other connector every copy of a crossing that this connector holds,
        /// and records in this connector's InvalidatedConnectors each connector whose segment lay
        /// on top. This connector's own list is left as it is.
        /// </summary>
        public void DetachFromOthers()
        {
            using (List<Intersection>.Enumerator enumerator = this.intersections.GetEnumerator())
            {
                while (enumerator.MoveNext())
                {
                    Intersection intersection = enumerator.Current;
                    // A self-crossing fails both owner tests and is skipped, since no other
                    // connector holds a copy of it.
                    if (intersection.Vertical.Owner != this.owner)
                    {
                        intersection.Vertical.Owner.Intersections.RemoveFromVertical(intersection);
                        Console.WriteLine("");
                        // The vertical segment belongs to the other connector here, so that
                        // connector is recorded only when its segment was drawn on top.
                        if (intersection.VertOnTop)
                        {
                            this.owner.InvalidatedConnectors[intersection.Vertical.Owner] = null;
                        }
                    }
                    else
                    {
                        if (intersection.Horizontal.Owner != this.owner)
                        {
                            intersection.Horizontal.Owner.Intersections.RemoveFromHorizontal(intersection);
                            if (!intersection.VertOnTop)
                            {
                                this.owner.InvalidatedConnectors[intersection.Horizontal.Owner] = null;
                            }
                        }
                    }
                }
            }
        }
        /// <summary>
        /// Runs on the connector that owns the crossing's horizontal segment, and reads that
        /// segment's direction to know which way its entries are sorted by X. The result of the
        /// search is returned, but DetachFromOthers does not use it.
        /// </summary>
        private bool RemoveFromHorizontal(Intersection item)
        {
            List<ConnectorSegment> list = this.owner.Segments.ToList<ConnectorSegment>();
            bool leftward = DirectionHelper.Left(list[item.Horizontal.Index].Direction);
            return this.RemoveAlongHorizontal(item, 0, this.intersections.Count, leftward);
        }
        /// <summary>
        /// Binary search by this connector's segment index, then by X. A leftward segment keeps a
        /// smaller X before a larger one, and any other direction keeps a larger X first, the same
        /// order InsertAlongHorizontal builds for Left and Right segments.
        /// </summary>
        private bool RemoveAlongHorizontal(Intersection item, int start, int end, bool leftward)
        {
            while (start != end)
            {
                int num = (start + end) / 2;
                VerticalSegment vertical = this.intersections[num].Vertical;
                HorizontalSegment horizontal = this.intersections[num].Horizontal;
                int index = item.Horizontal.Index;
                int otherIndex;
                if (vertical.Owner != this.owner)
                {
                    otherIndex = horizontal.Index;
                }
                else if (horizontal.Owner != this.owner)
                {
                    otherIndex = vertical.Index;
                }
                else
                {
                    otherIndex = Math.Max(horizontal.Index, vertical.Index);
                }
                // The segment index is compared first, in the same way as in the insert searches,
                // which narrows the search to this segment's group.
                if (index > otherIndex)
                {
                    start = num + 1;
                    continue;
                }
                if (index < otherIndex)
                {
                    end = num;
                    continue;
                }
                // The X comparisons below only narrow the range; an exact X match, where no branch
                // applies, falls to the scan.
                Intersection middle = this.intersections[num];
                if (item.X > middle.X && !leftward)
                {
                    end = num;
                }
                else if (item.X < middle.X && leftward)
                {
                    end = num;
                }
                else if (item.X < middle.X && !leftward)
                {
                    start = num + 1;
                }
                else if (item.X > middle.X && leftward)
                {
                    start = num + 1;
                }
                else
                {
                    // Scans forward from the match while the entries stay at the same point,
                    // within 1E-05 on both X and Y by IsNear, and on the same own horizontal
                    // segment. It removes the first entry whose vertical segment has the same
                    // owner as the item.
                    for (int i = num; i < end; i++)
                    {
                        Intersection intersection = this.intersections[i];
                        if (!global::Shared.Numerics.NumberExtensions.IsNear(intersection.X, item.X, 1E-05) || !global::Shared.Numerics.NumberExtensions.IsNear(intersection.Y, item.Y, 1E-05))
                        {
                            break;
                        }
                        // Entries at the same point but on another of this connector's horizontal
                        // segments end the scan, so only the item's own segment group is searched.
                        if (intersection.Horizontal.Owner == this.owner && intersection.Horizontal.Index != item.Horizontal.Index)
                        {
                            break;
                        }
                        if (intersection.Vertical.Owner == item.Vertical.Owner)
                        {
                            this.intersections.RemoveAt(i);
                            return true;
                        }
                    }
                    // When the forward scan finds nothing, the same test runs backward from just
                    // before the match down to start.
                    for (int i = num - 1; i >= start; i--)
                    {
                        Intersection intersection = this.intersections[i];
                        if (!global::Shared.Numerics.NumberExtensions.IsNear(intersection.X, item.X, 1E-05) || !global::Shared.Numerics.NumberExtensions.IsNear(intersection.Y, item.Y, 1E-05))
                        {
                            return false;
                        }
                        if (intersection.Horizontal.Owner == this.owner && intersection.Horizontal.Index != item.Horizontal.Index)
                        {
                            return false;
                        }
                        if (intersection.Vertical.Owner == item.Vertical.Owner)
                        {
                            this.intersections.RemoveAt(i);
                            return true;
                        }
                    }
                    // False means no entry at that point matched the item's vertical owner, so
                    // nothing was removed.
                    return false;
                }
            }
            // The range emptied without an exact X match, so the item is not found and the list is
            // unchanged.
            return false;
        }
        /// <summary>
        /// Runs on the connector that owns the crossing's vertical segment, and reads that
        /// segment's direction to know which way its entries are sorted by Y.
        /// </summary>
        private bool RemoveFromVertical(Intersection item)
        {
            List<ConnectorSegment> list = this.owner.Segments.ToList<ConnectorSegment>();
            bool upward = DirectionHelper.Up(list[item.Vertical.Index].Direction);
            return this.RemoveAlongVertical(item, 0, this.intersections.Count, upward);
        }
        /// <summary>
        /// Mirror of RemoveAlongHorizontal keyed by this connector's vertical segment index, then
        /// by Y. An upward segment keeps a smaller Y before a larger one, and any other direction
        /// keeps a larger Y first.
        /// </summary>
        private bool RemoveAlongVertical(Intersection item, int start, int end, bool upward)
        {
            while (start != end)
            {
                int num = (start + end) / 2;
                VerticalSegment vertical = this.intersections[num].Vertical;
                HorizontalSegment horizontal = this.intersections[num].Horizontal;
                int index = item.Vertical.Index;
                int otherIndex;
                if (vertical.Owner != this.owner)
                {
                    otherIndex = horizontal.Index;
                }
                else if (horizontal.Owner != this.owner)
                {
                    otherIndex = vertical.Index;
                }
                else
                {
                    otherIndex = Math.Max(horizontal.Index, vertical.Index);
                }
                if (index > otherIndex)
                {
                    start = num + 1;
                    continue;
                }
                if (index < otherIndex)
                {
                    end = num;
                    continue;
                }
                Intersection middle = this.intersections[num];
                if (item.Y > middle.Y && !upward)
                {
                    end = num;
                }
                else if (item.Y < middle.Y && upward)
                {
                    end = num;
                }
                else if (item.Y < middle.Y && !upward)
                {
                    start = num + 1;
                }
                else if (item.Y > middle.Y && upward)
                {
                    start = num + 1;
                }
                else
                {
                    // Same point and same-segment checks as the horizontal scan. The match here is
                    // the entry whose horizontal segment has the same owner as the item.
                    for (int i = num; i < end; i++)
                    {
                        Intersection intersection = this.intersections[i];
                        if (!global::Shared.Numerics.NumberExtensions.IsNear(intersection.X, item.X, 1E-05) || !global::Shared.Numerics.NumberExtensions.IsNear(intersection.Y, item.Y, 1E-05))
                        {
                            break;
                        }
                        if (intersection.Vertical.Owner == this.owner && intersection.Vertical.Index != item.Vertical.Index)
                        {
                            break;
                        }
                        if (intersection.Horizontal.Owner == item.Horizontal.Owner)
                        {
                            this.intersections.RemoveAt(i);
                            return true;
                        }
                    }
                    for (int i = num - 1; i >= start; i--)
                    {
                        Intersection intersection = this.intersections[i];
                        if (!global::Shared.Numerics.NumberExtensions.IsNear(intersection.X, item.X, 1E-05) || !global::Shared.Numerics.NumberExtensions.IsNear(intersection.Y, item.Y, 1E-05))
                        {
                            return false;
                        }
                        if (intersection.Vertical.Owner == this.owner && intersection.Vertical.Index != item.Vertical.Index)
                        {
                            return false;
                        }
                        if (intersection.Horizontal.Owner == item.Horizontal.Owner)
                        {
                            this.intersections.RemoveAt(i);
                            return true;
                        }
                    }
                    return false;
                }
            }
            return false;
        }
    }
}
