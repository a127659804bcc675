/*
 * These methods write HTML widget markup and style records for single diagram objects: repeaters,
 * inline frames, rasterized shapes, screenshots, reference diagrams, connectors and vector-shape
 * images. Each takes the object and an HtmlOutputGenerator as untyped arguments. Most widget
 * methods get or create a widget id, open an element through RepeaterContext.nySm, write geometry
 * through StyleWriter.ey0M and close it with aySh. The generator's repeater item state, current
 * reference and ReferenceDiagramObjects list are shared between calls, and nested content recurses
 * into ryK9 or vyKH. The image helpers eyK5, LyKJ and cyK2 return the file names they produced so
 * that callers can register them with XAddStyleProperty.
 */
namespace zyup
{
    using System;
    using System.Collections.Generic;
    using System.Drawing;
    using System.Drawing.Drawing2D;
    using System.Drawing.Imaging;
    using System.Linq;
    using System.Windows.Forms;
    using System.Xml.Serialization;
    
    using Microsoft.Win32;

    public static partial class Myu2
    {
        /// <summary>
        /// Renders a repeater in a fixed order: the outer element, then a template item rendered
        /// once with no item id, then one element per item rect, and last the outer style with
        /// background and border declarations.
        /// </summary>
        static void myKC(this object a, object b)
        {
            var re = (Quaratia.DocumentModel.Objects.Repeater)a;
            // Inner repeaters return before anything is registered, given an id or written.
            if (re.IsInnerRepeater)
                return;

            var atc = (OutputGeneration.HtmlOutputGenerator)b;
            atc.AddRepeaterData(re);
            var id = atc.GetOrCreateWidgetId(re);

            atc.RepeaterContext.nySm(id, atc.HtmlStyle(re), re.Name, re.ToolTip, JylU(re));

            var styles = new List<ValueTypes.ValuePair<string, string>>();
            styles.AddRange(Sy0I.Fy0V.fy0b(re.RepeaterBackColor, VOPp.oOP2.ColorSaturation(atc.OutputStates), global::Geometry.Rect.Unit));
            styles.AddRange(Sy0I.Fy0V.ey0B(re.BorderWidth, re.BorderStyle, re.BorderColor, re.BorderVisibility, re.CornerRadius, re.CornerVisibility, re.BoxModel, VOPp.oOP2.ColorSaturation(atc.OutputStates)));

            using (atc.EnterRepeaterItem(null))
            {
                // The template item is opened with an id built from the widget id plus a suffix,
                // and it is closed with YyS0 rather than aySh.
                atc.RepeaterContext.HySe(id + lLQ0.ELQe.ULf1(331538), lLQ0.ELQe.ULf1(331556), re.Name, re.ToolTip);
                ryK9(re.BaseDiagram, b);
                atc.RepeaterContext.YyS0();
            }

            var order = re.CachedOrderedIds;
            var size = Sy0I.Fy0V.dy0o(re);
            // If CachedOrderedIds is empty, no item elements are written and the outer element
            // keeps the rect from dy0o.
            if (order.Count > 0)
            {
                using (re.uyPa())
                using (atc.EnterRepeater(re, id))
                {
                    var unknown = re.CachedUnknown;
                    var lists = re.CalculateItemRects(!unknown, null, false);
                    var offset = global::Quaratia.Geometry.Vector2D.Zero;
                    // With the InsideBorder box model and a drawn, non-transparent border, item
                    // rects shift back by the border width on each axis the visibility checks
                    // select. For example, a width of 2 with only M163 true gives an offset of
                    // (-2, 0).
                    if (re.rFrX().BoxModel == BoxModelType.InsideBorder && re.BorderStyle != Quaratia.Platform.LineStyle.None && !re.BorderColor.IsTransparent)
                    {
                        if (global::Quaratia.Platform.PlatformEnumExtensions.M163(re.BorderVisibility))
                            offset.X = -re.BorderWidth;
                        if (global::Quaratia.Platform.PlatformEnumExtensions.A16E(re.BorderVisibility))
                            offset.Y = -re.BorderWidth;
                    }

                    // index walks the flattened rects in step with order, so the n-th rect gets
                    // order[n] as its item index.
                    var index = 0;
                    // Loop over all the slices
                    foreach (var sizes in eVaz.mVap.mVkR<List<global::Geometry.Rect>, global::Geometry.Rect>(lists, c => c.AsEnumerable(), false))
                    {
                        var itemIndex = order[index++];
                        // Item ids are one-based, so item index 0 becomes item id 1 in the element
                        // id from NySY.
                        var itemId = itemIndex + 1;
                        // When the item data is unknown no key is pushed. A using statement on
                        // null is allowed and disposes nothing.
                        using (unknown ? null : re.PushItemKey(itemIndex))
                        {
                            // Rounding is half away from zero, so 12.5 becomes 13. These integers
                            // fill the formatted attribute value on the item element.
                            var height = (int)global::Utilities.Numerics.NumericExtensions.Round(sizes.Height, 0, MidpointRounding.AwayFromZero);
                            var width = (int)global::Utilities.Numerics.NumericExtensions.Round(sizes.Width, 0, MidpointRounding.AwayFromZero);
                            atc.RepeaterContext.nySm(wySi.sySb.NySY(id, itemId), unknown ? "" : lLQ0.ELQe.ULf1(331606), null, null, true, null, false, new Dictionary<string, string> { { lLQ0.ELQe.ULf1(272372), string.Format(lLQ0.ELQe.ULf1(330386), width, height) } });
                            atc.StyleWriter.ey0M(wySi.sySb.NySY(id, itemId), sizes + offset, 0, 1, null, null, null, true, default(Quaratia.DocumentModel.Objects.FrameScrollBars), false, false);
                            // Every item renders the same BaseDiagram again, told apart only by
                            // its item id and the pushed item key.
                            using (atc.EnterRepeaterItem(itemId))
                                ryK9(re.BaseDiagram, b);
                        }

                        atc.RepeaterContext.aySh();
                    }

                    if (unknown)
                    {
                        // For unknown data the outer size becomes the nVCK fold of all item rects,
                        // seeded with lists[0][0], plus PaddingSize. This needs at least one slice
                        // that holds a rect.
                        var flattenedSizes = eVaz.mVap.mVkR<List<global::Geometry.Rect>, global::Geometry.Rect>(lists, c => c.AsEnumerable(), false);
                        var firstRect = lists[0][0];
                        var totalVisibleRegion = eVaz.mVap.NVCd<global::Geometry.Rect, global::Geometry.Rect>(flattenedSizes, firstRect, (prev, curr) => prev.nVCK(curr));
                        size.Size = totalVisibleRegion.Size + re.PaddingSize;
                    }
                }
            }

            atc.StyleWriter.ey0M(id, size, 0, 1, null, null, styles, false, default(Quaratia.DocumentModel.Objects.FrameScrollBars), false, false);
            atc.RepeaterContext.aySh();
        }

