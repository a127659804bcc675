/*
 * Writes repeaters, inline frames, image placeholders, screenshots, master instances and
 * connectors through the QBo writer passed as ctx. Most of these writers take an id from a054,
 * open an element with p0cz, place it with N02F on k0es() and finish with h0Nw; the master
 * instance writer ends with l0Nt instead. Repeaters and master instances recurse into nested
 * diagrams through g0SZ and w0SC. Screenshots and connectors render images through y0nO and
 * register each path with F05d. The nested aqo and aqv classes carry the delegates and per-call
 * state handed to the zgc helpers.
 */
using cBB;
using Jm8;
using nxqb;
using OBh;
using OBk;
using pxsC;
using wxDc;
using wxsG;
using YJv;
using YJW;
using Shared.Numerics;
using ugr;
using Quaratia.Platform;
using vxqL = global::Geometry.Vector2D;
using Quaratia.DocumentModel;
using Quaratia.DocumentModel.Objects;
using Quaratia.DocumentModel.Interaction;
using System;
using System.Collections.Generic;
using Wgh;
using YgM;
using bgW;
using System.Linq;
using Quaratia.Common;
using gxqi;
using oP8;
using UxuM = global::Quaratia.SizeD;
using Xxsz;
using G2e;

namespace Ecx
{
    public static partial class Rcs
    {
        private static void WriteRepeater(this object obj, object ctx)
        {
            Repeater repeater = (Repeater)obj;
            QBo writer = (QBo)ctx;
            // Inner repeaters are skipped here, so nothing at all is written for them, not even
            // the outer element.
            if (repeater.IsInnerRepeater)
            {
                return;
            }
            writer.a055(repeater);
            string id = writer.a054((oJ2)obj);
            writer.k0eT().p0cz(id, writer.L05h((oJ2)obj, false, false, false, Array.Empty<string>()), ((oJ2)obj).Name, ((oJ2)obj).ToolTip, S0n3(obj), null, false, null);
            // The back color and border styles are gathered now but used only by the final N02F
            // for the outer element.
            List<ValueTypes.ValuePair<string, string>> styles = new List<ValueTypes.ValuePair<string, string>>();
            styles.AddRange(HBN.D02n(repeater.RepeaterBackColor, fxsm.ColorSaturation(writer.h0eV()), Qxqy.LWyF));
            styles.AddRange(HBN.G02Y(repeater.BorderWidth, repeater.BorderStyle, repeater.BorderColor, ((oJ2)obj).BorderVisibility, repeater.CornerRadius, ((oJ2)obj).CornerVisibility, ((oJ2)obj).BoxModel, fxsm.ColorSaturation(writer.h0eV())));
            // The base diagram is written once under a null x05u scope, wrapped in its own
            // C0N0/E0Nv pair, before any item copies are written.
            using (writer.x05u(null))
            {
                writer.k0eT().C0N0(string.Concat(id, FxDB.bJku(323766)), FxDB.bJku(323784), ((oJ2)obj).Name, ((oJ2)obj).ToolTip);
                g0SZ(repeater.BaseDiagram, ctx);
                writer.k0eT().E0Nv();
            }
            List<int> orderedIds = repeater.CachedOrderedIds;
            Qxqy bounds = HBN.y0ft(obj);
            // With no ordered ids the repeater keeps its own bounds and writes no item copies.
            if (orderedIds.Count != 0)
            {
                using (repeater.PushEnabledRootKey())
                using (writer.e05I(repeater, id))
                {
                    // When CachedUnknown is set, rects are computed with false as the first
                    // argument, no per-item key is pushed, item elements get an empty second
                    // argument, and the outer size is recomputed after the loop.
                    bool unknown = repeater.CachedUnknown;
                    List<List<Qxqy>> itemRects = repeater.CalculateItemRects(!unknown, null, false);
                    vxqL offset = vxqL.Zero;
                    // The offset applies only with a default BoxModel and a visible,
                    // non-transparent border. For example, with BorderWidth 2 and both sides
                    // visible, every item rect moves by (-2, -2).
                    if (((gxsT)obj).uCEn().BoxModel == default(BoxModel) && repeater.BorderStyle != LineStyle.None && !repeater.BorderColor.IsTransparent)
                    {
                        if (a2K.HvxU(((oJ2)obj).BorderVisibility))
                        {
                            offset.X = -repeater.BorderWidth;
                        }
                        if (a2K.Rvx6(((oJ2)obj).BorderVisibility))
                        {
                            offset.Y = -repeater.BorderWidth;
                        }
                    }
                    // Rows of rects are flattened in order, and index walks orderedIds in step, so
                    // the n-th rect pairs with the n-th ordered id.
                    int index = 0;
                    foreach (Qxqy itemRect in zgc.ATqM<List<Qxqy>, Qxqy>(itemRects, row => row, false))
                    {
                        int itemKey = orderedIds[index++];
                        // Item numbers are one-based keys: key 0 becomes item 1, which feeds both
                        // the element id from N0c6 and the x05u scope.
                        int itemNumber = itemKey + 1;
                        // A null scope is allowed here because using skips disposal when the value
                        // is null.
                        IDisposable itemScope = unknown ? null : repeater.PushItemKey(itemKey);
                        using (itemScope)
                        {
                            // Sizes are rounded away from zero, so a width of 12.5 becomes 13 and
                            // 12.4 becomes 12.
                            int height = (int)NumberExtensions.Round(itemRect.Height, 0, MidpointRounding.AwayFromZero);
                            int width = (int)NumberExtensions.Round(itemRect.Width, 0, MidpointRounding.AwayFromZero);
                            Dictionary<string, string> itemStyle = new Dictionary<string, string>();
                            itemStyle[FxDB.bJku(265912)] = string.Format(FxDB.bJku(322614), width, height);
                            string itemElementId = dBc.N0c6(id, itemNumber);
                            writer.k0eT().p0cz(itemElementId, unknown ? "" : FxDB.bJku(323834), null, null, true, null, false, itemStyle);
                            // The item frame uses the same id as the element written just above,
                            // built again from id and itemNumber.
                            writer.k0es().N02F(dBc.N0c6(id, itemNumber), itemRect + offset, 0d, 1d, null, null, null, true, default(FrameScrollBars), false, false);
                            using (writer.x05u(itemNumber))
                            {
                                g0SZ(repeater.BaseDiagram, ctx);
                            }
                        }
                        // Each item element is finished inside the loop, after its key scope has
                        // been disposed.
                        writer.k0eT().h0Nw();
                    }
                    if (unknown)
                    {
                        // The flattened rects are folded with the + operator, starting from the
                        // first rect of the first row. Their combined size plus PaddingSize
                        // replaces the bounds size.
                        IEnumerable<Qxqy> allRects = zgc.ATqM<List<Qxqy>, Qxqy>(itemRects, row => row, false);
                        Qxqy union = zgc.OT4v<Qxqy, Qxqy>(allRects, itemRects[0][0], (total, next) => total + next);
                        bounds.Size = union.Size + repeater.PaddingSize;
                    }
                }
            }
            // The outer frame is placed last, so it sees any size recomputed for the unknown case.
            writer.k0es().N02F(id, bounds, 0d, 1d, null, null, styles, false, default(FrameScrollBars), false, false);
            writer.k0eT().h0Nw();
        }

