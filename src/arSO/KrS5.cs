using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using Quaratia.Platform.Drawing;

namespace arSO
{/// <summary>
 /// This class represents a graph made from joined line
 /// segments and it represents the polygon
 /// </summary>
 /// <typeparam name="TSegment">The type of the segment to use.</typeparam>
 public class KrS5<TSegment> where TSegment : vrx0.CrxQ
 {
  /// <summary>
  /// The original segments, unsplit, indexed by id.
  /// </summary>
  internal readonly TSegment[] Rc3X;

  /// <summary>
  /// The points the bezier segments are split at.
  /// </summary>
  private List<mrKl.LineInterval>[] splitPoints;

  /// <summary>
  /// The bezier segments, split up.
  /// </summary>
  private List<vrx0.CrxQ>[] splitSegments;

  /// <summary>
  /// The split segments, indexed by id.
  /// </summary>
  private readonly vrx0.CrxQ[] segments;

  /// <summary>
  /// The sweep columns.
  /// </summary>
  private readonly List<SweepEvent> columns;

  /// <summary>
  /// The counts in each column.
  /// </summary>
  private readonly Dictionary<int, int>[] columnCounts;

  /// <summary>
  /// This is the sets of segments intended to
  /// to correspond with what part of the path
  /// they represent.
  /// </summary>
  internal readonly List<List<TSegment>> xc38;

  /// <summary>
  /// Indicates whether the segments are beziers
  /// </summary>
  private readonly bool isBezier;

  /// <summary>
  /// The tolerance used when finding overlapping segments.
  /// </summary>
  internal readonly double Bc3z;

  /// <summary>
  /// The overlapping parts of the segment pairs.
  /// </summary>
  internal List<Trxu.xrx6[]> TcFr;

  /// <summary>
  /// The pairs of segment ids whose extents overlap.
  /// </summary>
  internal List<ValueTypes.ValuePair<int, int>> acFj;

