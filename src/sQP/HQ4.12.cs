/*
 * Switches which set of diagram objects this grid edits and runs image crop and split operations,
 * with a few accessors. jGpq is the single entry point for activating an object set: the GGpc,
 * yGpn, wGpE and DGp1 paths all load a target into a holder on the diagram returned by hGCx and
 * then call it. XGpu and bGpl work on the images held by hGCx().ROSk. For each image they build
 * new components and an ordered list of edits, record per-view sizes, locations and placement in
 * nested dictionaries through JGpS and AGpF, then submit everything through SGpA and pass the new
 * components to TGvF.
 */
using System.Collections.Generic;
using Quaratia.Client.DiagramEditing.ObjectEditors;
using Quaratia.Constants;
using Quaratia.DocumentModel;
using Quaratia.DocumentModel.Objects;

namespace sQP
{
    public partial class HQ4 : GridDefinitions.GridDefinition
    {
        #region 方法

        public void jGpq(P09.T0R diagramObjects, bool withBridge = true, bool forceRebuild = false)
        {
            // sOjY acts as a re-entry guard: while it is set, any nested activation request is
            // ignored.
            if (sOjY)
            {
                return;
            }

            // The DisposableAction is built from the FGBv setter and the current sOjY value, and
            // is disposed when the block exits, including through either early return below.
            using (Disposal.DisposableAction.Set(new sHu.JHH<bool>(FGBv), sOjY))
            {
                // Activating the set that is already active does nothing, so repeated calls such
                // as yGpn on an unchanged source are cheap.
                if (ReferenceEquals(dGCA(), diagramObjects))
                {
                    return;
                }

                if (forceRebuild)
                {
                    xGX5(true);
                }

                // The outgoing set, if any, is told about the switch before it is replaced; if its
                // hFjE check passes, rG8A and dOjK are both set to irxv.srxh.BcjK.
                UGXy();
                if (dGCA() != null)
                {
                    dGCA().pFjZ(this, diagramObjects);
                    if (dGCA().hFjE())
                    {
                        rG8A(irxv.srxh.BcjK);
                        dOjK = irxv.srxh.BcjK;
                    }
                }
                if (withBridge)
                {
                    // NF81 receives the outgoing set, which is null when nothing was active
                    // before.
                    diagramObjects.NF81(dGCA());
                }
                // After dGC6 stores the new set, dGCA() returns it, so iFvk binds the incoming set
                // to this grid.
                dGC6(diagramObjects);
                dGCA().iFvk(this);
                FGDn(true);
                mOjD = double.MinValue;
                // Every component in TGzz gets cF8O after the swap, before oGp2 runs and focus is
                // taken.
                foreach (var component in TGzz)
                {
                    component.cF8O();
                }

                oGp2();

                if (!UOjq)
                {
                    Focus();
                }
            }
        }

        /// <summary>
        /// Returns a DisposableAction built from the oGBX setter and false; the caller owns it and
        /// must dispose it to end its effect.
        /// </summary>
        internal Disposal.DisposableAction TGpY()
        {
            return Disposal.DisposableAction.Set(new sHu.JHH<bool>(oGBX), false);
        }

        public void yGpn()
        {
            // Reactivates whatever NOSj returns for the current set, without the bridge and
            // without a rebuild; if NOSj returns the active set itself, jGpq returns at once.
            jGpq(dGCA().NOSj(), false, false);
        }

        public void GGpc()
        {
            // Picks one component from rGDT(false) using predicate fcf; when none qualifies,
            // nothing changes.
            var target = FHt.jHD.i2e2<FRF.sR1>(rGDT(false), new rHg.wHn<FRF.sR1>(sq.ezj.fcf));
            if (target != null)
            {
                PGv3(target, false, true);
                // The target is stored in TOS6 before TOS6 is activated, so the set is already
                // pointing at it when jGpq runs.
                hGCx().TOS6.KOSn = target;
                jGpq(hGCx().TOS6, true, false);
            }
        }

