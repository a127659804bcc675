/*
 * Crops and splits the images held by xMjy().FifthTool, and also holds small view accessors and
 * mode bookkeeping for the class. fMnS loads images into that tool first; xMnn then crops them
 * against a rectangle, and RMnU cuts them at the point from dMLn(). Both build a map from each
 * view to per-object style records, filled through KMnX and bMnp. They gather every change into
 * one list and commit it as a single DiagramActionEdit, whose callback belongs to the helper
 * object holding that map. Afterwards they select the new objects. JMnL and oMnz change the oyw2
 * collection and then call QMUw, which re-derives notification and toolbar state from it.
 */
using System;
using System.Collections.Generic;

namespace PM6 {
    
    
    public partial class RMZ : global::MelsaVan.Models.Grid.GridTrackSizeList {
        
        [System.Runtime.CompilerServices.SpecialNameAttribute()]
        public void DMjT(HSE.EditorTools value) {
            Fytr = value;
        }
        
        /// <summary>
        /// Flattens the given objects, passing true to FlattenLayers, and keeps the ImageBox
        /// instances. The tool is loaded with the images, given the flag and passed to bMnV only
        /// when PTqx accepts the resulting list; otherwise the tool is left as it was.
        /// </summary>
        public void fMnS(System.Collections.Generic.IEnumerable<YJv.oJ2> objects, bool flag = false) {
            System.Collections.Generic.List<Quaratia.DocumentModel.Objects.ImageBox> images = Wgh.zgc.ITqD<Quaratia.DocumentModel.Objects.ImageBox>(Wgh.zgc.ATu5<Quaratia.DocumentModel.Objects.ImageBox>(LJz.DiagramObjectExtensions.FlattenLayers(objects, true)));
            if (Wgh.zgc.PTqx<Quaratia.DocumentModel.Objects.ImageBox>(images)) {
                xMjy().FifthTool.Wyaa(images);
                xMjy().FifthTool.nyaP(flag);
                bMnV(xMjy().FifthTool, true, false);
            }
        }
        
