/*
 * Cuts the selected image objects into pieces and records each cut as one action on the diagram
 * they share, alongside small view helpers. XcA8 crops each image to a region and WcAJ splits each
 * image at a point along X, Y or both. Both first shift their geometry into the coordinates of a
 * container or repeater when the shared diagram is one. Both then fill a per-view style table
 * through BcMr and CcMx, collect actions in a list, and pass the list with the style state to ycM1
 * wrapped in an R1tp. ycM1 attaches event handlers to an action and hands it to the client. The
 * other members convert scroll and viewport values by Zoom, keep the pane items and ccsm() in step
 * with Eci8, and open an image file for insertion.
 */
using System;
using System.Collections.Generic;
using Quaratia.Client.DiagramEditing.ObjectEditors;
using Quaratia.DocumentModel.Objects;
using eI6b;

namespace Lc1K {
    public partial class Mc1u : WUWq.GridDefinition {
        /// <summary>
        /// Crops every image in the selection to region. With copyOnly, only cropped duplicates are
        /// built and passed on, and no action is recorded. With keepOriginal, each overlapped image
        /// is replaced by a copy made from the intersection and keeps its per-view location and
        /// size. Otherwise the cropped duplicate itself replaces the image, with its per-view
        /// geometry scaled from the crop.
        /// </summary>
        public void XcA8(global::Geometry.Rect region, bool copyOnly = false, bool keepOriginal = false)
        {
            var state = new sx();
            var result = new List<R1w1.D1wy>();
            var duplicates = new Dictionary<FI6j, FI6j>();
            var replacements = new Dictionary<FI6j, FI6j>();
            state.viewToStyles = new Dictionary<COnD.eOn7, IDictionary<FI6j, UO8i.zO8b>>();
            var placedObjects = new List<FI6j>();
            var t = eIpl.DiagramObjectExtensions.CommonDiagram(vcTF().UcK6.KcZW());
            region = region.nA5a(0);
            // The region is shifted by the container origin, or by the repeater's nI4W() plus its
            // padding, the same shift WcAJ applies to its split point. Images are then compared
            // with the region in those local coordinates.
            if (t is SyMy.ByMI container)
                region = region - container.jL6X();
            else if (t is uyMC.ayMD col)
            {
                var r = col.Repeater;
                region = region - (r.nI4W() + r.PaddingLocation);
            }
            foreach (var image in vcTF().UcK6.KcZW())
            {
                var bounds = image.BoundingRect;
                var intersection = region.Intersection(bounds);
                // Images that the region does not overlap are left as they are and produce no
                // actions.
                if (intersection.IsEmpty(false))
                    continue;
                var duplicate = image.XyC9(default(global::Geometry.Rect));
                duplicate.xI6J(intersection, true);
                global::Quaratia.Client.DiagramEditing.Helpers.ReadWriteHelpers.CropImage(duplicate, bounds, region);
                // Duplicates are recorded before the copyOnly check, so the block after the loop
                // receives them in every mode.
                duplicates[image] = duplicate;
                if (copyOnly)
                    continue;
                FI6j placed;
                if (keepOriginal)
                {
                    var replacement = image.XyC9(intersection);
                    placed = replacement;
                    replacements[image] = replacement;
                    foreach (var view in lyUF.QyUL.WyUi(t))
                    {
                        IcAp(BcMr(state.viewToStyles, view), placed, image.dI66(view));
                        pcA2(BcMr(state.viewToStyles, view), placed, image.zI68(view));
                    }
                }
                else
                {
                    // The view offset and size follow from the model crop times the view-to-model
                    // ratio. Example: an image at (100,100) sized 200x100 with a view size of
                    // 400x200 gives a scale of 2. An intersection at (150,100) sized 50x100 then
                    // gives a view location of dI66(view)+(100,0) and a view size of 100x200.
                    foreach (var view in lyUF.QyUL.WyUi(t))
                    {
                        var scale = image.zI68(view) / image.Size;
                        IcAp(BcMr(state.viewToStyles, view), duplicate, image.dI66(view) + (intersection.Location - image.Location) * scale);
                        pcA2(BcMr(state.viewToStyles, view), duplicate, intersection.Size * scale);
                    }
                    placed = duplicate;
                }
                // Per image, the actions are: tcMM on the original, then EcqF for the placed
                // object, then moving each graphic link line to the placed object. Last comes
                // c1vt, which uses the original's index in DiagramObjects for the placed object.
                result.Add(tcMM(image, Quaratia.DocumentModel.RetainAnn.All));
                result.Add((R1w1.D1wy) EcqF(placed, image.yI8y(), default(global::Quaratia.Geometry.Vector2D), null));
                foreach (var graphicLinkLine in image.SIJz())
                    result.Add((R1w1.D1wy) new YIKG.FIK3(graphicLinkLine, t.BaseDiagram, placed));
                result.Add((R1w1.D1wy) I1vw.K1vE.c1vt(t, placed, t.DiagramObjects.dyxF(image)));
                placedObjects.Add(placed);
            }
            // This block runs for copyOnly and keepOriginal, but not for a plain crop. In those
            // modes the duplicates are not placed in the diagram, and they go through ayxy, oVHI
            // and wyx1 in that order.
            if (copyOnly | keepOriginal)
            {
                t.DiagramObjects.ayxy(duplicates.Values);
                TVHc.oVHI(this.Client, this.Diagram, duplicates.Values, false, false);
                t.DiagramObjects.wyx1(duplicates.Values);
            }
            // copyOnly stops here, so it records no action and changes no selection.
            if (!copyOnly && eVaz.mVap.yV7Q<R1w1.D1wy>(result))
            {
                foreach (var view in lyUF.QyUL.WyUi(t))
                {
                    // The Placed override of each cropped object, duplicate or replacement, is
                    // copied per view from the image it came from.
                    foreach (var keyValuePair in eVaz.mVap.IV74<KeyValuePair<FI6j, FI6j>>(duplicates, replacements))
                        BcAz(BcMr(state.viewToStyles, view), keyValuePair.Value, keyValuePair.Key.wI6l(view));
                }
                // The style state goes into the R1tp together with the actions. ncMp then receives
                // the placed objects.
                this.ycM1(new B1tz.R1tp(t, new bVak.tVal<COnD.eOn7>(state.fes), result), true);
                this.ncMp(placedObjects, false, true);
            }
        }

