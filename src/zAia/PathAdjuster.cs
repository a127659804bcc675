/*
 * A value type holding three 2D points (Start, End and ConnectorStart) and a flag, where a NaN
 * point counts as absent. Factory methods build lists of these from vertex sequences or from
 * segments. Instance methods shift or map the points, and static helpers inspect or reorder such
 * lists by the flag. Equality compares Start with ==, while End and ConnectorStart also match when
 * both are NaN.
 */
namespace zAia;

using System;
using System.Collections.Generic;
using dAPE = global::Quaratia.Geometry.Vector2D;
using LVaf;
using Utilities.Numerics;
using eVaz;
using CAed;

public partial struct PathAdjuster
{
    /// <summary>
    /// Its Start is NaN, so IsZero returns true for it.
    /// </summary>
    public static readonly PathAdjuster Empty = new PathAdjuster(dAPE.NaN, dAPE.NaN, dAPE.NaN, false);

    public dAPE Start;
    public dAPE End;
    public dAPE ConnectorStart;
    private bool higherSegmentExists;
    public bool HigherSegmentExists
    {
        get => this.higherSegmentExists;
        set => this.higherSegmentExists = value;
    }

    public bool IsZero()
    {
        return Start.IsNaN;
    }

    /// <summary>
    /// True only when both End and ConnectorStart are present (not NaN).
    /// </summary>
    public bool BlocksLeft()
    {
        if (this.End.IsNaN) return false;
        return !ConnectorStart.IsNaN;
    }

    /// <summary>
    /// End and ConnectorStart start out NaN, so HasNoEnd and HasNoSignificantLeft both return true
    /// for the result.
    /// </summary>
    public PathAdjuster(dAPE globalStart, bool higherExists)
    {
        // Assigns every field before the HigherSegmentExists setter is called on this struct.
        this = default;
        Start = globalStart;
        End = dAPE.NaN;
        ConnectorStart = dAPE.NaN;
        HigherSegmentExists = higherExists;
    }

    /// <summary>
    /// All three points given: Transform passes (start, end, connector start), and FreezeCorner
    /// swaps the middle two.
    /// </summary>
    public PathAdjuster(dAPE start, dAPE end, dAPE connectorStart, bool higherExists)
    {
        this = default;
        Start = start;
        End = end;
        ConnectorStart = connectorStart;
        HigherSegmentExists = higherExists;
    }

    public static bool operator ==(PathAdjuster a, PathAdjuster b)
    {
        return a.Start == b.Start
            && a.End.EqualsOrBothNaN(b.End)
            && a.ConnectorStart.EqualsOrBothNaN(b.ConnectorStart)
            && a.HigherSegmentExists == b.HigherSegmentExists;
    }

    public static bool operator !=(PathAdjuster a, PathAdjuster b)
    {
        return !(a == b);
    }

    public bool Equals(PathAdjuster obj)
    {
        return this == obj;
    }

    public override bool Equals(object obj)
    {
        if (obj == null)
        {
            return false;
        }

        if (!(obj is PathAdjuster))
        {
            return false;
        }

        return this.Equals((PathAdjuster)obj);
    }

    public override int GetHashCode()
    {
        {
            var hashCode = Start.GetHashCode();
            hashCode = (hashCode * 397) ^ End.GetHashCode();
            hashCode = (hashCode * 397) ^ ConnectorStart.GetHashCode();
            hashCode = (hashCode * 397) ^ HigherSegmentExists.GetHashCode();
            return hashCode;
        }
    }

    /// <summary>
    /// Moves Start to xy and shifts the other two points by the same offset, which keeps the shape;
    /// e.g. Start (1,1), End (3,1) and xy (2,5) give offset (1,4), so End becomes (4,5).
    /// </summary>
    public void AccumulateManipulationRelative(dAPE xy)
    {
        var relTransform = xy - Start;
        Start = xy;
        ConnectorStart = ConnectorStart + relTransform;
        End = End + relTransform;
    }

    /// <summary>
    /// Here xy is an offset added to all three points, not a target position.
    /// </summary>
    public void AccumulateManipulationAbsolute(dAPE xy)
    {
        Start = Start + xy;
        ConnectorStart = ConnectorStart + xy;
        End = End + xy;
    }