  /// <summary>
  /// Creates an graph from the given segments.
  /// </summary>
  /// <param name="segs">The segments.</param>
  /// <param name="horStep">The tolerance used when finding overlapping segments.</param>
  public KrS5(List<List<TSegment>> segs, double horStep = 0.5)
  {
   xc38 = segs;
   Rc3X = Hc3m(segs);
   Bc3z = horStep;

   // The kind of the whole graph comes from the first non-null segment, and all segments are
   // handled as that kind. First throws when every entry is null.
   isBezier = Rc3X.First(x => x != null).HFW8() == PathDataType.Bezier;

   // Beziers are split into pieces, and segments is indexed by the pieces' ids. Only then is the
   // overlap search run, so TcFr and acFj stay null for other kinds.
   if (isBezier)
   {
    List<List<vrx0.CrxQ>> split = SplitBeziers(segs).ToList();
    segments = Hc3m<vrx0.CrxQ>(split);
    dc3h();
   }
   else
   {
    segments = Rc3X.Select(x => (vrx0.CrxQ)x).ToArray();
   }

   bool[] isLeading = new bool[segments.Length];
   bool[] isTrailing = new bool[segments.Length];
   bool[] processed = new bool[segments.Length];
   bool[] isVertical = new bool[segments.Length];
   List<SweepEvent> events = new List<SweepEvent>();

   for (int w = 0; w < segments.Length; w++)
   {
    if (segments[w] == null)
      continue;

    double startX = segments[w].ucO7.X;
    global::MathUtilities.MathExtensions.MinMax(startX, segments[w].UcOj.X, out double low, out double high);
    var bounds = segments[w].XFQV();
    // An end lies on the left or right of the bounds within 1e-05. When both do, the segment is
    // monotone in x and is leading if it runs rightwards.
    bool leftIsEnd = global::MathUtilities.MathExtensions.IsClose(bounds.Left, low, 1e-05);
    bool rightIsEnd = global::MathUtilities.MathExtensions.IsClose(bounds.Right, high, 1e-05);
    double nextX;
    if (segments[w].UcG8() != null)
    {
     // nextX is the start of the segment UcG8 returns, or this segment's end when that is null.
     nextX = segments[w].UcG8().ucO7.X;
    }
    else
    {
     nextX = segments[w].UcOj.X;
    }

    // Vertical segments get no count. They are only recorded in Vertical at their start, for sc3w.
    isVertical[w] = dc3Q(segments[w]);

    if (leftIsEnd && rightIsEnd)
    {
     isLeading[w] = startX < nextX;
     isTrailing[w] = !isLeading[w];
    }
    else if (leftIsEnd)
    {
     // The XOR is false when bounds.Right lies beyond both startX and nextX, so the curve bulges
     // right and turns back. Example: startX 0, nextX 2, Right 5 marks the segment both leading
     // and trailing, and it is removed twice at x 5.
     if ((bounds.Right > startX) ^ (bounds.Right > nextX))
     {
      isLeading[w] = startX < nextX;
      isTrailing[w] = !isLeading[w];
     }
     else
     {
      isLeading[w] = true;
      isTrailing[w] = true;
      events.Add(new SweepEvent
      {
       X = bounds.Right,
       Leading = new vrx0.CrxQ[0],
       Trailing = new vrx0.CrxQ[0],
       DoubleLeading = new vrx0.CrxQ[0],
       DoubleTrailing = new[] { segments[w] },
       Vertical = new vrx0.CrxQ[0]
      });
     }
    }
    else if (rightIsEnd)
    {
     // Mirror of the case above. A curve that bulges left past both ends is neither leading nor
     // trailing, so both ends subtract. It is added twice at bounds.Left.
     if ((bounds.Left > startX) ^ (bounds.Left > nextX))
     {
      isLeading[w] = startX < nextX;
      isTrailing[w] = !isLeading[w];
     }
     else
     {
      isLeading[w] = false;
      isTrailing[w] = false;
      events.Add(new SweepEvent
      {
       X = bounds.Left,
       Leading = new vrx0.CrxQ[0],
       Trailing = new vrx0.CrxQ[0],
       DoubleLeading = new[] { segments[w] },
       DoubleTrailing = new vrx0.CrxQ[0],
       Vertical = new vrx0.CrxQ[0]
      });
     }
    }
   }

   // Walk each chain of connected segments from its first unprocessed member. Each segment's start
   // adds one event holding that segment and the segment wcGN returns. The chain stops when it
   // reaches a processed segment, as when a closed path wraps round, or when UcG8 returns null.
   while (true)
   {
    vrx0.CrxQ current = segments.Where((seg, i) => !processed[i] && seg != null).FirstOrDefault();
    if (current == null)
      break;

    while (!processed[current.TcO2])
    {
     List<vrx0.CrxQ> trailing = new List<vrx0.CrxQ>();
     List<vrx0.CrxQ> leading = new List<vrx0.CrxQ>();
     List<vrx0.CrxQ> vertical = new List<vrx0.CrxQ>();

     if (isVertical[current.TcO2])
     {
      vertical.Add(current);
     }
     else if (isLeading[current.TcO2])
     {
      leading.Add(current);
     }
     else
     {
      trailing.Add(current);
     }

     vrx0.CrxQ previous = current.wcGN();
     // The previous segment ends at this x, so its side is flipped. A trailing previous segment
     // runs leftwards and ends at its left end, so it enters the sweep here (+1). A leading one
     // ends at its right end and leaves (-1).
     if (previous != null && !isVertical[previous.TcO2])
     {
      if (isTrailing[previous.TcO2])
      {
       leading.Add(previous);
      }
      else
      {
       trailing.Add(previous);
      }
     }

     events.Add(new SweepEvent
     {
      X = current.ucO7.X,
      Trailing = trailing.ToArray(),
      Leading = leading.ToArray(),
      Vertical = vertical.ToArray(),
      DoubleLeading = new vrx0.CrxQ[0],
      DoubleTrailing = new vrx0.CrxQ[0]
     });
     processed[current.TcO2] = true;

     if (current.UcG8() == null)
       break;

     current = current.UcG8();
    }
   }

   // OrderBy is stable, so events at equal x keep the order in which they were added.
   List<SweepEvent> sorted = events.OrderBy(x => x.X).ToList();
   List<int> groupStarts = new List<int>();
   List<int> groupEnds = new List<int>();
   List<SweepEvent> merged = new List<SweepEvent>();

   int count = 1;
   SweepEvent first = sorted.First();
   List<SweepEvent> group = new List<SweepEvent>() { first };
   groupStarts.Add(0);
   // A merged group takes the X of its first event, and the last group takes its largest X.
   // Grouping compares with the previous event, so a run of events each within 1e-05 of the last
   // can span more.
   double groupX = first.X;

   foreach (SweepEvent comEvent in sorted.Skip(1))
   {
    if (global::MathUtilities.MathExtensions.IsClose(group.Last().X, comEvent.X, 1e-05))
    {
     group.Add(comEvent);
    }
    else
    {
     groupEnds.Add(count - 1);
     MergeEvents(group, merged, groupX);
     group = new List<SweepEvent>() { comEvent };
     groupStarts.Add(count);
     groupX = comEvent.X;
    }
    count++;
   }

   groupEnds.Add(count);
   MergeEvents(group, merged, group.Max(x => x.X));

   // Groups cover every sorted event, so the result is one merged event per group in x order.
   columns = new List<SweepEvent>();
   int s = 0;
   for (int groupIndex = 0; groupIndex < groupStarts.Count; groupIndex++)
   {
    while (s < groupStarts[groupIndex])
    {
     columns.Add(sorted[s]);
     s++;
    }
    columns.Add(merged[groupIndex]);
    s = groupEnds[groupIndex] + 1;
   }

   for (; s < sorted.Count; s++)
   {
    columns.Add(sorted[s]);
   }

   for (int i = 0; i < columns.Count; i++)
   {
    SweepEvent thisEvent = columns[i];
    // A segment that enters and leaves in the same merged event nets zero, so it is dropped from
    // both lists. Where removes every copy, including any repeats.
    List<vrx0.CrxQ> duplicates = thisEvent.Leading.Intersect(thisEvent.Trailing).ToList();
    if (duplicates.Any())
    {
     vrx0.CrxQ[] leading = thisEvent.Leading.Where(x => !duplicates.Contains(x)).ToArray();
     vrx0.CrxQ[] trailing = thisEvent.Trailing.Where(x => !duplicates.Contains(x)).ToArray();
     columns[i] = new SweepEvent
     {
      X = thisEvent.X,
      Trailing = trailing,
      Leading = leading,
      DoubleLeading = thisEvent.DoubleLeading,
      DoubleTrailing = thisEvent.DoubleTrailing,
      Vertical = thisEvent.Vertical
     };
    }
   }

   // columnCounts[i] maps a segment id to how often a vertical line between columns[i].X and the
   // next column crosses that segment. It is the running sum of event deltas. For the right bulge
   // above, the count is 1 on [0,2), 2 on [2,5) and 0 from 5 on.
   columnCounts = new Dictionary<int, int>[columns.Count];
   // Assignment rather than add, because the first column starts from empty counts. sorted.First
   // throws if no events were produced.
   columnCounts[0] = new Dictionary<int, int>();
   SweepEvent firstColumn = columns[0];

   foreach (var item in firstColumn.Leading)
     columnCounts[0][item.TcO2] = 1;
   foreach (var item in firstColumn.Trailing)
     columnCounts[0][item.TcO2] = -1;
   foreach (var item in firstColumn.DoubleLeading)
     columnCounts[0][item.TcO2] = 2;
   foreach (var item in firstColumn.DoubleTrailing)
     columnCounts[0][item.TcO2] = -2;

   for (int i = 1; i < columns.Count; i++)
   {
    columnCounts[i] = new Dictionary<int, int>();

    foreach (int oldKey in columnCounts[i - 1].Keys)
    {
     columnCounts[i][oldKey] = columnCounts[i - 1][oldKey];
    }

    SweepEvent thisEvent = columns[i];
    foreach (var seg in thisEvent.Leading)
    {
     IncrementCount(i, seg.TcO2, 1);
    }
    foreach (var seg in thisEvent.Trailing)
    {
     IncrementCount(i, seg.TcO2, -1);
    }
    foreach (var seg in thisEvent.DoubleLeading)
    {
     IncrementCount(i, seg.TcO2, 2);
    }
    foreach (var seg in thisEvent.DoubleTrailing)
    {
     IncrementCount(i, seg.TcO2, -2);
    }
    // Zero entries are removed so that Keys lists only the segments a vertical line in this column
    // crosses. Callers iterate Keys as that set.
    foreach (int toRemove in columnCounts[i].Where(x => x.Value == 0).Select(x => x.Key).ToList())
    {
     columnCounts[i].Remove(toRemove);
    }
   }
  }

