/*
 * Combines pairs of axjS shapes, each holding a main loop (pB0h), a list of further loops (uB0M)
 * and a value in zB0y, according to the VectorShapeRelation that vmLD reports between two loops.
 * xmLf and pmL5 merge two main loops, returning the inputs, one normalized side, or a result built
 * by zmL9 from two Manifold samplers. Intersection converts lxAZ input to xxAf lists, runs ymLN,
 * and converts each result back. ymLN splits both sides with BmLC and clips every remaining pair
 * through fmLS, which hands its pieces to WmLn to share out the uB0M loops. emLe picks an
 * ExitDirection through a cascade of filters, and TmLU gathers curves from two sets plus the
 * output of amL6.
 */
using System.Collections.Generic;
using CxA6;
using LxAn;
using YgM;
using YxaO;

namespace rx7U {
  public partial class Jx7X {

    #region Methods

    private static List<axjS> xmLf(object a, object b) {
      var token
  = (axjS) a;
      var token1
          = (axjS) b;
      // nB0t runs on both tokens before their pB0h is wrapped or compared, so every later step
      // sees the state it leaves.
      token.nB0t();
      token1.nB0t();
      var list = new List<List<xxAf>> {
        token.pB0h
      };
      var list1 = list;
      var list2 = new List<List<xxAf>> {
        token1.pB0h
      };
      var list3 = list2;
      // fWqH takes the list by ref and may put a different list in list1; list still names the
      // original wrapper, and only list1 and list3 are used afterwards.
      qxug.jxuU.fWqH(ref list1);
      qxug.jxuU.BWqV(list1);
      qxug.jxuU.fWqH(ref list3);
      qxug.jxuU.BWqV(list3);
      // vmLD compares the raw pB0h loops, not the normalized copies; list4 is read only in the
      // default branch, where it goes to zmL9.
      var vectorShapeRelation
          = vmLD(token.pB0h, token1.pB0h, out var
              list4);
      List<List<xxAf>> merged;
      // None keeps both tokens apart, ThisIsInside takes token1's normalized loops, and
      // ThisIsOutside takes token's; any other relation builds a new outline with zmL9 from two
      // Manifold samplers made with 0.5.
      switch (vectorShapeRelation) {
        case Quaratia.Platform.Drawing.VectorShapeRelation.None:
          return new List<axjS> {
            token, token1
          };
        case Quaratia.Platform.Drawing.VectorShapeRelation.ThisIsInside:
          merged = list3;
          break;
        case Quaratia.Platform.Drawing.VectorShapeRelation.ThisIsOutside:
          merged = list1;
          break;
        default:
          var sampler
              = new Manifold<xxAf>(list1, 0.5);
          var sampler1
              = new Manifold<xxAf>(list3, 0.5);
          merged = Wgh.zgc.ITqD(zmL9(
              Wgh.zgc.WTqS(token.pB0h),
              Wgh.zgc.WTqS(token1.pB0h), sampler,
              sampler1, list4));
          break;
      }

      var list5
          = new List<List<xxAf>>();
      // The zB0y value is combined before it is known whether a merge happens; it is used only in
      // the merged result.
      var bounds
          = exQj.dxQC.Em6r(token.zB0y, token1.zB0y, true);
      var flag = false;
      // Several loops count as merged only when BmLC folds them into exactly one axjS, whose uB0M
      // then seeds list5. A single loop also counts, while zero loops, or a BmLC result of any
      // other size, leaves flag false and the two tokens are returned.
      if (merged.Count > 1) {
        var list6
            = BmLC(merged);
        if (list6.Count == 1) {
          merged = new List<List<xxAf>> {
            list6[0].pB0h
          };
          list5 = list6[0].uB0M;
          flag = true;
        }
      } else if (merged.Count == 1) {
        flag = true;
      }

      // Each token's uB0M loops are run through Bmzw against the other token's main loop, and
      // every token1 loop is also paired with every token loop through JmLY. For example, 2 loops
      // in token and 3 in token1 give 2 + 3 Bmzw calls and 6 JmLY calls; null results add nothing.
      if (flag) {
        var enumerator
            =
            token.uB0M.GetEnumerator();
        try {
          while
            (enumerator.MoveNext()) {
            var list7
                =
                Bmzw(enumerator.Current, token1.pB0h);
            if (list7
                != null) {
              list5.AddRange(list7);
            }
          }
        } finally {
          enumerator.Dispose();
        }

        enumerator = token1.uB0M.GetEnumerator();
        try {
          while (enumerator.MoveNext()) {
            var list8 = enumerator.Current;
            var list9 = Bmzw(list8, token.pB0h);
            if (list9 != null) {
              list5.AddRange(list9);
            }

            var enumerator1
                = token.uB0M.GetEnumerator();
            try {
              while (enumerator1.MoveNext()) {
                var list10 = enumerator1.Current;
                var enumerable = JmLY(list8,
                  list10);
                if (enumerable != null) {
                  list5.AddRange(enumerable);
                }
              }
            } finally {
              enumerator1.Dispose();
            }
          }
        } finally {
          enumerator.Dispose();
        }

        // Only the first merged loop becomes pB0h, even when merged holds more than one.
        return new List<axjS> {
          new axjS {
            pB0h = Wgh.zgc.First(merged),
            uB0M = list5,
            zB0y = bounds
          }
        };
      }

      // Reached when no single merged loop came out; both tokens return unchanged apart from nB0t.
      return new List<axjS> {
        token, token1
      };
    }

