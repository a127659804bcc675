using System;

namespace exQj
{
    /// <summary>
    /// Build C's drawing scopes (build A's twin is eAZd.PAZt.iAZm, build B's lrVk.hrVA.vnvb).
    /// </summary>
    public static partial class dxQC
    {
        /// <summary>
        /// Saves the drawing state, then moves the origin by offset (unless it is the zero point),
        /// sets the opacity and turns by rotation degrees (each unless NaN). Dispose puts the saved
        /// state back.
        /// </summary>
        public static IDisposable km68(object graphics, global::Geometry.Vector2D offset = default(global::Geometry.Vector2D), double opacity = double.NaN, double rotation = double.NaN)
        {
            var gfx = (Ix7j.jx7C)graphics;
            var state = gfx.Save();
            if (offset != default(global::Geometry.Vector2D))
            {
                gfx.BCxN(offset);
            }

            if (!double.IsNaN(opacity))
            {
                gfx.SetOpacity(opacity);
            }

            if (!double.IsNaN(rotation))
            {
                gfx.MCyz(rotation);
            }

            return new Disposables.DisposableAction(() => gfx.kCyG(state), null);
        }

        /// <summary>
        /// Saves the drawing state, resets the transform and then moves the origin by offset
        /// (unless it is the zero point), so drawing is in page units. Dispose puts the saved state
        /// back (build A's twin is eAZd.PAZt.MAZh).
        /// </summary>
        public static IDisposable fm6d(object graphics, global::Geometry.Vector2D offset = default(global::Geometry.Vector2D))
        {
            var gfx = (Ix7j.jx7C)graphics;
            var state = gfx.Save();
            gfx.jCyk();
            if (offset != default(global::Geometry.Vector2D))
            {
                gfx.BCxN(offset);
            }

            return new Disposables.DisposableAction(() => gfx.kCyG(state), null);
        }

        /// <summary>
        /// Saves the drawing state, combines the clip with rect by mode and then moves the origin
        /// by offset (unless it is the zero point). Dispose puts the saved state back (build A's
        /// twin is eAZd.PAZt.bAZo).
        /// </summary>
        public static IDisposable wm69(object graphics, gxqi.Qxqy rect, Quaratia.Platform.Drawing.CombineMode mode = Quaratia.Platform.Drawing.CombineMode.Intersect, global::Geometry.Vector2D offset = default(global::Geometry.Vector2D))
        {
            var gfx = (Ix7j.jx7C)graphics;
            var state = gfx.Save();
            gfx.UCx7(rect, mode);
            if (offset != default(global::Geometry.Vector2D))
            {
                gfx.BCxN(offset);
            }

            return new Disposables.DisposableAction(() => gfx.kCyG(state), null);
        }

        /// <summary>
        /// Fills rect with fill and outlines it with a line of the given colour and width (build
        /// B's twin is lrVk.hrVA.jnXV).
        /// </summary>
        public static void XmrZ(object graphics, gxqi.Qxqy rect, yxAb.GxAR fill, nxAg.NxAU lineColor, double lineWidth)
        {
            var gfx = (Ix7j.jx7C)graphics;
            gfx.tCym(fill, rect);
            gfx.JCyH(new global::Strokes.StrokePen(lineColor, lineWidth), rect);
        }

        /// <summary>
        /// The rectangle taken from world to page units through graphics. Only the top-left and
        /// bottom-right corners are moved, so a rotation is not carried into the result (build A's
        /// twin is eAZd.PAZt.WAZz).
        /// </summary>
        public static gxqi.Qxqy Cmr0(gxqi.Qxqy rect, object graphics)
        {
            var corners = new[] { rect.Location, new global::Geometry.Vector2D(rect.Right, rect.Bottom) };
            ((Ix7j.jx7C)graphics).UCxu(Quaratia.Platform.Drawing.AxCoordinateSpace.Page, Quaratia.Platform.Drawing.AxCoordinateSpace.World, corners);
            return corners[0].RectTo(corners[1]);
        }