        /// <summary>
        /// Fills shape from tG0S when the caller passed null. Returns true only when no shape could
        /// be found. Otherwise it returns false, and when more than one item is selected it passes
        /// JGve what i2EW yields for Selection and a one-element array holding the shape.
        /// </summary>
        public bool LGpI(ref VectorShape shape)
        {
            shape ??= FHt.jHD.i2e2<VectorShape>(FHt.jHD.S2Eh<VectorShape>(tG0S()), new rHg.wHn<VectorShape>(sq.ezj.fcg));
            if (shape == null)
            {
                return true;
            }
            if (Selection.Count > 1)
            {
                JGve(FHt.jHD.i2EW<FRF.sR1>(Selection, new FRF.sR1[] { shape }), false);
            }
            return false;
        }

        public void wGpE()
        {
            // dGCA() is dereferenced on the next line whether or not it is the current JOSA, so an
            // active set must exist before this is called.
            bool isCurrent = ReferenceEquals(dGCA(), hGCx().JOSA);
            bool hasSource = dGCA().NOSj() != null;
            if (isCurrent & hasSource)
            {
                yGpn();
            }
        }

        public void fGpe(GrVt.WrVD value, PName propName)
        {
            // The tg object carries propName into its fey predicate, which filters rGDT(false).
            // The result is materialized once, so the any-check and KOOq see the same list.
            var filter = new tg();
            filter.propName = propName;
            var components = FHt.jHD.c2ed<FRF.sR1>(FHt.jHD.G2Em<FRF.sR1>(rGDT(false), new kHp.VHP<FRF.sR1, bool>(filter.fey)));
            if (FHt.jHD.F2en<FRF.sR1>(components))
            {
                hGCx().JOSA.KOOq(components, value);
            }
        }

        /// <summary>
        /// hGCx and EGC9 are the getter and setter for FOjc, the diagram whose holders (ROSk, TOS6,
        /// JOSA) the other methods use.
        /// </summary>
        public N01.N0c hGCx()
        {
            return FOjc;
        }

        public void EGC9(N01.N0c diagram)
        {
            FOjc = diagram;
        }

        public void DGp1(IEnumerable<FRF.sR1> components, bool isCombine = false)
        {
            // Layers are expanded first, so images nested inside layers are included. When no
            // ImageBox remains, ROSk is left untouched.
            var images = FHt.jHD.c2ed<ImageBox>(FHt.jHD.S2Eh<ImageBox>(CRj.LogicExtensions.ExpandLayers(components, true)));
            if (FHt.jHD.F2en<ImageBox>(images))
            {
                hGCx().ROSk.lOiQ(images);
                hGCx().ROSk.LOio(isCombine);
                jGpq(hGCx().ROSk, true, false);
            }
        }

