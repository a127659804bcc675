/*
 * Static routines that paint parts of controls onto a drawing target. Each casts its object
 * arguments to xAkU.PAk1 and AUV7.yUVk, reads the bounds from AUIg() and the State, and picks
 * brushes and colours from zUBD(). The button painters (cUBF, gUBs, IUB9) fill a border path only
 * under a state test, and the first two then draw the Text with PFgp. lUBH and wUBj wrap their
 * drawing in Save and XFg0 so that changes to the target stay local, and call DrawCheckMark or
 * DrawSelectionBackground only when a1PP(state) holds. tUBi paints a small triangle, and HUBB
 * paints a bar with a short mark on top.
 */
using Quaratia.Platform;
using Quaratia.Platform.Drawing;

namespace gUig {
  public abstract partial class yUir {
    public double OUGV() => 31.0;

    public double TUGy() => 26.0;

    public static double qUGA() => 0.0;

    public double nUGU() => 0.0;

    /// <summary>
    /// Parameter c stops the full highlight, e adds a line between two offset corners, and f is the
    /// left text inset. The fill is drawn only under the state test below, and the text is drawn
    /// only when Text is non-empty, always with a disabled or primary colour chosen from
    /// n1P5(state).
    /// </summary>
    public static void cUBF(object a, object b, bool c = false, bool d = false, bool e = false, double f = 3.0) {
      global::Geometry.Rect bounds = ((AUV7.yUVk)b).AUIg();
      AAfl.ShapePath borderPath = AAfl.ShapePath.CreateRoundedRectangle(bounds + new global::Geometry.Rect(-1.0, 0.0, 2.0, 0.0), new System.Nullable<BAW8.BoundingBox>(new BAW8.BoundingBox(1.0)), Quaratia.Platform.BoxModel.BorderBox, 0.0);

      Quaratia.Platform.ControlState state = ((AUV7.yUVk)b).State;
      bool isEnabled = !global::Quaratia.Platform.PlatformEnumExtensions.n1P5(state);
      // singleHighlight holds when the control is enabled and exactly one of O1P6 and w1P8 is set.
      // fullHighlight needs both to be set and c to be false, so with both set and c true neither
      // flag holds.
      var singleHighlight = isEnabled && global::Quaratia.Platform.PlatformEnumExtensions.O1P6(state) && global::Quaratia.Platform.PlatformEnumExtensions.w1P8(state) is false
                || isEnabled && global::Quaratia.Platform.PlatformEnumExtensions.w1P8(state) && global::Quaratia.Platform.PlatformEnumExtensions.O1P6(state) is false;
      var fullHighlight = isEnabled
                && global::Quaratia.Platform.PlatformEnumExtensions.O1P6(state)
                && global::Quaratia.Platform.PlatformEnumExtensions.w1P8(state)
                && c is false;
      // A disabled control gets a brush derived from EL8O() through DUrS. An enabled one uses
      // XUIV() and falls back to a plain ColorBrush of EL8O() when that returns null.
      uABq.BrushBase fill = isEnabled is false
                ? zUBD().DUrS(zUBD().EL8O()).pABp()
                : ((AUV7.yUVk)b).XUIV() ?? new oABs.ColorBrush(zUBD().EL8O());
      // The background is painted when SUIF() is false, or when aUIb() is true and one of the
      // highlight flags holds. With SUIF() true and aUIb() false, nothing is filled.
      var shouldFill = ((AUV7.yUVk)b).SUIF() is false
                || ((AUV7.yUVk)b).aUIb() && (singleHighlight || fullHighlight);

      if (shouldFill) {
        ((xAkU.PAk1)a).QFgk(fill, borderPath);
        }

      // The line endpoints are moved one unit down from rFN8() and one unit up from SFN2(), and
      // the line is stroked with a 1.0 pen.
      if (e) {
        var area = ((AUV7.yUVk)b).AUIg();
        global::Quaratia.Geometry.Vector2D lineStart = area.rFN8() + new global::Quaratia.Geometry.Vector2D(0.0, 1.0);
        area = ((AUV7.yUVk)b).AUIg();
        global::Quaratia.Geometry.Vector2D lineEnd = area.SFN2() - new global::Quaratia.Geometry.Vector2D(0.0, 1.0);
        ((xAkU.PAk1)a).GFgX(zUBD().SoftContrastUiColor.VABz(1.0), lineStart, lineEnd);
        }

      // The fill and the optional line above are already drawn, so an empty label still leaves the
      // painted background.
      if (string.IsNullOrEmpty(((AUV7.yUVk)b).Text)) {
        return;
        }

      var font = new FontServices.FontSpec(
        Current.XUBP(),
        ((AUV7.yUVk)b).TUVJ()
        != ControlSize.Small
          ? Current.DUYg()
          : Current.DUYg()) {
        // Only the italic setting is copied from SUVz(); the family and size come from Current.
        Italic = ((AUV7.yUVk)b).SUVz().Italic
        };

      // The object initializer runs after the constructor, so the text ends up left-aligned,
      // vertically centred and trimmed with an ellipsis.
      var format = new EAnD.cAn7(
        AxStringAlignment.Near,
        AxStringAlignment.Near,
        AxStringTrimming.None,
        AxStringFormatFlags.None
          ) {
        HorizontalAlignment = AxStringAlignment.Near,
        VerticalAlignment = AxStringAlignment.Center,
        Trimming = AxStringTrimming.EllipsisCharacter
        };

      // The left edge moves by f, but the width always shrinks by 6.0. For bounds (10, 5, 100, 20)
      // and the default f of 3, the text box is (13, 5, 94, 20).
      var textBounds = new global::Geometry.Rect(bounds.Left + f,
        bounds.Top,
        bounds.Width - 6.0,
        bounds.Height);

      ((xAkU.PAk1)a).PFgp(((AUV7.yUVk)b).Text,
        font,
        isEnabled is false
          ? zUBD().DisabledTextColor.pABp()
          : zUBD().PrimaryTextColor.pABp(),
        textBounds,
        format);
      }

