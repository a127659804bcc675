/*
 * Walks a ring of Rrb8 nodes linked through cn8x by ExitDirection and turns the walks into ordered
 * curve lists. CnC6 follows one cycle and cuts it into prVN chains at every qn8d node, asking bnCs
 * which way to leave. HnCx gathers the curves of a cyclic list lying between two points. knC9
 * makes two passes over nodes built by dnCr. The first sets each direction's orientation in Wn8W
 * and records the reverse links through DnCU. After the Pn86 flags are cleared, the second traces
 * closed loops into vrKW lists.
 */
using System;
using System.Collections.Generic;
using Quaratia.Platform.Drawing;
using FHt;
using GrxU;
using irxv;
using Kdn;
using kHp;
using lrVK;
using LrK2;
using MathUtilities;
using QrKw;
using vrx0;

namespace Trbo
{
  public partial class Rrb8
  {
    /// <summary>
    /// Starts at nodes[0] and moves along Shape1Higher links. When the cycle holds no qn8d node, it
    /// returns one chain that begins and ends at nodes[0]. Otherwise it returns one prVN per
    /// stretch between qn8d nodes. Each segment it takes is marked in Pn86.
    /// </summary>
    private static List<prVN> CnC6(List<Rrb8> nodes)
    {
      List<prVN> lrVnList = new List<prVN>();
      Rrb8 rrb1 = nodes[0];
      Rrb8 rrb2 = rrb1;
      // Stops at the first qn8d node, or just before the walk would wrap back to the start,
      // whichever comes first.
      while (!rrb2.qn8d && (object) rrb2.cn8x[ExitDirection.Shape1Higher] != (object) rrb1)
        rrb2 = rrb2.cn8x[ExitDirection.Shape1Higher];
      // A non-qn8d rrb2 here means the loop ended by wrapping, so no node in the cycle is qn8d.
      if (!rrb2.qn8d)
      {
        List<urxJ> urxJList = new List<urxJ>()
        {
          (urxJ) rrb1.Bn89[ExitDirection.Shape1Higher]
        };
        // The start node is marked before the loop, because the loop's end condition skips it.
        rrb1.Pn86[ExitDirection.Shape1Higher] = true;
        for (rrb2 = rrb1.cn8x[ExitDirection.Shape1Higher]; (object) rrb2 != (object) rrb1; rrb2 = rrb2.cn8x[ExitDirection.Shape1Higher])
        {
          urxJList.Add((urxJ) rrb2.Bn89[ExitDirection.Shape1Higher]);
          rrb2.Pn86[ExitDirection.Shape1Higher] = true;
        }
        lrVnList.Add(new prVN()
        {
          hnvY = urxJList,
          znvn = false,
          DnvI = rrb1,
          CnvE = rrb1
        });
        return lrVnList;
      }
      // The walk leaves the qn8d start node by Shape1Higher unless that branch was already taken,
      // and then uses Shape2Higher.
      bool flag1 = !rrb2.Pn86[ExitDirection.Shape1Higher];
      ExitDirection key = !flag1 ? ExitDirection.Shape2Higher : ExitDirection.Shape1Higher;
      Rrb8 rrb3 = rrb2.cn8x[key];
      List<urxJ> urxJList1 = new List<urxJ>()
      {
        (urxJ) rrb2.Bn89[key]
      };
      rrb2.Pn86[key] = true;
      // The curve of the branch just taken is kept as urxJ1, so that bnCs can judge the next qn8d
      // node by the curve it was reached on.
      CrxQ crxQ = !flag1 ? (CrxQ) rrb2.vn8L : (CrxQ) rrb2.mn8Q;
      urxJ urxJ1 = (urxJ) crxQ;
      Rrb8 rrb4 = rrb2;
      while ((object) rrb3 != (object) rrb2)
      {
        // Each qn8d node closes the current chain, which runs from rrb4 to this node, and becomes
        // the start of the next chain.
        if (rrb3.qn8d)
        {
          lrVnList.Add(new prVN()
          {
            hnvY = urxJList1,
            znvn = false,
            DnvI = rrb4,
            CnvE = rrb3
          });
          rrb4 = rrb3;
          urxJList1 = new List<urxJ>();
          // A node already left by Shape1Higher must now be left by Shape2Higher. Otherwise bnCs
          // chooses the branch.
          if (rrb3.Pn86[ExitDirection.Shape1Higher])
          {
            key = ExitDirection.Shape2Higher;
          }
          else
          {
            key = !Rrb8.bnCs((object) rrb3, (object) urxJ1) ? ExitDirection.Shape2Higher : ExitDirection.Shape1Higher;
          }
        }
        else
          key = ExitDirection.Shape1Higher;
        urxJList1.Add((urxJ) rrb3.Bn89[key]);
        rrb3.Pn86[key] = true;
        CrxQ crxQ1 = key != ExitDirection.Shape1Higher ? (CrxQ) rrb3.vn8L : (CrxQ) rrb3.mn8Q;
        urxJ1 = (urxJ) crxQ1;
        rrb3 = rrb3.cn8x[key];
      }
      // The last chain closes back at rrb2, which completes the cycle.
      lrVnList.Add(new prVN()
      {
        hnvY = urxJList1,
        znvn = false,
        DnvI = rrb4,
        CnvE = rrb2
      });
      return lrVnList;
    }

