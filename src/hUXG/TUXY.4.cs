/*
 * Implements column and row reordering, row creation, per-cell mouse handling, and width relayout
 * for a generic grid whose rows (wOMe) hold one cell per entry in the column list OUSm(). Rows are
 * built by dUXz and NUZx, inserted by GUXp, and then trigger a refresh through sUZc. That refresh
 * can be postponed while a TUZN scope is open, in which case the dUK5 and zUK4 flags record that
 * one is pending. Mouse handlers hooked by LUZV share the pressed flag AUKz and the toggle flag
 * eUK2 to choose between selecting a cell and calling qUui.
 */
using System;
using System.Collections.Generic;
using Quaratia.Platform;
using B12G;
using b14t;
using BAW8;
using eVaz;
using hOM0;
using Size2D = global::Geometry.Size2D;
using MV8j;
using nUd5;
using Quaratia.Constants;
using q1JU;
using FontServices;
using qUXb;
using rVaK;
using Prototype.Library.Core;
using WUWq;
using XOFN;
using YOL6;
using YVS5;

namespace hUXG
{
  public abstract partial class TUXY<kUX3> : GridDefinition where kUX3 : TOLR, EUXj
  {
    /// <summary>
    /// Each cell is detached with ALWB and reinserted at `to` in the header, optional footer and
    /// every row, so OUSm() and all cell lists keep the same column order.
    /// </summary>
    protected void TUX4(int from, int to)
    {
      YOFg header = this.lUKQ.mOFa(from);
      this.lUKQ.ALWB(header);
      this.lUKQ.jOFu(to, header, true);
      if (this.hLlA())
      {
        YOFg footer = this.qUKf.mOFa(from);
        this.qUKf.ALWB(footer);
        this.qUKf.jOFu(to, footer, true);
      }
      ColumnInfo column = this.OUSm()[from];
      this.OUSm().RemoveAt(from);
      this.OUSm().Insert(to, column);
      for (int rowIndex = 0; rowIndex < this.cUSV().gU6K(); ++rowIndex)
      {
        wOMe row = (wOMe) mVap.yVRs<YOFg>(this.cUSV(), rowIndex);
        YOFg cell = row.mOFa(from);
        row.ALWB(cell);
        row.jOFu(to, cell, true);
      }
      // Pulls the trailing header element off and appends it again, so it stays last after a
      // column has been moved to the end.
      if (this.aUSG())
      {
        YOFg last = mVap.Last<YOFg>(this.lUKQ);
        this.lUKQ.ALWB(last);
        this.lUKQ.vOFS(last, true);
      }
      // Only columns between the two positions change place, so only their Index values are
      // rewritten: moving 4 to 1 renumbers indexes 1 to 4.
      int first = Math.Min(from, to);
      int end = Math.Max(from, to);
      for (int index = first; index <= end; ++index)
        this.OUSm()[index].Index = index;
    }

    protected void NUX8(int from, int to)
    {
      YOFg content = this.cUSV().Content;
      YOFg child = content.mOFa(from);
      content.ALWB(child);
      content.jOFu(to, child, true);
    }

    /// <summary>
    /// Appends a row with one cell per string, in the order of the columns.
    /// </summary>
    public wOMe CUXJ(params string[] strings) => this.vUX2((IEnumerable<string>) strings);

    public wOMe vUX2(IEnumerable<string> a, bool b = false) => this.GUXp(a, this.cUSV().gU6K(), b);

    public wOMe GUXp(IEnumerable<string> a, int b, bool c = false)
    {
      // Builds the row first, so that its cells already exist when InsertItem places it at index
      // b.
      wOMe item = this.dUXz(a, c);
      this.cUSV().InsertItem(b, item);
      if (this.CUSA())
        this.UUZY();
      // Refreshes the layout now, or only marks it as pending when a TUZN scope is open.
      this.sUZc();
      return item;
    }