        /// <summary>
        /// Splits every selected image at the point Acbx(), vertically when splitX is set and
        /// horizontally when splitY is set. An image with both flags can become four parts. Each
        /// part is cropped to its share of the picture and gets its own per-view size and location,
        /// derived from the original's view geometry.
        /// </summary>
        public void WcAJ(bool splitX, bool splitY)
        {
            var state = new sy();
            var x = Acbx().X;
            var y = Acbx().Y;
            var result = new List<R1w1.D1wy>();
            var didCrop = new Dictionary<FI6j, vyxV.tyxc>();
            state.viewToStyles = new Dictionary<COnD.eOn7, IDictionary<FI6j, UO8i.zO8b>>();
            var t = eIpl.DiagramObjectExtensions.CommonDiagram(vcTF().UcK6.KcZW());
            if (t is SyMy.ByMI container)
            {
                var origin = container.jL6X();
                x -= origin.X;
                y -= origin.Y;
            }
            else if (t is uyMC.ayMD col)
            {
                var r = col.Repeater;
                var offset = r.nI4W() + r.PaddingLocation;
                x -= offset.X;
                y -= offset.Y;
            }
            foreach (var source in vcTF().UcK6.KcZW())
            {
                var original = source.XyC9(default(global::Geometry.Rect));
                var rect = original.Rect;
                var imageBoxList = new List<ImageBox>();
                // The split offset is rounded to whole units. Example: x - rect.X = 80.4 gives
                // left = 80.
                var left = global::Utilities.Numerics.NumericExtensions.RoundToDigits(x - rect.X, 0);
                if (splitX && rect.Width > 1.0)
                {
                    // Only an offset inside the image width leads to a split. Images 1 unit wide
                    // or less are never split along X.
                    if (global::Utilities.Numerics.NumericExtensions.IsBetween(left, 0.0, rect.Width, false))
                    {
                        // Both halves are copies of a fresh copy of the source, so the source
                        // itself is not changed until the recorded actions run.
                        var leftPart = (ImageBox)original.Copy(original.FORD());
                        leftPart.jI6P(new global::Geometry.Size2D(left, leftPart.Size.Height), true, true);
                        foreach (var view in lyUF.QyUL.WyUi(t))
                        {
                            var ibSize = original.zI68(view);
                            // num is the view-to-model width ratio. With rect.Width 200, a view
                            // width of 400 and left 80, the left part gets a view width of 160 and
                            // the right part 240.
                            var num = ibSize.Width / rect.Width;
                            pcA2(BcMr(state.viewToStyles, view), leftPart, new global::Geometry.Size2D(left * num, ibSize.Height));
                            var location = original.dI66(view);
                            IcAp(BcMr(state.viewToStyles, view), leftPart, location);
                        }
                        global::Quaratia.Client.DiagramEditing.Helpers.ReadWriteHelpers.CropImageEdge(leftPart, rect, left, CropDirection.Left);
                        leftPart.PreserveCornersRect = global::Geometry.Rect.Empty;
                        // Text is cleared on every part. The source's AttributedString is later
                        // given back to just one part.
                        leftPart.Text = "";
                        imageBoxList.Add(leftPart);
                        var rightPart = (ImageBox)original.Copy(original.FORD());
                        rightPart.jI6P(new global::Geometry.Size2D(rect.Width - left, rightPart.Size.Height), true, true);
                        rightPart.BI6D(new global::Quaratia.Geometry.Vector2D(leftPart.Location.X + leftPart.Size.Width, leftPart.Location.Y), true, true);
                        foreach (var view in lyUF.QyUL.WyUi(t))
                        {
                            var ibSize = original.zI68(view);
                            var num = ibSize.Width / rect.Width;
                            pcA2(BcMr(state.viewToStyles, view), rightPart, new global::Geometry.Size2D((rect.Width - left) * num, ibSize.Height));
                            var location = original.dI66(view);
                            // The right part is placed after the left part's stored view width.
                            // That width is read back from the table, so the left part's entry
                            // must be written first, and it may have been raised to at least one
                            // unit by pcA2.
                            var width = state.viewToStyles[view][leftPart].Size.Width;
                            IcAp(BcMr(state.viewToStyles, view), rightPart, new global::Quaratia.Geometry.Vector2D(location.X + width, location.Y));
                        }
                        global::Quaratia.Client.DiagramEditing.Helpers.ReadWriteHelpers.CropImageEdge(rightPart, rect, left, CropDirection.Right);
                        rightPart.PreserveCornersRect = global::Geometry.Rect.Empty;
                        rightPart.Text = "";
                        imageBoxList.Add(rightPart);
                    }
                }
                var parts = new vyxV.tyxc();
                var top = global::Utilities.Numerics.NumericExtensions.RoundToDigits(y - rect.Y, 0);
                // top stays relative to the original rect even when the X split has already made
                // two parts. Both X parts share that top edge and height.
                if (splitY && rect.Height > 1.0 && global::Utilities.Numerics.NumericExtensions.IsBetween(top, 0.0, rect.Height, true))
                {
                    // When no X split happened, the original is seeded into the style table.
                    // Without this, the lookups of state.viewToStyles[view][im] below would find
                    // no entry.
                    if (!eVaz.mVap.yV7Q<ImageBox>(imageBoxList))
                    {
                        imageBoxList.Add(original);
                        foreach (var view in lyUF.QyUL.WyUi(t))
                        {
                            pcA2(BcMr(state.viewToStyles, view), original, original.zI68(view));
                            IcAp(BcMr(state.viewToStyles, view), original, original.dI66(view));
                        }
                    }
                    foreach (var im in imageBoxList)
                    {
                        rect = im.Rect;
                        var topPart = (ImageBox)im.Copy(im.FORD());
                        topPart.jI6P(new global::Geometry.Size2D(topPart.Width, top), true, true);
                        foreach (var view in lyUF.QyUL.WyUi(t))
                        {
                            // The height ratio uses the original's view size with the part's rect
                            // height. An X split keeps the height, so both describe the same
                            // height.
                            var ibSize = original.zI68(view);
                            var num = ibSize.Height / rect.Height;
                            var width = state.viewToStyles[view][im].Size.Width;
                            pcA2(BcMr(state.viewToStyles, view), topPart, new global::Geometry.Size2D(width, top * num));
                            var location = state.viewToStyles[view][im].Location;
                            IcAp(BcMr(state.viewToStyles, view), topPart, location);
                        }
                        global::Quaratia.Client.DiagramEditing.Helpers.ReadWriteHelpers.CropImageEdge(topPart, rect, top, CropDirection.Top);
                        topPart.PreserveCornersRect = global::Geometry.Rect.Empty;
                        topPart.Text = "";
                        parts.Add(topPart);
                        var bottomPart = (ImageBox)im.Copy(im.FORD());
                        bottomPart.jI6P(new global::Geometry.Size2D(bottomPart.Size.Width, rect.Height - top), true, true);
                        bottomPart.BI6D(new global::Quaratia.Geometry.Vector2D(topPart.Location.X, topPart.Location.Y + topPart.Size.Height), true, true);
                        foreach (var view in lyUF.QyUL.WyUi(t))
                        {
                            var ibSize = original.zI68(view);
                            var num = ibSize.Height / rect.Height;
                            var width = state.viewToStyles[view][im].Size.Width;
                            pcA2(BcMr(state.viewToStyles, view), bottomPart, new global::Geometry.Size2D(width, (rect.Height - top) * num));
                            var originalLocation = original.dI66(view);
                            // The bottom part sits below the top part's stored view height,
                            // measured from the original's view Y. The top part's entry must
                            // therefore be written before this lookup.
                            var height = state.viewToStyles[view][topPart].Size.Height;
                            var locationX = state.viewToStyles[view][im].Location.X;
                            IcAp(BcMr(state.viewToStyles, view), bottomPart, new global::Quaratia.Geometry.Vector2D(locationX, originalLocation.Y + height));
                        }
                        global::Quaratia.Client.DiagramEditing.Helpers.ReadWriteHelpers.CropImageEdge(bottomPart, rect, top, CropDirection.Bottom);
                        bottomPart.PreserveCornersRect = global::Geometry.Rect.Empty;
                        bottomPart.Text = "";
                        parts.Add(bottomPart);
                    }
                }
                else
                    parts.ayxy(imageBoxList);
                // A source that produced no parts is skipped and stays untouched.
                if (!eVaz.mVap.yV7Q<FI6j>(parts))
                    continue;
                // One part is chosen from parts by mVRV with the cached selector, created once on
                // first use. That part receives the source's text and its graphic link lines.
                var firstPart = eVaz.mVap.mVRV<FI6j, double>(parts, sh.ezk ?? (sh.ezk = new LVaf.gVah<FI6j, double>(sh.eyr.fbt)));
                firstPart.AttributedString = source.AttributedString;
                didCrop[source] = parts;
                result.Add((R1w1.D1wy) Qcqs(parts, source.yI8y(), default(global::Quaratia.Geometry.Vector2D), null));
                foreach (var graphicLinkLine in source.SIJz())
                    result.Add((R1w1.D1wy) new YIKG.FIK3(graphicLinkLine, t.BaseDiagram, firstPart));
                result.Add((R1w1.D1wy) I1vw.K1vE.T1vm(t, parts, source));
                result.Add(tcMM(source, Quaratia.DocumentModel.RetainAnn.All));
            }
            if (!eVaz.mVap.yV7Q<R1w1.D1wy>(result))
                return;
            // Each part inherits, per view, the Placed override of the source it was split from.
            foreach (var view in lyUF.QyUL.WyUi(t))
            {
                foreach (var keyValuePair in didCrop)
                {
                    var boolOverride = keyValuePair.Key.wI6l(view);
                    foreach (var im in keyValuePair.Value)
                        BcAz(BcMr(state.viewToStyles, view), im, boolOverride);
                }
            }
            this.ycM1(new B1tz.R1tp(t, new bVak.tVal<COnD.eOn7>(state.fet), result), true);
            this.ncMp(eVaz.mVap.FVkD<FI6j>(didCrop.Values), false, true);
        }

