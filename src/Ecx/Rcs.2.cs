/*
 * Emits style entries through the context's k0es() for several kinds of document object. Each
 * object is cast from its untyped argument, and the second argument is the context cast to
 * cBB.QBo. Entries are written first for the normal state and then again for each state in S0nl
 * that the object accepts for the current adaptive view. When a vector shape generates a compound,
 * G0SG adds two entries for each of its compound rectangles. Q0SE writes one entry for a rich-text
 * panel, q0Sl renders one image per large-enough connector rectangle, and U0SI and g0SZ hand each
 * child to ProcessObject or w0SC.
 */
using System;
using System.Linq;
using System.Collections.Generic;

using Quaratia.DocumentModel.Objects;
using Quaratia.Platform.ObjectPersistanceContext;

namespace Ecx
{
    public static partial class Rcs
    {
        public static void H0SK(this object a, object b) 
        {
            var pto = (PlainTextObject)a;
            var c = (cBB.QBo)b;
            var reference = c.k0er();
            // The view comes from k0er()'s result when there is one, else from the context, and a
            // default view is then treated as no view at all.
            var currentAdaptive = reference?.CurrentView ?? c.CurrentAdaptiveView;

            if (currentAdaptive != null)
            {
                if (currentAdaptive.Default) 
                    currentAdaptive = null;
            }

            // When true, D0nu is skipped in both the normal pass and the state loop, but the image
            // and main entries are still written.
            bool forcebb = !pto.IsViewAffectedFromParent(currentAdaptive) && reference == null && !c.P0eI();

            var styleId = c.a054(pto);
            var di = styleId + wxDc.FxDB.bJku(315996);
            var ti = styleId + wxDc.FxDB.bJku(322030);
            var lid = c.r0en();

            var atsVal = pto.NeedsImage(false);
            var rotval = pto.Rotation;
            var rm = pto.Rect;

            var unt = c.h0eV();

            // This call runs once, before the normal-state entries, and is not repeated in the
            // state loop.
            c.k0es().I02j(pto, AddIdSuffix(styleId), c, atsVal, rm.WWyQ(), lid, IxStyleState.Normal);
            // Either the image entry (styleId plus the di suffix) or the text entry (styleId plus
            // the ti suffix) is written, never both, and the same choice is made again for every
            // state.
            if (atsVal)
            {
                if (!forcebb)     
                    D0nu(pto, c, styleId, IxStyleState.Normal);

                c.k0es().M02o(di, pto.u0hj(unt,true,false) + rm.Size, 0.0, pto.Opacity, lid, IxStyleState.Normal, null);
            }
            else
            {
                c.k0es().T025(ti, pto.GetRectInOwner(), pto, IxStyleState.Normal, lid);
            }

            c.k0es().M02o(styleId, OBk.HBN.y0ft(pto), rotval, pto.Opacity, lid, IxStyleState.Normal, null);

            // Each accepted state is applied through the disposable O0MG scope while its entries
            // are written. rotval and rm were read before the loop, so every state reuses the
            // normal rotation and the normal rect size.
            var releventStates = S0nl.Where(s => pto.V0Ml(s, currentAdaptive));

            foreach (var state in releventStates)
            {
                using (pto.O0MG(state, currentAdaptive, true, false))
                {
                    if (atsVal)
                    {
                        if (!forcebb) 
                            D0nu(pto, c, styleId, state);

                        c.k0es().M02o(di, pto.u0hj(unt,true,false) + rm.Size, 0.0, pto.Opacity, lid, state, null);
                    }
                    else
                    {
                        c.k0es().T025(ti, pto.GetRectInOwner(), pto, state, lid);
                    }

                    c.k0es().M02o(styleId, OBk.HBN.y0ft(pto), rotval, pto.Opacity, lid, state, null);
                }
            }
        }