        /// <summary>
        /// Renders an inline frame as an outer widget element with a nested frame element. The same
        /// object is read both as InlineFrame for its border and scrollbar settings and as a shape
        /// for id, name and rect.
        /// </summary>
        static void GyKR(this object a, object b)
        {
            var atc = (OutputGeneration.HtmlOutputGenerator)b;
            var inlineframe = (Quaratia.DocumentModel.Objects.InlineFrame)a;
            var shape = (eI6b.FI6j)a;
            var id = atc.GetOrCreateWidgetId(shape);
            string box = null;

            var properties = eVaz.mVap.WV7Y<mIKp.QIK2>(shape.wIJ2());
            if (properties != null)
            {
                // If the looked-up property holds a non-empty value, it is wrapped between two
                // fixed strings to form box. Otherwise box stays null.
                var link = properties.GIlc(lLQ0.ELQe.ULf1(331624));
                if (!string.IsNullOrEmpty(link))
                    box = lLQ0.ELQe.ULf1(331652) + link + lLQ0.ELQe.ULf1(331676);
            }

            atc.RepeaterContext.nySm(id, atc.HtmlStyle(shape), shape.Name, shape.ToolTip, JylU(shape));
            var frameId = Fyuz(id);
            atc.RepeaterContext.MySt(frameId, shape.Name, inlineframe.ShowBorder, inlineframe.Scrollbars, box, atc.StyleWriter.EyWr());
            // One aySh closes the outer element; the frame element from MySt is written inside it.
            atc.RepeaterContext.aySh();
            var frect = Sy0I.Fy0V.dy0o(a);
            atc.StyleWriter.ey0M(id, frect, 0, 1, null, null, null, false, default(Quaratia.DocumentModel.Objects.FrameScrollBars), false, false);
            // The outer element uses default scroll settings, while the frame gets the mA4m form
            // of the rect together with its own scrollbars and border flag.
            atc.StyleWriter.ey0M(frameId, frect.mA4m(), 0, 1, null, null, null, false, inlineframe.Scrollbars, inlineframe.ShowBorder, false);
        }

