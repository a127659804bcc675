/*
 * Holds a curve built from an LrK2.ErKC, its node arrays HnDW and lnDP, and the state for
 * analysing an offset of that curve. anD6 must run for an offset first: it fills signPolynomial,
 * criticalRoots and the WnDv to LnDX parameter range, which nnDs, mnD9 and BnDh then read. unDA
 * finds where the offset crosses itself and sorts each crossing into a junction, loop or self
 * intersection, using the intervals from wnV5 and distance checks against the squared offset.
 * Other methods number nodes, build node arrays from points sampled at step 0.1, and lazily cache
 * a start and an end line.
 */
#nullable disable
using System;
using System.Collections.Generic;

namespace QrKw
{
  public class vrKW : LrK2.ErKC
  {
    /// <summary>
    /// Sign multiplier used by IsInvertedAt. VFQb negates it. The constructor leaves it at 0, and
    /// unDA returns no nodes while it stays 0.
    /// </summary>
    internal int gnDZ;
    /// <summary>
    /// Rebuilt by qnDL or BnDh from sampled points and numbered by knDd.
    /// </summary>
    internal CrxK.hrxN[] lnDP;
    /// <summary>
    /// Numbered by jnDJ or OnD4; bnDo and pnDf read gnz4[0] of its first node, so it must be
    /// non-empty before they run.
    /// </summary>
    internal CrxK.hrxN[] HnDW;
    internal readonly irxv.srxh[] unDw;
    internal readonly irxv.srxh[] VnDM;
    internal List<trxb.urxV> CnDa;
    internal bool LnDH;
    internal bool wnDV;
    /// <summary>
    /// Filled by anD6 through the out parameter of pnV6; its value at t, times gnDZ, decides
    /// inversion.
    /// </summary>
    private pUC.Polynomial signPolynomial;
    /// <summary>
    /// Sorted roots in [0,1] of both polynomials from anD6; nnDs and mnD9 split intervals at them.
    /// </summary>
    private List<double> criticalRoots;
    /// <summary>
    /// WnDv and LnDX stay at 0.0 until anD6 runs. anD6 resets them to 0 and 1, but sets them to 1
    /// and 0, an empty range, when there are no roots and both ends qualify.
    /// </summary>
    public double WnDv;
    public double LnDX;
    /// <summary>
    /// Cached on the first call to bnDo or pnDf and never reset in this class.
    /// </summary>
    private BrxG.Trxq startLine;
    private BrxG.Trxq endLine;
    /// <summary>
    /// When set, qnDL and BnDh sample each of these parts instead of this curve.
    /// </summary>
    internal LrK2.ErKC[] hnDN;
    /// <summary>
    /// Read by uieK and Lieb; nothing in this class assigns it.
    /// </summary>
    internal static vrKW vieN;

    internal BrxG.Trxq bnDo()
    {
      // Steps d from 0.1 by 0.1 while pnXl accepts the chord from ucO7 to hFQZ(d) within num, d
      // stays below 1, and WFQ8 at 0 times WFQ8 at d stays positive. The first d that fails a test
      // ends the line, so a failure at about 0.3 gives a line from ucO7 to hFQZ(0.3).
      if (this.startLine == null)
      {
        // Tolerance comes from the first HnDW node.
        double num = this.HnDW[0].gnz4[0];
        double d = 0.1;
        irxv.srxh direction = this.WFQ8(0.0);
        while (lrVk.hrVA.pnXl(this.ucO7, this.hFQZ(d), num) && d < 1.0 && direction * this.WFQ8(d) > 0.0)
          d += 0.1;
        this.startLine = new BrxG.Trxq(this.ucO7, this.hFQZ(d));
      }
      return this.startLine;
    }

