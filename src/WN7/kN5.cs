/*
 * Edits a Position value through four toggle parts drawn as the corners of a 20 by 20 control. The
 * constructor builds the parts, sends each part's click to OnCornerClicked and adds the parts to
 * the content group. sFr9 pushes an incoming PropertyValue into the parts while a disposable scope
 * holds isUpdating. CFrD reads the parts back into a Position by OR-ing one flag for each part
 * whose EYkM() is true. PFvW and zFvX feed pointer tests, or false, to each part's PYk5, and JFvA
 * sends a left-button press to ManualDrag on the first part whose bounds hold the point.
 */
using System;
using Quaratia.Constants;
using Quaratia.Platform;
using Quaratia.Platform.WindowlessControls;
using DrxM;
using irxv;
using fraD;
using K7T;
using l50;
using Lraj;
using N7s;
using OUX;
using P57;
using qreK;
using Qw3;
using sHu;
using sWC;
using Trex;
using XNt;
using xrnm;
using DfF;

#pragma warning disable CS0108 // Allow redefinition.
#pragma warning disable CS0436 // Allow type conflicts
#nullable enable
namespace WN7 {

  public class kN5 : PropertyEditorControl {

    private readonly MWO topLeftCorner;
    private readonly MWO bottomLeftCorner;
    private readonly MWO topRightCorner;
    private readonly MWO bottomRightCorner;
    /// <summary>
    /// Side length of every corner part, set once here to 6 and used for all four sizes.
    /// </summary>
    private double cornerSize;

    public kN5(PName name) : base(name) {
      eraw.uYtZJ6();
      this.cornerSize = 6.0;
      // Starts as Position.All until sFr9 applies a state.
      this.Value = Position.All;
      this.SetName(name);
      this.uYkm(false);
      this.ToolTip = nf1.i2JE(xraI.qESJ(31630));
      // The outer size is 20 by 20 while the content group is 14 by 14. A corner placed at 14 with
      // side 6 spans 14 to 20, so the right and bottom parts reach the outer edge.
      wrnp size = new wrnp(20, 20);
      this.LYL7(size);
      this.Size = size;
      kwG container = new kwG();
      container.Size = new wrnp(14, 14);
      this.ContentGroup = container;
      MWO topLeft = new MWO();
      topLeft.JYke(true);
      topLeft.OYdK(CustomDrawType.Corner_TopLeft);
      topLeft.uYkm(false);
      topLeft.Toggle = true;
      topLeft.Size = new wrnp(this.cornerSize, this.cornerSize);
      topLeft.Location = new srxh(0.0, 0.0);
      this.topLeftCorner = topLeft;
      // All four parts share this handler, so a click on any corner raises the same change
      // notification.
      this.topLeftCorner.eYmH(new System.EventHandler<H55>(this.OnCornerClicked));
      MWO bottomLeft = new MWO();
      bottomLeft.JYke(true);
      bottomLeft.OYdK(CustomDrawType.Corner_BottomLeft);
      bottomLeft.uYkm(false);
      bottomLeft.Toggle = true;
      bottomLeft.Size = new wrnp(this.cornerSize, this.cornerSize);
      bottomLeft.Location = new srxh(0.0, 14.0);
      this.bottomLeftCorner = bottomLeft;
      this.bottomLeftCorner.eYmH(new System.EventHandler<H55>(this.OnCornerClicked));
      MWO topRight = new MWO();
      topRight.JYke(true);
      topRight.OYdK(CustomDrawType.Corner_TopRight);
      topRight.uYkm(false);
      topRight.Toggle = true;
      topRight.Size = new wrnp(this.cornerSize, this.cornerSize);
      topRight.Location = new srxh(14.0, 0.0);
      this.topRightCorner = topRight;
      this.topRightCorner.eYmH(new System.EventHandler<H55>(this.OnCornerClicked));
      MWO bottomRight = new MWO();
      bottomRight.JYke(true);
      bottomRight.OYdK(CustomDrawType.Corner_BottomRight);
      bottomRight.uYkm(false);
      bottomRight.Toggle = true;
      bottomRight.Size = new wrnp(this.cornerSize, this.cornerSize);
      bottomRight.Location = new srxh(14.0, 14.0);
      this.bottomRightCorner = bottomRight;
      this.bottomRightCorner.eYmH(new System.EventHandler<H55>(this.OnCornerClicked));
      // The content group holds all four parts, and OnPaint only forwards to it, so a part left
      // out of this array would not be drawn.
      this.ContentGroup.LYU6(new kwG[] { this.topLeftCorner, this.bottomLeftCorner, this.topRightCorner, this.bottomRightCorner });
      this.tFvq(new System.EventHandler(this.OnContentChanged));
      this.TYoN(new System.EventHandler(this.sQY));
    }