    /// <summary>
    /// Makes the same decision as xmLf on bare loops and without the uB0M loops: inside or outside
    /// returns the normalized list, None returns the raw a and b, and any other relation returns
    /// zmL9's output.
    /// </summary>
    private static IEnumerable<List<xxAf>> pmL5(List<xxAf> a, List<xxAf> 
        b) {
      var list = new List<List<xxAf>> {
        a
      };
      var list1 = list;
      var list2
          = new List<List<xxAf>> {
            b
          };
      var list3 = list2;
      qxug.jxuU.fWqH(ref list1);
      qxug.jxuU.BWqV(list1);
      qxug.jxuU.fWqH(ref list3);
      qxug.jxuU.BWqV(list3);
      var vectorShapeRelation
          = vmLD(a, b, out var list4);
      var vectorShapeRelation1 = vectorShapeRelation;
      if (vectorShapeRelation1 ==
          Quaratia.Platform.Drawing.VectorShapeRelation.ThisIsInside) {
        // ThisIsInside returns b's normalized list and ThisIsOutside returns a's, the same choice
        // as in xmLf.
        return list3;
      }

      if (vectorShapeRelation1 ==
          Quaratia.Platform.Drawing.VectorShapeRelation.ThisIsOutside) {
        return list1;
      }

      if (vectorShapeRelation1 ==
          Quaratia.Platform.Drawing.VectorShapeRelation.None) {
        return new List<List<xxAf>> {
          a, b
        };
      }

      var sampler = new Manifold<xxAf>(list1, 0.5);
      var sampler1
          = new Manifold<xxAf>(list3, 0.5);
      return zmL9(Wgh.zgc.WTqS(a), Wgh.zgc.WTqS(b),
          sampler, sampler1, list4);
    }