        /// <summary>
        /// Stores a view size for item, raised to no less than Size2D.One through Max.
        /// </summary>
        private static void pcA2(IDictionary<FI6j, UO8i.zO8b> styles, object item, global::Geometry.Size2D size)
        {
            CcMx(styles, item).Size = size.Max(global::Geometry.Size2D.One);
        }

        private static void IcAp(IDictionary<FI6j, UO8i.zO8b> styles, object item, global::Quaratia.Geometry.Vector2D location)
        {
            CcMx(styles, item).Location = location;
        }

        private static void BcAz(IDictionary<FI6j, UO8i.zO8b> styles, object item, Quaratia.Constants.BoolOverride placed)
        {
            CcMx(styles, item).Placed = placed;
        }

        /// <summary>
        /// Returns the style entry for item, first creating and storing a new entry when the table
        /// has none. item must be an FI6j, or the cast throws.
        /// </summary>
        private static UO8i.zO8b CcMx(IDictionary<FI6j, UO8i.zO8b> styles, object item)
        {
            var objectStyle = eVaz.mVap.bV6M<FI6j, UO8i.zO8b>(styles, (FI6j) item, null);
            if (objectStyle == null)
            {
                objectStyle = new UO8i.zO8b((cOam.GOad) null, lLQ0.ELQe.ULf1(195084), false);
                styles[(FI6j) item] = objectStyle;
            }
            return objectStyle;
        }

