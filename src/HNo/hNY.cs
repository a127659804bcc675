// Hidden string ids at build A's twin cIjK.mIju's sites (A to C +1084 in this range); 68758, 72234,
// 71198, 266040, 263710, 262596, 262748, 263756, 72194, 262646, 262670 and 262716 are pinned by the
// readable twin Quaratia/Generators/HtmlGenerator.cs (C's ids), which uses each at the same site
// (CreateUniqueFileName, the start file, the third output folder, the page error, the error report
// title, the browser failure message, the locked file prompt, the page name checked before the start
// page copy, the copy's name, the two debug start pages):
//   68758 <- A 67674 (name/counter separator): same text in the same context, A's
//          HtmlOutputGenerator.PrependText and C's cBB.QBo.PrefixFileName; also 67674/68758 pairs
//          below.
//   72234 <- A 71150 (the reserved page file name): pairs 70090/71174, 70114/71198, 70444/71528
//          (Bq0e.Gq0n / oxZF.MxZJ), 71096/72180 (LinkTargetPanel / oyo.wyY), 71164/72248
//          (FontLibrary / OxLJ.FontManager), 71782/72866, 71892/72976 (Gq0n / MxZJ).
//   71198 <- A 70114 (the start page file): pair 70114/71198 (Bq0e.Gq0n / oxZF.MxZJ, the path of
//          the prototype start page).
//   13500 (the page package type) is C's own text, as oxZF.MxZJ and c8K.i8S test page packages.
//   266040 <- A 272500 (the resources folder): the same text in the same context, A's
//          HtmlOutputGenerator.XResourcesFolder and C's cBB.QBo._imagesFolder.
//   266028 <- A 272488 (the first output folder): the readable twin uses it at the same site,
//          12 ids before 266040 as 272488 is before 272500.
// Near 269k-273k the pairs pinned at these sites (A 269056, 269106, 269130, 269176, 269208, 270216,
// 272500) are all -6460; the pairs beside them are 326594/318822, 326618/318846, 326632/318860 and
// 326640/318868 (-7772), so no single offset holds there.
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Text;

namespace HNo
{
    /// <summary>
    /// Build C's HTML prototype generator (build A's twin is cIjK.mIju, the readable one
    /// Quaratia.HtmlProto.PrototypeGenerator). One instance serves one run: the page file names
    /// live in the name table of the generation context (cBB.QBo, A's HtmlOutputGenerator).
    /// Ported: the instance with its stage events and cancel flag, Generate with its page loop,
    /// the static entry points jT88 (the resources) and fT89 (one page), the style sheet, and the
    /// page file name lookups. Not ported, and still called: the writers of the document script,
    /// the page HTML and the page data script (A's WriteDocumentData, WritePageHtml,
    /// WritePageData). C's context holds no twin of the page HTML builder they fill (A's
    /// HtmlOutputGenerator.RepeaterContext), and the script keys they write are hidden strings in
    /// A's 269k-273k range, where no C id is pinned. Also not ported: the copy of the prototype
    /// resources (no C member names their folder), the image optimization and A's bundled script
    /// mode (KIiT), whose settings fcu does not hold.
    /// </summary>
    public partial class hNY
    {
        private readonly qca.fcu settings;

        private cBB.QBo context;

        private string currentPageName;

        private bool cancelled;

        private readonly global::Events.WeakEvent<EventArgs> startingHandlers;

        private readonly global::Events.WeakEvent<EventArgs> preparingHandlers;

        private readonly global::Events.WeakEvent<EventArgs> pagesWrittenHandlers;

        private readonly global::Events.WeakEvent<EventArgs> pageStartingHandlers;

        private readonly global::Events.WeakEvent<EventArgs> resourcesCopiedHandlers;

        private readonly global::Events.WeakEvent<EventArgs> finishingHandlers;

        private List<MelsaVan.Packages.PackageException> errors;

        public hNY(qca.fcu settings)
        {
            this.startingHandlers = new global::Events.WeakEvent<EventArgs>();
            this.preparingHandlers = new global::Events.WeakEvent<EventArgs>();
            this.pagesWrittenHandlers = new global::Events.WeakEvent<EventArgs>();
            this.pageStartingHandlers = new global::Events.WeakEvent<EventArgs>();
            this.resourcesCopiedHandlers = new global::Events.WeakEvent<EventArgs>();
            this.finishingHandlers = new global::Events.WeakEvent<EventArgs>();
            this.settings = settings;
        }