        private static void WriteInlineFrame(this object obj, object ctx)
        {
            QBo writer = (QBo)ctx;
            InlineFrame frame = (InlineFrame)obj;
            string id = writer.a054((oJ2)obj);
            string frameSource = null;
            // The source stays null when no mJD is found or its looked-up value is null or empty.
            // Otherwise the URL is wrapped between two fixed strings.
            mJD target = zgc.RTqu<mJD>(((oJ2)obj).a0v1());
            if (target != null)
            {
                string url = target.TTXJ(FxDB.bJku(323852));
                if (!string.IsNullOrEmpty(url))
                {
                    frameSource = string.Concat(FxDB.bJku(323880), url, FxDB.bJku(323904));
                }
            }
            writer.k0eT().p0cz(id, writer.L05h((oJ2)obj, false, false, false, Array.Empty<string>()), ((oJ2)obj).Name, ((oJ2)obj).ToolTip, S0n3(obj), null, false, null);
            // The inner frame id comes from AddIdSuffix and is written inside the outer element,
            // which h0Nw then finishes.
            string frameId = AddIdSuffix(id);
            writer.k0eT().E0cj(frameId, ((oJ2)obj).Name, frame.ShowBorder, frame.Scrollbars, frameSource, writer.k0es().E0fI());
            writer.k0eT().h0Nw();
            Qxqy bounds = HBN.y0ft(obj);
            writer.k0es().N02F(id, bounds, 0d, 1d, null, null, null, false, default(FrameScrollBars), false, false);
            // The outer element takes the full bounds and no scrollbar settings. The inner frame
            // gets the WWyQ form of the bounds plus the frame's Scrollbars and ShowBorder flags.
            writer.k0es().N02F(frameId, bounds.WWyQ(), 0d, 1d, null, null, null, false, frame.Scrollbars, frame.ShowBorder, false);
        }