    private wOMe dUXz(IEnumerable<string> texts, bool useDerivedFont = false)
    {
      string[] array = mVap.eVCO<string>(texts);
      wOMe child = new wOMe(false, this.sLlg(), true, (IEnumerable<YOFg>) null);
      // All cells in the row share the height from OLKz, which is also passed to aUZg.
      double height = this.OLKz();
      for (int index = 0; index < array.Length; ++index)
        child.vOFS(this.NUZx(array[index], height, index, useDerivedFont), true);
      this.aUZg(height);
      return child;
    }

    protected YOFg NUZx(string text, double height, int columnIndex, bool useDerivedFont)
    {
      ColumnInfo column = this.OUSm()[columnIndex];
      // Entries beyond the length of OUSm() would make the indexer throw, so there must be at
      // least as many columns as texts.
      yUdP label = new yUdP("", null, AxStringAlignment.Near, AxStringAlignment.Center, ControlSize.Regular, true);
      label.UO9S(false);
      label.Text = text;
      label.BO9L(new Size2D(column.Width, height));
      label.Font = useDerivedFont ? this.OUSt().uAoD() : this.OUSt();
      label.Trimming = AxStringTrimming.EllipsisCharacter;
      // Columns flagged by XM8Z also keep the full text in XObJ, because the visible text may be
      // cut off with an ellipsis.
      if (column.XM8Z())
        ControlExtensions.SetValue<string>(label, YOFg.XObJ, text);
      if (this.CUSA())
        return this.oUZr(label);
      // The 10-unit left margin is added only to the first column, and only to labels that are not
      // wrapped in a cell.
      if (columnIndex == 0)
        label.KO99(new BoundingBox(10.0, 0.0, 0.0, 0.0));
      return label;
    }

    private vUEa.oUEl oUZr(yUdP label)
    {
      // The label shrinks by the padding size, so the wrapper, whose padding is nUK7, keeps the
      // column width.
      label.BO9L(label.PO9q() - TUXY<kUX3>.nUK7.Size);
      vUEa.oUEl cell = new vUEa.oUEl(LayoutAlignment.Fit, LayoutAlignment.Fit, default(BoundingBox));
      // The wrapper takes the larger of the label's height and yO9v().
      cell.Height = Math.Max(label.Height, label.yO9v());
      cell.VerticalAlignment = LayoutAlignment.Fit;
      cell.HorizontalAlignment = LayoutAlignment.Fit;
      cell.Content = label;
      cell.Visible = label.lO9a();
      cell.Padding = TUXY<kUX3>.nUK7;
      this.LUZV(cell);
      return cell;
    }

    /// <summary>
    /// The current child count of tUKW is passed to YLlO, and a non-null result is appended to
    /// tUKW.
    /// </summary>
    private void aUZg(double height)
    {
      YOFg footer = this.YLlO(height, this.tUKW.SOFl());
      if (footer != null)
        this.tUKW.vOFS(footer, true);
    }

    /// <summary>
    /// A missing header or footer counts as 0, and the footer counts only when hLlA() is true.
    /// </summary>
    public double iUSZ() => (this.lUKQ?.Height ?? 0.0) + (this.hLlA() ? this.qUKf?.Height ?? 0.0 : 0.0);

    private bool tUSu() => this.dUK5;

    private void xUSK(bool value) => this.dUK5 = value;

    private bool tUSa() => this.zUK4;

    private void lUSk(bool value) => this.zUK4 = value;

    /// <summary>
    /// Returns null when a scope is already open, so nested callers leave the outer scope in
    /// control; a new scope clears the pending flag.
    /// </summary>
    protected dVSP TUZN()
    {
      if (this.tUSu())
        return null;
      this.xUSK(true);
      this.lUSk(false);
      return new dVSP(new dVau(this.aUSx), null);
    }

    private void sUZc()
    {
      if (this.tUSu())
      {
        this.lUSk(true);
        return;
      }
      this.EO9n(this.TUKr());
    }