    internal BrxG.Trxq pnDf()
    {
      // Mirrors bnDo: d starts at 0.9 and falls by 0.1 towards 0, and the line ends at UcOj.
      if (this.endLine == null)
      {
        double num = this.HnDW[0].gnz4[0];
        double d = 0.9;
        irxv.srxh direction = this.WFQ8(1.0);
        while (lrVk.hrVA.pnXl(this.UcOj, this.hFQZ(d), num) && d > 0.0 && direction * this.WFQ8(d) > 0.0)
          d -= 0.1;
        this.endLine = new BrxG.Trxq(this.hFQZ(d), this.UcOj);
      }
      return this.endLine;
    }

    /// <summary>
    /// Visits the non-null qnz5 entries below Anz6 of each HnDW node, then of each lnDP node, and
    /// reads WcOY from each. A null lnDP ends the method after the first pass.
    /// </summary>
    internal void PnDF()
    {
      if (this.HnDW != null)
      {
        CrxK.hrxN[] hrxNArray = this.HnDW;
        foreach (CrxK.hrxN hrxN in hrxNArray)
        {
          for (int z7 = 0; z7 < hrxN.Anz6; ++z7)
          {
            GrxU.urxJ qnz = hrxN.qnz5[z7];
            if (qnz != null)
              _ = qnz.WcOY;
          }
        }
      }
      if (this.lnDP == null)
        return;
      CrxK.hrxN[] hrxNArray1 = this.lnDP;
      foreach (CrxK.hrxN hrxN in hrxNArray1)
      {
        for (int z7 = 0; z7 < hrxN.Anz6; ++z7)
        {
          GrxU.urxJ urxJ = hrxN.qnz5[z7];
          if (urxJ != null)
            _ = urxJ.WcOY;
        }
      }
    }

    /// <summary>
    /// Copies only the listed geometry fields from source. Nodes, roots, ranges and gnDZ keep their
    /// defaults, so a new instance needs anD6 and node building before analysis.
    /// </summary>
    internal vrKW(LrK2.ErKC source)
    {
      Lraj.eraw.uYtZJ6();
      this.unDw = new irxv.srxh[] { irxv.srxh.TcjZ, irxv.srxh.TcjZ };
      this.VnDM = new irxv.srxh[] { irxv.srxh.TcjZ, irxv.srxh.TcjZ };
      this.FcOg = source.FcOg;
      this.UcOj = source.UcOj;
      this.AnDg = source.AnDg;
      this.QnDq = source.QnDq;
      this.ucO7 = source.ucO7;
      // fnDY and FnDn are cleared rather than copied from source.
      this.fnDY = null;
      this.FnDn = null;
      this.TcO2 = source.TcO2;
      this.KnDi = source.KnDi;
    }

    /// <summary>
    /// Filters HnDW to nodes whose qnz5 slot at index is set; index must be in range for every
    /// node's qnz5.
    /// </summary>
    internal IEnumerable<CrxK.hrxN> hnDS(int index)
    {
      return FHt.jHD.G2Em<CrxK.hrxN>(this.HnDW, new kHp.VHP<CrxK.hrxN, bool>(x => x.qnz5[index] != null));
    }

    /// <summary>
    /// Same filter as hnDS, applied to lnDP.
    /// </summary>
    internal IEnumerable<CrxK.hrxN> EnD5(int index)
    {
      return FHt.jHD.G2Em<CrxK.hrxN>(this.lnDP, new kHp.VHP<CrxK.hrxN, bool>(x => x.qnz5[index] != null));
    }

    /// <summary>
    /// Takes nodes from HnDW when primary is true, and from lnDP otherwise. For each node it adds
    /// qnz5[index], then Wnzy[index] if present, so a paired entry directly follows its partner.
    /// </summary>
    internal List<GrxU.urxJ> FnDy(bool primary, int index)
    {
      List<GrxU.urxJ> urxJList = new List<GrxU.urxJ>();
      foreach (CrxK.hrxN crxK_hrxN in primary ? this.hnDS(index) : this.EnD5(index))
      {
        urxJList.Add(crxK_hrxN.qnz5[index]);
        if (crxK_hrxN.Wnzy[index] != null)
          urxJList.Add(crxK_hrxN.Wnzy[index]);
      }
      FHt.jHD.F2en<GrxU.urxJ>((IEnumerable<GrxU.urxJ>) urxJList);
      return urxJList;
    }