        private static void WriteImagePlaceholder(this object obj, object ctx)
        {
            QBo writer = (QBo)ctx;
            string id = writer.a054((oJ2)obj);
            // The whole element is written inside the c9g scope created for this object and
            // context.
            using (c9g.xvJe(obj, ctx))
            {
                writer.k0eT().p0cz(id, writer.L05h((oJ2)obj, false, false, false, Array.Empty<string>()), ((oJ2)obj).Name, ((oJ2)obj).ToolTip, S0n3(obj), null, false, null);
                Dictionary<string, string> dictionary = new Dictionary<string, string>();
                // The placeholder image is L0nE, the same path a screenshot falls back to when it
                // has no diagram.
                dictionary[FxDB.bJku(316634)] = string.Concat(FxDB.bJku(323930), L0nE, FxDB.bJku(323956));
                // Unlike a screenshot, the placeholder passes rotation with opacity fixed at 1 and
                // hidden scrollbars.
                writer.k0es().N02F(id, HBN.y0ft(obj), ((oJ2)obj).Rotation, 1d, null, dictionary, null, false, FrameScrollBars.Hidden, false, false);
                writer.k0eT().h0Nw();
            }
        }

        private static void WriteScreenshot(this object obj, object ctx)
        {
            QBo writer = (QBo)ctx;
            oJ2 shape = (oJ2)obj;
            string id = writer.a054(shape);
            writer.k0eT().p0cz(id, writer.L05h(shape, false, false, false, Array.Empty<string>()), shape.Name, shape.ToolTip, S0n3(obj), null, false, null);
            writer.k0es().N02F(id, HBN.y0ft(obj), shape.Rotation, shape.Opacity, null, null, null, false, default(FrameScrollBars), false, false);
            string imagePath;
            // The render runs inside a guard built from the cached aqo.jkw callback, which assigns
            // x0nb through jlh, with false as the guard's argument.
            using (Disposables.DisposableAction.Guard(aqo.jkw ?? (aqo.jkw = new Callback<bool>(aqo.jkm.jlh)), false))
            {
                imagePath = RenderScreenshotImage(obj, ctx, id);
            }
            string imageId = string.Concat(id, FxDB.bJku(315996));
            using (c9g scope = c9g.xvJe(obj, ctx))
            {
                using (shape.c0hC(0d))
                {
                    // Under a c0hC(0d) scope, the image rect is the u0hj offset for this writer's
                    // h0eV value grown by the shape size.
                    Qxqy imageRect = shape.u0hj(writer.h0eV(), true, false) + shape.Rect.Size;
                    // The extra image style is added only when c9g.xvJe returned a scope.
                    Dictionary<string, string> imageStyle = (scope != null) ? new Dictionary<string, string> { { FxDB.bJku(317012), FxDB.bJku(271380) } } : null;
                    writer.k0es().N02F(imageId, imageRect, 0d, 1d, null, imageStyle, null, false, default(FrameScrollBars), false, false);
                }
                // The last argument carries imageId only when E0fI() is true; otherwise the fixed
                // prefix is passed alone.
                writer.k0eT().D0Ns(imageId, imagePath, "", string.Concat(FxDB.bJku(322072), writer.k0es().E0fI() ? imageId : ""));
                writer.k0eT().h0Nw();
            }
        }

