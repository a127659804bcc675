/*
 * Implements a resizable, sortable header cell for a grid of KUlH columns. On mouse move near its
 * right edge it swaps in the shared kUle cursor; mouse down with that cursor starts a drag. Later
 * moves apply the horizontal delta to the matching column in the grid, and mouse up ends the drag
 * and raises the resized handlers. The other click path, GL0S, sorts the grid by this column's
 * index. OnPaint draws the header from the current state, then raises the oUll handlers.
 */
namespace YUlT {
  using System;
  using System.Collections.Generic;
  using hUXG;
  using lIy9;
  using qUXb;
  using f1JK;
  using dAPE = global::Quaratia.Geometry.Vector2D;
  using oOIL;
  using pIyO;
  using BMwZ;

  public class KUlH: oOIL.zOIq, qUXb.EUXj {
    #region Значения

  /// <summary>
  /// One shared cursor instance, so the code checks for the resize cursor by reference equality
  /// rather than by value.
  /// </summary>
  protected static readonly BMwZ.mMwX kUle = BMwZ.mMwX.CMwp();

    #endregion

    #region Поля

  private bool isResizing;

  private global::Quaratia.Geometry.Vector2D lastLocation;

  private hUXG.TUXY<KUlH> grid;

  private double minimumWidth;

  private bool isResizable;

  private bool isUpdating;

  /// <summary>
  /// Raised only from zLWM, once per finished drag, not on each width change.
  /// </summary>
  private readonly pIyO.SimpleWeakEvent resizedHandlers = new pIyO.SimpleWeakEvent();

    #endregion

    #region События

  /// <summary>
  /// Raised in OnPaint after the header itself is drawn, so handlers paint on top of it.
  /// </summary>
  protected readonly lIy9.WeakEvent<f1JK.i1Ju> oUll = new lIy9.WeakEvent<f1JK.i1Ju>();

    #endregion

    private double drawOffset;

    #region Конструкторы

  public KUlH() {
    this.SLzr(true);
    this.jLpz(false);
    this.wUld(0);
    this.AO1V(false);
  }

    #endregion

    #region Свойства

  public bool uUlb() {
    return this.isResizing;
  }

  private void SetResizing(bool a) {
    this.isResizing = a;
  }

  public hUXG.TUXY<KUlH> BUlY() {
    return this.grid;
  }

  public void rUl3(hUXG.TUXY<KUlH> a) {
    this.grid = a;
  }

  protected bool xUlE() {
    return this.BUlY().LUS9() && this.CO95();
  }

  public int vLzc() {
    return this.vO9I().vOFK(this);
  }

  public void jLpz(bool a) {
    this.rOym(a);
    this.NOyQ(a);
  }

  public double bUlt() {
    return this.minimumWidth;
  }

  public void wUld(double a) {
    this.minimumWidth = a;
  }

  public bool TLzx() {
    return this.isResizable;
  }

  public void SLzr(bool a) {
    this.isResizable = a;
  }

    #endregion

    #region Методы

  public override void TL0C(q1JU.P1J1 a) {
    if (!this.CO95()) {
      return;
    }

    // isUpdating stops a nested call, made while the grid applies the change, from applying the
    // same delta a second time.
    if (this.uUlb() && !this.isUpdating) {
      this.isUpdating = true;
      var list = eVaz.mVap.lVD1(this.BUlY().Columns);
      var location = a.Location;
      // lastLocation moves only when the rounded delta is nonzero, so small moves add up instead
      // of being lost.
      double width = System.Math.Round(location.X - this.lastLocation.X);
      hUXG.TUXY<KUlH>.ColumnInfo column = list[this.vLzc()];
      // Keeps the column at or above the minimum. Example: width 80, minimum 20, drag of -63
      // becomes max(-63, -60) = -60, leaving width 20.
      width = System.Math.Max(width, -column.Width + this.bUlt());
      if (width != 0d) {
        column.Width = column.Width + width;
        // The state from bUSe is taken before Columns is replaced and is restored by fUS0 after
        // aUXD shifts by the delta.
        var state = this.BUlY().bUSe();
        this.BUlY().Columns = list;
        this.BUlY().aUXD(column.Index, width, true);
        this.BUlY().fUS0(state);
        this.lastLocation = a.Location;
      }
      this.isUpdating = false;
    }

    if (this.TLzx()) {
      bool isResizeCursor = object.ReferenceEquals(this.Cursor, kUle);
      var location = a.Location;
      // The resize zone is the last 5 units: with Width 100, X 96 qualifies and X 95 does not.
      bool nearEdge = location.X + 5d > this.Width;
      if (nearEdge != isResizeCursor) {
        this.Cursor = nearEdge ? kUle : BMwZ.mMwX.Default;
        this.COF6(false, false);
      }
    }

    if (!this.uUlb()) {
      base.TL0C(a);
    }
  }