  /// <summary>
  /// Merges the given events into one event at the given x ordinate.
  /// </summary>
  /// <param name="group">The events to merge.</param>
  /// <param name="target">The list to add the merged event to.</param>
  /// <param name="x">The x ordinate of the merged event.</param>
  private static void MergeEvents(List<SweepEvent> group, List<SweepEvent> target, double x)
  {
   var trailing = new List<vrx0.CrxQ>();
   var leading = new List<vrx0.CrxQ>();
   var doubleLeading = new List<vrx0.CrxQ>();
   var doubleTrailing = new List<vrx0.CrxQ>();
   var vertical = new List<vrx0.CrxQ>();

   foreach (SweepEvent item in group)
   {
    // Concatenation keeps repeats, so a segment listed in two events counts twice.
    trailing.AddRange(item.Trailing);
    leading.AddRange(item.Leading);
    doubleLeading.AddRange(item.DoubleLeading);
    doubleTrailing.AddRange(item.DoubleTrailing);
    vertical.AddRange(item.Vertical);
   }

   target.Add(new SweepEvent
   {
    X = x,
    Trailing = trailing.ToArray(),
    Leading = leading.ToArray(),
    DoubleLeading = doubleLeading.ToArray(),
    DoubleTrailing = doubleTrailing.ToArray(),
    Vertical = vertical.ToArray()
   });
  }

  /// <summary>
  /// Determines whether a segment is treated as vertical.
  /// </summary>
  /// <param name="segment">The segment.</param>
  /// <returns>
  /// False for true arcs; otherwise true iff the segment runs vertically at its middle.
  /// </returns>
  internal static bool dc3Q(vrx0.CrxQ segment)
  {
   if (segment.HFW8() == PathDataType.TrueArc)
     return false;

   // Verticality is decided at the middle alone, and true arcs are never vertical.
   irxv.srxh middle = segment.WFQ8(0.5);
   return global::MathUtilities.MathExtensions.IsZero(middle.X / middle.Y, 1e-05);
  }

  /// <summary>
  /// Builds an array of the segments indexed by their ids.
  /// </summary>
  /// <param name="paths">The segments, grouped by path.</param>
  /// <returns>The segments indexed by id.</returns>
  internal static TCurve[] Hc3m<TCurve>(List<List<TCurve>> paths) where TCurve : vrx0.CrxQ
  {
   // The array length is the largest id plus one. Missing ids stay null, and a later segment with
   // a repeated id overwrites an earlier one. Max throws if the outer list or any inner list is
   // empty.
   TCurve[] b = new TCurve[paths.Max(x => x.Max(y => y.TcO2)) + 1];

   foreach (List<TCurve> list in paths)
     foreach (TCurve seg in list)
   {
    b[seg.TcO2] = seg;
   }

   return b;
  }

  /// <summary>
  /// Splits the bezier segments into smaller curves.
  /// </summary>
  /// <param name="subPolys">The sub polygon enumeration.</param>
  /// <returns>The sub polygon made from smaller curves</returns>
  private IEnumerable<List<vrx0.CrxQ>> SplitBeziers(IEnumerable<List<TSegment>> subPolys)
  {
   splitPoints = new List<mrKl.LineInterval>[Rc3X.Length];
   splitSegments = new List<vrx0.CrxQ>[Rc3X.Length];

   List<List<vrx0.CrxQ>> b = new List<List<vrx0.CrxQ>>();
   foreach (List<TSegment> part in subPolys)
   {
    List<vrx0.CrxQ> splitPart = new List<vrx0.CrxQ>();
    foreach (TSegment seg in part)
    {
     // The cast through object throws InvalidCastException when a segment is not an LrK2.ErKC.
     LrK2.ErKC c = (LrK2.ErKC)(object)seg;
     List<mrKl.LineInterval> d = c.wnV5();

     splitPoints[seg.TcO2] = d;
     // With one split point, the whole curve is rebuilt as a single piece. Otherwise the first
     // point is skipped and the rest give the chop parameters and positions.
     if (d.Count == 1)
     {
      LrK2.ErKC e = new LrK2.ErKC(c.ucO7, c.QnDq, c.AnDg, c.UcOj, 0);
      splitPart.Add(e);
      splitSegments[seg.TcO2] = new List<vrx0.CrxQ>() { e };
     }
     else
     {
      List<double> chopPoints = new List<double>();
      List<irxv.srxh> chopIntoPoints = new List<irxv.srxh>();
      foreach (mrKl.LineInterval be in d.Skip(1))
      {
       chopPoints.Add(be.StartT);
       chopIntoPoints.Add(be.Start);
      }
      splitSegments[seg.TcO2] = c.EnVv(chopIntoPoints, chopPoints, 0.5).ToList<vrx0.CrxQ>();
      splitPart.AddRange(splitSegments[seg.TcO2]);
     }
    }
    b.Add(splitPart);
   }

   drnJ.trno.wcEC<vrx0.CrxQ>(ref b);
   drnJ.trno.icEt<vrx0.CrxQ>(b);

   return b;
  }

  /// <summary>
  /// Finds the pairs of segments that overlap and keeps
  /// their overlapping parts that are long enough.
  /// </summary>
  internal void dc3h()
  {
   // This uses the unsplit segments, so the ids in acFj and TcFr are original ids.
   acFj = dc3o(Rc3X);
   TcFr = new List<Trxu.xrx6[]>();

   foreach (ValueTypes.ValuePair<int, int> pair in acFj)
   {
    // A pair of a segment with itself is skipped.
    if (pair.First == pair.Second)
      continue;

    bool duplicate = true;
    // The tolerance is a fifth of Bc3z. With the default 0.5 this is 0.1, and an overlap is kept
    // only above 0.9 × 0.5 = 0.45 in length times parameter span.
    Trxu.xrx6[] overlap = Rc3X[pair.First].MFQA(Rc3X[pair.Second], Bc3z / 5.0, ref duplicate);

    if (overlap.Any() && overlap[0].FcO5.Length() * (overlap[1].YcOy - overlap[0].YcOy) > Bc3z * 0.9)
    {
     TcFr.Add(overlap);
    }
   }
  }

