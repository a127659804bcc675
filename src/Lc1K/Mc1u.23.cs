/*
 * Handles pointer, wheel and zoom input for the grid and drives edge auto-scrolling. A pointer
 * move (rcLu) stores the raw and converted location, lets KcLD set the scroll direction and start
 * or stop dcY2, then tries the handlers in turn and falls back to FcLZ to pick a cursor. Each call
 * of lcLl scrolls by a step from McLa, which grows with distance past the edge and with the count
 * of calls in a row, and moves the stored location by the same amount. Wheel input either zooms
 * through dcLz or scrolls by the delta divided by Zoom.
 */
using System;

namespace Lc1K {

  public partial class Mc1u : WUWq.GridDefinition {

    public void CcL0(BMwZ.mMwX newCursor) {
      Hcsj().SetCursor(newCursor, false);
    }

    public void EcLW() {
      Hcsj().ResetCursor();
    }

    public void JcLX() {
      Hcsj().HideToolTip();
    }

    public void jcbs(BMwZ.mMwX cursor) {
      HciR.Cursor = cursor;
      Hcsj().UpdateCursor();
    }

    /// <summary>
    /// Picks the cursor by priority and returns at the first match. When Client.hLeL() holds, it
    /// only sets lcY8 and leaves the cursor unchanged.
    /// </summary>
    void FcLZ() {
      if (!YOs7())
        return;

      if (Client.hLeL()) {
        lcY8 = true;
        return;
      }

      if (Diagram == null) {
        jcbs(BMwZ.mMwX.Default);
        return;
      }

      if (McTM().XLal()) {
        jcbs(McTM().kLky());
        return;
      }

      // The as cast binds tighter than ??, so only the result of lcOK is cast; dcjU() is used
      // whenever it is non-null.
      ecly.jclI currentNavigation = dcjU() ?? lcOK(fcbH()) as ecly.jclI;
      var navigationCursor = currentNavigation?.VLaW();
      if (navigationCursor != null && (Jc9d() || !currentNavigation.JLkd())) {
        jcbs(currentNavigation.VLaW());
        return;
      }

      if (ccq6(fcbH()) != null && Jc9d()) {
        jcbs(BMwZ.mMwX.Default);
        return;
      }

      jcbs(McTM().kLky());
    }

    void McLS(q1JU.P1J1 e, xAkU.PAk1 context) {
      McTM().eLao(this, e, context);
    }

    public global::Quaratia.Geometry.Vector2D fcbH() {
      return ecYJ;
    }

    void DcbT(global::Quaratia.Geometry.Vector2D location) {
      ecYJ = location;
    }

    /// <summary>
    /// Rounds midpoints away from zero, so (2.5, -2.5) becomes (3, -3).
    /// </summary>
    public global::Quaratia.Geometry.Vector2D gcbb() {
      return fcbH().Round(0, MidpointRounding.AwayFromZero);
    }

    /// <summary>
    /// The context is disposed in finally on every path, but the early returns after lcsk() or
    /// rcsP() skip both the handler chain and WcU2.
    /// </summary>
    void rcLu(object sender, q1JU.P1J1 e) {
      if (Diagram == null || !Gc9f())
        return;

      var context = JcOo(true);
      try {

        dcYf = e.Location;

        // dcYf keeps the raw event location for the viewport edge tests in KcLD, while the
        // converted location feeds fcbH() and the cursor lookups.
        DcbT(eAZd.PAZt.cASV(dcYf, context));

        if (lcsk())
          return;

        if (rcsP())
          return;

        KcLD();
        bool handled = false;
        if (!McTM().XLal()) {
          if (rcjM()) {
            ncLd(e);
          } else {
            // Each handler runs only if the ones before it returned false, and FcLZ sets the
            // cursor only when none of them handled the move.
            handled = lcLG(e, context);
            if (!handled)
              handled = AcLw(e, context);

            if (!handled)
              handled = DcLm(e);

            if (!handled)
              FcLZ();

            ScLt();
          }
        }

        if (!handled)
          McLS(e, context);

      } finally {
        context?.Dispose();
      }

      WcU2();
    }

    void jcLK(object sender, EventArgs e) {
      foreach (var item in Eci8)
        item.mLa7();
      WcU2();
    }

    /// <summary>
    /// When jcLC() reports that no mode needs auto-scroll, it has already reset all scroll state.
    /// Otherwise each counter grows on every call while its edge flag is set and its direction is
    /// nonzero, and falls back to zero as soon as either fails.
    /// </summary>
    void lcLl(object sender, EventArgs e) {
      if (jcLC())
        return;

      if (Pc3r && VcYz != 0)
        Xc3g++;
      else
        Xc3g = 0;

      if (uc3N && jc3x != 0)
        uc3c++;
      else
        uc3c = 0;

      var width = McLa(VcYz, Xc3g);
      var height = McLa(jc3x, uc3c);

      ScrollLocation = ScrollLocation + new global::Quaratia.Geometry.Vector2D(width, height);
      WcU2();
      // Moves the stored location by the same step as the scroll, so it stays over the same
      // content under a still pointer.
      DcbT(fcbH() + new global::Quaratia.Geometry.Vector2D(width, height));
    }

