using System;
using System.Collections.Generic;
using System.Linq;

namespace Quaratia.DocumentModel.Objects
{
    public partial class VectorShape : TextRectObject
    {
        public VectorShape(gzw.qzn owner, Guid id) : base(owner, id) { }

        // A new shape gets a new id. Every caller passes preventLoc true and sets the rect
        // afterwards; what false would do is not known, so it has no effect here.
        public VectorShape(gzw.qzn owner, Quaratia.Platform.Shape shape, string text, VectorLegacyType legacyType, bool preventLoc) : this(owner, Guid.NewGuid())
        {
            LegacyType = legacyType;
            Shape = shape;
            Text = text;
        }

        // The legacy objects are replaced by a shape with the same name, style, rotation, rect,
        // text and tool tip. The caller (pJE.tJh) swaps the objects in the diagram and moves the
        // notes over, so placing the shape is left to it.
        public static VectorShape CreateFromLegacyRichTextPanel(LegacyRichTextPanel panel)
        {
            panel.DiagramObjects.Clear();
            VectorShape shape = new VectorShape(panel.Vmsi(), Quaratia.Platform.Shape.Paragraph, "", VectorLegacyType.None, true);
            shape.Name = panel.Name;
            shape.MyStyle = (HxxX.lxxp)panel.MyStyle.XCaG();
            double rotation = panel.Rotation;
            shape.SetRotation(rotation, rotation);
            shape.j0hZ(panel.Rect);
            shape.AutoFitHeight = true;
            shape.AttributedString = panel.AttributedString;
            shape.ToolTip = panel.ToolTip;
            return shape;
        }

        public static VectorShape CreateFromLegacyHTMLButton(Button button)
        {
            VectorShape shape = new VectorShape(button.Vmsi(), Quaratia.Platform.Shape.Rectangle, "", VectorLegacyType.None, true);
            shape.Name = button.Name;
            shape.MyStyle = (HxxX.lxxp)button.MyStyle.XCaG();
            double rotation = button.Rotation;
            shape.SetRotation(rotation, rotation);
            shape.j0hZ(button.Rect);
            shape.AttributedString = button.AttributedString;
            shape.Disabled = button.Disabled;
            shape.ToolTip = button.ToolTip;
            return shape;
        }

        public override string TypeName => lLQ0.ELQe.ULf1(16710);

        protected override global::Quaratia.SizeD XLRH(global::Quaratia.SizeD a)
        {
            Quaratia.Platform.Shape shape = Shape;
            // Line shapes keep their thickness equal to BorderWidth along the thin axis, whatever
            // size is requested.
            if (shape == Quaratia.Platform.Shape.HorizontalLine)
            {
                return new global::Quaratia.SizeD(a.Width, BorderWidth);
            }
            if (shape == Quaratia.Platform.Shape.VerticalLine)
            {
                return new global::Quaratia.SizeD(BorderWidth, a.Height);
            }
            return base.XLRH(a);
        }