    private void LUZV(TOLR control)
    {
      // The cell's mouse-down, GOLJ and two further handlers are hooked here, so every wrapped
      // cell takes part in selection.
      control.MouseDown += new EventHandler<P1J1>(this.VUZy);
      control.pOTA(new EventHandler<P1J1>(this.eUZ1));
      control.GOLJ(new EventHandler<c14w>(this.nUZU));
      control.NOTg(new EventHandler<P1J1>(this.HUZI));
    }

    private void HUZI(object sender, P1J1 e)
    {
      if (!this.CO95() || !(sender is kUX3 item) || !this.LUS9())
        return;
      // Selection and the RUZb call run inside the mUZB scope, and only when the item is not
      // already the current one.
      if ((object) this.HUuA() != (object) item)
      {
        using (this.mUZB())
        {
          this.IUuM((YOFg) item);
          this.RUZb(new ValueTypes.ValuePair<int, int>(this.cUS2(), this.tUu1()));
        }
      }
      // Copies the item's current text into XObJ before jUlg is cleared and MUZD runs.
      ControlExtensions.SetValue<string>((object) item, YOFg.XObJ, ((YOFg) item).Text);
      this.jUlg = false;
      this.MUZD();
    }

    public void WUKN(EventHandler<P1J1> a) => this.kUK8.Add(a, true);

    public void HUKc(EventHandler<P1J1> a) => this.kUK8.Remove(a);

    public void qUKI(EventHandler<c14w> a) => this.QUKJ.Add(a, true);

    public void UUKy(EventHandler<c14w> a) => this.QUKJ.Remove(a);

    private bool vUSD() => this.eUK2;

    private void xUSC(bool value) => this.eUK2 = value;

    protected bool XUS6() => this.WUKp;

    protected void UUSP(bool value) => this.WUKp = value;

    public bool uUS4() => this.AUKz;

    public void BUS8(bool a) => this.AUKz = a;

    private void VUZy(object sender, P1J1 e)
    {
      if (!this.CO95())
        return;
      this.kUK8.Raise(sender, e);
      // External kUK8 handlers run first; a handled event, a right click, or a kUX3 sender while
      // LUS9 is false stops selection here.
      if (e.V1Jd() || e.J1JM() == AxMouseButtons.Right || !this.LUS9() && sender is kUX3)
        return;
      YOFg control = sender as YOFg;
      this.BUS8(true);
      // With DUSj true, Shift held and a current cell present, qUui is called for the clicked cell
      // instead of changing the selection.
      if (this.DUSj() && global::Quaratia.Constants.AxKeysExtensions.HasShiftKey(C123.O127().UL2D()) && this.HUuA() != null)
      {
        this.qUui(control);
        return;
      }
      this.UUSP(false);
      if ((object) control != (object) this.HUuA())
      {
        bool flag = control is kUX3;
        // Passing null to using is allowed, so the mUZB scope is opened only for kUX3 cells.
        using (flag ? this.mUZB() : (IDisposable) null)
        {
          // The second argument is true unless Control is held.
          this.JUZs(control, !global::Quaratia.Constants.AxKeysExtensions.HasControlKey(C123.O127().UL2D()));
          if (flag)
            this.RUZb(new ValueTypes.ValuePair<int, int>(this.cUS2(), this.tUu1()));
          this.xUSC(true);
          this.cUSV().Focus();
        }
      }
      else
        this.xUSC(!this.vUSD());
    }

    private void eUZ1(object sender, P1J1 e)
    {
      if (!this.CO95())
        return;
      // A left-button event while the pressed flag is set goes to qUui and leaves the flag set;
      // any other event clears it.
      if (this.uUS4() && e.J1JM() == AxMouseButtons.Left)
      {
        this.qUui((YOFg) sender);
        return;
      }
      this.BUS8(false);
    }