        public static void E0SQ(this object a, object b) 
        {
            var shape = (TextRectObject)a;
            var c     = (cBB.QBo)b;

            var adaptive = c.k0er();
            var currentAdaptive = adaptive?.CurrentView ?? c.CurrentAdaptiveView;
            if (currentAdaptive != null)
            {
                if (currentAdaptive.Default) 
                    currentAdaptive = null;
            }

            var unt = c.h0eV();

            // This differs from H0SK's test: the last condition here requires exactly one unique
            // name in the context instead of a false P0eI().
            bool forcebb = !shape.IsViewAffectedFromParent(currentAdaptive) && adaptive == null && c.UniqueNames.Count() == 1;

            var styleId = c.a054(shape);
            var di = styleId + wxDc.FxDB.bJku(315996);
            var ti = styleId + wxDc.FxDB.bJku(322030);
            var lid = c.r0en();

            var vecShape = shape as VectorShape;

            bool generateCompound;
            if (vecShape != null)
            {
                generateCompound = vecShape.GenerateCompoundForStyle(false);
            }
            else
            {
                generateCompound = false;
            }

            // A compound always forces the image path, whatever NeedsImage would return.
            var atsVal = generateCompound ? true : shape.NeedsImage(false, c);

            var rotval = shape.Rotation;
            var rm = shape.Rect;

            // This is true only for a vector shape whose Shape passes IvaA and whose rotation is
            // not a zero angle.
            var hackCompoundRotation = vecShape != null && G2e.a2K.IvaA(vecShape.Shape) && !global::Shared.Numerics.NumberExtensions.IsAngle0(rotval);

            global::Geometry.AffineTransform rotationData = global::Geometry.AffineTransform.Identity();
            List<SxqS.SxqM> allRects = new List<SxqS.SxqM>();
            var scaling = 1.0;

            if (atsVal)
            {
                // The BorderFill read here is assigned back at the end of the compound branch, so
                // the shape ends with the value it had before ApplyBorderOpacity ran.
                var cloneBorderFill                    = vecShape?.BorderFill;

                // scaling multiplies opacity only for the normal-state main entry. The per-state
                // main entries use the unscaled opacity.
                scaling = generateCompound ? ApplyBorderOpacity(vecShape) : 1.0;

                //background
                if (!forcebb) 
                    D0nu(shape, c, styleId, IxStyleState.Normal);
                    
                c.k0es().M02o(di, shape.u0hj(unt,true,false) + rm.Size, 0, shape.Opacity, lid, IxStyleState.Normal, null);

                if (generateCompound) 
                {
                    vecShape.CompoundVectorBounds();
                    allRects = vecShape.AllCompoundRectangles;
                    // allRects is replaced by ref with unrotated rectangles. The same list is
                    // reused for every state without being recomputed.
                    if (hackCompoundRotation)
                        UnrotateCompoundRectangles(rotval, rm, ref rotationData, ref allRects);
                    if (!forcebb) 
                    {
                        O0nJ(vecShape, c, styleId, IxStyleState.Normal, out List<gxqi.Qxqy> currLocs);
                        if (hackCompoundRotation)
                        {
                            // The locations from O0nJ are shifted to match the unrotated
                            // rectangles, and this happens only when the rotation case applies and
                            // locations were returned.
                            if (currLocs != null)
                                currLocs = OffsetCompoundBounds(vecShape.AllCompoundRectangles, allRects, currLocs);
                        }
                        G0SG(vecShape, c, styleId, lid, IxStyleState.Normal, allRects, currLocs);
                    }

                    vecShape.BorderFill = cloneBorderFill;
                }
            }
            else
            {
                c.k0es().T025(ti, shape.GetRectInOwner(), shape, IxStyleState.Normal, lid);
            }

            c.k0es().M02o(styleId, OBk.HBN.y0ft(shape), rotval, shape.Opacity * scaling, lid, IxStyleState.Normal, null);

            var releventStates = S0nl.Where(s => shape.V0Ml(s, currentAdaptive));

            foreach (var state in releventStates)
            {
                using (shape.O0MG(state, currentAdaptive, true, false))
                {
                    //background
                    if (atsVal)
                    {
                        if (!forcebb) 
                            D0nu(shape, c, styleId, state);                            
                        c.k0es().M02o(di, shape.u0hj(unt,true,false) + rm.Size, 0.0, shape.Opacity, lid, state, null);
                        
                        if (generateCompound) 
                        {
                            // currLocs stays null when forcebb is set, so G0SG then derives each
                            // target from ShadowedComponent instead of from locations.
                            List<gxqi.Qxqy> currLocs = null;
                            if (!forcebb) 
                            {
                                O0nJ(vecShape, c, styleId, state, out currLocs);
                            }
                            if (hackCompoundRotation)
                            {
                                if (currLocs != null)
                                    currLocs = OffsetCompoundBounds(vecShape.AllCompoundRectangles, allRects, currLocs);
                            }

                            G0SG(vecShape, c, styleId, lid, state, allRects, currLocs);
                        }
                    }
                    else
                    {
                        c.k0es().T025(ti, shape.GetRectInOwner(), shape, state, lid);
                    }

                    c.k0es().M02o(styleId, OBk.HBN.y0ft(shape), rotval, shape.Opacity, lid, state, null);
                }
            }

            // Q0SE is called with c false and d true, so the panel entry is written with a
            // rotation relative to the shape and at the fixed BWy2 location.
            shape.Q0SE(b, false, true);

            var textDomPadding = vecShape != null ? vecShape.PaddingForText() : shape.GetPadding();
            // Vertical alignment maps to one of three values: Center, then Far, and any other
            // alignment gets the third. The padding is formatted in the order top, right, bottom,
            // left.
            var textStyles = new Dictionary < string, string > 
            {
                [wxDc.FxDB.bJku(316150)] = G2e.a2K.Center(shape.VerticalAlignment) ? wxDc.FxDB.bJku(180778) : G2e.a2K.Far(shape.VerticalAlignment) ? wxDc.FxDB.bJku(316198) : wxDc.FxDB.bJku(316174),
                [wxDc.FxDB.bJku(316218)] = global::MelsaVan.StringExtensions.FormatWith(wxDc.FxDB.bJku(316236), new object[] { textDomPadding.Top, textDomPadding.Right, textDomPadding.Bottom, textDomPadding.Left }),
            };
            c.k0es().D02d(styleId, false, c.r0en(), textStyles);
        }