        private static string RenderScreenshotImage(object obj, object ctx, object id)
        {
            string imagePath;
            // Without a diagram nothing is rendered and the placeholder path L0nE is used, but the
            // path is still registered through F05d below.
            if (((Screenshot)obj).Diagram != null)
            {
                using (((oJ2)obj).c0hC(0d))
                {
                    string imageName = v0n4(ctx, id, Quaratia.Platform.ObjectPersistanceContext.IxStyleState.Normal);
                    // The render rect is the shape's Rect shifted by the same u0hj offset used
                    // when the screenshot element is placed. NaN selects the default rotation of
                    // y0nO.
                    imagePath = y0nO(obj, ctx, ((oJ2)obj).Rect + ((oJ2)obj).u0hj(((QBo)ctx).h0eV(), true, false), imageName, double.NaN);
                }
            }
            else
            {
                imagePath = L0nE;
            }
            ((QBo)ctx).F05d((oJ2)obj, imagePath, Quaratia.Platform.ObjectPersistanceContext.IxStyleState.Normal, null, null);
            return imagePath;
        }

        private static void WriteMasterInstance(this object obj, object ctx)
        {
            QBo writer = (QBo)ctx;
            ReferenceDiagramObject reference = (ReferenceDiagramObject)obj;
            // A view flagged Default is treated as no view, so only a non-default view reaches
            // O0MG.
            Pma view = writer.k0er()?.CurrentView;
            if (view != null && view.Default)
            {
                view = null;
            }
            string id = writer.a054((oJ2)obj);
            // The reference is pushed onto U0eR here and popped by dTqr at the end. This runs on
            // both paths, including a bad master.
            zgc.bTq6<ReferenceDiagramObject>(writer.U0eR(), reference);
            reference.SetUpHtmlOffsets();
            if (!reference.BadMaster)
            {
                writer.a052(reference.ReferredMaster.jCaS());
                int? pageIndex = writer.Y0e9();
                // The last flag is set only when Y0e9 has no page index.
                using (((oJ2)obj).O0MG(default(Quaratia.Platform.ObjectPersistanceContext.IxStyleState), view, !pageIndex.HasValue, false))
                {
                    IxEvaluator evaluator = writer.D0ei();
                    using (evaluator.u1Vw((oJ2)obj, default(int?)))
                    {
                        ixs8 styleContext = ((gxsT)obj).uCEn();
                        Pma previousView = styleContext.Im0p();
                        // The style context view is swapped to ixs8.DmvG while children are
                        // written, then restored to the previous value.
                        styleContext.sm0X(ixs8.DmvG);
                        foreach (oJ2 child in reference.ReferredPage.Diagram.L0wy())
                        {
                            w0SC(child, ctx);
                        }
                        styleContext.sm0X(previousView);
                    }
                }
            }
            // l0Nt runs even for a bad master, so the id is always closed whether or not children
            // were written.
            writer.k0eT().l0Nt(id);
            zgc.dTqr<ReferenceDiagramObject>(writer.U0eR());
        }