        /// <summary>
        /// Crops every image in the tool to rect. With preview set, nothing is committed: the
        /// cropped copies only go through the clipboard. With keepBounds set, the added object
        /// keeps the original's view geometry and the cropped copies are still copied to the
        /// clipboard. Otherwise each image is replaced by its cropped copy, with view sizes and
        /// locations scaled to the overlap.
        /// </summary>
        public void xMnn(gxqi.Qxqy rect, bool preview = false, bool keepBounds = false) {
            // cropInfo owns viewToStyles, which the ffv callback of the committed edit receives,
            // so every style written below must go into this map.
            RMZ.sx cropInfo = new RMZ.sx();
            System.Collections.Generic.List<global::MelsaVanLib.Edits.CommandEditBase> changes = new System.Collections.Generic.List<global::MelsaVanLib.Edits.CommandEditBase>();
            System.Collections.Generic.Dictionary<YJv.oJ2, YJv.oJ2> croppedImages = new System.Collections.Generic.Dictionary<YJv.oJ2, YJv.oJ2>();
            System.Collections.Generic.Dictionary<YJv.oJ2, YJv.oJ2> boundedCopies = new System.Collections.Generic.Dictionary<YJv.oJ2, YJv.oJ2>();
            cropInfo.viewToStyles = new System.Collections.Generic.Dictionary<Jm8.Pma, System.Collections.Generic.IDictionary<YJv.oJ2, HxxX.lxxp>>();
            System.Collections.Generic.List<YJv.oJ2> addedObjects = new System.Collections.Generic.List<YJv.oJ2>();
            pJE.tJh diagram = LJz.DiagramObjectExtensions.Diagram(xMjy().FifthTool.Kyax());
            foreach (Quaratia.DocumentModel.Objects.ImageBox image in xMjy().FifthTool.Kyax()) {
                gxqi.Qxqy bounds = image.BoundingRect;
                rect = rect.vWM2(0);
                // rect is moved into the diagram's own coordinates: in a macro context by the
                // offset from j0gK().W0Tq(), in a repeater view by the repeater's W0Tq() plus its
                // PaddingLocation.
                yYd.cYx macroContext = diagram as yYd.cYx;
                if (macroContext != null) {
                    global::Geometry.Vector2D offset = macroContext.j0gK().W0Tq();
                    rect = rect - offset;
                }
                else {
                    zYA.yYH repeaterView = diagram as zYA.yYH;
                    if (repeaterView != null) {
                        Quaratia.DocumentModel.Objects.Repeater repeater = repeaterView.Repeater;
                        rect = rect - (repeater.W0Tq() + repeater.PaddingLocation);
                    }
                }
                gxqi.Qxqy overlap = rect.Intersection(bounds);
                // Images that do not overlap rect produce no copy and no edit.
                if (!overlap.IsEmpty(false)) {
                    // The cropped copy is always made, even in preview, because the clipboard step
                    // below needs it.
                    Quaratia.DocumentModel.Objects.ImageBox cropped = image.CopyImageForCrop(default(gxqi.Qxqy));
                    cropped.j0hZ(overlap, true);
                    hKg.eKU.LyKo(cropped, bounds, rect);
                    // Keyed by the original image so that the Placed flag can later be copied from
                    // each original to its copy.
                    croppedImages[image] = cropped;
                    if (!preview) {
                        YJv.oJ2 added;
                        // In keepBounds mode the added object is the copy made with the overlap,
                        // and its per-view location and size are the original's, unchanged.
                        if (keepBounds) {
                            Quaratia.DocumentModel.Objects.ImageBox copy = image.CopyImageForCrop(overlap);
                            added = copy;
                            boundedCopies[image] = copy;
                            foreach (Jm8.Pma view in RFO.SF0.J0xZ(diagram)) {
                                tMn6(KMnX(cropInfo.viewToStyles, view), added, image.L0hQ(view));
                                KMnY(KMnX(cropInfo.viewToStyles, view), added, image.y0hl(view));
                            }
                        }
                        else {
                            foreach (Jm8.Pma view in RFO.SF0.J0xZ(diagram)) {
                                // scale relates the image's size in a view to its model size.
                                // Example: a 200-wide image shown 100 wide gives 0.5; an overlap
                                // starting 50 to the right of the image, 80 wide, becomes a view
                                // location 25 further right and a view width of 40.
                                global::Quaratia.SizeD scale = image.y0hl(view) / ((YJv.oJ2)image).Size;
                                tMn6(KMnX(cropInfo.viewToStyles, view), cropped, image.L0hQ(view) + (overlap.Location - ((YJv.oJ2)image).Location) * scale);
                                KMnY(KMnX(cropInfo.viewToStyles, view), cropped, overlap.Size * scale);
                            }
                            added = cropped;
                        }
                        // The edits are recorded in this order: an sMU0 edit for the original with
                        // RetainAnn.All; an OMYW edit placing the added object with the original's
                        // X0TH(); one HJi.qJy per item of a0vQ(), moving it to the added object;
                        // and an fv0S edit using the original's M0WB index in the diagram's
                        // objects.
                        changes.Add(sMU0(image, Quaratia.DocumentModel.RetainAnn.All));
                        changes.Add((global::MelsaVanLib.Edits.CommandEditBase)OMYW(added, image.X0TH(), default(global::Geometry.Vector2D), null));
                        foreach (YJW.mJD item in image.a0vQ()) {
                            changes.Add((global::MelsaVanLib.Edits.CommandEditBase)new HJi.qJy(item, diagram.BaseDiagram, added));
                        }
                        changes.Add((global::MelsaVanLib.Edits.CommandEditBase)wEP.uEl.fv0S(diagram, added, diagram.DiagramObjects.M0WB(image)));
                        addedObjects.Add(added);
                    }
                }
            }
            // The bitwise | evaluates both flags. The cropped copies are passed to f0WM before the
            // clipboard copy and to T0Wy after it, so the copy happens while they are in the
            // diagram's object collection.
            if (preview | keepBounds) {
                diagram.DiagramObjects.f0WM(croppedImages.Values);
                RMZ.WW6.CopyToClipboard(Client, Diagram, croppedImages.Values, false, false);
                diagram.DiagramObjects.T0Wy(croppedImages.Values);
            }
            // Preview stops here; croppedImages is filled but no change list is committed.
            if (preview) {
                return;
            }
            // The list is empty when no image overlapped rect, so no edit is made and the
            // selection is kept.
            if (!Wgh.zgc.PTqx<global::MelsaVanLib.Edits.CommandEditBase>(changes)) {
                return;
            }
            // Each cropped copy and each bounded copy gets, in every view, the Placed value that
            // its original has in that view.
            foreach (Jm8.Pma view in RFO.SF0.J0xZ(diagram)) {
                foreach (System.Collections.Generic.KeyValuePair<YJv.oJ2, YJv.oJ2> pair in Wgh.zgc.vTqG<System.Collections.Generic.KeyValuePair<YJv.oJ2, YJv.oJ2>>(croppedImages, boundedCopies)) {
                    hMnr(KMnX(cropInfo.viewToStyles, view), pair.Value, pair.Key.Y0hi(view));
                }
            }
            // All changes become one DiagramActionEdit; only the added objects are then selected.
            mMUh(new DiagramEdits.DiagramActionEdit(diagram, new ugr.Callback<Jm8.Pma>(cropInfo.ffv), (System.Collections.Generic.IEnumerable<global::MelsaVanLib.Edits.CommandEditBase>)changes), true);
            SelectOnly(addedObjects, false, true);
        }
        