        private static void G0SG(object shapeObject, object context, object styleId, object layerId, IxStyleState state, List<SxqS.SxqM> rectangles, List<gxqi.Qxqy> locations)
        {
            var shape = (YJv.oJ2)shapeObject;
            var c = (cBB.QBo)context;

            var index = 0;
            var names = new string[rectangles.Count];
            // With locations present, this offset is never used, because every non-empty target
            // then comes from locations[index]. locations must hold at least as many items as
            // rectangles.
            var offset = locations != null ? gxqi.Qxqy.BWy2 : shape.u0hj(c.h0eV(), false, true);

            foreach (var rect in rectangles)
            {
                names[index] = (string)styleId + string.Format(wxDc.FxDB.bJku(285060), index);

                // The rectangle is re-expressed relative to the shape's location, keeping its own
                // rotation.
                var local = new SxqS.SxqM(rect.pWTJ() - shape.Location, rect.Rotation);
                SxqS.SxqM target;
                // An empty-size rectangle gets target equal to local, so the shift below is zero
                // and both entries share a position.
                if (rect.Size.IsEmpty())
                    target = local;
                else if (locations == null)
                    target = new SxqS.SxqM(((VectorShape)shapeObject).ShadowedComponent(local.pWTJ() + offset, rect.Rotation), rect.Rotation);
                else
                    target = new SxqS.SxqM(locations[index] - shape.Location, rect.Rotation);

                // This is the move between the target and local points, rotated by the negative of
                // the rectangle's rotation into that rectangle's own frame.
                var shift = exQj.dxQC.Rotate(target.wChI() - local.wChI(), -rect.Rotation);

                // Two entries are written per rectangle: the main one at the local position with
                // its rotation, and a suffixed one at the target moved by the shift with zero
                // rotation.
                c.k0es().M02o(names[index], local.pWTJ(), rect.Rotation, shape.Opacity, (string)layerId, state, null);
                c.k0es().M02o(names[index] + wxDc.FxDB.bJku(315996), target.pWTJ().FWM7(shift), 0.0, shape.Opacity, (string)layerId, state, null);

                index++;
            }
        }

        public static void U0SI(this object a, object b) 
        {
                // Each diagram object of the layer is handed to ProcessObject in the layer's own
                // order.
                foreach (var item in ((Layer)a).DiagramObjects)
                {
                    ProcessObject(item, b);
                }
        }


        //RichText
        private static void Q0SE(this object a, object b, bool c = false, bool d = false)
        {
            // Without a panel nothing is written.
            var panel = ((RichTextObject)a).RichTextPanel;
            if (panel == null)
                return;

            var c2 = (cBB.QBo)b;

            var w = c2.a054((YJv.oJ2)a) + wxDc.FxDB.bJku(322042);

            double rotation = 0.0;
            var textRect = a as TextRectObject;
            // Only a TextRectObject gets a rotation. c true keeps the panel's own rotation, and c
            // false subtracts the object's rotation, so 30 against 10 gives 20.
            if (textRect != null)
                rotation = c ? panel.Rotation : panel.Rotation - textRect.Rotation;

            // The height is passed as -1 unless d replaces the whole location with BWy2. Opacity
            // is fixed at 1.0 and only the normal state is written.
            var loc = new gxqi.Qxqy(panel.X, panel.Y, panel.Width, -1d);
            if (d)
                loc = gxqi.Qxqy.BWy2;

            c2.k0es().M02o(w, loc, rotation, 1.0, c2.r0en(), IxStyleState.Normal, null);
        }

        
        public static void q0Sl(this object a, object b)
        {

            var conn = (Quaratia.DocumentModel.Objects.Connector)a;
            var hrc  = (cBB.QBo)b;

            var id = hrc.a054(conn);
            // The counter is a one-element array so the Select lambda can read its current value.
            // Select is lazy, so each name is built only when the loop asks for it, after the
            // previous increment.
            var index = new int[1];

            // Rectangles of 1 or less in width or height are skipped, and the index counts only
            // the rectangles that are kept. Each kept segment is rendered under the name the markup
            // pass gives it (WriteConnector and WriteImageElement in Rcs.8: the id, a separator and
            // the running index), so both passes point at the same image.
            foreach (var name in conn.GeneratorRectangles().Where(r => r.BoundingRect.Width > 1 && r.BoundingRect.Height > 1).Select(r => conn.y0nO(hrc, r.BoundingRect, string.Concat(id, wxDc.FxDB.bJku(68758), string.Format(wxDc.FxDB.bJku(285060), index[0])), double.NaN))) 
            {
                // For bounding widths 0.5, 10 and 20, the first is dropped, the second is named
                // and rendered with index 0, and the third with index 1.
                hrc.F05d(conn, name, index[0], null, null);
                index[0]++;
            }
        }

        public static void g0SZ(this object a, object b)
        {
            // Each item of L0wy() is passed to w0SC with the same context, in the order L0wy()
            // yields them.
            foreach (var i in ((pJE.tJh)a).L0wy())
                w0SC(i, b);
        }
    }
}
