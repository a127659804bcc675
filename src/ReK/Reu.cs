/*
 * A six-column grid of shape icons in 35-unit cells: it tracks the hovered cell, shows that
 * shape's name as a tooltip, and on click either applies the shape to the editor's selected vector
 * shapes or, in tool mode, stores it in a value reached from the context. Painting runs DrawGrid,
 * then DrawShapeIcon for each cell, which draws icons from a static cache filled by BuildIcon and
 * FitIconBounds. The cache is shared by all instances and is set to null by a handler registered
 * in the constructor and removed in Dispose. Each pick raises CurrentPickSelectionChanged.
 */
using Quaratia.Platform;
using System;
using System.Collections.Generic;

namespace ReK
{
    public class Reu : YOL6.TOLR
    {
        private readonly qsM.MsA context;
        /// <summary>
        /// Index of the hovered cell in shapes, or -1 when no cell is hovered or the pointer is
        /// over an empty cell in the last row.
        /// </summary>
        private int hotIndex;
        private readonly bool toolMode;
        /// <summary>
        /// In normal mode this is g15E itself, so ApplyShapeToSelection can index g15E with
        /// HotIndex; in tool mode it is a separate list built from g15E and four listed shapes.
        /// </summary>
        private readonly List<Shape> shapes;
        /// <summary>
        /// Static and set only when IconCache builds its icons; every cell's icon rectangle uses
        /// this size.
        /// </summary>
        private static global::Geometry.Size2D iconSize;
        /// <summary>
        /// Static, so one set of icons serves every instance; a null value makes the next IconCache
        /// read rebuild it.
        /// </summary>
        private static Dictionary<Shape, QMVN.oMVg> iconCache;
        private pIyO.SimpleWeakEvent pickHandlers;

        public Reu(qsM.MsA a, bool b)
        {
            context = a;
            toolMode = b;
            shapes = !toolMode ? global::Quaratia.Platform.PlatformEnumExtensions.g15E : eVaz.mVap.lVD1<Shape>(eVaz.mVap.QVkB<Shape>(global::Quaratia.Platform.PlatformEnumExtensions.g15E, new[] { Shape.Rectangle, Shape.Ellipse, Shape.HorizontalLine, Shape.VerticalLine }));
            int c = shapes.Count;
            // Up to six columns and as many rows as needed, e.g. 14 shapes give width 6*35 = 210
            // and height ceil(14/6)*35 = 3*35 = 105.
            Width = Math.Min(c, 6) * 35;
            Height = Math.Ceiling(c / 6d) * 35d;
            DLlo(lLQ0.ELQe.ULf1(30244));
            HotIndex = -1;
            // Paired with the removal in Dispose, so that the static cache no longer holds this
            // instance's handler after disposal.
            gUig.yUir.Current.FUGK(ClearIconCache);
        }

        public override void Dispose()
        {
            gUig.yUir.Current.eUGl(ClearIconCache);
            base.Dispose();
        }

        private void ClearIconCache(object? a, EventArgs b) => iconCache = null;

        private int HotIndex
        {
            get => hotIndex;
            set => hotIndex = value;
        }

        /// <summary>
        /// A new 1-unit solid pen with round dash caps is built on each read, in a color from the
        /// current theme object.
        /// </summary>
        private AxShape.AxLinePen BorderPen
        {
            get
            {
                KABK.fABu t = gUig.yUir.zUBD().VUgp();
                var f = new AxShape.AxLinePen(t.VABz(1d).Color, 1d);
                f.pAnm(AxDashCap.Round);
                f.qAnw(AxDashStyle.Solid);
                return f;
            }
        }

        private Dictionary<Shape, QMVN.oMVg> IconCache
        {
            get
            {
                // Built lazily on first use, with one icon for every shape in g15E (not only those
                // in shapes), each at a 21x21 rectangle at the origin; DrawShapeIcon later moves
                // the paths into each cell.
                if (iconCache == null)
                {
                    iconCache = new Dictionary<Shape, QMVN.oMVg>();
                    iconSize = new global::Geometry.Size2D(21d, 21d);
                    var d = new global::Geometry.Rect(global::Quaratia.Geometry.Vector2D.Zero, iconSize);
                    foreach (var item in global::Quaratia.Platform.PlatformEnumExtensions.g15E)
                    {
                        var t = BuildIcon(item, FitIconBounds(item, d), BorderPen, BoxModel.BorderBox);
                        iconCache[item] = t;
                    }
                }
                return iconCache;
            }
        }

        public override void OnPaint(f1JK.i1Ju a) { xAkU.PAk1 b = a.a1Jl(); DrawGrid(b); }

