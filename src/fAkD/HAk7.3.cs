/*
 * Finds, filters and classifies the crossing records (HAk7) between the segments of a Polygon.
 * Each record is tied to a partner record through eADa, which mirrors its curves and linked
 * segments, and to neighbouring records through zADD, keyed by ExitDirection. rA7U collects
 * crossings from Bezier self-intersections, from index pairs of segments and from overlap entries.
 * It then drops touching or duplicate crossings, always queuing a record together with its
 * partner, and turns pending records that share a point into new partner pairs. eAkz marks groups
 * of records with the winding values PredictWindingNumbers gives at a sample point, and the
 * smaller helpers set or clear linked segments, index neighbours and group adjacent records.
 */
using System;
using System.Collections.Generic;
using Quaratia.Platform.Drawing;
using eVaz;
using iA8Z;
using LVaf;
using MV8j;
using Utilities.Numerics;
using Geometry.Vectors;
using UMq8;
using dAPE = global::Quaratia.Geometry.Vector2D;

namespace fAkD
{
  public partial class HAk7
  {
    /// <summary>
    /// Selects every candidate that has jADK set and is not Adjacent in Shape1 orientation. It also
    /// selects every Parallel candidate and its Shape1Higher neighbour, or that neighbour's eADa
    /// when only the partner is a candidate. The selection, kept in candidate order, is passed with
    /// all candidates to Merge. Each resulting group then gets one Shape1Higher orientation, side
    /// and crossing count, written to GAD7, AADu and pADS.
    /// </summary>
    private static void eAkz<TSegment>(List<HAk7> candidates, Polygon<TSegment> segments) 
      where TSegment : nA8X
    {
      bool[] selected = new bool[candidates.Count];
      int index = 0;
      while (index < candidates.Count)
      {
        HAk7 intersection = candidates[index];
        // OR-ing keeps a true that an earlier Parallel candidate already set when it marked this
        // one as its neighbour.
        selected[index] = selected[index] | (intersection.jADK && !intersection.HasShape1Orientation(RelativeOrientation.Adjacent));
        if (intersection.HasShape1Orientation(RelativeOrientation.Parallel))
        {
          selected[index] = true;
          HAk7 neighbour = intersection.zADD[ExitDirection.Shape1Higher];
          // IndexOf returns -1 when the neighbour is not a candidate, which sends the lookup to
          // its partner instead.
          int neighbourIndex = candidates.IndexOf(neighbour);
          if (neighbourIndex >= 0)
          {
            selected[neighbourIndex] = true;
          }
          else
          {
            int twinIndex = candidates.IndexOf(neighbour.eADa);
            if (twinIndex >= 0)
              selected[twinIndex] = true;
          }
        }
        ++index;
      }
      List<HAk7> selectedList = new List<HAk7>();
      for (int i = 0; i < selected.Length; ++i)
      {
        if (selected[i])
          selectedList.Add(candidates[i]);
      }
      foreach (List<HAk7> group in Merge(candidates, selectedList))
      {
        // bestDistance starts at 0, so a sample lying on one of the curve's points, at distance 0,
        // never triggers a prediction. If no member qualifies, intersections and side stay 0.
        double bestDistance = 0.0;
        int intersections = 0;
        int side = 0;
        foreach (HAk7 member in group)
        {
          // Only members that are neither Adjacent nor Parallel are sampled. The sample is taken
          // on the member's own curve TADP, between its parameter and the next crossing along
          // Shape1Higher.
          if (!member.HasShape1Orientation(RelativeOrientation.Adjacent) && !member.HasShape1Orientation(RelativeOrientation.Parallel))
          {
            HAk7 next = member.zADD[ExitDirection.Shape1Higher];
            nA8X curve = member.TADP;
            // When the neighbour lies on another curve, its partner is tried. If that also
            // differs, the sample runs to parameter 1.0. Example: PADR 0.2 with a next record on
            // the same curve at 0.6 gives midParameter 0.4; with no record on this curve it gives
            // (0.2 + 1.0) / 2 = 0.6.
            if (next.TADP != curve)
              next = next.eADa ?? next;
            double nextParameter = next.TADP != curve ? 1.0 : next.PADR;
            double midParameter = (member.PADR + nextParameter) / 2.0;
            dAPE midPoint = member.TADP.hFNj(midParameter);
            // The Manhattan distances from the sample to the curve's SAJr and mAJg points tell how
            // close it sits to them.
            dAPE offset = midPoint - curve.SAJr;
            double firstDistance = offset.ManhattanLength();
            offset = midPoint - curve.mAJg;
            double secondDistance = offset.ManhattanLength();
            // A sample farther than 1.0 from both points is used at once and ends the search for
            // this group.
            if (firstDistance > 1.0 && secondDistance > 1.0)
            {
              segments.PredictWindingNumbers(curve, midParameter, out intersections, out side);
              break;
            }
            // Otherwise the member whose nearer point is farthest away wins, and its prediction
            // overwrites earlier ones.
            double distance = Math.Min(firstDistance, secondDistance);
            if (bestDistance < distance)
            {
              segments.PredictWindingNumbers(curve, midParameter, out intersections, out side);
              bestDistance = distance;
            }
          }
        }
        int orientationValue;
        // The enum value is chosen by number: 0 only when both the crossing count and the side are
        // non-zero, 1 otherwise.
        if (intersections != 0 && side != 0)
        {
          orientationValue = 0;
        }
        else
        {
          orientationValue = 1;
        }
        RelativeOrientation relativeOrientation = (RelativeOrientation) orientationValue;
        // Every member of the group gets the same values, including Adjacent and Parallel members
        // that were not sampled.
        foreach (HAk7 member in group)
        {
          member.GAD7[ExitDirection.Shape1Higher] = relativeOrientation;
          member.AADu[ExitDirection.Shape1Higher] = side;
          member.pADS[ExitDirection.Shape1Higher] = intersections;
        }
      }
    }

