/*
 * Draws and rasterises a diagram object and computes how far its border, arrow heads and outer
 * shadow reach past its rectangle. It also walks the object's container chain to find its owner,
 * its top-most ancestor and the layer that ancestor sits on. y0hA draws into a fresh image by
 * setting up scale, clip and translation or rotation on a context before calling Render, then
 * disposing the context. u0hj builds a margin rectangle step by step, and y0Mw turns border
 * settings into a pen. Most lookups go through the parent field j0sb, recursing up through parents
 * that are oJ2 instances.
 */
using System;
using System.Collections.Generic;

using Quaratia.DocumentModel;
using Quaratia.DocumentModel.Objects;
using Quaratia.Platform;

namespace YJv
{
    public abstract partial class oJ2 : pxsC.gxsT, uJ0.ILifeCycleItem, SJf.NJO, Gxd9.MxdE
    {
        public void i0hX(Ix7j.jx7C context, bxAi.MxAy brush, gxqi.Qxqy bounds)
        {
            // Fills the object's rotated rectangle, shaped by BoxModel, with the given brush.
            context.gCy3(brush, rxAc.PathData.FromRoundedRectangle(new SxqS.SxqM(bounds, Rotation), global::Quaratia.RectD.Zero, BoxModel, 0d));
        }

        /// <summary>
        /// Returns an image sized to targetSize, or to bounds.Size when targetSize is empty. The
        /// context is disposed before returning, so only the image stays usable.
        /// </summary>
        public ox7b.IImage y0hA(gxqi.Qxqy bounds, IxxO.hxx0 text, gxqi.Qxqy clip = default, double angle = double.NaN,
            global::Quaratia.SizeD targetSize = default, bool option = false)
        {
            global::Quaratia.SizeD size = targetSize.IsEmpty() ? bounds.Size : targetSize;
            ox7b.IImage result = AppRuntime.AppHost.DebugConsole.iCx8(size, Quaratia.Platform.RichTextServices.LineHeightOptions.Browser, out Ix7j.jx7C context, true, true);
            context.tCyc(true);
            // Paints the whole image first, so areas the object does not cover still get this
            // fill.
            context.tCym(new bxAi.MxAy(nxAg.NxAU.Lmoe()), 0d, 0d, result.Width, result.Height);
            // Scales when a different target size is asked for: bounds 200x100 with target 100x100
            // gives factors 0.5 and 1.
            if (!targetSize.IsEmpty() && targetSize != bounds.Size)
            {
                double w = targetSize.Width / bounds.Width;
                double h = targetSize.Height / bounds.Height;
                context.LCxJ(w, h);
            }

            bool clipped = !clip.IsEmpty(false);
            if (clipped)
            {
                // The clip is moved into the object's local space by subtracting bounds.Location
                // and is paired with a rectangle at the origin of the image size.
                context.YCxZ((nxqb.IPointQuad)(clip - bounds.Location), (nxqb.IPointQuad)new gxqi.Qxqy(global::Geometry.Vector2D.Zero, size));
            }

            // NaN means no rotation, so the object's top-left is simply shifted to the origin.
            if (global::Shared.Numerics.NumberExtensions.IsNaN(angle))
            {
                context.BCxN(-bounds.Location);
            }
            else
            {
                // Otherwise these three steps rotate by -angle around the bounds centre.
                context.BCxN(bounds.Center - bounds.Location);
                context.MCyz(-angle);
                context.BCxN(-bounds.Center);
            }

            var renderer = new global::Quaratia.TypeDictionaryAutogen.Wrappers.RenderContext(ixuW.hxuD.LWuE(context, text, true), false, false, null);
            renderer.O0u7(option);
            Render(renderer);
            // This extra call after rendering is made only when a clip was set and the host
            // reports OS.PC.
            if (clipped && AppRuntime.AppHost.Options.wCns() == OS.PC)
            {
                context.mCxC();
            }
            context.Dispose();
            return result;
        }