    /// <summary>
    /// Tells CnC6 whether to leave by Shape1Higher (true) or Shape2Higher (false), comparing the
    /// arrival curve by reference. Arriving on mn8Q, or on Un8h when zn8f is set, gives true.
    /// Arriving on vn8L when Qn8T is clear gives false. Arriving on bn8o gives the inverse of Qn8T,
    /// and any other curve gives true.
    /// </summary>
    private static bool bnCs(object node, object curve)
    {
      Rrb8 rrb8 = (Rrb8) node;
      if ((object) rrb8.mn8Q == curve && !rrb8.zn8f)
        return true;
      if ((object) rrb8.Un8h == curve && rrb8.zn8f)
        return true;
      if ((object) rrb8.vn8L == curve && !rrb8.Qn8T)
        return false;
      if ((object) rrb8.bn8o == curve)
        return !rrb8.Qn8T;
      return true;
    }

    /// <summary>
    /// Returns the run of curves from lowerPoint on the curve tagged lowerIndex to upperPoint on
    /// the curve tagged upperIndex, wrapping around the list. With tags 0 to 3, lower 3 and upper
    /// 1, it returns the tail of curve 3, all of curve 0 and the head of curve 1.
    /// </summary>
    internal static List<CrxQ> HnCx(
      List<CrxQ> curves,
      int lowerIndex,
      srxh lowerPoint,
      double lowerPosition,
      int upperIndex,
      srxh upperPoint,
      double upperPosition)
    {
      Rrb8.bry bry = new Rrb8.bry();
      bry.lowerIndex = lowerIndex;
      // When both points lie on one curve in forward order, the two-point FcGX split is used and
      // only its middle piece is returned. In reverse order the code falls through and wraps all
      // the way around.
      if (bry.lowerIndex == upperIndex && lowerPosition < upperPosition)
      {
        CrxQ source = curves.First<CrxQ>(new VHP<CrxQ, bool>(bry.nzy));
        List<srxh> srxhList = new List<srxh>()
        {
          lowerPoint,
          upperPoint
        };
        IEnumerable<CrxQ> FcGx = source.FcGX(srxhList, null, 0.5);
        List<CrxQ> crxQList = new List<CrxQ>();
        // Index 1 is the piece between the two split points.
        crxQList.Add(FcGx.c2ed<CrxQ>()[1]);
        return crxQList;
      }
      int index = 0;
      bool flag1 = false;
      List<CrxQ> crxQList1 = new List<CrxQ>();
      // Searches cyclically from index 0 for the lower curve. The index is then left just past it,
      // so the second loop begins with the following curve.
      while (!flag1)
      {
        CrxQ crxQ = curves[index];
        if (bry.lowerIndex == crxQ.TcO2)
        {
          // A lowerPoint equal to the curve's UcOj adds nothing from this curve. Otherwise only
          // the part after the split is kept, and it is tagged with lowerIndex.
          if (lowerPoint != crxQ.UcOj)
          {
            urxJ urxJ = ((urxJ) crxQ).ycOI(lowerPoint).Last<urxJ>();
            urxJ.TcO2 = bry.lowerIndex;
            crxQList1.Add((CrxQ) urxJ);
          }
          flag1 = true;
        }
        MathExtensions.IncrementCyclic(curves.Count, ref index);
      }
      bool flag2 = false;
      // Every curve before the one tagged upperIndex is added whole. From that curve only the
      // first piece up to upperPoint is kept.
      while (!flag2)
      {
        CrxQ crxQ = curves[index];
        if (upperIndex == crxQ.TcO2)
        {
          if (upperPoint != crxQ.ucO7)
          {
            urxJ urxJ = ((urxJ) crxQ).ycOI(upperPoint).First<urxJ>();
            urxJ.TcO2 = upperIndex;
            crxQList1.Add((CrxQ) urxJ);
          }
          flag2 = true;
        }
        else
          crxQList1.Add(crxQ);
        MathExtensions.IncrementCyclic(curves.Count, ref index);
      }
      return crxQList1;
    }

