/*
 * Handles dragging over a list of indented rows that have parents and children. VCRD finds the row
 * under the pointer and nudges the scroll value near the view's edges. It then climbs or descends
 * the tree until BCR6 accepts the dragged elements under some parent, using vHo and DH8 to move
 * the drop row (SVC) and the parent row (RVb). IH7 then sends the strips for the old and new rows
 * to the host through KHd. mCR4 clears SVC and sVD before calling the base handler, and KeS is a
 * list that can keep an element-to-index dictionary in step with itself.
 */
using Quaratia;
using Quaratia.Platform;
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using tQX;

namespace fQd
{
  public partial class wQx : Gnl.Unr
  {
    protected internal override void VCRD(pvQ.DragDropEventArgs args)
    {
      if (!this.Qs7I() || !this.sVD)
      {
        args.DropEffect = AxDragDropEffects.None;
        args.ShowIndicator = true;
        return;
      }
      // When the pointer is within 10 units of the view's top or bottom edge, the value given to
      // k9e and TH0 is shifted by 10 in that direction.
      double scroll = args.Location.Y;
      double position = scroll + this.AbsoluteLocation.Y;
      gxqi.Qxqy view = Host.ss2q();
      if (position - view.Location.Y < 10.0)
      {
        scroll -= 10.0;
      }
      view = Host.ss2q();
      if (view.Bottom - position < 10.0)
      {
        scroll += 10.0;
      }
      this.TH0(this.k9e(scroll));
      args.DropEffect = AxDragDropEffects.Move;
      args.ShowIndicator = true;
      // These are kept so IH7 can also refresh the rows that lose the highlight.
      int previousTarget = this.SVC;
      int previousRow = this.RVb;
      // The top 10 units mean the drop goes before the first row (SVC -1). Below that, the hit
      // test uses Y minus 10, and a miss falls back to the last row.
      if (args.Location.Y < 10.0)
      {
        this.SVC = -1;
      }
      else
      {
        int hitRow = this.p95(args.Location.Y - 10.0, false);
        this.SVC = (hitRow == -1) ? (this.GH6() - 1) : hitRow;
      }
      bool external = this.dFh() && this.XCR2(args.Data);
      List<ElementBase> list = args.Data.wvRJ<List<ElementBase>>(wxDc.FxDB.bJku(32882));
      // For SVC -1, BCR6 is asked with a null row. KHd(0) refreshes the first row's strip.
      if (this.SVC == -1)
      {
        if (external)
        {
          args.DropEffect = AxDragDropEffects.Copy;
        }
        else
        {
          args.DropEffect = this.BCR6(list, null) ? AxDragDropEffects.Move : AxDragDropEffects.None;
        }
        this.RVb = -1;
        this.KHd(0);
        this.IH7(previousTarget, previousRow, args.DropEffect);
        return;
      }
      if (args.DropEffect == AxDragDropEffects.None)
      {
        this.IH7(previousTarget, previousRow, args.DropEffect);
        return;
      }
      if (list != null)
      {
        // Dragged elements that are not owned by this control cannot be moved here.
        if (list.Count < 1 || list[0].GetController() != this)
        {
          args.DropEffect = AxDragDropEffects.None;
          this.IH7(previousTarget, previousRow, args.DropEffect);
          return;
        }
      }
      ElementBase target = this.F91(this.SVC);
      // The integer cast happens before the division by 18. For example, X = 45 gives (int)36 / 18
      // - 1 = 1, and X = 20 gives 0 - 1 = -1.
      int indent = (int)(args.Location.X - 9.0) / 18 - 1;
      ElementBase last = this.F91(this.GH6() - 1);
      // Below the end of the last row, the drop goes one level above the target.
      if (args.Location.Y > this.V9c(this.GH6() - 1) + norratra.HtN.rvUB.Height + this.UC2H(last))
      {
        indent = target.Indent - 1;
      }
      ElementBase row = target;
      bool flag = external;
      if (this.QC2R())
      {
        // Here the indent is compared with UHp's indent. At the root level, DH8 puts the drop
        // before the next root row.
        if (indent == this.UHp().Indent - 1)
        {
          this.DH8();
          if (!flag)
          {
            flag = this.BCR6(list, null);
          }
        }
        else
        {
          // The loop climbs one parent per level between the target's indent and the pointer's
          // indent. It does not run when indent is at least target.Indent.
          for (int i = 0; i < target.Indent - indent; i++)
          {
            row = row.GetParent();
          }
          this.vHo(row);
          // The loop climbs parents until BCR6 accepts one. Once it passes the top, row becomes
          // null and the DH8 root position gets one last BCR6 call with null, after which the loop
          // breaks.
          while (!flag)
          {
            flag = this.BCR6(list, row);
            if (row == null || flag)
            {
              break;
            }
            row = row.GetParent();
            if (row == null)
            {
              this.DH8();
            }
            else
            {
              this.vHo(row);
            }
          }
        }
      }
      else
      {
        // Rows shallower than the first dragged element are tried through their first child, and
        // SVC and RVb jump to that child. Deeper rows climb to their parent as in the other
        // branch.
        int minIndent = list[0].Indent;
        this.vHo(row);
        while (!flag)
        {
          flag = this.BCR6(list, row);
          if (row == null || flag)
          {
            break;
          }
          if (row.Indent < minIndent)
          {
            row = row.IsAllowedByController() ? row.GetChild(0) : null;
            if (row != null)
            {
              this.RVb = this.m9P(row);
              this.SVC = this.RVb;
            }
          }
          else
          {
            row = row.GetParent();
            if (row == null)
            {
              this.DH8();
            }
            else
            {
              this.vHo(row);
            }
          }
        }
      }
      // External data always gets Copy. Otherwise, Move is offered only if some parent was
      // accepted.
      if (external)
      {
        args.DropEffect = AxDragDropEffects.Copy;
      }
      else
      {
        args.DropEffect = flag ? AxDragDropEffects.Move : AxDragDropEffects.None;
      }
      this.IH7(previousTarget, previousRow, args.DropEffect);
    }