    /// <summary>
    /// Uses the same highlight and fill test as cUBF, but with a zero-radius path on the unadjusted
    /// bounds, a caller-supplied font in c and horizontally centred text. d plays the role of
    /// cUBF's c.
    /// </summary>
    public static void gUBs(object a, object b, object c,
      bool d = false,
      bool e = false,
      BAW8.BoundingBox f = default
      ) {
      global::Geometry.Rect bounds = ((AUV7.yUVk)b).AUIg();
      AAfl.ShapePath borderPath = AAfl.ShapePath.CreateRoundedRectangle(
        bounds,
        new System.Nullable<BAW8.BoundingBox>(BAW8.BoundingBox.Zero),
        Quaratia.Platform.BoxModel.BorderBox,
        0.0
        );
      Quaratia.Platform.ControlState state = ((AUV7.yUVk)b).State;
      bool isEnabled = !global::Quaratia.Platform.PlatformEnumExtensions.n1P5(state);
      bool singleHighlight = isEnabled
        && global::Quaratia.Platform.PlatformEnumExtensions.O1P6(state)
        && !global::Quaratia.Platform.PlatformEnumExtensions.w1P8(state)
          || isEnabled
          && global::Quaratia.Platform.PlatformEnumExtensions.w1P8(state)
          && !global::Quaratia.Platform.PlatformEnumExtensions.O1P6(state);
      bool fullHighlight = isEnabled
        && global::Quaratia.Platform.PlatformEnumExtensions.O1P6(state)
        && global::Quaratia.Platform.PlatformEnumExtensions.w1P8(state)
        && d is false;

      uABq.BrushBase fill;

      // The enabled fallback is RL8w() and the disabled brush comes from qL4B().
      if (isEnabled)
        fill = ((AUV7.yUVk)b).XUIV() ?? new oABs.ColorBrush(zUBD().RL8w());
      else
        fill = zUBD().qL4B().pABp();

      if (((AUV7.yUVk)b).SUIF() is false || ((AUV7.yUVk)b).aUIb() && (singleHighlight || fullHighlight)) {
        ((xAkU.PAk1)a).QFgk(fill, borderPath);
        }

      if (string.IsNullOrEmpty(((AUV7.yUVk)b).Text)) {
        return;
        }

      var format = new EAnD.cAn7(
        AxStringAlignment.Near,
        AxStringAlignment.Near,
        AxStringTrimming.None,
        AxStringFormatFlags.None
          )
        {
        HorizontalAlignment = AxStringAlignment.Center,
        VerticalAlignment = AxStringAlignment.Center,
        Trimming = AxStringTrimming.EllipsisCharacter
        };

      // The text box is the control bounds reduced by the box f, whose default is
      // default(BAW8.BoundingBox).
      global::Geometry.Rect textBounds = bounds - f;
      KABK.fABu textColor = isEnabled
        ? zUBD().TL83()
        : zUBD().DisabledTextColor;

      ((xAkU.PAk1)a).PFgp(((AUV7.yUVk)b).Text,
        (FontServices.FontSpec)c,
        textColor.pABp(),
        textBounds,
        format
        );
      }

