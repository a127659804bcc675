/*
 * Computes where a diagram object sits and what area it covers: its offset to an editor diagram,
 * its sizing, bounding and invalid rectangles, and hit tests against its enclosing rectangles.
 * Enclosing-rectangle lists and the single rectangles built from them are memoized in fgqc and
 * lgqn, keyed by the five option flags plus fgOu() and mggj(). Pgjs empties those caches on this
 * object, its ancestors, its layer and a fit-to-content group. Pending redraw areas gather in zgqY
 * until Dgjd returns and resets them.
 */
using System;
using System.Collections.Generic;
using Quaratia.DocumentModel.Objects;
using Quaratia.Platform;
using EIy;
using E9l;
using DrxM;
using irxv;
using Rendering;
using Quaratia.Model.Style;
using kHp;
using Kdn;
using MryA;
using gR7;
using Nrec;
using mRL;
using p9P;
using uRC;
using VrxX;
using zrxP;
using ShapeGeometry;
using OUX;
using HU8;
using sHu;
using FHt;
using OXk;
using MathUtilities;
using lrVk;
using lrbk;
using XrKJ;
using qrxm;

namespace FRF
{
    public abstract partial class sR1 : pryg, TR5, iRO, ereL
    {
        /// <summary>
        /// Walks outward from this object's containing design, adding each owner's
        /// LocationInDiagram and, for Repeater owners, their PaddingLocation. It stops at the
        /// target diagram, at a design whose EFsg() is null, or at a G9z whose EgFu() is true.
        /// Example: an owner at (10,5) that is a repeater with padding (2,2), itself inside a
        /// design owned at (100,50) that sits in the diagram, gives (112,57).
        /// </summary>
        public srxh OffsetToEditorDiagram(NRt diagram = null)
        {
            if (diagram == null)
            {
                // If this result is not an NRt, diagram stays null, and the walk ends only at one
                // of the other exits.
                diagram = pFVH().anO0() as NRt;
            }

            srxh offset = srxh.BcjK;
            U9j container = GetContainingDesign() as U9j;
            while (container != null && container != diagram)
            {
                sR1 owner = container.EFsg();
                if (owner == null)
                {
                    break;
                }

                G9z group = container as G9z;
                if (group != null && group.EgFu())
                {
                    // The group's HFsF() is added last, and the walk stops, so owners further out
                    // are not counted.
                    offset = offset + group.HFsF();
                    break;
                }

                offset = offset + owner.LocationInDiagram;
                if (owner is Repeater repeater)
                {
                    offset = offset + repeater.PaddingLocation;
                }

                container = owner.GetContainingDesign() as U9j;
            }

            return offset;
        }

        /// <summary>
        /// Adds owner locations recursively up every containing design, with no stop at a diagram
        /// or group and no repeater padding.
        /// </summary>
        public srxh tgOO()
        {
            U9j container = GetContainingDesign() as U9j;
            if (container != null)
            {
                return LocationInDiagram + container.EFsg().tgOO();
            }

            return LocationInDiagram;
        }

        /// <summary>
        /// Rect is shifted by the page's kgrL only when the direct parent is an NRt, and is
        /// returned unchanged otherwise.
        /// </summary>
        public prxs sgOg()
        {
            NRt page = GetParent() as NRt;
            prxs rect = Rect;
            if (page == null)
            {
                return Rect;
            }

            return rect + page.kgrL;
        }

        public srxh ogOY()
        {
            if (GetParent() is NRt nRt)
            {
                return nRt.kgrL;
            }
            return srxh.BcjK;
        }

        public virtual Erx4 SizingRect
        {
            get
            {
                double x = Rotation;
                // Turns Rect and the rotation angle into an Erx4; xFbq does the same after moving
                // Rect into editor-diagram coordinates.
                return Irxp.fcGq(Rect, x);
            }
        }

        public virtual Erx4 xFbq()
        {
            double x = Rotation;
            return Irxp.fcGq(Rect + OffsetToEditorDiagram(), x);
        }

        public void RgjJ()
        {
            // Merges the current invalid rectangle into the pending area zgqY.
            zgqY = hrVA.YnXc(zgqY, InvalidRect(), true);
        }

        public void ogj4(prxs rect)
        {
            zgqY = hrVA.YnXc(zgqY, rect, true);
        }