  /// <summary>
  /// Finds the pairs of segments whose horizontal and vertical extents overlap.
  /// </summary>
  /// <param name="segs">The segments, indexed by id.</param>
  /// <returns>The pairs of segment ids.</returns>
  internal static List<ValueTypes.ValuePair<int, int>> dc3o(TSegment[] segs)
  {
   var b = lc3Z(segs, true, out List<ValueTypes.ValuePair<double, int>> duplicates);
   Dictionary<int, ICollection<int>> doubledDict = new Dictionary<int, ICollection<int>>();
   int count = 0;
   for (int si = 0; si < duplicates.Count; si++)
     for (int ii = si + 1; ii < duplicates.Count; ii++)
   {
    if (global::MathUtilities.MathExtensions.IsClose(duplicates[si].First, duplicates[ii].First, 1e-05))
    {
      AddPair(doubledDict, duplicates[ii].Second, duplicates[ii].Second, ref count);
    }
   }

   // Starts sort before ends at equal x, so segments that only touch in x are still paired with
   // each other.
   b.Sort(new SweepEndComparer());
   var duplFront = new List<vrx0.CrxQ>();
   foreach (HrvH se in b)
   {
    if (se.jI2f)
    {
     foreach (vrx0.CrxQ seg in duplFront)
     {
      // Each opening segment pairs with every segment still open, and the smaller id goes first.
      global::MathUtilities.MathExtensions.MinMax(seg.TcO2, se.GI2K.TcO2, out int minInd, out int maxInd);
      AddPair(doubledDict, minInd, maxInd, ref count);
     }
     duplFront.Add(se.GI2K);
    }
    else
    {
      duplFront.Remove(se.GI2K);
    }
   }

   var duplEdges = ToPairList(count, doubledDict);

   var edges = new List<ValueTypes.ValuePair<int, int>>();
   foreach (ValueTypes.ValuePair<int, int> e in duplEdges)
   {
    var ar = segs[e.First].XFQV();
    var br = segs[e.Second].XFQV();

    // Pairs overlapping in x are kept only when their y extents pass oc7n too.
    if (DrxM.prxs.oc7n(ar.Bottom, ar.Top, br.Bottom, br.Top))
    {
     edges.Add(e);
    }
   }

   return edges;
  }

  /// <summary>
  /// Transforms data into List<(int, int)>
  /// </summary>
  /// <param name="count">The number of overlappings in the dictionary.</param>
  /// <param name="dict">A Dictionary of overlappings.</param>
  /// <returns>The sweep line stop data as list.</returns>
  private static List<ValueTypes.ValuePair<int, int>> ToPairList(int count, Dictionary<int, ICollection<int>> dict)
  {
   // count only presizes the list.
   var c = new List<ValueTypes.ValuePair<int, int>>(count);

   foreach (int f in FHt.jHD.N2eA<int>(dict.Keys))
    foreach (int s in FHt.jHD.N2eA<int>(dict[f]))
   {
    c.Add(new ValueTypes.ValuePair<int, int>(f, s));
   }

   return c;
  }

  /// <summary>
  /// Adds a pair of integers to a dictionary of collections.
  /// </summary>
  /// <param name="dict">The dictionary to add pair to.</param>
  /// <param name="first">The index of the first element in the pair.</param>
  /// <param name="second">The index of the second element in the pair.</param>
  /// <param name="count">
  /// The total number of pairs in the dictionary. Needed as ref due to non-unique contents.
  /// </param>
  private static void AddPair(Dictionary<int, ICollection<int>> dict, int first, int second, ref int count)
  {
   if (!dict.ContainsKey(first))
   {
    dict[first] = new Collection<int>() { second };
    count++;
   }
   else
   {
    // count rises only for a new pair, so it equals the number of distinct pairs.
    if (!dict[first].Contains(second))
    {
      dict[first].Add(second);
      count++;
    }
   }
  }

  internal static List<ValueTypes.ValuePair<int, int>> rc3T(List<HrvH> a, IEnumerable<HrvH> b)
  {
   SweepEndComparer comparer = new SweepEndComparer();

   // a is extended and sorted in place.
   a.AddRange(b);
   a.Sort(comparer);

   List<HrvH> front = new List<HrvH>();
   Dictionary<int, ICollection<int>> newDict = new Dictionary<int, ICollection<int>>();
   int count = 0;

   foreach (var se in a)
   {
    if (se.jI2f)
    {
     foreach (var fseg in front)
     {
      // Only pairs across the two sets are recorded, the one with LI2Z false first. Pairs within
      // one set are never added.
      if (se.LI2Z && !fseg.LI2Z)
      {
       AddPair(newDict, fseg.GI2K.TcO2, se.GI2K.TcO2, ref count);
      }
      else if (!se.LI2Z && fseg.LI2Z)
      {
       AddPair(newDict, se.GI2K.TcO2, fseg.GI2K.TcO2, ref count);
      }
     }

     front.Add(se);
    }
    else
    {
     int index = -1;
     for (int i = 0; i < front.Count; i++)
     {
      // Removal matches the segment by reference and takes the first entry only.
      if (ReferenceEquals(front[i].GI2K, se.GI2K))
      {
       index = i;
       break;
      }
     }

     if (index >= 0)
       front.RemoveAt(index);
    }
   }

   return ToPairList(count, newDict);
  }

  /// <summary>
  /// Makes a list of the end points of the horizontal extents
  /// of the segments, and collects the segments that have no
  /// horizontal extent.
  /// </summary>
  /// <param name="segments">The segments.</param>
  /// <returns>The list as described above.</returns>
  internal static List<HrvH> lc3Z(TSegment[] a, bool b, out List<ValueTypes.ValuePair<double, int>> c)
  {
   c = new List<ValueTypes.ValuePair<double, int>>();

   var d = new List<HrvH>();
   for (int i = 0; i < a.Length; i++)
   {
    var iSeg = a[i];
    if (iSeg != null)
    {
      var left = iSeg.XFQV().Left;
      var right = iSeg.XFQV().Right;

      // Segments no wider than 1e-05 are also reported in c with their x and index.
      if (global::MathUtilities.MathExtensions.IsClose(left, right, 1e-05))
      {
        c.Add(new ValueTypes.ValuePair<double, int>(left, i));
      }

      // Every non-null segment gives a start entry at Left and an end entry at Right.
      d.Add(new HrvH { GI2K = iSeg, jI2f = true, kI2T = iSeg.XFQV().Left, LI2Z = b });
      d.Add(new HrvH { GI2K = iSeg, jI2f = false, kI2T = iSeg.XFQV().Right, LI2Z = b });
    }
   }
   return d;
  }

