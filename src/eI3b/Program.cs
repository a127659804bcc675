/*
 * Turns a tree of nodes into paragraphs or numbered lists and writes each page as a heading
 * followed by its diagram content, laid out in the order that Options.IybJ() gives. GI3t first
 * calls GI3d, which follows widgets that target pages, recursing with a list of visited page
 * Guids. It then calls aI3h, which sorts the diagram's widgets into lists and emits notes,
 * interactions, screenshots, tables and master information, optionally into left and right
 * columns. aI3h, fIEh, HIEi, CIE9, IIEB and zIEY share state on the instance, and zIEY grows after
 * every rendered diagram. State panels and diagram widgets are rendered by calling aI3h again
 * through DI3n, without a page.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using Quaratia.Document;

namespace eI3b
{
    public partial class LI3j : hI3T.EI3H
    {
        /// <summary>
        /// Walks the tree depth-first, pre-order, and appends every node's name to one shared
        /// paragraph, calling RIGd with the node's depth before each name.
        /// </summary>
        private void OI3G(lOO.ROU node, int level, SIBn.sIBv paragraph, bool isFirst)
        { 
            // The outer call passes isFirst true and every recursive call passes false, so a
            // separator comes between names but never before the first one.
            if (!isFirst)
                paragraph.NIBe(new qIBB.LIBi());

            // A node that is neither PackageHandle nor Folder is still written, with an empty
            // name, and its children are still visited.
            string name = "";
            if (node.bOL() == Quaratia.Document.RPTreeMapNodeType.PackageHandle)
                name = LIGz().Vrv((fUx.p1z) node.mOs()).fUy();
            else if (node.bOL() == Quaratia.Document.RPTreeMapNodeType.Folder)
                name = (string) node.mOs();

            RIGd(paragraph, level);
            paragraph.NIBe(new gIBD.tIB7(name));

            // A child is one level deeper than its parent: a root at 0 gives children at 1 and
            // grandchildren at 2.
            level += 1;

            foreach (var child in node.aOM())
                OI3G(child, level, paragraph, false);
        }

        private yIB3.DIBY sI3E(EOV.WOc tree)
        {
            // Every root of the tree starts at level 0.
            var list = new yIB3.DIBY();
            list.LIBd(Quaratia.Generators.FormattedDocument.ListStyle.Numbered);

            foreach (var node in tree.TOI())
                gI3w(node, list, 0);

            return list;
        }

        private void gI3w(lOO.ROU node, yIB3.DIBY list, int level)
        {
            // Only PackageHandle nodes add items, but every node's children are walked, so a
            // package inside a root Folder lands at level 1.
            if (node.bOL() == Quaratia.Document.RPTreeMapNodeType.PackageHandle)
            {
                var label = LIGz().Vrv((fUx.p1z) node.mOs()).fUy();
                list.Add(SIYa.LIYl.TIY8(label, level));
            }

            level += 1;

            foreach (var child in node.aOM())
                gI3w(child, list, level);
        }

        /// <summary>
        /// The page name is written at the given level and its content one level deeper, but only
        /// if vrn resolves the id to a Vrs.frF.
        /// </summary>
        private void GI3t(fUx.p1z pageId, int level)
        {
            WIGo(SIYa.LIYl.KIYC(LIGz().Vrv(pageId).fUy(), level));
            level += 1;

            if (LIGz().vrn(pageId) is Vrs.frF page)
            {
                // GI3d may return null, which using accepts; the page itself is disposed after
                // that scope ends.
                using (GI3d(page))
                    aI3h(page, page.Diagram, level);

                page.Dispose();
            }
        }

        /// <summary>
        /// Returns null when the page is already in visited or when Options.eyBp() is false.
        /// </summary>
        private IDisposable GI3d(Vrs.frF page, List<Guid> visited = null)
        {
            if (visited == null) visited = new List<Guid>();
            var disposables = new List<IDisposable>();

            // Each recursive call gets its own copy of visited, so cycles are cut per path: with
            // A→B→A the second A returns null, yet a page reached from two branches is handled in
            // both.
            if (visited.Contains(page.D1P().Value)) return null;
            visited.Add(page.D1P().Value);

            if (Options.FyY4()) MI3m(page, visited, disposables);
            if (!Options.eyBp()) return null;
            return P3.vY.Create(true).Ch(page, disposables, zIEY);
        }

        /// <summary>
        /// Only vcR.CcC widgets whose Target is of type Page and resolves to a Vrs.frF are
        /// followed, and zIEY is passed to the widget query. Each result of GI3d, null included, is
        /// added to disposables.
        /// </summary>
        private void MI3m(Vrs.frF page, List<Guid> visited, List<IDisposable> disposables)
        {
            var widgets = kIS.WIZ.AIu(page.Diagram.Widgets, false, true, true, true, true, new zVPW.PVPe<fUx.p1z>((IEnumerable<fUx.p1z>) zIEY));
            foreach (var widget in eVaz.mVap.qVk1<vcR.CcC>(widgets))
            {
                var target = widget.Target;
                if (target == null || target.IUp() != Quaratia.Document.RPTargetType.Page) continue;

                if (!(LIGz().vrn(new fUx.p1z(target.JOx().Value)) is Vrs.frF linkedPage)) continue;

                if (linkedPage is mgc.pgN master)
                    widget.BcP(master);

                disposables.Add(GI3d(linkedPage, new List<Guid>(visited)));
            }
        }

        private void aI3h(Vrs.frF page, u8.c4 diagram, int level)
        {
            // Nested diagrams pass a null page, so fIEh keeps the outer page.
            if (page != null)
                fIEh = page;

            // PIGl splits the widgets into six lists, and only the last three are used here.
            PIGl(kIS.WIZ.AIu(diagram.Widgets, true, true, true, Options.OyBN(), Options.QyBI(), new zVPW.PVPe<fUx.p1z>((IEnumerable<fUx.p1z>) zIEY)),
                out List<Jc9.Jcs> _, out List<wVr.IVx> _, out List<dVi.KVb> _,
                out List<Ucb.Xcj> stateWidgets, out List<SVn.tVv> diagramWidgets, out List<KVO.BVU> widgets);

            var leftColumn = new jIB5.aIBP();
            var rightColumn = new jIB5.aIBP();

            if (Options.Eyig())
            {
                // Two-column mode saves the current HIEi on CIE9 and sends output to the left
                // column until a ColumnBreak switches it to the right.
                IIEB = 2;
                CIE9.Add(HIEi);
                HIEi = leftColumn;
            }

            // Items and table contents are built once and shared by the Screenshot and WidgetTable
            // cases.
            var items = fIGe(diagram, out var referencedPages);
            var tableContents = mI34(items);
            var afterColumnBreak = false;

            foreach (var item in Options.IybJ())
            {
                switch (item.First)
                {
                    case Quaratia.DocumentModel.SpecGen.ContentType.ColumnBreak:
                        if (Options.Eyig())
                            HIEi = rightColumn;
                        break;

                    case Quaratia.DocumentModel.SpecGen.ContentType.PageNote:
                        if (page != null)
                            WI36(item.Second as aAHd.DAHt, page, widgets, level);
                        break;

                    case Quaratia.DocumentModel.SpecGen.ContentType.PageInteractions:
                        if (page != null)
                            II3P(page, widgets, level);
                        break;

                    case Quaratia.DocumentModel.SpecGen.ContentType.Screenshot:
                    {
                        var footnotes = Options.ryBk() ? CI3e(tableContents) : null;
                        xI30(diagram, items, footnotes, level);
                        break;
                    }

                    case Quaratia.DocumentModel.SpecGen.ContentType.WidgetTable:
                    {
                        var table = (YyTz.tyTp) item.Second;
                        // When a table whose vyjy() is false comes right after a ColumnBreak, a
                        // hidden paragraph is written before it.
                        if (afterColumnBreak && !table.vyjy())
                        {
                            SIBn.sIBv hidden = new SIBn.sIBv();
                            hidden.Type = Quaratia.Generators.FormattedDocument.ParagraphType.Hidden;
                            WIGo(hidden);
                        }

                        // The indexer throws KeyNotFoundException if mI34 returned no entry for
                        // this table.
                        var content = tableContents[table];
                        RI35(table, content.Vy4, content.Oy8, level);
                        break;
                    }

                    case Quaratia.DocumentModel.SpecGen.ContentType.MasterList:
                        if (page != null)
                            WIGB(page, level);
                        else
                            UIGY(widgets, level);
                        break;

                    case Quaratia.DocumentModel.SpecGen.ContentType.MasterUsage:
                        if (page != null)
                            rI3Q(page.SrB() as C1Z.A1X, level);
                        break;
                }

                // This is set after the switch, so it is true only for the entry directly after a
                // ColumnBreak.
                afterColumnBreak = item.First == Quaratia.DocumentModel.SpecGen.ContentType.ColumnBreak;
            }

            if (Options.Eyig())
            {
                // Once every entry is written, both columns are placed in a two-column container
                // sized by tI3o, XIEI gets a new container and IIEB returns to 1.
                SIYa.LIYl.cI3y(rightColumn, new YIie.tIin());

                var columns = new jIB5.aIBP();
                columns.pIBp(2);
                columns.HIYr(tI3o());
                HIEi = columns;

                HIEi.iIB8(leftColumn, false);
                HIEi.iIB8(rightColumn, false);
                XIEI(new jIB5.aIBP());
                IIEB = 1;
            }

            // Pages referenced here are added to zIEY, which is passed to later widget queries in
            // MI3m and aI3h.
            zIEY.Add((IEnumerable<fUx.p1z>) referencedPages);

            // Nested calls from DI3n stop here, so state panels and diagram widgets are expanded
            // only one level below a real page.
            if (page == null)
                return;

            zI3f(stateWidgets, level);
            CI3v(diagramWidgets, level);
        }

        private List<int> tI3o()
        {
            var widths = new List<int>();
            double ratio = Options.cyiV();
            // For an available width of 9000 and a ratio of 0.5, the left column is 4500 and the
            // right column is 9000 − 4500 − 720 = 3780. The left width is truncated to an int.
            int available = oIEg().Width - oIEg().kIth() - oIEg().HItt();
            int leftWidth = (int) (available * ratio);
            int rightWidth = available - leftWidth - 720;
            widths.Add(leftWidth);
            widths.Add(rightWidth);
            return widths;
        }

        private void rI3Q(C1Z.A1X master, int level)
        {
            if (master == null)
                return;

            // Nothing is written for a null master, when Options.qyBM() is false, or when both
            // lists are empty.
            if (!Options.qyBM())
                return;

            var usages = eVaz.mVap.lVD1<string>(LIGz().Xre(master.eUV()));
            var references = eVaz.mVap.lVD1<string>(LIGz().kr0(master.eUV()));

            if (usages.Count == 0 && references.Count == 0)
                return;

            if (Options.by3I())
                WIGo(SIYa.LIYl.bIYD(Options.KyY2(), level));

            var separate = false;
            if (usages.Count > 0)
            {
                // The usage heading always uses level 4, unlike the other headings.
                var heading = Options.oy3x();
                if (Options.ly3U())
                    WIGo(SIYa.LIYl.bIYD(heading, 4));

                var usageParagraph = new SIBn.sIBv();
                foreach (var name in usages)
                {
                    if (separate)
                        usageParagraph.NIBe(new qIBB.LIBi());
                    usageParagraph.NIBe(new gIBD.tIB7(name));
                    separate = true;
                }
                WIGo(usageParagraph);
            }

            // Reset so that the reference paragraph also starts without a separator.
            separate = false;
            if (references.Count == 0)
                return;

            var label = Options.Fy3N();
            // When the group heading from KyY2 was written, this heading sits two levels below the
            // caller's level.
            if (Options.xy3M())
                WIGo(SIYa.LIYl.bIYD(label, Options.by3I() ? (level + 2) : level));

            var p = new SIBn.sIBv();
            foreach (var name in references)
            {
                if (separate)
                    p.NIBe(new qIBB.LIBi());
                p.NIBe(new gIBD.tIB7(name));
                separate = true;
            }
            WIGo(p);
        }

        private void zI3f(List<Ucb.Xcj> panels, int level)
        {
            // With Options.YyYe() false, no panels are written.
            if (!Options.YyYe())
                return;

            foreach (var panel in panels)
            {
                // In two-column mode a TIY6 element comes before each panel and before each state
                // after the first.
                if (Options.Eyig())
                    WIGo(SIYa.LIYl.TIY6());

                JIi2.UIiJ heading;
                // Panels without a name get a fixed text from ULf1(276152).
                if (!string.IsNullOrEmpty(panel.Name))
                    heading = SIYa.LIYl.bIYD(panel.Name, level);
                else
                    heading = SIYa.LIYl.bIYD(AIVB.sIVi.UIVh(lLQ0.ELQe.ULf1(276152)), level);
                WIGo(heading);

                var first = true;
                foreach (var state in panel.gcB())
                {
                    if (Options.Eyig() && !first)
                        WIGo(SIYa.LIYl.TIY6());
                    first = false;
                    // Each state gets a heading one level below its panel and is rendered without
                    // a page.
                    WIGo(SIYa.LIYl.bIYD(state.Ygy(), level + 1));
                    DI3n(state);
                }
            }
        }

        private void CI3v(List<SVn.tVv> widgets, int level)
        {
            if (!Options.YyYe())
                return;

            foreach (var widget in widgets)
            {
                if (Options.Eyig())
                    WIGo(SIYa.LIYl.TIY6());

                JIi2.UIiJ heading;
                if (!string.IsNullOrEmpty(widget.Name))
                    heading = SIYa.LIYl.bIYD(widget.Name, level);
                else
                    heading = SIYa.LIYl.bIYD(AIVB.sIVi.UIVh(lLQ0.ELQe.ULf1(276152)), level);
                WIGo(heading);

                // Each widget's BaseDiagram is rendered like a nested state, under the widget's
                // own heading.
                u8.c4 baseDiagram = widget.BaseDiagram;
                DI3n(baseDiagram);
            }
        }

        private void DI3n(u8.c4 diagram)
        {
            // Passing a null page skips the page-only content types, and the level is fixed at 3
            // whatever the caller's depth.
            aI3h(null, diagram, 3);
        }

        /// <summary>
        /// Gathers the cells of every column whose header equals the Footnote field name, across
        /// all tables. Headers [Name, Footnote] with rows [[a,"x"],[b,"y"]] give ["x","y"]. A cell
        /// that is not a string makes the cast throw.
        /// </summary>
        private static List<string> CI3e(Dictionary<YyTz.tyTp, Qy7.Uyl<List<string>, List<List<object>>>> tableContents)
        {
            var footnotes = new List<string>();

            foreach (var content in tableContents.Values)
            {
                var column = 0;
                foreach (var header in content.Vy4)
                {
                    if (header.Equals(dybB.kybi.Cyb3(Quaratia.DocumentModel.SpecGen.AnnotationTableSpecialField.Footnote)))
                    {
                        foreach (var row in content.Oy8)
                            footnotes.Add((string) row[column]);
                    }
                    column += 1;
                }
            }

            return footnotes;
        }

        private void xI30(u8.c4 diagram, List<fIvI> items, List<string> footnotes, int level)
        {
            // Nothing is written when eVaz.mVap.AV7e with predicate afd.hfj.hfw returns false for
            // the items; the heading is optional and JLCN draws the diagram.
            if (!eVaz.mVap.AV7e<fIvI>(items, new LVaf.gVah<fIvI, bool>(afd.hfj.hfw)))
                return;

            if (Options.PyBK())
                WIGo(SIYa.LIYl.bIYD(Options.AyBZ(), level));

            JLCN(diagram, items, footnotes);
        }
    }
}