        internal void syp3(global::Geometry.Vector2D origin, global::Geometry.Vector2D delta)
        {
            if (M0TD() == null)
            {
                return;
            }
            // A call with both origin and delta passing the QA5A check changes nothing, so it
            // returns before any property write or change event.
            if (origin.IsZero() && delta.IsZero())
            {
                return;
            }
            var dictionary = new Dictionary<Jm8.Pma, global::Geometry.Vector2D>();
            var dictionary2 = new Dictionary<Jm8.Pma, global::Quaratia.SizeD>();
            foreach (var view in RFO.SF0.J0xZ(this))
            {
                var info = q0Ma(view);
                var head = info.Head;
                // Views where the object is not placed, or whose head style overrides none of
                // location, size and rotation, keep their current bounds.
                if (nI9b.oI9j.Ignore(info.Placed))
                {
                    continue;
                }
                if (!Jxxn.nxxf.Fm3h(head[Quaratia.Constants.PName.LOCATION]) && !Jxxn.nxxf.Fm3h(head[Quaratia.Constants.PName.SIZE]) && !Jxxn.nxxf.Fm3h(head[Quaratia.Constants.PName.ROTATION]))
                {
                    continue;
                }
                // Each view's rect is scaled in its own rotated frame, so rotated instances scale
                // along their own axes.
                var bounds = new gxqi.Qxqy(info.Location, y0hl(view));
                SxqS.SxqM transform = new SxqS.SxqM(bounds, ((yxda.Cxdq<double>)info[Quaratia.Constants.PName.ROTATION]).Value);
                gxqi.Qxqy scaled = transform.LChv(origin, delta);
                QypG(ref scaled, transform, origin, delta);
                dictionary[view] = scaled.Location;
                dictionary2[view] = scaled.Size;
            }
            // Locations for every view are written before any size. All new rects are computed
            // first, so writing them cannot affect the values read for a later view.
            foreach (var pair in dictionary)
            {
                N0Mu(Quaratia.Constants.PName.LOCATION, pair.Value, pair.Key);
            }
            foreach (var pair in dictionary2)
            {
                N0Mu(Quaratia.Constants.PName.SIZE, pair.Value, pair.Key);
            }
            OnResized(EventArgs.Empty);
        }

        private void QypG(ref gxqi.Qxqy rect, SxqS.SxqM transform, global::Geometry.Vector2D origin, global::Geometry.Vector2D delta)
        {
            // Rects wider or taller than 20000 are clamped; below that limit the scaled rect from
            // the first transform is kept unchanged.
            bool flag = rect.Width > 20000.0;
            bool flag2 = rect.Height > 20000.0;
            if (!(flag | flag2))
            {
                return;
            }
            double num = origin.X;
            double num3 = delta.X;
            // Only the overflowing axis is adjusted. When the origin sits at 0 the far edge moves,
            // so delta is shrunk; otherwise the origin is pulled toward 1 so the scaled width
            // lands on 20000. For a transform width of 4000, delta becomes 20000/4000 - 1 = 4.
            if (flag)
            {
                if (global::Utilities.Numerics.NumericExtensions.IsZero(num, 1E-05))
                {
                    num3 = 20000.0 / transform.Width - 1.0;
                }
                else
                {
                    num = 1.0 - 20000.0 / transform.Width;
                }
            }
            double num2 = origin.Y;
            double num4 = delta.Y;
            if (flag2)
            {
                if (global::Utilities.Numerics.NumericExtensions.IsZero(num2, 1E-05))
                {
                    num4 = 20000.0 / transform.Height - 1.0;
                }
                else
                {
                    num2 = 1.0 - 20000.0 / transform.Height;
                }
            }
            // The rect is recomputed from the same transform with the clamped origin and delta, so
            // only the ref result changes.
            rect = transform.LChv(new global::Geometry.Vector2D(num, num2), new global::Geometry.Vector2D(num3, num4));
        }

        public IEnumerable<List<CxA6.lxAZ>> WorldPoints()
        {
            return Wypw(SizingRect);
        }

        public IEnumerable<List<CxA6.lxAZ>> Wypw(nxqb.IPointQuad sizingRect)
        {
            // Each stored loop is mapped from the unit square onto the given sizing rect.
            return MultipleControlPoints(0.0).Select(loop => TransformSegmentsToSizing(loop, sizingRect).ToList());
        }