        /// <summary>The folder the prototype is written to (A's b1Fp.v1sB, C's fcu.T0YC).</summary>
        private string OutputDirectory()
        {
            return this.settings.T0YC();
        }

        /// <summary>
        /// The context's name table: the page file names by page id, in the same table as the
        /// view and style names.
        /// </summary>
        private Dictionary<Guid, string> FileNames()
        {
            return this.context.PageIdToNameMapping;
        }

        /// <summary>The file name of the page being written, set before the page event.</summary>
        public string HTd1()
        {
            return this.currentPageName;
        }

        /// <summary>Set by a stage handler to stop the run at the next check.</summary>
        public void rTdE(bool value)
        {
            this.cancelled = value;
        }

        /// <summary>
        /// The entries of the name table, which includes the view and style names beside the
        /// page file names (A's mIju.BIb6 counts the same table).
        /// </summary>
        public int NTdl()
        {
            return this.FileNames().Count;
        }

        /// <summary>Raised first, before anything is written.</summary>
        public void vTdD(EventHandler value)
        {
            this.startingHandlers.Add(value, true);
        }

        /// <summary>Raised after the start, before the context and the resources are made.</summary>
        public void yTd8(EventHandler value)
        {
            this.preparingHandlers.Add(value, true);
        }

        /// <summary>Raised before each page is written; HTd1 then holds its file name.</summary>
        public void kTd2(EventHandler value)
        {
            this.pageStartingHandlers.Add(value, true);
        }

        /// <summary>Raised once all pages and the style sheet are written.</summary>
        public void DTdH(EventHandler value)
        {
            this.pagesWrittenHandlers.Add(value, true);
        }

        /// <summary>
        /// Raised once the resources are copied, when the page file names are known, so NTdl
        /// can be read.
        /// </summary>
        public void uTde(EventHandler value)
        {
            this.resourcesCopiedHandlers.Add(value, true);
        }

        /// <summary>Raised last, before the start page is opened.</summary>
        public void ATdS(EventHandler value)
        {
            this.finishingHandlers.Add(value, true);
        }

        private bool IsCollectingErrors()
        {
            return this.errors != null;
        }

        /// <summary>
        /// Returns null when errors are already being collected, so a nested run keeps the outer
        /// list, and in the debug mode that lets errors through (a3j.f3C.fTGa, A's Switch9); a
        /// using block accepts the null, and page errors are then rethrown.
        /// </summary>
        private IDisposable BeginErrorCollection()
        {
            if (this.IsCollectingErrors() || a3j.f3C.fTGa())
            {
                return null;
            }
            return Disposables.DisposableAction.Swap<List<MelsaVan.Packages.PackageException>>(this.SetErrors, null, new List<MelsaVan.Packages.PackageException>());
        }

        private void SetErrors(List<MelsaVan.Packages.PackageException> value)
        {
            this.errors = value;
        }

        /// <summary>Null when no error was collected, or when collection was never on.</summary>
        private MelsaVan.PackageManagement.PackageManagerException CreateErrorReport()
        {
            if (this.errors != null && this.errors.Count > 0)
            {
                return new MelsaVan.PackageManagement.PackageManagerException(wxDc.FxDB.bJku(262596), this.errors);
            }
            return null;
        }