        /// <summary>
        /// Inside the d1Sl rasterize scope, writes a single element whose style keeps the shape's
        /// rotation, forces hidden scrollbars and adds one content entry that concatenates
        /// Myu2.fylL between two fixed strings.
        /// </summary>
        static void QyK6(this object a, object b)
        {
            var id = ((OutputGeneration.HtmlOutputGenerator)b).GetOrCreateWidgetId((eI6b.FI6j)a);
            using (var rasterizeContext = Myu2.X1SK.d1Sl(a, b))
            {
                ((OutputGeneration.HtmlOutputGenerator)b).RepeaterContext.nySm(id, ((OutputGeneration.HtmlOutputGenerator)b).HtmlStyle((eI6b.FI6j)a), ((eI6b.FI6j)a).Name, ((eI6b.FI6j)a).ToolTip, JylU(a));
                var rasterizeContents = new Dictionary<string, string>() { { lLQ0.ELQe.ULf1(324406), string.Concat(lLQ0.ELQe.ULf1(331702), Myu2.fylL, lLQ0.ELQe.ULf1(331728)) } };
                ((OutputGeneration.HtmlOutputGenerator)b).StyleWriter.ey0M(id, Sy0I.Fy0V.dy0o(a), ((eI6b.FI6j)a).Rotation, 1, null, rasterizeContents, null, false, Quaratia.DocumentModel.Objects.FrameScrollBars.Hidden, false, false);
                ((OutputGeneration.HtmlOutputGenerator)b).RepeaterContext.aySh();
            }
        }
        