    /// <summary>
    /// State goes into a bsu closure so that its predicates, ofd through ofj, can read node,
    /// lastDecision, lastOrientation and taboo.
    /// </summary>
    private static Quaratia.Platform.Drawing.ExitDirection emLe(
        object a, Quaratia.Platform.Drawing.ExitDirection b,
        bool c) {
      var bsu = new bsu();
      bsu.node = (Jx7X) a;
      bsu.lastDecision = b;
      bsu.lastOrientation = c;
      // When Tmzm is false no filtering happens: b is kept unless HmzJ marks it, in which case
      // Null is returned.
      if (!bsu.node.Tmzm) {
        if (bsu.node.HmzJ[bsu.lastDecision]) {
          bsu.lastDecision = Quaratia.Platform.Drawing.ExitDirection.Null;
        }

        return bsu.lastDecision;
      }

      // taboo must be set before the filters run, because the closure predicates are evaluated
      // only after it.
      bsu.taboo = BmzG[bsu.lastDecision];
      var list
          = Wgh.zgc.ITqD(Wgh.zgc.bTuF(xmzE,
              bsu.ofd));
      var list1 = Wgh.zgc.ITqD(
          Wgh.zgc.bTuF(list,
              bsu.ofe));
      // A filter that leaves exactly one direction ends the search.
      if (Wgh.zgc.Count(list1) == 1) {
        return Wgh.zgc.First(list1);
      }

      // When PTqx rejects list1, b is kept if it is not Null, is not marked in HmzJ, and ymzu
      // gives it Parallel; otherwise the first ofj survivor of list is returned, or Null.
      if (!Wgh.zgc.PTqx(list1)) {
        if (bsu.lastDecision !=
            Quaratia.Platform.Drawing.ExitDirection.Null
            && !bsu.node.HmzJ[bsu.lastDecision]
            && bsu.node.ymzu[bsu.lastDecision] ==
            Quaratia.Platform.Drawing.RelativeOrientation.Parallel) {
          return bsu.lastDecision;
        }

        var list4
            = Wgh.zgc.ITqD(
              Wgh.zgc.bTuF(list, bsu.ofj));
        return Wgh.zgc.PTqx(list4)
            ? Wgh.zgc.First(list4)
            : Quaratia.Platform.Drawing.ExitDirection.Null;
      }

      // The ofg filter only narrows list1 when it leaves something, so an empty result falls back
      // to the wider set.
      var list2
          = Wgh.zgc.ITqD(
            Wgh.zgc.bTuF(list1, bsu.ofg));
      if (Wgh.zgc.Count(list2) == 1) {
        return Wgh.zgc.First(list2);
      }

      if (Wgh.zgc.PTqx(list2)) {
        list1 = list2;
      }

      var list3
          = Wgh.zgc.ITqD(
            Wgh.zgc.bTuF(list1, bsu.ofh));
      // With no previous decision the first ofh survivor is taken at once, and no tie-break runs.
      if (list3.Count == 1 || bsu.lastDecision ==
          Quaratia.Platform.Drawing.ExitDirection.Null) {
        return list3[0];
      }

      // The ofi filter decides only when exactly one candidate passes; otherwise the first
      // candidate is returned.
      var candidates = Wgh.zgc.PTqx(list3) ? list3 : list1;
      var list5
          = Wgh.zgc.ITqD(
            Wgh.zgc.bTuF(candidates, bsu.ofi));
      if (Wgh.zgc.Count(list5) != 1) {
        return Wgh.zgc.First(candidates);
      }

      return list5[0];
    }

    private static bool VmLc(object a,
        Quaratia.Platform.Drawing.ExitDirection b) {
      // True when fmzs holds a nonzero value for the given direction.
      return ((Jx7X) a).fmzs[b]
          != 0;
    }

    public static List<List<lxAZ>> Intersection(List<List<lxAZ>> shape1,
        List<List<lxAZ>> shape2) {
      // A side that fails PTqx is returned as the same instance, and shape1 is checked first.
      if (!Wgh.zgc.PTqx(shape1)) {
        return shape1;
      }

      if (!Wgh.zgc.PTqx(shape2)) {
        return shape2;
      }

      xmLL(qxug.jxuU.SWqf(shape1), out var list);
      xmLL(qxug.jxuU.SWqf(shape2), out var
          list1);
      return Wgh.zgc.ITqD(Wgh.zgc.Select(
          ymLN(Wgh.zgc.ITqD(hmL8(list)),
              Wgh.zgc.ITqD(hmL8(list1))),
          new igb<List<xxAf>, List<
              lxAZ>>(
              qxug.jxuU.SWqc<xxAf>)));
    }

