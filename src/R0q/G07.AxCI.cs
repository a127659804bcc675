/*
 * Draws and drives the up/down arrow button inside the numeric box. A press in its upper half
 * steps the owner up by its step size, and a press in the lower half steps it down. One step
 * happens at once, then a timer keeps stepping on a schedule that speeds up until release. The
 * timer, delta, tick count and target are static, so all instances share one repeat.
 */
using UxuM = global::Quaratia.SizeD;
using GnV;
using Ix7j;
using LO1;
using QvZ;
using gxqi;
using vxqL = global::Geometry.Vector2D;

namespace R0q;

public partial class G07
{
  private class SpinButton : JnP
  {
    private readonly G07 owner;
    public global::Quaratia.RectD Insets;
    private static readonly jO5 repeatTimer;
    private static double repeatDelta;
    private static long tickCount;
    private static G07 target;

    public SpinButton(G07 owner)
    {
      VxDz.txDm.oWct5B();
      this.owner = owner;
    }

    private void StartRepeat(bool increase)
    {
      target = owner;
      var direction = increase ? 1 : -1;
      repeatDelta = direction * target.yvpj();
      StepTarget();
      tickCount = 1L;
      repeatTimer.Start();
    }

    private void StopRepeat()
    {
      repeatTimer.Stop();
      target?.XvjJ();
      target = null;
    }

    private static void OnRepeatTick(object sender, object e)
    {
      // Ticks 1 to 25 step only on multiples of 5, and ticks 26 to 50 step on even ticks and
      // multiples of 5. Every tick after 50 steps.
      if (tickCount > 50L || (tickCount > 25L && tickCount % 2L == 0L) || tickCount % 5L == 0L)
        StepTarget();
      tickCount++;
    }

    private static void StepTarget()
    {
      var delta = repeatDelta;
      // Shift is read at each step, so pressing it mid-repeat makes later steps ten times the
      // delta.
      if (AppRuntime.AppHost.IsShiftKeyDown)
        delta *= 10.0;
      target?.nCld(delta);
    }

    public void Draw(jx7C graphics)
    {
      graphics.tCym(norratra.HtN.avcn().ECib().Pm7S(), new Qxqy(this.Bounds.X + 1.0, this.Bounds.Y + 1.0, this.Bounds.Width - 1.0, this.Bounds.Height / 2.0 - 2.0));
      graphics.gCy3(norratra.HtN.avcn().ACeN().Pm7S(), rxAc.PathData.FromTriangle(new Qxqy(this.Bounds.X + 3.0, this.Bounds.Y + 3.0, Width - 5.0, Height / 2.0 - 7.0), 0.0, null));
      graphics.tCym(norratra.HtN.avcn().ECib().Pm7S(), new Qxqy(this.Bounds.X + 1.0, this.Bounds.Y + this.Bounds.Height / 2.0 + 2.0, this.Bounds.Width - 1.0, this.Bounds.Height / 2.0 - 2.0));
      graphics.gCy3(norratra.HtN.avcn().ACeN().Pm7S(), rxAc.PathData.FromTriangle(new Qxqy(this.Bounds.X + 3.0, this.Bounds.fWya() + 5.0, Width - 5.0, Height / 2.0 - 7.0), -180.0, null));
    }

    private bool IsInUpperHalf(vxqL point)
    {
      var area = ClientRectangle - new UxuM(0.0, Height / 2.0);
      return area.Contains(point);
    }

    public override void lCMn(Sv4 e)
    {
      SetFocused(true);
      // A press in the region IsInUpperHalf accepts gives a positive delta and steps up; a press
      // anywhere else steps down.
      StartRepeat(IsInUpperHalf(e.Location));
      base.lCMn(e);
    }

    public override void qC2J(Sv4 e)
    {
      SetFocused(false);
      StopRepeat();
      base.qC2J(e);
    }
  }
}