        /// <summary>
        /// Returns the style table for view, creating an empty one on first use, so callers can
        /// write to it without checking.
        /// </summary>
        private static IDictionary<FI6j, UO8i.zO8b> BcMr(IDictionary<COnD.eOn7, IDictionary<FI6j, UO8i.zO8b>> viewToStyles, object view)
        {
            var d = eVaz.mVap.bV6M<COnD.eOn7, IDictionary<FI6j, UO8i.zO8b>>(viewToStyles, (COnD.eOn7) view, null);
            if (d == null)
            {
                d = new Dictionary<FI6j, UO8i.zO8b>();
                viewToStyles[(COnD.eOn7) view] = d;
            }
            return d;
        }

        /// <summary>
        /// Does nothing when Jc9d() is false or the file dialog returns no path. Otherwise the one
        /// chosen path is passed to Eci5.XVHH as a list.
        /// </summary>
        public void InsertImage()
        {
            if (!Jc9d())
                return;
            var path = global::Quaratia.Client.DiagramEditing.Helpers.ReadWriteHelpers.ShowImageFileDialog(true);
            if (path == null)
                return;
            var paths = new List<string>();
            paths.Add(path);
            Eci5.XVHH(paths, null, false);
        }

        public global::Quaratia.Geometry.Vector2D ScrollLocation
        {
            get
            {
                // The scroll position is kept scaled in the view, so it is divided by Zoom here
                // and multiplied on set to give unscaled coordinates.
                return Hcsj().ScrollLocation / Zoom;
            }

            set
            {
                Hcsj().ScrollLocation = value * Zoom;
            }
        }