        /// <summary>
        /// Each stage raises its event and stops with a cancelled result when a handler set the
        /// cancel flag. Once the pages are under way, the errors collected so far go into the
        /// result. The start page is opened in a browser last; a failure to open it is reported
        /// without failing the run.
        /// </summary>
        public GenerationResult Generate(qoX.Dop file, Jr9.brh<Guid> pageIdsToGenerate = null, Dictionary<string, string> googleFonts = null, List<string> sketchFonts = null)
        {
            this.startingHandlers.Raise(this, EventArgs.Empty);
            if (this.cancelled)
            {
                return GenerationResult.Cancel(null);
            }
            this.preparingHandlers.Raise(this, EventArgs.Empty);
            if (this.cancelled)
            {
                return GenerationResult.Cancel(null);
            }
            CreateContext();
            ApplyStyleSheet(file.Q09P().StyleSheet);
            WritePrototypeResources(file.Q09P());
            // The start page is copied under a second name when no page took the name C 72194, so
            // that the expected entry file still exists.
            if (!FileNames().ContainsValue(wxDc.FxDB.bJku(72194)))
            {
                File.Copy(Path.Combine(OutputDirectory(), wxDc.FxDB.bJku(71198)), Path.Combine(OutputDirectory(), wxDc.FxDB.bJku(262646)), true);
            }
            this.resourcesCopiedHandlers.Raise(this, EventArgs.Empty);
            using (BeginErrorCollection())
            {
                // The file collects its own load errors only while this run collects errors; the
                // file then rethrows nothing, and its errors are added below.
                using (file.W0db(!IsCollectingErrors()))
                {
                    if (!GeneratePages(file, pageIdsToGenerate, googleFonts, sketchFonts))
                    {
                        return GenerationResult.Cancel(CreateErrorReport());
                    }
                    IReadOnlyList<MelsaVan.Packages.PackageException> fileErrors = file.CollectedErrors();
                    if (fileErrors != null && fileErrors.Count > 0 && IsCollectingErrors())
                    {
                        this.errors.AddRange(fileErrors);
                    }
                }
                // The shared style sheet is written after all pages.
                WriteStyleSheet(file.Q09P().StyleSheet);
                this.pagesWrittenHandlers.Raise(this, EventArgs.Empty);
                if (this.cancelled)
                {
                    return GenerationResult.Cancel(CreateErrorReport());
                }
                this.finishingHandlers.Raise(this, EventArgs.Empty);
                if (this.cancelled)
                {
                    return GenerationResult.Cancel(CreateErrorReport());
                }
                // Debug runs open another entry page, chosen by the view option (A's YUs7.nUHj,
                // C's ets.Rvz.EvVr).
                string startPage = wxDc.FxDB.bJku(71198);
                if (a3j.f3C.RunDebug)
                {
                    switch (ets.AppSettings.PrototypeViewOptions)
                    {
                        case Quaratia.Platform.PrototypeViewOptions.PagesOpen:
                            startPage = wxDc.FxDB.bJku(262670);
                            break;
                        case Quaratia.Platform.PrototypeViewOptions.PlayerMinimized:
                            startPage = wxDc.FxDB.bJku(262716);
                            break;
                    }
                }
                string startPath = Path.Combine(OutputDirectory(), startPage);
                try
                {
                    // The local path is opened as a file URL. Debug runs use the browser chosen
                    // for publishing (A's YUs7.VUH9), other runs the last browser (A's SUHB).
                    Quaratia.Platform.Browser browser = a3j.f3C.RunDebug ? ets.AppSettings.BrowserOnLastPublish : ets.AppSettings.LastBrowser;
                    AppRuntime.AppHost.Services.OpenInBrowser(new Uri(startPath).AbsoluteUri, browser);
                }
                catch (Exception ex)
                {
                    UVR.EV6.RTi4(ex);
                    AppRuntime.AppHost.ShowInformationMessage(hVv.VV2.IT1i(wxDc.FxDB.bJku(262748), startPath));
                }
                return GenerationResult.Finish(CreateErrorReport());
            }
        }

        /// <summary>
        /// Writes only the resources and the document script, with a fresh generator and context
        /// (A's mIju.zIjp).
        /// </summary>
        public static void jT88(object settings, object file)
        {
            new hNY((qca.fcu)settings).RegenerateResources((qoX.Dop)file);
        }

        private void RegenerateResources(qoX.Dop file)
        {
            // Inside the default-view scope, as A's mIju.RegenerateResources (A's nODv is C's
            // Mm0s: A's Bq0e.Gq0n and C's oxZF.MxZJ use them at the same site).
            using (file.Q09P().Mm0s(null))
            {
                CreateContext();
                WritePrototypeResources(file.Q09P());
            }
        }

        /// <summary>
        /// Writes one page with its data and the style sheet, with a fresh generator and context
        /// (A's mIju.UIbx). bounded is handed on to the context's output folder.
        /// </summary>
        public static void fT89(object settings, object file, object page, bool bounded = false, Dictionary<string, string> googleFonts = null, List<string> sketchFonts = null)
        {
            new hNY((qca.fcu)settings).GenerateSinglePage((qoX.Dop)file, (dFt.oFv)page, bounded, googleFonts, sketchFonts);
        }

