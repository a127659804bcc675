/*
 * Renders a page into image paragraphs for a generated document and draws footnote markers onto
 * those images. JLCN is the entry point: EI3K sorts footnotes into page-map, tree-node-table and
 * column-label lists, and the page is then rendered through RI3X, either once or once per view
 * group. RI3X draws markers with uI3Z, sizes the screenshot with KI3S and can cut it into PNG
 * slices. Afterwards, column-label footnotes go through iI3k and tree-node-table footnotes through
 * JLCc. Each of those renders a sub-image per column or table (oI37, TI3R), marks it with oI3C and
 * saves it with fI3D. Paragraphs are emitted with WIGo as they are produced, so the order of calls
 * in JLCN sets the order of content in the document.
 */
using System;
using System.Collections.Generic;
using System.IO;
using Quaratia.DocumentModel.SpecGen;
using Quaratia.Generators.FormattedDocument;
using Quaratia.Generators.FormattedDocument.Generators;
using Quaratia.Platform;
using Quaratia.Platform.RichTextServices;

namespace eI3b
{
    public partial class LI3j : hI3T.EI3H
    {
        /// <summary>
        /// Writes the page images, then the column-label section, then the tree-node-table section.
        /// Each section is written only if its list is non-empty, so iI3k and JLCc never receive an
        /// empty list from here.
        /// </summary>
        protected virtual void JLCN(u8.c4 page, List<LI3j.fIvI> footnoteInfos, List<string> tableFootnotes)
        {
            List<LI3j.bIfP> mapFootnotes;
            List<LI3j.bIfP> tableMapFootnotes;
            List<LI3j.bIfP> columnLabelFootnotes;
            // This first split serves two purposes: its map list is used when there is only one
            // view, and its column-label and table lists are used after the view handling, even
            // when views were rendered separately.
            EI3K(footnoteInfos, out mapFootnotes, out tableMapFootnotes, out columnLabelFootnotes);

            // Because `as` binds tighter than `??`, a non-null fIEh is used as is. Otherwise
            // page.MrU() is cast, and the cast gives null when the result is not an frF.
            Vrs.frF viewSet = fIEh ?? page.MrU() as Vrs.frF;
            IEnumerable<Wa.Ul> views = viewSet.Br9();

            if (eVaz.mVap.Count(views) > 1)
            {
                // On pages of type BgV or RgU, whether a view starts its own group is decided by
                // page.qrx. On other pages it is decided by viewSet.brT.
                bool isSpecialPage = page is tgI.BgV || page is agO.RgU;
                var viewGroups = new Dictionary<Wa.Ul, int>();
                int groupCount = 0;

                foreach (Wa.Ul view in views)
                {
                    // A view starts a new group if it is the default view or if the page or
                    // view-set test accepts it. Any other view joins the group of the view
                    // returned by N6() or, when that is null, of zrj(). That target must already
                    // have been visited in this loop, or the dictionary lookup throws. Example:
                    // views D (default), V1 (accepted) and V2 (N6 gives V1) map to groups 0, 1 and
                    // 1, so groupCount is 2.
                    if (view.Default || !isSpecialPage && viewSet.brT(view) || isSpecialPage && page.qrx(view))
                    {
                        viewGroups.Add(view, groupCount);
                        groupCount = groupCount + 1;
                    }
                    else
                    {
                        viewGroups.Add(view, viewGroups[view.N6() ?? viewSet.zrj()]);
                    }
                }

                // Only views whose Id appears in WrH() contribute to labels. A group with no such
                // view gets an empty label and produces no output.
                List<Guid> usedViewIds = eVaz.mVap.lVD1<Guid>(viewSet.WrH());

                for (int group = 0; group < groupCount; group++)
                {
                    string label = "";
                    Wa.Ul firstView = null;

                    foreach (Wa.Ul view in viewGroups.Keys)
                    {
                        if (viewGroups[view] == group && usedViewIds.Contains(view.Id))
                        {
                            // Names within a group are joined with the separator string from
                            // ULf1(12766). A default view is labelled with WC() instead of Name.
                            label += (label.Length > 0 ? lLQ0.ELQe.ULf1(12766) : "") + (view.Default ? view.WC() : view.Name);

                            if (firstView == null)
                            {
                                firstView = view;
                            }
                        }
                    }

                    if (!string.IsNullOrEmpty(label))
                    {
                        // A group label is written only when more than one view is in use; with a
                        // single used view the images follow without it.
                        if (usedViewIds.Count > 1)
                        {
                            WIGo(SIYa.LIYl.bIYD(label, 4));
                        }

                        // Trb receives the group's first used view before the page is rendered
                        // again, so the rendering and footnote lookup below happen after that
                        // call.
                        viewSet.Trb(firstView);

                        // Footnotes are taken again from the page through fIGe, because they are
                        // tied to the view set by Trb. Only the map list from this split is
                        // rendered here.
                        EI3K(fIGe(page, out zVPW.PVPe<fUx.p1z> widgets), out List<LI3j.bIfP> viewFootnotes, out List<LI3j.bIfP> viewTableFootnotes, out List<LI3j.bIfP> viewColumnFootnotes);

                        foreach (SIBn.sIBv paragraph in RI3X(page, viewFootnotes, tableFootnotes))
                        {
                            WIGo(paragraph);
                        }
                    }
                }
            }
            else
            {
                foreach (SIBn.sIBv paragraph in RI3X(page, mapFootnotes, tableFootnotes))
                {
                    WIGo(paragraph);
                }
            }

            if (columnLabelFootnotes.Count > 0)
            {
                iI3k(columnLabelFootnotes, tableFootnotes);
            }

            if (tableMapFootnotes.Count > 0)
            {
                JLCc(tableMapFootnotes, tableFootnotes);
            }
        }