    /// <summary>
    /// Both inputs are split by BmLC; each side is then pruned with ofk or ofl, which read the
    /// other side's list through the closure.
    /// </summary>
    private static IEnumerable<List<xxAf>> ymLN(
        List<List<xxAf>> a, List<List<xxAf>> b) {
      var closure = new bsv();
      var list
          = BmLC(a);
      var list1 = BmLC(b);
      closure.decompose2Copy = list1;
      using (var enumerator = Wgh.zgc.ITqD(Wgh.zgc.bTuF(list, closure.ofk)).GetEnumerator()) {
        while (enumerator.MoveNext()) {
          var item = enumerator.Current;
          list.Remove(item);
        }
      }

      // decompose1Copy is set only after the pruning of list, so the ofl filter sees the already
      // reduced list.
      closure.decompose1Copy = list;
      using (var enumerator
          = Wgh.zgc.ITqD(Wgh.zgc.bTuF(list1, closure.ofl))
              .GetEnumerator()) {
        while (enumerator.MoveNext()) {
          var item = enumerator.Current;
          list1.Remove(item);
        }
      }

      // Sorting list1 with Pxj3 fixes the outer order of the pair loop and so the order of pieces
      // passed to XmLF.
      list1.Sort(new axjS.Pxj3());
      var list2
          = new List<axjS>();
      using (var enumerator
          = list1.GetEnumerator()) {
        while (enumerator.MoveNext()) {
          // Every remaining piece of b is paired with every remaining piece of a; 2 and 3 pieces
          // give 6 fmLS and gmLp calls.
          var other = enumerator.Current;
          using (var enumerator1
              = list.GetEnumerator()) {
            while (
              enumerator1.MoveNext()) {
              var current
                  =
                  enumerator1.Current;
              current.nB0t();
              other.nB0t();
              var enumerable
                  = fmLS(current,
                      other.pB0h);
              // other's uB0M loops are mapped through oah and run through BWqV before gmLp
              // combines them with the fmLS pieces.
              var enumerable1
                  =
                  Wgh.zgc.ITqD(
                      Wgh.zgc.Select
                      (other.uB0M,
                          new igb<List<xxAf>, List<xxAf>>(
                              brn.nxy.oah)));
              qxug.jxuU
                  .BWqV(
                      enumerable1);
              list2.AddRange(
                  gmLp(
                      Wgh.zgc
                          .ITqD(
                              enumerable),
                      enumerable1));
            }
          }
        }
      }

      return XmLF(list2);
    }

    /// <summary>
    /// Crosses a's main loop with b through JmLY, normalizes the result, and passes it to WmLn with
    /// a's own uB0M loops.
    /// </summary>
    private static IEnumerable<axjS> fmLS(
        object a, List<xxAf> b) {
      ((axjS) a).nB0t();
      var list
          = Wgh.zgc.ITqD(
              JmLY(((axjS) a).pB0h,
                  b));
      qxug.jxuU.fWqH(ref list);
      qxug.jxuU.BWqV(list);
      var list1 = list;
      return WmLn(list1, ((axjS) a).uB0M);
    }

    private static List<axjS> WmLn(
        List<List<xxAf>> a, List<List<xxAf>> b) {
      qxug.jxuU.fWqH(ref a);
      qxug.jxuU.fWqH(ref b);
      // list keeps one KmLb value per loop of a, at the same index, and is rebuilt each time a
      // changes.
      var list
          = Wgh.zgc.ITqD(
              Wgh.zgc.Select(a,
                  new igb<List<xxAf>, gxqi.Qxqy>(
                      KmLb<xxAf>)));
      var contained
          = new List<ValueTypes.ValuePair<List<xxAf>, gxqi.Qxqy>>();
      var enumerator
          = b.GetEnumerator();

      try {
        while (enumerator.MoveNext()) {
          var list1
              = enumerator.Current;
          // list2 runs alongside a: a null entry drops that loop of a, and list3 collects the Bmzw
          // pieces that replace split loops.
          var
              list2
                  = new
                      List<xxAf>
                      [a.Count];
          var bounds
              =
              KmLb<xxAf>(list1);
          var list3
              = new List<List<xxAf>>();
          var index
              = 0;
          while (
              index
              < a.Count) {
            var list4
                = a[index];
            var vectorShapeRelation
                = vmLD(list1, list4, out var
                    list5);
            var vectorShapeRelation1
                = vectorShapeRelation;
            // ThisIsOutside drops a[index]. ThisIsInside keeps it, records the current b loop with
            // its KmLb value in contained, and stops comparing that b loop. None keeps a[index],
            // and any other relation replaces it with Bmzw pieces.
            if (vectorShapeRelation1 !=
                Quaratia.Platform
                    .Drawing.VectorShapeRelation
                    .ThisIsOutside) {
              if (vectorShapeRelation1 ==
                  Quaratia.Platform.Drawing.VectorShapeRelation.ThisIsInside) {
                list2[index]
                    = list4;
                contained.Add(
                  new ValueTypes.ValuePair<List<xxAf>,
                          gxqi.Qxqy>(
                          list1,
                          bounds));
                break;
              }

              if (vectorShapeRelation1 ==
                  Quaratia.Platform.Drawing.VectorShapeRelation.None) {
                list2[index]
                    = list4;
              } else {
                var enumerable
                    = Bmzw(list4,
                        list1);
                list2[index]
                    = null;
                list3.AddRange(
                    enumerable);
              }
            } else {
              list2[index] = null;
            }

            index = index + 1;
          }

          // The survivors of list2 under oaj, followed by the split pieces, become the new a, so
          // each later b loop is tested against the updated set.
          a = Wgh.zgc.ITqD(
              Wgh.zgc.bTuF(
                  list2,
                  new igb<List<xxAf>, bool>(
                      brn.nxy.oaj)));
          a.AddRange(list3);
          list
              = Wgh.zgc.ITqD(
                  Wgh.zgc
                      .Select(a,
                          new igb<List<xxAf>, gxqi.Qxqy>(
                              KmLb<xxAf>)));
          qxug.jxuU.fWqH(ref a);
          qxug.jxuU.BWqV(a);
        }
      } finally {
        enumerator.Dispose();
      }

      var result = new List<axjS>();
      var index1
          = 0;
      // Each loop of a takes every contained entry whose KmLb value passes qWMp against that
      // loop's value, and those loops become its uB0M.
      while (
          index1
          < a.Count) {
        var selection
            = new bsy();
        selection.selected
            = new List<List<xxAf>>();
        using (var enumerator2
            = contained
                .GetEnumerator()) {
          while (
            enumerator2.MoveNext()) {
            var pair
                =
                enumerator2.Current;
            var bounds1
                =
                list[
                    index1];
            if (bounds1
                .qWMp(
                    pair
                        .Second))
              selection.selected
                  .Add(
                      pair
                          .First);
          }
        }

        // contained is pruned with selection.ofo after each loop of a, before the next one is
        // checked.
        contained.RemoveAll(
            selection
                .ofo);
        var entry
            = new axjS {
            zB0y
                =
                list[index1],
            pB0h
                = a[index1],
            uB0M
                = selection.selected
          };
        result.Add(entry);
        index1 = index1 + 1;
      }

      return result;
    }