        /// <summary>
        /// Renders a screenshot. It writes the outer element and style with rotation and opacity,
        /// gets the parent image name from eyK5, then writes a child image element whose id is the
        /// widget id plus a suffix.
        /// </summary>
        static void jyKP(this object a, object b)
        {
            var id = ((OutputGeneration.HtmlOutputGenerator)b).GetOrCreateWidgetId((eI6b.FI6j)a);
            ((OutputGeneration.HtmlOutputGenerator)b).RepeaterContext.nySm(id, ((OutputGeneration.HtmlOutputGenerator)b).HtmlStyle((eI6b.FI6j)a), ((eI6b.FI6j)a).Name, ((eI6b.FI6j)a).ToolTip, JylU(a));
            ((OutputGeneration.HtmlOutputGenerator)b).StyleWriter.ey0M(id, Sy0I.Fy0V.dy0o(a), ((eI6b.FI6j)a).Rotation, ((eI6b.FI6j)a).Opacity, null, null, null, false, default(Quaratia.DocumentModel.Objects.FrameScrollBars), false, false);

            string parent;
            // eyK5 runs inside the scope returned by QVS4, and that scope is disposed before the
            // image element is written.
            using (YVS5.dVSP.QVS4(() => true, false))
                parent = eyK5(a, b, id);

            var imageId = id + lLQ0.ELQe.ULf1(323768);
            using (var rasterizeContext = Myu2.X1SK.d1Sl(a, b))
            {
                // The tI62(0) scope stays open while dIPB is evaluated. The image rect is that
                // offset plus the shape's size.
                using (((eI6b.FI6j)a).tI62(0))
                {
                    ((OutputGeneration.HtmlOutputGenerator)b).StyleWriter.ey0M(imageId, ((eI6b.FI6j)a).dIPB(((OutputGeneration.HtmlOutputGenerator)b).OutputStates, true, false) + ((eI6b.FI6j)a).Rect.Size, 0, 1, null, rasterizeContext == null ? (Dictionary<string, string>)null : new Dictionary<string, string>() { { lLQ0.ELQe.ULf1(324784), lLQ0.ELQe.ULf1(277840) } }, null, false, default(Quaratia.DocumentModel.Objects.FrameScrollBars), false, false);
                }

                ((OutputGeneration.HtmlOutputGenerator)b).RepeaterContext.BySW(imageId, parent, "", lLQ0.ELQe.ULf1(329844) + (((OutputGeneration.HtmlOutputGenerator)b).StyleWriter.EyWr() ? imageId : ""));
                ((OutputGeneration.HtmlOutputGenerator)b).RepeaterContext.aySh();
            }
        }

        /// <summary>
        /// Returns the parent image name: Myu2.fylL when the screenshot has no diagram, otherwise
        /// the file Aylr renders under tI62(0) from the shape rect plus the dIPB offset. In both
        /// cases the name is registered as a Normal-state style property first.
        /// </summary>
        static string eyK5(object a, object b, object c)
        {
            string parentFileName;
            if (((Quaratia.DocumentModel.Objects.Screenshot)a).Diagram == null)
                parentFileName = Myu2.fylL;
            else using (((eI6b.FI6j)a).tI62(0))
            {
                var imageRelPath = aylx(b, c, Quaratia.Platform.ObjectPersistanceContext.IxStyleState.Normal);
                parentFileName = Aylr(a, b, ((eI6b.FI6j)a).Rect + ((eI6b.FI6j)a).dIPB(((OutputGeneration.HtmlOutputGenerator)b).OutputStates, true, false), imageRelPath, double.NaN);
            }

            ((OutputGeneration.HtmlOutputGenerator)b).XAddStyleProperty((eI6b.FI6j)a, parentFileName, Quaratia.Platform.ObjectPersistanceContext.IxStyleState.Normal, null, null);

            return parentFileName;
        }