    /// <summary>
    /// With the values ScLk and TcL7 produce, the table index runs from 0 to 8; the sign of
    /// distance sets the sign of the step.
    /// </summary>
    static double McLa(int distance, int upCount) {
      double d;
      d = GcYp[Math.Abs(distance) + TcL7(upCount)];
      if (distance >= 0)
        return d;

      return -d;
    }

    /// <summary>
    /// Maps how far min lies outside [off1, off2] to a step of 0 to 4, negative when it lies before
    /// off1. With off1 = 100 and min = 70, num is 30, giving -3.
    /// </summary>
    static int ScLk(double off1, double off2, double min) {
      double num;
      if (min < off1)
        num = off1 - min;
      else if (min > off2)
        num = min - off2;
      else
        num = 0d;

      int result;
      if (num > 50)
        result = 4;
      else if (num > 20)
        result = 3;
      else if (num > 10)
        result = 2;
      else if (num > 0)
        result = 1;
      else
        result = 0;

      if (min < off1)
        return -result;

      return result;
    }

    /// <summary>
    /// Buckets the count of calls in a row, so a value of 60 adds 3 to the table index.
    /// </summary>
    static int TcL7(int upCount) {
      if (upCount > 100)
        return 4;
      else if (upCount > 50)
        return 3;
      else if (upCount > 20)
        return 2;
      else if (upCount > 0)
        return 1;
      else
        return 0;
    }

    public void KcLD() {
      var viewport = Hcsj().ViewportBounds;
      var screenMouseLocationlx = dcYf;

      // While rcjM() or dcsK() holds, only a pointer outside the viewport starts scrolling, with
      // the edge flags taken from the bounds given by NLpi within a tolerance of 2.
      if ((rcjM() || dcsK()) && !viewport.Contains(screenMouseLocationlx)) {
        VcYz = ScLk(viewport.Left, viewport.Right, screenMouseLocationlx.X);
        jc3x = ScLk(viewport.Top, viewport.Bottom, screenMouseLocationlx.Y);
        var mappedLocation = HciR.uOFt(screenMouseLocationlx);
        var mappedBounds = B12G.C123.O127().NLpi(mappedLocation);
        Pc3r = hcL6(mappedBounds.Left, mappedBounds.Right, mappedLocation.X, 2d);
        uc3N = hcL6(mappedBounds.Top, mappedBounds.Bottom, mappedLocation.Y, 2d);
        dcY2.Start();
        return;
      }

      if (!rcsP() && !lcsk() && !JcwA.mcwO.RVTZ.sVjj()) {
        dcY2.Stop();
        return;
      }

      // For the other modes the test uses viewport51 instead, and the edge flags use the full
      // viewport with a tolerance of 5.
      var viewport51 = viewport - 51d;

      screenMouseLocationlx = FcTJ();

      if (JcwA.mcwO.RVTZ.sVjj())
        screenMouseLocationlx = dcYf;

      if (viewport51.Contains(screenMouseLocationlx)) {
        YcYb = false;
        dcY2.Stop();
        return;
      }

      VcYz = ScLk(viewport51.Left, viewport51.Right, screenMouseLocationlx.X);
      jc3x = ScLk(viewport51.Top, viewport51.Bottom, screenMouseLocationlx.Y);
      Pc3r = hcL6(viewport.Left, viewport.Right, screenMouseLocationlx.X, 5d);
      uc3N = hcL6(viewport.Top, viewport.Bottom, screenMouseLocationlx.Y, 5d);

      // Only positive steps of 4 are checked here; a step of 4 on either axis clears YcYb so that
      // dcY2 starts.
      if (lcsk() && (VcYz >= 4 || jc3x >= 4))
        YcYb = false;

      if (!YcYb)
        dcY2.Start();
    }

    bool jcLC() {
      if (rcjM())
        return false;

      if (dcsK())
        return false;

      if (rcsP())
        return false;

      if (lcsk())
        return false;

      if (JcwA.mcwO.RVTZ.sVjj())
        return false;

      LcLR();
      return true;
    }

    void LcLR() {
      dcY2.Stop();
      VcYz = 0;
      jc3x = 0;
      Pc3r = false;
      Xc3g = 0;
      uc3N = false;
      uc3c = 0;
    }

