/*
 * Renders a page and its diagram into the formatted document. G2Tc writes the page heading, then
 * opens a scope over the page and the pages its widgets link to, built by X2TI and E2TE. h2Te then
 * walks the configured content entries in order, writing master lists, master usage, screenshots,
 * page interactions, notes and widget tables. With the two-column option on, output goes to a
 * first column, switches to a second column at a column break, and both are merged into a
 * two-column layout sized by l2T1. Panels and repeaters are rendered last by re-entering h2Te
 * through y2Ti with a null page. Shared state includes the output target C2PG, the page field a2Pe
 * and the id collection K2P2, which widget enumeration reads and h2Te extends.
 */
using System;
using System.Collections.Generic;
using AeT;
using Quaratia.Document;
using Quaratia.DocumentModel.SpecGen;
using Quaratia.Generators.FormattedDocument;
using BGc;
using d0;
using Der;
using DYZ;
using EiL;
using FHt;
using fX;
using GIl;
using Hr2;
using Kdn;
using Kl;
using kw;
using KYn;
using Lrm;
using MYg;
using nL;
using AnnotationTables;
using og;
using Oil;
using DocumentDataNames;
using oYK;
using pm;
using QO;
using Vk;
using VY;
using Wrd;
using xre;
using yiO;

namespace QY8
{
    public partial class kYa : wYB
    {
        /// <summary>
        /// Writes a heading for the item at the given level, then renders the page's content one
        /// level deeper if the item resolves to a page. The heading is written even when the lookup
        /// yields no page, and then nothing else follows.
        /// </summary>
        private void G2Tc(Der.eey id, int level)
        {
            F2Z1(LYm.sYp.C2fo(K2ZZ().vjc(id).RgB(), level));
            level++;

            sA page = K2ZZ().RjI(id) as sA;
            if(page == null)
                return;

            // X2TI can return null, and a using block over null does nothing. The scope is
            // released before page.Dispose runs.
            using (X2TI(page))
                h2Te(page, page.Diagram, level);

            page.Dispose();
        }

        /// <summary>
        /// Builds a disposable scope for a page and, when agx6 is on, for the pages its widgets
        /// link to, recursively. visited holds the ids on the current link chain. A cycle such as A
        /// linking to B and B linking back to A stops at the second A, which yields null.
        /// </summary>
        private IDisposable X2TI(sA page, List<Guid> visited = null)
        {
            if(visited == null)
                visited = new List<Guid>();

            List<IDisposable> scopes = new List<IDisposable>();

            if(visited.Contains(page.rgw().Value))
                return null;

            visited.Add(page.rgw().Value);

            if(Options.agx6())
                E2TE(page, visited, scopes);

            // Returns null when tgsm is off; otherwise the page and the collected child scopes are
            // combined into one scope.
            if(!Options.tgsm())
                return null;

            return hK.AN.Create(true).ml(page, scopes, K2P2);
        }

        /// <summary>
        /// Follows each widget whose target is a page, attaches the linked page to the widget when
        /// it is a Gp, and adds the linked page's scope to scopes. Each recursion gets its own copy
        /// of visited, so only ancestors block a page: a page linked from two sibling widgets is
        /// handled once per link. Entries added to scopes can be null.
        /// </summary>
        private void E2TE(sA page, List<Guid> visited, List<IDisposable> scopes)
        {
            foreach(Yt widget in page.Diagram.Widgets.k2c(false, true, true, true, true, new IGt<eey>(K2P2)).S2Eh<Yt>())
            {
                sev target = widget.Target;
                if(target == null || target.oqm() != RPTargetType.Page) 
                    continue;

                eey targetId = target.VqQ();

                sA linkedPage = K2ZZ().RjI(new eey(targetId.Value)) as sA;

                if(linkedPage == null)
                    continue;

                Gp linkedGroup = linkedPage as Gp;

                if(linkedGroup != null)
                    widget.EGN(linkedGroup);

                scopes.Add(X2TI(linkedPage, new List<Guid>(visited)));
            }
        }