        /// <summary>
        /// Renders the page with the given footnote list and writes each resulting image paragraph,
        /// like the single-view branch of JLCN.
        /// </summary>
        private void zI3W(u8.c4 page, List<string> tableFootnotes, List<LI3j.bIfP> footnotes)
        {
            foreach (SIBn.sIBv paragraph in RI3X(page, footnotes, tableFootnotes))
            {
                WIGo(paragraph);
            }
        }

        /// <summary>
        /// Returns one image paragraph per slice, or a single paragraph when slicing is off. The
        /// screenshot is always disposed in the finally block, including when saving fails.
        /// </summary>
        private List<SIBn.sIBv> RI3X(u8.c4 page, List<LI3j.bIfP> footnotes, List<string> tableFootnotes)
        {
            var paragraphs = new List<SIBn.sIBv>();

            var renderer = new WgL.Sgq();
            renderer.zge(LIGz());
            EAkj.xAkT screenshot = renderer.SgF(page, Options);

            try
            {
                // Markers are drawn straight onto the screenshot before it is measured or cut, so
                // every slice includes them.
                if (Options.KyBC())
                {
                    uI3Z(footnotes, screenshot, tableFootnotes);
                }

                double scale = KI3S(screenshot, out double maxHeight);

                // The step is maxHeight / scale in source pixels, so each slice is at most
                // maxHeight once scaled. Example: height 2500, maxHeight 1000, scale 1 gives
                // slices at 0, 1000 and 2000 with heights 1000, 1000 and 500. With scale 0.5 the
                // step is 2000, giving slices of 2000 and 500.
                for (double top = 0d; top < screenshot.Height; top += maxHeight / scale)
                {
                    EAkj.xAkT slice;
                    EAkj.xAkT croppedSlice = null;

                    // With more than one column (IIEB > 1) or with Byb5 off, the whole screenshot
                    // becomes one image and the loop stops after one pass.
                    if (IIEB > 1 || !Options.Byb5())
                    {
                        slice = screenshot;
                    }
                    else
                    {
                        // Cuts the band from top down to the smaller of the remaining height and
                        // one step. The cut is made from the image returned by YUyp rather than
                        // from the screenshot itself.
                        slice = B12G.C123.D1px().uFNP(
                            VUyP.qUy6.YUyp(screenshot, "", -1d, true),
                            new global::Geometry.Rect(0d, top, (double)screenshot.Width, Math.Min(screenshot.Height - top, maxHeight / scale)));
                        croppedSlice = slice;
                    }

                    if (slice == null)
                    {
                        break;
                    }

                    // Each slice is written as a PNG file in the folder from EIjO, using a file
                    // name from jIGk. The image element refers to that file path.
                    string fileName = jIGk(lLQ0.ELQe.ULf1(2594));
                    string filePath = Path.Combine(tIjV.GIjc.EIjO(), fileName);
                    VUyP.qUy6.AUy2(slice, filePath, AxImageFormat.Png);
                    global::Geometry.Size2D size = slice.Size;

                    // The size has already been read, so the cut slice can be released here. When
                    // the slice is the screenshot itself, croppedSlice is null and the finally
                    // block disposes it instead.
                    if (croppedSlice != null)
                    {
                        croppedSlice.Dispose();
                    }

                    sIBI.iIBV image = SIYa.LIYl.rI3x(size, filePath);
                    // The file keeps its pixel size, while the shown size is multiplied by scale.
                    // For example, a 1200×800 slice with scale 0.5 is shown at 600×400, truncated
                    // to whole numbers.
                    image.Width = (int)(image.Width * scale);
                    image.Height = (int)(image.Height * scale);

                    if (Options.iyBP())
                    {
                        image.RIi6().KIYd(StyleProperty.ImageBorder, true);
                    }

                    var paragraph = new SIBn.sIBv();
                    paragraph.Type = ParagraphType.Image;
                    paragraph.NIBe(image);
                    paragraphs.Add(paragraph);

                    if (IIEB > 1)
                    {
                        break;
                    }

                    if (!Options.Byb5())
                    {
                        break;
                    }
                }
            }
            finally
            {
                if (screenshot != null)
                {
                    screenshot.Dispose();
                }
            }

            return paragraphs;
        }