        public global::Quaratia.Geometry.Vector2D ScrollOrigin
        {
            get
            {
                // The same scaling as ScrollLocation: values are stored multiplied by Zoom and
                // returned divided by it.
                return Hcsj().ScrollOrigin / Zoom;
            }

            set
            {
                Hcsj().ScrollOrigin = value * Zoom;
            }
        }

        public wyy6.eyyR IcTi()
        {
            return this.qcYV;
        }

        public void GcTB(wyy6.eyyR value)
        {
            this.qcYV = value;
        }

        public global::Geometry.Rect YcMg(global::Geometry.Rect rect)
        {
            // The object from JcOo(true) is disposed once cAZp has returned. bcMN does the same
            // with WAZz.
            using (var mg = JcOo(true))
                return eAZd.PAZt.cAZp(rect, mg);
        }

        public global::Geometry.Rect bcMN(global::Geometry.Rect rect)
        {
            using (var mg = JcOo(true))
                return eAZd.PAZt.WAZz(rect, mg);
        }

        public global::Geometry.Rect ycT3()
        {
            // The same rectangle as ncTE, but divided by Zoom to give unscaled coordinates.
            return Hcsj().ViewportBounds / Zoom;
        }

        public global::Geometry.Rect ncTE()
        {
            return Hcsj().ViewportBounds;
        }