        /// <summary>
        /// Crops each image held by ROSk to cropRect. With isNew, only cropped copies are made and
        /// added to the diagram, and no edits are submitted. With isByLoc, each image is swapped
        /// for a copy cut from the cropped area. Otherwise the cropped copy itself becomes the
        /// replacement.
        /// </summary>
        public void XGpu(DrxM.prxs cropRect, bool isNew = false, bool isByLoc = false)
        {
            var styles = new th();
            var changes = new List<CL3.EditBase>();
            var copies = new Dictionary<FRF.sR1, FRF.sR1>();
            var replacements = new Dictionary<FRF.sR1, FRF.sR1>();
            styles.viewToStyles = new Dictionary<dln.ulx, IDictionary<FRF.sR1, Err8.rrra>>();
            var changed = new List<FRF.sR1>();
            var diagram = CRj.LogicExtensions.Diagram(hGCx().ROSk.vOiU());
            foreach (var imageBox in hGCx().ROSk.vOiU())
            {
                DrxM.prxs bounds = imageBox.BoundingRect;
                // cropRect is turned into coordinates local to the diagram: a text flow item
                // subtracts its page location, and a repeater item subtracts the repeater location
                // plus its padding.
                cropRect = cropRect.xcjz(0);
                if (diagram is EIy.G9z textFlowItem)
                {
                    cropRect = cropRect - textFlowItem.PgFn().qgO7();
                }
                else if (diagram is XIe.CIr repeaterItem)
                {
                    var repeater = repeaterItem.Repeater;
                    cropRect = cropRect - (repeater.qgO7() + repeater.PaddingLocation);
                }

                // Images that the crop rectangle does not overlap are skipped, so they get no copy
                // and no edits.
                DrxM.prxs cropped = cropRect.Intersection(bounds);
                if (cropped.IsEmpty(false))
                {
                    continue;
                }

                ImageBox copy = imageBox.CopyImageForCrop(default(DrxM.prxs));
                copy.Bgj3(cropped, true);
                uBJ.YBo.FO4T(copy, bounds, cropRect);
                copies[imageBox] = copy;
                if (isNew)
                {
                    continue;
                }

                FRF.sR1 componentToChange;
                if (isByLoc)
                {
                    // In by-location mode, each view keeps the original image's view location and
                    // size for the replacement.
                    ImageBox replacement = imageBox.CopyImageForCrop(cropped);
                    componentToChange = replacement;
                    replacements[imageBox] = replacement;
                    foreach (var viewLink in N9O.N97.ogRF(diagram))
                    {
                        mGpi(JGpS(styles.viewToStyles, viewLink), componentToChange, imageBox.rgj1(viewLink));
                        UGpR(JGpS(styles.viewToStyles, viewLink), componentToChange, imageBox.fgji(viewLink));
                    }
                }
                else
                {
                    foreach (var viewLink in N9O.N97.ogRF(diagram))
                    {
                        // View geometry is scaled by the ratio of view size to model size.
                        // Example: an image at (100,100) sized 200x100 whose view is 400x200 has
                        // ratio 2; a crop at (150,120) sized 50x40 moves the view location by
                        // (50,20)*2 = (100,40) and gives a view size of 100x80.
                        var scale = imageBox.fgji(viewLink) / imageBox.Size;
                        mGpi(JGpS(styles.viewToStyles, viewLink), copy, imageBox.rgj1(viewLink) + (cropped.Location - imageBox.Location) * scale);
                        UGpR(JGpS(styles.viewToStyles, viewLink), copy, cropped.Size * scale);
                    }
                    componentToChange = copy;
                }

                // Edits are appended in a fixed order: bGp9 on the original with RetainAnn.All,
                // uGvL placing the new component on the original's layer, one iRs per binder
                // retargeted to it, then vq2s given the original's BgYz value.
                changes.Add(bGp9(imageBox, RetainAnn.All));
                changes.Add(uGvL(componentToChange, imageBox.GetLayer(), default(irxv.srxh), null));
                foreach (var binder in imageBox.Uggu())
                {
                    changes.Add(new CRM.iRs(binder, diagram.BaseDiagram, componentToChange));
                }
                changes.Add(c1G.D1q.vq2s(diagram, componentToChange, diagram.DiagramObjects.BgYz(imageBox)));
                changed.Add(componentToChange);
            }
            // Copies reach DiagramObjects only in new or by-location mode. Each call receives the
            // whole collection of copies at once.
            if (isNew || isByLoc)
            {
                diagram.DiagramObjects.bgYX(copies.Values);
                r8E.vOD2(Client, Diagram, copies.Values, false, false);
                diagram.DiagramObjects.ugYB(copies.Values);
            }
            if (!isNew && FHt.jHD.F2en<CL3.EditBase>(changes))
            {
                foreach (var viewLink in N9O.N97.ogRF(diagram))
                {
                    // Each new component in copies and replacements takes its Placed value for
                    // every view from the image it came from.
                    foreach (var pair in FHt.jHD.b2e3<KeyValuePair<FRF.sR1, FRF.sR1>>(copies, replacements))
                    {
                        nGp3(JGpS(styles.viewToStyles, viewLink), pair.Value, pair.Key.sgjq(viewLink));
                    }
                }
                // The edits and the per-view styles, exposed through styles.fez, are submitted
                // together in one SGpA call; the changed components are then passed to TGvF.
                SGpA(new ucr.kcy(diagram, new sHu.JHH<dln.ulx>(styles.fez), changes), true);
                TGvF(changed, false, true);
            }
        }