    /// <summary>
    /// The fill test here uses O1P6 alone, with no w1P8 check. The line between SFN2() and WFNp(),
    /// moved up by one unit, is drawn in DL8d() whether or not the fill ran.
    /// </summary>
    public static void IUB9(object a, object b) {
      AAfl.ShapePath borderPath = AAfl.ShapePath.CreateRoundedRectangle(
        ((AUV7.yUVk)b).AUIg(),
        new System.Nullable<BAW8.BoundingBox>(BAW8.BoundingBox.Zero),
        Quaratia.Platform.BoxModel.BorderBox,
        0.0
        );

      Quaratia.Platform.ControlState state = ((AUV7.yUVk)b).State;
      bool isEnabled = !global::Quaratia.Platform.PlatformEnumExtensions.n1P5(state);
      bool isHighlighted =
        isEnabled
        && global::Quaratia.Platform.PlatformEnumExtensions.O1P6(state);
      // When XUIV() is null, the enabled fill falls back to ML8G().
      uABq.BrushBase fill = isEnabled
        ? ((AUV7.yUVk)b).XUIV() ?? zUBD().ML8G().pABp()
        : zUBD().qL4B().pABp();

      if (((AUV7.yUVk)b).SUIF() is false || ((AUV7.yUVk)b).aUIb() && isHighlighted) {
        ((xAkU.PAk1)a).QFgk(fill, borderPath);
        }

      KABK.fABu lineColor = zUBD().DL8d();
      ((xAkU.PAk1)a).GFgX(lineColor.VABz(1.0),
        ((AUV7.yUVk)b).AUIg().SFN2().Offset(0.0, -1.0),
        ((AUV7.yUVk)b).AUIg().WFNp().Offset(0.0, -1.0));
      }

    /// <summary>
    /// The target state is saved first and restored by XFg0 at the end. The shape is a path with
    /// radius 2.0 on the bounds adjusted by Rect(1, 1, -1, -1).
    /// </summary>
    public static void lUBH(object a, object b) {
      xAkA.tAkO savedState = ((xAkU.PAk1)a).Save();
      object bounds = ((AUV7.yUVk)b).AUIg()
                            + new global::Geometry.Rect(1.0, 1.0, -1.0, -1.0);
      AAfl.ShapePath borderPath = AAfl.ShapePath.CreateRoundedCornersRectangle(bounds,
                  2.0,
                  default(System.Nullable<BAW8.BoundingBox>),
                  Quaratia.Platform.BoxModel.BorderBox,
                  Quaratia.Platform.Position.All
                  );

      Quaratia.Platform.ControlState state = ((AUV7.yUVk)b).State;
      // The stroke is DUNA() when n1P5 is set. Otherwise it is eUNy() when a1PP or Y1PJ is set or
      // the context is WelcomeScreen, and yUNU() in all other cases.
      KABK.fABu strokeColor =
        global::Quaratia.Platform.PlatformEnumExtensions.n1P5(state)
          ? zUBD().DUNA()
          : global::Quaratia.Platform.PlatformEnumExtensions.a1PP(state) || global::Quaratia.Platform.PlatformEnumExtensions.Y1PJ(state) || ((AUV7.yUVk)b).sUV5() == Quaratia.Platform.ControlContext.WelcomeScreen
              ? zUBD().eUNy()
              : zUBD().yUNU();

      var pen = new AxShape.AxLinePen(strokeColor, 1.0);

      // Without a1PP the fill is the welcome-screen background or TRANSPARENT_COLOR. With a1PP it
      // is DUNA() or eUNy(), chosen by n1P5.
      KABK.fABu fillColor =
        !global::Quaratia.Platform.PlatformEnumExtensions.a1PP(state)
          ? (((AUV7.yUVk)b).sUV5() == Quaratia.Platform.ControlContext.WelcomeScreen
              ? zUBD().WelcomeScreenBackgroundColor
              : zUBD().TRANSPARENT_COLOR)
          : global::Quaratia.Platform.PlatformEnumExtensions.n1P5(state)
              ? zUBD().DUNA()
              : zUBD().eUNy();

      var fill = fillColor.pABp();

      ((xAkU.PAk1)a).QFgk(fill, borderPath);
      ((xAkU.PAk1)a).nFgu(pen, borderPath);
      // The mark is drawn after the fill and stroke so that it sits on top of them.
      if (global::Quaratia.Platform.PlatformEnumExtensions.a1PP(state))
        DrawCheckMark(a, b);

      ((xAkU.PAk1)a).XFg0(savedState);
      }