    /// <summary>
    /// Clears the linked segment: HAD4 and PAD2 on the record, and the mirrored vAD8 and wADp on
    /// its partner eADa, so both sides agree. The object argument is cast to HAk7, so any other
    /// type throws InvalidCastException.
    /// </summary>
    private static void BA7r(object target)
    {
      HAk7 intersection = (HAk7) target;
      intersection.PAD2 = false;
      intersection.HAD4 = null;
      intersection.eADa.wADp = false;
      intersection.eADa.vAD8 = null;
    }

    /// <summary>
    /// Inverse of BA7r: sets segment, cast to nA8X, as HAD4 on the record and as vAD8 on its
    /// partner, and raises PAD2 and wADp on both sides.
    /// </summary>
    private static void XA7g(object target, object segment)
    {
      HAk7 intersection = (HAk7) target;
      intersection.HAD4 = (nA8X) segment;
      intersection.PAD2 = true;
      intersection.eADa.vAD8 = (nA8X) segment;
      intersection.eADa.wADp = true;
    }

    /// <summary>
    /// Returns false unless both records have jADK set. Otherwise it takes the YAJV of each
    /// record's lAD5 curve and orders the two values into closure.minCross and closure.maxCross. It
    /// then returns what mVap.AV7e reports for overlaps, with closure.nej as the test.
    /// </summary>
    private static bool vA7N(object first, object second, List<PathGeometry.Intersections.SegmentIntersection[]> overlaps)
    {
      if (!((HAk7) first).jADK || !((HAk7) second).jADK)
        return false;
      HAk7.bqo closure = new HAk7.bqo();
      int firstIndex = ((HAk7) first).lAD5.YAJV;
      int secondIndex = ((HAk7) second).lAD5.YAJV;
      // When both lAD5 values match but the TADP values differ, the second record's TADP value is
      // used, so the two bounds can differ. Example: lAD5 values 4 and 4 with TADP values 2 and 7
      // give minCross 4 and maxCross 7.
      if (firstIndex == secondIndex && ((HAk7) second).TADP.YAJV != ((HAk7) first).TADP.YAJV)
        secondIndex = ((HAk7) second).TADP.YAJV;
      NumericExtensions.Order(firstIndex, secondIndex, out closure.minCross, out closure.maxCross);
      return mVap.AV7e<PathGeometry.Intersections.SegmentIntersection[]>(overlaps, new gVah<PathGeometry.Intersections.SegmentIntersection[], bool>(closure.nej));
    }