        private void kypt(kxuF.SxuJ target, double outset, double offset)
        {
            gxqi.Qxqy rect = SizingRect.RCh7();
            target.QW4n = rect;
            target.TW4U = BoxModel;
            target.qW4u(e00q());
            double borderWidth = BorderWidth;
            global::Strokes.StrokePen mAvp2;
            // With a line pattern set, the cached pen renderState is used, or a pen is built from the
            // sizing rect when the cache is null. With no pattern, a fully opaque pen of border
            // width is used so geometry is still produced.
            if (LinePattern != Quaratia.Platform.LineStyle.None)
            {
                mAvp2 = renderState;
                if (mAvp2 == null)
                {
                    rect = SizingRect.RCh7();
                    mAvp2 = w0hz((nxqb.IPointQuad)rect, null);
                }
            }
            else
            {
                nxAg.NxAU color = nxAg.NxAU.fmof();
                mAvp2 = color.lm7n(1.0);
                mAvp2.Width = borderWidth;
            }
            vectorData.jW4Y = mAvp2;
            vectorData.lW4c = outset;
            vectorData.WW4N = offset;
        }

        private void Mypd(double offset, double outset, int start = -1, int count = 0)
        {
            kypt(vectorData, outset, offset);
            // Unplaced objects get their outline reset and no paths.
            if (!Placed)
            {
                vectorData.PW4O();
                return;
            }
            // Pie shapes use round joins, every other shape uses miter joins.
            vectorData.fW46 = (Shape != Quaratia.Platform.Shape.Pie) ? Quaratia.Platform.Drawing.LineJoin.Miter : Quaratia.Platform.Drawing.LineJoin.Round;
            List<List<LxAn.xxAf>> list = WorldBezierCurves(outset, true, false);
            // A negative start means all path groups. A range past the end yields an empty list
            // rather than throwing.
            if (start >= 0)
            {
                list = (list.Count >= start + count) ? list.GetRange(start, count) : new List<List<LxAn.xxAf>>();
            }
            vectorData.TW4S = list;
            // Outline build failures are swallowed so drawing goes on, except in debug runs where
            // they propagate.
            try
            {
                vectorData.wW44(offset, !X0sU);
            }
            catch (Exception)
            {
                if (DebugTools.DebugSettings.RunDebug)
                {
                    throw;
                }
            }
        }

        internal void wypY(Quaratia.Platform.Shape shape, bool toLine = true, bool silent = false, bool skipCapture = false)
        {
            var state = new avn
                    {
                        toLine = toLine
                    };
            if (!global::Quaratia.Platform.PlatformEnumExtensions.IsLine(shape))
            {
                return;
            }
            if (!state.toLine && G2e.a2K.Svac(Shape))
            {
                return;
            }
            if (M0TD() == null)
            {
                return;
            }
            // Before the per-view loop, the current height or width is stored in lastSize so each view
            // derives its new size from one shared base value. Silent or skipCapture calls reuse
            // the stored value.
            if (state.toLine && !silent && !skipCapture)
            {
                if (global::Quaratia.Platform.PlatformEnumExtensions.O1PF(shape))
                {
                    lastSize.Height = Height;
                }
                else
                {
                    lastSize.Width = Width;
                }
            }

            foreach (var view in RFO.SF0.J0xZ(this))
            {
                var info = q0Ma(view);
                var head = info.Head;
                // A view is processed only when it overrides SIZE, or when converting to a line
                // and it overrides BORDER_WIDTH.
                if (!Jxxn.nxxf.Fm3h(head[Quaratia.Constants.PName.SIZE]) && !(state.toLine && Jxxn.nxxf.Fm3h(head[Quaratia.Constants.PName.BORDER_WIDTH])))
                {
                    continue;
                }
                var size = y0hl(view);
                if (global::Quaratia.Platform.PlatformEnumExtensions.O1PF(shape))
                {
                    size.Height = IyzC(lastSize.Height, info, ref state);
                }
                else
                {
                    size.Width = IyzC(lastSize.Width, info, ref state);
                }
                // The active view goes through G0hG so layout updates. Other views only get their
                // stored size replaced.
                if (view == CurrentAdaptiveView)
                {
                    G0hG(size, false, true);
                }
                else
                {
                    N0Mu(Quaratia.Constants.PName.SIZE, size, view);
                }
            }
            // Silent calls update the sizes without raising the change event.
            if (!silent)
            {
                OnResized(EventArgs.Empty);
            }
        }