        /// <summary>
        /// Splits each image held by ROSk at the point pGtI, vertically when xScale is true and
        /// horizontally when yScale is true. Doing both gives four pieces, because each left and
        /// right half is then cut into top and bottom.
        /// </summary>
        public void bGpl(bool xScale, bool yScale)
        {
            var styles = new tj();
            var changes = new List<CL3.EditBase>();
            var piecesByImage = new Dictionary<FRF.sR1, q9n.i9x>();
            styles.viewToStyles = new Dictionary<dln.ulx, IDictionary<FRF.sR1, Err8.rrra>>();
            double splitX = pGtI().X;
            double splitY = pGtI().Y;
            var diagram = CRj.LogicExtensions.Diagram(hGCx().ROSk.vOiU());
            if (diagram != null)
            {
                var textFlowItem = diagram as EIy.G9z;
                if (textFlowItem != null)
                {
                    // For text flow items, the split point is made page-local so it can be
                    // compared with the image Rect.
                    var pageLocation = textFlowItem.PgFn().qgO7();
                    splitX -= pageLocation.X;
                    splitY -= pageLocation.Y;
                }
            }
            foreach (var item in hGCx().ROSk.vOiU())
            {
                ImageBox source = item.CopyImageForCrop(default(DrxM.prxs));
                DrxM.prxs rect = source.Rect;
                var halves = new List<ImageBox>();
                // Example: rect.X = 100, Width = 300 and splitX = 220.4 give leftWidth 120. The
                // left piece is 120 wide and the right piece is 180 wide, starting at left.X +
                // 120. With a view width of 600 (ratio 2), the view widths are 240 and 360, and
                // the right view x is the source view x + 240.
                double leftWidth = global::MathUtilities.MathExtensions.RoundToDigits(splitX - rect.X, 0);
                if (xScale && rect.Width > 1.0 && global::MathUtilities.MathExtensions.IsBetween(leftWidth, 0.0, rect.Width, false))
                {
                    var left = (ImageBox)source.Copy(source.TngZ());
                    left.fgju(new xrnm.wrnp(leftWidth, left.Size.Height), true, true);
                    foreach (var view in N9O.N97.ogRF(diagram))
                    {
                        var viewSize = source.fgji(view);
                        var ratio = viewSize.Width / rect.Width;
                        UGpR(JGpS(styles.viewToStyles, view), left, new xrnm.wrnp(leftWidth * ratio, viewSize.Height));
                        mGpi(JGpS(styles.viewToStyles, view), left, source.rgj1(view));
                    }
                    uBJ.YBo.OO4P(left, rect, leftWidth, CropDirection.Left);
                    left.PreserveCornersRect = DrxM.prxs.Pc7C;
                    left.Text = "";
                    halves.Add(left);

                    var right = (ImageBox)source.Copy(source.TngZ());
                    right.fgju(new xrnm.wrnp(rect.Width - leftWidth, right.Size.Height), true, true);
                    right.lgjI(new irxv.srxh(left.Location.X + left.Size.Width, left.Location.Y), true, true);
                    foreach (var view in N9O.N97.ogRF(diagram))
                    {
                        var viewSize = source.fgji(view);
                        var ratio = viewSize.Width / rect.Width;
                        UGpR(JGpS(styles.viewToStyles, view), right, new xrnm.wrnp((rect.Width - leftWidth) * ratio, viewSize.Height));
                        var viewLocation = source.rgj1(view);
                        // The right piece's view x depends on the left piece's view width, so the
                        // left entry must already be in styles.
                        var leftViewWidth = styles.viewToStyles[view][left].Size.Width;
                        mGpi(JGpS(styles.viewToStyles, view), right, new irxv.srxh(viewLocation.X + leftViewWidth, viewLocation.Y));
                    }
                    uBJ.YBo.OO4P(right, rect, leftWidth, CropDirection.Right);
                    right.PreserveCornersRect = DrxM.prxs.Pc7C;
                    right.Text = "";
                    halves.Add(right);
                }

                var pieces = new q9n.i9x();
                double topHeight = global::MathUtilities.MathExtensions.RoundToDigits(splitY - rect.Y, 0);
                if (yScale && rect.Height > 1.0 && global::MathUtilities.MathExtensions.IsBetween(topHeight, 0.0, rect.Height, true))
                {
                    // With no vertical split, the source itself is the only half. It gets its own
                    // view size and location first, because the lookups of styles[view][half]
                    // below would otherwise throw KeyNotFoundException.
                    if (!FHt.jHD.F2en<ImageBox>(halves))
                    {
                        halves.Add(source);
                        foreach (var view in N9O.N97.ogRF(diagram))
                        {
                            UGpR(JGpS(styles.viewToStyles, view), source, source.fgji(view));
                            mGpi(JGpS(styles.viewToStyles, view), source, source.rgj1(view));
                        }
                    }
                    foreach (var half in halves)
                    {
                        // rect is set from each half, so topHeight and the bottom height are
                        // measured against that half. The ratio uses the source view height, since
                        // every half keeps the source height.
                        rect = half.Rect;
                        var top = (ImageBox)half.Copy(half.TngZ());
                        top.fgju(new xrnm.wrnp(top.Width, topHeight), true, true);
                        foreach (var view in N9O.N97.ogRF(diagram))
                        {
                            var viewSize = source.fgji(view);
                            var ratio = viewSize.Height / rect.Height;
                            var halfWidth = styles.viewToStyles[view][half].Size.Width;
                            UGpR(JGpS(styles.viewToStyles, view), top, new xrnm.wrnp(halfWidth, topHeight * ratio));
                            mGpi(JGpS(styles.viewToStyles, view), top, styles.viewToStyles[view][half].Location);
                        }
                        uBJ.YBo.OO4P(top, rect, topHeight, CropDirection.Top);
                        top.PreserveCornersRect = DrxM.prxs.Pc7C;
                        top.Text = "";
                        pieces.Add(top);

                        var bottom = (ImageBox)half.Copy(half.TngZ());
                        bottom.fgju(new xrnm.wrnp(bottom.Size.Width, rect.Height - topHeight), true, true);
                        bottom.lgjI(new irxv.srxh(top.Location.X, top.Location.Y + top.Size.Height), true, true);
                        foreach (var view in N9O.N97.ogRF(diagram))
                        {
                            var viewSize = source.fgji(view);
                            var ratio = viewSize.Height / rect.Height;
                            var halfWidth = styles.viewToStyles[view][half].Size.Width;
                            UGpR(JGpS(styles.viewToStyles, view), bottom, new xrnm.wrnp(halfWidth, (rect.Height - topHeight) * ratio));
                            var viewLocation = source.rgj1(view);
                            var topViewHeight = styles.viewToStyles[view][top].Size.Height;
                            var halfX = styles.viewToStyles[view][half].Location.X;
                            // The bottom piece keeps the half's view x. Its view y is the source
                            // view y plus the top piece's view height.
                            mGpi(JGpS(styles.viewToStyles, view), bottom, new irxv.srxh(halfX, viewLocation.Y + topViewHeight));
                        }
                        uBJ.YBo.OO4P(bottom, rect, topHeight, CropDirection.Bottom);
                        bottom.PreserveCornersRect = DrxM.prxs.Pc7C;
                        bottom.Text = "";
                        pieces.Add(bottom);
                    }
                }
                else
                {
                    // Without a horizontal cut, the pieces are the halves; when neither axis
                    // qualifies, pieces stays empty and the image is skipped.
                    pieces.bgYX(halves);
                }

                if (!FHt.jHD.F2en<FRF.sR1>(pieces))
                {
                    continue;
                }
                // The piece chosen by d21R with selector fch receives the original's
                // AttributedString and every binder. All pieces have Text cleared.
                var firstPiece = FHt.jHD.d21R<FRF.sR1, double>(pieces, new kHp.VHP<FRF.sR1, double>(sq.ezj.fch));
                firstPiece.AttributedString = item.AttributedString;
                piecesByImage[item] = pieces;
                changes.Add(iGvh(pieces, item.GetLayer(), default(irxv.srxh), null, false));
                foreach (var binder in item.Uggu())
                {
                    changes.Add(new CRM.iRs(binder, diagram.BaseDiagram, firstPiece));
                }
                changes.Add(c1G.D1q.rq29(diagram, pieces, item));
                changes.Add(bGp9(item, RetainAnn.All));
            }
            if (FHt.jHD.F2en<CL3.EditBase>(changes))
            {
                // Every piece takes the Placed value of its original image for each view.
                foreach (var view in N9O.N97.ogRF(diagram))
                {
                    foreach (var pair in piecesByImage)
                    {
                        var placed = pair.Key.sgjq(view);
                        foreach (var piece in pair.Value)
                        {
                            nGp3(JGpS(styles.viewToStyles, view), piece, placed);
                        }
                    }
                }
                SGpA(new ucr.kcy(diagram, new sHu.JHH<dln.ulx>(styles.ffb), changes), true);
                // All piece lists are flattened into one sequence before being passed to TGvF.
                TGvF(FHt.jHD.D2Eb<FRF.sR1>(piecesByImage.Values), false, true);
            }
        }