    /// <summary>
    /// The copy passes the base copy through the constructor, so it carries only the fields the
    /// constructor copies. gnDZ is negated, which flips the sign test in IsInvertedAt.
    /// </summary>
    public override vrx0.CrxQ VFQb()
    {
      vrKW copy = new vrKW((LrK2.ErKC) base.VFQb());
      copy.gnDZ = -this.gnDZ;
      return copy;
    }

    /// <summary>
    /// Numbers the HnDW nodes of all given curves with one running counter; curves with 3 and 2
    /// nodes give 0, 1, 2 and then 3, 4.
    /// </summary>
    internal static void jnDJ(IEnumerable<vrKW> curves)
    {
      int num = 0;
      foreach (CrxK.hrxN hrxN in FHt.jHD.D2EN<vrKW, CrxK.hrxN>(curves, new kHp.VHP<vrKW, IEnumerable<CrxK.hrxN>>(curve => curve.HnDW), false))
      {
        hrxN.nnzk = num;
        ++num;
      }
    }

    /// <summary>
    /// Gives this curve's HnDW nodes -1, -2, ..., which cannot collide with the zero-based numbers
    /// from jnDJ.
    /// </summary>
    internal void OnD4()
    {
      int num = -1;
      CrxK.hrxN[] hrxNArray = this.HnDW;
      for (int index = 0; index < hrxNArray.Length; ++index)
      {
        vrKW.SetNodeIndex((object) hrxNArray[index], num);
        --num;
      }
    }

    /// <summary>
    /// Numbers lnDP nodes 0, 1, 2, ... through each node's bnzs entry rather than nnzk.
    /// </summary>
    internal void knDd()
    {
      int num = 0;
      CrxK.hrxN[] hrxNArray = this.lnDP;
      for (int index = 0; index < hrxNArray.Length; ++index)
      {
        CrxK.hrxN node = hrxNArray[index];
        node.bnzs.dcOi = num;
        ++num;
      }
    }

    /// <summary>
    /// Writes index to the node and to its qnz5[0] and Wnzy[0] entries when present. acO3 is false
    /// on the first entry and true on the second, so the two can be told apart.
    /// </summary>
    private static void SetNodeIndex(object node, int index)
    {
      ((CrxK.hrxN) node).nnzk = index;
      if (((CrxK.hrxN) node).qnz5[0] != null)
      {
        ((CrxK.hrxN) node).qnz5[0].dcOi = index;
        ((CrxK.hrxN) node).qnz5[0].acO3 = false;
      }
      if (((CrxK.hrxN) node).Wnzy[0] != null)
      {
        ((CrxK.hrxN) node).Wnzy[0].dcOi = index;
        ((CrxK.hrxN) node).Wnzy[0].acO3 = true;
      }
    }