        /// <summary>
        /// Returns the pending area merged with the current invalid rectangle, then resets zgqY to
        /// Pc7C so the next accumulation starts fresh.
        /// </summary>
        public prxs Dgjd()
        {
            prxs a = hrVA.YnXc(zgqY, InvalidRect(), true);
            zgqY = prxs.Pc7C;
            return a;
        }

        public virtual prxs InvalidRect(bool includeThird = true)
        {
            // Only the third flag can be turned off; the result is moved into editor-diagram
            // coordinates.
            return QgjA(true, true, includeThird, true, true) + OffsetToEditorDiagram();
        }

        public virtual prxs GetInvalidRect(e94 context)
        {
            return InvalidRect();
        }

        public prxs sgOc()
        {
            if (GetParentObject() != null)
            {
                // Gives the invalid rectangle relative to the parent object when there is one, or
                // otherwise undoes the editor-diagram offset.
                return InvalidRect() - GetParentObject().qgO7();
            }

            return InvalidRect() - OffsetToEditorDiagram();
        }

        public prxs xgjk(e94 context)
        {
            if (GetParentObject() != null)
            {
                return GetInvalidRect(context) - GetParentObject().qgO7();
            }

            return GetInvalidRect(context) - OffsetToEditorDiagram();
        }

        public prxs lgOE()
        {
            return BoundingRect + OffsetToEditorDiagram();
        }

        public prxs BoundingRect
        {
            get
            {
                // Only option4 and option5 are set, so the first three contributions are left out.
                return QgjA(false, false, false, true, true);
            }
        }

        public prxs QgjA(bool option1 = true, bool option2 = true, bool option3 = true, bool option4 = true, bool option5 = true)
        {
            // fgOu() is non-null only while the style is overridden, so overridden and plain
            // states are cached under different keys.
            p1w key = new p1w(option1, option2, option3, option4, option5, fgOu(), mggj());
            prxs b;
            if (!lgqn.TryGetValue(key, out b))
            {
                // On a miss, the rectangle list from Ggjx is reduced to one rectangle by hrVA.mnXI
                // and stored until InternalClearCache clears lgqn.
                b = hrVA.mnXI(Ggjx(option1, option2, option3, option4, option5));
                lgqn[key] = b;
            }
            return b;
        }

        public IEnumerable<Erx4> ygj6()
        {
            return jHD.Select<Erx4, Erx4>(Ggjx(false, false, false, true, true), new VHP<Erx4, Erx4>(Kg7b));
        }

        /// <summary>
        /// This object is cleared with the caller's flags. Ancestors are cleared with
        /// includeChildren false, and the layer with neither flag. A G9z container's PgFn() is
        /// refreshed with children when FitToContent is set, which in turn clears its own
        /// ancestors.
        /// </summary>
        public void Pgjs(bool includeData = true, bool includeChildren = true)
        {
            InternalClearCache(includeData, includeChildren);
            for (sR1 parent = GetParentObject(); parent != null; parent = parent.GetParentObject())
            {
                parent.InternalClearCache(includeData, false);
            }

            Quaratia.DocumentModel.Objects.Layer layer = GetLayer();
            if (layer != null)
            {
                layer.Pgjs(false, false);
            }

            G9z group = GetContainingDesign() as G9z;
            if (group != null && group.PgFn() != null && group.PgFn().FitToContent)
            {
                group.PgFn().Pgjs(false, true);
            }
        }

        internal virtual void InternalClearCache(bool includeData = true, bool includeChildren = true)
        {
            // Style caches are reset only when data is requested and the object is not contained;
            // the geometry caches below are cleared on every call.
            if (includeData && !IsContained)
            {
                GetStyleChain().CnlR();
                foreach (ObjectStyle item in wg2r().P2ne())
                {
                    item.CnlR();
                }
            }

            Dgg8 = null;
            fgqc.Clear();
            lgqn.Clear();
            Mgqq.Clear();
        }

        public bool Overridden
        {
            get
            {
                return wg2r().Overridden;
            }
        }

        private string fgOu()
        {
            if (wg2r().Overridden)
            {
                return CUa.k2nq();
            }

            return null;
        }