        private static void UGpR(IDictionary<FRF.sR1, Err8.rrra> styles, object component, xrnm.wrnp size)
        {
            // The size is passed through EcIn with qcIZ before it is stored.
            AGpF(styles, component).Size = size.EcIn(xrnm.wrnp.qcIZ);
        }

        private static void mGpi(IDictionary<FRF.sR1, Err8.rrra> styles, object component, irxv.srxh location)
        {
            AGpF(styles, component).Location = location;
        }

        private static void nGp3(IDictionary<FRF.sR1, Err8.rrra> styles, object component, BoolOverride placed)
        {
            AGpF(styles, component).Placed = placed;
        }

        /// <summary>
        /// Gets the style entry for a component, creating and storing a new one on first use, so
        /// the UGpR, mGpi and nGp3 calls can run in any order. The component must be an FRF.sR1, or
        /// the cast throws.
        /// </summary>
        private static Err8.rrra AGpF(IDictionary<FRF.sR1, Err8.rrra> styles, object component)
        {
            var style = FHt.jHD.G21f<FRF.sR1, Err8.rrra>(styles, (FRF.sR1)component, null);
            if (style == null)
            {
                style = new Err8.rrra((SzW.rz2)null, fraD.xraI.qESJ(188934), false);
                styles[(FRF.sR1)component] = style;
            }
            return style;
        }