    /// <summary>
    /// Sets z2G from whether a drop is possible. It then refreshes the new target and parent
    /// strips, plus the previous ones when they changed, and skips repeats.
    /// </summary>
    private void IH7(int previousTarget, int previousRow, AxDragDropEffects effects)
    {
      this.z2G = effects != AxDragDropEffects.None;
      this.KHd(this.SVC);
      if (this.RVb != this.SVC)
      {
        this.KHd(this.RVb);
      }
      if (previousRow != this.RVb)
      {
        this.KHd(previousRow);
      }
      if (previousTarget != this.SVC)
      {
        this.KHd(previousTarget);
      }
    }

    /// <summary>
    /// Makes parent the drop parent. From SVC it scans forward to the last row that still belongs
    /// to parent by DHl: the first direct child without visible children, or a last child whose
    /// next row is no more than one level under parent. If no row matches, SVC is left as it was.
    /// </summary>
    private void vHo(ElementBase parent)
    {
      this.RVb = this.m9P(parent);
      if (this.RVb == this.SVC)
      {
        return;
      }
      for (int i = this.SVC; i < this.GH6(); i++)
      {
        ElementBase row = this.F91(i);
        if (!DHl(parent, row))
        {
          this.SVC = i - 1;
          return;
        }
        if (row.HasVisibleChildren())
        {
          continue;
        }
        if (row.Indent == parent.Indent + 1)
        {
          this.SVC = i;
          return;
        }
        if (row.GetIndex() == row.GetParent().GetChildCount() - 1)
        {
          ElementBase next;
          if (i < this.GH6() - 1)
          {
            next = this.F91(i + 1);
          }
          else
          {
            next = null;
          }
          if (next == null || next.Indent - parent.Indent <= 1)
          {
            this.SVC = i;
            return;
          }
        }
      }
    }

    /// <summary>
    /// Clears the parent and moves SVC to the row just before the next row that has no parent, or
    /// to the last row. Example: SVC 3, row 5 as the first root row after it, gives SVC 4.
    /// </summary>
    private void DH8()
    {
      this.RVb = -1;
      bool flag = false;
      for (int i = this.SVC + 1; i < this.GH6(); i++)
      {
        if (this.F91(i).GetParent() == null)
        {
          this.SVC = i - 1;
          flag = true;
          break;
        }
      }
      if (!flag)
      {
        this.SVC = this.GH6() - 1;
      }
    }

    private void KHd(int row)
    {
      // The strip width is the larger of the host width and this control's width, plus 2.
      global::Quaratia.SizeD bounds = Host.SCGZ();
      double width;
      if (bounds.Width > this.Width)
      {
        bounds = Host.SCGZ();
        width = bounds.Width;
      }
      else
      {
        width = this.Width;
      }
      width += 2.0;
      // Row -1 covers a strip at the very top, half an indicator high plus 2. Other negative rows,
      // rows past the end and rows without a cell are ignored.
      if (row == -1)
      {
        Host.qsFe(new gxqi.Qxqy(-1.0, -1.0, width, norratra.HtN.rvUB.Height / 2.0 + 2.0), this);
        return;
      }
      if (row < 0)
      {
        return;
      }
      if (row >= this.GH6())
      {
        return;
      }
      nQS.jQM cell = this.A9K(row);
      if (cell == null)
      {
        return;
      }
      // The strip starts half an indicator above the row. Example: V9c 100, indicator height 4 and
      // cell height 20 give top 98 and height 26.
      double top = this.V9c(row) - norratra.HtN.rvUB.Height / 2.0;
      double height = cell.Height + norratra.HtN.rvUB.Height + 2.0;
      Host.qsFe(new gxqi.Qxqy(-1.0, top, width, height), this);
    }