    /// <summary>
    /// Returns an empty list when gnDZ is 0 or no crossings exist.
    /// </summary>
    internal List<ArbW.xrb2> unDA(double offset)
    {
      List<ArbW.xrb2> nodes = new List<ArbW.xrb2>();
      if (this.gnDZ == 0)
        return nodes;
      // Must come before the loop test below, which reads the signPolynomial and criticalRoots set
      // here.
      this.anD6(offset);
      // Each point holds two curve parameters, X and Y, where the offset meets itself.
      List<irxv.srxh> intersections = this.FindSelfIntersections(offset);
      if (!FHt.jHD.F2en<irxv.srxh>(intersections))
        return nodes;
      // With several crossings, each one adds both of its ends to a list ordered by parameter. A
      // crossing whose two ends come out adjacent encloses no other crossing's end. Example: (0.2,
      // 0.8) and (0.4, 0.5) order as 0.2, 0.4, 0.5, 0.8, so the second is kept for the loop test
      // and the first becomes a Junction.
      if (intersections.Count > 1)
      {
        List<ValueTypes.ValuePair<int, bool>> ends = new List<ValueTypes.ValuePair<int, bool>>();
        for (int index = 0; index < intersections.Count; ++index)
        {
          ends.Add(new ValueTypes.ValuePair<int, bool>(index, true));
          ends.Add(new ValueTypes.ValuePair<int, bool>(index, false));
        }
        List<irxv.srxh> listCopy = intersections;
        ends = FHt.jHD.c2ed<ValueTypes.ValuePair<int, bool>>(FHt.jHD.u2Et<ValueTypes.ValuePair<int, bool>, double>(ends, new kHp.VHP<ValueTypes.ValuePair<int, bool>, double>(pair => !pair.Second ? listCopy[pair.First].Y : listCopy[pair.First].X)));
        int previous = -1;
        List<int> enclosed = new List<int>();
        foreach (ValueTypes.ValuePair<int, bool> pair in ends)
        {
          // Two consecutive entries with the same index mean that crossing's ends are adjacent.
          if (previous == pair.First)
            enclosed.Add(pair.First);
          previous = pair.First;
        }
        List<irxv.srxh> remaining = new List<irxv.srxh>();
        for (int index = 0; index < intersections.Count; ++index)
        {
          irxv.srxh point = intersections[index];
          if (!enclosed.Contains(index))
          {
            nodes.Add(new ArbW.xrb2
            {
              Cnt4 = this,
              vntd = this,
              cntk = this.RnVu(point.X, offset),
              VntA = point.X,
              Ant6 = point.Y,
              VntU = Quaratia.Platform.Drawing.OffsetNodeType.Junction
            });
          }
          else
            remaining.Add(point);
        }
        intersections = remaining;
      }
      // Enclosed crossings, or a single crossing, become a Loop when nnDs finds an inverted
      // stretch between their parameters, and a SelfIntersection otherwise.
      foreach (irxv.srxh point in intersections)
      {
        double lower;
        double upper;
        // Orders the two parameters, since X need not be the smaller one.
        global::MathUtilities.MathExtensions.MinMax(point.X, point.Y, out lower, out upper);
        nodes.Add(new ArbW.xrb2
        {
          Cnt4 = this,
          vntd = this,
          cntk = this.RnVu(point.X, offset),
          VntA = point.X,
          Ant6 = point.Y,
          VntU = this.nnDs(lower, upper, Math.Abs(offset)) ? Quaratia.Platform.Drawing.OffsetNodeType.Loop : Quaratia.Platform.Drawing.OffsetNodeType.SelfIntersection
        });
      }
      return nodes;
    }

    internal void anD6(double offset)
    {
      // An end qualifies when b is positive there and the sign of signPolynomial at that end
      // matches the sign of offset.
      pUC.Polynomial b = this.pnV6(offset, out this.signPolynomial);
      bool flag2 = b.Evaluate(0.0) > 0.0 && this.signPolynomial.Evaluate(0.0) > 0.0 == offset > 0.0;
      bool flag = b.Evaluate(1.0) > 0.0 && this.signPolynomial.Evaluate(1.0) > 0.0 == offset > 0.0;
      // Both polynomials are searched for roots in [0,1] with tolerance 1e-5, and the roots are
      // merged into one sorted list.
      nUj.BUw nUjBuw1 = new nUj.BUw(b, 1E-05);
      nUjBuw1.SetBounds(0.0, 1.0);
      nUjBuw1.t2Iz();
      nUj.BUw nUjBuw2 = new nUj.BUw(this.signPolynomial, 1E-05);
      nUjBuw2.SetBounds(0.0, 1.0);
      nUjBuw2.t2Iz();
      List<double> list = FHt.jHD.c2ed<double>(nUjBuw1.GetRoots());
      list.AddRange((IEnumerable<double>) nUjBuw2.GetRoots());
      list.Sort();
      this.criticalRoots = list;
      this.WnDv = 0.0;
      this.LnDX = 1.0;
      if (!FHt.jHD.F2en<double>((IEnumerable<double>) this.criticalRoots))
      {
        if (flag2 && flag)
        {
          this.WnDv = 1.0;
          this.LnDX = 0.0;
        }
        return;
      }
      // A qualifying start moves WnDv to the root that g212 picks, and a qualifying end moves LnDX
      // to the root that k21I picks.
      if (flag2)
      {
        this.WnDv = FHt.jHD.g212(this.criticalRoots);
        if (!global::MathUtilities.MathExtensions.IsZero(this.WnDv, 1E-05))
        {
          irxv.srxh startGap = this.ucO7 - this.RnVu(this.WnDv, offset);
          startGap.Vcji();
        }
      }
      if (flag)
      {
        this.LnDX = FHt.jHD.k21I(this.criticalRoots);
        if (!global::MathUtilities.MathExtensions.IsOne(this.LnDX, 1E-05))
        {
          irxv.srxh endGap = this.UcOj - this.RnVu(this.LnDX, offset);
          endGap.Vcji();
        }
      }
    }