        /// <summary>
        /// Gets or creates the style dictionary for one view; the view must be a dln.ulx. Each view
        /// therefore keeps its own component-to-style map.
        /// </summary>
        private static IDictionary<FRF.sR1, Err8.rrra> JGpS(IDictionary<dln.ulx, IDictionary<FRF.sR1, Err8.rrra>> stylesByView, object view)
        {
            var styles = FHt.jHD.G21f<dln.ulx, IDictionary<FRF.sR1, Err8.rrra>>(stylesByView, (dln.ulx)view, null);
            if (styles == null)
            {
                styles = new Dictionary<FRF.sR1, Err8.rrra>();
                stylesByView[(dln.ulx)view] = styles;
            }
            return styles;
        }

        public void InsertImage()
        {
            // Nothing happens unless SGNW passes. A null result from JO4x ends the insert.
            if (SGNW())
            {
                string image = uBJ.YBo.JO4x(true);
                if (image != null)
                {
                    LGz8.VODR(new List<string>
                    {
                        image
                    }, null, false);
                }
            }
        }

        public irxv.srxh cGCU()
        {
            // cGCU divides the stored value by xGCy and jGCQ multiplies by it, so they are
            // inverses. Example: with xGCy = 2, a stored (100,50) reads as (50,25), and writing
            // (50,25) stores (100,50).
            return WGb9().yFxh() / xGCy();
        }

        public void jGCQ(irxv.srxh value)
        {
            WGb9().XFxe(value * xGCy());
        }

        /// <summary>
        /// Returns tOjI as stored.
        /// </summary>
        public r9L.u9t HGCh()
        {
            return tOjI;
        }

        #endregion
    }
}