        /// <summary>
        /// Renders one diagram. page is null for panel states and repeater bodies. In that case the
        /// master list falls back to the annotated widgets, and master usage, page interactions,
        /// page notes, panels and repeaters are skipped.
        /// </summary>
        private void h2Te(sA page, mS diagram, int level)
        {
            if(page != null)
                a2Pe = page;

            List<Df> widgetSetOne;
            List<J7> widgetSetTwo;
            List<ij> widgetSetThree;
            List<di> panels;
            List<Err> repeaters;
            List<KW> annotatedWidgets;

            // b2Zk splits the enumerated widgets into six lists; only panels, repeaters and
            // annotatedWidgets are used in this method.
            b2Zk(diagram.Widgets.k2c(true, true, true,
                            Options.xg6o(), Options.Dg6T(), new IGt<eey>(K2P2)),
                            out widgetSetOne, out widgetSetTwo, out widgetSetThree,
                            out panels, out repeaters, out annotatedWidgets);

            gYS firstColumn = new gYS();
            gYS secondColumn = new gYS();

            // In two-column mode the current target is pushed onto g2Zt, and output goes to
            // firstColumn until a column break switches it to secondColumn.
            if(Options.agAh())
            {
                y2PO = 2;
                g2Zt.Add(C2PG);
                C2PG = firstColumn;
            }

            List<RYz> rows = G2Z3(diagram, out IGt<eey> newIds);
            Dictionary<YIj, Drq<List<string>, List<List<object>>>> tables = e2Th(rows);

            bool afterColumnBreak = false;

            foreach(ValueTypes.ValuePair<ContentType, object> entry in Options.igAx())
            {
                switch(entry.First)
                {
                    case ContentType.MasterList:
                        if(page != null)
                            p2ZO(page, level);
                        else
                            H2Z2(annotatedWidgets, level);

                        break;
                    case ContentType.MasterUsage:
                        if(page != null)
                            E2Tu(page.pz() as lrC, level);

                        break;
                    case ContentType.Screenshot:
                        List<string> footnotes = Options.pgsS() ? k2T3(tables) : null;

                        u2TF(diagram, rows, footnotes, level);

                        break;
                    case ContentType.ColumnBreak:
                        if(Options.agAh())
                            C2PG = secondColumn;

                        break;
                    case ContentType.PageInteractions:
                        if(page != null)
                            o2TQ(page, annotatedWidgets, level);

                        break;
                    case ContentType.PageNote:
                        if(page != null)
                            K2TU(entry.Second as PropertyNameData, page, annotatedWidgets, level);

                        break;
                    case ContentType.WidgetTable:
                        YIj table = (YIj)entry.Second;

                        // A widget table that comes right after a column break gets a hidden
                        // paragraph first, unless EgdH is true. afterColumnBreak is reassigned on
                        // every entry, so only the entry immediately following the break sees it.
                        if(afterColumnBreak && !table.EgdH())
                        {
                            F2Z1(new HYN 
                            {
                                Type = ParagraphType.Hidden
                            });
                        }

                        // The dictionary indexer throws KeyNotFoundException if e2Th produced no
                        // entry for this table.
                        Drq<List<string>, List<List<object>>> content = tables[table];

                        r2TL(table, content.Ngr, content.rgj, level);

                        break;
                }

                afterColumnBreak = entry.First == ContentType.ColumnBreak;
            }

            // Merges the columns: the two column builders go into a new two-column layout with
            // widths from l2T1, that layout becomes the current target, and y2PO returns to 1.
            if(Options.agAh())
            {
                LYm.sYp.t2fN(secondColumn, new Cit());

                gYS layout = new gYS();
                layout.C2K8(2);
                layout.A2fr(l2T1());
                C2PG = layout;

                C2PG.u2KN(firstColumn, false);
                C2PG.u2KN(secondColumn, false);

                v2ZV(new gYS());
                y2PO = 1;
            }

            // The ids returned by G2Z3 are added only after every content entry for this diagram
            // has been written.
            K2P2.Add(newIds);

            // Panels and repeaters are expanded only for a real page, so nested diagrams reached
            // through y2Ti never expand their own panels or repeaters.
            if(page != null)
            {
                z2Tl(panels, level);
                r2TR(repeaters, level);
            }
        }

        /// <summary>
        /// Splits the usable width into two column widths. The first column gets the igAf share of
        /// it, truncated, and the second gets the rest minus 720. For example, a usable width of
        /// 9000 and a ratio of 0.4 give 3600 and 4680.
        /// </summary>
        private List<int> l2T1()
        {
            List<int> widths = new List<int>();

            double ratio = Options.igAf();

            int available = u2Zw().Width - u2Zw().u2w2() - u2Zw().M2w7();
            int first = (int)(available * ratio);

            int second = available - first - 720;

            widths.Add(first);
            widths.Add(second);

            return widths;
        }