  /// <summary>
  /// Increments columnCounts[columnIndex][segmentId] by inc
  /// </summary>
  /// <param name="columnIndex">The index of the column in question</param>
  /// <param name="segmentId">The segment id to check in the column</param>
  /// <param name="inc">How much to increment by</param>
  private void IncrementCount(int columnIndex, int segmentId, int inc)
  {
   // A missing id counts as 0.
   columnCounts[columnIndex][segmentId] = inc + (columnCounts[columnIndex].ContainsKey(segmentId) ? columnCounts[columnIndex][segmentId] : 0);
  }

  /// <summary>
  /// This method returns the x-ordinates where the segments of a column
  /// meet the given horizontal line
  /// </summary>
  /// <param name="column">The index of the column</param>
  /// <param name="y">The y-ordinate of the intersecting line</param>
  /// <returns>The x-ordinates</returns>
  private List<double> GetHorizontalIntersections(int column, double y)
  {
   var c = new List<double>();

   double lowerStop = columns[column].X;
   double higherStop = columns[column + 1].X;

   foreach (int ii in columnCounts[column].Keys)
   {
    var checkSeg = segments[ii];
    var checkBounds = checkSeg.XFQV();

    // Segments whose y extent misses y are skipped.
    if (checkBounds.Top > y || checkBounds.Bottom < y)
      continue;

    if (isBezier)
    {
     var transformed = (LrK2.ErKC)checkSeg;
     // For beziers, one x is added per piece, from the parameter where the piece reaches y.
     double yRatio = transformed.vnVf(y, 0.0001, 0, 1);
     c.Add(transformed.fnDY.Evaluate(yRatio));

     continue;
    }

    var traps = new BrxG.Trxq(new irxv.srxh(0, y), new irxv.srxh(1, y)).PcGH(checkSeg, true, true, true).Where(x => x[1].YcOy >= 0 && x[1].YcOy <= 1);
    // Only crossings strictly between the column's two x stops are kept, so crossings on a
    // boundary are excluded. This needs column + 1 < columns.Count.
    IEnumerable<double> ordinates = traps.Select(intersection => intersection[0].pcOJ.X).Where(ordinate => lowerStop < ordinate && higherStop > ordinate);

    c.AddRange(ordinates);
   }

   return c;
  }

  /// <summary>
  /// Gets the windings on both sides of the given curve at the given position along it.
  /// </summary>
  /// <param name="curve">The curve.</param>
  /// <param name="t">The position along the curve.</param>
  /// <param name="sliceInd">The winding on the first side.</param>
  /// <param name="subSliceInd">The winding on the second side.</param>
  internal void sc3w(vrx0.CrxQ curve, double t, out int sliceInd, out int subSliceInd)
  {
   var point = curve.hFQZ(t);

   int index = FindColumn(point.X, out bool pointsToFull);
   if (dc3Q(curve))
   {
    int before;
    int after;

    if (index == 0)
    {
     before = 0;
    }
    else
    {
     bool found = false;
     int i = index - 1;
     double newBound = point.X;
     while (!found)
     {
      var otherSegs = GetHorizontalIntersections(i, point.Y);
      if (otherSegs.Any())
      {
       newBound = otherSegs.Max();
       found = true;
      }
      else
      {
       SweepEvent column = columns[i];
       newBound = column.X;
       if (column.Vertical.Any(other => !ReferenceEquals(other, curve) && other.XFQV().Top < point.Y && other.XFQV().Bottom > point.Y))
       {
        found = true;
       }
       else
       {
        found = point.X - newBound > 0.1;
       }
      }

      i--;
      if (!found && i == -1)
      {
       newBound = columns[0].X - 1;
       found = true;
      }
     }
     before = GetWinding(new irxv.srxh((newBound + columns[index].X) / 2, point.Y));
    }

    if (index == columns.Count - 1)
    {
     after = 0;
    }
    else
    {
     bool found = false;
     int i = index;
     double newBound = point.X;
     while (!found)
     {
      var otherSegs = GetHorizontalIntersections(i, point.Y);
      i++;
      if (otherSegs.Any())
      {
       newBound = otherSegs.Min();
       found = true;
      }
      else
      {
       SweepEvent column = columns[i];
       newBound = column.X;
       if (column.Vertical.Any(other => !ReferenceEquals(other, curve) && other.XFQV().Top < point.Y && other.XFQV().Bottom > point.Y))
       {
        found = true;
       }
       else
       {
        found = newBound - point.X > 0.1;
       }
      }

      if (!found && i == columns.Count - 1)
      {
       newBound = columns[i].X + 1;
       found = true;
      }
     }
     after = GetWinding(new irxv.srxh((newBound + columns[index].X) / 2, point.Y));
    }

    // Windings are swapped by orientation, so the first value is on the same side of the curve
    // whichever way it runs in y.
    if (curve.ucO7.Y < curve.UcOj.Y)
    {
     subSliceInd = before;
     sliceInd = after;
     return;
    }

    sliceInd = before;
    subSliceInd = after;
    return;
   }

   vrx0.CrxQ piece;
   if (curve.HFW8() == PathDataType.Bezier)
   {
    List<mrKl.LineInterval> points = splitPoints[curve.TcO2];
    int pieceIndex = 0;
    // splitPoints[id] must be ordered by xnpy. This selects the last piece whose split parameter
    // is below t, and piece 0 when t is before every split.
    while (pieceIndex < points.Count - 1 && points[pieceIndex + 1].StartT < t)
    {
     pieceIndex++;
    }
    piece = splitSegments[curve.TcO2][pieceIndex];
   }
   else
   {
    piece = curve;
   }

   sliceInd = 0;
   subSliceInd = 0;

   if (index < 0)
     return;

   if (pointsToFull)
   {
    var overlaps = new Dictionary<int, int>();
    foreach (int li in columnCounts[index].Keys)
    {
     overlaps[li] = columnCounts[index][li];
    }
    if (index > 0)
    {
     foreach (int li in columnCounts[index - 1].Keys)
     {
      if (overlaps.ContainsKey(li))
      {
       overlaps[li] = Math.Max(columnCounts[index][li], columnCounts[index - 1][li]);
      }
      else
      {
       overlaps[li] = columnCounts[index - 1][li];
      }
     }
    }

    var ending = new List<Trxu.xrx6>();
    var starting = new List<Trxu.xrx6>();
    foreach (vrx0.CrxQ li in columns[index].Leading)
    {
     if (li.ucO7.Jcjc(point))
     {
      starting.Add(new Trxu.xrx6(li, 0.0, li.ucO7));
      if (overlaps.ContainsKey(li.TcO2))
      {
       overlaps[li.TcO2]--;
      }
     }
     if (li.UcOj.Jcjc(point))
     {
      ending.Add(new Trxu.xrx6(li, 1.0, li.UcOj));
      if (overlaps.ContainsKey(li.TcO2))
      {
       overlaps[li.TcO2]--;
      }
     }
    }
    foreach (vrx0.CrxQ li in columns[index].Trailing)
    {
     if (li.ucO7.Jcjc(point))
     {
      ending.Add(new Trxu.xrx6(li, 0.0, li.ucO7));
      if (overlaps.ContainsKey(li.TcO2))
      {
       overlaps[li.TcO2]--;
      }
     }
     if (li.UcOj.Jcjc(point))
     {
      starting.Add(new Trxu.xrx6(li, 1.0, li.UcOj));
      if (overlaps.ContainsKey(li.TcO2))
      {
       overlaps[li.TcO2]--;
      }
     }
    }

    int downSB = 0;
    int downHE = 0;
    foreach (Trxu.xrx6 li in ending.OrderBy(hj => hj.pcOJ.Y))
    {
     if (li.pcOJ.Y > point.Y)
       break;
     if (li.YcOy > 0.5)
     {
      downSB++;
     }
     else
     {
      downHE++;
     }
    }

    int upSB = 0;
    int upHE = 0;
    foreach (Trxu.xrx6 li in starting.OrderBy(hj => hj.pcOJ.Y))
    {
     if (li.pcOJ.Y > point.Y)
       break;
     if (li.YcOy > 0.5)
     {
      upSB++;
     }
     else
     {
      upHE++;
     }
    }

    // At a column boundary, end points lying on the point were subtracted from the counts above.
    // The correction counts pairs of parameter-1 and parameter-0 ends at or below point.Y among
    // the starting ends, minus such pairs among the ending ends.
    int correction = Math.Min(upSB, upHE) - Math.Min(downSB, downHE);
    foreach (int li in overlaps.Where(x => x.Value <= 0).Select(x => x.Key).ToList())
    {
     overlaps.Remove(li);
    }
    // The piece is forced into the set so that FindSlice always sees the curve being asked about,
    // even after its count dropped to zero.
    if (!overlaps.ContainsKey(piece.TcO2))
    {
     overlaps[piece.TcO2] = 1;
    }
    FindSlice(piece, ref sliceInd, ref subSliceInd, point, overlaps);
    sliceInd += correction;
    subSliceInd += correction;
    return;
   }

   FindSlice(piece, ref sliceInd, ref subSliceInd, point, columnCounts[index]);
  }