        private void uI3Z(List<LI3j.bIfP> footnotes, EAkj.xAkT screenshot, List<string> tableFootnotes)
        {
            // The scope object holds this instance, the table-footnote list and the widget
            // currently being marked. It is also the target of the lazily built hgj predicate used
            // to count markers.
            var scope = new LI3j.afe();
            scope.hgi = this;
            scope.tableFootnotes = tableFootnotes;

            double scale = KI3S(screenshot, out double maxHeight);

            UAky.SAkI renderer = B12G.C123.D1px();
            // The drawing context paints onto the screenshot itself and is disposed in the finally
            // block.
            xAkU.PAk1 context = renderer.OFNR(screenshot, LineHeightOptions.Default, default(global::Quaratia.Geometry.Vector2D), true, true);

            try
            {
                EI3U.cI31 painter = new EI3U.cI31(context, screenshot);

                if (Options.ayB0())
                {
                    // With ayB0 set, markers are drawn at 1/scale so they keep their size after
                    // the image is shrunk. For example, scale 0.5 gives a painter scale of 2.
                    painter.Scale = 1d / scale;
                }

                scope.currObj = null;
                int markerIndex = 0;
                int markerCount = 0;

                foreach (LI3j.bIfP footnote in footnotes)
                {
                    if (!EVXj.StringExtensions.IsNullOrEmpty(footnote.Footnote))
                    {
                        // When ryBk is set, only footnotes whose text is in tableFootnotes are
                        // drawn. Footnotes with empty text and footnotes on widgets that are not
                        // placed are skipped.
                        if (!Options.ryBk() || scope.tableFootnotes.Contains(footnote.Footnote))
                        {
                            EgS.ogZ widget = footnote.iIf4().A1c();

                            if (widget.Placed)
                            {
                                // When the widget changes, the number of footnotes selected by hgk
                                // is counted again and the running index restarts at 0.
                                if (scope.currObj != footnote.iIf4().A1c())
                                {
                                    scope.currObj = footnote.iIf4().A1c();

                                    if (scope.hgj == null)
                                    {
                                        scope.hgj = new LVaf.gVah<LI3j.bIfP, bool>(scope.hgk);
                                    }

                                    markerCount = eVaz.mVap.Count(eVaz.mVap.CVkx<LI3j.bIfP>(footnotes, scope.hgj));
                                    markerIndex = 0;
                                }

                                if (widget is bIc.TableCellWidget)
                                {
                                    // The last argument counts down. For three markers on one
                                    // widget it is 3, then 2, then 1. Table cells get their marker
                                    // inside the corner, at the footnote X plus the cell width.
                                    painter.WI3O(footnote.X + widget.Rectangle.Width, footnote.Y, footnote.Footnote, FootnotePlacement.InsideCorner, markerCount - markerIndex);
                                }
                                else
                                {
                                    // For other widgets, the footnote's offset from the widget
                                    // location is added to the point from lNS(), and the marker is
                                    // placed at that corner.
                                    global::Quaratia.Geometry.Vector2D corner = widget.lNS() + new global::Quaratia.Geometry.Vector2D(footnote.X - widget.Location.X, footnote.Y - widget.Location.Y);
                                    painter.WI3O(corner.X, corner.Y, footnote.Footnote, FootnotePlacement.AtCorner, markerCount - markerIndex);
                                }

                                markerIndex = markerIndex + 1;
                            }
                        }
                    }
                }
            }
            finally
            {
                if (context != null)
                {
                    context.Dispose();
                }
            }
        }

