/*
 * Adds arrowheads to the two ends of a curve path and builds the outlines and boxes that go with
 * them. fmDs starts a fresh GmDi and runs the start pass, then the end pass. Each pass drops
 * curves flagged by SCxS and appends head outlines from PmDE to FmDS. For the two hollow-circle
 * styles it also records an end section in GmDi. It then replaces XmDg with a copy trimmed by
 * wmDK, so the end pass works on the path the start pass already trimmed. The static WmDB and wmDJ
 * work from one segment or two points instead of the stored path, and PmDR turns curve groups such
 * as GmDi into closed PathData outlines for a provider.
 */
using Quaratia.Platform;
using UxuM = global::Quaratia.SizeD;
using gxqi;
using Ix7j;
using lxqe;
using Oxq5;
using SxQx = global::Quaratia.RectD;
using rxAc;
using SxqS;
using System;
using System.Collections.Generic;
using System.Linq;
using zxA9 = global::Strokes.StrokePen;
using VxA4;
using vxqL = global::Geometry.Vector2D;

namespace TxAj
{
  public class LxAC : HxAL
  {
    /// <summary>
    /// End sections of the path, one list per hollow-circle head, filled by the start and end
    /// passes; fmDs recreates it on each call.
    /// </summary>
    public List<List<Axqg>> GmDi;
    /// <summary>
    /// The path the passes read and then replace with trimmed copies; it must be set before fmDs,
    /// because RemoveAll is called on it directly.
    /// </summary>
    public List<Axqg> XmDg;

    public void fmDs() {
      // GmDi has to exist before either pass adds a section to it.
      this.GmDi = new List<List<Axqg>>();
      this.AddStartArrows();
      this.AddEndArrows();
    }

    private void AddStartArrows() {
      // Removing flagged curves first means First below never sees one, and an empty result ends
      // the pass with no head and no trimming.
      this.XmDg.RemoveAll(x => x.SCxS(0.001));
      if (!this.XmDg.Any<Axqg>())
        return;
      Axqg firstCurve = this.XmDg.First<Axqg>();
      // These defaults put the head right at the path start, using the tangent from xCxM at 0 and
      // the point kWTe; they are replaced when OmDQ gives a real offset.
      vxqL direction = firstCurve.xCxM(0.0);
      vxqL tipPoint = firstCurve.kWTe;
      if (this.NmDN.fWDR == ArrowStyle.None)
        return;
      double arrowLength = HxAL.OmDQ(this.NmDN.fWDR, this.vmDc);
      // An offset above 0.0001 moves the tip that far along the path through gmDf, which also
      // supplies the direction at that spot.
      if (arrowLength > 0.0001)
        tipPoint = HxAL.gmDf(this.XmDg, arrowLength, out direction, out _);
      // A NaN tip or direction ends the pass before anything is added, so no trimming happens
      // either.
      if (tipPoint.HasNaN() || direction.HasNaN())
        return;
      double directionLength = direction.Length();
      direction /= directionLength;
      ArrowStyle arrowStyle = G2e.a2K.SvR8(this.NmDN.fWDR);
      // The unit direction is negated so the head is built facing backward from the path start.
      this.FmDS.AddRange(this.PmDE(-direction, tipPoint, arrowStyle));
      if (this.NmDN.fWDR == ArrowStyle.CrowHollowCircle || this.NmDN.fWDR == ArrowStyle.CrossBarHollowCircle)
        this.GmDi.Add(GetStartSection(this.XmDg, 5.0 + 1.8 * this.vmDc));
      // The trimmed list is computed here, but XmDg is only replaced at the end, so the secondary
      // head below is still placed on the untrimmed path.
      List<Axqg> remainingCurves = this.XmDg;
      double trimLength = this.wmDK(this.NmDN.fWDR);
      if (!global::Shared.Numerics.NumberExtensions.IsZero(trimLength, 1E-05))
        remainingCurves = TrimStart(this.XmDg, trimLength);
      ArrowStyle secondaryStyle = G2e.a2K.ivRd(this.NmDN.fWDR);
      // A secondary head sits at the smDG offset with the same negated orientation as the main
      // head; a NaN point or direction just skips it.
      if (secondaryStyle != ArrowStyle.None)
      {
        double secondaryLength = HxAL.smDG(this.NmDN.fWDR, this.vmDc);
        vxqL secondaryDirection;
        vxqL secondaryPoint = HxAL.gmDf(this.XmDg, secondaryLength, out secondaryDirection, out _);
        if (!secondaryPoint.HasNaN() && !secondaryDirection.HasNaN())
        {
          double secondaryDirectionLength = secondaryDirection.Length();
          this.FmDS.AddRange(this.PmDE(-secondaryDirection / secondaryDirectionLength, secondaryPoint, secondaryStyle));
        }
      }
      this.XmDg = remainingCurves;
    }