    /// <summary>
    /// Builds a 9 by 7 box centred in the adjusted bounds and strokes a three-point path through
    /// it.
    /// </summary>
    static void DrawCheckMark(object a, object b) {
      global::Geometry.Rect area = ((AUV7.yUVk)b).AUIg()
                + new global::Geometry.Rect(1.0, 1.0, -1.0, -1.0);

      var markSize = new global::Geometry.Size2D(9.0, 7.0);
      // For an adjusted area of 15 by 15, offsetX = (15 - 9) / 2 = 3 and offsetY = (15 - 7) / 2 =
      // 4. An area narrower than 9 gives a negative offset, so the mark then reaches outside the
      // area.
      var offsetX = (area.Width - markSize.Width) / 2;
      var offsetY = (area.Height - markSize.Height) / 2;
      var markBounds =
        new global::Geometry.Rect(area.X + offsetX,
          area.Y + offsetY,
          markSize);

      var markPath = new AAfl.ShapePath(default(System.Nullable<BAW8.BoundingBox>),
                  Quaratia.Platform.BoxModel.BorderBox);
      markPath.XAvW(new BAW8.BoundingBox(0.0));
      // Each point comes from jAS1 applied to two corners of markBounds, with the factors 0.4, 0.5
      // and 1.0.
      var middlePoint =
        eAZd.PAZt.jAS1(
            markBounds.SFN2(),
            markBounds.WFNp(),
            0.4
            );
      var startPoint =
        eAZd.PAZt.jAS1(
            markBounds.rFN8(),
            markBounds.SFN2(),
            0.5
            );
      var endPoint =
        eAZd.PAZt.jAS1(
            markBounds.rFN8(),
            markBounds.lFNJ(),
            1.0);

      markPath.AddOrthogonalLines(new global::Quaratia.Geometry.Vector2D[]{
                        startPoint,
                        middlePoint,
                        endPoint
                        }, 0.0
        );

      // On the welcome screen the mark takes the welcome background colour; otherwise it uses
      // RL4w().
      KABK.fABu markColor =
        ((AUV7.yUVk)b).sUV5() == Quaratia.Platform.ControlContext.WelcomeScreen
            ? zUBD().WelcomeScreenBackgroundColor
            : zUBD().RL4w();

      ((xAkU.PAk1)a).nFgu(markColor.VABz(1.0), markPath);
      }

    public static void wUBj(object a, object b) {
      xAkA.tAkO savedState = ((xAkU.PAk1)a).Save();
      Quaratia.Platform.ControlState state = ((AUV7.yUVk)b).State;
      // The stroke is eUNy() only when n1P5 is clear and a1PP or Y1PJ is set; every other state
      // gets yUNU().
      KABK.fABu strokeColor =
          !global::Quaratia.Platform.PlatformEnumExtensions.n1P5(state)
            && (global::Quaratia.Platform.PlatformEnumExtensions.a1PP(state)
            || global::Quaratia.Platform.PlatformEnumExtensions.Y1PJ(state))
            ? zUBD().eUNy()
            : zUBD().yUNU();

      AxShape.AxLinePen pen =
        strokeColor.VABz(1.0);
      global::Geometry.Rect bounds = ((AUV7.yUVk)b).AUIg();
      // The frame starts one unit in from the bounds origin, and its size is sUGP minus 2.0.
      global::Geometry.Rect frame = new global::Geometry.Rect(bounds.Location + 1.0, sUGP - 2.0);

      ((xAkU.PAk1)a).aFgW(pen, frame);
      if (global::Quaratia.Platform.PlatformEnumExtensions.a1PP(state))
        DrawSelectionBackground(a, b, global::Quaratia.Platform.PlatformEnumExtensions.n1P5(state));

      ((xAkU.PAk1)a).XFg0(savedState);
      }