        /// <summary>
        /// Splits each image in the tool at the point from dMLn() into left and right columns
        /// and/or top and bottom rows. An image the point does not cross in a requested direction
        /// is left unsplit in that direction, and if neither direction applies it gets no edits.
        /// </summary>
        public void RMnU(bool splitColumns, bool splitRows) {
            RMZ.sy splitInfo = new RMZ.sy();
            double splitX = dMLn().X;
            double splitY = dMLn().Y;
            System.Collections.Generic.List<global::MelsaVanLib.Edits.CommandEditBase> changes = new System.Collections.Generic.List<global::MelsaVanLib.Edits.CommandEditBase>();
            System.Collections.Generic.Dictionary<YJv.oJ2, nF8.qFa> splitImages = new System.Collections.Generic.Dictionary<YJv.oJ2, nF8.qFa>();
            splitInfo.viewToStyles = new System.Collections.Generic.Dictionary<Jm8.Pma, System.Collections.Generic.IDictionary<YJv.oJ2, HxxX.lxxp>>();
            pJE.tJh diagram = LJz.DiagramObjectExtensions.Diagram(xMjy().FifthTool.Kyax());
            // Only a macro context shifts the split point here; no repeater offset is applied.
            if (pxsC.gxsT.op_Inequality((object)diagram, (object)null)) {
                yYd.cYx macroContext = diagram as yYd.cYx;
                if (macroContext != null) {
                    global::Geometry.Vector2D offset = macroContext.j0gK().W0Tq();
                    splitX = splitX - offset.X;
                    splitY = splitY - offset.Y;
                }
            }
            foreach (Quaratia.DocumentModel.Objects.ImageBox original in xMjy().FifthTool.Kyax()) {
                // Work is done on a copy of the original, so the original stays intact until its
                // sMU0 edit is committed.
                Quaratia.DocumentModel.Objects.ImageBox source = original.CopyImageForCrop(default(gxqi.Qxqy));
                gxqi.Qxqy rect = ((YJv.oJ2)source).Rect;
                System.Collections.Generic.List<Quaratia.DocumentModel.Objects.ImageBox> columns = new System.Collections.Generic.List<Quaratia.DocumentModel.Objects.ImageBox>();
                // The split offset is rounded to whole units. Example: rect.X 100, splitX 220.4
                // and width 300 give left 120, so the parts are 120 and 180 wide.
                double left = global::Shared.Numerics.NumberExtensions.RoundTo(splitX - rect.X, 0);
                if (splitColumns && rect.Width > 1d && global::Shared.Numerics.NumberExtensions.IsBetween(left, 0d, rect.Width, false)) {
                    Quaratia.DocumentModel.Objects.ImageBox leftPart = (Quaratia.DocumentModel.Objects.ImageBox)source.Copy(source.Vmsi());
                    leftPart.G0hG(new global::Quaratia.SizeD(left, leftPart.Size.Height), true, true);
                    foreach (Jm8.Pma view in RFO.SF0.J0xZ(diagram)) {
                        global::Quaratia.SizeD size = source.y0hl(view);
                        // The view width is scaled by the same ratio. With a view width of 150 and
                        // a rect width of 300 the scale is 0.5, so the left part is 60 wide in
                        // that view and the right part 90.
                        double scale = size.Width / rect.Width;
                        KMnY(KMnX(splitInfo.viewToStyles, view), leftPart, new global::Quaratia.SizeD(left * scale, size.Height));
                        tMn6(KMnX(splitInfo.viewToStyles, view), leftPart, source.L0hQ(view));
                    }
                    hKg.eKU.VyKd(leftPart, rect, left, Quaratia.Client.DiagramEditing.ObjectEditors.CropDirection.Left);
                    // Each part gets PreserveCornersRect set to rWyH and an empty Text; the
                    // original's AttributedString is later put on one part only.
                    leftPart.PreserveCornersRect = gxqi.Qxqy.rWyH;
                    leftPart.Text = "";
                    columns.Add(leftPart);
                    Quaratia.DocumentModel.Objects.ImageBox rightPart = (Quaratia.DocumentModel.Objects.ImageBox)source.Copy(source.Vmsi());
                    rightPart.G0hG(new global::Quaratia.SizeD(rect.Width - left, rightPart.Size.Height), true, true);
                    // The right part starts where the left part ends in model space, and in each
                    // view it is offset by the left part's view width.
                    rightPart.q0h3(new global::Geometry.Vector2D(leftPart.Location.X + leftPart.Size.Width, leftPart.Location.Y), true, true);
                    foreach (Jm8.Pma view in RFO.SF0.J0xZ(diagram)) {
                        global::Quaratia.SizeD size = source.y0hl(view);
                        double scale = size.Width / rect.Width;
                        KMnY(KMnX(splitInfo.viewToStyles, view), rightPart, new global::Quaratia.SizeD((rect.Width - left) * scale, size.Height));
                        global::Geometry.Vector2D location = source.L0hQ(view);
                        // This lookup relies on the left part's styles having been written in the
                        // loop above for the same view.
                        double leftWidth = splitInfo.viewToStyles[view][leftPart].Size.Width;
                        tMn6(KMnX(splitInfo.viewToStyles, view), rightPart, new global::Geometry.Vector2D(location.X + leftWidth, location.Y));
                    }
                    hKg.eKU.VyKd(rightPart, rect, left, Quaratia.Client.DiagramEditing.ObjectEditors.CropDirection.Right);
                    rightPart.PreserveCornersRect = gxqi.Qxqy.rWyH;
                    rightPart.Text = "";
                    columns.Add(rightPart);
                }
                nF8.qFa parts = new nF8.qFa();
                // top is measured from the source rect, and it is computed once for every column,
                // since each column has the source's height.
                double top = global::Shared.Numerics.NumberExtensions.RoundTo(splitY - rect.Y, 0);
                if (splitRows && rect.Height > 1d && global::Shared.Numerics.NumberExtensions.IsBetween(top, 0d, rect.Height, true)) {
                    // With no column split, the source itself becomes the only column. Its view
                    // styles are seeded from the source so that the lookups of column styles below
                    // find an entry for it.
                    if (!Wgh.zgc.PTqx<Quaratia.DocumentModel.Objects.ImageBox>(columns)) {
                        columns.Add(source);
                        foreach (Jm8.Pma view in RFO.SF0.J0xZ(diagram)) {
                            KMnY(KMnX(splitInfo.viewToStyles, view), source, source.y0hl(view));
                            tMn6(KMnX(splitInfo.viewToStyles, view), source, source.L0hQ(view));
                        }
                    }
                    foreach (Quaratia.DocumentModel.Objects.ImageBox column in columns) {
                        // rect is reassigned to the current column, so VyKd and the row scale use
                        // the column's rect rather than the source's.
                        rect = ((YJv.oJ2)column).Rect;
                        Quaratia.DocumentModel.Objects.ImageBox topPart = (Quaratia.DocumentModel.Objects.ImageBox)column.Copy(column.Vmsi());
                        topPart.G0hG(new global::Quaratia.SizeD(topPart.Width, top), true, true);
                        foreach (Jm8.Pma view in RFO.SF0.J0xZ(diagram)) {
                            global::Quaratia.SizeD size = source.y0hl(view);
                            double scale = size.Height / rect.Height;
                            double columnWidth = splitInfo.viewToStyles[view][column].Size.Width;
                            KMnY(KMnX(splitInfo.viewToStyles, view), topPart, new global::Quaratia.SizeD(columnWidth, top * scale));
                            global::Geometry.Vector2D columnLocation = splitInfo.viewToStyles[view][column].Location;
                            // The top part takes the column's view location and width, so it lines
                            // up with the column it came from.
                            tMn6(KMnX(splitInfo.viewToStyles, view), topPart, columnLocation);
                        }
                        hKg.eKU.VyKd(topPart, rect, top, Quaratia.Client.DiagramEditing.ObjectEditors.CropDirection.Top);
                        topPart.PreserveCornersRect = gxqi.Qxqy.rWyH;
                        topPart.Text = "";
                        parts.Add(topPart);
                        Quaratia.DocumentModel.Objects.ImageBox bottomPart = (Quaratia.DocumentModel.Objects.ImageBox)column.Copy(column.Vmsi());
                        bottomPart.G0hG(new global::Quaratia.SizeD(bottomPart.Size.Width, rect.Height - top), true, true);
                        bottomPart.q0h3(new global::Geometry.Vector2D(topPart.Location.X, topPart.Location.Y + topPart.Size.Height), true, true);
                        foreach (Jm8.Pma view in RFO.SF0.J0xZ(diagram)) {
                            global::Quaratia.SizeD size = source.y0hl(view);
                            double scale = size.Height / rect.Height;
                            double columnWidth = splitInfo.viewToStyles[view][column].Size.Width;
                            KMnY(KMnX(splitInfo.viewToStyles, view), bottomPart, new global::Quaratia.SizeD(columnWidth, (rect.Height - top) * scale));
                            global::Geometry.Vector2D location = source.L0hQ(view);
                            double topHeight = splitInfo.viewToStyles[view][topPart].Size.Height;
                            double columnX = splitInfo.viewToStyles[view][column].Location.X;
                            // The bottom part is placed at the column's view X and at the source's
                            // view Y plus the top part's view height.
                            tMn6(KMnX(splitInfo.viewToStyles, view), bottomPart, new global::Geometry.Vector2D(columnX, location.Y + topHeight));
                        }
                        hKg.eKU.VyKd(bottomPart, rect, top, Quaratia.Client.DiagramEditing.ObjectEditors.CropDirection.Bottom);
                        bottomPart.PreserveCornersRect = gxqi.Qxqy.rWyH;
                        bottomPart.Text = "";
                        parts.Add(bottomPart);
                    }
                }
                else {
                    // Only columns are kept; if the column split did not apply either, parts stays
                    // empty and the image gets no edits.
                    parts.f0WM(columns);
                }
                if (Wgh.zgc.PTqx<YJv.oJ2>(parts)) {
                    // The key delegate for qT4K is created on first use and cached in the static
                    // RMZ.si.fas, so later calls reuse it.
                    YgM.igb<YJv.oJ2, double> order = RMZ.si.fas;
                    if (order == null) {
                        order = new YgM.igb<YJv.oJ2, double>(RMZ.si.faa.fdc);
                        RMZ.si.fas = order;
                    }
                    // The part chosen by qT4K takes the original's AttributedString and receives
                    // the items from a0vQ(); the other parts get neither.
                    YJv.oJ2 first = Wgh.zgc.qT4K<YJv.oJ2, double>(parts, order);
                    first.AttributedString = original.AttributedString;
                    splitImages[original] = parts;
                    // Here the parts are added first and the original's sMU0 edit comes last, the
                    // reverse of the order used by xMnn.
                    changes.Add((global::MelsaVanLib.Edits.CommandEditBase)NMYB(parts, original.X0TH(), default(global::Geometry.Vector2D), null, false));
                    foreach (YJW.mJD item in original.a0vQ()) {
                        changes.Add((global::MelsaVanLib.Edits.CommandEditBase)new HJi.qJy(item, diagram.BaseDiagram, first));
                    }
                    changes.Add((global::MelsaVanLib.Edits.CommandEditBase)wEP.uEl.Bv0U(diagram, parts, original));
                    changes.Add(sMU0(original, Quaratia.DocumentModel.RetainAnn.All));
                }
            }
            if (Wgh.zgc.PTqx<global::MelsaVanLib.Edits.CommandEditBase>(changes)) {
                // Every part takes the Placed value that its original has in each view.
                foreach (Jm8.Pma view in RFO.SF0.J0xZ(diagram)) {
                    foreach (System.Collections.Generic.KeyValuePair<YJv.oJ2, nF8.qFa> pair in splitImages) {
                        Quaratia.Constants.BoolOverride placed = pair.Key.Y0hi(view);
                        foreach (YJv.oJ2 part in pair.Value) {
                            hMnr(KMnX(splitInfo.viewToStyles, view), part, placed);
                        }
                    }
                }
                mMUh(new DiagramEdits.DiagramActionEdit(diagram, new ugr.Callback<Jm8.Pma>(splitInfo.ffw), (System.Collections.Generic.IEnumerable<global::MelsaVanLib.Edits.CommandEditBase>)changes), true);
                // The selection becomes every part of every split image, flattened from the
                // per-original collections.
                SelectOnly(Wgh.zgc.VTqh<YJv.oJ2>(splitImages.Values), false, true);
            }
        }
        