        /// <summary>
        /// Starts from rWyH and widens the rectangle for a thick border, for arrow heads that
        /// exceed the rectangle (unless ignoreArrows), and for an enabled outer shadow when
        /// includeShadow is set.
        /// </summary>
        public gxqi.Qxqy u0hj(IxxO.hxx0 text, bool includeShadow = true, bool ignoreArrows = false)
        {
            gxqi.Qxqy d = gxqi.Qxqy.rWyH;
            VectorShape vector = this as VectorShape;
            bool arrowsExceed = vector != null && vector.ExceedsRectangle() && !ignoreArrows;
            double border = BorderWidth;
            global::Quaratia.SizeD size = Size;

            if (!G2e.a2K.TvRF(BoxModel) || arrowsExceed || border > size.Height || border > size.Width)
            {
                // An Outside box model counts the border twice, so border 3 gives an extent of 6.
                double extent = BoxModel == Quaratia.Platform.BoxModel.Outside ? border * 2.0 : border;
                if (extent > 1.0)
                {
                    // For extent 6 this is a square of side 6 centred on the origin, then combined
                    // with SizeD.One.
                    d = global::Geometry.Vector2D.Zero.SquareAt(global::Shared.Numerics.NumberExtensions.Floor(extent), Quaratia.Platform.Position.Center) + global::Quaratia.SizeD.One;
                }
                else if (extent == 1.0 || !(this is ImageBox))
                {
                    d = gxqi.Qxqy.LWyF;
                }

                if (arrowsExceed)
                {
                    d = exQj.dxQC.Em6r(d, vector.ArrowHeadRect(border), true);
                }
            }

            if (includeShadow && OuterShadow.On)
            {
                gxqi.Qxqy rect = Rect;
                // Adds only the part the shadow adds beyond Rect, found by subtracting Rect from
                // the shadow-expanded rectangle.
                d = d + (w0h2(rect, OuterShadow, 0d) - rect);
            }

            return d;
        }

        /// <summary>
        /// A given style supplies width, fill and pattern in place of the object's own border
        /// settings.
        /// </summary>
        protected global::Strokes.StrokePen w0hz(nxqb.IPointQuad shape, Sxxh.ixxc style = null)
        {
            if (style != null)
                return y0Mw(shape, style.BorderWidth, BoxModel, style.BorderFill, style.LinePattern);
            else
                return y0Mw(shape, BorderWidth, BoxModel, BorderFill, LinePattern);
        }

        protected static global::Strokes.StrokePen y0Mw(object shape, double borderWidth, BoxModel boxModel, object borderFill, LineStyle linePattern)
        {
            // With no line pattern the pen is transparent but keeps borderWidth.
            if (linePattern == LineStyle.None)
                return new global::Strokes.StrokePen(norratra.HtN.avcn().TRANSPARENT_COLOR, borderWidth);

            var rect = new gxqi.Qxqy(((nxqb.IPointQuad)shape).Location, ((nxqb.IPointQuad)shape).Size);
            // When wvRH accepts the box model, each side moves out by the border width: width 2
            // adds (-2,-2,4,4).
            if (G2e.a2K.wvRH(boxModel))
                rect += new gxqi.Qxqy(-borderWidth, -borderWidth, 2 * borderWidth, 2 * borderWidth);

            // The border fill is evaluated over the rotated, possibly enlarged rectangle, and the
            // pattern is applied afterwards.
            var pen = new global::Strokes.StrokePen(((GxQJ.NxQk)borderFill).MCx1(new SxqS.SxqM(rect, ((nxqb.IPointQuad)shape).Rotation), true), borderWidth);
            G2e.a2K.bvxH(pen, linePattern);
            return pen;
        }

        #region 杂物
        public global::Quaratia.SizeD c0Tl()
        {
            return new global::Quaratia.SizeD(MinWidth, MinHeight);
        }

        public virtual double MinWidth { get; } = 1.0;

        public virtual double MinHeight { get; } = 1.0;
        /// <summary>
        /// Reads data from the Repeater of the owning object set and is null when there is no owner
        /// or repeater. Assignments are ignored.
        /// </summary>
        public virtual UJo.BJY Data
        {
            get
            {
                zYA.yYH owner;
                Repeater repeater;
                if ((owner = v0TC()) == null || (repeater = owner.Repeater) == null)
                {
                    return null;
                }
                return repeater.Data;
            }
            set
            {
            }
        }

        public zYA.yYH v0TC()
        {
            return vFm.MFw.AsDiagramObjectSet(M0TD());
        }

        /// <summary>
        /// Climbs containers until one is a tJh. Any container on the way that is not a tJh is cast
        /// to oJ2, so it must be one. Returns null when an object has no container.
        /// </summary>
        public pJE.tJh M0TD()
        {
            Quaratia.DocumentModel.Objects.IDiagramObjectContainer container;
            if ((container = R0Tc()) != null)
            {
                pJE.tJh owner;
                if ((owner = container as pJE.tJh) == null)
                {
                    return ((oJ2)container).M0TD();
                }
                return owner;
            }
            return null;
        }

        /// <summary>
        /// Updates and raises OnResized on the object returned by i0MM, if any.
        /// </summary>
        protected void g0Mt()
        {
            oJ2 root;
            if ((root = i0MM()) != null)
            {
                root.u0hF(true, true);
                root.OnResized(System.EventArgs.Empty);
            }
        }

        protected void H0Mh()
        {
            oJ2 root = this.i0MM();
            if (root != null)
            {
                root.InvalidateArea();
            }
        }