        /// <summary>
        /// The rectangle taken from page to world units through graphics, by its top-left and
        /// bottom-right corners (build B's twin is lrVk.hrVA.WnX5).
        /// </summary>
        public static gxqi.Qxqy umrT(gxqi.Qxqy rect, object graphics)
        {
            var corners = new[] { rect.Location, new global::Geometry.Vector2D(rect.Right, rect.Bottom) };
            ((Ix7j.jx7C)graphics).UCxu(Quaratia.Platform.Drawing.AxCoordinateSpace.World, Quaratia.Platform.Drawing.AxCoordinateSpace.Page, corners);
            return corners[0].RectTo(corners[1]);
        }

        /// <summary>
        /// The rectangle taken from world to page units as Cmr0 does, rounded to whole units
        /// (build B's twin is lrVk.hrVA.bnXJ).
        /// </summary>
        public static gxqi.Qxqy wmrv(gxqi.Qxqy rect, object graphics)
        {
            var r = Cmr0(rect, graphics);
            return r.MWMV();
        }

        /// <summary>The point in page units turned into world units (build B's twin is lrVk.hrVA.MnX6).</summary>
        public static global::Geometry.Vector2D ymrJ(global::Geometry.Vector2D point, object graphics)
        {
            var points = new[] { point };
            ((Ix7j.jx7C)graphics).UCxu(Quaratia.Platform.Drawing.AxCoordinateSpace.World, Quaratia.Platform.Drawing.AxCoordinateSpace.Page, points);
            return points[0];
        }

        /// <summary>The point in world units turned into page units (build B's twin is lrVk.hrVA.mnXs).</summary>
        public static global::Geometry.Vector2D emru(global::Geometry.Vector2D point, object graphics)
        {
            var points = new[] { point };
            ((Ix7j.jx7C)graphics).UCxu(Quaratia.Platform.Drawing.AxCoordinateSpace.Page, Quaratia.Platform.Drawing.AxCoordinateSpace.World, points);
            return points[0];
        }

        /// <summary>
        /// The size in page units turned into world units. It is transformed as a vector from the
        /// origin, so only the scale applies (build B's twin is lrVk.hrVA.lnXd).
        /// </summary>
        public static global::Quaratia.SizeD jmrm(global::Quaratia.SizeD size, object graphics)
        {
            var points = new[] { global::Geometry.Vector2D.Zero, new global::Geometry.Vector2D(size.Width, size.Height) };
            ((Ix7j.jx7C)graphics).UCxu(Quaratia.Platform.Drawing.AxCoordinateSpace.World, Quaratia.Platform.Drawing.AxCoordinateSpace.Page, points);
            var d = points[1] - points[0];
            return new global::Quaratia.SizeD(d.X, d.Y);
        }

        /// <summary>
        /// The scope an element paints in: an element that clips its children (Vs77) has the
        /// drawing state saved and painting clipped to its own area, and Dispose pops the clip and
        /// puts the saved state back; any other element gives null, which a using block accepts.
        /// </summary>
        public static IDisposable Bm6H(object graphics, GnV.JnP element)
        {
            if (!element.Vs77())
            {
                return null;
            }
            var gfx = (Ix7j.jx7C)graphics;
            var state = gfx.Save();
            gfx.UCx7(element.ClientRectangle, Quaratia.Platform.Drawing.CombineMode.Intersect);
            return new Disposables.DisposableAction(() =>
            {
                gfx.mCxC();
                gfx.kCyG(state);
            }, null);
        }

        /// <summary>
        /// Starts a drop shadow under what is drawn next: the shadow's offset, blur and colour are
        /// set on the graphics and a pass begins over bounds grown to hold the blur and offset.
        /// Dispose ends the pass and composites the shadow. A missing shadow or one that is off
        /// does nothing and gives null, which a using block accepts (build B's twin is
        /// lrVk.hrVA.xnvt).
        /// </summary>
        public static IDisposable am6V(object graphics, Uxqk.uxqN shadow, gxqi.Qxqy bounds)
        {
            if (shadow == null || !shadow.On)
            {
                return null;
            }

            var gfx = (Ix7j.jx7C)graphics;
            gfx.HCxV(shadow.OffsetX, shadow.OffsetY, shadow.BlurRadius, shadow.Color, false);
            gfx.OCxK(gfx.ACxj(bounds, shadow));
            return new Disposables.DisposableAction(() => gfx.fCxo(), null);
        }