    /// <summary>
    /// Builds groups from pairs. Each pair joins, bridges or starts groups depending on which
    /// existing groups closure.nek and closure.nel accept.
    /// </summary>
    private static IEnumerable<List<HAk7>> vA7c(IEnumerable<ValueTypes.ValuePair<HAk7, HAk7>> pairs)
    {
      List<List<HAk7>> list1 = new List<List<HAk7>>();
      foreach (ValueTypes.ValuePair<HAk7, HAk7> pair in pairs)
      {
        HAk7.bqp closure = new HAk7.bqp();
        closure.pair1 = pair;
        // Both queries run over the groups as they stand before this pair changes them.
        List<List<HAk7>> list2 = mVap.lVD1<List<HAk7>>(mVap.CVkx<List<HAk7>>(list1, new gVah<List<HAk7>, bool>(closure.nek)));
        List<List<HAk7>> list3 = mVap.lVD1<List<HAk7>>(mVap.CVkx<List<HAk7>>(list1, new gVah<List<HAk7>, bool>(closure.nel)));
        List<HAk7> first1 = null;
        List<HAk7> first2 = null;
        bool flag1 = mVap.yV7Q<List<HAk7>>(list2);
        bool flag2 = mVap.yV7Q<List<HAk7>>(list3);
        if (flag1)
          first1 = mVap.First<List<HAk7>>(list2);
        if (flag2)
          first2 = mVap.First<List<HAk7>>(list3);
        // When the pair bridges two different groups, they are fused: first2's members are
        // appended to first1, and first1 is moved to the end of the group list.
        if (flag1 && flag2 && first1 != first2)
        {
          list1.Remove(first1);
          list1.Remove(first2);
          first1.AddRange(first2);
          list1.Add(first1);
        }
        // If only nel matched, pair.First is added to that group; if only nek matched, pair.Second
        // is added. When both match the same group, nothing changes.
        if (!flag1 && flag2)
          first2.Add(pair.First);
        if (flag1 && !flag2)
          first1.Add(pair.Second);
        // Neither query matched, so the pair starts a new two-member group.
        if (!flag1 && !flag2)
        {
          List<List<HAk7>> groups = list1;
          List<HAk7> newGroup = new List<HAk7>();
          newGroup.Add(pair.First);
          newGroup.Add(pair.Second);
          groups.Add(newGroup);
        }
      }
      return list1;
    }

    /// <summary>
    /// Builds one pair (record, neighbour) for each GAD7 direction marked Adjacent, taking the
    /// neighbour from zADD under that same direction. A record with several Adjacent directions
    /// yields several pairs.
    /// </summary>
    private static IEnumerable<ValueTypes.ValuePair<HAk7, HAk7>> zA7V(IEnumerable<HAk7> intersections)
    {
      List<ValueTypes.ValuePair<HAk7, HAk7>> pairList = new List<ValueTypes.ValuePair<HAk7, HAk7>>();
      foreach (HAk7 intersection in intersections)
      {
        foreach (KeyValuePair<ExitDirection, RelativeOrientation> entry in intersection.GAD7)
        {
          if (entry.Value == RelativeOrientation.Adjacent)
            pairList.Add(new ValueTypes.ValuePair<HAk7, HAk7>(intersection, intersection.zADD[entry.Key]));
        }
      }
      return pairList;
    }