  /// <summary>
  /// Determines the windings on both sides of the curve at the given point
  /// </summary>
  /// <param name="curve">The curve the point is on</param>
  /// <param name="first">The winding on the first side</param>
  /// <param name="second">The winding on the second side</param>
  /// <param name="point">The point to search with</param>
  /// <param name="overlaps">The segment ids to check against</param>
  private void FindSlice(vrx0.CrxQ curve, ref int first, ref int second, irxv.srxh point, Dictionary<int, int> overlaps)
  {
   var hits = new List<Tuple<double, double, vrx0.CrxQ>>();
   Tuple<double, double, vrx0.CrxQ> ownHit = null;
   bool flatArc = false;
   if (curve.HFW8() == PathDataType.Bezier)
   {
    foreach (int id in overlaps.Keys)
    {
     LrK2.ErKC bezier = (LrK2.ErKC)segments[id];
     var solv = new nUj.BUw(bezier.fnDY.Minus(point.X), 0.00001);
     // Roots are sought slightly beyond [0,1] so that end points are found. With no root, the
     // nearer end in x is used, and only the first root counts.
     solv.SetBounds(-0.0001, 1.0001);
     solv.t2Iz();
     double s;
     if (!solv.GetRoots().Any())
     {
      s = Math.Abs(point.X - bezier.ucO7.X) < Math.Abs(point.X - bezier.UcOj.X) ? 0.0 : 1.0;
     }
     else
     {
      s = solv.GetRoots().First();
     }

     var coordinates = bezier.hFQZ(s);
     var hit = new Tuple<double, double, vrx0.CrxQ>(coordinates.Y, 0, bezier);
     hits.Add(hit);

     if (id == curve.TcO2)
       ownHit = hit;
    }
   }
   else
   {
    foreach (int id in overlaps.Keys)
    {
     var ray = new BrxG.Trxq(new irxv.srxh(point.X, 0), new irxv.srxh(point.X, 1));
     // Segments whose Top lies below point.Y in value are skipped, as in GetWindingFromCurves.
     if (segments[id].XFQV().Top > point.Y)
       continue;

     var traps = ray.PcGH(segments[id], true, true, true).Where(x => x[1].YcOy >= 0 && x[1].YcOy <= 1).ToList();
     AddMissingLineIntersection(point.X, traps, id, ray);

     List<Tuple<double, double, vrx0.CrxQ>> intersections = traps.Select(x => new Tuple<double, double, vrx0.CrxQ>(x[0].pcOJ.Y, x[1].YcOy, x[1].FcO5)).ToList();
     hits.AddRange(intersections);

     if (id == curve.TcO2)
     {
      if (curve.HFW8() == PathDataType.TrueArc)
      {
       // The arc counts as flat when the offset from WcOX to the point has |X/Y| above 10000.
       // Example: an offset of (5, 0.0001) gives 50000. Its own crossings are then skipped, and
       // the sides come from the first hit below the point.
       var relPoint = ((Vrxd.Qrx3)curve).WcOX - point;
       flatArc = Math.Abs(relPoint.X / relPoint.Y) > 10000;
      }

      if (traps.Count == 1)
      {
       ownHit = intersections.First();
      }
      else if (!flatArc)
      {
       List<double> ys = traps.Select(x => Math.Abs(x[0].YcOy - point.Y)).ToList();
       // With two crossings of the own curve, the one whose YcOy is nearer point.Y is taken as the
       // own hit.
       ownHit = ys[0] < ys[1] ? intersections.First() : intersections.Last();
      }
     }
    }
   }

   int winding = 0;
   foreach (Tuple<double, double, vrx0.CrxQ> x in hits.OrderBy(hj => hj.Item1))
   {
    var hitCurve = x.Item3;
    if (flatArc && ReferenceEquals(curve, hitCurve))
      continue;

    int before = winding;
    if (flatArc && point.Y < x.Item1)
    {
     if (!((Vrxd.Qrx3)curve).ycO0)
     {
      first = before;
      second = before + 1;
     }
     else
     {
      first = before - 1;
      second = before;
     }
     flatArc = false;
     break;
    }

    bool rising;
    if (hitCurve.HFW8() != PathDataType.TrueArc)
    {
     // Direction is by x alone: left to right adds 1 and right to left subtracts 1.
     rising = hitCurve.ucO7.X < hitCurve.UcOj.X;
    }
    else
    {
     Vrxd.Qrx3 arc = (Vrxd.Qrx3)x.Item3;
     rising = arc.JcOw(x.Item2) < 0.0 ^ arc.ycO0;
    }
    winding += rising ? 1 : -1;

    if (ownHit == x)
    {
     if (rising)
     {
      first = before;
      second = winding;
      break;
     }
     first = winding;
     second = before;
     break;
    }
   }

   // No hit lay past the point, so fixed windings are used, and ycO0 chooses which side is 1 or
   // -1.
   if (flatArc)
   {
    if (!((Vrxd.Qrx3)curve).ycO0)
    {
     first = 0;
     second = 1;
     return;
    }
    first = -1;
    second = 0;
   }
  }