        /// <summary>
        /// Sets the colour filter that images drawn next go through; Dispose puts the previous
        /// filter back (build A's twin is eAZd.PAZt.SAZn, build B's lrVk.hrVA.znvz).
        /// </summary>
        public static IDisposable PushImageFilter(object graphics, object filter)
        {
            var gfx = (Ix7j.jx7C)graphics;
            var oldFilter = gfx.bCyl();
            gfx.bCy1((ColorTransforms.ImageColorTransform)filter);
            return new Disposables.DisposableAction(() => gfx.bCy1(oldFilter), null);
        }

        /// <summary>A square handle (build A's twin is eAZd.PAZt.sASb); dynamicPanel outlines it in the dynamic-panel colour.</summary>
        public static void hmrG(object graphics, gxqi.Qxqy rect, bool inactive, bool selected = false, bool dynamicPanel = false)
        {
            DrawHandle(graphics, rect, HandleFill(inactive, selected, 1), dynamicPanel ? norratra.HtN.avcn().DynamicPanelColor : norratra.HtN.avcn().SelectionBorderColor, 1);
        }

        /// <summary>A diamond handle (build A's twin is eAZd.PAZt.hASi).</summary>
        public static void hmrE(object graphics, gxqi.Qxqy rect, bool inactive, bool selected = false)
        {
            DrawHandle(graphics, rect, HandleFill(inactive, selected, 2), norratra.HtN.avcn().SelectionBorderColor, 2);
        }

        /// <summary>A round handle (build A's twin is eAZd.PAZt.vASB).</summary>
        public static void rmrI(object graphics, gxqi.Qxqy rect, bool inactive, bool selected = false)
        {
            DrawHandle(graphics, rect, HandleFill(inactive, selected, 3), norratra.HtN.avcn().SelectionBorderColor, 3);
        }

        /// <summary>
        /// A marker turned with the shape: the rect is centred on the shape's bounds, taken to page
        /// units and turned by angle degrees more; round when round is set, else a triangle (build
        /// A's twin is eAZd.PAZt.MASH; the zoom is not used).
        /// </summary>
        public static void vmr1(object graphics, object shape, double angle, double zoom, bool round = false)
        {
            var quad = (SxqS.SxqM)shape;
            quad = new SxqS.SxqM(quad.pWTJ() + (quad.BoundingRect.Center - quad.pWTJ().Center), quad.Rotation);
            shape = new SxqS.SxqM(wmrv(quad.pWTJ(), graphics), quad.Rotation + angle);
            DrawHandle(graphics, shape, norratra.HtN.avcn().SelectionHandleColor, norratra.HtN.avcn().SelectionBorderColor, round ? 3 : 4);
        }

        /// <summary>
        /// inactive takes priority over selected. Only style 1 uses a separate colour when selected.
        /// </summary>
        private static nxAg.NxAU HandleFill(bool inactive, bool selected, int style)
        {
            if (inactive)
            {
                return norratra.HtN.avcn().InactiveColor;
            }
            if (!selected)
            {
                return norratra.HtN.avcn().PrimaryBackgroundColor;
            }
            return style == 1 ? norratra.HtN.avcn().SelectionHandleColor : norratra.HtN.avcn().SelectionColor;
        }

        /// <summary>
        /// Fills and outlines the handle in page units; style picks the shape: 1 rectangle, 2
        /// diamond, 3 ellipse, 4 triangle.
        /// </summary>
        private static void DrawHandle(object graphics, object shape, nxAg.NxAU fill, nxAg.NxAU outline, int style)
        {
            var gfx = (Ix7j.jx7C)graphics;
            using (fm6d(graphics))
            {
                rxAc.PathData path;
                switch (style)
                {
                    case 1:
                        path = rxAc.PathData.FromRectangle(shape, 1, Quaratia.Platform.BoxModel.BorderBox);
                        break;
                    case 2:
                        path = rxAc.PathData.FromDiamond(shape, 1, Quaratia.Platform.BoxModel.BorderBox);
                        break;
                    case 3:
                        path = rxAc.PathData.FromEllipse(shape, 1, Quaratia.Platform.BoxModel.BorderBox);
                        break;
                    default:
                        path = rxAc.PathData.FromTriangle(shape, 1, null);
                        break;
                }

                gfx.gCy3(fill.Pm7S(), path);
                gfx.tCyd(new global::Strokes.StrokePen(outline, 1), path);
            }
        }
    }
}