        /// <summary>
        /// Sizes are raised to at least SizeD.One, so a part narrower than one unit in a view is
        /// stored as one unit.
        /// </summary>
        private static void KMnY(System.Collections.Generic.IDictionary<YJv.oJ2, HxxX.lxxp> styles, object target, global::Quaratia.SizeD size) {
            bMnp(styles, target).Size = size.Max(global::Quaratia.SizeD.One);
        }
        
        private static void tMn6(System.Collections.Generic.IDictionary<YJv.oJ2, HxxX.lxxp> styles, object target, global::Geometry.Vector2D location) {
            bMnp(styles, target).Location = location;
        }
        
        private static void hMnr(System.Collections.Generic.IDictionary<YJv.oJ2, HxxX.lxxp> styles, object target, Quaratia.Constants.BoolOverride placed) {
            bMnp(styles, target).Placed = placed;
        }
        
        /// <summary>
        /// Returns the style record for target and creates one on first access, so KMnY, tMn6 and
        /// hMnr can be called in any order on any object. The arguments to the new record are used
        /// as they stand.
        /// </summary>
        private static HxxX.lxxp bMnp(System.Collections.Generic.IDictionary<YJv.oJ2, HxxX.lxxp> styles, object target) {
            HxxX.lxxp style = Wgh.zgc.jT4N<YJv.oJ2, HxxX.lxxp>(styles, (YJv.oJ2)target, null);
            if (pxsC.gxsT.op_Equality((object)style, (object)null)) {
                style = new HxxX.lxxp((gzw.qzn)null, wxDc.FxDB.bJku(189284), false);
                styles[(YJv.oJ2)target] = style;
            }
            return style;
        }
        