        /// <summary>
        /// The expression scope is reset on leaving, and the page shows its default view while it
        /// is written. A page with no file name writes no HTML or data, but the style sheet is
        /// still written.
        /// </summary>
        private void GenerateSinglePage(qoX.Dop file, dFt.oFv page, bool bounded, Dictionary<string, string> googleFonts = null, List<string> sketchFonts = null)
        {
            using (AppRuntime.AppHost.Services.pClX(Quaratia.GarbageCollection.GCLevel.Normal))
            {
                using (new Disposables.DisposableAction(() => QxbM.axbi.SBpQ(null), null))
                {
                    using (Quaratia.DocumentModel.Objects.RepeaterFunctions.WithTemporaryCachePermission(page.Diagram))
                    {
                        using (page.M0ay(null))
                        {
                            CreateContext();
                            ApplyStyleSheet(page.uCEn().StyleSheet);
                            WritePrototypeResources(file.Q09P());
                            this.context.SetPage(page, false);
                            string name;
                            FileNames().TryGetValue(page.PackageId, out name);
                            if (!string.IsNullOrEmpty(name))
                            {
                                this.context.SetOutputFolder(name, bounded);
                                WritePageHtml(page.PackageId, page, googleFonts, sketchFonts);
                                // The document's global variables are in scope while the data
                                // script is written; the enclosing scope resets them.
                                QxbM.axbi.SBpQ(this.settings.uCEn().GlobalVariableSet);
                                WritePageData(page.PackageId, page);
                            }
                            WriteStyleSheet(file.Q09P().StyleSheet);
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Restricts the run to the requested ids when a set is given; otherwise every page of the
        /// settings is written. A page that throws is recorded and skipped while errors are
        /// collected, and rethrown otherwise. Returns false only when a page event cancels.
        /// </summary>
        private bool GeneratePages(qoX.Dop file, Jr9.brh<Guid> pageIdsToGenerate, Dictionary<string, string> googleFonts, List<string> sketchFonts)
        {
            // Inside the default-view scope, as A's mIju.GeneratePages:553 (as RegenerateResources).
            using var viewScope = file.Q09P().Mm0s(null);
            // The pages of the settings (fcu.f0YH, A's b1Fp.V1sm: tHQ.iHA tests a page against it
            // where A's x3P.P36 tests V1sm).
            IEnumerable<Guid> pageIds = this.settings.f0YH();
            if (pageIdsToGenerate != null)
            {
                pageIds = System.Linq.Enumerable.Intersect(pageIds, pageIdsToGenerate);
            }
            foreach (Guid pageId in System.Linq.Enumerable.ToList(pageIds))
            {
                vzf.wzO info = file.Q09P().Wm04(pageId);
                // Folders and other packages in the sitemap have no page to write.
                if (info == null || info.gmh8() != wxDc.FxDB.bJku(13500))
                {
                    continue;
                }
                // For a partial run the resource caches are cleared before each page, so they
                // hold only that page's files.
                if (pageIdsToGenerate != null)
                {
                    this.context.FileMap.Clear();
                    this.context.ResourceNames.Clear();
                }
                try
                {
                    if (!GeneratePage(file, googleFonts, sketchFonts, pageId))
                    {
                        return false;
                    }
                }
                catch (Exception ex)
                {
                    if (!IsCollectingErrors())
                    {
                        throw;
                    }
                    MelsaVan.Packages.PackageException error = new MelsaVan.Packages.PackageException(wxDc.FxDB.bJku(263710), ex);
                    error.PackageId = pageId;
                    error.SetFriendlyMessage(info.rmhH());
                    this.errors.Add(error);
                }
            }
            return true;
        }

        /// <summary>
        /// The page is loaded from the file; one that cannot be loaded is created empty under its
        /// id, as oxZF.MxZJ does. It is always unloaded and disposed once its files are written, to
        /// keep memory down between pages.
        /// </summary>
        private bool GeneratePage(qoX.Dop file, Dictionary<string, string> googleFonts, List<string> sketchFonts, Guid pageId)
        {
            // A asks for a higher level in a publishing run (b1Fp.l19Y) than otherwise; fcu holds
            // no twin of that flag, so the level here is always Normal, the one C's other page
            // loops (c8K.i8S) use.
            using (AppRuntime.AppHost.Services.pClX(Quaratia.GarbageCollection.GCLevel.Normal))
            {
                using (new Disposables.DisposableAction(() => QxbM.axbi.SBpQ(null), null))
                {
                    dFt.oFv page = file.a0d8(pageId, wxDc.FxDB.bJku(13500)) as dFt.oFv;
                    if (page == null)
                    {
                        page = new dFt.oFv(file.Q09P(), null);
                        page.hmMk(pageId);
                    }
                    using (Quaratia.DocumentModel.Objects.RepeaterFunctions.WithTemporaryCachePermission(page.Diagram))
                    {
                        this.context.SetPage(page, false);
                        string name;
                        FileNames().TryGetValue(pageId, out name);
                        // Pages with no file name are skipped without writing anything.
                        if (!string.IsNullOrEmpty(name))
                        {
                            this.currentPageName = name;
                            this.pageStartingHandlers.Raise(this, EventArgs.Empty);
                            if (this.cancelled)
                            {
                                return false;
                            }
                            this.context.SetOutputFolder(name, false);
                            WritePageHtml(pageId, page, googleFonts, sketchFonts);
                            QxbM.axbi.SBpQ(this.settings.uCEn().GlobalVariableSet);
                            WritePageData(pageId, page);
                        }
                    }
                    page.g0x2();
                    page.Dispose();
                }
            }
            return true;
        }

        private void CreateContext()
        {
            this.context = new cBB.QBo(this.settings);
        }

        /// <summary>
        /// Retries creating the file for as long as the prompt returns false, so a locked file
        /// can be retried once it is released; a true answer rethrows the IOException.
        /// </summary>
        private static StreamWriter CreateWriter(string path)
        {
            while (true)
            {
                try
                {
                    return new StreamWriter(File.Create(path), Encoding.UTF8);
                }
                catch (IOException)
                {
                    if (AppRuntime.AppHost.ShowMessage(hVv.VV2.IT1i(wxDc.FxDB.bJku(263756), path), null))
                    {
                        throw;
                    }
                }
            }
        }

        /// <summary>
        /// Creates the output folders before the document script is written into them. A then
        /// copies the prototype resources from the installed resource folder (b1Fp.p1sU, through
        /// mIju.FIbY); no build C member names that folder, so the copy is not ported.
        /// </summary>
        private void WritePrototypeResources(VJc.ProjectDocument document)
        {
            Directory.CreateDirectory(Path.Combine(OutputDirectory(), wxDc.FxDB.bJku(266028)));
            Directory.CreateDirectory(Path.Combine(OutputDirectory(), Ecx.Rcs.N0nQ));
            Directory.CreateDirectory(Path.Combine(OutputDirectory(), wxDc.FxDB.bJku(266040)));
            WriteDocumentData(document);
        }

        private void ApplyStyleSheet(nxde.UxdK styleSheet)
        {
            this.context.GenerateStyleNames(styleSheet);
        }

        private void WriteStyleSheet(nxde.UxdK styleSheet)
        {
            using (StreamWriter writer = CreateWriter(Path.Combine(OutputDirectory(), Ecx.Rcs.i0nI)))
            {
                writer.Write(this.context.WriteStyles(styleSheet));
            }
        }

        /// <summary>
        /// The outcome of Generate (A's cIjK.RIjn): finished or cancelled, with the page errors
        /// collected on the way, or null when there were none.
        /// </summary>
        public class GenerationResult
        {
            private readonly bool finished;

            public readonly MelsaVan.PackageManagement.PackageManagerException LT8k;

            private GenerationResult(bool finished, MelsaVan.PackageManagement.PackageManagerException errors)
            {
                this.finished = finished;
                this.LT8k = errors;
            }

            /// <summary>True when the run went to its end without being cancelled.</summary>
            public bool KT8a()
            {
                return this.finished;
            }

            public static GenerationResult Finish(MelsaVan.PackageManagement.PackageManagerException errors)
            {
                return new GenerationResult(true, errors);
            }

            public static GenerationResult Cancel(MelsaVan.PackageManagement.PackageManagerException errors)
            {
                return new GenerationResult(false, errors);
            }
        }

        /// <summary>
        /// The file name of one page. All names are rebuilt from the whole sitemap, because a
        /// page's name depends on the pages visited before it in sitemap order. Returns null when
        /// the page is not in the sitemap.
        /// </summary>
        public static string PTdv(object document, Guid pageId)
        {
            HashSet<string> usedNames = new HashSet<string>();
            Hashtable fileNames = new Hashtable();
            sPO.LPv<string, Guid> lookup = new sPO.LPv<string, Guid>();
            foreach (iFk.TreeMapNode node in ((VJc.ProjectDocument)document).Sitemap.Tree.Children)
            {
                CollectPageNames(document, node, usedNames, fileNames, lookup, false);
            }
            if (fileNames.ContainsKey(pageId))
            {
                return (string)fileNames[pageId];
            }
            return null;
        }

        /// <summary>The page ids by file name, the names lower-cased when lowerCase is set.</summary>
        public static sPO.LPv<string, Guid> CTds(object document, bool lowerCase)
        {
            sPO.LPv<string, Guid> lookup = new sPO.LPv<string, Guid>();
            HashSet<string> usedNames = new HashSet<string>();
            Hashtable fileNames = new Hashtable();
            foreach (iFk.TreeMapNode node in ((VJc.ProjectDocument)document).Sitemap.Tree.Children)
            {
                CollectPageNames(document, node, usedNames, fileNames, lookup, lowerCase);
            }
            return lookup;
        }

        /// <summary>
        /// Walks the sitemap depth-first. The lookup keeps only the first page id for each name,
        /// so a name that collides only after lower-casing maps to the earlier page.
        /// </summary>
        private static void CollectPageNames(object document, iFk.TreeMapNode node, HashSet<string> usedNames, Hashtable fileNames, sPO.LPv<string, Guid> lookup, bool lowerCase)
        {
            Guid pageId = ((VJc.ProjectDocument)document).Sitemap.SCay(node);
            if (((VJc.ProjectDocument)document).Wm04(pageId) != null)
            {
                string name = GetPageFileName(document, pageId, usedNames, fileNames);
                if (lowerCase)
                {
                    name = name.ToLowerInvariant();
                }
                if (!lookup.ContainsKey(name))
                {
                    lookup.Add(name, pageId);
                }
            }
            if (Wgh.zgc.tTqa<iFk.TreeMapNode>(node.Children))
            {
                foreach (iFk.TreeMapNode child in node.Children)
                {
                    CollectPageNames(document, child, usedNames, fileNames, lookup, lowerCase);
                }
            }
        }

        /// <summary>
        /// The file name is made from the first 50 characters of the title. On a clash that ignores
        /// case, or when it equals the reserved name, a counter suffix from 1 to 9999 is tried; if
        /// all are taken, the last candidate is returned even though it is used.
        /// </summary>
        private static string GetUniqueName(HashSet<string> usedNames, object title, Guid pageId)
        {
            string name = global::HtmlExport.HtmlTextFormatter.ToFileName(global::MelsaVan.StringExtensions.First(title, 50));
            if (!usedNames.Contains(name.ToLowerInvariant()) && !name.Equals(wxDc.FxDB.bJku(72234), StringComparison.InvariantCultureIgnoreCase))
            {
                return name;
            }
            string candidate = "";
            for (int i = 1; i < 10000; i++)
            {
                candidate = name + wxDc.FxDB.bJku(68758) + i.ToString();
                if (!usedNames.Contains(candidate.ToLowerInvariant()))
                {
                    return candidate;
                }
            }
            return candidate;
        }

        /// <summary>
        /// Caches the name per page id in fileNames and records it lower-cased in usedNames, so
        /// later pages avoid it. The first page to ask for a name keeps it.
        /// </summary>
        private static string GetPageFileName(object document, Guid pageId, HashSet<string> usedNames, Hashtable fileNames)
        {
            string name = (string)fileNames[pageId];
            if (name == null)
            {
                string title = ((VJc.ProjectDocument)document).Wm04(pageId).rmhH();
                name = GetUniqueName(usedNames, title, pageId);
                usedNames.Add(name.ToLowerInvariant());
                fileNames[pageId] = name;
            }
            return name;
        }
    }
}