    /// <summary>
    /// Decides whether items may go under row, where null means the top level. This base version
    /// refuses everything, so without an override only external Copy drops take effect.
    /// </summary>
    public virtual bool BCR6(List<ElementBase> items, ElementBase row)
    {
      return false;
    }

    protected internal override void mCR4(pvQ.DragDropEventArgs args)
    {
      // With no drop row, this path refreshes row 0 and returns without resetting sVD or calling
      // the base.
      if (this.SVC < 0)
      {
        this.KHd(0);
        this.Invalidate(false, false);
        return;
      }
      if (this.sVD && this.ms71() && this.SVC >= 0)
      {
        this.KHd(this.SVC);
        this.SVC = -1;
      }
      this.sVD = false;
      base.mCR4(args);
    }

    protected override bool RedrawOnFocusChange
    {
      get { return false; }
    }

    public IEnumerable<ElementBase> AHH(ElementBase row)
    {
      return this.hVH.hyDC(row);
    }

    public IEnumerable<ElementBase> hHF(ElementBase row)
    {
      return this.hVH.lyDZ(row);
    }

    public bool gHV(ElementBase row)
    {
      return this.hVH.uyDI(row);
    }

    public bool yH2(ElementBase row)
    {
      return this.hVH.SyDl(row);
    }

    private void THf(bool value)
    {
      this.Ws7G(value);
    }

    private void RH5(bool value)
    {
      this.Ws7G(value);
    }

    private void wHe(bool value)
    {
      this.Ws7G(value);
    }

    private bool bHc(ElementBase row)
    {
      return this.s2x(row);
    }

    private bool EHN(ElementBase row)
    {
      return this.s2x(row);
    }

    /// <summary>
    /// Both members read the shared static UOF. mOz reports whether it is unset.
    /// </summary>
    internal static bool mOz()
    {
      return UOF == null;
    }

    internal static wQx X1s()
    {
      return UOF;
    }

    private partial class KeS : IList<ElementBase>, ICollection<ElementBase>, IEnumerable<ElementBase>, IEnumerable
    {
      /// <summary>
      /// RyDg switches on keeping wyDi, which maps each element to its position in ByDa.
      /// </summary>
      private bool YyDO()
      {
        return this.RyDg;
      }

      /// <summary>
      /// Turning indexing on rebuilds the whole map. Turning it off leaves the stale entries in
      /// place.
      /// </summary>
      public void DyDR(bool value)
      {
        this.RyDg = value;
        this.syDu();
      }

      private void syDu()
      {
        if (!this.YyDO())
        {
          return;
        }
        // With duplicate elements, the last position wins.
        for (int i = 0; i < this.ByDa.Count; i++)
        {
          this.wyDi[this.ByDa[i]] = i;
        }
      }

      /// <summary>
      /// Subtracts one from the stored index of each element from start onward, matching the shift
      /// after a removal ahead of them. Each of those elements must already be a key in wyDi.
      /// </summary>
      private void IyDq(int start)
      {
        if (!this.YyDO())
        {
          return;
        }
        for (int i = start; i < this.ByDa.Count; i++)
        {
          Dictionary<ElementBase, int> dictionary = this.wyDi;
          ElementBase key = this.ByDa[i];
          int value = dictionary[key];
          dictionary[key] = value - 1;
        }
      }

      /// <summary>
      /// Adds one to the stored index of each element after start, matching the shift after an
      /// insertion at start. The element at start itself is not touched, so its entry has to be set
      /// separately.
      /// </summary>
      private void TyD4(int start)
      {
        if (!this.YyDO())
        {
          return;
        }
        for (int i = start + 1; i < this.ByDa.Count; i++)
        {
          Dictionary<ElementBase, int> dictionary = this.wyDi;
          ElementBase key = this.ByDa[i];
          int value = dictionary[key];
          dictionary[key] = value + 1;
        }
      }

      private readonly List<ElementBase> ByDa;

      private readonly Dictionary<ElementBase, int> wyDi;

      private bool RyDg;

      /// <summary>
      /// A static instance shared by the whole type.
      /// </summary>
      internal static wQx.KeS cjz;
    }
  }
}
