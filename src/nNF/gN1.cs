/*
 * Edits a Position value through four toggle parts drawn as the top, bottom, left and right lines
 * of an 80 by 80 box, with a centered caption inside. The constructor builds and places the lines,
 * sends each line's click to OnLineClicked and adds the lines and caption to the content group.
 * sFr9 writes an incoming PropertyValue into the lines while a disposable scope holds isUpdating.
 * CFrD maps each line whose EYkM() is true to its Position flag. PFvW, zFvX and JFvA run per-line
 * pointer tests, resets and left-button drags.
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
using NrVy;
using N7s;
using OUX;
using P57;
using qreK;
using Qw3;
using sHu;
using sO9;
using sWC;
using Trex;
using XNt;
using xrnm;
using eCr;
using DfF;

#pragma warning disable CS0108 // Allow redefinition.
#pragma warning disable CS0436 // Allow type conflicts
#nullable enable
namespace nNF {

  public class gN1 : PropertyEditorControl {

    private readonly MWO topLine;
    private readonly MWO leftLine;
    private readonly MWO rightLine;
    private readonly MWO bottomLine;

    public gN1(PName name) : base(name) {
      eraw.uYtZJ6();
      this.Value = Position.All;
      this.SetName(name);

      MCy label;
      UIBase layout;

      // The outer control and the content group are both 80 by 80, so the line coordinates below
      // are the same in both.
      wrnp size = new wrnp(80, 80);
      this.LYL7(size);
      this.Size = size;
      this.uYkm(false);
      kwG container = new kwG();
      container.Size = new wrnp(80, 80);
      this.ContentGroup = container;
      MWO top = new MWO();
      top.JYke(true);
      top.OYdK(CustomDrawType.BorderHorizontalLine);
      top.uYkm(false);
      top.Toggle = true;
      // The horizontal lines are 70 long starting at x 5, so they span 5 to 75. They end where the
      // 5-wide vertical lines at x 0 and x 75 begin, which keeps them from overlapping at the
      // corners. The bottom line at y 75 spans 75 to 80.
      top.Size = new wrnp(70, 5);
      top.Location = new srxh(5.0, 0.0);
      this.topLine = top;
      this.topLine.eYmH(new System.EventHandler<H55>(this.OnLineClicked));
      MWO bottom = new MWO();
      bottom.JYke(true);
      bottom.OYdK(CustomDrawType.BorderHorizontalLine);
      bottom.uYkm(false);
      bottom.Toggle = true;
      bottom.Size = new wrnp(70, 5);
      bottom.Location = new srxh(5.0, 75.0);
      this.bottomLine = bottom;
      this.bottomLine.eYmH(new System.EventHandler<H55>(this.OnLineClicked));
      MWO left = new MWO();
      left.JYke(true);
      left.OYdK(CustomDrawType.BorderVerticalLine);
      left.uYkm(false);
      left.Toggle = true;
      left.Size = new wrnp(5, 80);
      left.Location = new srxh(0.0, 0.0);
      this.leftLine = left;
      this.leftLine.eYmH(new System.EventHandler<H55>(this.OnLineClicked));
      MWO right = new MWO();
      right.JYke(true);
      right.uYkm(false);
      right.OYdK(CustomDrawType.BorderVerticalLine);
      right.Toggle = true;
      right.Size = new wrnp(5, 80);
      right.Location = new srxh(75.0, 0.0);
      this.rightLine = right;
      this.rightLine.eYmH(new System.EventHandler<H55>(this.OnLineClicked));

      MCy caption = new MCy(nf1.i2JE(xraI.qESJ(31546)), null, AxStringAlignment.Center, AxStringAlignment.Center, ControlSize.Small, true);
      // The caption is 68 by 67 after subtracting 12 and 13 from the 80 by 80 group. It sits
      // centered in a layout that fills the whole group.
      caption.Size = this.ContentGroup.Size - new wrnp(12, 13);
      label = caption;
      UIBase captionLayout = new UIBase(LayoutAlignment.Center, LayoutAlignment.Center, default(prKz));
      captionLayout.Content = label;
      captionLayout.Size = this.ContentGroup.Size;
      layout = captionLayout;
      // The caption layout is added after the four lines.
      this.ContentGroup.LYU6(new kwG[] { this.leftLine, this.topLine, this.rightLine, this.bottomLine, layout });
      this.tFvq(new System.EventHandler(this.OnContentChanged));
      this.TYoN(new System.EventHandler(this.tQj));
    }

    public override object CFrD() {
      // Starts from Position.None and ORs in one flag for each reported line. For example, with
      // the top and left lines reported the result is Top | Left, and with none it stays None.
      Position position = Position.None;
      if (this.topLine.EYkM())
        position |= Position.Top;
      if (this.bottomLine.EYkM())
        position |= Position.Bottom;
      if (this.leftLine.EYkM())
        position |= Position.Left;
      if (this.rightLine.EYkM())
        position |= Position.Right;
      return position;
    }

    /// <summary>
    /// Skipped while isUpdating is set, so values written by sFr9 do not count as edits. A real
    /// click clears Indeterminate, raises the value-changed event and calls WYUT on the content
    /// group.
    /// </summary>
    private void OnLineClicked(object sender, H55 e) {
      if (this.isUpdating)
        return;
      this.Indeterminate = false;
      valueChangedHandlers.Raise(this, System.EventArgs.Empty);
      this.ContentGroup.WYUT(false, false);
    }

    /// <summary>
    /// Only the left button is handled. The lines are tested top, bottom, left, right, and the
    /// first whose bounds contain the point gets ManualDrag. The early returns stop any later line
    /// from also starting a drag.
    /// </summary>
    protected override void JFvA(H55 e) {
      if (e.hqFc() != AxMouseButtons.Left)
        return;
      prxs bounds = this.topLine.xYLk();
      if (bounds.Contains(e.xqFg())) {
        this.topLine.ManualDrag();
        return;
      }
      bounds = this.bottomLine.xYLk();
      if (bounds.Contains(e.xqFg())) {
        this.bottomLine.ManualDrag();
        return;
      }
      bounds = this.leftLine.xYLk();
      if (bounds.Contains(e.xqFg())) {
        this.leftLine.ManualDrag();
        return;
      }
      bounds = this.rightLine.xYLk();
      if (bounds.Contains(e.xqFg()))
        this.rightLine.ManualDrag();
    }

    /// <summary>
    /// Each line's PYk5 gets its own bounds test against the event location, then the control calls
    /// WYUT once.
    /// </summary>
    public override void PFvW(C7v e) {
      this.topLine.PYk5(this.topLine.xYLk().Contains(e.Location));
      this.bottomLine.PYk5(this.bottomLine.xYLk().Contains(e.Location));
      this.leftLine.PYk5(this.leftLine.xYLk().Contains(e.Location));
      this.rightLine.PYk5(this.rightLine.xYLk().Contains(e.Location));
      this.WYUT(false, false);
    }

    /// <summary>
    /// Passes false to PYk5 on all four lines.
    /// </summary>
    public override void zFvX(System.EventArgs e) {
      this.topLine.PYk5(false);
      this.bottomLine.PYk5(false);
      this.leftLine.PYk5(false);
      this.rightLine.PYk5(false);
      this.WYUT(false, false);
    }

    public override void sFr9(PropertyValue state) {
      // The scope sets isUpdating for the duration so the lYka calls below do not run OnLineClicked as if
      // the user clicked; disposing it in finally applies the passed value even if the cast
      // throws.
      Disposal.DisposableAction scope = Disposal.DisposableAction.Set(new JHH<bool>(this.SetUpdating), this.isUpdating);
      try {
        // Indeterminate is set before the cast, so it changes even when the state is not a
        // GreV<Position> and the cast throws InvalidCastException.
        this.Indeterminate = state.Indeterminate;
        Position position = ((GreV<Position>)(object)state).Value;
        // Each line is set from the same value through its own i5Q call.
        if (this.topLine != null)
          this.topLine.lYka(i5Q.VqRU(position));
        if (this.bottomLine != null)
          this.bottomLine.lYka(i5Q.JqRo(position));
        if (this.leftLine != null)
          this.leftLine.lYka(i5Q.wqR9(position));
        if (this.rightLine != null)
          this.rightLine.lYka(i5Q.YqRL(position));
        // Raised once per applied state, while isUpdating is still set.
        valueChangedHandlers.Raise(this, System.EventArgs.Empty);
      } finally {
        if (scope != null)
          ((IDisposable) scope).Dispose();
      }
    }

    /// <summary>
    /// Registered through TYoN in the constructor, and passes yYLP() on to the content group's
    /// VYLW.
    /// </summary>
    protected void tQj(object sender, System.EventArgs e) {
      this.ContentGroup.VYLW(this.yYLP());
    }

    public override void OnPaint(v7P e) {
      this.ContentGroup.OnPaint(e);
    }

    /// <summary>
    /// Setter that the disposable scope in sFr9 uses to write isUpdating.
    /// </summary>
    private void SetUpdating(bool updating) {
      this.isUpdating = updating;
    }

  }

}