    /// <summary>
    /// Parameter c receives n1P5(state) from wUBj. When it and a1PP are both set, the fill is a
    /// ColorBrush of qL4B().
    /// </summary>
    static void DrawSelectionBackground(object a, object b, bool c) {
      uABq.BrushBase fill;

      if (c && global::Quaratia.Platform.PlatformEnumExtensions.a1PP(((AUV7.yUVk)b).State))
        fill = new oABs.ColorBrush(zUBD().qL4B());
      else if (global::Quaratia.Platform.PlatformEnumExtensions.a1PP(((AUV7.yUVk)b).State))
        fill = zUBD().eUNy().pABp();
      else
        fill = zUBD().RL4w().pABp();

      global::Geometry.Rect bounds = ((AUV7.yUVk)b).AUIg();
      // The inner rectangle starts two units further in than the frame and is four units smaller,
      // which leaves a gap between the frame and the fill.
      global::Geometry.Rect rectangle = new global::Geometry.Rect(bounds.Location + 3.0,
                                    sUGP - 6.0);
      ((xAkU.PAk1)a).LFgl(fill, rectangle);
      }

    public static void tUBi(object a, global::Geometry.Rect b, bool c, Quaratia.Platform.ControlState d = Quaratia.Platform.ControlState.Normal) {
      // The arrow is highlighted only when n1P5 is clear and at least one of w1P8, O1P6 and Y1PJ
      // is set.
      bool isHighlighted = !global::Quaratia.Platform.PlatformEnumExtensions.n1P5(d)
                && (global::Quaratia.Platform.PlatformEnumExtensions.w1P8(d)
                || global::Quaratia.Platform.PlatformEnumExtensions.O1P6(d)
                || global::Quaratia.Platform.PlatformEnumExtensions.Y1PJ(d));

      KABK.fABu arrowColor = isHighlighted
        ? zUBD().LL4R()
        : zUBD().BUgJ();

      // c turns the triangle to 90; otherwise it uses angle 0, and the triangle is added
      // clockwise.
      int angle = c
        ? 90
        : 0;
      // A 4 by 6 box is centred in b, and the triangle is filled inside it.
      global::Geometry.Rect arrowBounds = eAZd.PAZt.Center(
            new global::Geometry.Size2D(4.0,
            6.0),
            b);
      AAfl.ShapePath arrowPath = new AAfl.ShapePath(0.0, Quaratia.Platform.BoxModel.BorderBox);
      arrowPath.AddTriangle((NA5v.GA5f)arrowBounds,
            angle,
            Quaratia.Platform.Drawing.TurnDirection.Clockwise);

      ((xAkU.PAk1)a).QFgk(arrowColor.pABp(), arrowPath);
      }

    /// <summary>
    /// Fills two rectangles with ButtonGroupSelectedColor: a bar covering b below its top row, then
    /// a 6 by 1 mark at b's top-left. For b = (0, 0, 40, 20), the bar is (0, 1, 40, 19) and the
    /// mark is (0, 0, 6, 1).
    /// </summary>
    public static void HUBB(object a, global::Geometry.Rect b) {
      global::Geometry.Rect lineBounds, markBounds;

      global::Quaratia.Geometry.Vector2D location = b.Location;
      double markX = location.X;
      location = b.Location;
      double markY = location.Y;

      markBounds = new global::Geometry.Rect(markX, markY, 6.0, 1.0);

      global::Geometry.Size2D size;
      location = b.Location;
      double lineX = location.X;
      location = b.Location;
      double lineY = location.Y + 1.0;
      size = b.Size;
      double lineWidth = size.Width;
      size = b.Size;
      double lineHeight = size.Height - 1.0;

      lineBounds = new global::Geometry.Rect(lineX,
        lineY,
        lineWidth,
        lineHeight);

      ((xAkU.PAk1)a).aFg7(zUBD().ButtonGroupSelectedColor.pABp(),
        lineBounds
        );

      ((xAkU.PAk1)a).aFg7(
        zUBD().ButtonGroupSelectedColor.pABp(),
        markBounds
        );
      }
    }
}