    private void nUZU(object sender, c14w e)
    {
      if (!this.CO95())
        return;
      this.QUKJ.Raise(sender, e);
      // Returns early when the event is handled, nothing is current, the toggle flag is set, or
      // YUlN holds tUu1().
      if (e.C14v() || this.HUuA() == null || this.vUSD() || this.YUlN.Contains(this.tUu1()))
        return;
      ValueTypes.ValuePair<int, int> cell = this.GUZi(sender as YOFg);
      if (cell.First == -1)
        return;
      ControlExtensions.SetValue<string>(this.HUuA(), YOFg.XObJ, this.AUuL());
      this.jUlg = false;
      this.MUZD();
    }

    /// <summary>
    /// Index of the last row, or -1 when the grid has no rows.
    /// </summary>
    protected int cUS2() => this.cUSV().gU6K() - 1;

    protected override void hL0V()
    {
      // Header widths are set only when the header has exactly one cell per column.
      if (this.lUKQ != null && this.lUKQ.SOFl() == this.OUSm().Count)
      {
        this.lUKQ.cOFv(true);
        for (int index = 0; index < this.OUSm().Count; ++index)
          this.lUKQ.mOFa(index).RO9Q(this.OUSm()[index].Width);
        this.lUKQ.rOFn();
      }
      foreach (wOMe row in this.Items)
      {
        row.cOFv(true);
        int count = this.OUSm().Count;
        // When aUSG() is true the last column is left out, matching the extra element that TUX4
        // keeps at the end.
        if (this.aUSG())
          --count;
        for (int index = 0; index < count; ++index)
        {
          double offset = 0.0;
          YOFg cell = row.mOFa(index);
          if (this.CUSA())
          {
            // In wrapped cells the label sits one level deeper; if that child is a panel, its
            // first child is sized, and a second child shifts the width by the negative of its
            // AO9o().
            cell = cell.mOFa(0);
            if (cell is wOMe panel)
            {
              cell = panel.mOFa(0);
              if (panel.SOFl() > 1)
                offset = -panel.mOFa(1).AO9o();
            }
          }
          double width = this.OUSm()[index].Width + offset;
          double padding = this.CUSA() ? TUXY<kUX3>.nUK7.Width : 0.0;
          // The wrapper padding is subtracted so the label fits: a 100-wide column with 4-wide
          // padding gives 96.
          cell.RO9Q(width - padding);
          if (this.OUSm()[index].XM8Z() && ControlExtensions.GetValue<string>(cell, YOFg.XObJ) == null)
            ControlExtensions.SetValue<string>(cell, YOFg.XObJ, ((yUdP) cell).Text);
        }
        row.rOFn();
      }
      this.COF6(false, false);
      base.hL0V();
    }

    public bool TUSz() => this.nUlx;

    public void RUux(bool a) => this.nUlx = a;

    public bool yUug() => this.FUlr;

    public void CUuN(bool a) => this.FUlr = a;

    /// <summary>
    /// Resets the FUlr flag, and when the control is not a label, uses its first child as the label
    /// if mVap.yV7Q reports true for control.mOsB().
    /// </summary>
    public override void kLzV(YOFg control, string value)
    {
      this.CUuN(false);
      yUdP label = control as yUdP;
      if (label == null)
      {
        label = mVap.yV7Q<YOFg>(control.mOsB()) ? control.mOFa(0) as yUdP : null;
        if (label != null)
          control = label;
      }
      FontSpec font = null;
      if (label != null)
      {
        font = label.Font;
        // The label uses the OUSt() font during the base call and gets its old font back
        // afterwards; a kUX3 control's own font replaces the saved one.
        label.Font = this.OUSt();
      }
      kUX3 item = control as kUX3;
      if (item != null)
        font = ((YOFg) item).Font;
      // When zUSB() is true and the chosen font is italic, the base call gets an empty string
      // instead of value.
      base.kLzV(control, this.zUSB() && font != null && font.Italic ? "" : value);
      if (label != null)
        label.Font = font;
      MU4H.IU49 icon = (MU4H.IU49) control.mOFa(control.SOFl() - 1);
      // The last child is centred vertically with Floor: a height of 24 and an icon of 15 give Y =
      // floor(4.5) = 4.
      icon.Y = Math.Floor((control.Height - icon.Height) / 2.0);
    }
  }
}