        public override void TL0C(q1JU.P1J1 a)
        {
            // HitTest may return an index past the last shape when the pointer is over an empty
            // cell; that case falls through to reset the hover state.
            HotIndex = HitTest(a.Location, HotIndex);
            if (HotIndex < shapes.Count)
            {
                ToolTip = global::Quaratia.Platform.PlatformEnumExtensions.A162(shapes[HotIndex]);
                return;
            }
            HotIndex = -1;
            ToolTip = "";
        }

        public override void iL06(EventArgs a)
        {
            // Clears the hover and tooltip so that no cell stays highlighted.
            HotIndex = -1;
            COF6(false, false);
            ToolTip = "";
        }

        protected override void GL0S(b14t.c14w a)
        {
            PickHotShape();
        }

        private void PickHotShape()
        {
            // A click that is not over a shape does nothing, and no event is raised.
            if (HotIndex < 0)
            {
                return;
            }
            if (!toolMode)
            {
                ApplyShapeToSelection(HotIndex);
            }
            else
            {
                Shape shape = shapes[HotIndex];
                // In tool mode no document edit is made; the chosen shape is stored for later use.
                context.qLnu().vMZN().Info.Value = shape;
            }
            OnPickSelectionChanged(EventArgs.Empty);
        }

        private void ApplyShapeToSelection(int a)
        {
            if (a < 0)
            {
                return;
            }
            // Reads g15E rather than shapes; the two lists match only because this path runs when
            // toolMode is false.
            Shape shape = global::Quaratia.Platform.PlatformEnumExtensions.g15E[a];
            List<Quaratia.DocumentModel.Objects.VectorShape> list = eVaz.mVap.lVD1<Quaratia.DocumentModel.Objects.VectorShape>(eVaz.mVap.qVk1<Quaratia.DocumentModel.Objects.VectorShape>(context.Editor.rcAT(true)));
            // The shape edit for the whole list is wrapped so that CommitEdit is reached through
            // the callback passed to context.d9s.
            using (IDisposable edit = WrapEdit(Quaratia.DocumentModel.Objects.VectorShapeEdit.mypI(list, shape, false)))
            {
                foreach (Quaratia.DocumentModel.Objects.VectorShape current in list)
                {
                    // Only Rectangle, Top and Left set border and corner visibility on each item;
                    // other shapes get no per-item change here.
                    switch (shape)
                    {
                        case Shape.Rectangle:
                            current.wIPe(Quaratia.Constants.PName.BORDER_VISIBILITY, Position.All, true, true);
                            current.wIPe(Quaratia.Constants.PName.CORNER_VISIBILITY, Position.All, true, true);
                            break;
                        case Shape.Top:
                            current.wIPe(Quaratia.Constants.PName.BORDER_VISIBILITY, Position.TopFill, true, true);
                            current.wIPe(Quaratia.Constants.PName.CORNER_VISIBILITY, Position.TopLeft, true, true);
                            break;
                        case Shape.Left:
                            current.wIPe(Quaratia.Constants.PName.BORDER_VISIBILITY, Position.LeftFill, true, true);
                            current.wIPe(Quaratia.Constants.PName.CORNER_VISIBILITY, Position.BottomLeft, true, true);
                            break;
                    }
                }
            }
        }

        private void OnPickSelectionChanged(EventArgs a)
        {
            // Copied to a local so that the null check and Raise use the same instance.
            pIyO.SimpleWeakEvent handlers = pickHandlers;
            if (handlers == null)
            {
                return;
            }
            handlers.Raise(this, a);
        }

        public event EventHandler CurrentPickSelectionChanged
        {
            add
            {
                // The weak event store is created on the first subscription; removing a handler
                // before any has been added does nothing.
                if (pickHandlers == null)
                {
                    pickHandlers = new pIyO.SimpleWeakEvent();
                }
                pickHandlers.Add(value, true);
            }
            remove
            {
                pIyO.SimpleWeakEvent handlers = pickHandlers;
                if (handlers != null)
                {
                    handlers.Remove(value);
                }
            }
        }

        private void CommitEdit(R1w1.D1wy a)
        {
            context.Editor.ycM1(a, true);
        }

        private IDisposable WrapEdit(R1w1.D1wy a)
        {
            return context.d9s(new rVaK.dVau(() => CommitEdit(a)));
        }