    /// <summary>
    /// Keeps only the entries whose key has jADK set and whose list does not hold exactly two
    /// records; the input is left unchanged. Applied to oA7y's output, a key referenced from two
    /// places is dropped, while one referenced once or three times stays.
    /// </summary>
    private static Dictionary<HAk7, List<HAk7>> VA7I(Dictionary<HAk7, List<HAk7>> source)
    {
      Dictionary<HAk7, List<HAk7>> dictionary = new Dictionary<HAk7, List<HAk7>>();
      foreach (KeyValuePair<HAk7, List<HAk7>> keyValuePair in source)
      {
        if (keyValuePair.Key.jADK && keyValuePair.Value.Count != 2)
          dictionary.Add(keyValuePair.Key, keyValuePair.Value);
      }
      return dictionary;
    }

    /// <summary>
    /// Reverse index of zADD: maps each neighbour to the records that point to it. A record is
    /// added once per direction, so one that points to the same neighbour through two directions is
    /// listed twice. A record no one points to gets no key.
    /// </summary>
    private static Dictionary<HAk7, List<HAk7>> oA7y(IEnumerable<HAk7> intersections)
    {
      Dictionary<HAk7, List<HAk7>> dictionary = new Dictionary<HAk7, List<HAk7>>();
      foreach (HAk7 intersection in intersections)
      {
        foreach (KeyValuePair<ExitDirection, HAk7> keyValuePair in intersection.zADD)
        {
          if (dictionary.ContainsKey(keyValuePair.Value))
          {
            dictionary[keyValuePair.Value].Add(intersection);
          }
          else
          {
            Dictionary<HAk7, List<HAk7>> dictionary2 = dictionary;
            HAk7 key = keyValuePair.Value;
            List<HAk7> referrers = new List<HAk7>();
            referrers.Add(intersection);
            dictionary2[key] = referrers;
          }
        }
      }
      return dictionary;
    }

    /// <summary>
    /// True when one of the two SegmentIntersection values sits at parameter 0 and the other at 1,
    /// each within 1E-05, in either order. Example: 0.000004 and 0.999998 give true; 0.5 and 1.0
    /// give false.
    /// </summary>
    private static bool CA71(object target)
    {
      object[] points = (object[]) target;
      PathGeometry.Intersections.SegmentIntersection first = (PathGeometry.Intersections.SegmentIntersection) points[0];
      PathGeometry.Intersections.SegmentIntersection second = (PathGeometry.Intersections.SegmentIntersection) points[1];
      if (NumericExtensions.IsZero(first.Parameter, 1E-05) && NumericExtensions.IsOne(second.Parameter, 1E-05))
        return true;
      return NumericExtensions.IsZero(second.Parameter, 1E-05) && NumericExtensions.IsOne(first.Parameter, 1E-05);
    }