    /// <summary>
    /// Mirrors the start pass at the other end: the last curve, xCxM at 1 and VWT5 as defaults,
    /// VmDe for measuring along the path, and TrimEnd and GetEndSection for the tail.
    /// </summary>
    private void AddEndArrows() {
      this.XmDg.RemoveAll(x => x.SCxS(0.001));
      if (!this.XmDg.Any<Axqg>())
        return;
      Axqg lastCurve = this.XmDg.Last<Axqg>();
      vxqL direction = lastCurve.xCxM(1.0);
      vxqL tipPoint = lastCurve.VWT5;
      if (this.NmDN.fWDx == ArrowStyle.None)
        return;
      double arrowLength = HxAL.OmDQ(this.NmDN.fWDx, this.vmDc);
      if (arrowLength > 0.0001)
      {
        tipPoint = HxAL.VmDe(this.XmDg, arrowLength, out direction, out _);
        // VmDe's direction is negated here rather than at PmDE, so both the default tangent and
        // the measured one reach PmDE with the same sign.
        direction = -direction;
      }
      if (tipPoint.HasNaN() || direction.HasNaN())
        return;
      double directionLength = direction.Length();
      direction /= directionLength;
      ArrowStyle arrowStyle = G2e.a2K.SvR8(this.NmDN.fWDx);
      this.FmDS.AddRange(this.PmDE(direction, tipPoint, arrowStyle));
      if (this.NmDN.fWDx == ArrowStyle.CrowHollowCircle || this.NmDN.fWDx == ArrowStyle.CrossBarHollowCircle)
        this.GmDi.Add(GetEndSection(this.XmDg, 5.0 + 1.8 * this.vmDc));
      List<Axqg> remainingCurves = this.XmDg;
      double trimLength = this.wmDK(this.NmDN.fWDx);
      if (!global::Shared.Numerics.NumberExtensions.IsZero(trimLength, 1E-05))
        remainingCurves = TrimEnd(this.XmDg, trimLength, false);
      ArrowStyle secondaryStyle = G2e.a2K.ivRd(this.NmDN.fWDx);
      if (secondaryStyle != ArrowStyle.None)
      {
        double secondaryLength = HxAL.smDG(this.NmDN.fWDx, this.vmDc);
        vxqL secondaryDirection;
        vxqL secondaryPoint = HxAL.VmDe(this.XmDg, secondaryLength, out secondaryDirection, out _);
        if (!secondaryPoint.HasNaN() && !secondaryDirection.HasNaN())
        {
          double secondaryDirectionLength = secondaryDirection.Length();
          // Negated as for the main head, since this direction comes straight from VmDe.
          this.FmDS.AddRange(this.PmDE(-secondaryDirection / secondaryDirectionLength, secondaryPoint, secondaryStyle));
        }
      }
      this.XmDg = remainingCurves;
    }

    /// <summary>
    /// firstCurve must be an mxqK, or the cast throws. A None style or a segment flagged by SCxS at
    /// 0.0001 gives a Qxqy of size UxuM.One at the tip, paired with 0.0.
    /// </summary>
    public static SxqM WmDB(object firstCurve, ArrowStyle style, double width)
    {
      mxqK segment = (mxqK) firstCurve;
      vxqL direction = segment.xCxM(0.0);
      vxqL tipPoint = segment.kWTe;
      if (style == ArrowStyle.None || segment.SCxS(0.0001))
        return new SxqM(new Qxqy(tipPoint, UxuM.One), 0.0);
      List<vxqL> points = new List<vxqL>(2);
      double arrowLength = HxAL.OmDQ(style, width);
      if (arrowLength > 0.0001)
      {
        double position = HxAL.DmD2(firstCurve, arrowLength, out _);
        tipPoint = segment.XCxR(position);
        direction = segment.xCxM(position);
      }
      double directionLength = direction.Length();
      direction /= directionLength;
      ArrowStyle arrowStyle = G2e.a2K.SvR8(style);
      // Example: tip (10,0), unit direction (1,0) and TmD1 6 give the point (16,0); unlike the
      // stored-path passes, the direction is not negated here.
      points.Add(direction * HxAL.TmD1(arrowStyle, width) + tipPoint);
      ArrowStyle secondaryStyle = G2e.a2K.ivRd(style);
      if (secondaryStyle != ArrowStyle.None)
      {
        double secondaryPosition = HxAL.DmD2(firstCurve, HxAL.smDG(style, width), out _);
        vxqL secondaryPoint = segment.XCxR(secondaryPosition);
        vxqL secondaryDirection = segment.xCxM(secondaryPosition);
        // When the secondary point is NaN, the length kept is the primary tangent's length from
        // before it was normalized.
        if (!secondaryPoint.IsNaN())
          directionLength = secondaryDirection.Length();
        points.Add(secondaryDirection * (HxAL.TmD1(secondaryStyle, width) / directionLength) + secondaryPoint);
      }
      else
        points.Add(direction + points[0]);
      return HxAL.FmD3(points, G2e.a2K.evR9(style), width);
    }