        /// <summary>
        /// Lists the names returned by ljE and Vje for the master, each group as one paragraph with
        /// an Xij between names, so A, B and C become A, Xij, B, Xij, C. Nothing is written if the
        /// master is null, qg6a is off or both lists are empty.
        /// </summary>
        private void E2Tu(lrC master, int level)
        {
            if(master == null)
                return;

            if(!Options.qg6a())
                return;

            List<string> firstNames = K2ZZ().ljE(master.cgv()).
                            c2ed<string>();

            List<string> secondNames = K2ZZ().Vje(master.cgv()).
                            c2ed<string>();

            if(firstNames.Count <= 0 && secondNames.Count <= 0)
                return;

            if(Options.ugxT())
                F2Z1(LYm.sYp.P2fh(Options.sgx9(), level));

            bool separate = false;

            if(firstNames.Count > 0)
            {
                string heading = Options.ugxQ();

                // The first group's heading always uses level 4, not the level passed in.
                if(Options.hgxW())
                    F2Z1(LYm.sYp.P2fh(heading, 4));

                HYN firstParagraph = new HYN();

                foreach(string name in firstNames)
                {
                    if(separate)
                        firstParagraph.G2KP(new Xij());

                    firstParagraph.G2KP(new lYx(name));

                    separate = true;
                }

                F2Z1(firstParagraph);
            }

            separate = false;

            if(secondNames.Count <= 0)
                return;

            string title = Options.Wgxo();

            // When the ugxT heading was written above, this heading is placed two levels below it.
            if(Options.Pgxa())
            {
                if(Options.ugxT())
                    F2Z1(LYm.sYp.P2fh(title, level + 2));
                else
                    F2Z1(LYm.sYp.P2fh(title, level));
            }

            HYN secondParagraph = new HYN();

            foreach(string name in secondNames)
            {
                if(separate)
                    secondParagraph.G2KP(new Xij());

                secondParagraph.G2KP(new lYx(name));

                separate = true;
            }

            F2Z1(secondParagraph);
        }

        /// <summary>
        /// For each panel, writes a heading with the panel name, or a string-table text when the
        /// name is empty. For each state, it writes a heading one level deeper followed by the
        /// state's diagram. In two-column mode an L2ff element comes before each panel and between
        /// its states, but not before the first state.
        /// </summary>
        private void z2Tl(List<di> panels, int level)
        {
            if(!Options.YgxI())
                return;

            foreach(di panel in panels)
            {
                if(Options.agAh())
                    F2Z1(LYm.sYp.L2ff());

                F2Z1(string.IsNullOrEmpty(panel.Name) ?
                    LYm.sYp.P2fh(DfF.nf1.i2JE(fraD.xraI.qESJ(269342)), level) :
                    LYm.sYp.P2fh(panel.Name, level));

                bool first = true;

                foreach(XQ state in panel.NGx())
                {
                    if(!first && Options.agAh())
                        F2Z1(LYm.sYp.L2ff());

                    first = false;

                    F2Z1(LYm.sYp.P2fh(state.yjm(), level + 1));

                    y2Ti(state);
                }
            }
        }

        /// <summary>
        /// Works like z2Tl, except that each repeater has one base diagram, rendered directly under
        /// the repeater's heading.
        /// </summary>
        private void r2TR(List<Err> repeaters, int level)
        {
            if(!Options.YgxI())
                return;

            foreach(Err repeater in repeaters)
            {
                if(Options.agAh())
                    F2Z1(LYm.sYp.L2ff());

                F2Z1(string.IsNullOrEmpty(repeater.Name) ?
                    LYm.sYp.P2fh(DfF.nf1.i2JE(fraD.xraI.qESJ(269342)), level) :
                    LYm.sYp.P2fh(repeater.Name, level));

                mS baseDiagram = repeater.BaseDiagram;
                y2Ti(baseDiagram);
            }
        }

        /// <summary>
        /// Nested diagrams always render at level 3 with no page, whatever level the caller is at.
        /// </summary>
        private void y2Ti(mS diagram)
        {
            h2Te(null, diagram, 3);
        }

        /// <summary>
        /// Collects every cell from columns whose header equals the footnote field's display name,
        /// across all tables and in row order. For example, headers Name and Footnote with rows (a,
        /// 1) and (b, 2) yield 1 and 2. Cells are cast to string, so a non-string value throws
        /// InvalidCastException.
        /// </summary>
        private static List<string> k2T3(
            Dictionary<YIj, Drq<List<string>, 
            List<List<object>>>> tables)
        {
            List<string> footnotes = new List<string>();

            foreach(Drq<List<string>, List<List<object>>> table
                    in tables.Values)
            {
                int index = 0;
                foreach(string column in table.Ngr)
                {
                    if(column.Equals(AnnotationTableSpecialFieldText.ToDisplayName(AnnotationTableSpecialField.
                        Footnote)))
                    {
                        foreach(List<object> row in table.rgj)
                            footnotes.Add((string)row[index]);
                    }

                    index++;
                }
            }

            return footnotes;
        }

        /// <summary>
        /// Writes nothing, not even the heading, unless some row has type ij.hgok. footnotes is
        /// null when the pgsS option is off.
        /// </summary>
        private void u2TF(mS diagram, List<RYz> rows, List<string> footnotes, int level)
        {
            if(!rows.b2eI(row => row.Type == ij.hgok))
                return;

            if(Options.Ygsi())
                F2Z1(LYm.sYp.P2fh(Options.ggsu(), level));

            oFZb(diagram, rows, footnotes);
        }
    }
}