  public override void DL04(q1JU.P1J1 a) {
    if (!this.CO95()) {
      return;
    }

    // Only a press while the resize cursor is showing starts a drag; any other press goes to the
    // base handler.
    if (object.ReferenceEquals(this.Cursor, kUle)) {
      this.SetResizing(true);
      this.lastLocation = a.Location;
      this.iOs5(true);
    } else {
      base.DL04(a);
    }
  }

  public override void zLWM(q1JU.P1J1 a) {
    if (!this.CO95()) {
      return;
    }

    if (this.uUlb()) {
      this.SetResizing(false);
      this.iOs5(false);
      this.RaiseResized();
    } else {
      base.zLWM(a);
    }
  }

  public void sLzg(System.EventHandler a) {
    this.resizedHandlers.Add(a, true);
  }

  public void zLzN(System.EventHandler a) {
    this.resizedHandlers.Remove(a);
  }

  private void RaiseResized() {
    this.resizedHandlers.Raise(this, System.EventArgs.Empty);
  }

  protected override void GL0S(b14t.c14w a) {
    if (!this.CO95()) {
      return;
    }

    // Because CO95() is already true here, the sort runs exactly when the grid's LUS9() is false.
    if (!this.xUlE()) {
      this.BUlY().Sort(this.vLzc());
    }
    base.GL0S(a);
  }

  public void gUlf(System.EventHandler<f1JK.i1Ju> a) {
    this.oUll.Add(a, true);
  }

  public void kUlv(System.EventHandler<f1JK.i1Ju> a) {
    this.oUll.Remove(a);
  }

  public double MUlh() {
    return this.drawOffset;
  }

  [System.Runtime.CompilerServices.SpecialName]
  public void UUlo(double a) {
    this.drawOffset = a;
  }

  public override void OnPaint(f1JK.i1Ju a) {
    xAkU.PAk1 graphics = a.a1Jl();
    Quaratia.Platform.ControlState state = Quaratia.Platform.ControlState.Normal;
    // While the resize cursor shows, the Captured and MouseOver looks are suppressed.
    if (this.kOsP() && !object.ReferenceEquals(this.Cursor, kUle)) {
      state = state | Quaratia.Platform.ControlState.Captured;
    }
    if (this.YOs7() && this.OOyo() && !object.ReferenceEquals(this.Cursor, kUle)) {
      state = state | Quaratia.Platform.ControlState.MouseOver;
    }
    if (!this.CO95()) {
      state = state | Quaratia.Platform.ControlState.Disabled;
    }

    global::Geometry.Rect bounds = this.wO9U();
    AUV7.yUVk info = new AUV7.yUVk();
    info.CUIN(bounds.lA5l(0));
    info.sUV4(Quaratia.Platform.ControlContext.Form);
    info.UUV2(Quaratia.Platform.ControlSize.Regular);
    info.oUVC(Quaratia.Platform.ControlType.GridHeader);
    info.FUIq(false);
    info.State = state;
    info.Text = this.Text;
    info.UUIx(this.Font.HAQ1());
    // The background colour is passed only when it differs from KABK.fABu.QAY8(); otherwise null
    // goes to the renderer.
    info.kUII(this.BackgroundColor != KABK.fABu.QAY8() ? this.pOHq() : null);
    gUig.yUir.cUBF(graphics, info, false, false, this.vLzc() > 0, this.MUlh());

    this.oUll.Raise(this, a);
    global::Prototype.Library.Core.ControlExtensions.Paint(this.mOsB(), a.a1Jl(), a.Q1Jk());
  }

  #endregion
  }
}
