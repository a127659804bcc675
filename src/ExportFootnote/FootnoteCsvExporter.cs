/*
 * Builds up to two delimited text files from a document: one with a row per page or master, and
 * one with a row per footnote found on the objects of those pages and masters. Generate casts the
 * configuration into the settings field that every other instance method reads, deletes old
 * output, and works out the page and master ids once. It then calls WritePageNotes and/or
 * WriteWidgetNotes, each of which buffers its whole text in a StringWriter before writing the
 * file. Widget rows come from the lazy GetFootnotes chain, which orders objects by position,
 * descends into panel states and nested containers, and wraps each hit in a FootnoteEntry.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;

namespace ExportFootnote
{
    public partial class FootnoteCsvExporter
    {
        /// <summary>
        /// Assigned at the start of each Generate call and read by every helper, so the helpers
        /// only work after Generate has set it; it is null when config is not an R1LB.
        /// </summary>
        private L1LY.R1LB settings;

        public bool Generate(l1FS.R1FZ config, Jymw.IymE file)
        {
            // The as cast yields null for a config of another type, and Generate then returns
            // false without touching any file.
            this.settings = ((object) config) as L1LY.R1LB;
            if (this.settings == null)
            {
                return false;
            }
            // An old output file that cannot be deleted, for example because it is locked or
            // access is denied, stops the export before any work is done; the path is formatted
            // into a looked-up message and reported through X12Z.
            if (this.settings.z1Lt())
            {
                try
                {
                    if (File.Exists(this.settings.U1Lh()))
                    {
                        File.Delete(this.settings.U1Lh());
                    }
                }
                catch
                {
                    B12G.C123.X12Z(AIVB.sIVi.CIVm(lLQ0.ELQe.ULf1(268374), new object[] { this.settings.U1Lh() }), null);
                    return false;
                }
            }
            // The widget output file gets the same delete-or-abort treatment as the page file.
            if (this.settings.y1FI())
            {
                try
                {
                    if (File.Exists(this.settings.Y1FU()))
                    {
                        File.Delete(this.settings.Y1FU());
                    }
                }
                catch
                {
                    B12G.C123.X12Z(AIVB.sIVi.CIVm(lLQ0.ELQe.ULf1(268374), new object[] { this.settings.Y1FU() }), null);
                    return false;
                }
            }
            // Both writers get the same id arrays, so the two files cover the same pages and
            // masters.
            Guid[] roots = this.GetPageIds();
            Guid[] children = this.GetMasterIds(roots, file);
            // Both writes share one try, so if the page file throws, the widget file is not
            // written; the error is shown in a message box with an OK button and Generate still
            // goes on.
            try
            {
                if(this.settings.z1Lt())
                {
                    this.WritePageNotes(file, roots, children);
                }
                if(this.settings.y1FI())
                {
                    this.WriteWidgetNotes(file, roots, children);
                }
            }
            catch
            {
                B12G.C123.O127().aL26(AIVB.sIVi.UIVh(lLQ0.ELQe.ULf1(268610)), AIVB.sIVi.UIVh(lLQ0.ELQe.ULf1(12198)), Quaratia.Platform.AxMessageBoxButtons.OK, Quaratia.Platform.AxMessageBoxIcon.Error);
            }
            // TLpL runs with each path whose flag is set, even if writing failed; any exception
            // from it is swallowed.
            try
            {
                if(this.settings.z1Lt())
                {
                    B12G.C123.O127().TLpL(this.settings.U1Lh());
                }
                if (this.settings.y1FI())
                {
                    B12G.C123.O127().TLpL(this.settings.Y1FU());
                }
            }
            catch { }
            // true means the settings were usable and old files could be removed, not that writing
            // succeeded.
            return true;
        }

        /// <summary>
        /// Writes a header of the selected column names, then one row per page in roots, then one
        /// row per master in children, to the file at U1Lh(). The row counter restarts at 1 for
        /// masters, so three pages and two masters give row values 1, 2, 3, 1, 2.
        /// </summary>
        private void WritePageNotes(Jymw.IymE file, Guid[] roots, Guid[] children)
        {
            string path = this.settings.U1Lh();
            StringWriter stringWriter = new StringWriter();
            int num = 0;
            ArrayList list = this.GetPageColumns();
            // num only decides whether the separator string goes before a cell, so the first
            // header cell gets none.
            foreach (string str in list)
            {
                if (num != 0)
                {
                    stringWriter.Write(lLQ0.ELQe.ULf1(213462));
                }
                stringWriter.Write(EscapeCsv(str));
                num++;
            }
            stringWriter.Write(lLQ0.ELQe.ULf1(44076));
            MyfS.FyfZ pages = new MyfS.FyfZ(file, roots);
            int row = 1;
            foreach (ryfv.Lyff item in pages)
            {
                // Each item is handled inside the scope that kLp9 returns at GCLevel.Normal, and
                // that scope is disposed at the end of the iteration.
                using (B12G.C123.O127().kLp9(Quaratia.GarbageCollection.GCLevel.Normal))
                {
                    uOlo.mOlh info = this.settings.rFrX().gODS(item.PackageId);
                    // An item whose Nyfe() is null still gets a row: the columns taken from info
                    // are filled and the name and annotation columns stay empty.
                    if (item.Nyfe() == null)
                    {
                        WritePageRow(stringWriter, info, null, list, row);
                    }
                    else
                    {
                        qyUr.IyUx page = (qyUr.IyUx)item.Nyfe();
                        WritePageRow(stringWriter, info, page, list, row);
                        // The loaded page gets jyUv() and Dispose() after its row is written,
                        // before the next item is loaded.
                        page.jyUv();
                        page.Dispose();
                    }
                    row++;
                }
            }
            // Masters use the same column list and row format as pages, but the loaded object is
            // cast to gyUo.
            MyfS.FyfZ masters = new MyfS.FyfZ(file, children);
            row = 1;
            foreach (ryfv.Lyff item in masters)
            {
                using (B12G.C123.O127().kLp9(Quaratia.GarbageCollection.GCLevel.Normal))
                {
                    uOlo.mOlh info = this.settings.rFrX().gODS(item.PackageId);
                    if (item.Nyfe() == null)
                    {
                        WritePageRow(stringWriter, info, null, list, row);
                    }
                    else
                    {
                        oyUQ.gyUo master = (oyUQ.gyUo)item.Nyfe();
                        WritePageRow(stringWriter, info, master, list, row);
                        master.jyUv();
                        master.Dispose();
                    }
                    row++;
                }
            }
            // The buffered text is written in one call; File.Create replaces any existing file,
            // and Encoding.Unicode makes the StreamWriter emit UTF-16 with a byte order mark.
            StreamWriter streamWriter = new StreamWriter(File.Create(path), System.Text.Encoding.Unicode);
            streamWriter.Write(stringWriter.ToString());
            streamWriter.Close();
        }

        /// <summary>
        /// Keeps, in order, the HOPn() text of each R1L6() option whose Selected is true. These
        /// strings are both the header cells and the keys WritePageRow matches on, so an empty
        /// selection produces rows with no cells.
        /// </summary>
        private System.Collections.ArrayList GetPageColumns()
        {
            System.Collections.ArrayList list = new System.Collections.ArrayList();
            foreach (SOPd.IOPt item in this.settings.R1L6())
            {
                if (item.Selected)
                {
                    list.Add(item.HOPn());
                }
            }
            return list;
        }

        /// <summary>
        /// Matches each selected column name against a fixed set of looked-up names and writes the
        /// matching value. A name that matches none is read as an annotation field through
        /// frag.Annotation.GIlc, or left empty when frag is null. info is the record that
        /// rFrX().gODS returns for the item's PackageId.
        /// </summary>
        private void WritePageRow(StringWriter sb, uOlo.mOlh info, oyUQ.gyUo frag, System.Collections.ArrayList exportedColumnsSelected, int row)
        {
            int num = 0;
            foreach (string str in exportedColumnsSelected)
            {
                if (num != 0)
                {
                    sb.Write(lLQ0.ELQe.ULf1(213462));
                }
                num++;
                if (str.Equals(AIVB.sIVi.UIVh(lLQ0.ELQe.ULf1(268794))))
                {
                    sb.Write(this.EscapeCsv(info.PackageId.ToString(lLQ0.ELQe.ULf1(48948))));
                }
                else if (str.Equals(AIVB.sIVi.UIVh(lLQ0.ELQe.ULf1(180214))))
                {
                    // The label depends on whether fOl5() equals the ULf1(2338) value, the same
                    // value that makes the mode column cast info to MasterBlobLink.
                    sb.Write(this.EscapeCsv((info.fOl5() != lLQ0.ELQe.ULf1(2338) ? AIVB.sIVi.UIVh(lLQ0.ELQe.ULf1(35566)) : AIVB.sIVi.UIVh(lLQ0.ELQe.ULf1(35544)))));
                }
                else if (str.Equals(AIVB.sIVi.UIVh(lLQ0.ELQe.ULf1(268832))))
                {
                    sb.Write(this.EscapeCsv(info.SOlJ()));
                }
                else if (str.Equals(AIVB.sIVi.UIVh(lLQ0.ELQe.ULf1(268874))))
                {
                    // row is the 1-based position within the current group (pages or masters), not
                    // within the whole file.
                    sb.Write(this.EscapeCsv(row.ToString()));
                }
                else if (str.Equals(AIVB.sIVi.UIVh(lLQ0.ELQe.ULf1(268920))))
                {
                    // Only info whose fOl5() matches is cast to MasterBlobLink; any other info
                    // gets an empty cell. Modes other than Normal, Background and CustomWidget
                    // fall to the default label.
                    if (info.fOl5() == lLQ0.ELQe.ULf1(2338))
                    {
                        kOSb.MasterBlobLink master = (kOSb.MasterBlobLink) info;
                        switch (master.GetMasterMode())
                        {
                            case Quaratia.Platform.ObjectPersistanceContext.MasterMode.Normal:
                                sb.Write(this.EscapeCsv(AIVB.sIVi.UIVh(lLQ0.ELQe.ULf1(136612))));
                                break;
                            case Quaratia.Platform.ObjectPersistanceContext.MasterMode.Background:
                                sb.Write(this.EscapeCsv(AIVB.sIVi.UIVh(lLQ0.ELQe.ULf1(194956))));
                                break;
                            case Quaratia.Platform.ObjectPersistanceContext.MasterMode.CustomWidget:
                                sb.Write(this.EscapeCsv(AIVB.sIVi.UIVh(lLQ0.ELQe.ULf1(268960))));
                                break;
                            default:
                                sb.Write(this.EscapeCsv(AIVB.sIVi.UIVh(lLQ0.ELQe.ULf1(268990))));
                                break;
                        }
                    }
                    else
                    {
                        sb.Write(this.EscapeCsv(""));
                    }
                }
                else if (str.Equals(AIVB.sIVi.UIVh(lLQ0.ELQe.ULf1(35432))))
                {
                    // Uses the display name of frag.QL6A(), or an empty cell when no page was
                    // loaded.
                    sb.Write(this.EscapeCsv((frag != null) ? GetDisplayName(frag.QL6A()) : ""));
                }
                else
                {
                    sb.Write(this.EscapeCsv((frag != null) ? frag.Annotation.GIlc(str) : ""));
                }
            }
            // Ends the row with the same terminator string as the header.
            sb.Write(lLQ0.ELQe.ULf1(44076));
        }

        /// <summary>
        /// Uses the same header handling as WritePageNotes but takes its columns from
        /// GetWidgetColumns, then appends the footnote rows of each loaded page and master. Unlike
        /// the page file, an item whose Nyfe() is null adds nothing.
        /// </summary>
        private void WriteWidgetNotes(Jymw.IymE file, Guid[] roots, Guid[] children)
        {
            string path = this.settings.Y1FU();
            StringWriter stringWriter = new StringWriter();
            int num = 0;
            System.Collections.ArrayList list = this.GetWidgetColumns();
            foreach (string str in list)
            {
                if (num != 0)
                {
                    stringWriter.Write(lLQ0.ELQe.ULf1(213462));
                }
                stringWriter.Write(this.EscapeCsv(str));
                num++;
            }
            stringWriter.Write(lLQ0.ELQe.ULf1(44076));
            foreach (ryfv.Lyff item in new MyfS.FyfZ(file, roots))
            {
                using (B12G.C123.O127().kLp9(Quaratia.GarbageCollection.GCLevel.Normal))
                {
                    if (item.Nyfe() != null)
                    {
                        qyUr.IyUx page = (qyUr.IyUx)item.Nyfe();
                        this.WriteWidgetRows(stringWriter, page, list);
                        page.jyUv();
                        page.Dispose();
                    }
                }
            }
            foreach (ryfv.Lyff item2 in new MyfS.FyfZ(file, children))
            {
                using (B12G.C123.O127().kLp9(Quaratia.GarbageCollection.GCLevel.Normal))
                {
                    if (item2.Nyfe() != null)
                    {
                        oyUQ.gyUo master = (oyUQ.gyUo)item2.Nyfe();
                        this.WriteWidgetRows(stringWriter, master, list);
                        master.jyUv();
                        master.Dispose();
                    }
                }
            }
            // The whole buffer is written once, after all pages and masters, with the same
            // encoding as the page file.
            StreamWriter streamWriter = new StreamWriter(File.Create(path), System.Text.Encoding.Unicode);
            streamWriter.Write(stringWriter.ToString());
            streamWriter.Close();
        }

        /// <summary>
        /// Returns a lazy sequence of entries for one page or master, evaluated while
        /// WriteFootnoteRows iterates it. With OnlyWidgetsWithFootnotes set, it yields one entry
        /// per annotation in frag.Diagram.LLCS() and stops. Otherwise it yields, in order: entries
        /// for the diagram's objects sorted by position; entries for the ByMI states that mVkR
        /// gathers from the PanelDiagrams of the panels XICY returns; and, last, entries for LLCS()
        /// annotations that CVkx selects where OIlb() is false.
        /// </summary>
        private IEnumerable<FootnoteEntry> GetFootnotes(oyUQ.gyUo frag)
        {
            if (this.settings.OnlyWidgetsWithFootnotes)
            {
                foreach (mIKp.QIK2 annotation in frag.Diagram.LLCS())
                {
                    yield return new FootnoteEntry(annotation, frag);
                }
                yield break;
            }
            foreach (FootnoteEntry entry in GetDiagramFootnotes(frag.Diagram, frag))
            {
                yield return entry;
            }
            IEnumerable<SyMy.ByMI> states = eVaz.mVap.mVkR<Quaratia.DocumentModel.Objects.DynamicPanel, SyMy.ByMI>(frag.Diagram.XICY<Quaratia.DocumentModel.Objects.DynamicPanel>(true, false, true), panel => panel.PanelDiagrams, false);
            foreach (FootnoteEntry entry in eVaz.mVap.mVkR<SyMy.ByMI, FootnoteEntry>(states, state => GetDiagramFootnotes(state, frag), false))
            {
                yield return entry;
            }
            foreach (mIKp.QIK2 annotation in eVaz.mVap.CVkx<mIKp.QIK2>(frag.Diagram.LLCS(), ann => !ann.OIlb()))
            {
                yield return new FootnoteEntry(annotation, frag);
            }
        }

        /// <summary>
        /// Takes object so that both frag.Diagram and panel states can be passed. It casts the
        /// argument to xID2, orders its DiagramObjects through hVDL with CompareByPosition, and
        /// chains GetObjectFootnotes for each object. A non-xID2 argument throws
        /// InvalidCastException on the first MoveNext.
        /// </summary>
        private static IEnumerable<FootnoteEntry> GetDiagramFootnotes(object diagram, oyUQ.gyUo frag)
        {
            List<eI6b.FI6j> objects = eVaz.mVap.hVDL<eI6b.FI6j>(((SIDp.xID2) diagram).DiagramObjects, CompareByPosition);
            foreach (FootnoteEntry entry in eVaz.mVap.mVkR<eI6b.FI6j, FootnoteEntry>(objects, obj => GetObjectFootnotes(obj, frag), false))
            {
                yield return entry;
            }
        }

        /// <summary>
        /// Yields an entry for each annotation whose OwnerId equals obj.bORZ(); if there is none,
        /// it yields one entry for the bare object so that the object still gets a row. For
        /// containers it then recurses into the children that pass IsNestedTarget, giving a
        /// depth-first, parent-first order. Those children are not re-sorted by position.
        /// </summary>
        private static IEnumerable<FootnoteEntry> GetObjectFootnotes(eI6b.FI6j obj, oyUQ.gyUo frag)
        {
            // found records whether any owned annotation was yielded, so the bare-object entry is
            // produced only when none was.
            bool found = false;
            foreach (mIKp.QIK2 annotation in eVaz.mVap.CVkx<mIKp.QIK2>(frag.Diagram.LLCS(), a => a.OwnerId == obj.bORZ()))
            {
                yield return new FootnoteEntry(annotation, frag);
                found = true;
            }
            if (!found)
            {
                yield return new FootnoteEntry(obj);
            }
            if (obj is Quaratia.DocumentModel.Objects.IDiagramObjectContainer container)
            {
                IEnumerable<eI6b.FI6j> nested = eVaz.mVap.CVkx<eI6b.FI6j>(container.DiagramObjects, IsNestedTarget);
                foreach (FootnoteEntry entry in eVaz.mVap.mVkR<eI6b.FI6j, FootnoteEntry>(nested, sub => GetObjectFootnotes(sub, frag), false))
                {
                    yield return entry;
                }
            }
        }

        /// <summary>
        /// Orders top to bottom, then left to right. For example, first at Y 5, X 30 and second at
        /// Y 5, X 10 returns 20, so second sorts first; a smaller Y always returns -1 whatever the
        /// X values.
        /// </summary>
        private static int CompareByPosition(eI6b.FI6j first, eI6b.FI6j second)
        {
            if (first.Y < second.Y)
            {
                return -1;
            }
            if (first.Y == second.Y)
            {
                return (int)(first.X - second.X);
            }
            return 1;
        }

        /// <summary>
        /// Only these five object types are descended into; any other child of a container is
        /// skipped, along with everything inside it.
        /// </summary>
        private static bool IsNestedTarget(eI6b.FI6j sub)
        {
            return (sub is Quaratia.DocumentModel.Objects.InlineLink) || (sub is Quaratia.DocumentModel.Objects.TreeNodeObject) || (sub is Quaratia.DocumentModel.Objects.Table) || (sub is Quaratia.DocumentModel.Objects.TableCell) || (sub is Quaratia.DocumentModel.Objects.MenuObject);
        }

        /// <summary>
        /// Feeds the lazy footnote sequence of one page or master straight into the row writer.
        /// </summary>
        private void WriteWidgetRows(StringWriter w, oyUQ.gyUo frag, System.Collections.ArrayList exportedColumnsSelected)
        {
            this.WriteFootnoteRows(w, this.GetFootnotes(frag), exportedColumnsSelected);
        }

        /// <summary>
        /// Builds all rows for one page or master in a local string and writes them only if some
        /// cell had text. flag starts true and AppendCell clears it at the first non-empty value;
        /// separators and terminators do not affect it. A page with no entries, or with only empty
        /// cells, therefore adds nothing.
        /// </summary>
        private void WriteFootnoteRows(StringWriter sb, IEnumerable<FootnoteEntry> footnoteValues, System.Collections.ArrayList exportedColumnsSelected)
        {
            string text = "";
            bool flag = true;
            foreach(FootnoteEntry footnoteValue in footnoteValues)
            {
                int index = 0;
                foreach (string str in exportedColumnsSelected)
                {
                    if (index != 0)
                    {
                        text += lLQ0.ELQe.ULf1(213462);
                    }
                    index++;
                    // UybY maps the column name to an AnnotationTableSpecialField, and any name it
                    // does not map to a listed case is read as an annotation field in the default
                    // branch.
                    switch (dybB.kybi.UybY(str))
                    {
                        case Quaratia.DocumentModel.SpecGen.AnnotationTableSpecialField.SpecName:
                        case Quaratia.DocumentModel.SpecGen.AnnotationTableSpecialField.SpecDescription:
                            // Both spec fields output the same value, the footnote text computed
                            // when the entry was built.
                            this.AppendCell(footnoteValue.Footnote, ref text, ref flag);
                            break;
                        case Quaratia.DocumentModel.SpecGen.AnnotationTableSpecialField.Name:
                            // The null-conditional chain turns an entry without a target into a
                            // null value, which AppendCell writes as an empty cell.
                            this.AppendCell((footnoteValue?.GetTarget())?.Name, ref text, ref flag);
                            break;
                        case Quaratia.DocumentModel.SpecGen.AnnotationTableSpecialField.Page:
                            this.AppendCell(GetDisplayName(footnoteValue?.GetTarget()?.QL6A()), ref text, ref flag);
                            break;
                        case Quaratia.DocumentModel.SpecGen.AnnotationTableSpecialField.Text:
                            this.AppendCell((footnoteValue?.GetTarget())?.Text, ref text, ref flag);
                            break;
                        case Quaratia.DocumentModel.SpecGen.AnnotationTableSpecialField.Tooltip:
                            this.AppendCell((footnoteValue?.GetTarget())?.ToolTip, ref text, ref flag);
                            break;
                        case Quaratia.DocumentModel.SpecGen.AnnotationTableSpecialField.PackageId:
                            this.AppendCell(footnoteValue.PackageId, ref text, ref flag);
                            break;
                        case Quaratia.DocumentModel.SpecGen.AnnotationTableSpecialField.AnnotationId:
                            // The container name includes the panel and state when the target sits
                            // inside a panel state.
                            this.AppendCell(footnoteValue.GetContainerName(), ref text, ref flag);
                            break;
                        case Quaratia.DocumentModel.SpecGen.AnnotationTableSpecialField.AssetId:
                            Guid? assetid = (footnoteValue?.GetTarget())?.bORZ();
                            this.AppendCell(assetid?.ToString(lLQ0.ELQe.ULf1(48948)), ref text, ref flag);
                            break;
                        case Quaratia.DocumentModel.SpecGen.AnnotationTableSpecialField.ListObjects:
                            this.AppendCell(FormatListOptions(footnoteValue?.GetTarget()), ref text, ref flag);
                            break;
                        case Quaratia.DocumentModel.SpecGen.AnnotationTableSpecialField.ObjectLocation:
                            this.AppendCell(FormatLocation(footnoteValue?.GetTarget()), ref text, ref flag);
                            break;
                        default:
                            // GIlc is looked up with the raw column name; a missing annotation
                            // gives null and an empty cell.
                            this.AppendCell(footnoteValue?.GetAnnotation()?.GIlc(str), ref text, ref flag);
                            break;
                    }
                }
                text += lLQ0.ELQe.ULf1(44076);
            }
            if (!flag)
            {
                sb.Write(text);
            }
        }

        /// <summary>
        /// Passes null through; any other value is cast to pyc8, so a value of another type throws
        /// InvalidCastException.
        /// </summary>
        private static string GetDisplayName(object o)
        {
            if (o == null)
            {
                return null;
            }
            return ((TycJ.pyc8)o).JyV3();
        }

        /// <summary>
        /// Returns null for anything that is not a ListObject, null included; otherwise NVCd folds
        /// Options through AppendOption, starting from an empty string.
        /// </summary>
        private static string FormatListOptions(object o)
        {
            if (!(o is Quaratia.DocumentModel.Objects.ListObject listObject))
            {
                return null;
            }
            List<SOPd.IOPt> list = listObject.Options;
            string seed = "";
            return eVaz.mVap.NVCd<SOPd.IOPt, string>(list, seed, AppendOption);
        }

        /// <summary>
        /// Adds the ULf1(2700) string before every option except the first, which it detects by res
        /// still being empty, then the option's HOPn() text, then the ULf1(276222) string if the
        /// option is Selected.
        /// </summary>
        private static string AppendOption(string res, SOPd.IOPt option)
        {
            return res + ((res == "") ? "" : lLQ0.ELQe.ULf1(2700)) + option.HOPn() + (option.Selected ? lLQ0.ELQe.ULf1(276222) : "");
        }

        /// <summary>
        /// Unlike the other formatters, null gives an empty string. Otherwise X, Y, Width and
        /// Height of the object, cast to FI6j, fill arguments 0 to 3 of a looked-up format string.
        /// </summary>
        private static string FormatLocation(object o)
        {
            if (o == null)
            {
                return "";
            }
            return string.Format(lLQ0.ELQe.ULf1(269008), new object[]
            {
                ((eI6b.FI6j)o).X,
                ((eI6b.FI6j)o).Y,
                ((eI6b.FI6j)o).Width,
                ((eI6b.FI6j)o).Height
            });
        }

        /// <summary>
        /// Works like GetPageColumns but reads the options from l1FL(); the kept names drive both
        /// the widget header and the UybY lookup.
        /// </summary>
        private System.Collections.ArrayList GetWidgetColumns()
        {
            System.Collections.ArrayList list = new System.Collections.ArrayList();
            foreach(SOPd.IOPt item in this.settings.l1FL())
            {
                if (item.Selected)
                {
                    list.Add(item.HOPn());
                }
            }
            return list;
        }

        /// <summary>
        /// When L1Lf() is true, the page ids come from U1F9().NIDX(); otherwise eVCO builds them as
        /// an array from T1Le().
        /// </summary>
        private Guid[] GetPageIds()
        {
            Guid[] roots;
            if(this.settings.L1Lf())
            {
                roots = this.settings.U1F9().NIDX();
            }
            else
            {
                roots = eVaz.mVap.eVCO<Guid>(this.settings.T1Le());
            }
            return roots;
        }

        /// <summary>
        /// Starts from all package tree ids when J1LX() is true, or from V1Lu() otherwise. If
        /// c1La() is set, it keeps only the masters reachable from the pages in roots, in the order
        /// of the starting list, and it drops CustomWidget masters unless K1LD() is set. Example:
        /// start {A, B, C} with the pages using A and C gives {A, C}; if C is CustomWidget and
        /// K1LD() is false, the result is {A}.
        /// </summary>
        private Guid[] GetMasterIds(Guid[] roots, Jymw.IymE file)
        {
            Guid[] result;
            if(this.settings.J1LX())
            {
                result = this.settings.U1F9().GetPackageTreeIds();
            }
            else
            {
                result = this.settings.V1Lu().ToArray();
            }
            if(this.settings.c1La())
            {
                ArrayList usedMasters = new ArrayList();
                foreach (Guid pageId in roots)
                {
                    this.AddUsedMasters(usedMasters, pageId, file);
                }
                ArrayList selected = new ArrayList();
                foreach (Guid masterId in result)
                {
                    if (usedMasters.Contains(masterId))
                    {
                        selected.Add(masterId);
                    }
                }
                result = (Guid[]) selected.ToArray(typeof(Guid));
            }
            if(this.settings.K1LD())
            {
                return result;
            }
            ArrayList filtered = new ArrayList();
            foreach (Guid masterId in result)
            {
                // Every remaining id is looked up and cast to MasterBlobLink to read its mode.
                if (((kOSb.MasterBlobLink)file.gyor().gODS(masterId)).GetMasterMode() != Quaratia.Platform.ObjectPersistanceContext.MasterMode.CustomWidget)
                {
                    filtered.Add(masterId);
                }
            }
            return (Guid[]) filtered.ToArray(typeof(Guid));
        }

        /// <summary>
        /// Walks depth first, starting from the ids that hOlv(true, false) returns for objID. Only
        /// children whose fOl5() equals ULf1(2338) are kept; each new one is added and then walked
        /// itself, so masters used inside masters are also found. The Contains check before
        /// recursing stops repeats and cycles.
        /// </summary>
        private void AddUsedMasters(System.Collections.ArrayList usedMasters, Guid objID, Jymw.IymE file)
        {
            using (IEnumerator<Guid> enumerator = file.gyor().gODS(objID).hOlv(true, false).GetEnumerator())
            {
                while (enumerator.MoveNext())
                {
                    Guid childobj = enumerator.Current;
                    if (file.gyor().gODS(childobj).fOl5() != lLQ0.ELQe.ULf1(2338))
                    {
                        continue;
                    }
                    if (usedMasters.Contains(childobj))
                    {
                        continue;
                    }
                    usedMasters.Add(childobj);
                    this.AddUsedMasters(usedMasters, childobj, file);
                }
            }
        }

        /// <summary>
        /// allNulls stays true only while every value seen is null or empty, and a null value is
        /// written as an empty cell.
        /// </summary>
        private void AppendCell(string s, ref string data, ref bool allNulls)
        {
            allNulls &= EVXj.StringExtensions.IsNullOrEmpty(s);
            data += this.EscapeCsv(s ?? "");
        }

        /// <summary>
        /// When s contains any of four looked-up strings, one of them the cell separator, the value
        /// is wrapped in ULf1(37130) on both sides; inside, each ULf1(37130) is replaced by
        /// ULf1(269048) and each ULf1(7670) is removed. A null s throws, which is why AppendCell
        /// passes s ?? "".
        /// </summary>
        private string EscapeCsv(string s)
        {
            if (s.IndexOf(lLQ0.ELQe.ULf1(3172)) > -1
                || s.IndexOf(lLQ0.ELQe.ULf1(2700)) > -1
                || s.IndexOf(lLQ0.ELQe.ULf1(7670)) > -1
                || s.Contains(lLQ0.ELQe.ULf1(213462)))
            {
                return lLQ0.ELQe.ULf1(37130) + s.Replace(lLQ0.ELQe.ULf1(37130), lLQ0.ELQe.ULf1(269048)).Replace(lLQ0.ELQe.ULf1(7670), "") + lLQ0.ELQe.ULf1(37130);
            }
            return s;
        }

        public partial class FootnoteEntry
        {
            public mIKp.QIK2 GetAnnotation()
            {
                return this.annotation;
            }

            public eI6b.FI6j GetTarget()
            {
                return this.target;
            }

            /// <summary>
            /// Stores the annotation and the page or master it belongs to. The target is looked up
            /// by OwnerId through eyxn only when OwnerId is not the empty Guid, so an unowned
            /// annotation keeps a null target and empty target columns. The footnote text is
            /// computed once, through tLCX().YIl5.
            /// </summary>
            public FootnoteEntry(mIKp.QIK2 ann, oyUQ.gyUo frag)
            {
                this.annotation = ann;
                this.owner = frag;
                if (this.GetAnnotation().OwnerId != default(Guid))
                {
                    this.target = frag.DiagramObjects.eyxn(this.GetAnnotation().OwnerId, true, true, false);
                }
                this.footnote = frag.Diagram.tLCX().YIl5(this.GetAnnotation());
            }

            /// <summary>
            /// Returns the owner's Name for targets outside any panel state; otherwise it passes
            /// the owner object itself, the panel name and the state name as arguments 0, 1 and 2
            /// of a looked-up format.
            /// </summary>
            public string GetContainerName()
            {
                SyMy.ByMI state = this.FindPanelState();
                if (state == null)
                {
                    return this.owner.Name;
                }
                return string.Format(lLQ0.ELQe.ULf1(288066), this.owner, this.GetPanelName(state.dyMB()), state.Name);
            }

            /// <summary>
            /// Formats the owner's id with ULf1(48948); inside a panel state it appends a joiner
            /// and the state's PackageId in the same format.
            /// </summary>
            public string PackageId
            {
                get
                {
                    SyMy.ByMI state = this.FindPanelState();
                    if (state != null)
                    {
                        return this.owner.PackageId.ToString(lLQ0.ELQe.ULf1(48948)) + lLQ0.ELQe.ULf1(13082) + state.PackageId.ToString(lLQ0.ELQe.ULf1(48948));
                    }
                    return this.owner.PackageId.ToString(lLQ0.ELQe.ULf1(48948));
                }
            }

            /// <summary>
            /// Climbs from the target's container OI4z() and returns the first container that is a
            /// ByMI. lyA4 containers move up through zyAp(); any other container ends the walk with
            /// null, as does a null target.
            /// </summary>
            private SyMy.ByMI FindPanelState()
            {
                eI6b.FI6j current = this.GetTarget();
                SIDp.xID2 container = (current != null) ? current.OI4z() : null;
                while (container != null)
                {
                    if (container is SyMy.ByMI state)
                    {
                        return state;
                    }
                    HyA8.lyA4 nested = container as HyA8.lyA4;
                    container = (nested != null) ? nested.zyAp() : null;
                }
                return null;
            }

            /// <summary>
            /// A named panel returns its Name. An unnamed panel gets a 1-based number from its
            /// place in the static list, where it is added the first time it is seen, so the same
            /// panel keeps its number; for example, the third unnamed panel seen gets 3.
            /// </summary>
            private string GetPanelName(Quaratia.DocumentModel.Objects.DynamicPanel panel)
            {
                if (EVXj.StringExtensions.IsNotNullOrEmpty(panel.Name))
                {
                    return panel.Name;
                }
                if (FootnoteEntry.unnamedPanels.Contains(panel))
                {
                    return string.Format(lLQ0.ELQe.ULf1(288100), FootnoteEntry.unnamedPanels.IndexOf(panel) + 1);
                }
                FootnoteEntry.unnamedPanels.Add(panel);
                return string.Format(lLQ0.ELQe.ULf1(288100), FootnoteEntry.unnamedPanels.IndexOf(panel) + 1);
            }

            public string Footnote
            {
                get
                {
                    return this.footnote;
                }
            }

            private readonly mIKp.QIK2 annotation;

            /// <summary>
            /// Stays null when the annotation has no owner, and is also what GetObjectFootnotes'
            /// bare-object entries expose.
            /// </summary>
            private readonly eI6b.FI6j target;

            private readonly string footnote;

            /// <summary>
            /// The page or master the entry came from; it supplies Name and PackageId for the
            /// container columns.
            /// </summary>
            private cOam.GOad owner;

            /// <summary>
            /// Shared by all FootnoteEntry instances, so unnamed-panel numbers are common to every
            /// entry and every export that uses this type.
            /// </summary>
            private static readonly List<Quaratia.DocumentModel.Objects.DynamicPanel> unnamedPanels = new List<Quaratia.DocumentModel.Objects.DynamicPanel>();
        }
    }
}