        /// <summary>
        /// Returns the factor that fits the image in the available area. The factor is never above
        /// 1, so images are only ever shrunk. maxHeight is returned through the out parameter for
        /// use by the slicing loop.
        /// </summary>
        private double KI3S(EAkj.xAkT image, out double maxHeight)
        {
            double heightScale = 1d;
            double widthScale = 1d;
            int availableWidth = oIEg().Width - oIEg().kIth() - oIEg().HItt();
            int availableHeight = oIEg().Height - oIEg().jItf() - oIEg().dIte();

            // In multi-column layout the width becomes one column. The screenshot uses column 0 if
            // a Screenshot entry appears in IybJ() before the first default entry, and column 1
            // otherwise.
            if (IIEB > 1)
            {
                List<int> columnWidths = tI3o();
                bool screenshotFirst = false;

                foreach (ValueTypes.ValuePair<ContentType, object> entry in Options.IybJ())
                {
                    if (entry.First == ContentType.Screenshot)
                    {
                        screenshotFirst = true;
                        break;
                    }

                    if (entry.First == default(ContentType))
                    {
                        break;
                    }
                }

                availableWidth = screenshotFirst ? columnWidths[0] : columnWidths[1];
            }

            double pixelsPerPoint = 1.3333333333333333;
            // Example: availableWidth 9000 and gyYc() 1 give 1.3333 × 9000 / 20 = 600. An image
            // 1200 wide then gets widthScale 0.5.
            double maxWidth = pixelsPerPoint * (availableWidth * Options.gyYc()) / 20d;
            maxHeight = pixelsPerPoint * (availableHeight * Options.NyYr()) / 20d;

            if (image.Width > maxWidth)
            {
                widthScale = maxWidth / image.Width;
            }

            // Height is not constrained when IIEB is 1 and Byb5 is on, because RI3X then cuts the
            // image into bands of maxHeight instead.
            if (image.Height > maxHeight && (IIEB != 1 || !Options.Byb5()))
            {
                heightScale = maxHeight / image.Height;
            }

            return Math.Min(widthScale, heightScale);
        }