    /// <summary>
    /// Returns true when middlePos is at most the width past startPos, which includes any point
    /// before it, or at most the width short of min. With 0, 100 and width 2: 1 and 99 give true,
    /// 50 gives false.
    /// </summary>
    static bool hcL6(double startPos, double min, double middlePos, double aRoundedBoundWidth = 2d) {
      var middlePosMinusStartPos = middlePos - startPos;
      if (middlePosMinusStartPos <= aRoundedBoundWidth)
        return true;
      return min - middlePos <= aRoundedBoundWidth;
    }

    void fcLP(object sender, q1JU.P1J1 e) {
      if (xciJ != null)
        e.b1Jm(xciJ.uLkX(e));

      if (e.V1Jd())
        return;

      // The zoom path returns before wc3V is updated, so it runs only when more than 200 has
      // passed since the last wheel event that scrolled.
      if (global::Quaratia.Constants.AxKeysExtensions.KeyCombination(B12G.C123.O127().UL2D(), B12G.C123.D1pg().BLJs()) || YcbB()) {
        if (e.T1JY() - wc3V > 200d) {
          int change;
          // A delta of 120 is a multiple of 120 and gives change 360, so dcLz gets 360 / 120 *
          // 0.05 = 0.15.
          if (global::Utilities.Numerics.NumericExtensions.IsNear(e.y1JH() % 120d, 0d, 1e-05))
            change = e.y1JH() * 3;
          else
            change = e.y1JH() * 5;
          // The center is kept only when zoom came from YcbB() without the key combination.
          bool keepCenter = !global::Quaratia.Constants.AxKeysExtensions.KeyCombination(B12G.C123.O127().UL2D(), B12G.C123.D1pg().BLJs());
          dcLz(change / 120d * 0.05, e.Location, keepCenter, true);
          e.b1Jm(true);
          return;
        }
      }

      wc3V = e.T1JY();

      double scrollLocationXChange;
      double scrollLocationYChange;

      scrollLocationXChange = e.d1Jj();
      scrollLocationYChange = e.y1JH();

      // With Shift held, the two axes swap, so vertical wheel motion scrolls sideways.
      if (global::Quaratia.Constants.AxKeysExtensions.HasShiftKey(B12G.C123.O127().UL2D())) {
        scrollLocationXChange = e.y1JH();
        scrollLocationYChange = e.d1Jj();
      }

      // Dividing by Zoom turns the wheel delta into view units, so the scroll distance on screen
      // does not depend on zoom.
      ScrollLocation = ScrollLocation - new global::Quaratia.Geometry.Vector2D(scrollLocationXChange, scrollLocationYChange) / Zoom;

      e.b1Jm(true);
    }

    /// <summary>
    /// Pages by the viewport height less a clamped overlap: 600 keeps 60 and scrolls 540, 100 keeps
    /// 20, and 2000 keeps 150. The same rule is used by ScL4, TcL8 and dcLJ, which always return
    /// true.
    /// </summary>
    public bool YcL5() {
      var WorkArea = Hcsj().ViewportSize;
      double heightChange = WorkArea.Height;

      ScrollLocation = ScrollLocation - new global::Quaratia.Geometry.Vector2D(0d, heightChange - global::Utilities.Numerics.NumericExtensions.Clamp(heightChange / 10d, 20d, 150d));
      return true;
    }

    public bool ScL4() {
      var WorkArea = Hcsj().ViewportSize;
      double heightChange = WorkArea.Height;

      ScrollLocation = ScrollLocation + new global::Quaratia.Geometry.Vector2D(0d, heightChange - global::Utilities.Numerics.NumericExtensions.Clamp(heightChange / 10d, 20d, 150d));
      return true;
    }

    public bool TcL8() {
      var WorkArea = Hcsj().ViewportSize;
      double widthChange = WorkArea.Width;

      ScrollLocation = ScrollLocation - new global::Quaratia.Geometry.Vector2D(widthChange - global::Utilities.Numerics.NumericExtensions.Clamp(widthChange / 10d, 20d, 150d), 0d);
      return true;
    }

    public bool dcLJ() {
      var WorkArea = Hcsj().ViewportSize;
      double widthChange = WorkArea.Width;

      ScrollLocation = ScrollLocation + new global::Quaratia.Geometry.Vector2D(widthChange - global::Utilities.Numerics.NumericExtensions.Clamp(widthChange / 10d, 20d, 150d), 0d);
      return true;
    }

    public void kcL2() {
      WcU2();
    }

    public bool YcbB() {
      return pc3A;
    }

    void tcbY(bool value) {
      pc3A = value;
    }

    void zcLp(object sender, q1JU.P1J1 e) {
      // Unlike the wheel path, the gesture supplies its own keep-center flag and passes false as
      // the last argument.
      dcLz(e.o1JG(), e.Location, e.l1Jw(), false);
      e.b1Jm(true);
    }
  }
}