        /// <summary>
        /// Returns this when the owner passes t0wr. When the owner is an oFz, it continues from the
        /// object that PCYZ returns. It returns null in every other case.
        /// </summary>
        public oJ2 i0MM()
        {
            pJE.tJh owner = this.M0TD();
            if (owner != null && owner.t0wr())
            {
                return this;
            }
            OYs.oFz master;
            if ((master = owner as OYs.oFz) != null)
            {
                oJ2 parent = master.PCYZ();
                return parent != null ? parent.i0MM() : null;
            }
            return null;
        }

        dxdh.jxdc Gxd9.MxdE.VCau()
        {
            return this.M0TD();
        }

        /// <summary>
        /// The layer is read from the top-most ancestor, not from this object.
        /// </summary>
        public Quaratia.DocumentModel.Objects.Layer X0TH()
        {
            return this.W0TY().q0sC;
        }

        internal void c0TF(Quaratia.DocumentModel.Objects.Layer layer)
        {
            // Nothing happens when the same layer is set again.
            if (this.q0sC != layer)
            {
                this.q0sC = layer;
                if (layer == null)
                {
                    // Leaving a layer resets these four values on r00O to None and false.
                    this.T0My();
                }
                if (!this.YmsR())
                {
                    this.q0sS.ResetStyleCache(true);
                }
            }
        }

        private void T0My()
        {
            this.r00O().Ami3(Quaratia.Platform.Position.None);
            this.r00O().VmiQ(Quaratia.Platform.Position.None);
            this.r00O().FmiC(false);
            this.r00O().umiI(false);
        }

        public Quaratia.DocumentModel.Objects.Layer W0T2()
        {
            if (this.M0TD() == null)
            {
                return null;
            }
            return this.Y0MT(this.M0TD().o0ti(), false) as Quaratia.DocumentModel.Objects.Layer;
        }

        public oJ2 T0T5()
        {
            if (this.M0TD() == null)
            {
                return this;
            }
            return this.Y0MT(this.M0TD().o0ti(), false);
        }

        /// <summary>
        /// Climbs from layer to layer until the top-most ancestor's layer equals target. A null
        /// target matches the first object whose layer is null.
        /// </summary>
        public oJ2 Y0MT(Quaratia.DocumentModel.Objects.Layer target, bool findCommon = false)
        {
            if (!findCommon)
            {
                Quaratia.DocumentModel.Objects.Layer layer = this.X0TH();
                if (layer == target)
                {
                    return this;
                }
                if (layer == null)
                {
                    return null;
                }
                return layer.Y0MT(target, false);
            }
            else
            {
                Quaratia.DocumentModel.Objects.Layer layer2 = target;
                Quaratia.DocumentModel.Objects.Layer layer3;
                if (layer2 == null)
                {
                    layer3 = null;
                }
                else
                {
                    // With findCommon, target is first replaced by GetLayerIfCurrent, and a null
                    // target stays null.
                    layer3 = layer2.GetLayerIfCurrent((Quaratia.DocumentModel.Objects.DiagramObject)this);
                }
                target = layer3;
                return this.Y0MT(target, false);
            }
        }

        public oJ2 R0M0(Quaratia.DocumentModel.Objects.Layer target)
        {
            Quaratia.DocumentModel.Objects.Layer layer = this.X0TH();
            // Follows the same climb as Y0MT without findCommon, but recurses through R0M0.
            return (layer == target) ? this : ((layer != null) ? layer.R0M0(target) : null);
        }

        public Quaratia.DocumentModel.Objects.IDiagramObjectContainer R0Tc()
        {
            return this.j0sb;
        }

        /// <summary>
        /// Unlike g0Mv, this raises OnParentChanged after storing the parent.
        /// </summary>
        public void p0TN(Quaratia.DocumentModel.Objects.IDiagramObjectContainer parent)
        {
            this.j0sb = parent;
            this.OnParentChanged();
        }

        public virtual oJ2 JCa9()
        {
            return this.j0sb as oJ2;
        }

        public void g0Mv(Quaratia.DocumentModel.Objects.IDiagramObjectContainer parent)
        {
            this.j0sb = parent;
        }

        /// <summary>
        /// True for a null parent as well as for any parent that is not an oJ2.
        /// </summary>
        public bool Q0Tn()
        {
            return !(this.R0Tc() is oJ2);
        }

        /// <summary>
        /// Recurses until JCa9 returns null, so an object with no oJ2 parent returns itself.
        /// </summary>
        public oJ2 W0TY()
        {
            oJ2 parent;
            if ((parent = this.JCa9()) != null)
            {
                return parent.W0TY();
            }
            return this;
        }
        #endregion
    }
}