  /// <summary>
  /// Adds the intersection of a vertical line with a line segment
  /// when no intersection was found.
  /// </summary>
  private void AddMissingLineIntersection(double x, List<Trxu.xrx6[]> intersections, int id, BrxG.Trxq ray)
  {
   if (intersections.Count < 1)
   {
    var tgtSeg = segments[id];
    var tgtBounds = tgtSeg.XFQV();
    var tgtStart = tgtSeg.ucO7;
    var tgtEnd = tgtSeg.UcOj;

    if (tgtSeg.HFW8() == PathDataType.Line
     && x > tgtBounds.Left && x < tgtBounds.Right)
    {
     // Linear interpolation on x. Example: a line from (0,0) to (4,8) at x 1 gives yRat 0.25 and
     // yAbs 2. x lies strictly inside the bounds, so the start and end x differ.
     double xRef = x - tgtStart.X;
     double yRat = xRef / (tgtEnd.X - tgtStart.X);
     double yAbs = tgtStart.Y + yRat * (tgtEnd.Y - tgtStart.Y);

     var sectPoint = new irxv.srxh(xRef, yAbs);

     intersections.Add(new Trxu.xrx6[] { new Trxu.xrx6(ray, yAbs, sectPoint), new Trxu.xrx6(segments[id], yRat, sectPoint) });
    }
   }
  }

  /// <summary>
  /// Indicates whether a point is inside the polygon
  /// </summary>
  /// <param name="point">The point in question</param>
  /// <returns>TRUE if the point is inside, False otherwise</returns>
  internal bool kc3H(irxv.srxh point)
  {
   // Nonzero rule: any winding other than 0 is inside.
   return GetWinding(point) != 0;
  }

  /// <summary>
  /// Calculates the polygonal winding of a point from 
  /// the slices.
  /// </summary>
  /// <param name="point">The point to calculate from.</param>
  /// <returns>The resulting polygonal winding.</returns>
  private int GetWinding(irxv.srxh point)
  {
   var index = FindColumn(point.X, out bool isEqualToFull);

   // A point outside every column has winding 0.
   if (index < 0)
    return 0;

   if (isEqualToFull)
   {
    var overlaps = new Dictionary<int, int>();
    foreach (int li in columnCounts[index].Keys)
    {
     overlaps[li] = columnCounts[index][li];
    }
    if (index > 0)
    {
     foreach (int li in columnCounts[index - 1].Keys)
     {
      if (overlaps.ContainsKey(li))
      {
       overlaps[li] = Math.Max(columnCounts[index][li], columnCounts[index - 1][li]);
      }
      else
      {
       overlaps[li] = columnCounts[index - 1][li];
      }
     }
    }

    var ending = new List<Trxu.xrx6>();
    var starting = new List<Trxu.xrx6>();
    foreach (vrx0.CrxQ li in columns[index].Leading)
    {
     if (li.ucO7.Jcjc(point))
     {
      starting.Add(new Trxu.xrx6(li, 0.0, li.ucO7));
      overlaps[li.TcO2]--;
     }
     if (li.UcOj.Jcjc(point))
     {
      ending.Add(new Trxu.xrx6(li, 1.0, li.UcOj));
      overlaps[li.TcO2]--;
     }
    }
    foreach (vrx0.CrxQ li in columns[index].Trailing)
    {
     if (li.ucO7.Jcjc(point))
     {
      ending.Add(new Trxu.xrx6(li, 0.0, li.ucO7));
      overlaps[li.TcO2]--;
     }
     if (li.UcOj.Jcjc(point))
     {
      starting.Add(new Trxu.xrx6(li, 1.0, li.UcOj));
      overlaps[li.TcO2]--;
     }
    }

    int downSB = 0;
    int downHE = 0;
    foreach (Trxu.xrx6 li in ending.OrderBy(hj => hj.pcOJ.Y))
    {
     if (li.pcOJ.Y > point.Y)
       break;
     if (li.YcOy > 0.5)
     {
      downSB++;
     }
     else
     {
      downHE++;
     }
    }

    int upSB = 0;
    int upHE = 0;
    foreach (Trxu.xrx6 li in starting.OrderBy(hj => hj.pcOJ.Y))
    {
     if (li.pcOJ.Y > point.Y)
       break;
     if (li.YcOy > 0.5)
     {
      upSB++;
     }
     else
     {
      upHE++;
     }
    }

    int correction = Math.Min(upSB, upHE) - Math.Min(downSB, downHE);
    foreach (int li in overlaps.Where(x => x.Value <= 0).Select(x => x.Key).ToList())
    {
     overlaps.Remove(li);
    }

    int winding = isBezier ? GetWindingFromSplit(point, overlaps) : GetWindingFromCurves(point, overlaps);
    return winding + correction;
   }

   if (!isBezier)
   {
    return GetWindingFromCurves(point, columnCounts[index]);
   }

   return GetWindingFromSplit(point, columnCounts[index]);
  }