        /// <summary>
        /// Renders a reference diagram by drawing each component of the referred page's diagram
        /// through vyKH inside the style-state and evaluator scopes, then closing the widget with
        /// eySo.
        /// </summary>
        static void CyK4(this object a, object b)
        {
            Quaratia.DocumentModel.Objects.ReferenceDiagramObject rdoa = ((OutputGeneration.HtmlOutputGenerator)b).CurrentReference;
            COnD.eOn7 wView = rdoa?.CurrentView;
            // The view of the current outer reference is used only when it is not the default
            // view; a default view is passed on as null.
            if (wView != null && wView.Default)
                wView = null;
            var id = ((OutputGeneration.HtmlOutputGenerator)b).GetOrCreateWidgetId((eI6b.FI6j)a);
            eVaz.mVap.WVDJ<Quaratia.DocumentModel.Objects.ReferenceDiagramObject>(((OutputGeneration.HtmlOutputGenerator)b).ReferenceDiagramObjects, (Quaratia.DocumentModel.Objects.ReferenceDiagramObject)a);
            ((Quaratia.DocumentModel.Objects.ReferenceDiagramObject)a).SetUpHtmlOffsets();
            // With a bad master no image data is added and no components are rendered, but the
            // element is still closed.
            if (!((Quaratia.DocumentModel.Objects.ReferenceDiagramObject)a).BadMaster)
            {
                ((OutputGeneration.HtmlOutputGenerator)b).AddImageData(((Quaratia.DocumentModel.Objects.ReferenceDiagramObject)a).ReferredMaster.QL6A());
                // The third flag is true only when no repeater item is current.
                using (((eI6b.FI6j)a).RIPP(Quaratia.Platform.ObjectPersistanceContext.IxStyleState.Normal, wView, !((OutputGeneration.HtmlOutputGenerator)b).CurrentRepeaterItemId.HasValue, false))
                using (((OutputGeneration.HtmlOutputGenerator)b).Evaluator.u1Vw((eI6b.FI6j)a, null))
                {
                    var ss = ((wORE.RORG)a).rFrX();
                    var initi = ss.dOCi();
                    ss.fOCB(uODH.DOD9.cOC4);
                    foreach (var comp in ((Quaratia.DocumentModel.Objects.ReferenceDiagramObject)a).ReferredPage.Diagram.OICb())
                        vyKH(comp, b);
                    ss.fOCB(initi);
                }
            }

            ((OutputGeneration.HtmlOutputGenerator)b).RepeaterContext.eySo(id);
            eVaz.mVap.lVDz<Quaratia.DocumentModel.Objects.ReferenceDiagramObject>(((OutputGeneration.HtmlOutputGenerator)b).ReferenceDiagramObjects);
        }

        /// <summary>
        /// Renders a connector as one element at its location, plus one image per non-null
        /// generator rectangle. Each image is then registered as a style property under its segment
        /// index before KyKe runs and the element closes.
        /// </summary>
        static void SyK8(this object a, object b)
        {
            var con = (Quaratia.DocumentModel.Objects.Connector)a;
            var atc = (OutputGeneration.HtmlOutputGenerator)b;

            var id = atc.GetOrCreateWidgetId(con);
            atc.RepeaterContext.nySm(id, atc.HtmlStyle(con), con.Name, con.ToolTip, JylU(con));

            // sizeRect is the connector rect passed through KA5W with a zero size.
            var sizeRect = Sy0I.Fy0V.dy0o(con).KA5W(global::Geometry.Size2D.Zero);
            atc.StyleWriter.ey0M(id, sizeRect, 0, 1, con, null, null, false, default(Quaratia.DocumentModel.Objects.FrameScrollBars), false, false);

            var index = 0;
            var segments = eVaz.mVap.CVkx<NA5v.GA5f>(con.GeneratorRectangles(), segment => segment != null);
            // The projection and the loop body share index: labels are formatted from it, and the
            // loop advances it after registering each file name.
            foreach (var fileName in eVaz.mVap.Select<NA5v.GA5f, string>(segments, segment => LyKJ(con, atc, id, string.Format(lLQ0.ELQe.ULf1(290896), index), Sy0I.Fy0V.dy0o(segment))))
            {
                atc.XAddStyleProperty(con, fileName, index, null, null);
                index++;
            }

            KyKe(con, atc, false);
            atc.RepeaterContext.aySh();
        }