        /// <summary>
        /// Same create-on-first-use pattern for the per-view dictionary, so callers never have to
        /// check whether a view has been seen before.
        /// </summary>
        private static System.Collections.Generic.IDictionary<YJv.oJ2, HxxX.lxxp> KMnX(System.Collections.Generic.IDictionary<Jm8.Pma, System.Collections.Generic.IDictionary<YJv.oJ2, HxxX.lxxp>> viewToStyles, object view) {
            System.Collections.Generic.IDictionary<YJv.oJ2, HxxX.lxxp> styles = Wgh.zgc.jT4N<Jm8.Pma, System.Collections.Generic.IDictionary<YJv.oJ2, HxxX.lxxp>>(viewToStyles, (Jm8.Pma)view, null);
            if (styles == null) {
                styles = new System.Collections.Generic.Dictionary<YJv.oJ2, HxxX.lxxp>();
                viewToStyles[(Jm8.Pma)view] = styles;
            }
            return styles;
        }
        
        /// <summary>
        /// Nothing happens when the diagram is not editable or when JyKQ returns no path. Otherwise
        /// the single path goes to aynk with no location.
        /// </summary>
        public void InsertImage() {
            if (!IsEditable()) {
                return;
            }
            string path = hKg.eKU.JyKQ(true);
            if (path != null) {
                System.Collections.Generic.List<string> list = new System.Collections.Generic.List<string>();
                list.Add(path);
                SywF.aynk(list, default(System.Nullable<global::Geometry.Vector2D>), false);
            }
        }
        