  /// <summary>
  /// Returns the winding number via the real curves.
  /// </summary>
  /// <param name="point">The point to find.</param>
  /// <param name="overlaps">The segments above.</param>
  /// <returns>The winding number.</returns>
  private int GetWindingFromCurves(irxv.srxh point, Dictionary<int, int> overlaps)
  {
   int winding = 0;

   BrxG.Trxq ray = new BrxG.Trxq(new irxv.srxh(point.X, 0), new irxv.srxh(point.X, 1));

   List<Trxu.xrx6[]> allIntersections = new List<Trxu.xrx6[]>();
   foreach (int id in overlaps.Keys)
   {
    var intersections = ray.PcGH(segments[id], true, true, true).Where(x => x[1].YcOy >= 0 && x[1].YcOy <= 1).ToList();

    AddMissingLineIntersection(point.X, intersections, id, ray);

    allIntersections.AddRange(intersections);
   }

   var sortedIntersections = allIntersections.OrderBy(intersection => intersection[0].pcOJ.Y);

   foreach (var intersection in sortedIntersections)
   {
    // Only crossings with y up to point.Y count, in ascending y.
    if (intersection[0].pcOJ.Y > point.Y)
      break;

    bool isTopVert;
    var hitCurve = intersection[1].FcO5;
    if (hitCurve.HFW8() == PathDataType.TrueArc)
    {
     var arc = (Vrxd.Qrx3)intersection[1].FcO5;
     isTopVert = arc.JcOw(intersection[1].YcOy) < 0.0 ^ arc.ycO0;
    }
    else
    {
     isTopVert = intersection[1].FcO5.ucO7.X < intersection[1].FcO5.UcOj.X;
    }

    if (isTopVert)
    {
     winding++;
    }
    else
    {
     winding--;
    }
   }

   return winding;
  }

  /// <summary>
  /// Returns the crossing number from the split.
  /// </summary>
  /// <param name="point">The point to find.</param>
  /// <param name="overlaps">The segments above.</param>
  /// <returns>The crossing number.</returns>
  private int GetWindingFromSplit(irxv.srxh point, Dictionary<int, int> overlaps)
  {
   int winding = 0;

   List<ValueTypes.ValuePair<int, double>> edges = new List<ValueTypes.ValuePair<int, double>>();
   foreach (int id in overlaps.Keys)
   {
    LrK2.ErKC bezier = (LrK2.ErKC)segments[id];
    if (bezier.ucO7.Jcjc(point))
    {
     edges.Add(new ValueTypes.ValuePair<int, double>(id, bezier.ucO7.Y));
    }
    else if (bezier.UcOj.Jcjc(point))
    {
     edges.Add(new ValueTypes.ValuePair<int, double>(id, bezier.UcOj.Y));
    }
    else if (point.Y >= bezier.XFQV().Top)
    {
     var ratio = bezier.YnVK(point.X, 0.0001, 0, 1);
     if (ratio > 0 && ratio < 1)
     {
      var y = bezier.FnDn.Evaluate(ratio);
      edges.Add(new ValueTypes.ValuePair<int, double>(id, y));
     }
    }
   }

   var sortedEdges = edges.OrderBy(x => x.Second);
   foreach (ValueTypes.ValuePair<int, double> edge in sortedEdges)
   {
    // Edges are in ascending y, so the first one beyond point.Y ends the count.
    if (edge.Second > point.Y)
     return winding;

    if (segments[edge.First].ucO7.X < segments[edge.First].UcOj.X)
    {
      winding++;
    }
    else
    {
      winding--;
    }
   }

   return winding;
  }

  /// <summary>
  /// Finds the (y) index of the interval of locations the given
  /// absolute abscissa (x) fits.
  /// </summary>
  /// <param name="abscissa">The x ordinate to find an interval for.</param>
  /// <param name="pointsToFull">
  /// Set to true iff one of the boundaries matches this abscissa.
  /// </param>
  /// <returns>
  /// The index of the column to the left of the abscissa, or -1 if it is outside
  /// </returns>
  private int FindColumn(double abscissa, out bool pointsToFull)
  {
   pointsToFull = false;

   double lowEnd = columns[0].X;
   int lower = 0;
   int upper = columns.Count - 1;

   // Matches within 1e-05 of a column's x set pointsToFull. Anything further than that outside the
   // first or last column gives -1.
   if (global::MathUtilities.MathExtensions.IsClose(abscissa, lowEnd, 1e-05))
   {
     pointsToFull = true;
     return lower;
   }

   if (abscissa < lowEnd)
     return -1;

   double highEnd = columns.Last().X;

   if (global::MathUtilities.MathExtensions.IsClose(abscissa, highEnd, 1e-05))
   {
     pointsToFull = true;
     return upper;
   }

   if (abscissa > highEnd)
     return -1;

   // Binary search keeps columns[lower].X < abscissa < columns[upper].X and returns the column on
   // the left.
   while (lower + 1 != upper)
   {
    int mid = (lower + upper) / 2;
    if (global::MathUtilities.MathExtensions.IsClose(abscissa, columns[mid].X, 1e-05))
    {
      pointsToFull = true;
      return mid;
    }

    if (abscissa < columns[mid].X)
    {
      upper = mid;
    }
    else
    {
      lower = mid;
    }
   }

   return lower;
  }

  /// <summary>
  /// Orders segment end points by x ordinate, leading ends first.
  /// </summary>
  private class SweepEndComparer : IComparer<HrvH>
  {
   public int Compare(HrvH a, HrvH b)
   {
    // Exact equality, not a tolerance. At equal x, start entries sort before end entries.
    if (a.kI2T == b.kI2T)
    {
     if (a.jI2f == b.jI2f)
       return 0;

     return a.jI2f ? -1 : 1;
    }

    return a.kI2T < b.kI2T ? -1 : 1;
   }
  }

  /// <summary>
  /// An end point of the horizontal extent of a segment.
  /// </summary>
  internal struct HrvH
  {
   /// <summary>
   /// GI2K is the segment, jI2f is true for the left end, kI2T is the x, and LI2Z is the flag lc3Z
   /// was given.
   /// </summary>
   internal vrx0.CrxQ GI2K;
   internal bool jI2f;
   internal double kI2T;
   internal bool LI2Z;
  }

  /// <summary>
  /// A stop of the sweep line with the segments that change there.
  /// </summary>
  private struct SweepEvent
  {
   internal double X;
   /// <summary>
   /// Leading adds 1 and Trailing subtracts 1. The double lists add or subtract 2, and Vertical is
   /// never counted.
   /// </summary>
   internal vrx0.CrxQ[] Leading;
   internal vrx0.CrxQ[] Trailing;
   internal vrx0.CrxQ[] DoubleLeading;
   internal vrx0.CrxQ[] DoubleTrailing;
   internal vrx0.CrxQ[] Vertical;
  }
 }
}
