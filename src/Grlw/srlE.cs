/*
 * Paints a small preview of a diagram object into a bounding rectangle, as an abstract subclass of
 * fD0.rDe. Setting DiagramObject stores the object and passes its actual type name to WLZG. DLZu
 * hands the stored object, the graphics and the bounds to the static grlm, along with the label
 * from dLZ3. grlm picks a drawing from the object's runtime type, checked in a fixed order, and
 * returns after the first match: a centered icon, a simple drawn outline, or text.
 */
using Quaratia.DocumentModel.Objects;
using EAkj;
using Size2D = global::Geometry.Size2D;
using pA5n = global::Geometry.Rect;
using xAkU;
using dAPE = global::Quaratia.Geometry.Vector2D;
using ELQe = lLQ0.ELQe;
namespace Grlw
{
public abstract class srlE : fD0.rDe
{
public override bool ULZS() {
return true;
}

YAA2.NAAJ diagramObject = null;
public virtual YAA2.NAAJ DiagramObject {
get { return diagramObject; }
// Assigning null clears the field without calling WLZG. A non-null value must also be an
// eI6b.FI6j, or the cast throws InvalidCastException.
set {
diagramObject = value;
if (diagramObject != null)
WLZG(((eI6b.FI6j)DiagramObject).ActualTypeName);
}
}

public override void DLZu(PAk1 graphics, pA5n bounds) {
// The object is read at draw time. If it is still null, no type test in grlm matches, and the `as`
// cast yields null, so the label from dLZ3 is drawn as text.
grlm(DiagramObject, graphics, bounds, dLZ3());
}

/// <summary>
/// An image that has a value and is not missing is drawn itself: into the full bounds if it
/// preserves aspect ratio, otherwise into the FitToBounds rectangle. Any other case falls back to
/// the generic image icon.
/// </summary>
private static void DrawImage(object graphics, pA5n bounds, object widget) {
SOWk.CacheableImageSource image = ((TextRectObject)widget).Image;
if (image.HasValue() && !image.IsMissing()) {
  image.Draw((PAk1)graphics, image.PreservesAspectRatio() ? bounds : FitToBounds(widget, bounds), 1.0, false);
  return;
}
xAkT image_icon = pU1q.HU1M.image_icon;
// A rectangle of the icon's own size is placed at the bounds origin and then centered, so the icon
// keeps its natural size whatever the bounds are.
pA5n p4 = eAZd.PAZt.Center(new pA5n(bounds.Location, image_icon.Size), bounds);
gUig.yUir.MUiv(graphics, image_icon, p4, Quaratia.Platform.ButtonRenderState.Default);
}

private static pA5n FitToBounds(object widget, pA5n bounds) {
// The object's Size goes to YASM with bounds.Width in both size arguments, and the result is
// centered in bounds.
return eAZd.PAZt.Center(eAZd.PAZt.YASM(((YAA2.NAAJ)widget).Size, bounds.Width, bounds.Width), bounds);
}

public static void grlm(object widget, object graphics, pA5n bounds, object label) {
// Vector shapes are tested first, and every path inside this block returns.
var vs = widget as VectorShape;
if (vs != null)
{
  // A transparent shape shows the letter icon instead of its geometry.
  if (vs.IsTransparent)
  {
    xAkT letter_icon = pU1q.HU1M.letter_icon;
    pA5n p4 = eAZd.PAZt.Center(new pA5n(bounds.Location, letter_icon.Size), bounds);
    gUig.yUir.MUiv(graphics, letter_icon, p4, Quaratia.Platform.ButtonRenderState.Default);
    return;
  }
  // Only the Vector case and the outline fallback after the switch use the fitted rectangle.
  pA5n fitted = FitToBounds(widget, bounds);
  switch (vs.Shape)
  {
    case Quaratia.Platform.Shape.Placeholder:
    {
      xAkT image_icon = pU1q.HU1M.placeholder_icon;
      pA5n p4 = eAZd.PAZt.Center(new pA5n(bounds.Location, image_icon.Size), bounds);
      ((PAk1)graphics).bFg8(image_icon, p4);
      return;
    }
    case Quaratia.Platform.Shape.HorizontalLine:
    {
      xAkT image_icon = pU1q.HU1M.horizontal_line_icon;
      // The icon is narrowed by 7 before centering. An icon 20 wide becomes a 13-wide rectangle
      // centered in bounds.
      pA5n p4 = eAZd.PAZt.Center(new pA5n(bounds.Location, image_icon.Size - new Size2D(7.0, 0.0)), bounds);
      gUig.yUir.MUiv(graphics, image_icon, p4, Quaratia.Platform.ButtonRenderState.Default);
      return;
    }
    case Quaratia.Platform.Shape.VerticalLine:
    {
      xAkT image_icon = pU1q.HU1M.vertical_line_icon;
      // Same as the horizontal line case, with 7 taken from the height instead.
      pA5n p4 = eAZd.PAZt.Center(new pA5n(bounds.Location, image_icon.Size - new Size2D(0.0, 7.0)), bounds);
      gUig.yUir.MUiv(graphics, image_icon, p4, Quaratia.Platform.ButtonRenderState.Default);
      return;
    }
    case Quaratia.Platform.Shape.Vector:
      YgcR.XgcC.JgV2(graphics, vs, fitted);
      return;
  }
  // Any other shape kind falls through the switch. Its outline is built at the fitted rectangle,
  // with a stroke width from the theme's VABz(1.0). KFcY runs on it before xAp0 renders it through
  // a vA2o wrapping the graphics.
  KABK.fABu theme = gUig.yUir.zUBD().BUgJ();
  CA2X.YA2W outline = CA2X.YA2W.YA2Z(null, vs.Shape, fitted, theme.VABz(1.0).Width, Quaratia.Platform.BoxModel.BorderBox, null, 0.0, false);
  outline.KFcY();
  outline.xAp0(new rA2Q.vA2o((PAk1)graphics), gUig.yUir.zUBD().BUgJ().VABz(1.0), SOWk.CacheableImageSource.Empty, null, false, false);
  return;
}

if (widget is ImageBox) {
  DrawImage(graphics, bounds, (ImageBox)widget);
  return;
}

if (widget is ImageMapRegion) {
  xAkT image_icon = pU1q.HU1M.hotspot;
  pA5n p4 = eAZd.PAZt.Center(new pA5n(bounds.Location, image_icon.Size), bounds);
  gUig.yUir.MUiv(graphics, image_icon, p4, Quaratia.Platform.ButtonRenderState.Default);
  return;
}

if (widget is Checkbox) {
  xAkT image_icon = pU1q.HU1M.check_icon;
  pA5n p4 = eAZd.PAZt.Center(new pA5n(bounds.Location, image_icon.Size), bounds);
  gUig.yUir.MUiv(graphics, image_icon, p4, Quaratia.Platform.ButtonRenderState.Default);
  return;
}

if (widget is RadioButton) {
  xAkT image_icon = pU1q.HU1M.radio_button_icon;
  pA5n p4 = eAZd.PAZt.Center(new pA5n(bounds.Location, image_icon.Size), bounds);
  gUig.yUir.MUiv(graphics, image_icon, p4, Quaratia.Platform.ButtonRenderState.Default);
  return;
}

if (widget is TextBox || widget is TextArea || widget is InlineFrame) {
  // In states gyNI and ryNy, text is drawn instead of an icon, with a different string chosen for
  // each state.
  var state = ((YAA2.NAAJ)widget).FL6b();
  if (state == iygO.AygU.gyNI || state == iygO.AygU.ryNy) {
    B12G.C123.v128().fUiS((PAk1)graphics, bounds, state == iygO.AygU.gyNI ? ELQe.ULf1(66810) : ELQe.ULf1(66782));
    return;
  }
  xAkT image_icon = pU1q.HU1M.text_area_icon;
  pA5n p4 = eAZd.PAZt.Center(new pA5n(bounds.Location, image_icon.Size), bounds);
  gUig.yUir.MUiv(graphics, image_icon, p4, Quaratia.Platform.ButtonRenderState.Default);
  return;
}

if (widget is vrN6.qrNR) {
  // Shifting down 3 and shrinking the height by 6 leaves a 3-unit margin at top and bottom, with
  // corner radius 2.
  AAfl.ShapePath cs = AAfl.ShapePath.CreateRoundedCornersRectangle(bounds + new dAPE(0.0, 3.0) - new Size2D(0.0, 6.0), 2.0, null, Quaratia.Platform.BoxModel.BorderBox, Quaratia.Platform.Position.All);
  ((PAk1)graphics).nFgu(gUig.yUir.zUBD().BUgJ().VABz(1.0), cs);
  return;
}

if (widget is Screenshot) {
  ((PAk1)graphics).tFgK(gUig.yUir.zUBD().BUgJ().VABz(1.0), bounds);
  // The outer border is drawn first, then an inset cut-corner rectangle. Bounds of 40x30 at (x,y)
  // give an inner rectangle of 32x24 at (x+4,y+3).
  pA5n inner = bounds + new dAPE(4.0, 3.0) - new Size2D(8.0, 6.0);
  AAfl.ShapePath ae = new AAfl.ShapePath(1.0, Quaratia.Platform.BoxModel.BorderBox);
  ae.AddCutCornerRectangle((NA5v.GA5f)inner, 2.0);
  ((PAk1)graphics).nFgu(gUig.yUir.zUBD().BUgJ().VABz(1.0), ae);
  return;
}

if (widget is Table) {
  xAkT image_icon = pU1q.HU1M.table_icon;
  pA5n p4 = eAZd.PAZt.Center(new pA5n(bounds.Location, image_icon.Size), bounds);
  gUig.yUir.MUiv(graphics, image_icon, p4, Quaratia.Platform.ButtonRenderState.Default);
  return;
}

if (widget is Repeater) {
  xAkT image_icon = pU1q.HU1M.repeater_icon;
  pA5n p4 = eAZd.PAZt.Center(new pA5n(bounds.Location, image_icon.Size), bounds);
  gUig.yUir.MUiv(graphics, image_icon, p4, Quaratia.Platform.ButtonRenderState.Default);
  return;
}

if (widget is MenuObject) {
  // Orientation chooses between the horizontal and vertical menu icons. Any value other than
  // Horizontal gets the vertical one.
  xAkT image_icon = ((MenuObject)widget).Orientation == eigp.MenuObjectOrientation.Horizontal
    ? pU1q.HU1M.menu_horizontal_icon
    : pU1q.HU1M.menu_vertical_icon;
  pA5n p4 = eAZd.PAZt.Center(new pA5n(bounds.Location, image_icon.Size), bounds);
  gUig.yUir.MUiv(graphics, image_icon, p4, Quaratia.Platform.ButtonRenderState.Default);
  return;
}

if (widget is TreeNodeObject) {
  xAkT image_icon = pU1q.HU1M.tree_node_object_icon;
  pA5n p4 = eAZd.PAZt.Center(new pA5n(bounds.Location, image_icon.Size), bounds);
  gUig.yUir.MUiv(graphics, image_icon, p4, Quaratia.Platform.ButtonRenderState.Default);
  return;
}

if (widget is ListObject) {
  xAkT image_icon = pU1q.HU1M.drop_list_icon;
  pA5n p4 = eAZd.PAZt.Center(new pA5n(bounds.Location, image_icon.Size), bounds);
  gUig.yUir.MUiv(graphics, image_icon, p4, Quaratia.Platform.ButtonRenderState.Default);
  return;
}

if (widget is Connector) {
  PAk1 g = (PAk1)graphics;
  // All offsets are fixed from bounds.Location and ignore the bounds size. Two 9x4 boxes sit at
  // (0,1) and (7,11). The segments (4,5)→(4,8)→(11,8)→(11,11) join the bottom edge of the first
  // box to the top edge of the second.
  g.tFgK(gUig.yUir.zUBD().BUgJ().VABz(1.0), new pA5n(bounds.Location + new dAPE(0.0, 1.0), new Size2D(9.0, 4.0)));
  g.tFgK(gUig.yUir.zUBD().BUgJ().VABz(1.0), new pA5n(bounds.Location + new dAPE(7.0, 11.0), new Size2D(9.0, 4.0)));
  g.GFgX(gUig.yUir.zUBD().BUgJ().VABz(1.0), bounds.Location + new dAPE(4.0, 5.0), bounds.Location + new dAPE(4.0, 8.0));
  g.GFgX(gUig.yUir.zUBD().BUgJ().VABz(1.0), bounds.Location + new dAPE(4.0, 8.0), bounds.Location + new dAPE(11.0, 8.0));
  g.GFgX(gUig.yUir.zUBD().BUgJ().VABz(1.0), bounds.Location + new dAPE(11.0, 8.0), bounds.Location + new dAPE(11.0, 11.0));
  return;
}

if (widget is Layer) {
  B12G.C123.v128().fUiS((PAk1)graphics, bounds, ELQe.ULf1(63520));
  return;
}

// Objects that match none of the earlier types are drawn as the label text, which is cast to
// string.
var dr = widget as ReferenceDiagramObject;
if (dr == null) {
  B12G.C123.v128().fUiS((PAk1)graphics, bounds, (string)label);
  return;
}
// The referred page is looked up by its PackageId and cast directly to MasterBlobLink. A null
// result draws a fixed string instead of the page's master mode value.
kOSb.MasterBlobLink page = (kOSb.MasterBlobLink)dr.ReferredPage.rFrX().gODS(dr.ReferredPage.PackageId);
string str = page == null ? ELQe.ULf1(66838) : page.MasterModeValueToString();
B12G.C123.v128().fUiS((PAk1)graphics, bounds, str);
}
}
}
