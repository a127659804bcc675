/*
 * Exports a document's pages and masters to up to two delimited text files, depending on the
 * settings object passed to Generate. Generate casts the settings, deletes any earlier output,
 * works out the page and master ids, and then calls WritePagesFile and WriteWidgetsFile. Both
 * writers build the whole file in memory and then write it with Encoding.Unicode (UTF-16). The
 * pages file gets one row per page or master from WritePackageRow. The widgets file gets rows that
 * the Collect* iterators produce lazily as Qkw objects and that WriteRows formats. Every method
 * reads the csvConfig field, which Generate must set first.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text;
using Quaratia.DocumentModel.Objects;
using Quaratia.DocumentModel.SpecGen;
using Quaratia.GarbageCollection;
using Quaratia.Platform;

namespace KNk
{
    public class qNN
    {
        /// <summary>
        /// Settings cast in Generate. The private writers and id helpers read it without null
        /// checks, so they depend on Generate having assigned it.
        /// </summary>
        private jcQ.vcA csvConfig;

        /// <summary>
        /// Returns false only when config is not a jcQ.vcA or an existing output file cannot be
        /// deleted. A failure while writing shows an error message but still returns true. Old
        /// files are deleted before any writing, so a failed export leaves no stale output at those
        /// paths.
        /// </summary>
        public bool Generate(Icq.SpecSettings config, qoX.Dop file)
        {
            csvConfig = config as jcQ.vcA;
            if (csvConfig == null)
            {
                return false;
            }
            if (csvConfig.X0nV())
            {
                try
                {
                    if (File.Exists(csvConfig.m0n5()))
                    {
                        File.Delete(csvConfig.m0n5());
                    }
                }
                catch 
                {
                    // The warning text is a localized format filled with the path that could not
                    // be deleted, and the export stops before anything is written.
                    AppRuntime.AppHost.ShowWarningMessage(hVv.VV2.IT1i(wxDc.FxDB.bJku(261914), csvConfig.m0n5()), null);
                    return false;
                }
            }
            if (csvConfig.l0Ui())
            {
                try
                {
                    if (File.Exists(csvConfig.a0Uk()))
                    {
                        File.Delete(csvConfig.a0Uk());
                    }
                }
                catch
                {
                    AppRuntime.AppHost.ShowWarningMessage(hVv.VV2.IT1i(wxDc.FxDB.bJku(261914), csvConfig.a0Uk()), null);
                    return false;
                }
            }
            // Page ids come first because GetMasterIds may keep only the masters reachable from
            // these pages.
            var pageIds = GetPageIds();
            var masterIds = GetMasterIds(pageIds, file);
            try
            {
                if (csvConfig.X0nV())
                {
                    WritePagesFile(file, pageIds, masterIds);
                }
                if (csvConfig.l0Ui())
                {
                    WriteWidgetsFile(file, pageIds, masterIds);
                }
            }
            catch
            {
                // Any exception from either writer ends up here. If the pages file fails, the
                // widgets file is not attempted.
                AppRuntime.AppHost.Services.dCth(hVv.VV2.DT1g(wxDc.FxDB.bJku(262150)), hVv.VV2.DT1g(wxDc.FxDB.bJku(13144)), AxMessageBoxButtons.OK, AxMessageBoxIcon.Error);
            }
            try
            {
                if (csvConfig.X0nV())
                {
                    // dClV is called on each produced path. Its failures are swallowed so that
                    // they never change the true result.
                    AppRuntime.AppHost.Services.dClV(csvConfig.m0n5());
                }
                if (csvConfig.l0Ui())
                {
                    AppRuntime.AppHost.Services.dClV(csvConfig.a0Uk());
                }
            }
            catch {}
            return true;
        }

        /// <summary>
        /// Writes a header row of the selected column names, then one row per page and one row per
        /// master, with rowNumber restarting at 1 for the masters. So pages 1..3 followed by two
        /// masters give row numbers 1, 2, 3, 1, 2.
        /// </summary>
        private void WritePagesFile(qoX.Dop file, Guid[] pageIds, Guid[] masterIds)
        {
            var path = csvConfig.m0n5();
            var stringWriter = new StringWriter();
            var count = 0;
            var columns = GetPageColumns();
            foreach (string column in columns)
            {
                // The string from bJku(208620) goes between fields. The count check keeps it from
                // appearing before the first one.
                if (count != 0) stringWriter.Write(wxDc.FxDB.bJku(208620));

                stringWriter.Write(EscapeCsv(column));
                count++;
            }
            // The string from bJku(45324) ends every row, both the header and each data row.
            stringWriter.Write(wxDc.FxDB.bJku(45324));
            var pages = new SBe.qBK(file, pageIds);
            var rowNumber = 1;
            foreach (oBS.QBM item in pages)
            {
                // Each item is handled inside the disposable scope returned by pClX. The scope is
                // disposed after that item's row is written.
                using (AppRuntime.AppHost.Services.pClX(GCLevel.Normal))
                {
                    var package = csvConfig.uCEn().Wm04(item.PackageId);
                    // When D0Hr yields nothing, a row is still written from the package alone, and
                    // fragment-based columns come out empty.
                    if (item.D0Hr() == null)
                    {
                        WritePackageRow(stringWriter, package, null, columns, rowNumber);
                    }
                    else
                    {
                        // The page is passed as the yFn.SFf fragment. After its row is written,
                        // g0x2 is called and then the page is disposed, and it is not used again.
                        var page = (dFt.oFv)item.D0Hr();
                        WritePackageRow(stringWriter, package, page, columns, rowNumber);
                        page.g0x2();
                        page.Dispose();
                    }

                    rowNumber++;
                }
            }
            var masters = new SBe.qBK(file, masterIds);
            rowNumber = 1;
            foreach (oBS.QBM item in masters)
            {
                using (AppRuntime.AppHost.Services.pClX(GCLevel.Normal))
                {
                    var package = csvConfig.uCEn().Wm04(item.PackageId);
                    if (item.D0Hr() == null)
                    {
                        WritePackageRow(stringWriter, package, null, columns, rowNumber);
                    }
                    else
                    {
                        var master = (yFn.SFf)item.D0Hr();
                        WritePackageRow(stringWriter, package, master, columns, rowNumber);
                        master.g0x2();
                        master.Dispose();
                    }

                    rowNumber++;
                }
            }
            // File.Create truncates or creates the file. The whole buffered text is written in one
            // call, and Close flushes the stream and releases the file.
            StreamWriter streamWriter = new StreamWriter(File.Create(path), Encoding.Unicode);
            streamWriter.Write(stringWriter.ToString());
            streamWriter.Close();
        }

        /// <summary>
        /// Keeps only the selected entries of w0UT, in their configured order, and returns their
        /// lmmb() text. This list is both the header and the order in which WritePackageRow emits
        /// values.
        /// </summary>
        private ArrayList GetPageColumns()
        {
            var columns = new ArrayList();
            foreach (var column in csvConfig.w0UT())
            {
                if (!column.Selected)
                {
                    continue;
                }
                columns.Add(column.lmmb());
            }
            return columns;
        }

        /// <summary>
        /// Writes one pages-file row. Each column name is compared with localized column titles
        /// from DT1g, and the first match decides the value. A column that matches none of the
        /// titles is looked up as an annotation field on the fragment, and it is empty when there
        /// is no fragment.
        /// </summary>
        private void WritePackageRow(StringWriter writer, vzf.wzO package, yFn.SFf fragment, ArrayList columns, int rowNumber)
        {
            var count = 0;
            foreach (string column in columns)
            {
                if (count != 0)
                {
                    writer.Write(wxDc.FxDB.bJku(208620));
                }
                count++;

                if (column.Equals(hVv.VV2.DT1g(wxDc.FxDB.bJku(262334))))
                {
                    writer.Write(EscapeCsv(package.PackageId.ToString(wxDc.FxDB.bJku(50340))));
                }
                else if (column.Equals(hVv.VV2.DT1g(wxDc.FxDB.bJku(176106))))
                {
                    // A package whose gmh8() equals bJku(2338) is the kind that is later cast to
                    // czA.DzH. The same test picks between the two localized labels here.
                    writer.Write((package.gmh8() == wxDc.FxDB.bJku(2338))
                        ? EscapeCsv(hVv.VV2.DT1g(wxDc.FxDB.bJku(36690)))
                        : EscapeCsv(hVv.VV2.DT1g(wxDc.FxDB.bJku(36712))));
                }
                else if (column.Equals(hVv.VV2.DT1g(wxDc.FxDB.bJku(262372))))
                {
                    writer.Write(EscapeCsv(package.rmhH()));
                }
                else if (column.Equals(hVv.VV2.DT1g(wxDc.FxDB.bJku(262414))))
                {
                    writer.Write(EscapeCsv(rowNumber.ToString()));
                }
                else if (column.Equals(hVv.VV2.DT1g(wxDc.FxDB.bJku(262460))))
                {
                    // This column is filled only for packages that pass the master test. It maps
                    // Normal, Background and CustomWidget modes to their own labels, uses a fourth
                    // label for any other mode, and writes an empty field for everything else.
                    if (package.gmh8() == wxDc.FxDB.bJku(2338))
                    {
                        var master = (czA.DzH)package;
                        if (master.qszY() == Quaratia.Platform.ObjectPersistanceContext.MasterMode.Normal)
                        {
                            writer.Write(EscapeCsv(hVv.VV2.DT1g(wxDc.FxDB.bJku(137856))));
                        }
                        else if (master.qszY() == Quaratia.Platform.ObjectPersistanceContext.MasterMode.Background)
                        {
                            writer.Write(EscapeCsv(hVv.VV2.DT1g(wxDc.FxDB.bJku(189156))));
                        }
                        else if (master.qszY() == Quaratia.Platform.ObjectPersistanceContext.MasterMode.CustomWidget)
                        {
                            writer.Write(EscapeCsv(hVv.VV2.DT1g(wxDc.FxDB.bJku(262500))));
                        }
                        else
                        {
                            writer.Write(EscapeCsv(hVv.VV2.DT1g(wxDc.FxDB.bJku(262530))));
                        }
                    }
                    else
                    {
                        writer.Write(EscapeCsv(""));
                    }
                }
                else if (column.Equals(hVv.VV2.DT1g(wxDc.FxDB.bJku(36578))))
                {
                    writer.Write((fragment != null) ? EscapeCsv(GetTypeName(fragment.jCaS())) : EscapeCsv(""));
                }
                else
                {
                    writer.Write((fragment != null) ? EscapeCsv(fragment.Annotation.TTXJ(column)) : EscapeCsv(""));
                }
            }
            writer.Write(wxDc.FxDB.bJku(45324));
        }

        /// <summary>
        /// Writes the header row, then the rows for each page, then the rows for each master. Items
        /// whose D0Hr is null add nothing, and the buffered text is written with the same encoding
        /// as the pages file.
        /// </summary>
        private void WriteWidgetsFile(qoX.Dop file, Guid[] pageIds, Guid[] masterIds)
        {
            string path = csvConfig.a0Uk();
            int count = 0;
            ArrayList columns = this.GetWidgetColumns();

            StringWriter stringWriter = new StringWriter();
            foreach (string column in columns)
            {
                if (count != 0)
                {
                    stringWriter.Write(wxDc.FxDB.bJku(208620));
                }

                stringWriter.Write(this.EscapeCsv(column));
                count++;
            }
            stringWriter.Write(wxDc.FxDB.bJku(45324));

            foreach (oBS.QBM pageItem in new SBe.qBK(file, pageIds))
            {
                using (AppRuntime.AppHost.Services.pClX(GCLevel.Normal))
                {
                    if (pageItem.D0Hr() != null)
                    {
                        dFt.oFv page = (dFt.oFv)pageItem.D0Hr();
                        this.WriteFragmentRows(stringWriter, page, columns);
                        page.g0x2();
                        page.Dispose();
                    }
                }
            }
            foreach (oBS.QBM masterItem in new SBe.qBK(file, masterIds))
            {
                using (AppRuntime.AppHost.Services.pClX(GCLevel.Normal))
                {
                    if (masterItem.D0Hr() != null)
                    {
                        yFn.SFf master = (yFn.SFf)masterItem.D0Hr();
                        this.WriteFragmentRows(stringWriter, master, columns);
                        master.g0x2();
                        master.Dispose();
                    }
                }
            }
            StreamWriter streamWriter = new StreamWriter(File.Create(path), Encoding.Unicode);
            streamWriter.Write(stringWriter.ToString());
            streamWriter.Close();
        }

        /// <summary>
        /// Yields the widgets-file rows for one page or master. With OnlyWidgetsWithFootnotes set,
        /// it yields exactly one row per annotation in xCcf and nothing else.
        /// </summary>
        private IEnumerable<Qkw> CollectFragmentRows(yFn.SFf fragment)
        {
            if (csvConfig.OnlyWidgetsWithFootnotes)
            {
                foreach (YJW.mJD annotation in fragment.Diagram.xCcf())
                {
                    yield return new Qkw(annotation, fragment);
                }
                yield break;
            }

            // Otherwise the rows come in a fixed order: top-level diagram objects sorted by
            // position, then the objects inside every dynamic panel's diagrams, then annotations
            // for which FTXE() is false.
            foreach (var row in CollectDiagramRows(fragment.Diagram, fragment))
            {
                yield return row;
            }

            // Every DynamicPanel that T0wv returns contributes each of its PanelDiagrams.
            // CollectDiagramRows handles each of those diagrams with the same fragment, so the
            // rows still belong to the enclosing page or master.
            foreach (var row in fragment.Diagram.T0wv<DynamicPanel>(true, false, true)
                .SelectMany(panel => panel.PanelDiagrams)
                .SelectMany(state => CollectDiagramRows(state, fragment)))
            {
                yield return row;
            }

            foreach (YJW.mJD annotation in fragment.Diagram.xCcf().Where(ann => !ann.FTXE()))
            {
                yield return new Qkw(annotation, fragment);
            }
        }

        /// <summary>
        /// Sorts a diagram's objects with CompareByPosition and flattens the rows that
        /// CollectObjectRows returns for each object, keeping that sorted order.
        /// </summary>
        private static IEnumerable<Qkw> CollectDiagramRows(object diagramObject, object fragmentObject)
        {
            var diagram = (pJE.tJh)diagramObject;
            var fragment = (yFn.SFf)fragmentObject;
            var sorted = diagram.DiagramObjects.OrderBy(obj => obj, Comparer<YJv.oJ2>.Create(CompareByPosition));
            foreach (var row in sorted.SelectMany(obj => CollectObjectRows(obj, fragment)))
            {
                yield return row;
            }
        }

        /// <summary>
        /// Yields one row per annotation whose OwnerId equals the widget's EmsJ(). A widget with no
        /// annotation still gets one row built from the widget alone, so no widget is skipped.
        /// </summary>
        private static IEnumerable<Qkw> CollectObjectRows(object widgetObject, object fragmentObject)
        {
            var widget = (YJv.oJ2)widgetObject;
            var fragment = (yFn.SFf)fragmentObject;
            var hasAnnotation = false;
            foreach (YJW.mJD annotation in fragment.Diagram.xCcf().Where(ann => ann.OwnerId == widget.EmsJ()))
            {
                yield return new Qkw(annotation, fragment);
                hasAnnotation = true;
            }
            if (!hasAnnotation)
            {
                yield return new Qkw(widget);
            }

            // Only containers are descended into. Objects that are not IDiagramObjectContainer end
            // after their own rows.
            var container = widget as IDiagramObjectContainer;
            if (container == null)
            {
                yield break;
            }

            foreach (var row in container.DiagramObjects.Where(delegate (YJv.oJ2 sub)
            {
                // Only inline links, table cells, menu objects, tree nodes and tables are followed
                // into. Other children of a container get no rows here, and the children that are
                // followed keep the container's order instead of being sorted by position.
                if (sub is InlineLink || ((sub is TableCell || sub is MenuObject || sub is TreeNodeObject) ? true : sub is Table))
                {
                    return true;
                }
                return false;
            }).SelectMany(sub => CollectObjectRows(sub, fragment)))
            {
                yield return row;
            }
        }

        /// <summary>
        /// Orders top to bottom, then left to right. For example, Y 10 against Y 20 gives -1,
        /// whatever X is. Equal Y with X 30 against X 12 gives 18, which places the first object
        /// after the second.
        /// </summary>
        private static int CompareByPosition(YJv.oJ2 first, YJv.oJ2 second)
        {
            return (first.Y != second.Y) ? ((first.Y < second.Y) ? (-1) : 1) : ((int)(first.X - second.X));
        }

        /// <summary>
        /// Connects the lazy collection to the writer. The annotations and widgets are enumerated
        /// only while WriteRows builds its text.
        /// </summary>
        private void WriteFragmentRows(StringWriter writer, yFn.SFf fragment, ArrayList columns)
        {
            this.WriteRows(writer, this.CollectFragmentRows(fragment), columns);
        }

        /// <summary>
        /// Builds every row of one fragment in a local string and writes it only if at least one
        /// value across all of those rows was non-empty. A page or master whose cells are all empty
        /// adds nothing to the file, not even blank rows.
        /// </summary>
        private void WriteRows(StringWriter writer, IEnumerable<Qkw> rows, ArrayList columns)
        {
            string text = "";
            bool allEmpty = true;
            foreach (Qkw row in rows)
            {
                int index = 0;
                foreach (string column in columns)
                {
                    if (index++ != 0)
                    {
                        text += wxDc.FxDB.bJku(208620);
                    }
                    // The column name is turned into a special-field enum. Names that do not map
                    // to a listed field fall through to the default branch, which reads that named
                    // field from the row's annotation.
                    AnnotationTableSpecialField field = Quaratia.DocumentModel.SpecGen.AnnotationSectionExtensions.ToAnnotationTableSpecialField(column);
                    switch (field)
                    {
                        case AnnotationTableSpecialField.Footnote:
                        case AnnotationTableSpecialField.FootnoteNumber:
                            // Footnote and FootnoteNumber both write the footnote text that the
                            // Qkw constructor stored: the diagram's value for an annotation row,
                            // or an empty string for a widget-only row.
                            this.AppendValue(row.Footnote, ref text, ref allEmpty);
                            break;
                        case AnnotationTableSpecialField.Name:
                            this.AppendValue((row.LTnE() != null) ? row.LTnE().Name : null, ref text, ref allEmpty);
                            break;
                        case AnnotationTableSpecialField.WidgetType:
                            this.AppendValue(GetTypeName((row.LTnE() != null) ? row.LTnE().jCaS() : null), ref text, ref allEmpty);
                            break;
                        case AnnotationTableSpecialField.WidgetText:
                            this.AppendValue((row.LTnE() != null) ? row.LTnE().Text : null, ref text, ref allEmpty);
                            break;
                        case AnnotationTableSpecialField.WidgetTooltip:
                            this.AppendValue((row.LTnE() != null) ? row.LTnE().ToolTip : null, ref text, ref allEmpty);
                            break;
                        case AnnotationTableSpecialField.PageMasterId:
                            // The id and name come from Qkw. When the widget lies inside a panel
                            // state, both combine the owner with that state.
                            this.AppendValue(row.PackageId, ref text, ref allEmpty);
                            break;
                        case AnnotationTableSpecialField.PageMasterName:
                            this.AppendValue(row.jTnZ(), ref text, ref allEmpty);
                            break;
                        case AnnotationTableSpecialField.ObjectId:
                            this.AppendValue((row.LTnE() != null) ? row.LTnE().EmsJ().ToString(wxDc.FxDB.bJku(50340)) : null, ref text, ref allEmpty);
                            break;
                        case AnnotationTableSpecialField.ListOptions:
                            this.AppendValue(GetListOptions(row.LTnE()), ref text, ref allEmpty);
                            break;
                        case AnnotationTableSpecialField.LocationAndSize:
                            this.AppendValue(GetBounds(row.LTnE()), ref text, ref allEmpty);
                            break;
                        default:
                            // Widget-only rows have no annotation, so every custom annotation
                            // column is null for them and is written as an empty field.
                            YJW.mJD annotation = row.xTnQ();
                            this.AppendValue((annotation != null) ? annotation.TTXJ(column) : null, ref text, ref allEmpty);
                            break;
                    }
                }
                text += wxDc.FxDB.bJku(45324);
            }
            if (!allEmpty) { writer.Write(text); }
        }

        /// <summary>
        /// Returns null for a null type, which AppendValue writes as an empty field. Otherwise it
        /// casts to IFe.lFK and returns I04T().
        /// </summary>
        private static string GetTypeName(object type)
        {
            if (type != null)
            {
                return ((IFe.lFK)type).I04T();
            }
            return null;
        }

        /// <summary>
        /// Joins the lmmb() text of each option with bJku(2700) and puts bJku(269762) after each
        /// selected option. Options A and B, with B selected, give A, then the separator, then B
        /// followed by the marker. Returns null for anything that is not a ListObject.
        /// </summary>
        private static string GetListOptions(object widget)
        {
            ListObject listObject = widget as ListObject;
            if (widget is ListObject)
            {
                return listObject.Options.Aggregate("", (string res, Bxsc.sxsB option) => res + ((res == "") ? "" : wxDc.FxDB.bJku(2700)) + option.lmmb() + (option.Selected ? wxDc.FxDB.bJku(269762) : ""));
            }
            return null;
        }

        /// <summary>
        /// Formats X, Y, Width and Height with the bJku(262548) format. Rows without a widget get
        /// an empty string.
        /// </summary>
        private static string GetBounds(object widget)
        {
            if (widget != null)
            {
                return string.Format(wxDc.FxDB.bJku(262548), new object[]
                {
                    ((YJv.oJ2)widget).X,
                    ((YJv.oJ2)widget).Y,
                    ((YJv.oJ2)widget).Width,
                    ((YJv.oJ2)widget).Height
                });
            }
            return "";
        }

        /// <summary>
        /// Same selection rule as GetPageColumns, but it reads the widget column list H0UG.
        /// </summary>
        private ArrayList GetWidgetColumns()
        {
            var columns = new ArrayList();
            foreach (var column in csvConfig.H0UG())
            {
                if (column.Selected)
                {
                    columns.Add(column.lmmb());
                }
            }
            return columns;
        }

        /// <summary>
        /// Q0nN selects every page folder id. Otherwise the id collection from w0nU is converted
        /// into a Guid array.
        /// </summary>
        private Guid[] GetPageIds()
        {
            if (csvConfig.Q0nN())
            {
                return csvConfig.Q0Ul().AllPageFolderIds;
            }
            return Wgh.zgc.vTqL<Guid>(csvConfig.w0nU());
        }

        /// <summary>
        /// Starts with all master folder ids or the explicitly chosen ones. With O0nz set, it keeps
        /// only those reachable from the pages, in their original order. With p0Uh unset, it then
        /// removes masters in CustomWidget mode.
        /// </summary>
        private Guid[] GetMasterIds(Guid[] pageIds, qoX.Dop file)
        {
            Guid[] masterIds = csvConfig.s0nr() ? csvConfig.Q0Ul().AllMasterFolderIds : csvConfig.L0nA().ToArray();
            if (csvConfig.O0nz())
            {
                var referencedMasters = new ArrayList();
                foreach (var pageId in pageIds)
                {
                    CollectReferencedMasters(referencedMasters, pageId, file);
                }
                var usedMasters = new ArrayList();
                foreach (var masterId in masterIds)
                {
                    // A master that is chosen but referenced by no page is dropped. A referenced
                    // master that was not chosen is not added.
                    if (referencedMasters.Contains(masterId))
                    {
                        usedMasters.Add(masterId);
                    }
                }
                masterIds = (Guid[])usedMasters.ToArray(typeof(Guid));
            }
            if (!csvConfig.p0Uh())
            {
                var withoutCustomWidgets = new ArrayList();
                for (var i = 0; i < masterIds.Length; i++)
                {
                    var item = masterIds[i];
                    // Each id is resolved through the file's package store and cast to czA.DzH, so
                    // every id here must belong to a master package.
                    if (((czA.DzH)file.Q09P().Wm04(item)).qszY() == Quaratia.Platform.ObjectPersistanceContext.MasterMode.CustomWidget)
                    {
                        continue;
                    }
                    withoutCustomWidgets.Add(item);
                }
                masterIds = (Guid[])withoutCustomWidgets.ToArray(typeof(Guid));
            }
            return masterIds;
        }

        /// <summary>
        /// Depth-first walk over the packages referenced by packageId via Bmhu(true, false),
        /// collecting those that pass the master test. The Contains check stops the recursion on a
        /// master already seen, so cycles between masters end and no id is added twice.
        /// </summary>
        private void CollectReferencedMasters(ArrayList masters, Guid packageId, qoX.Dop file)
        {
            foreach (var current in file.Q09P().Wm04(packageId).Bmhu(true, false))
            {
                if (file.Q09P().Wm04(current).gmh8() == wxDc.FxDB.bJku(2338) && !masters.Contains(current))
                {
                    masters.Add(current);
                    this.CollectReferencedMasters(masters, current, file);
                }
            }
        }

        /// <summary>
        /// allEmpty stays true only while every value passed so far has been empty. It is never set
        /// back to true, so one non-empty value marks the whole fragment as having content.
        /// </summary>
        private void AppendValue(string value, ref string text, ref bool allEmpty)
        {
            allEmpty = (allEmpty && global::MelsaVan.StringExtensions.IsEmpty(value));
            text += this.EscapeCsv((value != null) ? value : "");
        }

        /// <summary>
        /// A value containing any of the four special strings is wrapped in bJku(38276). Inside the
        /// wrapped value, bJku(38276) is replaced by bJku(262588) and bJku(7580) is removed. Values
        /// without those strings are returned unchanged.
        /// </summary>
        private string EscapeCsv(string value)
        {
            if (value.Contains(wxDc.FxDB.bJku(208620)) || value.IndexOf(wxDc.FxDB.bJku(2700)) > -1 || value.IndexOf(wxDc.FxDB.bJku(7580)) > -1 || value.IndexOf(wxDc.FxDB.bJku(3172)) > -1)
            {
                return wxDc.FxDB.bJku(38276) + value.Replace(wxDc.FxDB.bJku(38276), wxDc.FxDB.bJku(262588)).Replace(wxDc.FxDB.bJku(7580), "") + wxDc.FxDB.bJku(38276);
            }
            return value;
        }

        /// <summary>
        /// One widgets-file row. It is built either from an annotation plus the fragment that owns
        /// it, or from a widget that has no annotation.
        /// </summary>
        public class Qkw
        {
            private readonly YJW.mJD annotation;

            private readonly YJv.oJ2 widget;

            private readonly string footnote;

            /// <summary>
            /// The page or master the row belongs to. It is used for the row's name and package id.
            /// </summary>
            private gzw.qzn owner;

            /// <summary>
            /// Shared by every Qkw instance and never cleared. Unnamed panels keep the numbers they
            /// got in first-seen order for as long as the process runs, across exports.
            /// </summary>
            private static readonly List<DynamicPanel> UnnamedPanels = new List<DynamicPanel>();

            public YJW.mJD xTnQ() => annotation;

            public YJv.oJ2 LTnE() => widget;

            public string Footnote => footnote;

            public Qkw(YJW.mJD annotation, yFn.SFf fragment)
            {
                this.annotation = annotation;
                owner = fragment;
                // An annotation with an empty OwnerId has no widget, so every widget column in its
                // row comes out empty.
                widget = ((xTnQ().OwnerId != Guid.Empty) ? fragment.DiagramObjects.B0WC(xTnQ().OwnerId, true, true, false) : null);
                footnote = fragment.Diagram.FCcI().RTXz(xTnQ());
            }

            public Qkw(YJv.oJ2 widget)
            {
                this.widget = widget;
                footnote = "";
                // Widget-only rows take their owner from the widget itself through qCEh, not from
                // the fragment being exported.
                owner = LTnE().qCEh();
            }

            /// <summary>
            /// A widget inside a panel state yields a formatted name built from the owner, the
            /// panel's name and the state's name. Otherwise the row is named after its owner alone.
            /// </summary>
            public string jTnZ()
            {
                var state = this.GetParentState();
                if (state != null)
                {
                    return string.Format(wxDc.FxDB.bJku(281606), owner, this.GetPanelName(state.j0gK()), state.Name);
                }
                return owner.Name;
            }

            public string PackageId
            {
                get
                {
                    var state = this.GetParentState();
                    if (state == null)
                    {
                        return owner.PackageId.ToString(wxDc.FxDB.bJku(50340));
                    }
                    // Inside a state, the owner id and the state's id are joined by bJku(14028),
                    // both using the format from bJku(50340).
                    return owner.PackageId.ToString(wxDc.FxDB.bJku(50340)) + wxDc.FxDB.bJku(14028) + state.PackageId.ToString(wxDc.FxDB.bJku(50340));
                }
            }

            /// <summary>
            /// Walks outward from the widget's diagram. It returns the first yYd.cYx it reaches,
            /// steps through OYs.oFz links via h0gM, and returns null at any other kind of diagram
            /// or when there is no widget.
            /// </summary>
            private yYd.cYx GetParentState()
            {
                var current = LTnE();
                pJE.tJh diagram = (current != null) ? current.M0TD() : null;
                while (diagram != null)
                {
                    if (diagram is yYd.cYx state)
                    {
                        return state;
                    }
                    var stateLink = diagram as OYs.oFz;
                    diagram = (stateLink != null) ? stateLink.h0gM() : null;
                }
                return null;
            }

            /// <summary>
            /// A named panel keeps its name. An unnamed panel gets the bJku(281640) format filled
            /// with its one-based position in UnnamedPanels, so the first unnamed panel seen gets 1
            /// and the second gets 2.
            /// </summary>
            private string GetPanelName(DynamicPanel panel)
            {
                if (global::MelsaVan.StringExtensions.IsNotEmpty(panel.Name))
                {
                    return panel.Name;
                }
                if (!UnnamedPanels.Contains(panel))
                {
                    UnnamedPanels.Add(panel);
                }
                return string.Format(wxDc.FxDB.bJku(281640), UnnamedPanels.IndexOf(panel) + 1);
            }
        }
    }
}
