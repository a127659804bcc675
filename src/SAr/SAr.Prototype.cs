/*
 * Shows a grid of shape icons, six per row in 35-pixel cells, and lets the user pick one by
 * hovering and clicking. The constructor fixes the shape list and the control size. Mouse handlers
 * update HoverIndex through HitTest and repaint, and the click handler either writes the shape
 * into a host setting (basic mode) or applies it to the selected vector shapes inside a host edit
 * scope, then raises the shape-chosen event. Icon previews are built into a static cache shared by
 * every instance and cleared on theme change, so the next paint rebuilds them in the new colours.
 */
namespace SAr
{


public class TAI : Gnl.Unr
{
private readonly hdw.Xdn _host;
/// <summary>
/// Index into _shapes of the cell under the pointer; -1 means no cell is hovered.
/// </summary>
private int _hoverIndex;
private readonly bool _basicShapesOnly;
private readonly System.Collections.Generic.List<Quaratia.Platform.Shape> _shapes;
/// <summary>
/// Set only while the preview cache is being built; DrawGrid sizes every icon cell with it.
/// </summary>
private static global::Quaratia.SizeD s_iconSize;
/// <summary>
/// Static, so every picker shares one cache; null means it must be rebuilt on next access.
/// </summary>
private static System.Collections.Generic.Dictionary<Quaratia.Platform.Shape, qxug.jxuU> s_previews;
private rVz.qVm _shapeChosenHandlers;

private int HoverIndex
{
get
{
return _hoverIndex;
}
set
{
_hoverIndex = value;
}
}

/// <summary>
/// A new pen is built on each access from the current theme colour, so previews follow theme
/// changes.
/// </summary>
private global::Strokes.StrokePen PreviewBorder
{
get
{
nxAg.NxAU color = norratra.HtN.avcn().lvEM();
global::Strokes.StrokePen border = new global::Strokes.StrokePen(color.lm7n(1d).Color, 1d);
border.MmSw(Quaratia.Platform.AxDashCap.Round);
border.jmNj(Quaratia.Platform.AxDashStyle.Solid);
return border;
}
}



public TAI(hdw.Xdn a, bool b)
{
VxDz.txDm.oWct5B();
_host = a;
_basicShapesOnly = b;
System.Collections.Generic.List<Quaratia.Platform.Shape> e;
// Basic mode shows a list derived from the full shape list and these four shapes; otherwise the
// full list is used as is, which ApplyShapeToSelection relies on when it indexes the full list.
if (!_basicShapesOnly)
{
e = G2e.a2K.TviU;
}
else
{
e = Wgh.zgc.ITqD<Quaratia.Platform.Shape>(Wgh.zgc.FTuY<Quaratia.Platform.Shape>(G2e.a2K.TviU, new Quaratia.Platform.Shape[]{Quaratia.Platform.Shape.Rectangle, Quaratia.Platform.Shape.Ellipse, Quaratia.Platform.Shape.HorizontalLine, Quaratia.Platform.Shape.VerticalLine}));
}

_shapes = e;
int c = _shapes.Count;
// Up to six columns of 35 pixels and enough rows for the rest, e.g. 4 shapes give 140 x 35 and 20
// shapes give 210 x 140.
Width = System.Math.Min(c, 6) * 35;
Height = System.Math.Ceiling(c / 6d) * 35d;
tCsB(wxDc.FxDB.bJku(31478));
HoverIndex = -1;
// Paired with the unsubscribe in Dispose; a new delegate for the same instance method compares
// equal, so removal matches.
norratra.HtN.Current.Svn5(new System.EventHandler(OnThemeChanged));
}

public override void Dispose()
{
norratra.HtN.Current.Uvne(new System.EventHandler(OnThemeChanged));
base.Dispose();
}

private void OnThemeChanged(object a, System.EventArgs b)
{
// Clears the shared cache so Previews rebuilds it with the new theme colours.
s_previews = null;
}



private System.Collections.Generic.Dictionary<Quaratia.Platform.Shape, qxug.jxuU> Previews
{
get
{
if ((object)s_previews == null)
{
s_previews = new System.Collections.Generic.Dictionary<Quaratia.Platform.Shape, qxug.jxuU>();
s_iconSize = new global::Quaratia.SizeD(21d, 21d);
// All previews are laid out in one 21 x 21 box at the origin; DrawShape positions them per cell.
gxqi.Qxqy a = new gxqi.Qxqy(global::Geometry.Vector2D.Zero, s_iconSize);
System.Collections.Generic.List<Quaratia.Platform.Shape>.Enumerator b = G2e.a2K.TviU.GetEnumerator();
try
{
while (b.MoveNext())
{
Quaratia.Platform.Shape c = b.Current;
// Each shape gets its box adjusted first, then a preview drawn with the themed border pen.
qxug.jxuU d = CreatePreview(c, AdjustPreviewBounds(c, a), PreviewBorder, Quaratia.Platform.BoxModel.BorderBox);
s_previews[c] = d;
}
}
finally
{
b.Dispose();
}
}

return s_previews;
}
}



public override void OnPaint(rvy.pvb a)
{
Ix7j.jx7C c = a.uvkq();
DrawGrid(c);
}


public override void QCMc(QvZ.Sv4 a)
{
// HitTest repaints when the index changes; an index past the last shape (empty cells in the final
// row) is treated as no hover.
HoverIndex = HitTest(a.Location, HoverIndex);
if (HoverIndex >= _shapes.Count)
{
HoverIndex = -1;
ToolTip = "";
}
else
{
ToolTip = G2e.a2K.PvaP(_shapes[HoverIndex]);
}
}


public override void jCMY(System.EventArgs a)
{
// Resets hover and repaints so the highlight disappears.
HoverIndex = -1;
Invalidate(false, false);
ToolTip = "";
}


protected override void UCMD(C20.a2t a)
{
ChooseHoveredShape();
}



private void ChooseHoveredShape()
{
// Clicks outside any shape do nothing and raise no event.
if (HoverIndex < 0)
{
return;
}

if (_basicShapesOnly)
{
Quaratia.Platform.Shape a = _shapes[HoverIndex];
// Basic mode stores the choice on the host instead of editing the selection.
_host.DCA6().dWf0().Info.Value = a;
}
else
{
ApplyShapeToSelection(HoverIndex);
}

// Raised after either path, so listeners see the new shape already applied.
OnShapeChosen(System.EventArgs.Empty);
}






private void ApplyShapeToSelection(int a)
{
if (a < 0)
{
return;
}

// Indexes the full shape list, which equals _shapes only when basic mode is off.
Quaratia.Platform.Shape g = G2e.a2K.TviU[a];
System.Collections.Generic.List<Quaratia.DocumentModel.Objects.VectorShape> c = Wgh.zgc.ITqD<Quaratia.DocumentModel.Objects.VectorShape>(Wgh.zgc.ATu5<Quaratia.DocumentModel.Objects.VectorShape>(_host.Editor.GetSelectedObjects(true)));
// The shape-change command and the visibility changes below run inside one edit scope from the
// host.
using (System.IDisposable i = BeginEdit(Quaratia.DocumentModel.Objects.VectorShapeEdit.DoShapeChange(c, g, false)))
{
foreach (Quaratia.DocumentModel.Objects.VectorShape f in c)
{
// Only Rectangle, Top and Left also set border and corner visibility; any other shape gets just
// the shape change.
switch (g)
{
case Quaratia.Platform.Shape.Rectangle:
f.I0MJ(Quaratia.Constants.PName.BORDER_VISIBILITY, Quaratia.Platform.Position.All, true, true);
f.I0MJ(Quaratia.Constants.PName.CORNER_VISIBILITY, Quaratia.Platform.Position.All, true, true);
break;
case Quaratia.Platform.Shape.Top:
f.I0MJ(Quaratia.Constants.PName.BORDER_VISIBILITY, Quaratia.Platform.Position.TopFill, true, true);
f.I0MJ(Quaratia.Constants.PName.CORNER_VISIBILITY, Quaratia.Platform.Position.TopLeft, true, true);
break;
case Quaratia.Platform.Shape.Left:
f.I0MJ(Quaratia.Constants.PName.BORDER_VISIBILITY, Quaratia.Platform.Position.LeftFill, true, true);
f.I0MJ(Quaratia.Constants.PName.CORNER_VISIBILITY, Quaratia.Platform.Position.BottomLeft, true, true);
break;
}
}
}
}

[System.Runtime.CompilerServices.SpecialName]
public void god(System.EventHandler a)
{
// The handler list is created lazily on first subscription.
if (_shapeChosenHandlers == null)
{
_shapeChosenHandlers = new rVz.qVm();
}

_shapeChosenHandlers.Add(a, true);
}




[System.Runtime.CompilerServices.SpecialName]
public void Ro9(System.EventHandler a)
{
rVz.qVm c = _shapeChosenHandlers;
if (c != null)
{
c.Remove(a);
}
}


private void OnShapeChosen(System.EventArgs a)
{
rVz.qVm c = _shapeChosenHandlers;
if (c != null)
{
c.Raise(this, a);
}
}


private void ApplyEdit(global::MelsaVanLib.Edits.CommandEditBase a)
{
_host.Editor.mMUh(a, true);
}



private System.IDisposable BeginEdit(global::MelsaVanLib.Edits.CommandEditBase a)
{
// The edit is wrapped in a callback that sends it to the host editor; the returned object ends the
// scope when disposed.
return _host.ARd(new Lg5.Ogg(() => ApplyEdit(a)));
}



private void DrawGrid(Ix7j.jx7C a)
{
int b = 0;
int n = 0;
int d = _shapes.Count;
while (b < d)
{
int e = 0;
for (int f = 0; f < 6 && b < d; f++)
{
// An offset of 7 centres the 21-pixel icon in a 35-pixel cell, since (35 - 21) / 2 = 7.
global::Geometry.Vector2D g = new global::Geometry.Vector2D(e + 7, n + 7);
if (HoverIndex == b)
{
rxAc.PathData i = rxAc.PathData.FromRoundedRectangle(new gxqi.Qxqy((double)e, (double)n, 35d, 35d), default(System.Nullable<global::Quaratia.RectD>), Quaratia.Platform.BoxModel.BorderBox, 0d);
nxAg.NxAU k = norratra.HtN.avcn().HighlightColor;
a.gCy3(k.Pm7S(), i);
}

DrawShape(a, _shapes[b], new gxqi.Qxqy(g, s_iconSize));
e = e + 35;
b = b + 1;
}

// A separator goes under a row only when more shapes follow, so 8 shapes draw one line at y = 35
// and none at y = 70.
n = n + 35;
if (b < d)
{
nxAg.NxAU k = norratra.HtN.avcn().PrimaryBorderColor;
a.oCyy(k.lm7n(1d), new global::Geometry.Vector2D(0d, n), new global::Geometry.Vector2D(Width, n));
}
}

// Vertical dividers at x = 35 to 175 span the full height whatever the column count.
for (int l = 1; l < 6; l++)
{
int m = 35 * l;
nxAg.NxAU k = norratra.HtN.avcn().PrimaryBorderColor;
a.oCyy(k.lm7n(1d), new global::Geometry.Vector2D(m, 0d), new global::Geometry.Vector2D(m, Height));
}
}



private int HitTest(global::Geometry.Vector2D a, int b)
{
double f;
// A point exactly on the right or bottom edge is pulled in by one pixel so it maps to the last
// column or row instead of one past it.
if (a.X == Width)
{
f = a.X - 1d;
}
else
{
f = a.X;
}
int g = (int)f / 35;
double i;
if (a.Y != Height)
{
i = a.Y;
}
else
{
i = a.Y - 1d;
}
int d = (int)i / 35;
// Row-major index, e.g. a point at (40, 36) gives column 1, row 1, index 7.
int j = g + d * 6;
if (j != b)
{
Invalidate(false, false);
}

return j;
}



private void DrawShape(Ix7j.jx7C a, Quaratia.Platform.Shape b, gxqi.Qxqy c)
{
qxug.jxuU d = Previews[b];
gxqi.Qxqy e = c.MWMV(0);
try
{
System.Collections.Generic.List<System.Collections.Generic.List<Oxq5.Axqg>> first, second, third, fourth;
System.Collections.Generic.List<System.Collections.Generic.List<LxAn.xxAf>> firstLoops, secondLoops;
// A cached preview is reused by passing each of its geometry lists with the cell location to sWT8;
// if the entry is null, a preview is built directly in this cell's rectangle.
if (d != null)
{
global::Geometry.Vector2D o = c.Location;
first = lxqe.mxqK.sWT8<Oxq5.Axqg>(d.iWqz, o);
third = lxqe.mxqK.sWT8<Oxq5.Axqg>(d.UW4w, o);
second = lxqe.mxqK.sWT8<Oxq5.Axqg>(d.pW4t, o);
fourth = lxqe.mxqK.sWT8<Oxq5.Axqg>(d.PW4h, o);
firstLoops = lxqe.mxqK.sWT8<LxAn.xxAf>(d.xW4M, o);
secondLoops = lxqe.mxqK.sWT8<LxAn.xxAf>(d.iW4y, o);
}
else
{
d = CreatePreview(b, e, PreviewBorder, _host.rCA5().BoxModel);
first = d.iWqz;
third = d.UW4w;
second = d.pW4t;
fourth = d.PW4h;
firstLoops = d.xW4M;
secondLoops = d.iW4y;
}

// Border and fill are reset on every draw so the current theme applies even to cached previews.
d.qW4W = PreviewBorder;
d.LWqA().Fill = new hxuX.Dxup(norratra.HtN.avcn().uCiP());
d.vWqO(a, first, second, third, fourth, Wgh.zgc.bTuF<System.Collections.Generic.List<LxAn.xxAf>>(firstLoops, loop => Wgh.zgc.PTqx<LxAn.xxAf>(loop)), Wgh.zgc.bTuF<System.Collections.Generic.List<LxAn.xxAf>>(secondLoops, loop => Wgh.zgc.PTqx<LxAn.xxAf>(loop)));
}
catch (System.Exception)
{
// Drawing errors for one icon are swallowed so the rest of the grid paints, except in debug runs,
// where they propagate.
if (a3j.f3C.RunDebug)
{
throw;
}
}
}



private static qxug.jxuU CreatePreview(Quaratia.Platform.Shape a, gxqi.Qxqy rect, global::Strokes.StrokePen c, Quaratia.Platform.BoxModel d)
{
System.Collections.Generic.List<System.Collections.Generic.List<CxA6.lxAZ>> o = jxqo.yxqY.TWsT(rect, a, 0d, c.Width, d, null, Quaratia.Platform.Position.All, Quaratia.Platform.Position.All);
qxug.jxuU p = new qxug.jxuU();
p.dW4s = (nxqb.IPointQuad)rect;
p.rW4m = Quaratia.Platform.BoxModel.BorderBox;
p.UW4B = Quaratia.Platform.Drawing.LineJoin.Miter;
qxug.jxuU f = p;
f.LWqA().LineEnds = new VxT4.pxTL(Quaratia.Platform.ArrowStyle.None, Quaratia.Platform.ArrowStyle.None);
System.Collections.Generic.List<System.Collections.Generic.List<LxAn.xxAf>> g = new System.Collections.Generic.List<System.Collections.Generic.List<LxAn.xxAf>>();
foreach (System.Collections.Generic.List<CxA6.lxAZ> r in o)
{
// Each point of each path is passed through Jmrh with the preview rectangle.
System.Collections.Generic.List<CxA6.lxAZ> j = Wgh.zgc.ITqD<CxA6.lxAZ>(Wgh.zgc.Select<CxA6.lxAZ, CxA6.lxAZ>(r, axPoint => axPoint.PmDp(point => exQj.dxQC.Jmrh(rect, point))));
int shapeCode = (int)a;
// Shape codes 24 to 31 and Actor get an extra WWqe pass around the rectangle centre.
if ((shapeCode >= 24 && shapeCode <= 31) || a == Quaratia.Platform.Shape.Actor)
{
qxug.jxuU.WWqe(j, d, rect.Center, 1d);
}

g.Add(qxug.jxuU.IWq5(j));
}

f.IW4v = g;
f.LWqA().Fill = new hxuX.Dxup(norratra.HtN.avcn().SoftContrastUiColor);
f.qW4W = c;
f.nWuS(0d, true);
return f;
}



private static gxqi.Qxqy AdjustPreviewBounds(Quaratia.Platform.Shape a, gxqi.Qxqy b)
{
// Listed codes are squeezed by 6 on one axis and shifted by 3 on that axis, which keeps them
// centred in the box; codes 3, 5, 10 to 15 and 18 keep the box.
switch ((int)a)
{
case 2:
case 4:
case 6:
case 7:
case 8:
case 9:
case 16:
case 17:
case 25:
case 26:
return b - new global::Quaratia.SizeD(0d, 6d) + new global::Geometry.Vector2D(0d, 3d);
case 19:
case 20:
return b - new global::Quaratia.SizeD(6d, 0d) + new global::Geometry.Vector2D(3d, 0d);
case 3:
case 5:
case 10:
case 11:
case 12:
case 13:
case 14:
case 15:
case 18:
return b;
}

// ArrowDouble gets the same vertical squeeze as the first group.
if (a == Quaratia.Platform.Shape.ArrowDouble)
{
return b - new global::Quaratia.SizeD(0d, 6d) + new global::Geometry.Vector2D(0d, 3d);
}

return b;
}
}
}