        private void DrawGrid(xAkU.PAk1 a)
        {
            // Cells are filled row by row. Index 7, for example, lands in row 1, column 1 at (35,
            // 35), and its 21-unit icon is drawn at (42, 42), leaving a 7-unit margin on each side
            // of the 35-unit cell.
            int index = 0;
            int y = 0;
            int count = shapes.Count;
            while (index < count)
            {
                int x = 0;
                for (int column = 0; column < 6 && index < count; column++)
                {
                    global::Quaratia.Geometry.Vector2D origin = new global::Quaratia.Geometry.Vector2D(x + 7, y + 7);
                    if (HotIndex == index)
                    {
                        // The hovered cell gets a filled rounded rectangle that covers its whole
                        // cell, drawn before the icon so the icon stays on top.
                        object cell = new global::Geometry.Rect((double)x, (double)y, 35d, 35d);
                        AAfl.ShapePath highlight = AAfl.ShapePath.CreateRoundedRectangle(cell, default(BAW8.BoundingBox?), BoxModel.BorderBox, 0d);
                        a.QFgk(gUig.yUir.zUBD().HighlightColor.pABp(), highlight);
                    }
                    DrawShapeIcon(a, shapes[index], new global::Geometry.Rect(origin, iconSize));
                    x += 35;
                    index++;
                }
                y += 35;
                // Horizontal separators are drawn only between rows, never below the last one.
                if (index < count)
                {
                    KABK.fABu rowColor = gUig.yUir.zUBD().PrimaryBorderColor;
                    a.GFgX(rowColor.VABz(1d), new global::Quaratia.Geometry.Vector2D(0d, y), new global::Quaratia.Geometry.Vector2D(Width, y));
                }
            }
            // Five column separators are always drawn at x = 35 to 175, even when fewer than six
            // shapes exist.
            for (int line = 1; line < 6; line++)
            {
                int lineX = 35 * line;
                KABK.fABu columnColor = gUig.yUir.zUBD().PrimaryBorderColor;
                a.GFgX(columnColor.VABz(1d), new global::Quaratia.Geometry.Vector2D(lineX, 0d), new global::Quaratia.Geometry.Vector2D(lineX, Height));
            }
        }

        private int HitTest(global::Quaratia.Geometry.Vector2D a, int b)
        {
            // A point exactly on the right or bottom edge is moved in by one so it maps to the
            // last column or row, e.g. x = 210 with width 210 gives column 5 rather than 6.
            double x = a.X == Width ? a.X - 1d : a.X;
            int column = (int)x / 35;
            double y = a.Y == Height ? a.Y - 1d : a.Y;
            int row = (int)y / 35;
            // Row-major index, e.g. point (80, 40) gives column 2, row 1, index 8; the caller
            // checks it against shapes.Count.
            int index = column + row * 6;
            if (index != b)
            {
                // COF6(false, false) runs only when the hovered index changes, not on every
                // pointer move within the same cell.
                COF6(false, false);
            }
            return index;
        }

        private void DrawShapeIcon(xAkU.PAk1 a, Shape b, global::Geometry.Rect c)
        {
            QMVN.oMVg icon = IconCache[b];
            global::Geometry.Rect bounds = c.lA5l(0);
            try
            {
                List<List<global::PathGeometry.PathSegment>> f;
                List<List<global::PathGeometry.PathSegment>> g;
                List<List<global::PathGeometry.PathSegment>> i;
                List<List<global::PathGeometry.PathSegment>> n;
                List<List<CAed.aAet>> k;
                List<List<CAed.aAet>> p;
                // With no cached icon, one is built directly at this cell's bounds; otherwise the
                // cached origin-based paths are shifted by the cell's location.
                if (icon == null)
                {
                    icon = BuildIcon(b, bounds, BorderPen, context.hLn7().BoxModel);
                    f = icon.cMIE;
                    g = icon.aMIw;
                    i = icon.gMIt;
                    n = icon.AMId;
                    k = icon.dMIm;
                    p = icon.VMIh;
                }
                else
                {
                    global::Quaratia.Geometry.Vector2D offset = c.Location;
                    f = iA8Z.nA8X.IA8P<global::PathGeometry.PathSegment>(icon.cMIE, offset);
                    g = iA8Z.nA8X.IA8P<global::PathGeometry.PathSegment>(icon.aMIw, offset);
                    i = iA8Z.nA8X.IA8P<global::PathGeometry.PathSegment>(icon.gMIt, offset);
                    n = iA8Z.nA8X.IA8P<global::PathGeometry.PathSegment>(icon.AMId, offset);
                    k = iA8Z.nA8X.IA8P<CAed.aAet>(icon.dMIm, offset);
                    p = iA8Z.nA8X.IA8P<CAed.aAet>(icon.VMIh, offset);
                }
                // The pen and fill are written onto the cached icon object itself before drawing,
                // so each draw sets them again.
                icon.LMIe = BorderPen;
                icon.lMIY().Fill = new global::QuaratiaRP.QMc4(gUig.yUir.zUBD().RL4w());
                icon.WMVn(a, f, i, g, n,
                    eVaz.mVap.CVkx<List<CAed.aAet>>(k, loop => eVaz.mVap.yV7Q<CAed.aAet>(loop)),
                    eVaz.mVap.CVkx<List<CAed.aAet>>(p, loop => eVaz.mVap.yV7Q<CAed.aAet>(loop)));
            }
            catch (Exception)
            {
                // Drawing errors are swallowed and that icon is skipped, except when debug mode is
                // on, where they are rethrown.
                if (DebugTools.DebugSettings.RunDebug)
                {
                    throw;
                }
            }
        }

