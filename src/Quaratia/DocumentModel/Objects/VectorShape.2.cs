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

        public override string TypeName => lLQ0.ELQe.ULf1(16710);

        internal void wypY(Quaratia.Platform.Shape shape, bool toLine = true, bool silent = false, bool skipCapture = false)
        {
            var state = new avn
                    {
                        toLine = toLine
                    };
            if (!global::Quaratia.Platform.PlatformEnumExtensions.J1Po(shape))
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

            foreach (var view in lyUF.QyUL.WyUi(this))
            {
                var info = aIPK(view);
                var head = info.Head;
                // A view is processed only when its dO86 flag is set, or when converting to a line
                // and its UOJ6 flag is set.
                if (!XA19.eA1s.eA1T(head.dO86()) && !(state.toLine && XA19.eA1s.eA1T(head.UOJ6())))
                {
                    continue;
                }
                var size = info.Size;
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
                    info.Size = size;
                }
            }
            // Silent calls update the sizes without raising the change event.
            if (!silent)
            {
                OnResized(EventArgs.Empty);
            }
        }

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
            if (origin.IsNaN() && delta.IsNaN())
            {
                return;
            }
            var dictionary = new Dictionary<COnD.eOn7, global::Geometry.Vector2D>();
            var dictionary2 = new Dictionary<COnD.eOn7, global::Quaratia.SizeD>();
            foreach (var view in lyUF.QyUL.WyUi(this))
            {
                var info = aIPK(view);
                var head = info.Head;
                // Views where the object is not placed, or none of the three checked header flags
                // is set, keep their current bounds.
                if (nI9b.oI9j.Ignore(info.Placed))
                {
                    continue;
                }
                if (!XA19.eA1s.eA1T(head.uO8C()) && !XA19.eA1s.eA1T(head.dO86()) && !XA19.eA1s.eA1T(head.nO2q()))
                {
                    continue;
                }
                // Each view's rect is scaled in its own rotated frame, so rotated instances scale
                // along their own axes.
                var bounds = new gxqi.Qxqy(info.Location, info.Size);
                SxqS.SxqM transform = new SxqS.SxqM(bounds, info.Rotation);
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
            List<List<LxAn.xxAf>> list = cyz1(outset, true, false);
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

        public override void RenderInvisible(global::Quaratia.TypeDictionaryAutogen.Wrappers.RenderContext args)
        {
            if (args.MaskHiddenObjects)
            {
                nxqb.IPointQuad rect = SizingRect;
                Ix7j.jx7C graphics = args.U0uJ();
                kxuF.SxuJ.fW4G(graphics, out double scale, out double outset);
                if (Shape != Quaratia.Platform.Shape.Vector)
                {
                    // The outset-grown sizing rect is cached so Hypm returns it during this draw.
                    // It is cleared afterwards so later calls compute it again.
                    _CachedInternalSizingRect = Hypm(outset);
                    double augmentedBorderWidth = BorderWidth + outset;
                    nxAg.NxAU color = J0s1.Color;
                    // Opacity is taken from the mask colour's alpha and applied as a layer. The
                    // brush itself is drawn fully opaque so overlapping parts do not add up alpha.
                    double opacity = color.cmok();
                    color = J0s1.Color;
                    bxAi.MxAy brush = new bxAi.MxAy(color.WithAlpha(255));
                    using (exQj.dxQC.km68(graphics, default(global::Geometry.Vector2D), opacity, double.NaN))
                    {
                        jxqo.yxqY geometry = jxqo.yxqY.dWvW(this.e00q(), this.Shape, this._CachedInternalSizingRect.RCh7(), augmentedBorderWidth, this.BoxModel, this.CrossHairOffset, scale, true);
                        geometry.iCh4();
                        bool hasFirstPaths = geometry.lWsr.Any();
                        bool hasSecondPaths = geometry.gWsp.Any();
                        using (TextRectObject.PushRotation(graphics, rect.Center, rect.Rotation))
                        {
                            var outline = new rxAc.PathData(null, this.BoxModel);
                            outline.AddItems(geometry.YAzB, true);
                            graphics.gCy3(brush, outline);
                            // Closed runs are filled as closed paths, open runs as open ones, each
                            // at the augmented border width.
                            if (hasFirstPaths)
                            {
                                graphics.tCyO(brush, geometry.lWsr.Select(items => rxAc.PathData.FromItems(augmentedBorderWidth, true, items)).ToList());
                            }

                            if (hasSecondPaths)
                            {
                                graphics.tCyO(brush, geometry.gWsp.Select(items => rxAc.PathData.FromItems(augmentedBorderWidth, false, items)).ToList());
                            }
                        }
                    }
                    _CachedInternalSizingRect = null;
                }
                else
                {
                    // Vector shapes are drawn relative to their location, so the rotation centre
                    // is offset by that location.
                    using (exQj.dxQC.km68(graphics, rect.Location, double.NaN, double.NaN))
                    {
                        Mypd(0.0, outset, -1, 0);
                        using (TextRectObject.PushRotation(graphics, rect.Center - rect.Location, rect.Rotation))
                        {
                            List<rxAc.PathData> fills = vectorData.BW4I();
                            if (fills.Any())
                            {
                                graphics.tCyO(J0s1, fills);
                            }

                            List<rxAc.PathData> list = rxAc.PathData.FromCurves(vectorData.cW4f, BorderWidth + outset, BoxModel);
                            if (list.Any())
                            {
                                graphics.hCyh(new global::Strokes.StrokePen(J0s1, BorderWidth), list);
                            }
                        }
                    }
                }
            }
        }

        public override bool ForceUpdate => Shape == Quaratia.Platform.Shape.Placeholder;

        public void Qyph(GxQJ.NxQk value)
        {
            styleState = value;
        }

        private nxqb.IPointQuad Hypm(double outset = 0.0)
        {
            if (_CachedInternalSizingRect != null)
            {
                return _CachedInternalSizingRect;
            }
            // Negative outset is limited so the inflation never goes below zero. For example, an
            // outset of -3 with a border of 2 inflates by 0.
            return eAZd.PAZt.EASZ(System.Math.Max(outset + BorderWidth, 0.0), BoxModel, SizingRect, Shape);
        }
    }
}
