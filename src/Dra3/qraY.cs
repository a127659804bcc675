/*
 * Draws one wrapped object inside a rounded area with a background and a border. NVV2 sizes itself
 * from the Bounds that each subclass supplies. FL7s then scales and offsets the Bounds region onto
 * Content before it calls the subclass's wL7F, and OnPaint paints the background and the border
 * around that drawing. KVIx and YVIN wrap an RVIg source, while LVII and CVIU wrap a document
 * object. Each constructor stores and updates its wrapped object before it calls JVVp, because
 * JVVp reads Bounds.
 */
using System;
using System.Collections.Generic;
using Quaratia.DocumentModel.Objects;
using Quaratia.Objects;

namespace Dra3
{
    public partial class qraY : SZF.TZL
    {
        public abstract partial class NVV2 : BUaS.PUaZ
        {
            /// <summary>
            /// Reads Bounds, so it may only run once the subclass has set its wrapped object. QL79
            /// runs last, so the padded content size is checked after the other settings are
            /// applied.
            /// </summary>
            public void JVVp()
            {
                XUkV(false);
                MUkO(eAZd.PAZt.YASM(Bounds.Size, 256d, 16d));
                dUaa(false);
                SUa2(false);
                QL79();
            }

            protected override void FL7s(object sender, f1JK.i1Ju e)
            {
                xAkU.PAk1 t = VMcZ.XMcX.zMcS(e.a1Jl(), VL7L(), VOPp.oOP2.TO5C(VL7L()));
                global::Geometry.Rect bounds = Bounds;
                // The scale factors map Bounds onto Content. For example, Content 200 wide over
                // Bounds 100 wide gives 2 on x. The shift by the negated bounds location then
                // makes the bounds' corner the drawing origin.
                t.DFg6(Content.Width / bounds.Width, Content.Height / bounds.Height);
                t.jFgP(-bounds.Location);
                using (VUyP.qUy6.fU1V())
                {
                    wL7F(t);
                }
            }

            protected override void QL79()
            {
                // The padded size is the content plus one border on each side, so content 100 by
                // 60 with a border of 4 gives 108 by 68. RO9Q and EO9n are called only when a
                // padded size exceeds AO9o() or yO9v(), so this step never reduces them.
                double unscaledBorderSize = gUig.yUir.Current.bU3m();
                double sx = Content.Width + unscaledBorderSize * 2.0;
                double sy = Content.Height + unscaledBorderSize * 2.0;
                if (sx > AO9o())
                    RO9Q(sx);
                if (sy <= yO9v())
                    return;
                EO9n(sy);
            }

            protected static IDisposable iVVz(IEnumerable<Repeater> repeaters)
            {
                // The captures go into a List at once, so each repeater's ShouldCache is read at
                // call time and not when the result is disposed. Disposing the returned object
                // disposes every capture in the list.
                List<YVS5.dVSP> traps = eVaz.mVap.lVD1<YVS5.dVSP>(eVaz.mVap.Select<Repeater, YVS5.dVSP>(repeaters,
                    repeater => YVS5.dVSP.QVS4(new bVak.tVal<bool>(val => repeater.ShouldCache = val), repeater.ShouldCache)));
                return new YVS5.dVSP(new rVaK.dVau(() =>
                {
                    foreach (YVS5.dVSP trap in eVaz.mVap.DVkI<YVS5.dVSP>(traps))
                        trap.Dispose();
                }), null);
            }

            public override void OnPaint(f1JK.i1Ju e)
            {
                xAkU.PAk1 gs = e.a1Jl();
                global::Geometry.Rect bounds1 = Content.wO9U();
                AAfl.ShapePath shape = AAfl.ShapePath.CreateRoundedRectangle(eAZd.PAZt.Center(bounds1.Size, this.wO9U()), new BAW8.BoundingBox?(new BAW8.BoundingBox(0.0)), Quaratia.Platform.BoxModel.BorderBox, 0.0);
                KABK.fABu backgroundColor;
                // The full RichTextBoxBackgroundColor is used when CO95() is true; otherwise it is
                // the same colour with alpha 51.
                if (CO95())
                    backgroundColor = gUig.yUir.zUBD().RichTextBoxBackgroundColor;
                else
                    backgroundColor = gUig.yUir.zUBD().RichTextBoxBackgroundColor.WithAlpha(51.0);
                gs.QFgk(backgroundColor.pABp(), shape);
                // Order matters here: the background fill goes under the base content, and the
                // border is stroked afterwards so it stays on top.
                base.OnPaint(e);
                KABK.fABu borderColor = gUig.yUir.zUBD().aL4a();
                gs.tFgK(borderColor.VABz(gUig.yUir.Current.bU3m()), this.GO90());
            }
        }

        public class KVIx : NVV2
        {
            protected readonly SIDp.xID2 RVIg;

            public KVIx(SIDp.xID2 source)
            {
                this.RVIg = source;
                // RVIg must be assigned and updated before JVVp, which reads Bounds through it.
                this.RVIg.Update(cOf5.oOfP.Preview(null, true, false, false));
                this.JVVp();
            }