    /// <summary>
    /// Paths that the nxv test accepts, and two-element paths with FcOg at both ends, are converted
    /// directly. Every other path is resolved through a node graph into closed vrKW loops, and the
    /// direct results are appended after those loops.
    /// </summary>
    internal static List<List<vrKW>> knC9(IEnumerable<List<ErKC>> paths)
    {
      List<List<ErKC>> erKCListList = new List<List<ErKC>>();
      List<List<vrKW>> vrKWListList = new List<List<vrKW>>();
      foreach (List<ErKC> erKCList in paths)
      {
        if (erKCList.b2eI<ErKC>(new VHP<ErKC, bool>(Rrb8.bro.nwf.nxv)) || erKCList.Count == 2 && erKCList.First<ErKC>().FcOg && erKCList.Last<ErKC>().FcOg)
          vrKWListList.Add(erKCList.Select<ErKC, vrKW>(new VHP<ErKC, vrKW>(Rrb8.bro.nwf.nxw)).c2ed<vrKW>());
        else
          erKCListList.Add(erKCList);
      }
      // With no remaining paths to resolve, no nodes are built.
      if (!erKCListList.F2en<List<ErKC>>())
        return vrKWListList;
      List<Rrb8> rrb8List = Rrb8.dnCr<ErKC>(erKCListList, double.NaN);
      // First pass: each walk takes a start from QnCo, sets an orientation for every direction it
      // leaves by, and records the reverse link on the node it reaches.
      for (Rrb8 first = Rrb8.QnCo(rrb8List); first != null; first = Rrb8.QnCo(rrb8List))
      {
        Rrb8 current = first;
        int num = 0;
        ErKC erKC = (ErKC) null;
        Rrb8 previous = (Rrb8) null;
        ExitDirection previousDirection = ExitDirection.Null;
        while (true)
        {
          ExitDirection key;
          if (!current.qn8d)
          {
            key = ExitDirection.Shape1Higher;
          }
          else
          {
            // At a qn8d node whose Shape1Higher branch is unused, the arrival curve erKC is tested
            // with Ln0t, then En0z, to pick the branch. With no arrival curve yet, Shape1Higher is
            // used.
            key = !current.Pn86[ExitDirection.Shape1Higher] ? (erKC == null ? ExitDirection.Shape1Higher : (!current.Ln0t(erKC) ? (!current.En0z(erKC) ? ExitDirection.Shape1Higher : ExitDirection.Shape2Higher) : ExitDirection.Shape1Higher)) : ExitDirection.Shape2Higher;
          }
          // The orientation is always +1 or -1. For example, Kn84=0 gives 1; Kn84=5 with Tn8J=0
          // gives -1; Kn84=2 with Tn8J=-3 gives 1, since 2<3; equal magnitudes give -1.
          int num1 = current.Kn84[key] != 0 ? (current.Tn8J[key] != 0 ? (Math.Abs(current.Kn84[key]) < Math.Abs(current.Tn8J[key]) ? 1 : -1) : -1) : 1;
          erKC = key != ExitDirection.Shape1Higher ? (ErKC) current.vn8L : (ErKC) current.mn8Q;
          // Reaching a direction that already has an orientation and is marked visited ends the
          // walk. The final DnCU still links that last step back.
          if (!current.Wn8W.ContainsKey(key) || !current.Pn86[key])
          {
            if (num1 != 0)
            {
              current.Wn8W[key] = num1;
              if (previous != null)
                Rrb8.DnCU(previousDirection, (object) previous, (object) current, num, key);
            }
            previous = current;
            previousDirection = key;
            current = current.XnCF(key, true);
            if (num1 == 0)
              previous.Pn86[previousDirection] = false;
            num = num1;
          }
          else
          {
            if (previous != null)
              Rrb8.DnCU(previousDirection, (object) previous, (object) current, num, key);
            break;
          }
        }
      }
      // Pass two depends on Pn86 starting clear. Shape2 flags exist only on qn8d nodes.
      foreach (Rrb8 rrb8 in rrb8List)
      {
        rrb8.Pn86[ExitDirection.Shape1Higher] = false;
        rrb8.Pn86[ExitDirection.Shape1Lower] = false;
        if (rrb8.qn8d)
        {
          rrb8.Pn86[ExitDirection.Shape2Higher] = false;
          rrb8.Pn86[ExitDirection.Shape2Lower] = false;
        }
      }
      Rrb8 start = Rrb8.QnCo(rrb8List);
      List<List<vrKW>> vrKWListList1 = new List<List<vrKW>>();
      while (start != null)
      {
        Rrb8 current = start;
        int num = 0;
        ErKC erKC = (ErKC) null;
        List<ValueTypes.ValuePair<Rrb8, vrKW>> rdVList = new List<ValueTypes.ValuePair<Rrb8, vrKW>>();
        while (current != start || num == 0)
        {
          Rrb8.brz brz = new Rrb8.brz();
          brz.current1 = current;
          brz.chosenDirection = ExitDirection.Null;
          // A trace's first step picks its direction with the nzz test and takes on that
          // direction's orientation.
          if (num == 0)
          {
            brz.chosenDirection = current.Pn86.Keys.First<ExitDirection>(new VHP<ExitDirection, bool>(brz.nzz));
            num = current.Wn8W[brz.chosenDirection];
          }
          else
          {
            List<ExitDirection> list = current.Pn86.Keys.G2Em<ExitDirection>(new VHP<ExitDirection, bool>(brz.oaa)).c2ed<ExitDirection>();
            // With no eligible direction left, the trace stops early, and the steps collected so
            // far are kept.
            if (list.Count == 0)
              break;
            if (current.qn8d)
            {
              Rrb8.bsa bsa = new Rrb8.bsa();
              bsa.oac = brz;
              bsa.prevOrientation1 = num;
              if (list.Count < 2)
                bsa.oac.chosenDirection = list[0];
              else if (current.mn8Q == erKC || Rrb8.Rn8a.Contains(bsa.oac.chosenDirection) && current.zn8f && current.Un8h == erKC)
              {
                // Whether the two Shape1 orientations differ decides which of BnCL and OnCh picks
                // the exit. If the pick is not eligible, the oad filter offers a replacement.
                bsa.oac.chosenDirection = current.Wn8W[ExitDirection.Shape1Higher] != current.Wn8W[ExitDirection.Shape1Lower] ? Rrb8.BnCL(current, num) : Rrb8.OnCh(current, num);
                if (!list.Contains(bsa.oac.chosenDirection))
                {
                  List<ExitDirection> exitDirectionList = list.G2Em<ExitDirection>(new VHP<ExitDirection, bool>(bsa.oad)).c2ed<ExitDirection>();
                  if (exitDirectionList.F2en<ExitDirection>())
                    bsa.oac.chosenDirection = exitDirectionList.First<ExitDirection>();
                }
              }
              else
              {
                bsa.oac.chosenDirection = current.Wn8W[ExitDirection.Shape2Higher] != current.Wn8W[ExitDirection.Shape2Lower] ? Rrb8.OnCh(current, num) : Rrb8.BnCL(current, num);
                if (!list.Contains(bsa.oac.chosenDirection))
                {
                  List<ExitDirection> exitDirectionList = list.G2Em<ExitDirection>(new VHP<ExitDirection, bool>(bsa.oae)).c2ed<ExitDirection>();
                  if (exitDirectionList.F2en<ExitDirection>())
                    bsa.oac.chosenDirection = exitDirectionList.First<ExitDirection>();
                }
              }
            }
            else
              brz.chosenDirection = list.Count < 2 ? list[0] : Rrb8.BnCL(current, num);
          }
          // Only directions with a segment produce output, and each output carries the current
          // orientation as gnDZ.
          if (current.Bn89[brz.chosenDirection] != null)
          {
            vrKW clrKw = new vrKW((ErKC) current.Bn89[brz.chosenDirection]);
            clrKw.gnDZ = num;
            ValueTypes.ValuePair<Rrb8, vrKW> rdV = new ValueTypes.ValuePair<Rrb8, vrKW>(current, clrKw);
            rdVList.Add(rdV);
          }
          // Lower directions return along Un8h or bn8o when zn8f or Qn8T is set. The result
          // becomes the arrival curve for the next node.
          switch (brz.chosenDirection)
          {
            case ExitDirection.Shape1Lower:
              erKC = !current.zn8f ? (ErKC) current.mn8Q : (ErKC) current.Un8h;
              break;
            case ExitDirection.Shape2Lower:
            default:
              erKC = !current.Qn8T ? (ErKC) current.vn8L : (ErKC) current.bn8o;
              break;
            case ExitDirection.Shape1Higher:
              erKC = (ErKC) current.mn8Q;
              break;
            case ExitDirection.Shape2Higher:
              erKC = (ErKC) current.vn8L;
              break;
          }
          brz.nextNode = current.XnCF(brz.chosenDirection, true);
          // One arrival direction on the next node is marked used. When there are several
          // candidates, oag prefers one matching the curve just travelled.
          List<ExitDirection> list1 = brz.nextNode.Pn86.Keys.G2Em<ExitDirection>(new VHP<ExitDirection, bool>(brz.oab)).c2ed<ExitDirection>();
          if (list1.F2en<ExitDirection>())
          {
            ExitDirection key = list1.First<ExitDirection>();
            if (list1.Count<ExitDirection>() > 1)
            {
              Rrb8.bsb bsb = new Rrb8.bsb();
              bsb.oaf = brz;
              bsb.curve = erKC;
              List<ExitDirection> list2 = list1.G2Em<ExitDirection>(new VHP<ExitDirection, bool>(bsb.oag)).c2ed<ExitDirection>();
              key = !list2.F2en<ExitDirection>() ? list1.First<ExitDirection>() : list2.First<ExitDirection>();
            }
            brz.nextNode.Pn86[key] = true;
          }
          current = brz.nextNode;
        }
        start = Rrb8.QnCo(rrb8List);
        // QnCo is asked for the next start before grouping, and vnCQ splits the collected steps
        // into output lists.
        if (rdVList.F2en<ValueTypes.ValuePair<Rrb8, vrKW>>())
          vrKWListList1.AddRange(Rrb8.vnCQ(rdVList));
      }
      vrKWListList1.AddRange((IEnumerable<List<vrKW>>) vrKWListList);
      return vrKWListList1;
    }