        public IEnumerable<Erx4> Ggjx(bool option1, bool option2, bool option3, bool option4, bool option5)
        {
            p1w p1w0 = new p1w(option1, option2, option3, option4, option5, fgOu(), mggj());
            // A cache hit returns the stored list instance itself.
            if (fgqc.TryGetValue(p1w0, out List<Erx4> list0))
            {
                return list0;
            }
            // With option4 off and either tgGo() or CgGw() false, an empty list is cached and
            // EnclosingRectsInternal is not called.
            if (!option4 && (!tgGo() || !CgGw()))
            {
                list0 = new List<Erx4>();
            }
            else
            {
                list0 = jHD.c2ed<Erx4>(EnclosingRectsInternal(option1, option2, option3, option4, option5));
            }
            fgqc[p1w0] = list0;
            return list0;
        }

        public static prxs Ogj9(prxs rect, object shape, double margin)
        {
            // The cast throws InvalidCastException if shape is not a brxf. An empty NcOz result
            // leaves rect unchanged.
            prxs b = ((brxf)shape).NcOz(rect);
            if (b.IsEmpty(false))
            {
                return rect;
            }

            // A margin within 1e-5 of zero merges b as is, without adding the margin.
            if (MathExtensions.IsZero(margin, 1E-05))
            {
                return hrVA.YnXc(rect, b, true);
            }

            return hrVA.YnXc(rect, b + margin, true);
        }

        protected void ngjm(FrbA graphics)
        {
            // Draws the debug overlay only when DebugSettings.c2As is set: the bounding rectangle
            // with a 3.0 stroke and each enclosing rectangle with a 2.0 stroke.
            if (!DebugSettings.c2As)
            {
                return;
            }

            graphics.rF5z(new Rendering.Stroke(WrKo.GnKQ(), 3.0), BoundingRect);
            foreach (Erx4 erx in Ggjx(true, true, true, true, true))
            {
                graphics.yF5q(new Rendering.Stroke(WrKo.hnQT(), 2.0), ShapeGeometry.ShapePath.PlainRectangle(erx, 2.0, BoxModel.BorderBox));
            }
        }

        public virtual srxh FootnoteLocation
        {
            get
            {
                return SizingRect.lFWF();
            }
        }

        public prxs SgjQ()
        {
            return bgjU(new List<ValueTypes.ValuePair<string, prxs>>(), true);
        }

        public bool JgjL(prxs rect)
        {
            akg b = new akg();
            b.rect = rect;
            return jHD.b2eI<Erx4>(ygj6(), new VHP<Erx4, bool>(b.ifz));
        }

        public bool egjh(prxs rect)
        {
            prxs invalid = InvalidRect();
            // Tests against the invalid rectangle in editor-diagram coordinates, whereas Jgjo
            // tests the context-specific rectangle relative to the parent.
            return invalid.EFWK(rect);
        }

        public bool Jgjo(prxs rect, e94 context)
        {
            prxs prxs = xgjk(context);
            return prxs.EFWK(rect);
        }

        public virtual bool IsAtPoint(srxh point, bool checkShape = false)
        {
            akh b = new akh();
            b.point = point;
            // The enclosing rectangles are tried first; dgj7 is consulted only when they miss and
            // checkShape is true.
            if (jHD.b2eI<Erx4>(ygj6(), new VHP<Erx4, bool>(b.iga)))
            {
                return true;
            }

            if (checkShape)
            {
                return dgj7(b.point);
            }

            return false;
        }

        public bool sgOR()
        {
            return GetStyleChain().Pnl0(false);
        }

        public void NgjK(e94 context)
        {
            // Normal rendering runs when ForceVisible is set and context.UgEW() holds, or when
            // CgOT().tgGo() is true; otherwise RenderInvisible runs only if dgOK() is true.
            if (rgjf(context) || CgOT().tgGo())
            {
                BgjT(context);
                return;
            }

            if (dgOK())
            {
                RenderInvisible(context);
            }
        }

        protected bool rgjf(e94 context)
        {
            if (!ForceVisible)
            {
                return false;
            }

            return context.UgEW();
        }

        protected void BgjT(e94 context)
        {
            // The shadow path PgjP is used only when ugqF is set, the object is not contained, and
            // an outer or inner shadow is on.
            if (ugqF && !IsContained && (OuterShadow.On || InnerShadow.On))
            {
                PgjP(context);
                return;
            }

            Render(context);
        }

        public static IDisposable CgjZ()
        {
            // The handler is created once and cached in akb.idp, then passed with the current ugqF
            // to DisposableAction.Set.
            JHH<bool> handler = akb.idp;
            if (handler == null)
            {
                handler = new JHH<bool>(akb.ide.iev);
                akb.idp = handler;
            }
            return Disposal.DisposableAction.Set(handler, ugqF);
        }
    }
}