    public static Qxqy wmDJ(vxqL srcPt, vxqL dstPt, ArrowStyle style, double width)
    {
      // The box spans from the far end of the main head (OmDQ plus TmD1) to the far end of the
      // secondary head, or the main one when there is none, measured from srcPt toward dstPt and
      // padded by fmDP's margin.
      double margin = HxAL.fmDP(width, G2e.a2K.evR9(style));
      double primaryLength = HxAL.OmDQ(style, width) + HxAL.TmD1(G2e.a2K.SvR8(style), width);
      ArrowStyle secondaryStyle = G2e.a2K.ivRd(style);
      double totalLength = secondaryStyle != ArrowStyle.None
        ? HxAL.smDG(style, width) + HxAL.TmD1(secondaryStyle, width)
        : primaryLength;
      double left;
      double top;
      double right;
      double bottom;
      // When XEquals holds, the head runs along Y and the X range is srcPt.X widened by the
      // margin. Example: srcPt (10.4,5), dstPt (10.4,50), lengths 8 and 12 and margin 2 give Y
      // ends 13 and 17, so top 11, bottom 19, left 8 and right 13.
      if (srcPt.XEquals(dstPt))
      {
        left = global::Shared.Numerics.NumberExtensions.Floor(srcPt.X) - margin;
        right = global::Shared.Numerics.NumberExtensions.Ceiling(srcPt.X) + margin;
        int sign = srcPt.Y < dstPt.Y ? 1 : -1;
        double primaryEnd = srcPt.Y + sign * primaryLength;
        double totalEnd = srcPt.Y + sign * totalLength;
        // Taking the min and max keeps the box ordered when sign is -1 and both ends fall below
        // srcPt.
        double minY = primaryEnd < totalEnd ? primaryEnd : totalEnd;
        double maxY = primaryEnd < totalEnd ? totalEnd : primaryEnd;
        top = global::Shared.Numerics.NumberExtensions.Floor(minY) - margin;
        bottom = global::Shared.Numerics.NumberExtensions.Ceiling(maxY) + margin;
      }
      else
      {
        top = global::Shared.Numerics.NumberExtensions.Floor(srcPt.Y) - margin;
        bottom = global::Shared.Numerics.NumberExtensions.Ceiling(srcPt.Y) + margin;
        int sign = srcPt.X < dstPt.X ? 1 : -1;
        double primaryEnd = srcPt.X + sign * primaryLength;
        double totalEnd = srcPt.X + sign * totalLength;
        double minX = primaryEnd < totalEnd ? primaryEnd : totalEnd;
        double maxX = primaryEnd < totalEnd ? totalEnd : primaryEnd;
        left = global::Shared.Numerics.NumberExtensions.Floor(minX) - margin;
        right = global::Shared.Numerics.NumberExtensions.Ceiling(maxX) + margin;
      }
      return new Qxqy(left, top, right - left, bottom - top);
    }

    /// <summary>
    /// Returns an empty list when gmDf reports no crossed curve, and the list without its first
    /// curve when another curve is crossed. Otherwise it returns a copy whose first curve becomes
    /// the last bWTp piece after the cut, unless the cut is at kWTe.
    /// </summary>
    private static List<Axqg> TrimStart(List<Axqg> curves, double length)
    {
      vxqL lastPoint;
      Axqg crossCurve;
      vxqL cutPoint = HxAL.gmDf(curves, length, out lastPoint, out crossCurve);
      if (crossCurve is null)
        return new List<Axqg>();
      // Curves are compared by reference through object casts, so any overloaded equality on Axqg
      // is bypassed.
      if ((object) crossCurve != (object) curves[0])
        return curves.GetRange(1, curves.Count - 1);
      List<Axqg> result = new List<Axqg>((IEnumerable<Axqg>) curves);
      Axqg firstCurve = result[0];
      if (cutPoint != firstCurve.kWTe)
      {
        Axqg trimmedCurve = firstCurve.bWTp(cutPoint).Last<Axqg>();
        result[0] = trimmedCurve;
      }
      return result;
    }