    /// <summary>
    /// Builds the crossing list in stages. It gathers Bezier self-crossings and the crossings of
    /// each index pair in IP_Segments, rejects touching crossings and runs the PA7A passes. It then
    /// removes results duplicated by overlap crossings or by each other, and pairs pending records
    /// at one point into new partner records. pending is changed: matched records are removed from
    /// it.
    /// </summary>
    private static IEnumerable<HAk7> rA7U<TSegment>(
      double tolerance,
      Polygon<TSegment> segments,
      List<HAk7> pending)
      where TSegment : nA8X
    {
      HAk7.bqq<TSegment> closure = new HAk7.bqq<TSegment>();
      List<HAk7> result = new List<HAk7>();
      List<HAk7> overlapResult = new List<HAk7>();
      // closure.segmentArray is shared with each pair closure through nem, so the per-pair
      // predicate nen can reach the segments.
      closure.segmentArray = segments.original;
      foreach (TSegment segment in closure.segmentArray)
      {
        // Self-crossings are sought only for non-null Bezier segments.
        if (segment != null && segment.OFcH() == PathDataType.Bezier)
        {
          List<PathGeometry.Intersections.SegmentIntersection[]> selfIntersections = segment.bA8S(segment, true, false, false);
          if (mVap.yV7Q<PathGeometry.Intersections.SegmentIntersection[]>(selfIntersections))
            gA7q(selfIntersections, result);
        }
      }
      foreach (ValueTypes.ValuePair<int, int> pair in segments.IP_Segments)
      {
        HAk7.bqr<TSegment> pairClosure = new HAk7.bqr<TSegment>();
        pairClosure.nem = closure;
        pairClosure.pair1 = pair;
        IEnumerable<PathGeometry.Intersections.SegmentIntersection[]> source = mVap.CVkx<PathGeometry.Intersections.SegmentIntersection[]>(segments.TE_intersections, new gVah<PathGeometry.Intersections.SegmentIntersection[], bool>(pairClosure.nen));
        List<PathGeometry.Intersections.SegmentIntersection[]> points;
        // An overlap entry from TE_intersections replaces the direct crossing test for this pair.
        // Only its first match is used, and its four points are split into two pairs.
        if (mVap.yV7Q<PathGeometry.Intersections.SegmentIntersection[]>(source))
        {
          PathGeometry.Intersections.SegmentIntersection[] overlap = mVap.First<PathGeometry.Intersections.SegmentIntersection[]>(source);
          List<PathGeometry.Intersections.SegmentIntersection[]> splitPairs;
          // eAZ5, applied to the vectors from point 0 to points 2 and 3, decides whether point 0
          // pairs with 2 (and 1 with 3) or with 3 (and 1 with 2).
          if (eAZd.PAZt.eAZ5(overlap[0].Point - overlap[2].Point, overlap[0].Point - overlap[3].Point))
          {
            splitPairs = new List<PathGeometry.Intersections.SegmentIntersection[]>();
            splitPairs.Add(new PathGeometry.Intersections.SegmentIntersection[2]
            {
              overlap[0],
              overlap[2]
            });
            splitPairs.Add(new PathGeometry.Intersections.SegmentIntersection[2]
            {
              overlap[1],
              overlap[3]
            });
            // The pairs are filtered by the cached static predicate nes (net in the other branch),
            // created once per TSegment type and then reused.
            points = mVap.lVD1<PathGeometry.Intersections.SegmentIntersection[]>(mVap.CVkx<PathGeometry.Intersections.SegmentIntersection[]>(splitPairs, HAk7.bqs<TSegment>.nep ?? (HAk7.bqs<TSegment>.nep = new gVah<PathGeometry.Intersections.SegmentIntersection[], bool>(HAk7.bqs<TSegment>.neo.nes))));
          }
          else
          {
            splitPairs = new List<PathGeometry.Intersections.SegmentIntersection[]>();
            splitPairs.Add(new PathGeometry.Intersections.SegmentIntersection[2]
            {
              overlap[0],
              overlap[3]
            });
            splitPairs.Add(new PathGeometry.Intersections.SegmentIntersection[2]
            {
              overlap[1],
              overlap[2]
            });
            points = mVap.lVD1<PathGeometry.Intersections.SegmentIntersection[]>(mVap.CVkx<PathGeometry.Intersections.SegmentIntersection[]>(splitPairs, HAk7.bqs<TSegment>.neq ?? (HAk7.bqs<TSegment>.neq = new gVah<PathGeometry.Intersections.SegmentIntersection[], bool>(HAk7.bqs<TSegment>.neo.net))));
          }
          // Overlap crossings go to overlapResult, not result, so the rejection pass below leaves
          // them alone.
          gA7q(points, overlapResult);
        }
        else
        {
          // Without an overlap entry, the two segments are intersected directly. SA7s is applied
          // with tolerance only when crossings exist and UA86 holds for the pair.
          points = pairClosure.nem.segmentArray[pair.First].bA8S(pairClosure.nem.segmentArray[pair.Second], true, false, false);
          if (mVap.yV7Q<PathGeometry.Intersections.SegmentIntersection[]>(points) && pairClosure.nem.segmentArray[pair.First].UA86(pairClosure.nem.segmentArray[pair.Second]))
            SA7s(points, tolerance);
          gA7q(points, result);
        }
      }
      // Rejection pass. A record is at a joint of a curve when its parameter is within 1E-05 of 0
      // or 1, or when GADJ equals that curve's mAJg with the parameter below 0.1, or its SAJr with
      // the parameter above 0.9. Lower is then always a negated iFNH(1.0) and Higher an iFNH(0.0)
      // of the two pieces meeting there.
      List<HAk7> rejected = new List<HAk7>();
      foreach (HAk7 intersection in result)
      {
        dAPE curve1Higher = dAPE.NaN;
        dAPE curve1Lower = dAPE.NaN;
        dAPE curve2Higher = dAPE.NaN;
        dAPE curve2Lower = dAPE.NaN;
        bool atCurve1Joint = false;
        bool atCurve2Joint = false;
        if (NumericExtensions.IsZero(intersection.PADR, 1E-05) || intersection.GADJ == intersection.TADP.mAJg && intersection.PADR < 0.1)
        {
          atCurve1Joint = true;
          curve1Higher = intersection.TADP.iFNH(0.0);
          curve1Lower = -intersection.TADP.lA84().iFNH(1.0);
        }
        else if (NumericExtensions.IsOne(intersection.PADR, 1E-05) || intersection.GADJ == intersection.TADP.SAJr && intersection.PADR > 0.9)
        {
          atCurve1Joint = true;
          curve1Lower = -intersection.TADP.iFNH(1.0);
          curve1Higher = intersection.TADP.tA82().iFNH(0.0);
        }
        if (NumericExtensions.IsZero(intersection.tAD6, 1E-05) || intersection.GADJ == intersection.lAD5.mAJg && intersection.tAD6 < 0.1)
        {
          atCurve2Joint = true;
          curve2Higher = intersection.lAD5.iFNH(0.0);
          curve2Lower = -intersection.lAD5.lA84().iFNH(1.0);
        }
        else if (NumericExtensions.IsOne(intersection.tAD6, 1E-05) || intersection.GADJ == intersection.lAD5.SAJr && intersection.tAD6 > 0.9)
        {
          atCurve2Joint = true;
          curve2Lower = -intersection.lAD5.iFNH(1.0);
          curve2Higher = intersection.lAD5.tA82().iFNH(0.0);
        }
        // When only curve 1 is at a joint, both of its directions are tested against curve 2's
        // iFNH at tAD6. If the two ^ results have equal signs and equal zero tests, the record and
        // its partner are rejected. Example: 0.3 and 0.7 reject; -0.3 and 0.7 keep.
        if (atCurve1Joint && !atCurve2Joint)
        {
          dAPE tangent = intersection.lAD5.iFNH(intersection.tAD6);
          double lowerCross = tangent ^ curve1Lower;
          double higherCross = tangent ^ curve1Higher;
          if (lowerCross > 0.0 == higherCross > 0.0 && NumericExtensions.IsZero(lowerCross, 1E-05) == NumericExtensions.IsZero(higherCross, 1E-05))
          {
            rejected.Add(intersection);
            rejected.Add(intersection.eADa);
          }
        }
        // Mirror case: only curve 2 is at a joint, and its directions are tested against curve 1's
        // iFNH at PADR.
        if (!atCurve1Joint & atCurve2Joint)
        {
          dAPE tangent = intersection.TADP.iFNH(intersection.PADR);
          double lowerCross = tangent ^ curve2Lower;
          double higherCross = tangent ^ curve2Higher;
          if (lowerCross > 0.0 == higherCross > 0.0 && NumericExtensions.IsZero(lowerCross, 1E-05) == NumericExtensions.IsZero(higherCross, 1E-05))
          {
            rejected.Add(intersection);
            rejected.Add(intersection.eADa);
          }
        }
        // Both curves are at joints. The four directions are sorted by DirectionVector order, and
        // the record is rejected when positions 0 and 1, or 1 and 2, map to exits with the same
        // RAk4 value.
        if (atCurve1Joint & atCurve2Joint)
        {
          Dictionary<DirectionVector, ExitDirection> dictionary = new Dictionary<DirectionVector, ExitDirection>();
          DirectionVector key1 = new DirectionVector(curve1Lower);
          dictionary[key1] = ExitDirection.Shape1Lower;
          DirectionVector key2 = new DirectionVector(curve1Higher);
          dictionary[key2] = ExitDirection.Shape1Higher;
          DirectionVector key3 = new DirectionVector(curve2Lower);
          dictionary[key3] = ExitDirection.Shape2Lower;
          DirectionVector key4 = new DirectionVector(curve2Higher);
          dictionary[key4] = ExitDirection.Shape2Higher;
          Dictionary<DirectionVector, ExitDirection> dict = dictionary;
          List<DirectionVector> list = mVap.lVD1<DirectionVector>(dict.Keys);
          list.Sort();
          if (RAk4(dict[list[0]]) == RAk4(dict[list[1]]) || RAk4(dict[list[1]]) == RAk4(dict[list[2]]))
          {
            rejected.Add(intersection);
            rejected.Add(intersection.eADa);
          }
        }
      }
      // Only records still in result are removed; a queued partner may already be gone or may
      // never have been there.
      foreach (HAk7 item in mVap.CVkx<HAk7>(rejected, new gVah<HAk7, bool>(result.Contains)))
        result.Remove(item);
      // PA7A runs first on the plain crossings with an empty list, then on the overlap crossings
      // with the filtered result as its third argument.
      PA7A(pending, result, new List<HAk7>());
      PA7A(pending, overlapResult, result);
      List<HAk7> duplicates = new List<HAk7>();
      // An overlap crossing on the same two curves, within 0.1 of a plain one on both parameters,
      // replaces it: the plain record and its partner are dropped. Example: PADR 0.42 against 0.48
      // differs by 0.06, so it counts.
      foreach (HAk7 overlap in overlapResult)
      {
        foreach (HAk7 existing in result)
        {
          if (overlap.TADP == existing.TADP && overlap.lAD5 == existing.lAD5 && Math.Abs(overlap.PADR - existing.PADR) < 0.1 && Math.Abs(overlap.tAD6 - existing.tAD6) < 0.1)
          {
            duplicates.Add(existing);
            duplicates.Add(existing.eADa);
          }
        }
      }
      foreach (HAk7 item in mVap.CVkx<HAk7>(duplicates, new gVah<HAk7, bool>(result.Contains)))
        result.Remove(item);
      result.AddRange(overlapResult);
      List<HAk7> coincident = new List<HAk7>();
      // Records on the same curves with parameters within 1E-05 and an equal GADJ are coincident,
      // and the later one and its partner are dropped. Records with wADl set are never dropped
      // here.
      for (int index1 = 0; index1 < result.Count; ++index1)
      {
        for (int index2 = index1 + 1; index2 < result.Count; ++index2)
        {
          if (result[index1].TADP == result[index2].TADP && NumericExtensions.IsNear(result[index1].PADR, result[index2].PADR, 1E-05) && result[index1].lAD5 == result[index2].lAD5 && NumericExtensions.IsNear(result[index1].tAD6, result[index2].tAD6, 1E-05) && result[index1].GADJ == result[index2].GADJ && !result[index1].wADl && !result[index2].wADl)
          {
            coincident.Add(result[index2]);
            coincident.Add(result[index2].eADa);
          }
        }
      }
      foreach (HAk7 item in mVap.CVkx<HAk7>(coincident, new gVah<HAk7, bool>(result.Contains)))
        result.Remove(item);
      // pending is ordered by the key neu yields, then runs of consecutive records whose GADJ
      // values XEquals are collected. A group opens when a record XEquals its predecessor and is
      // stored when a later record breaks the run. Example: a, a, a, b, where the a's XEquals each
      // other, give one group of three, stored when b arrives.
      List<HAk7> sorted = mVap.lVD1<HAk7>(mVap.vV7r<HAk7, double>(pending, HAk7.bqs<TSegment>.ner ?? (HAk7.bqs<TSegment>.ner = new gVah<HAk7, double>(HAk7.bqs<TSegment>.neo.neu))));
      List<List<HAk7>> groups = new List<List<HAk7>>();
      HAk7 previous = null;
      HAk7 groupAnchor = null;
      List<HAk7> group = null;
      foreach (HAk7 current in sorted)
      {
        if (groupAnchor != null && groupAnchor.GADJ.XEquals(current.GADJ))
        {
          group.Add(current);
        }
        else if (previous != null && previous.GADJ.XEquals(current.GADJ))
        {
          List<HAk7> newGroup = new List<HAk7>();
          newGroup.Add(previous);
          newGroup.Add(current);
          group = newGroup;
          groupAnchor = current;
        }
        else if (groupAnchor != null)
        {
          groups.Add(group);
          group = null;
          groupAnchor = null;
        }
        previous = current;
      }
      List<ValueTypes.ValuePair<HAk7, HAk7>> matches = new List<ValueTypes.ValuePair<HAk7, HAk7>>();
      foreach (List<HAk7> members in groups)
      {
        // Within a group, records whose GADJ values YEquals are paired and removed until no pair
        // is found or the group is empty.
        bool found = true;
        while (found)
        {
          found = false;
          int firstIndex = -1;
          int secondIndex = -1;
          for (int i = 0; i < members.Count; ++i)
          {
            for (int j = i + 1; j < members.Count; ++j)
            {
              if (members[i].GADJ.YEquals(members[j].GADJ))
              {
                firstIndex = i;
                secondIndex = j;
                found = true;
                break;
              }
              if (found)
                break;
            }
          }
          if (found)
          {
            matches.Add(new ValueTypes.ValuePair<HAk7, HAk7>(members[firstIndex], members[secondIndex]));
            // The higher index is removed first so the lower index still points at the right
            // record. Example: members A, B, C, D with a match at 1 and 3 leave A, C.
            members.RemoveAt(secondIndex);
            members.RemoveAt(firstIndex);
            found = mVap.yV7Q<HAk7>(members);
          }
        }
      }
      foreach (ValueTypes.ValuePair<HAk7, HAk7> match in matches)
      {
        // Each match becomes a forward record on First's curve crossing Second's curve, at
        // parameters 0.0 and linked to both records' HAD4 segments. PAkC runs before WADz is read.
        HAk7 forward = new HAk7
        {
          GADJ = match.First.GADJ,
          TADP = match.First.TADP,
          lAD5 = match.Second.TADP,
          PADR = 0.0,
          tAD6 = 0.0,
          jADK = true,
          PAD2 = true,
          wADp = true,
          HAD4 = match.First.HAD4,
          vAD8 = match.Second.HAD4
        };
        forward.PAkC();
        ExitDirection previousDirection = ExitDirection.Null;
        ExitDirection direction = ExitDirection.Null;
        bool isValid = true;
        // Walks WADz from Shape1Higher until it returns there. The match is discarded when two
        // consecutive directions in the walk, starting from Null, have the same RAk4 value.
        while (direction != ExitDirection.Shape1Higher)
        {
          if (direction == ExitDirection.Null)
            direction = ExitDirection.Shape1Higher;
          if (RAk4(previousDirection) == RAk4(direction))
          {
            isValid = false;
            break;
          }
          previousDirection = direction;
          direction = forward.WADz[direction];
        }
        if (isValid)
        {
          // The backward record swaps the curves and linked segments and carries wADl, which the
          // coincidence test skips.
          HAk7 backward = new HAk7
          {
            GADJ = match.First.GADJ,
            TADP = match.Second.TADP,
            lAD5 = match.First.TADP,
            PADR = 0.0,
            tAD6 = 0.0,
            jADK = true,
            PAD2 = true,
            wADp = true,
            HAD4 = match.Second.HAD4,
            vAD8 = match.First.HAD4,
            eADa = forward,
            wADl = true
          };
          backward.PAkC();
          // forward.eADa can only be set now, after backward exists, which makes the two records
          // each other's partner. The matched pending records are then removed from the caller's
          // list.
          forward.eADa = backward;
          result.Add(forward);
          result.Add(backward);
          pending.Remove(match.First);
          pending.Remove(match.Second);
        }
      }
      return result;
    }
  }
}