    /// <summary>
    /// Samples both curve sets with Manifold at 0.5, then umzM fills the two intersecting path
    /// lists and list, which only amL6 reads.
    /// </summary>
    private static IEnumerable<List<xxAf>> TmLU(
        List<List<xxAf>> a, List<List<xxAf>> b) {
      var closure = new bsz();
      closure.curveSet2 = b;
      closure.curveSet1 = a;
      var mxat
          = new Manifold<xxAf>(closure.curveSet1, 0.5);
      var mxat1
          = new Manifold<xxAf>(closure.curveSet2, 0.5);
      umzM<xxAf>(mxat, mxat1,
          out closure.thisIntersectingPaths,
          out closure.otherIntersectingPaths,
          out var list);
      var list1
          = Wgh.zgc.ITqD(
              Wgh.zgc.bTuF(
                  closure.curveSet1,
                  closure.ofp));
      var list2
          = Wgh.zgc.ITqD(
              Wgh.zgc.bTuF(
                  closure.curveSet2,
                  closure.ofq));
      // list1 and list2 come from the ofp and ofq filters, and ofr and ofs narrow them again; the
      // counts are taken before the two lists are joined.
      var list3
          = Wgh.zgc.ITqD(
              Wgh.zgc.bTuF(
                  list1,
                  closure.ofr));
      var count1 = list3.Count;
      var list4
          = Wgh.zgc.ITqD(
              Wgh.zgc.bTuF(
                  list2,
                  closure.ofs));
      var count = list4.Count;
      list3.AddRange(list4);
      // With no survivors on either side and no intersecting paths, list3 is empty at this point,
      // so an empty result is returned and amL6 and bmLw are skipped.
      if (count1 == 0 && count
          == 0 && closure.thisIntersectingPaths.Count
          == 0 && closure.otherIntersectingPaths.Count == 0) {
        return list3;
      }

      var enumerable
          = amL6(closure.thisIntersectingPaths,
              closure.otherIntersectingPaths, mxat, mxat1,
              list);
      // amL6's pieces follow the filtered curves, and bmLw processes the combined list.
      list3.AddRange(enumerable);
      return bmLw<xxAf>(list3);
    }

    #endregion
  }
}