    /// <summary>
    /// Returns false for more than two items and true if none is flagged. It returns false if two
    /// are flagged; with exactly one flagged, that item must have no significant left and the item
    /// at the index after IncrementWrap must have no end.
    /// </summary>
    public static bool OnlyTwoPartsWithHigherExist(IList<PathAdjuster> list)
    {
        if (list.Count > 2)
        {
            return false;
        }

        int exactlyOneSegmentHasHigher = -1;
        for (var i = 0; i < list.Count; i++)
        {
            var adjuster = list[i];
            if (adjuster.HigherSegmentExists)
            {
                if (exactlyOneSegmentHasHigher > -1)
                {
                    return false;
                }

                exactlyOneSegmentHasHigher = i;
            }
        }

        if (exactlyOneSegmentHasHigher == -1)
        {
            return true;
        }

        if (!list[exactlyOneSegmentHasHigher].HasNoSignificantLeft())
        {
            return false;
        }

        global::Utilities.Numerics.NumericExtensions.IncrementWrap(list.Count, ref exactlyOneSegmentHasHigher);
        return list[exactlyOneSegmentHasHigher].HasNoEnd();
    }

    /// <summary>
    /// Maps Start, and maps End and ConnectorStart only when present, so absent points stay NaN and
    /// keep their slots.
    /// </summary>
    public PathAdjuster Transform(gVah<dAPE, dAPE> transform)
    {
        var newZeroStart = transform.Invoke(Start);

        var newMiddlePosition = End.IsNaN ? dAPE.NaN : transform.Invoke(End);
        var newEndPosition = ConnectorStart.IsNaN ? dAPE.NaN : transform.Invoke(ConnectorStart);

        return new PathAdjuster(newZeroStart, newMiddlePosition, newEndPosition, HigherSegmentExists);
    }

    /// <summary>
    /// True when ConnectorStart is absent or coincides with Start.
    /// </summary>
    public bool HasNoSignificantLeft()
    {
        if (ConnectorStart.IsNaN)
        {
            return true;
        }

        return ConnectorStart == Start;
    }

    /// <summary>
    /// True when End is absent or coincides with Start.
    /// </summary>
    public bool HasNoEnd()
    {
        if (End.IsNaN)
        {
            return true;
        }

        return End == Start;
    }

    /// <summary>
    /// True when both share a Start, the first has no significant left, and the second has no end.
    /// </summary>
    public static bool HasConnectionInSegmentsExceptIgnoring(PathAdjuster first, PathAdjuster second)
    {
        if (!(first.Start == second.Start))
        {
            return false;
        }

        if (!first.HasNoSignificantLeft())
        {
            return false;
        }

        return second.HasNoEnd();
    }

    /// <summary>
    /// Expects two leading vertices, groups of three (corner, vertex, next), then one closing
    /// corner. E.g. v0..v5 gives (v3,v2,v4) and a first item (v0,v5,v1), with the last corner
    /// closing back onto the first item.
    /// </summary>
    public static IEnumerable<PathAdjuster> CreateForStartingList(IEnumerable<dAPE> vertexes)
    {
        using (var enumerator = vertexes.GetEnumerator())
        {
            enumerator.MoveNext();
            var first = enumerator.Current;
            enumerator.MoveNext();
            var second = enumerator.Current;

            var output = new List<PathAdjuster> { new PathAdjuster(first, dAPE.NaN, second, true) };

            dAPE corner;
            while (true)
            {
                enumerator.MoveNext();
                corner = enumerator.Current;
                if (!enumerator.MoveNext())
                {
                    break;
                }

                var vertex = enumerator.Current;
                enumerator.MoveNext();
                var next = enumerator.Current;
                output.Add(new PathAdjuster(vertex, corner, next, true));
            }

            // Replaces the placeholder first item now that the final corner is known.
            output[0] = new PathAdjuster(first, corner, second, true);
            return output;
        }
    }