        /// <summary>
        /// Every add or remove in Eci8 is followed by PcMI, so the pane items and ccsm() reflect
        /// the new contents.
        /// </summary>
        public void JcMc(xcSS.tcSZ item)
        {
            this.Eci8.Add(item);
            this.PcMI();
        }

        public void dcMV(xcSS.tcSZ item)
        {
            this.Eci8.Remove(item);
            this.PcMI();
        }

        /// <summary>
        /// When Eci8 holds any UcZc item, every pane item gets kc1Q; otherwise each gets Oc1v.
        /// ccsm() is hidden while Eci8 holds UcZc or pane items, and updated otherwise. ccsm() is
        /// left alone when zcj0() is null and there is no jcjX() object whose DI42() is non-null.
        /// </summary>
        private void PcMI()
        {
            var objectSelected = eVaz.mVap.yV7Q<LcZV.UcZc>(eVaz.mVap.qVk1<LcZV.UcZc>(this.Eci8));
            var paneItems = eVaz.mVap.qVk1<Yc1m.xc1d>(this.Eci8);
            var flag = eVaz.mVap.yV7Q<Yc1m.xc1d>(paneItems);
            foreach (var paneItem in paneItems)
            {
                if (objectSelected)
                    paneItem.kc1Q();
                else
                    paneItem.Oc1v();
            }
            if (this.zcj0() == null)
            {
                var individualDiagramObject = this.jcjX();
                uyMC.ayMD repeaterItem;
                if (individualDiagramObject == null)
                    repeaterItem = null;
                else
                    repeaterItem = individualDiagramObject.DI42();
                if (repeaterItem == null)
                    return;
            }
            if (objectSelected | flag)
            {
                this.ccsm().Hide();
                return;
            }
            this.ccsm().Update();
        }

        /// <summary>
        /// UcUp and McUP always run. fcim is set to null only when clear is true.
        /// </summary>
        public void DcMy(bool clear = false)
        {
            this.UcUp(true);
            this.McUP(this.iciB, null);
            if (!clear)
                return;
            this.fcim = null;
        }

        /// <summary>
        /// Returns false, doing nothing, when s1Ep rejects the action. Otherwise the work runs
        /// inside the ecMO() scope, and WcL1(null) is called first when dcsK() holds.
        /// </summary>
        public bool ycM1(R1w1.D1wy action, bool focus = true)
        {
            if (!A1E2.e1EJ.s1Ep(action))
                return false;
            using (ecMO())
            {
                if (dcsK())
                    WcL1(null);
                // The four handlers are attached before gLek receives the action, so events it
                // raises while being handled there reach them.
                action.A1wG(new EventHandler(hcFT));
                action.h1wt(new EventHandler(ycFj));
                action.i1wh(new EventHandler(UcF3));
                action.A1wf(new EventHandler<R1w1.D1wy.m1lL>(xcMA));
                Client.PHG().gLek(action);
                if (focus)
                    Focus();
            }
            return true;
        }
    }
}