    /// <summary>
    /// Splits (lower, upper) at the critical roots strictly inside it and returns true at the first
    /// inverted midpoint. signPolynomial keeps one sign between its roots, so a midpoint stands for
    /// its piece. Example: lower 0.2, upper 0.8 and root 0.5 test 0.35, then 0.65.
    /// </summary>
    internal bool nnDs(double lower, double upper, double limit)
    {
      double higherIntersect = upper;
      double lowerIntersect = lower;
      List<double> list = FHt.jHD.c2ed<double>(FHt.jHD.G2Em<double>((IEnumerable<double>) this.criticalRoots, new kHp.VHP<double, bool>(x => x > lowerIntersect && x < higherIntersect)));
      list.Sort();
      double d1 = lowerIntersect;
      foreach (double num in list)
      {
        if (this.IsInvertedAt(limit, (d1 + num) / 2.0))
          return true;
        double d2 = num;
        d1 = d2;
      }
      return this.IsInvertedAt(limit, (d1 + higherIntersect) / 2.0);
    }

    /// <summary>
    /// Both must hold: signPolynomial times gnDZ is negative at t, and BnVw(t) is below limit.
    /// </summary>
    private bool IsInvertedAt(double limit, double t)
    {
      if (this.signPolynomial.Evaluate(t) * this.gnDZ < 0.0)
        return this.BnVw(t) < limit;
      return false;
    }

    /// <summary>
    /// Uses the same split as nnDs, but every piece must pass: its midpoint is inverted, or pnDm
    /// reports the curve too close. The first failing piece gives false.
    /// </summary>
    internal bool mnD9(double lower, double upper, double offset)
    {
      double lowerIntersect = lower;
      double higherIntersect = upper;
      double num = Math.Abs(offset);
      List<double> list = FHt.jHD.c2ed<double>(FHt.jHD.G2Em<double>((IEnumerable<double>) this.criticalRoots, new kHp.VHP<double, bool>(x => x > lowerIntersect && x < higherIntersect)));
      list.Sort();
      double d1 = lowerIntersect;
      foreach (double b1 in list)
      {
        double a1 = (d1 + b1) / 2.0;
        if (!this.IsInvertedAt(num, a1) && !this.pnDm(a1, offset))
          return false;
        d1 = b1;
      }
      double d = (d1 + higherIntersect) / 2.0;
      if (this.IsInvertedAt(num, d))
        return true;
      return this.pnDm(d, offset);
    }