        /// <summary>The state wypY shares with IyzC (a compiler-made closure in build A).</summary>
        private struct avn
        {
            public bool toLine;
        }

        /// <summary>
        /// The thin side of a line shape in one view: converting to a line gives the view's border
        /// width (a line is as thick as its border, see XLRH); converting back gives the size
        /// stored in lastSize, or 100 when that is within 1e-5 of zero (the readable
        /// ResolveBorderWidth in VectorShape.9.cs).
        /// </summary>
        private static double IyzC(double lastValue, Sxxh.ixxc info, ref avn state)
        {
            if (state.toLine)
            {
                return ((yxda.Cxdq<double>)info[Quaratia.Constants.PName.BORDER_WIDTH]).Value;
            }
            return global::Utilities.Numerics.NumericExtensions.IsZero(lastValue, 1E-05) ? 100.0 : lastValue;
        }

        // from VectorShape.9.cs (build A's zyzu)
        internal void UpdateVectorShape(Quaratia.Platform.Shape shape, List<List<CxA6.lxAZ>> curves)
        {
            Quaratia.Platform.Shape oldShape = this.Shape;
            // Curves without drawable points are dropped only when a Bracket shape turns into a
            // vector.
            if (global::Quaratia.Platform.PlatformEnumExtensions.Bracket(oldShape) && global::Quaratia.Platform.PlatformEnumExtensions.IsVector(shape))
            {
                IEnumerable<List<CxA6.lxAZ>> drawableCurves = curves.Where(HasDrawablePoints);
                SetVectorPoints(drawableCurves);
            }
            Quaratia.Platform.Shape newShape;
            // Shapes reporting Left or Top are stored as Rectangle. The line sizing below still uses
            // the requested shape.
            if (!global::Quaratia.Platform.PlatformEnumExtensions.Left(shape) && !global::Quaratia.Platform.PlatformEnumExtensions.Top(shape))
            {
                newShape = shape;
            }
            else
            {
                newShape = Quaratia.Platform.Shape.Rectangle;
            }
            this.Shape = newShape;
            // The old line shape gives its thickness back first (wypY with toLine false) and the
            // nearest-point cache is cleared before the new shape is made a line.
            this.wypY(oldShape, false, false, false);
            this.NearestPointCurves = null;
            this.wypY(shape, true, false, false);
        }

        /// <summary>
        /// Bakes the rotation into the points: the shape becomes a vector with the same outline on
        /// the page and no rotation (SyzH's steps with a rotation of 0, and RMZ's split of curves).
        /// The world points are read before the rotation is cleared.
        /// </summary>
        internal void oyzX()
        {
            if (!G2e.a2K.Svac(Shape))
                UpdateVectorShape(Quaratia.Platform.Shape.Vector, MultipleControlPoints(0d));
            var paths = WorldPoints().ToList();
            SetRotation(0d, 0d);
            AutoFitHeight = false;
            AutoFitWidth = false;
            SetLocSizeAndControlPoints(paths);
        }

        /// <summary>A curve can be drawn when at least one of its points has a segment after it.</summary>
        private static bool HasDrawablePoints(List<CxA6.lxAZ> curve)
        {
            return curve.Any(point => point.HigherSegmentExists);
        }

        public override bool ForceUpdate => Shape == Quaratia.Platform.Shape.Placeholder;

        public void SetOverrideFill(GxQJ.NxQk value)
        {
            styleState = value;
        }

        /// <summary>
        /// The runs become the shape's one paragraph. Auto-fit is turned on so the object sizes
        /// itself to the new text; the SVG import reads Width afterwards to measure the runs.
        /// </summary>
        public void FitTextSpanToSize(IEnumerable<x2q.j27> runs)
        {
            AutoFitWidth = true;
            AutoFitHeight = true;
            AttributedString = new Y2a.I2u(new T2Q.M2A[] { new T2Q.M2A(runs) });
        }
    }
}