            public override global::Geometry.Rect Bounds => this.RVIg.IICi(false);

            public override iA1F.HA1L VL7L()
            {
                return lyUF.QyUL.jyU9(this.RVIg).nyOu();
            }

            public override void wL7F(xAkU.PAk1 graphics)
            {
                using (VUyP.qUy6.fU1V())
                {
                    this.RVIg.DICf(graphics, this.Bounds, true);
                    cyNs.RenderContext gs = new cyNs.RenderContext(graphics, false, false, null);
                    gs.jycI(true);
                    // The repeater trap on RVIg lasts only while iICe draws, which happens after
                    // DICf has drawn with the current Bounds.
                    using (this.TrapRepeaters())
                        this.RVIg.iICe(gs, false);
                }
            }

            private IDisposable TrapRepeaters() => RepeaterFunctions.WyPt(this.RVIg);
        }

        public class YVIN : KVIx
        {
            /// <summary>
            /// The cast holds because the only constructor takes a SyMy.ByMI.
            /// </summary>
            private DynamicPanel GetDynamicPanel() => ((SyMy.ByMI) this.RVIg).dyMB();

            public YVIN(SyMy.ByMI panel)
                : base(panel)
            {
            }

            public override global::Geometry.Rect Bounds
            {
                get
                {
                    // With FitToContent set, the bounds come from IICi. Otherwise RVIg.Bounds is
                    // combined with the panel Rect shifted by FLRY(null), and the result is made
                    // relative to that shifted rect's location.
                    if (this.GetDynamicPanel().FitToContent)
                        return this.RVIg.IICi(false).HA5D();
                    global::Geometry.Rect bounds2 = this.RVIg.Bounds;
                    global::Geometry.Rect rect2 = this.GetDynamicPanel().Rect + this.GetDynamicPanel().FLRY(null);
                    return eAZd.PAZt.zAZk(bounds2, rect2, true) - rect2.Location;
                }
            }
        }

        public class LVII : NVV2
        {
            private readonly eI6b.FI6j documentObject;

            public LVII(eI6b.FI6j obj)
            {
                this.documentObject = obj;
                this.documentObject.Update(cOf5.oOfP.Preview(null, true, false, false));
                this.JVVp();
            }

            public override global::Geometry.Rect Bounds
            {
                get
                {
                    // Measured under the same OutsideShadow preview-style trap that wL7F draws
                    // under. iI8B() decides between UIPc and the plain Rect.
                    using (this.documentObject.TrapPreviewStyle(ObjectConstants.Id.OutsideShadow))
                        return !this.documentObject.iI8B() ? this.documentObject.Rect : this.documentObject.UIPc(true, true, false, true, true);
                }
            }

            public override iA1F.HA1L VL7L()
            {
                return lyUF.QyUL.jyU9(this.documentObject).nyOu();
            }

            /// <summary>
            /// A hook for subclasses to adjust the context before drawing; CVIU adds MaskImageMaps
            /// on top of it.
            /// </summary>
            protected virtual cyNs.RenderContext ML7H(xAkU.PAk1 graphics)
            {
                cyNs.RenderContext gs = new cyNs.RenderContext(graphics, false, false, null);
                gs.jycI(true);
                return gs;
            }

            public override void wL7F(xAkU.PAk1 graphics)
            {
                // The scopes nest, so the draw-state trap opens first and is released last, around
                // the preview style and the fU1V scope.
                using (this.TrapDrawState())
                {
                    using (this.documentObject.TrapPreviewStyle(ObjectConstants.Id.OutsideShadow))
                    {
                        using (VUyP.qUy6.fU1V())
                        {
                            this.documentObject.uI51(this.ML7H(graphics), true);
                        }
                    }
                }
            }

            private IDisposable TrapDrawState()
            {
                // The checks run in order and the first match wins. A Repeater uses its own Hy5g,
                // panels and reference objects trap their inner diagram, and a TableCell captures
                // SoloDraw. Any other object gets null, which a using statement accepts and skips
                // on dispose.
                if (this.documentObject is Repeater repeater)
                    return repeater.Hy5g();
                if (this.documentObject is DynamicPanel dynamicPanel)
                    return RepeaterFunctions.WyPt(dynamicPanel.CurrentPanelDiagram);
                if (this.documentObject is ReferenceDiagramObject diagramObject)
                    return RepeaterFunctions.WyPt(diagramObject.Diagram);
                if (!(this.documentObject is TableCell cell))
                    return (IDisposable) null;
                return YVS5.dVSP.QVS4(new bVak.tVal<bool>(val => cell.SoloDraw = val), cell.SoloDraw);
            }
        }

        public class CVIU : LVII
        {
            public CVIU(eI6b.FI6j obj)
                : base(obj)
            {
            }

            protected override cyNs.RenderContext ML7H(xAkU.PAk1 graphics)
            {
                cyNs.RenderContext gs = base.ML7H(graphics);
                // This is the only difference from LVII: image maps are masked in the render
                // context.
                gs.MaskImageMaps = true;
                return gs;
            }
        }
    }
}