    /// <summary>
    /// Finds the first and last wnV5 intervals containing t, with ends included within 1e-5. It
    /// then measures from the offset point at t to the curve outside that stretch.
    /// </summary>
    internal bool pnDm(double t, double offset)
    {
      irxv.srxh awIz = this.RnVu(t, offset);
      double num1 = offset * offset;
      List<mrKl.LineInterval> crKjList = this.wnV5();
      int first = -1;
      int last = 0;
      int index = 0;
      foreach (mrKl.LineInterval crKj in crKjList)
      {
        double cnpJ = crKj.EndT;
        double xnpy = crKj.StartT;
        if (global::MathUtilities.MathExtensions.IsClose(t, xnpy, 1E-05) || global::MathUtilities.MathExtensions.IsClose(t, cnpJ, 1E-05) || xnpy < t && cnpJ > t)
        {
          last = index;
          if (first == -1)
            first = index;
        }
        ++index;
      }
      double distance;
      // Checks the curve on [0, start of the first containing interval]. A distance below offset
      // squared, and not within 1e-5 of it, returns true.
      if (first != 0)
      {
        this.snVJ(awIz, 1.0, 1.0, out distance, 1E-05, 0.0, crKjList[first].StartT);
        if (distance < num1 && !global::MathUtilities.MathExtensions.IsClose(distance, num1, 1E-05))
          return true;
      }
      // When t lies in the final interval there is no later curve to check.
      if (last == crKjList.Count - 1)
        return false;
      // The later part starts at the end of the first containing interval, not the last.
      this.snVJ(awIz, 1.0, 1.0, out distance, 1E-05, crKjList[first].EndT, 1.0);
      return distance < num1 && !global::MathUtilities.MathExtensions.IsClose(distance, num1, 1E-05);
    }

    /// <summary>
    /// Intersects each pair of wnV5 intervals once, so n intervals need n(n-1)/2 calls, with the
    /// same offset on both sides.
    /// </summary>
    private List<irxv.srxh> FindSelfIntersections(double offset)
    {
      List<irxv.srxh> srxhList1 = new List<irxv.srxh>();
      List<mrKl.LineInterval> crKjList = this.wnV5();
      for (int index1 = 0; index1 < crKjList.Count; ++index1)
      {
        mrKl.LineInterval crKj1 = crKjList[index1];
        for (int index2 = 0; index2 < index1; ++index2)
        {
          mrKl.LineInterval crKj2 = crKjList[index2];
          double xnpy = crKj1.StartT;
          double cnpJ = crKj2.EndT;
          // Neighbouring intervals share an endpoint, so 0.001 is trimmed on each side of that
          // joint to keep the shared point out of the results.
          if (index1 == index2 + 1)
          {
            xnpy += 0.001;
            cnpJ -= 0.001;
          }
          List<irxv.srxh> collection = new LrKO.YrK7
          {
            JnHz = this.znVi(),
            inVr = this.znVi(),
            snVn = new ValueTypes.ValuePair<double, double>(xnpy, crKj1.EndT),
            RnVc = new ValueTypes.ValuePair<double, double>(crKj2.StartT, cnpJ),
            znVq = offset,
            EnVY = offset
          }.SnHN(0.0001, crKj1.HasSameOrientation(crKj2));
          // Drops points for which jcjQ is true.
          List<irxv.srxh> srxhList2 = FHt.jHD.c2ed<irxv.srxh>(FHt.jHD.G2Em<irxv.srxh>((IEnumerable<irxv.srxh>) collection, new kHp.VHP<irxv.srxh, bool>(pair => !pair.jcjQ())));
          srxhList1.AddRange((IEnumerable<irxv.srxh>) srxhList2);
        }
      }
      return srxhList1;
    }