    /// <summary>
    /// Expects two leading vertices, then groups of corner, vertex and connector, ending with a
    /// corner and vertex. E.g. v0..v6 gives (v0,NaN,v1,true), (v3,v2,v4,true) and
    /// (v6,v5,NaN,false).
    /// </summary>
    public static IEnumerable<PathAdjuster> CreateForSimplePath(IEnumerable<dAPE> vertexes)
    {
        using (var enumerator = vertexes.GetEnumerator())
        {
            enumerator.MoveNext();
            var first = enumerator.Current;
            enumerator.MoveNext();
            var second = enumerator.Current;

            var output = new List<PathAdjuster> { new PathAdjuster(first, dAPE.NaN, second, true) };

            while (true)
            {
                enumerator.MoveNext();
                var corner = enumerator.Current;
                enumerator.MoveNext();
                var vertex = enumerator.Current;
                if (!enumerator.MoveNext())
                {
                    // The final vertex has no following connector, so it gets a NaN ConnectorStart
                    // and a false flag.
                    output.Add(new PathAdjuster(vertex, corner, dAPE.NaN, false));
                    break;
                }

                output.Add(new PathAdjuster(vertex, corner, enumerator.Current, true));
            }

            return output;
        }
    }

    /// <summary>
    /// Each item takes Start, ConnectorStart and its flag from its own segment and End from the
    /// previous segment. The first segment is paired with the value mVap.Last returns for the list.
    /// </summary>
    public static IEnumerable<PathAdjuster> CreateFromSegments(List<aAet> segments, bool hideCoincident)
    {
        var previous = eVaz.mVap.Last<aAet>(segments);
        var output = new List<PathAdjuster>();
        foreach (var segment in segments)
        {
            var start = segment.mAJg;
            var end = previous.yA0G;
            var connectorStart = segment.WA0E;
            // Points equal to Start become NaN, so later checks see them as absent rather than
            // coincident.
            if (hideCoincident)
            {
                if (start == end)
                {
                    end = dAPE.NaN;
                }

                if (start == connectorStart)
                {
                    connectorStart = dAPE.NaN;
                }
            }

            output.Add(new PathAdjuster(start, end, connectorStart, segment.UA0e));
            previous = segment;
        }

        return output;
    }

    /// <summary>
    /// Swaps End and ConnectorStart, as used by WithNewEnd.
    /// </summary>
    public PathAdjuster FreezeCorner(bool higherExists)
    {
        return new PathAdjuster(Start, ConnectorStart, End, higherExists);
    }

    /// <summary>
    /// Returns the items in reverse order with End and ConnectorStart swapped, each taking the flag
    /// of the item before it, wrapping to the last. E.g. [a,b,c] gives [c with b's flag, b with
    /// a's, a with c's]. An empty list throws at list[len - 1].
    /// </summary>
    public static IEnumerable<PathAdjuster> WithNewEnd(List<PathAdjuster> list)
    {
        var len = list.Count;
        var res = new PathAdjuster[len];
        var last = list[len - 1];
        for (var i = len - 1; i >= 0; i--)
        {
            var elem = list[len - i - 1];
            res[i] = elem.FreezeCorner(last.HigherSegmentExists);
            last = elem;
        }

        return res;
    }

    /// <summary>
    /// Clears the flag on the last item and sets it on the first, leaving order unchanged; a
    /// one-item list ends up flagged. Each item is taken out, changed and put back, because reading
    /// list[i] yields a copy of the struct.
    /// </summary>
    public static void MoveLastWithHigherExistingAsFirst(List<PathAdjuster> list)
    {
        var last = list[list.Count - 1];
        list.RemoveAt(list.Count - 1);
        last.HigherSegmentExists = false;
        list.Add(last);
        var first = list[0];
        list.RemoveAt(0);
        first.HigherSegmentExists = true;
        list.Insert(0, first);
    }

    /// <summary>
    /// Finds the last index, excluding the final item, whose flag is false, then moves items 0
    /// through that index to the end. E.g. flags [T,F,T,F,T] give index 3, so item 4 comes first.
    /// With no such item, the list is unchanged.
    /// </summary>
    public static void MoveFirstWithHigherExisting(List<PathAdjuster> list)
    {
        var exactlyOneSegmentInFirstPartHasHigher = -1;
        for (var i = 0; i < list.Count - 1; i++)
        {
            var adjuster = list[i];
            if (!adjuster.HigherSegmentExists)
            {
                exactlyOneSegmentInFirstPartHasHigher = i;
            }
        }

        if (exactlyOneSegmentInFirstPartHasHigher < 0)
        {
            return;
        }

        var firstPart = list.GetRange(0, exactlyOneSegmentInFirstPartHasHigher + 1);

        list.RemoveRange(0, exactlyOneSegmentInFirstPartHasHigher + 1);
        list.AddRange(firstPart);
    }
}