        /// <summary>
        /// c must be an AxLinePen; it is cast both for its width and to become the icon's pen.
        /// </summary>
        private static QMVN.oMVg BuildIcon(Shape a, global::Geometry.Rect b, object c, BoxModel d)
        {
            var rect = b;
            List<List<zAia.PathAdjuster>> m = CA2X.YA2W.MApn(rect, a, 0d, ((AxShape.AxLinePen)c).Width, d, null, Position.All, Position.All);
            QMVN.oMVg f = new QMVN.oMVg() { wMIv = (NA5v.GA5f)rect, HMIn = BoxModel.BorderBox, zMI0 = Quaratia.Platform.Drawing.LineJoin.Miter };
            f.lMIY().LineEnds = new LinkStyles.ArrowPair(ArrowStyle.None, ArrowStyle.None);
            var g = new List<List<CAed.aAet>>();
            foreach (var item in m)
            {
                // Each path point is passed through eAZd.PAZt.HAZ8 with the icon rectangle before
                // the paths are stored.
                List<zAia.PathAdjuster> n = eVaz.mVap.lVD1<zAia.PathAdjuster>(eVaz.mVap.Select<zAia.PathAdjuster, zAia.PathAdjuster>(item, axPoint => axPoint.Transform(point => eAZd.PAZt.HAZ8(rect, point))));
                // Only these six shapes get the extra qMIM step, using the rectangle's center and
                // 1.
                switch (a)
                {
                    case Shape.Actor:
                    case Shape.Delay:
                    case Shape.ManualInput:
                    case Shape.Document:
                    case Shape.Data:
                    case Shape.LoopEnd:
                        QMVN.oMVg.qMIM(n, d, rect.Center, 1d);
                        break;
                }
                g.Add(QMVN.oMVg.LMIA(n));
            }
            f.BMIf = g;
            f.lMIY().Fill = new global::QuaratiaRP.QMc4(gUig.yUir.zUBD().SoftContrastUiColor);
            f.LMIe = (AxShape.AxLinePen)c;
            f.hMVI(0d, true);
            return f;
        }

        /// <summary>
        /// Wide shapes get the height reduced by 6 and the rectangle moved down by 3, and tall
        /// shapes get the width reduced by 6 and moved right by 3. For a 21x21 rectangle at the
        /// origin, the first case gives 21x15 at (0, 3). All other shapes keep the bounds
        /// unchanged.
        /// </summary>
        private static global::Geometry.Rect FitIconBounds(Shape a, global::Geometry.Rect b) => a switch
        {
            Shape.Circle or Shape.Cloud or Shape.DataBase or Shape.Ellipse or Shape.ManualInput or Shape.Actor or Shape.Parallelogram or Shape.Pentagon or Shape.Trapezoid or Shape.ArrowDouble => b - new global::Geometry.Size2D(0d, 6d) + new global::Quaratia.Geometry.Vector2D(0d, 3d),
            Shape.Decision or Shape.Hexagon or Shape.Octagon or Shape.Triangle or Shape.Heptagon or Shape.Star4 or Shape.Star5 or Shape.Star6 or Shape.Star7 or Shape.Star8 or Shape.Star10 or Shape.Star12 or Shape.Star20 or Shape.Star24 or Shape.Star32 or Shape.LoopLimit or Shape.VerticalCylinder or Shape.HorizontalCylinder => b - new global::Geometry.Size2D(6d, 0d) + new global::Quaratia.Geometry.Vector2D(3d, 0d),
            Shape.Document or Shape.Framer or Shape.Rectangle or Shape.RoundRectangle or Shape.Delay or Shape.Summing or Shape.Data or Shape.CropTool => b,
            _ => b,
        };
    }
}