    /// <summary>
    /// One interval or none gives false. For each interval, the offset point at its midpoint is
    /// compared with the curve on [0, start] and [end, 1]; a side at a curve end is skipped and
    /// counts as clear. If any interval is clear on both sides by more than offset squared, the
    /// result is false. So true means every midpoint comes near another part of the curve.
    /// </summary>
    internal bool GnDQ(double offset)
    {
      List<mrKl.LineInterval> crKjList = this.wnV5();
      int count = crKjList.Count;
      if (count <= 1)
        return false;
      double num1 = offset * offset;
      for (int index = 0; index < count; ++index)
      {
        double xnpy = crKjList[index].StartT;
        double cnpJ = crKjList[index].EndT;
        double middle = (xnpy + cnpJ) * 0.5;
        irxv.srxh awIz = this.RnVu(middle, offset);
        bool flag1 = true;
        bool flag2 = true;
        double distance;
        if (xnpy > 0.0 && !global::MathUtilities.MathExtensions.IsZero(xnpy, 1E-05))
        {
          this.snVJ(awIz, 1.0, 1.0, out distance, 1E-05, 0.0, xnpy);
          flag1 = num1 < distance && !global::MathUtilities.MathExtensions.IsClose(num1, distance, 1E-05);
        }
        if (cnpJ < 1.0 && !global::MathUtilities.MathExtensions.IsOne(cnpJ, 1E-05))
        {
          this.snVJ(awIz, 1.0, 1.0, out distance, 1E-05, cnpJ, 1.0);
          flag2 = num1 < distance && !global::MathUtilities.MathExtensions.IsClose(num1, distance, 1E-05);
        }
        if (flag1 && flag2)
          return false;
      }
      return true;
    }

    /// <summary>
    /// Samples this curve, or each part in hnDN, at step 0.1 through YnVN. It makes one node per
    /// sample with numberOfMargins and sets each sample's WcOY to owner.
    /// </summary>
    internal void qnDL(vrKW owner, int numberOfMargins)
    {
      List<GrxU.urxJ> urxJList;
      if (this.hnDN == null)
      {
        urxJList = FHt.jHD.c2ed<GrxU.urxJ>(this.YnVN(0.1));
      }
      else
      {
        urxJList = new List<GrxU.urxJ>();
        foreach (LrK2.ErKC part in this.hnDN)
          urxJList.AddRange(part.YnVN(0.1));
      }
      this.lnDP = FHt.jHD.T2ep<CrxK.hrxN>(FHt.jHD.Select<GrxU.urxJ, CrxK.hrxN>((IEnumerable<GrxU.urxJ>) urxJList, new kHp.VHP<GrxU.urxJ, CrxK.hrxN>(x => new CrxK.hrxN(x, numberOfMargins))));
      foreach (GrxU.urxJ urxJ in urxJList)
        urxJ.WcOY = owner;
    }

    /// <summary>
    /// Works like qnDL but samples through anV0, whose second value goes to each node. Without
    /// parts, only owner's WnDv to LnDX range is sampled, and both hold 0 until owner.anD6 runs.
    /// Parts are sampled whole.
    /// </summary>
    internal void BnDh(vrKW owner, int numberOfMargins)
    {
      List<ValueTypes.ValuePair<GrxU.urxJ, irxv.srxh>> pairList;
      if (this.hnDN == null)
      {
        pairList = FHt.jHD.c2ed<ValueTypes.ValuePair<GrxU.urxJ, irxv.srxh>>(this.PnVX(owner.WnDv, owner.LnDX).anV0(0.1));
      }
      else
      {
        pairList = new List<ValueTypes.ValuePair<GrxU.urxJ, irxv.srxh>>();
        foreach (LrK2.ErKC part in this.hnDN)
          pairList.AddRange(part.anV0(0.1));
      }
      this.lnDP = FHt.jHD.T2ep<CrxK.hrxN>(FHt.jHD.Select<ValueTypes.ValuePair<GrxU.urxJ, irxv.srxh>, CrxK.hrxN>((IEnumerable<ValueTypes.ValuePair<GrxU.urxJ, irxv.srxh>>) pairList, new kHp.VHP<ValueTypes.ValuePair<GrxU.urxJ, irxv.srxh>, CrxK.hrxN>(x => new CrxK.hrxN(x.First, numberOfMargins, x.Second))));
      foreach (ValueTypes.ValuePair<GrxU.urxJ, irxv.srxh> pair in pairList)
        pair.First.WcOY = owner;
    }

    internal static bool uieK()
    {
      return vrKW.vieN == null;
    }

    internal static vrKW Lieb()
    {
      return vrKW.vieN;
    }
  }
}