        [System.Runtime.CompilerServices.SpecialNameAttribute()]
        public global::Geometry.Vector2D WMjv() {
            // Divides by BMAA(), the inverse of cMjs. Example: with BMAA() at 2, setting (10, 20)
            // stores (20, 40), and reading it back gives (10, 20).
            return OMpT().GCG9() / BMAA();
        }
        
        [System.Runtime.CompilerServices.SpecialNameAttribute()]
        public void cMjs(global::Geometry.Vector2D value) {
            OMpT().NCGf(value * BMAA());
        }
        
        [System.Runtime.CompilerServices.SpecialNameAttribute()]
        public global::Geometry.Vector2D TMjW() {
            // Unlike WMjv, this value and the one LMjB sets are passed through without scaling by
            // BMAA().
            return OMpT().ds2a();
        }
        
        [System.Runtime.CompilerServices.SpecialNameAttribute()]
        public void LMjB(global::Geometry.Vector2D value) {
            OMpT().xs2i(value);
        }
        
        [System.Runtime.CompilerServices.SpecialNameAttribute()]
        public global::Quaratia.Events.SnapEvaluation iMju() {
            return aytp;
        }
        
        [System.Runtime.CompilerServices.SpecialNameAttribute()]
        public void uMjq(global::Quaratia.Events.SnapEvaluation value) {
            aytp = value;
        }
        