        /// <summary>
        /// Skips items whose widget is inside a KVb nested within another KVb. An item goes to
        /// footnotes unless CI3l finds a matching tree-node ancestor, and to tableFootnotes if its
        /// widget is a KVb. One item can land in both lists.
        /// </summary>
        private void SI3u(List<LI3j.zIfb> items, out List<LI3j.zIfb> footnotes, out List<LI3j.zIfb> tableFootnotes)
        {
            footnotes = new List<LI3j.zIfb>();
            tableFootnotes = new List<LI3j.zIfb>();

            foreach (LI3j.zIfb item in items)
            {
                if (!fI3a(item.yIfE()))
                {
                    if (!CI3l(item.yIfE()))
                    {
                        footnotes.Add(item);
                    }

                    if (item.yIfE() is dVi.KVb)
                    {
                        tableFootnotes.Add(item);
                    }
                }
            }
        }

        private void EI3K(List<LI3j.fIvI> footnoteInfos, out List<LI3j.bIfP> mapFootnotes,
            out List<LI3j.bIfP> tableMapFootnotes, out List<LI3j.bIfP> tableColumnLabelFootnotes)
        {
            mapFootnotes = new List<LI3j.bIfP>();
            tableMapFootnotes = new List<LI3j.bIfP>();
            tableColumnLabelFootnotes = new List<LI3j.bIfP>();

            bool inColumnLabels = false;
            bool inTable = false;

            // The selector delegate is built once and cached in a static field, then used to
            // flatten every info into its footnotes.
            LVaf.gVah<LI3j.fIvI, IEnumerable<LI3j.bIfP>> selector = LI3j.afd.hfl
                ?? (LI3j.afd.hfl = new LVaf.gVah<LI3j.fIvI, IEnumerable<LI3j.bIfP>>(LI3j.afd.hfj.hfx));

            foreach (LI3j.bIfP footnote in eVaz.mVap.mVkR<LI3j.fIvI, LI3j.bIfP>(footnoteInfos, selector, false))
            {
                EgS.ogZ widget = footnote.iIf4().A1c();

                if (widget != null)
                {
                    // A widget whose parent is the page clears both modes, so the flags only carry
                    // over between footnotes inside the same top-level element.
                    if (widget.Pg8() is u8.c4)
                    {
                        inColumnLabels = false;
                        inTable = false;
                    }

                    // A KVb with a widget parent starts column-label mode. Every following
                    // footnote stays in that mode until one sits directly on the page. These
                    // footnotes never reach the map list, and they are kept only when lyYD is on.
                    if (inColumnLabels || widget is dVi.KVb && widget.Pg8() is EgS.ogZ)
                    {
                        inColumnLabels = true;

                        if (Options.lyYD())
                        {
                            tableColumnLabelFootnotes.Add(footnote);
                        }
                    }
                    else
                    {
                        // A TreeNodeWidget starts table mode, which carries over in the same way.
                        // Its footnotes are kept only when LyY6 is on. They still go to the map
                        // list unless CI3l matches, so they can appear in both lists. Footnotes
                        // with no widget are dropped entirely.
                        if (inTable || widget is WIw.TreeNodeWidget)
                        {
                            inTable = true;

                            if (Options.LyY6())
                            {
                                tableMapFootnotes.Add(footnote);
                            }
                        }

                        if (!inTable || !CI3l(widget))
                        {
                            mapFootnotes.Add(footnote);
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Walks the parent chain, starting above the widget. Returns true at the first
        /// TreeNodeWidget ancestor whose fIh() is false. The argument is cast to ogZ, so any other
        /// type throws.
        /// </summary>
        private static bool CI3l(object widget)
        {
            EgS.ogZ parent = ((EgS.ogZ)widget).Pg8() as EgS.ogZ;

            while (parent != null)
            {
                WIw.TreeNodeWidget owner = parent as WIw.TreeNodeWidget;

                if (owner != null && !owner.fIh())
                {
                    return true;
                }

                parent = parent.Pg8() as EgS.ogZ;
            }

            return false;
        }

        /// <summary>
        /// Returns true only when the widget is, or lies inside, a KVb that itself has a KVb
        /// ancestor below the page. The walk relies on the chain ending at a page.
        /// </summary>
        private bool fI3a(EgS.ogZ widget)
        {
            IK.Wu current = widget;

            while (!(current is u8.c4) && !(current is dVi.KVb))
            {
                current = ((EgS.ogZ)current).Pg8();
            }

            if (current is u8.c4)
            {
                return false;
            }

            current = ((EgS.ogZ)current).Pg8();

            while (!(current is u8.c4))
            {
                if (current is dVi.KVb)
                {
                    return true;
                }

                current = ((EgS.ogZ)current).Pg8();
            }

            return false;
        }

        /// <summary>
        /// Expects footnotes in EI3K order. The first one is a KVb column, which sets currentColumn
        /// before it is first used. One image is rendered per column. A new heading, and a new
        /// paragraph, starts whenever the top-level table or the footnote's Info changes.
        /// </summary>
        protected void iI3k(List<LI3j.bIfP> footnotes, List<string> tableFootnotes)
        {
            LI3j.fIvI lastInfo = null;
            EAkj.xAkT tableImage = null;
            dVi.KVb currentTable = null;
            dVi.KVb currentColumn = null;
            EgS.ogZ lastWidget = null;
            int index = 0;
            var paragraph = new SIBn.sIBv();

            foreach (LI3j.bIfP footnote in footnotes)
            {
                EgS.ogZ widget = footnote.iIf4().A1c();

                // The marker index restarts for each widget, so footnotes on one widget get 0, 1,
                // 2 through the postfix increment below.
                if (widget != lastWidget)
                {
                    index = 0;
                }

                // When the column changes, the previous column's image is added to the current
                // paragraph first, followed by the text from ULf1(89608).
                if (widget is dVi.KVb && widget != currentColumn)
                {
                    if (tableImage != null)
                    {
                        paragraph.NIBe(fI3D(tableImage));
                        paragraph.NIBe(new gIBD.tIB7(lLQ0.ELQe.ULf1(89608)));
                    }

                    currentColumn = widget as dVi.KVb;

                    // Climbs to the highest ancestor that is still a widget. That element is
                    // treated as the table for heading and grouping.
                    EgS.ogZ table = (EgS.ogZ)currentColumn.Pg8();
                    while (table.Pg8() is EgS.ogZ)
                    {
                        table = (EgS.ogZ)table.Pg8();
                    }

                    if (table != currentTable || lastInfo != footnote.Info)
                    {
                        if (currentTable != null)
                        {
                            WIGo(paragraph);
                            paragraph = new SIBn.sIBv();
                        }

                        currentTable = (dVi.KVb)table;
                        // Uses the table's Name, or the localized fallback from ULf1(276170) when
                        // the name is null or empty.
                        string title = !EVXj.StringExtensions.IsNotNullOrEmpty(table.Name) ? AIVB.sIVi.UIVh(lLQ0.ELQe.ULf1(276170)) : table.Name;
                        WIGo(SIYa.LIYl.bIYD(title, 4));
                    }

                    if (tableImage != null)
                    {
                        tableImage.Dispose();
                    }

                    tableImage = oI37(currentColumn);
                }

                // The CVE() result of the column's parent chooses the corner used as the offset
                // base in oI3C. Markers are drawn onto the shared column image.
                oI3C(tableImage, footnote, currentColumn, new bool?(((dVi.KVb)currentColumn.Pg8()).CVE()), index++, tableFootnotes);
                lastWidget = widget;
                lastInfo = footnote.Info;
            }

            // The last column's image is added only after the loop, so every image, including the
            // final one, is followed by the same text run.
            paragraph.NIBe(fI3D(tableImage));
            paragraph.NIBe(new gIBD.tIB7(lLQ0.ELQe.ULf1(89608)));
            WIGo(paragraph);

            if (tableImage != null)
            {
                tableImage.Dispose();
            }
        }

        /// <summary>
        /// Renders the header cell, the result of WV7Y over its widgets, the column, the first jV4
        /// in the column and that widget's FNr() list. DVkI is applied to this list before each
        /// entry is mapped through the cached hfy selector and drawn by zNR.
        /// </summary>
        private EAkj.xAkT oI37(dVi.KVb column)
        {
            bIc.TableCellWidget header = column.oV3();
            PV8.jV4 firstWidget = eVaz.mVap.First<PV8.jV4>(eVaz.mVap.qVk1<PV8.jV4>(column.Widgets));

            var widgets = new List<EgS.ogZ>();
            widgets.Add(header);
            widgets.Add(eVaz.mVap.WV7Y<EgS.ogZ>(header.Widgets));
            widgets.Add(column);
            widgets.Add(firstWidget);
            widgets.AddRange(firstWidget.FNr());

            IEnumerable<EgS.ogZ> distinctWidgets = eVaz.mVap.DVkI<EgS.ogZ>(widgets);

            LVaf.gVah<EgS.ogZ, Qy7.Uyl<EgS.ogZ, yOb.nOj>> selector = LI3j.afd.hfm
                ?? (LI3j.afd.hfm = new LVaf.gVah<EgS.ogZ, Qy7.Uyl<EgS.ogZ, yOb.nOj>>(LI3j.afd.hfj.hfy));

            return qNC.zND.zNR(
                new List<Qy7.Uyl<EgS.ogZ, yOb.nOj>>(eVaz.mVap.Select<EgS.ogZ, Qy7.Uyl<EgS.ogZ, yOb.nOj>>(distinctWidgets, selector)),
                Options.Myb7());
        }

        /// <summary>
        /// Saves the image as a PNG in the folder from EIjO and returns an image element of the
        /// same size pointing at that file. The caller still owns the image.
        /// </summary>
        private sIBI.iIBV fI3D(EAkj.xAkT image)
        {
            string filePath = Path.Combine(tIjV.GIjc.EIjO(), jIGk(lLQ0.ELQe.ULf1(2594)));
            VUyP.qUy6.AUy2(image, filePath, AxImageFormat.Png);
            return SIYa.LIYl.rI3x(image.Size, filePath);
        }

        /// <summary>
        /// Draws one marker onto data in place. It returns without drawing for empty footnote text,
        /// or when ryBk is on and the text is not in tableFootnotes.
        /// </summary>
        private void oI3C(EAkj.xAkT data, LI3j.bIfP fiv, EgS.ogZ child, bool? table, int index, List<string> tableFootnotes)
        {
            if (EVXj.StringExtensions.IsNullOrEmpty(fiv.Footnote) || Options.ryBk() && !tableFootnotes.Contains(fiv.Footnote))
            {
                return;
            }

            global::Quaratia.Geometry.Vector2D location = global::Quaratia.Geometry.Vector2D.Zero;

            // A true flag starts the offset at the parent table's top-right corner, a false flag
            // at its bottom-left. For example, a 200×50 parent gives (200, 0) or (0, 50). A null
            // flag, as passed by JLCc, keeps (0, 0).
            if (table != null)
            {
                dVi.KVb parentTable = (dVi.KVb)child.Pg8();
                bool valueOrDefault = table.GetValueOrDefault();
                double x;
                if (!valueOrDefault)
                {
                    x = 0.0;
                }
                else
                {
                    x = parentTable.Rectangle.Width;
                }

                double y;
                if (valueOrDefault)
                {
                    y = 0.0;
                }
                else
                {
                    y = parentTable.Rectangle.Height;
                }

                location = new global::Quaratia.Geometry.Vector2D(x, y);
            }

            UAky.SAkI renderer = B12G.C123.D1px();
            xAkU.PAk1 context = renderer.OFNR(data, LineHeightOptions.Default, default(global::Quaratia.Geometry.Vector2D), true, true);

            try
            {
                EI3U.cI31 cI = new EI3U.cI31(context, data);
                EgS.ogZ widget = fiv.iIf4().A1c();
                // Dgk(child) adds the widget's position relative to child. The marker lands at the
                // widget's right edge, shifted by that offset.
                location += widget.Dgk(child);
                double x2 = widget.Rectangle.Width + location.X;
                double y2 = location.Y;
                string footnote = fiv.Footnote;
                FootnotePlacement footnotePlacement;
                if (widget is bIc.TableCellWidget)
                {
                    footnotePlacement = FootnotePlacement.InsideCorner;
                }
                else
                {
                    footnotePlacement = FootnotePlacement.AtCorner;
                }

                cI.WI3O(x2, y2, footnote, footnotePlacement, index);
            }
            finally
            {
                if (context != null)
                {
                    context.Dispose();
                }
            }
        }

        /// <summary>
        /// Renders one image per top-level tree-node table and draws every footnote's marker onto
        /// the most recent such image. The index rises for repeated footnotes on the same widget.
        /// </summary>
        protected virtual void JLCc(List<LI3j.bIfP> footnotes, List<string> tableFootnotes)
        {
            EAkj.xAkT tableImage = null;
            EgS.ogZ lastWidget = null;
            int index = 0;
            var paragraph = new SIBn.sIBv();
            WIw.TreeNodeWidget currentTable = null;

            foreach (LI3j.bIfP footnote in footnotes)
            {
                EgS.ogZ widget = footnote.iIf4().A1c();
                WIw.TreeNodeWidget table = widget as WIw.TreeNodeWidget;

                if (widget != lastWidget)
                {
                    index = 0;
                }
                else
                {
                    index++;
                }

                IK.Wu parent;
                if (table == null)
                {
                    parent = null;
                }
                else
                {
                    parent = table.Pg8();
                }

                // Only a TreeNodeWidget sitting directly on the page starts a new table. Doing so
                // writes its heading at once and adds the previous table's image to the shared
                // paragraph.
                if (parent is u8.c4)
                {
                    if (tableImage != null)
                    {
                        paragraph.NIBe(fI3D(tableImage));
                        paragraph.NIBe(new gIBD.tIB7(lLQ0.ELQe.ULf1(89608)));
                    }

                    currentTable = table;
                    // Uses currentTable.Name, or the localized fallback from ULf1(276196) when the
                    // name is null or empty.
                    string title = !EVXj.StringExtensions.IsNotNullOrEmpty(currentTable.Name) ? AIVB.sIVi.UIVh(lLQ0.ELQe.ULf1(276196)) : currentTable.Name;
                    WIGo(SIYa.LIYl.bIYD(title, 4));

                    if (tableImage != null)
                    {
                        tableImage.Dispose();
                    }

                    tableImage = TI3R(currentTable);
                }

                // currentTable is passed as the child for Dgk, and a null flag means no corner
                // offset.
                oI3C(tableImage, footnote, currentTable, null, index, tableFootnotes);
                lastWidget = widget;
            }

            // All table images collected in this call end up in the one paragraph written here.
            paragraph.NIBe(fI3D(tableImage));
            paragraph.NIBe(new gIBD.tIB7(lLQ0.ELQe.ULf1(89608)));
            WIGo(paragraph);

            if (tableImage != null)
            {
                tableImage.Dispose();
            }
        }

        /// <summary>
        /// Calls mIt() on the table before collecting it and its FNr() widgets. Each widget is then
        /// mapped through the cached hfz selector and rendered by zNR with Myb7().
        /// </summary>
        private EAkj.xAkT TI3R(WIw.TreeNodeWidget table)
        {
            table.mIt();

            var widgets = new List<EgS.ogZ>();
            widgets.Add(table);
            widgets.AddRange(table.FNr());

            LVaf.gVah<EgS.ogZ, Qy7.Uyl<EgS.ogZ, yOb.nOj>> selector = LI3j.afd.hfn
                ?? (LI3j.afd.hfn = new LVaf.gVah<EgS.ogZ, Qy7.Uyl<EgS.ogZ, yOb.nOj>>(LI3j.afd.hfj.hfz));

            return qNC.zND.zNR(
                new List<Qy7.Uyl<EgS.ogZ, yOb.nOj>>(eVaz.mVap.Select<EgS.ogZ, Qy7.Uyl<EgS.ogZ, yOb.nOj>>(widgets, selector)),
                Options.Myb7());
        }
    }
}