    /// <summary>
    /// Collects the tail from the curve that VmDe crosses to the path end: that curve, or its last
    /// bWTp piece when the cut is not at its kWTe, then every later curve. Example: curves A, B, C
    /// crossed in B give B's piece and C.
    /// </summary>
    private static List<Axqg> GetEndSection(List<Axqg> curves, double length)
    {
      List<Axqg> section = new List<Axqg>();
      vxqL direction;
      Axqg crossCurve;
      vxqL cutPoint = HxAL.VmDe(curves, length, out direction, out crossCurve);
      if (crossCurve is null)
        return section;
      bool flag = false;
      foreach (Axqg curve in curves)
      {
        if ((object) crossCurve == (object) curve)
        {
          if (cutPoint == curve.kWTe)
          {
            section.Add(curve);
          }
          else
          {
            Axqg splitCurve = curve.bWTp(cutPoint).Last<Axqg>();
            section.Add(splitCurve);
          }
          flag = true;
        }
        else if (flag)
          section.Add(curve);
      }
      return section;
    }

    /// <summary>
    /// Works like TrimStart at the path end. It returns an empty list when nothing is crossed and
    /// the list without its last curve when another curve is crossed. Otherwise it returns a copy
    /// whose last curve is cut to its first bWTp piece, unless the cut is at VWT5.
    /// </summary>
    private static List<Axqg> TrimEnd(List<Axqg> curves, double length, bool unusedFlag)
    {
      vxqL direction;
      Axqg crossCurve;
      vxqL cutPoint = HxAL.VmDe(curves, length, out direction, out crossCurve);
      if (crossCurve is null)
        return new List<Axqg>();
      int index = curves.Count - 1;
      if ((object) crossCurve != (object) curves[index])
        return curves.GetRange(0, index);
      List<Axqg> result = new List<Axqg>((IEnumerable<Axqg>) curves);
      Axqg lastCurve = result[index];
      if (cutPoint != lastCurve.VWT5)
      {
        Axqg trimmedCurve = lastCurve.bWTp(cutPoint).First<Axqg>();
        result[index] = trimmedCurve;
      }
      return result;
    }

    /// <summary>
    /// Collects the path head up to the curve that gmDf crosses: every earlier curve, then that
    /// curve whole when the cut is at its VWT5, or else its first bWTp piece. Example: A, B, C
    /// crossed in B give A and B's piece.
    /// </summary>
    private static List<Axqg> GetStartSection(List<Axqg> curves, double length)
    {
      List<Axqg> section = new List<Axqg>();
      vxqL direction;
      Axqg crossCurve;
      vxqL cutPoint = HxAL.gmDf(curves, length, out direction, out crossCurve);
      if (crossCurve is null)
        return section;
      bool flag = true;
      foreach (Axqg curve in curves)
      {
        if ((object) crossCurve == (object) curve)
        {
          if (cutPoint == curve.VWT5)
          {
            section.Add(curve);
          }
          else
          {
            Axqg splitCurve = curve.bWTp(cutPoint).First<Axqg>();
            section.Add(splitCurve);
          }
          flag = false;
        }
        else if (flag)
          section.Add(curve);
      }
      return section;
    }

    public void PmDR(
      jx7C nstProvider,
      IEnumerable<List<Axqg>> curveGroups,
      zxA9 transformInfo)
    {
      // Each group becomes one closed outline; when there are no groups, tCyO is not called.
      List<PathData> list = curveGroups.Select<List<Axqg>, PathData>(new Func<List<Axqg>, PathData>(this.CreateOutlineFromCurves)).ToList<PathData>();
      if (!list.Any<PathData>())
        return;
      nstProvider.tCyO(transformInfo.GmNH(), list);
    }

    private PathData CreateOutline(List<mxqK> segments)
    {
      PathData shape = new PathData((SxQx?) null, BoxModel.BorderBox);
      // The BoxModel passed to the constructor is overwritten with imDn right away.
      shape.BoxModel = this.imDn;
      // The HCxc items of the segments are appended in list order and closed into one path before
      // VmNu receives an SxQx built from vmDc.
      shape.AppendItems(segments.Select(x => x.HCxc()).ToList());
      shape.ClosePath();
      shape.VmNu(new SxQx(this.vmDc));
      return shape;
    }

    private PathData CreateOutlineFromCurves(List<Axqg> curves)
    {
      // Each Axqg is cast to mxqK, so a curve of another type throws here.
      return this.CreateOutline(curves.Select<Axqg, mxqK>((Func<Axqg, mxqK>) (y => (mxqK) y)).ToList<mxqK>());
    }
  }
}