        public gxqi.Qxqy lMnA(gxqi.Qxqy rect) {
            gxqi.Qxqy result;
            // The context from CreateContext(true) lives only for the one call and is disposed of
            // before the result is returned.
            using (Ix7j.jx7C context = CreateContext(true)) {
                result = exQj.dxQC.umrT(rect, context);
            }
            return result;
        }
        
        public gxqi.Qxqy nMnj(gxqi.Qxqy rect) {
            gxqi.Qxqy result;
            using (Ix7j.jx7C context = CreateContext(true)) {
                result = exQj.dxQC.Cmr0(rect, context);
            }
            return result;
        }
        
        [System.Runtime.CompilerServices.SpecialNameAttribute()]
        public gxqi.Qxqy aMjO() {
            // Same scaling as WMjv: the rect from ss2q() divided by BMAA(); OMjx returns it
            // unscaled.
            return OMpT().ss2q() / BMAA();
        }
        
        [System.Runtime.CompilerServices.SpecialNameAttribute()]
        public gxqi.Qxqy OMjx() {
            return OMpT().ss2q();
        }
        
        /// <summary>
        /// Every add or remove is followed by QMUw, so notification and toolbar state follow the
        /// current contents of oyw2.
        /// </summary>
        public void JMnL(cSr.DiagramMode widget) {
            oyw2.Add(widget);
            QMUw();
        }
        
        public void oMnz(cSr.DiagramMode widget) {
            oyw2.Remove(widget);
            QMUw();
        }
        
        /// <summary>
        /// The toolbar from uMpO() is hidden while oyw2 holds any ISD or any TML, and is otherwise
        /// updated, unless the early return below applies first.
        /// </summary>
        private void QMUw() {
            bool hasOther = Wgh.zgc.PTqx<jSW.ISD>(Wgh.zgc.ATu5<jSW.ISD>(oyw2));
            System.Collections.Generic.IEnumerable<mM4.TML> notifications = Wgh.zgc.ATu5<mM4.TML>(oyw2);
            bool hasNotifications = Wgh.zgc.PTqx<mM4.TML>(notifications);
            // Each TML gets hMcD when an ISD is also present and HMco otherwise. This runs before
            // the early return, so notifications are updated even when the toolbar is left alone.
            foreach (mM4.TML notification in notifications) {
                if (hasOther) {
                    notification.hMcD();
                    continue;
                }
                notification.HMco();
            }
            // With neither GetOpenRepeater() nor a selected object that has an owner, the method returns
            // before the toolbar is hidden or updated.
            if (!pxsC.gxsT.op_Inequality((object)GetOpenRepeater(), (object)null)) {
                // When no repeater is open, an open container widget with an owner from v0TC()
                // still lets the toolbar step run.
                YJv.oJ2 selected = GetOpenContainerWidget();
                zYA.yYH owner;
                if (selected == null) {
                    owner = null;
                }
                else {
                    owner = selected.v0TC();
                }
                if (!pxsC.gxsT.op_Inequality((object)owner, (object)null)) {
                    return;
                }
            }
            if (hasOther | hasNotifications) {
                uMpO().Hide();
                return;
            }
            uMpO().Update();
        }
        
        public void UMUt(bool resetDiagram = false) {
            // Runs GMNj(true) and then fMNY on zywW with no rectangle. zywx is cleared only when
            // resetDiagram is true, and only after those two calls.
            GMNj(true);
            fMNY(zywW, default(System.Nullable<gxqi.Qxqy>));
            if (resetDiagram) {
                zywx = null;
            }
        }
    }
}