        /// <summary>
        /// Renders one image with Aylr and emits its element and style under an id made of c, a
        /// separator and d. When i is given, it is passed to Aylr in place of that id, and j is
        /// passed to both calls as the rotation.
        /// </summary>
        static string LyKJ(this object a, object b, object c, object d, global::Geometry.Rect e, bool f = true, global::Geometry.Rect? g = null, string i = null, double j = Double.NaN)
        {
            var folderName = c + lLQ0.ELQe.ULf1(67674) + d;
            var fileName = Aylr(a, b, e, i ?? folderName, j);

            // g, when given, replaces e as the placed rect. With f true the result is made
            // relative to the shape: e at (10, 20) and Location (5, 5) give (5, 15).
            var actual = g ?? e;

            ((OutputGeneration.HtmlOutputGenerator)b).RepeaterContext.BySW(folderName, fileName, folderName, lLQ0.ELQe.ULf1(329844) + (((OutputGeneration.HtmlOutputGenerator)b).StyleWriter.EyWr() ? folderName : ""));
            ((OutputGeneration.HtmlOutputGenerator)b).StyleWriter.ey0M(folderName, f ? actual - ((eI6b.FI6j)a).Location : actual, j, 1, null, null, null, false, default(Quaratia.DocumentModel.Objects.FrameScrollBars), false, false);

            return fileName;
        }

        /// <summary>
        /// Builds one source path per rect that Iypu yields and returns the rects through e. Empty
        /// rects add Myu2.fylL as a placeholder.
        /// </summary>
        static System.Collections.Generic.List<string> cyK2(this object a, object b, object c, Quaratia.Platform.ObjectPersistanceContext.IxStyleState d, out System.Collections.Generic.List<global::Geometry.Rect> e)
        {
            var rimgs = new System.Collections.Generic.List<string>();
            var i = 0;
            var vsFileName = aylx(b, c, d);
            var masterOverridesB = ((OutputGeneration.HtmlOutputGenerator)b).GetMasterOverrides(((wORE.RORG)a).bORZ());
            using (var p = ((Quaratia.DocumentModel.Objects.VectorShape)a).Iypu((OutputGeneration.HtmlOutputGenerator)b, out e).GetEnumerator())
                while (p.MoveNext())
                {
                    var r = p.Current;
                    if (r.Size.IsEmpty())
                    {
                        rimgs.Add(Myu2.fylL);
                        continue;
                    }

                    var rk = new uyuS.jyuZ((Quaratia.DocumentModel.Objects.VectorShape)a, ((OutputGeneration.HtmlOutputGenerator)b).OutputStates, masterOverridesB, true);
                    // When the generator already has an item id for the key built from shape,
                    // output states and master overrides, the Dyum is made from that id; otherwise
                    // it is made from the rect.
                    var rv = !((OutputGeneration.HtmlOutputGenerator)b).ItemIds.ContainsKey(rk)
                        ? new iyuh.Dyum(r)
                        : new iyuh.Dyum(((OutputGeneration.HtmlOutputGenerator)b).ItemIds[rk]);
                    try
                    {
                        var labelid = string.Format(lLQ0.ELQe.ULf1(290896), i);
                        var labelpath = aylx(b, c + labelid, d);
                        var srcPath = Sylc(rv.IyuQ, ((OutputGeneration.HtmlOutputGenerator)b).PrependText(labelpath, ((eI6b.FI6j)a).Name), b);

                        OylV(a, b, rv, labelpath);
                        string.Concat(((OutputGeneration.HtmlOutputGenerator)b).MakeResourceId(((OutputGeneration.HtmlOutputGenerator)b).PrependText(vsFileName, ((eI6b.FI6j)a).Name), default(SOWk.CacheableImageSource)), FileHelpers.FileUtils.Extension(srcPath));
                        rimgs.Add(srcPath);
                        ((OutputGeneration.HtmlOutputGenerator)b).XAddStyleProperty((eI6b.FI6j)a, srcPath, d, labelid, ((OutputGeneration.HtmlOutputGenerator)b).CurrentReference != null ? (string)c : null);
                    }
                    catch (ArgumentOutOfRangeException ex)
                    {
                        // On ArgumentOutOfRangeException the error is logged, and that rect adds
                        // no path to rimgs.
                        global::Logging.Logger.cVzH(ex);
                    }

                    // i advances for every non-empty rect, including failed ones, so later labels
                    // keep their positions. Empty rects skip this line and do not advance i.
                    i++;
                }

            return rimgs;
        }
    }
}