    /// <summary>
    /// True when exactly one of the two directions belongs to Rn8a.
    /// </summary>
    private static bool knCm(ExitDirection first, ExitDirection second) => Rrb8.Rn8a.Contains(first) ^ Rrb8.Rn8a.Contains(second);

    /// <summary>
    /// Records on current the way back to previous, reached by leaving along previousDirection. It
    /// chooses Shape1Lower or Shape2Lower by checking which of current's curves matches the one
    /// travelled. It then stores the negated orientation, the back link, VFQb of the segment and
    /// the Dn8s entry copied from currentDirection.
    /// </summary>
    private static void DnCU(
      ExitDirection previousDirection,
      object previousNode,
      object currentNode,
      int previousOrientation,
      ExitDirection currentDirection)
    {
      Rrb8 previous = (Rrb8) previousNode;
      Rrb8 current = (Rrb8) currentNode;
      CrxQ crxQ = previousDirection == ExitDirection.Shape1Higher ? previous.mn8Q : previous.vn8L;
      bool onCurve1 = false;
      bool onCurve2 = false;
      double position1 = double.NaN;
      double position2 = double.NaN;
      // A matching Un8h or bn8o sits at position 1.0. A matching mn8Q or vn8L uses the node's own
      // Vn8m or xn8U.
      if (current.zn8f && current.Un8h == crxQ)
      {
        onCurve1 = true;
        position1 = 1.0;
      }
      else if (current.mn8Q == crxQ)
      {
        onCurve1 = true;
        position1 = current.Vn8m;
      }
      if (current.Qn8T && current.bn8o == crxQ)
      {
        onCurve2 = true;
        position2 = 1.0;
      }
      else if (current.vn8L == crxQ)
      {
        onCurve2 = true;
        position2 = current.xn8U;
      }
      ExitDirection exitDirection;
      if (onCurve1 && onCurve2)
      {
        // When both curves match, a free lower slot wins. If both slots or neither are already
        // linked, positions are compared with where previous lay on the travelled curve.
        bool hasLower1 = current.cn8x.ContainsKey(ExitDirection.Shape1Lower);
        bool hasLower2 = current.cn8x.ContainsKey(ExitDirection.Shape2Lower);
        if (hasLower1 && !hasLower2)
          exitDirection = ExitDirection.Shape2Lower;
        else if (!hasLower1 && hasLower2)
          exitDirection = ExitDirection.Shape1Lower;
        else
        {
          // Example: previous at 0.3, position1 0.7, position2 0.5. Both are at or beyond 0.3, 0.7
          // is not less than 0.5, so Shape2Lower is chosen.
          double previousPosition = previousDirection == ExitDirection.Shape1Higher ? previous.Vn8m : previous.xn8U;
          if (position1 >= previousPosition && position2 >= previousPosition)
            exitDirection = position1 < position2 ? ExitDirection.Shape1Lower : ExitDirection.Shape2Lower;
          else
            exitDirection = position1 >= previousPosition ? ExitDirection.Shape1Lower : ExitDirection.Shape2Lower;
        }
      }
      else
        exitDirection = onCurve1 ? ExitDirection.Shape1Lower : ExitDirection.Shape2Lower;
      // The negated orientation makes the reverse step run opposite to the forward step.
      current.Wn8W[exitDirection] = -previousOrientation;
      current.cn8x[exitDirection] = previous;
      CrxQ segment = previous.Bn89[previousDirection];
      current.Bn89[exitDirection] = segment == null ? (CrxQ) null : segment.VFQb();
      current.Dn8s[exitDirection] = current.Dn8s[currentDirection];
    }
  }
}