        private static void WriteConnector(this object obj, object ctx)
        {
            // The state lives in an aqv instance so the per-segment delegate jlx can read the
            // connector, writer, id and counter.
            aqv state = new aqv();
            state.con = (Connector)obj;
            state.hrc = (QBo)ctx;
            state.id = state.hrc.a054(state.con);
            state.hrc.k0eT().p0cz(state.id, state.hrc.L05h(state.con, false, false, false, Array.Empty<string>()), state.con.Name, state.con.ToolTip, S0n3(state.con), null, false, null);
            // The bounds are passed through mWMo with a zero size before placement, and the
            // connector itself goes to N02F.
            Qxqy bounds = HBN.y0ft(state.con).mWMo(UxuM.Zero);
            state.hrc.k0es().N02F(state.id, bounds, 0d, 1d, state.con, null, null, false, default(FrameScrollBars), false, false);
            // A one-element array serves as the running counter shared by jlx and the loop below.
            state.index = new int[1];
            // Null segments are dropped through jli before any image is written.
            IEnumerable<IPointQuad> rects = zgc.bTuF<IPointQuad>(state.con.GeneratorRectangles(), new igb<IPointQuad, bool>(aqo.jkm.jli));
            foreach (string imagePath in zgc.Select<IPointQuad, string>(rects, new igb<IPointQuad, string>(state.jlx)))
            {
                // Each image path is registered with the current counter value, and the counter
                // then advances by one per segment.
                state.hrc.F05d(state.con, imagePath, state.index[0], null, null);
                state.index[0]++;
            }
            // J0SY is called with false after all segment images, before the element is finished.
            J0SY(state.con, state.hrc, false);
            state.hrc.k0eT().h0Nw();
        }

        private static string WriteImageElement(this object obj, object ctx, object baseId, object suffix, Qxqy rect, bool relative = true, Qxqy? elementRect = null, string imageName = null, double rotation = double.NaN)
        {
            QBo writer = (QBo)ctx;
            // The element id is baseId, a fixed separator and suffix. It also names the rendered
            // image unless imageName is given.
            string id = string.Concat((string)baseId, FxDB.bJku(68758), (string)suffix);
            string imagePath = y0nO(obj, ctx, rect, imageName ?? id, rotation);
            // The image is rendered from rect, but placed at elementRect when one is given.
            Qxqy placement = elementRect ?? rect;
            writer.k0eT().D0Ns(id, imagePath, id, string.Concat(FxDB.bJku(322072), writer.k0es().E0fI() ? id : ""));
            // By default placement is made relative by subtracting the object's Location. Passing
            // relative as false keeps absolute coordinates.
            writer.k0es().N02F(id, relative ? placement - ((oJ2)obj).Location : placement, rotation, 1d, null, null, null, false, default(FrameScrollBars), false, false);
            return imagePath;
        }

        /// <summary>
        /// The shared lambdas: style pairs split into key and value, null connector segments
        /// dropped (build A drops them too), and the setter of the screenshot render switch x0nb.
        /// </summary>
        private sealed class aqo
        {
            /// <summary>
            /// A single shared instance whose methods serve as the delegates passed to the zgc
            /// helpers.
            /// </summary>
            public static readonly aqo jkm = new aqo();

            /// <summary>
            /// The callback is created on first use in WriteScreenshot and cached here.
            /// </summary>
            public static Callback<bool> jkw;

            public aqo()
            {
                VxDz.txDm.oWct5B();
            }

            /// <summary>
            /// jla and jlc both return the first item of a pair, and jlb and jld both return the
            /// second.
            /// </summary>
            internal string jla(ValueTypes.ValuePair<string, string> pair) => pair.First;

            internal string jlb(ValueTypes.ValuePair<string, string> pair) => pair.Second;

            internal string jlc(ValueTypes.ValuePair<string, string> pair) => pair.First;

            internal string jld(ValueTypes.ValuePair<string, string> pair) => pair.Second;

            internal bool jli(IPointQuad segment) => segment != null;

            internal void jlh(bool value) => x0nb = value;
        }

        /// <summary>The scope of WriteConnector.</summary>
        private sealed class aqv
        {
            public Connector con;

            public QBo hrc;

            public string id;

            /// <summary>
            /// The index is kept as an array so it can be shared between WriteConnector and jlx.
            /// </summary>
            public int[] index;

            public aqv()
            {
                VxDz.txDm.oWct5B();
            }

            /// <summary>
            /// Writes the image of one connector segment, named by the running index (build A's
            /// Myu2.apz.jdi; the index format is the one Rcs.2 names compound rectangles with).
            /// </summary>
            internal string jlx(IPointQuad segment) => WriteImageElement(con, hrc, id, string.Format(FxDB.bJku(285060), index[0]), HBN.y0ft(segment));
        }
    }
}