    /// <summary>
    /// Each part gets its own bounds test against the event location, independent of the others,
    /// followed by one WYUT call on the control.
    /// </summary>
    public override void PFvW(C7v e) {
      this.topLeftCorner.PYk5(this.topLeftCorner.xYLk().Contains(e.Location));
      this.topRightCorner.PYk5(this.topRightCorner.xYLk().Contains(e.Location));
      this.bottomLeftCorner.PYk5(this.bottomLeftCorner.xYLk().Contains(e.Location));
      this.bottomRightCorner.PYk5(this.bottomRightCorner.xYLk().Contains(e.Location));
      this.WYUT(false, false);
    }

    /// <summary>
    /// Passes false to PYk5 on all four parts.
    /// </summary>
    public override void zFvX(System.EventArgs e) {
      this.topLeftCorner.PYk5(false);
      this.topRightCorner.PYk5(false);
      this.bottomLeftCorner.PYk5(false);
      this.bottomRightCorner.PYk5(false);
      this.WYUT(false, false);
    }

    /// <summary>
    /// Ignored while isUpdating is set, so changes applied by sFr9 are not taken as edits.
    /// Otherwise the click clears Indeterminate because the value is now definite, raises the
    /// value-changed event and calls WYUT on the content group.
    /// </summary>
    private void OnCornerClicked(object sender, H55 e) {
      if (this.isUpdating)
        return;
      this.Indeterminate = false;
      valueChangedHandlers.Raise(this, System.EventArgs.Empty);
      this.ContentGroup.WYUT(false, false);
    }

    public override void OnPaint(v7P e) {
      this.ContentGroup.OnPaint(e);
    }

    protected void sQY(object sender, System.EventArgs e) {
      this.ContentGroup.VYLW(this.yYLP());
    }

    /// <summary>
    /// Only a left-button press is handled. The checks run top-left, top-right, bottom-left,
    /// bottom-right, and the first part whose bounds contain the point gets ManualDrag. Each return
    /// stops a point on a shared edge from also reaching a later part.
    /// </summary>
    protected override void JFvA(H55 e) {
      if (e.hqFc() != AxMouseButtons.Left)
        return;
      prxs bounds = this.topLeftCorner.xYLk();
      if (bounds.Contains(e.xqFg())) {
        this.topLeftCorner.ManualDrag();
        return;
      }
      bounds = this.topRightCorner.xYLk();
      if (bounds.Contains(e.xqFg())) {
        this.topRightCorner.ManualDrag();
        return;
      }
      bounds = this.bottomLeftCorner.xYLk();
      if (bounds.Contains(e.xqFg())) {
        this.bottomLeftCorner.ManualDrag();
        return;
      }
      bounds = this.bottomRightCorner.xYLk();
      if (bounds.Contains(e.xqFg()))
        this.bottomRightCorner.ManualDrag();
    }

    public override void sFr9(PropertyValue state) {
      // isUpdating is set for the scope so lYka below does not count as user clicks; the finally restores
      // it even if the cast throws.
      Disposal.DisposableAction scope = Disposal.DisposableAction.Set(new JHH<bool>(this.SetUpdating), this.isUpdating);
      try {
        // Indeterminate is copied before the cast, so it still changes when the state is not a
        // GreV<Position> and the cast throws InvalidCastException.
        this.Indeterminate = state.Indeterminate;
        Position position = ((GreV<Position>)(object)state).Value;
        // Each corner is set from the same value through its own i5Q call.
        if (this.topLeftCorner != null)
          this.topLeftCorner.lYka(i5Q.OqRH(position));
        if (this.bottomLeftCorner != null)
          this.bottomLeftCorner.lYka(i5Q.pqRp(position));
        if (this.topRightCorner != null)
          this.topRightCorner.lYka(i5Q.AqRV(position));
        if (this.bottomRightCorner != null)
          this.bottomRightCorner.lYka(i5Q.CqRD(position));
        valueChangedHandlers.Raise(this, System.EventArgs.Empty);
      } finally {
        if (scope != null)
          ((IDisposable) scope).Dispose();
      }
    }

    public override object CFrD() {
      // Starts from Position.None, so when EYkM() reports no part the result is None. Each
      // reported part adds its flag by bitwise OR, so the order of the checks does not change the
      // result.
      Position position = Position.None;
      if (this.topLeftCorner.EYkM())
        position |= i5Q.hq33();
      if (this.bottomLeftCorner.EYkM())
        position |= i5Q.Lq3y();
      if (this.topRightCorner.EYkM())
        position |= i5Q.pq3S();
      if (this.bottomRightCorner.EYkM())
        position |= i5Q.Rq34();
      return position;
    }

    /// <summary>
    /// Setter that the disposable scope in sFr9 uses to write isUpdating.
    /// </summary>
    private void SetUpdating(bool updating) {
      this.isUpdating = updating;
    }

  }

}
