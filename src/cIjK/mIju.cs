/*
 * Generates an HTML prototype into the solution's output directory. It copies the resource folder
 * and scripts, writes one shared document-data script, and then, for each selected page, writes an
 * HTML file, numbered CSS chunk files and a per-page data script. The shared stylesheet is written
 * after the pages. Generate drives a full run: it raises weak events in a fixed order and checks
 * the cancelled flag after most of them, so any handler can stop the run by calling KIbC(true).
 * The HtmlOutputGenerator held in context carries the shared state every writer relies on,
 * including the page-id-to-file-name table, resource paths and style state, so CreateContext must
 * run before any writer. Static helpers assign unique page file names from the sitemap, split CSS
 * into chunk files and concatenate script files.
 */
namespace cIjK
{
    using System;
    using System.Collections;
    using System.Collections.Generic;
    using System.Diagnostics;
    using System.IO;
    using System.Text;
    using System.Threading.Tasks;
    using Quaratia.DocumentModel.Objects;
    using Quaratia.DocumentModel.SpecGen;
    using Quaratia.GarbageCollection;
    using Quaratia.Platform;
    using bVak;
    using byyy;
    using c17M;
    using cOam;
    using COnD;
    using D1Fz;
    using dIDy;
    using eAhI;
    using eI6b;
    using eOKA;
    using hIje;
    using iygO;
    using Jymw;
    using OutputGeneration;
    using mIKp;
    using MV8j;
    using MyfS;
    using MasterEvents;
    using NOWU;
    using OOzw;
    using oyUQ;
    using pIyO;
    using pA5n = global::Geometry.Rect;
    using qyUr;
    using rVaK;
    using ryfv;
    using SOPd;
    using uODH;
    using uOlo;
    using UO8i;
    using UVpG;
    using vAUD;
    using VVJB;
    using PackageErrors;
    using YVS5;
    using PackageAggregates;
    using zVPW;

    public class mIju
    {
        /// <summary>
        /// Source of every setting, of the document and of the output directory; it is set once in
        /// the constructor and never reassigned.
        /// </summary>
        private readonly b1Fp solution;

        /// <summary>
        /// Lower-cased page file names already handed out by GetPageFileName during sitemap writing
        /// on this instance, so later pages get distinct names.
        /// </summary>
        private readonly PVPe<string> usedPageNames;

        /// <summary>
        /// Replaced as a whole by CreateContext and null until then, so IIbZ, BIb6 and every writer
        /// need CreateContext to have run first.
        /// </summary>
        private HtmlOutputGenerator context;

        /// <summary>
        /// Cached by ApplyStyleSheet from context.gyXp(); WritePageHtml reads it when it chooses
        /// the text passed to Oyuc.
        /// </summary>
        private bool styleSheetFlag;

        /// <summary>
        /// Set by GeneratePage just before the page-starting event is raised, so handlers can read
        /// the page's file name through sIba.
        /// </summary>
        private string currentPageName;

        /// <summary>
        /// Set by event handlers through KIbC; Generate and GeneratePage check it after raising
        /// events and stop when it is true.
        /// </summary>
        private bool cancelled;

        /// <summary>
        /// When true, pages reference the combined base and page script files, and FIbY called with
        /// writeStartPage concatenates each script group into one file instead of handling the
        /// files one by one.
        /// </summary>
        public static bool KIiT;

        /// <summary>
        /// Appended to every page's HTML by WritePageHtml after the widget markup.
        /// </summary>
        private static string extraPageScript;

        /// <summary>
        /// Added one by one to each page by AddPageScripts when KIiT is false; when KIiT and
        /// writeStartPage are both true, FIbY concatenates them into one file.
        /// </summary>
        private static readonly string[] baseScriptFiles;

        private static readonly string[] pageScriptFiles;

        /// <summary>
        /// Referenced individually in the start page when KIiT is false; when KIiT and
        /// writeStartPage are both true they are concatenated into one file that the start page
        /// references.
        /// </summary>
        private static readonly string[] startScriptFiles;

        /// <summary>
        /// Written as a name array into the document data by WritePluginScripts, and concatenated
        /// by FIbY when KIiT and writeStartPage are both true.
        /// </summary>
        private static readonly string[] pluginScriptFiles;

        private static readonly string[] extraScriptNames;

        /// <summary>
        /// Each event has an add method, a remove method and a protected raise method. Generate
        /// raises them in this order: starting, preparing, resources copied, page starting (once
        /// per page, from GeneratePage), pages written and finishing.
        /// </summary>
        private readonly SimpleWeakEvent startingHandlers;

        private readonly SimpleWeakEvent preparingHandlers;

        private readonly SimpleWeakEvent pagesWrittenHandlers;

        private readonly SimpleWeakEvent pageStartingHandlers;

        private readonly SimpleWeakEvent resourcesCopiedHandlers;

        private readonly SimpleWeakEvent finishingHandlers;

        /// <summary>
        /// Null means errors are not being collected, so page exceptions propagate. SetErrors is
        /// the only method that assigns it.
        /// </summary>
        private List<PackageException> errors;

        /// <summary>
        /// Shared by the parallel OptimizeImage calls, so every append takes a lock on this
        /// builder.
        /// </summary>
        private readonly StringBuilder optimizeLog;

        /// <summary>
        /// Every generated path is built under this directory.
        /// </summary>
        private string OutputDirectory()
        {
            return this.solution.v1sB();
        }

        /// <summary>
        /// Keys are page Guids and values are the page file names without extension; the writers
        /// cast the values to string. It is filled while the sitemap is written.
        /// </summary>
        public Hashtable IIbZ()
        {
            return this.context.Ids;
        }

        private bool HasStyleSheetFlag()
        {
            return this.styleSheetFlag;
        }

        private void SetStyleSheetFlag(bool value)
        {
            this.styleSheetFlag = value;
        }

        public string sIba()
        {
            return this.currentPageName;
        }

        private void SetCurrentPageName(string value)
        {
            this.currentPageName = value;
        }

        public bool mIbD()
        {
            return this.cancelled;
        }

        public void KIbC(bool value)
        {
            this.cancelled = value;
        }

        public mIju(b1Fp solution)
        {
            this.usedPageNames = new PVPe<string>();
            this.startingHandlers = new SimpleWeakEvent();
            this.preparingHandlers = new SimpleWeakEvent();
            this.pagesWrittenHandlers = new SimpleWeakEvent();
            this.pageStartingHandlers = new SimpleWeakEvent();
            this.resourcesCopiedHandlers = new SimpleWeakEvent();
            this.finishingHandlers = new SimpleWeakEvent();
            this.optimizeLog = new StringBuilder();
            this.solution = solution;
        }

        public void XIb8(EventHandler value)
        {
            this.startingHandlers.Add(value, true);
        }

        public void BIbJ(EventHandler value)
        {
            this.startingHandlers.Remove(value);
        }

        protected void LIjl(EventArgs e)
        {
            this.startingHandlers.Raise(this, e);
        }

        public void UIbp(EventHandler value)
        {
            this.preparingHandlers.Add(value, true);
        }

        public void PIbz(EventHandler value)
        {
            this.preparingHandlers.Remove(value);
        }

        protected void MIja(EventArgs e)
        {
            this.preparingHandlers.Raise(this, e);
        }

        public void TIir(EventHandler value)
        {
            this.pagesWrittenHandlers.Add(value, true);
        }

        public void KIig(EventHandler value)
        {
            this.pagesWrittenHandlers.Remove(value);
        }

        protected void oIjk(EventArgs e)
        {
            this.pagesWrittenHandlers.Raise(this, e);
        }

        public void QIic(EventHandler value)
        {
            this.pageStartingHandlers.Add(value, true);
        }

        public void VIiV(EventHandler value)
        {
            this.pageStartingHandlers.Remove(value);
        }

        protected void LIj7(EventArgs e)
        {
            this.pageStartingHandlers.Raise(this, e);
        }

        public void VIiy(EventHandler value)
        {
            this.resourcesCopiedHandlers.Add(value, true);
        }

        public void IIi1(EventHandler value)
        {
            this.resourcesCopiedHandlers.Remove(value);
        }

        protected void oIjD(EventArgs e)
        {
            this.resourcesCopiedHandlers.Raise(this, e);
        }

        public void HIiO(EventHandler value)
        {
            this.finishingHandlers.Add(value, true);
        }

        public void TIiA(EventHandler value)
        {
            this.finishingHandlers.Remove(value);
        }

        protected void mIjC(EventArgs e)
        {
            this.finishingHandlers.Raise(this, e);
        }

        /// <summary>
        /// Counts the entries in the id table, so the context must exist.
        /// </summary>
        public int BIb6()
        {
            return this.IIbZ().Count;
        }

        private bool IsCollectingErrors()
        {
            return (object)this.errors != null;
        }

        /// <summary>
        /// Returns null when a collection is already active or debug Switch9 is set, and C# allows
        /// using(null), so the caller's block then runs without a new collection. Otherwise it
        /// hands SetErrors and a fresh list to dVSP.lVSp; that is the only route shown by which
        /// errors becomes non-null.
        /// </summary>
        private IDisposable BeginErrorCollection()
        {
            if (this.IsCollectingErrors() || DebugTools.DebugSettings.Switch9)
            {
                return null;
            }
            return dVSP.lVSp<List<PackageException>>(new tVal<List<PackageException>>(this.SetErrors), null, new List<PackageException>());
        }

        /// <summary>
        /// Returns null unless the jV7v check on the collected list passes; Cancel and Finish
        /// accept the null report as it is.
        /// </summary>
        private PackageAggregateException CreateErrorReport()
        {
            if (eVaz.mVap.jV7v<PackageException>(this.errors))
            {
                return new PackageAggregateException(lLQ0.ELQe.ULf1(269056), (IEnumerable<PackageException>)this.errors);
            }
            return null;
        }

        /// <summary>
        /// Runs a full generation. It raises events, builds a new context, applies the stylesheet,
        /// writes resources and document data, generates pages inside an error-collection scope,
        /// writes the stylesheet and opens the start page in a browser. The result is Cancel or
        /// Finish, carrying the aggregate of any collected errors.
        /// </summary>
        public RIjn Generate(IymE file, PVPe<Guid> pageIdsToGenerate = null, Dictionary<string, string> googleFonts = null, List<string> sketchFonts = null)
        {
            LIjl(EventArgs.Empty);
            if (mIbD())
            {
                // Nothing has been written or collected yet, so the cancel result carries no
                // report.
                return RIjn.Cancel(null);
            }
            MIja(EventArgs.Empty);
            if (mIbD())
            {
                return RIjn.Cancel(null);
            }
            // ApplyStyleSheet and WritePrototypeResources both use the new context, so this order
            // is required.
            CreateContext();
            ApplyStyleSheet(file.gyor().StyleSheet);
            WritePrototypeResources(file.gyor());
            // The id table was filled by the sitemap pass inside WritePrototypeResources. When no
            // page received this file name, the start page file, the same name FIbY reads as its
            // template, is copied to a second name, overwriting any earlier copy.
            if (!IIbZ().ContainsValue(lLQ0.ELQe.ULf1(71110)))
            {
                File.Copy(Path.Combine(OutputDirectory(), lLQ0.ELQe.ULf1(70114)), Path.Combine(OutputDirectory(), lLQ0.ELQe.ULf1(269106)), true);
            }
            oIjD(EventArgs.Empty);
            using (BeginErrorCollection())
            {
                // The argument is true only when no error collection is active, that is, when page
                // exceptions will propagate.
                using (file.tyhq(!IsCollectingErrors()))
                {
                    // False comes only from a page-starting handler cancelling, and errors from
                    // pages already done are still reported.
                    if (!GeneratePages(file, pageIdsToGenerate, googleFonts, sketchFonts))
                    {
                        return RIjn.Cancel(CreateErrorReport());
                    }
                    // Errors that the file itself reports are merged only while collecting;
                    // otherwise they are not added to any report.
                    IReadOnlyList<PackageException> fileErrors = file.DyhL();
                    if (eVaz.mVap.jV7v<PackageException>(fileErrors) && IsCollectingErrors())
                    {
                        errors.AddRange((IEnumerable<PackageException>)fileErrors);
                    }
                }
                // The shared stylesheet is written once, after every page has been generated.
                WriteStyleSheet(file.gyor().StyleSheet);
                oIjk(EventArgs.Empty);
                if (mIbD())
                {
                    return RIjn.Cancel(CreateErrorReport());
                }
                mIjC(EventArgs.Empty);
                if (mIbD())
                {
                    return RIjn.Cancel(CreateErrorReport());
                }
                // The start page name is the default; in debug runs the prototype view option can
                // select one of two other start files.
                string text = lLQ0.ELQe.ULf1(70114);
                if (DebugTools.DebugSettings.RunDebug)
                {
                    switch (yUsD.YUs7.nUHj())
                    {
                        case PrototypeViewOptions.PagesOpen:
                            text = lLQ0.ELQe.ULf1(269130);
                            break;
                        case PrototypeViewOptions.PlayerMinimized:
                            text = lLQ0.ELQe.ULf1(269176);
                            break;
                    }
                }
                string text2 = Path.Combine(OutputDirectory(), text);
                // A failure to open the browser is logged and shown to the user but does not
                // change the result, which is still Finish.
                try
                {
                    string item = B12G.C123.O127().JLpv(text2);
                    Browser browser = (!DebugTools.DebugSettings.RunDebug) ? yUsD.YUs7.SUHB() : yUsD.YUs7.VUH9();
                    B12G.C123.O127().WL2d(item, browser);
                }
                catch (Exception ex)
                {
                    global::Logging.Logger.cVzH(ex);
                    B12G.C123.u12S(AIVB.sIVi.CIVm(lLQ0.ELQe.ULf1(269208), new object[] { text2 }));
                }
                return RIjn.Finish(CreateErrorReport());
            }
        }

        /// <summary>
        /// Writes the shared document-data script. A prefix comes first, then one object holding
        /// configuration, sitemap, plugin script names, extra script names, global variables and
        /// styles, then a suffix. WriteConfiguration calls GenerateIdDictionary and WriteSitemap
        /// assigns page file names, so running this fills the id table that later steps read.
        /// </summary>
        private void WriteDocumentData(DesignDocument document)
        {
            StreamWriter value = CreateWriter(FileHelpers.FileUtils.CombineUrl(new string[] { OutputDirectory(), lLQ0.ELQe.ULf1(269414) }));
            value.Write(lLQ0.ELQe.ULf1(269450));
            nVp3 jsWriter = nVp3.Create(value);
            using (jsWriter.aVpW())
            {
                jsWriter.vLDT(lLQ0.ELQe.ULf1(269494), false);
                WriteConfiguration(jsWriter, document);
                jsWriter.vLDT(lLQ0.ELQe.ULf1(269524), false);
                WriteSitemap(jsWriter);
                jsWriter.vLDT(lLQ0.ELQe.ULf1(269542), false);
                WritePluginScripts(jsWriter);
                jsWriter.vLDT(lLQ0.ELQe.ULf1(269570), false);
                WriteExtraScripts(jsWriter);
                jsWriter.vLDT(lLQ0.ELQe.ULf1(269600), false);
                using (jsWriter.aVpW())
                {
                    // Variable names are written lower-cased, each with its value from yOW9.
                    foreach (GOW1 current in document.GlobalVariableSet.mOWe())
                    {
                        jsWriter.DVp7(current.Name.ToLower(), current.yOW9(), false, false);
                    }
                }
                jsWriter.vLDT(lLQ0.ELQe.ULf1(269634), false);
                WriteStyles(document, jsWriter);
            }
            jsWriter.Finish();
            value.Write(lLQ0.ELQe.ULf1(269658));
            value.Close();
        }

        /// <summary>
        /// Writes the default style, then every named style keyed by context.StyleId, then the NAAL
        /// Guid-to-Guid pairs as a map.
        /// </summary>
        private void WriteStyles(DesignDocument document, nVp3 jsWriter)
        {
            using (jsWriter.aVpW())
            {
                LAU7 styleSheet = document.StyleSheet;
                jsWriter.vLDT(lLQ0.ELQe.ULf1(269666), false);
                yIS3.XISY.kISW(styleSheet.DefaultStyle, jsWriter, context, yIS3.XISY.IIKO, true, null);
                jsWriter.vLDT(lLQ0.ELQe.ULf1(269694), false);
                using (jsWriter.aVpW())
                {
                    foreach (zO8b style in styleSheet.zAAI())
                    {
                        jsWriter.vLDT(context.StyleId(style), false);
                        yIS3.XISY.kISW(style, jsWriter, context, yIS3.XISY.IIKO, true, null);
                    }
                }
                jsWriter.vLDT(lLQ0.ELQe.ULf1(269722), false);
                using (jsWriter.aVpW())
                {
                    foreach (KeyValuePair<Guid, Guid> pair in styleSheet.NAAL)
                    {
                        jsWriter.dVp4(pair.Key, pair.Value);
                    }
                }
            }
        }

        /// <summary>
        /// Copies the page ids from V1sm into a list so WriteSitemapNode can test membership while
        /// it recurses from the top-level nodes.
        /// </summary>
        private void WriteSitemap(nVp3 jsWriter)
        {
            using (jsWriter.aVpW())
            {
                jsWriter.vLDT(lLQ0.ELQe.ULf1(269756), false);
                using (jsWriter.tVpX())
                {
                    List<Guid> pageIds = new List<Guid>(solution.V1sm());
                    foreach (NyyI node in solution.V1Hx().Sitemap.Tree.Children)
                    {
                        WriteSitemapNode(jsWriter, node, pageIds);
                    }
                }
            }
        }

        /// <summary>
        /// Writes the solution's flags and values as named properties. GenerateIdDictionary runs
        /// here as a side effect, between properties.
        /// </summary>
        private void WriteConfiguration(nVp3 jsWriter, DOD9 document)
        {
            using (jsWriter.aVpW())
            {
                jsWriter.BVp6(lLQ0.ELQe.ULf1(269778), solution.n1sZ(), false);
                jsWriter.BVp6(lLQ0.ELQe.ULf1(269808), solution.L1sk(), false);
                jsWriter.BVp6(lLQ0.ELQe.ULf1(269846), solution.I1s6(), false);
                jsWriter.BVp6(lLQ0.ELQe.ULf1(269880), solution.R1s2(), false);
                jsWriter.BVp6(lLQ0.ELQe.ULf1(269928), true, false);
                jsWriter.DVp7(lLQ0.ELQe.ULf1(269954), yIS3.XISY.KIKU(u1Hu.c1HS.q1HK(solution.v19x())), false, false);
                jsWriter.BVp6(lLQ0.ELQe.ULf1(269976), solution.e19N(), false);
                jsWriter.BVp6(lLQ0.ELQe.ULf1(270012), solution.E19I(), false);
                jsWriter.BVp6(lLQ0.ELQe.ULf1(270066), solution.T1s4(), false);
                jsWriter.BVp6(lLQ0.ELQe.ULf1(270088), true, false);
                context.GenerateIdDictionary(document.rODt());
                jsWriter.BVp6(lLQ0.ELQe.ULf1(270108), this.solution.LoadFeedbackPlugin, false);
                // The id and the l19Y value are written only when the feedback plugin is on, and
                // the id only when it is non-empty.
                if (this.solution.LoadFeedbackPlugin)
                {
                    if (!string.IsNullOrEmpty(this.solution.PrototypeId))
                    {
                        jsWriter.DVp7(lLQ0.ELQe.ULf1(73272), this.solution.PrototypeId, false, false);
                    }
                    jsWriter.BVp6(lLQ0.ELQe.ULf1(270148), this.solution.l19Y(), false);
                }
            }
        }

        /// <summary>
        /// Writes each plugin script name as an element of one array.
        /// </summary>
        private void WritePluginScripts(nVp3 jsWriter)
        {
            using (jsWriter.tVpX())
            {
                string[] array = pluginScriptFiles;
                for (int num = 0; num < array.Length; num++)
                {
                    string text = array[num];
                    jsWriter.tLDj(text, false);
                }
            }
        }

        /// <summary>
        /// Writes each extra script name as an element of one array.
        /// </summary>
        private void WriteExtraScripts(nVp3 jsWriter)
        {
            using (jsWriter.tVpX())
            {
                string[] array = extraScriptNames;
                for (int num = 0; num < array.Length; num++)
                {
                    string name = array[num];
                    jsWriter.tLDj(name, false);
                }
            }
        }

        /// <summary>
        /// Static entry that casts its object arguments, so arguments of the wrong type throw
        /// InvalidCastException, and then rewrites only the resources.
        /// </summary>
        public static void zIjp(object solution, object file)
        {
            new mIju((b1Fp)solution).RegenerateResources((IymE)file);
        }

        /// <summary>
        /// Builds a fresh context and rewrites the resources and document data without generating
        /// any page HTML.
        /// </summary>
        private void RegenerateResources(IymE file)
        {
            using (file.gyor().nODv(null))
            {
                CreateContext();
                WritePrototypeResources(file.gyor());
            }
        }

        /// <summary>
        /// Static entry for regenerating a single page; d is passed through as GenerateSinglePage's
        /// c.
        /// </summary>
        public static void UIbx(object solution, object file, object page, bool d = false, Dictionary<string, string> googleFonts = null, List<string> sketchFonts = null)
        {
            new mIju((b1Fp)solution).GenerateSinglePage((IymE)file, (IyUx)page, d, googleFonts, sketchFonts);
        }

        /// <summary>
        /// Generates one page outside Generate. No events are raised, no cancellation is checked
        /// and no error collection is set up, so exceptions propagate. It uses the page's own
        /// stylesheet and forwards c to SetOutputFolder. If the page has no file name in the id
        /// table, no page files are written, but the shared stylesheet is still rewritten.
        /// </summary>
        private void GenerateSinglePage(IymE file, IyUx page, bool c, Dictionary<string, string> googleFonts = null, List<string> sketchFonts = null)
        {
            using (B12G.C123.O127().kLp9(GCLevel.Normal))
            {
                using (new dVSP(new dVau(() => uqp8.kqp4.Hqp2(null)), null))
                {
                    using (RepeaterFunctions.WyPt(page.Diagram))
                    {
                        using (page.ByUJ(null))
                        {
                            CreateContext();
                            ApplyStyleSheet(page.rFrX().StyleSheet);
                            WritePrototypeResources(file.gyor());
                            using (page.rFrX().DODY(lyUF.QyUL.AdaptiveViewSet(page)))
                            {
                                context.SetMasterPage(page, solution.X19T());
                                // The file name comes from the id table that
                                // WritePrototypeResources just filled through the sitemap pass.
                                string text = (string)IIbZ()[page.PackageId];
                                if (!string.IsNullOrEmpty(text))
                                {
                                    context.SetOutputFolder(text, c);
                                    WritePageHtml(page.PackageId, page, googleFonts, sketchFonts);
                                    // Page data is written inside the pqpJ scope over the
                                    // solution's global variable set, matching GeneratePage.
                                    using (uqp8.kqp4.pqpJ(solution.rFrX().GlobalVariableSet))
                                    {
                                        WritePageData(page.PackageId, page);
                                    }
                                }
                            }
                            WriteStyleSheet(file.gyor().StyleSheet);
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Generates every page id from V1sm, or only those that also appear in pageIdsToGenerate.
        /// It returns false only when a page-starting handler cancels, which skips image
        /// optimization. A page that throws either rethrows or, while collecting, is recorded as a
        /// PackageException with the page's id and name, and the loop continues.
        /// </summary>
        private bool GeneratePages(IymE file, PVPe<Guid> pageIdsToGenerate, Dictionary<string, string> googleFonts, List<string> sketchFonts)
        {
            using (file.gyor().nODv(null))
            {
                IEnumerable<Guid> pageIds = this.solution.V1sm();
                if (pageIdsToGenerate != null)
                {
                    pageIds = eVaz.mVap.Intersect<Guid>(pageIds, pageIdsToGenerate);
                }
                foreach (Lyff item in eVaz.mVap.DVkI<Lyff>(new FyfZ(file, pageIds)))
                {
                    if (pageIdsToGenerate != null)
                    {
                        // When a subset is requested, resource paths and item ids are cleared
                        // before each page.
                        context.ResourcePaths.Clear();
                        context.ItemIds.Clear();
                    }
                    try
                    {
                        if (!GeneratePage(file, googleFonts, sketchFonts, item))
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
                        PackageException error = new PackageException(lLQ0.ELQe.ULf1(270170), ex);
                        error.PackageId = item.PackageId;
                        error.SetPackageName(item.Nyfe()?.zOal()?.SOlJ());
                        errors.Add(error);
                    }
                }
                // Optimizes the images listed in the context's resource paths once the loop has
                // finished.
                OptimizeImages(eVaz.mVap.hVCN<string>(context.ResourcePaths.Values));
            }
            return true;
        }

        /// <summary>
        /// Generates one page under a GC level that is High when l19Y is set and Medium otherwise.
        /// It takes the page object from the item or builds a new page carrying the item's id. It
        /// returns false only when the page-starting handler cancels; pages without a file name are
        /// skipped and still count as success.
        /// </summary>
        private bool GeneratePage(IymE file, Dictionary<string, string> googleFonts, List<string> sketchFonts, Lyff item)
        {
            GCLevel level = solution.l19Y() ? GCLevel.High : GCLevel.Medium;
            using (B12G.C123.O127().kLp9(level))
            {
                using (new dVSP(new dVau(() => uqp8.kqp4.Hqp2(null)), null))
                {
                    IyUx page = null;
                    if (item.Nyfe() != null)
                    {
                        page = (IyUx)(object)item.Nyfe();
                    }
                    if (page == null)
                    {
                        page = new IyUx((DOD9)file.gyor(), (DOKO)null);
                        page.sOan(item.PackageId);
                    }
                    using (page.rFrX().DODY(lyUF.QyUL.AdaptiveViewSet(page)))
                    {
                        using (RepeaterFunctions.WyPt(page.Diagram))
                        {
                            context.SetMasterPage(page, solution.X19T());
                            string text = (string)IIbZ()[item.PackageId];
                            if (EVXj.StringExtensions.IsNotNullOrEmpty(text))
                            {
                                // The name is set before the event is raised so handlers can read
                                // it through sIba.
                                SetCurrentPageName(text);
                                LIj7(EventArgs.Empty);
                                if (mIbD())
                                {
                                    return false;
                                }
                                context.SetOutputFolder(text, false);
                                WritePageHtml(item.PackageId, page, googleFonts, sketchFonts);
                                using (uqp8.kqp4.pqpJ(solution.rFrX().GlobalVariableSet))
                                {
                                    WritePageData(item.PackageId, page);
                                }
                            }
                        }
                    }
                    // The page object is released once its output is written.
                    page.jyUv();
                    page.Dispose();
                }
            }
            return true;
        }

        /// <summary>
        /// Builds a new HtmlOutputGenerator. When I1s6 or R1s2 is true, its ChangingStyles lists
        /// the names of selected I1sC fields whose HOPn name is non-empty; otherwise the list is
        /// empty. WriteAnnotations uses an empty list to skip its per-item table.
        /// </summary>
        private void CreateContext()
        {
            HtmlOutputGenerator newContext = new HtmlOutputGenerator(this.solution);
            List<string> fields;
            if (!this.solution.I1s6() && !this.solution.R1s2())
            {
                fields = new List<string>();
            }
            else
            {
                fields = eVaz.mVap.lVD1<string>(eVaz.mVap.Select<IOPt, string>(
                    eVaz.mVap.CVkx<IOPt>(this.solution.I1sC(), f => f.Selected && EVXj.StringExtensions.IsNotNullOrEmpty(f.HOPn())),
                    f => f.HOPn()));
            }
            newContext.ChangingStyles = fields;
            this.context = newContext;
        }

        /// <summary>
        /// Creates or truncates the file and returns a UTF-8 writer. On IOException, such as a
        /// locked file, it asks the user through ShowMessage; a true answer rethrows and any other
        /// answer retries, so the loop ends only on success or rethrow.
        /// </summary>
        private static StreamWriter CreateWriter(object path)
        {
            while (true)
            {
                try
                {
                    return new StreamWriter(File.Create((string)path), Encoding.UTF8);
                }
                catch (IOException)
                {
                    if (B12G.C123.ShowMessage(AIVB.sIVi.CIVm(lLQ0.ELQe.ULf1(270216), new object[] { path }), null))
                    {
                        throw;
                    }
                }
            }
        }

        /// <summary>
        /// Adds the page's script references. One script always comes first. In KIiT mode the
        /// combined base and page files that FIbY writes with cIb3 are added; otherwise every base
        /// and page script is added on its own. Both branches then add the document-data script and
        /// this page's data script under RelativeFolder, the same names WriteDocumentData and
        /// WritePageData write.
        /// </summary>
        private void AddPageScripts()
        {
            this.context.RepeaterContext.GyS7(lLQ0.ELQe.ULf1(270938), null);
            if (mIju.KIiT)
            {
                this.context.RepeaterContext.GyS7(lLQ0.ELQe.ULf1(271016), null);
                this.context.RepeaterContext.GyS7(lLQ0.ELQe.ULf1(269414), null);
                this.context.RepeaterContext.GyS7(lLQ0.ELQe.ULf1(271086), null);
                this.context.RepeaterContext.GyS7(FileHelpers.FileUtils.CombineUrl(new string[] { this.context.RelativeFolder, lLQ0.ELQe.ULf1(271158) }), null);
                return;
            }
            eVaz.mVap.OVRL<string>(baseScriptFiles, new Action<string>(this.AddScript));
            eVaz.mVap.OVRL<string>(pageScriptFiles, new Action<string>(this.AddScript));
            this.context.RepeaterContext.GyS7(lLQ0.ELQe.ULf1(269414), null);
            this.context.RepeaterContext.GyS7(FileHelpers.FileUtils.CombineUrl(new string[] { this.context.RelativeFolder, lLQ0.ELQe.ULf1(271158) }), null);
        }

        /// <summary>
        /// Gathers the font URLs for every widget that WyOO(true) yields on the page, using each
        /// widget's typeface-to-CSS-name map.
        /// </summary>
        public PVPe<string> aIby(IyUx page, Dictionary<string, string> googleFonts)
        {
            PVPe<string> pVPe = new PVPe<string>();
            foreach (GOad item in page.WyOO(true))
            {
                if (item is gyUo widget)
                {
                    pVPe.Add((IEnumerable<string>)GetFontUrls(widget.StyleCache.TypefaceToCssName, googleFonts));
                }
            }
            return pVPe;
        }

        /// <summary>
        /// Skips typefaces whose CSS name contains the marker. It looks up the QAoL key in
        /// googleFonts first as it stands and then with a suffix. If the key is null, the
        /// concatenation yields the suffix alone, so only that entry can match.
        /// </summary>
        private static List<string> GetFontUrls(Dictionary<tAhV, string> typefaces, Dictionary<string, string> googleFonts)
        {
            List<string> list = new List<string>();
            foreach (KeyValuePair<tAhV, string> current in typefaces)
            {
                if (current.Value.Contains(lLQ0.ELQe.ULf1(271176)))
                {
                    continue;
                }
                string key = current.Key.QAoL();
                if (key != null && googleFonts.ContainsKey(key))
                {
                    list.Add(googleFonts[key]);
                }
                else if (googleFonts.ContainsKey(key + lLQ0.ELQe.ULf1(44882)))
                {
                    list.Add(googleFonts[key + lLQ0.ELQe.ULf1(44882)]);
                }
            }
            return list;
        }

        /// <summary>
        /// Builds the page HTML through RepeaterContext in this order: title from the escaped page
        /// name, head entries, shared and per-page CSS links, fonts, scripts, body markup for the
        /// page, and the extra page script. It then splits the style output into chunk files and
        /// writes the HTML as name plus extension directly under the output directory.
        /// </summary>
        private void WritePageHtml(Guid pageId, IyUx page, Dictionary<string, string> googleFonts = null, List<string> sketchFonts = null)
        {
            string name = (string)IIbZ()[pageId];
            context.RepeaterContext.eySZ();
            context.RepeaterContext.zySS(false);
            context.RepeaterContext.sySD(fyuM.TextMarkup.Qyus(solution.rFrX().gODS(pageId).SOlJ(), true));
            context.RepeaterContext.JyS6(lLQ0.ELQe.ULf1(271194), null, lLQ0.ELQe.ULf1(271212));
            context.RepeaterContext.JyS6(lLQ0.ELQe.ULf1(271246), null, lLQ0.ELQe.ULf1(271298));
            context.RepeaterContext.NySP(page);
            // Links the shared stylesheet, the file WriteStyleSheet writes, and the page's own CSS
            // file under RelativeFolder.
            context.RepeaterContext.TySC(FileHelpers.FileUtils.CombineUrl(new string[] { zyup.Myu2.tylO, lLQ0.ELQe.ULf1(271326) }));
            context.RepeaterContext.TySC(zyup.Myu2.pylF);
            context.RepeaterContext.TySC(FileHelpers.FileUtils.CombineUrl(new string[] { context.RelativeFolder, lLQ0.ELQe.ULf1(271364) }));
            if (solution.Y196())
            {
                context.RepeaterContext.DyS5(solution.M194());
            }
            if (page != null && googleFonts != null)
            {
                PVPe<string> fonts = aIby(page, googleFonts);
                context.RepeaterContext.jyS4(fonts);
            }
            if (page != null && sketchFonts != null)
            {
                context.RepeaterContext.jyS4(sketchFonts);
            }
            // Script references are added after the font links and before the body markup.
            AddPageScripts();
            context.RepeaterContext.IySK();
            context.RepeaterContext.qySX(lLQ0.ELQe.ULf1(271388));
            context.RepeaterContext.qySX(lLQ0.ELQe.ULf1(271582));
            context.RepeaterContext.qySX(lLQ0.ELQe.ULf1(271734));
            context.RepeaterContext.fySl();
            context.RepeaterContext.CySu();
            context.RepeaterContext.wySa();
            if (page != null)
            {
                context.StyleWriter.Uy0f(page, context);
                string name2 = lLQ0.ELQe.ULf1(271890);
                context.RepeaterContext.nySm(name2, "", null, null, true, null, false, null);
                context.StyleWriter.My0n(name2);
                context.AddImageData(page.QL6A());
                zyup.Myu2.ryK9(page.Diagram, context);
                context.RepeaterContext.aySh();
                zyup.Myu2.eyKr(page, context);
            }
            context.RepeaterContext.GyS7(mIju.extraPageScript, null);
            context.RepeaterContext.NySk();
            // Y19f is used only when o19h is true, Y19f is non-empty, and either the context or
            // the cached stylesheet flag reports gyXp; in every other case the text is empty.
            string text = (!this.solution.o19h() || string.IsNullOrEmpty(this.solution.Y19f()) || (!this.context.gyXp() && !this.HasStyleSheetFlag())) ? "" : this.solution.Y19f();
            // The chunk count goes to Oyuc so the generated HTML can reference each chunk file.
            int num2 = mIju.WriteChunks(this.context.StyleWriter.vy04(), this.context.OutputFolder, lLQ0.ELQe.ULf1(271364));
            using (StreamWriter streamWriter = mIju.CreateWriter(this.OutputDirectory() + lLQ0.ELQe.ULf1(28644) + name + lLQ0.ELQe.ULf1(71096)))
            {
                streamWriter.Write(this.context.RepeaterContext.Oyuc(text, num2, this.context.RelativeFolder));
            }
        }

        /// <summary>
        /// Splits the content, a StringBuilder, into pieces that each end after the 4095th '}'
        /// counted from the piece's start; any remainder becomes a last piece. Each piece is
        /// written to a file named by ryuV(i). For example, 10000 closing braces give pieces with
        /// 4095, 4095 and 1810 braces, so three files. Empty content writes no file and returns 0.
        /// </summary>
        private static int WriteChunks(object content, object directory, object extension)
        {
            List<string> list = new List<string>();
            int start = 0;
            string text = content.ToString();
            int end = mIju.xIbA(text, '}', 4095, 0);
            while (end > -1)
            {
                list.Add(((StringBuilder)content).ToString(start, end - start + 1));
                start = end + 1;
                end = mIju.xIbA(text, '}', 4095, start);
            }
            if (start < text.Length)
            {
                list.Add(((StringBuilder)content).ToString(start, text.Length - start));
            }
            for (int i = 0; i < list.Count; i++)
            {
                using (StreamWriter writer = mIju.CreateWriter(FileHelpers.FileUtils.CombineUrl(new string[] { (string)directory, wySi.sySb.ryuV(i) })))
                {
                    writer.Write(list[i]);
                }
            }
            return list.Count;
        }

        /// <summary>
        /// Returns the index of the occurrence-th match of value at or after startIndex, or -1 when
        /// there are fewer matches. For example, "a}b}c}" with occurrence 2 returns 3. An
        /// occurrence of 0 or less never matches, because the count is 1 before the first
        /// comparison.
        /// </summary>
        public static int xIbA(object text, char value, int occurrence, int startIndex = 0)
        {
            string s = (string)text;
            int num = 0;
            int length = s.Length;
            for (int i = startIndex; i < length; i++)
            {
                if (s[i] != value)
                {
                    continue;
                }
                num++;
                if (num == occurrence)
                {
                    return i;
                }
            }
            return -1;
        }

        /// <summary>
        /// Writes the page data script. It contains the page URL, a timestamp, the default adaptive
        /// view, every adaptive view, a map from view id to state-set id, the global variable
        /// names, reference-image data when present, widget data for the page and its masters, and
        /// the interaction tree.
        /// </summary>
        private void WritePageData(Guid pageId, IyUx page)
        {
            DesignDocument iidi = (DesignDocument)(object)this.solution.rFrX();
            StreamWriter streamWriter = CreateWriter(Path.Combine(context.OutputFolder, lLQ0.ELQe.ULf1(271158)));
            streamWriter.Write(lLQ0.ELQe.ULf1(271902));
            nVp3 jsWriter = nVp3.Create(streamWriter);
            using (jsWriter.aVpW())
            {
                jsWriter.DVp7(lLQ0.ELQe.ULf1(152), IIbZ()[pageId]?.ToString() + lLQ0.ELQe.ULf1(71096), false, false);
                jsWriter.LVpP(lLQ0.ELQe.ULf1(271952), DateTime.Now, false);
                // When syAx is false, a default view with an empty name and the page size is
                // written instead of a computed one.
                if (page.syAx())
                {
                    jsWriter.vLDT(lLQ0.ELQe.ULf1(271984), false);
                    WriteAdaptiveView(page, iidi.DefaultAdaptiveView, context, jsWriter);
                }
                else
                {
                    jsWriter.vLDT(lLQ0.ELQe.ULf1(271984), false);
                    using (jsWriter.aVpW())
                    {
                        jsWriter.DVp7(lLQ0.ELQe.ULf1(52514), "", false, false);
                        jsWriter.vLDT(lLQ0.ELQe.ULf1(13432), false);
                        yIS3.XISY.iISa(page.Size, jsWriter);
                    }
                }
                jsWriter.vLDT(lLQ0.ELQe.ULf1(272026), false);
                using (jsWriter.tVpX())
                {
                    foreach (eOn7 current in lyUF.QyUL.AdaptiveViews(page))
                    {
                        WriteAdaptiveView(page, current, context, jsWriter);
                    }
                }
                jsWriter.vLDT(lLQ0.ELQe.ULf1(272056), false);
                using (jsWriter.aVpW())
                {
                    // UsedNames is cleared so it holds only the state-set ids that WriteViewStyle
                    // records for this page.
                    context.UsedNames.Clear();
                    lyUF.QyUL.yyUT(page, new tVal<eOn7>(view => WriteViewStyle(jsWriter, view)), true, false);
                }
                jsWriter.vLDT(lLQ0.ELQe.ULf1(272080), false);
                IEnumerable<string> source = iidi.GlobalVariableSet.COWX();
                jsWriter.sVpu(eVaz.mVap.Select<string, string>(source, gv => gv));
                // Reference data is written only when the context holds a current reference.
                if (context.CurrentReferenceInfo != null)
                {
                    jsWriter.vLDT(lLQ0.ELQe.ULf1(272102), false);
                    using (jsWriter.aVpW())
                    {
                        jsWriter.DVp7(lLQ0.ELQe.ULf1(272158), context.CurrentReferenceInfo.Path, false, false);
                        jsWriter.MVpR(lLQ0.ELQe.ULf1(79924), context.CurrentReferenceInfo.Data.Width, false);
                        jsWriter.MVpR(lLQ0.ELQe.ULf1(79938), context.CurrentReferenceInfo.Data.Height, false);
                    }
                    jsWriter.vLDT(lLQ0.ELQe.ULf1(272170), false);
                    using (jsWriter.aVpW())
                    {
                        foreach (KeyValuePair<Guid, HtmlOutputGenerator.ReferenceInfo> current2 in context.ReferenceInfos)
                        {
                            jsWriter.vLDT(context.AdaptiveViewId(current2.Key), false);
                            using (jsWriter.aVpW())
                            {
                                jsWriter.DVp7(lLQ0.ELQe.ULf1(272158), context.CurrentReferenceInfo.Path, false, false);
                                jsWriter.MVpR(lLQ0.ELQe.ULf1(79924), context.CurrentReferenceInfo.Data.Width, false);
                                jsWriter.MVpR(lLQ0.ELQe.ULf1(79938), context.CurrentReferenceInfo.Data.Height, false);
                            }
                        }
                    }
                }
                // The dictionary handed to hyxX is read inside its scope after the page's widgets
                // are written. A master whose own document no longer resolves the key is skipped.
                Dictionary<Guid, MasterRootObject> dictionary = new Dictionary<Guid, MasterRootObject>();
                using (page.Diagram.DiagramObjects.hyxX(dictionary))
                {
                    jsWriter.vLDT(lLQ0.ELQe.ULf1(272228), false);
                    WriteWidgetData(pageId, page, jsWriter);
                    jsWriter.vLDT(lLQ0.ELQe.ULf1(272240), false);
                    using (jsWriter.aVpW())
                    {
                        foreach (Guid key in dictionary.Keys)
                        {
                            MasterRootObject master = dictionary[key];
                            if (master.rFrX().gODS(key) != null)
                            {
                                jsWriter.vLDT(key);
                                // Each master's widget data is written with the adaptive view set
                                // of that master's document active.
                                using (master.rFrX().DODY(lyUF.QyUL.AdaptiveViewSet(master)))
                                {
                                    WriteWidgetData(key, master, jsWriter);
                                }
                            }
                        }
                    }
                }
                jsWriter.vLDT(lLQ0.ELQe.ULf1(272258), false);
                // The interaction tree closes the data object's contents.
                WriteInteractionTree(jsWriter);
            }
            jsWriter.Finish();
            streamWriter.Write(lLQ0.ELQe.ULf1(269658));
            streamWriter.Close();
        }

        /// <summary>
        /// A view with a width other than zero is written with width 0.0. A zero-width view takes
        /// its width from the page bounds measured in that view, or from Diagram.Bounds when those
        /// are empty. A negative X shrinks the width by twice its size and moves X to 0; for
        /// example, X=-20 and Width=300 become X=0 and Width=260. Unless the layout is centered,
        /// Right is used instead of Width.
        /// </summary>
        private void WriteAdaptiveView(IyUx page, eOn7 view, HtmlOutputGenerator ctx, nVp3 jsWriter)
        {
            if (view.Size.Width == 0d)
            {
                using (page.ByUJ(view))
                {
                    pA5n bounds = page.Diagram.rICB(false);
                    if (bounds.IsEmpty(false))
                    {
                        bounds = page.Diagram.Bounds;
                    }
                    if (bounds.X < 0.0)
                    {
                        bounds.Width += 2.0 * bounds.X;
                        bounds.X = 0.0;
                    }
                    double width = page.nyOu().AAyS().Value != LayoutAlignment.Center ? bounds.Right : bounds.Width;
                    yIS3.XISY.yISG(view, jsWriter, ctx, true, width);
                    return;
                }
            }
            yIS3.XISY.yISG(view, jsWriter, ctx, true, 0.0);
        }

        /// <summary>
        /// Maps the view's id to the context's state-set id while the view is entered, and records
        /// that id in UsedNames.
        /// </summary>
        private void WriteViewStyle(nVp3 jsWriter, eOn7 view)
        {
            using (context.EnterAdaptiveView(view))
            {
                context.UsedNames.Add(context.StateSetId);
                jsWriter.DVp7(context.AdaptiveViewId(view), context.StateSetId, false, false);
            }
        }

        /// <summary>
        /// Writes annotation data for one widget. Nothing is written when the widget is null or
        /// when n1sZ, I1s6 and R1s2 are all false. It first writes the selected R1sK fields whose
        /// note passes the LIlx check, as escaped name and markup pairs. When ChangingStyles is
        /// non-empty it then writes one row per diagram item, holding special or note fields; items
        /// with no values get no row.
        /// </summary>
        private void WriteAnnotations(nVp3 jsWriter, gyUo widget)
        {
            if (widget == null || (!this.solution.n1sZ() && !this.solution.I1s6() && !this.solution.R1s2()))
            {
                return;
            }
            jsWriter.vLDT(lLQ0.ELQe.ULf1(272284), false);
            using (jsWriter.aVpW())
            {
                foreach (IOPt field in eVaz.mVap.CVkx<IOPt>(this.solution.R1sK(), obj => obj.Selected))
                {
                    string text = field.HOPn();
                    P17A note = widget.Annotation.AIlN(text);
                    if (!QIK2.LIlx(note))
                    {
                        jsWriter.DVp7(fyuM.TextMarkup.Qyus(text, true), fyuM.TextMarkup.DocumentToMarkup(note, this.context, VOPp.oOP2.xO57(QIK2.gIlv), false, false), false, false);
                    }
                }
            }
            if (this.context.ChangingStyles.Count <= 0)
            {
                return;
            }
            jsWriter.vLDT(lLQ0.ELQe.ULf1(272298), false);
            using (jsWriter.tVpX())
            {
                foreach (QIK2 item in widget.Diagram.LLCS())
                {
                    List<ValueTypes.ValuePair<string, string>> values = new List<ValueTypes.ValuePair<string, string>>();
                    foreach (string fieldName in this.context.ChangingStyles)
                    {
                        // Each field name resolves to Interactions, WidgetText or, by default, a
                        // plain note field name.
                        switch (dybB.kybi.UybY(fieldName))
                        {
                            case AnnotationTableSpecialField.Interactions:
                                AddInteractions(item, values);
                                break;
                            case AnnotationTableSpecialField.WidgetText:
                                AddWidgetText(item, values);
                                break;
                            default:
                                AddNote(item, values, fieldName);
                                break;
                        }
                    }
                    if (eVaz.mVap.owv((object)values))
                    {
                        continue;
                    }
                    using (jsWriter.aVpW())
                    {
                        jsWriter.DVp7(lLQ0.ELQe.ULf1(272324), widget.Diagram.tLCX().YIl5(item), false, false);
                        AygU state = item.QIlL();
                        // The owner id and state text are filled only when the item has a state;
                        // otherwise they are empty strings.
                        jsWriter.DVp7(lLQ0.ELQe.ULf1(272332), state != null ? item.OwnerId.ToString(lLQ0.ELQe.ULf1(48948)) : "", false, false);
                        jsWriter.DVp7(lLQ0.ELQe.ULf1(220412), state != null ? state.pygT() : "", false, false);
                        foreach (ValueTypes.ValuePair<string, string> value in values)
                        {
                            jsWriter.DVp7(value.First, value.Second, false, false);
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Adds an escaped label and text pair only when the static-fields check passes, the item's
        /// state resolves and its interaction text is non-empty.
        /// </summary>
        private void AddInteractions(QIK2 item, List<ValueTypes.ValuePair<string, string>> values)
        {
            if (global::Quaratia.Platform.PlatformEnumExtensions.Ix(item.StaticFields))
            {
                FI6j state = item.QIlL()?.fygi(null);
                if (state != null)
                {
                    string text = state.QL6A().JyV3();
                    if (!EVXj.StringExtensions.IsNullOrEmpty(text))
                    {
                        values.Add(new ValueTypes.ValuePair<string, string>(fyuM.TextMarkup.Qyus(dybB.kybi.Cyb3(AnnotationTableSpecialField.Interactions), true), fyuM.TextMarkup.Qyus(text, true)));
                    }
                }
            }
        }

        /// <summary>
        /// Adds an escaped label and text pair only when the static-fields Text check passes, the
        /// item's state resolves and that state's text is non-empty.
        /// </summary>
        private void AddWidgetText(QIK2 item, List<ValueTypes.ValuePair<string, string>> values)
        {
            if (global::Quaratia.Platform.PlatformEnumExtensions.Text(item.StaticFields))
            {
                FI6j state = item.QIlL()?.fygi(null);
                if (state != null)
                {
                    string text = state.Text;
                    if (!EVXj.StringExtensions.IsNullOrEmpty(text))
                    {
                        values.Add(new ValueTypes.ValuePair<string, string>(fyuM.TextMarkup.Qyus(dybB.kybi.Cyb3(AnnotationTableSpecialField.WidgetText), true), fyuM.TextMarkup.Qyus(text, true)));
                    }
                }
            }
        }

        /// <summary>
        /// Adds the escaped field name and the note converted to markup, only when the note exists
        /// and its text is non-empty.
        /// </summary>
        private void AddNote(QIK2 item, List<ValueTypes.ValuePair<string, string>> values, string fieldName)
        {
            P17A note = item.AIlN(fieldName);
            if (note != null && !EVXj.StringExtensions.IsNullOrEmpty(note.Text))
            {
                string text = fyuM.TextMarkup.DocumentToMarkup(note, context, VOPp.oOP2.xO57(QIK2.gIlv), false, false);
                values.Add(new ValueTypes.ValuePair<string, string>(fyuM.TextMarkup.Qyus(fieldName, true), text));
            }
        }

        /// <summary>
        /// Writes one widget object whose id always comes first; a null widget yields an object
        /// holding only the id. Otherwise it writes type, name, annotations and style. A
        /// MasterRootObject gets an array of its adaptive views, and any other widget gets a map of
        /// its styles keyed by view id. Interactions and nested diagram objects follow.
        /// </summary>
        private void WriteWidgetData(Guid id, gyUo widget, nVp3 jsWriter)
        {
            using (jsWriter.aVpW())
            {
                jsWriter.DVp7(lLQ0.ELQe.ULf1(272350), id.ToString(lLQ0.ELQe.ULf1(48948)), false, false);
                if (widget == null)
                {
                    return;
                }
                jsWriter.DVp7(lLQ0.ELQe.ULf1(220278), widget.TypeName, false, false);
                jsWriter.DVp7(lLQ0.ELQe.ULf1(52514), widget.Name, false, false);
                WriteAnnotations(jsWriter, widget);
                jsWriter.vLDT(lLQ0.ELQe.ULf1(272372), false);
                yIS3.XISY.xISS(widget.nyOu(), jsWriter, context, gOzE.nOzl);
                if ((object)widget is MasterRootObject master)
                {
                    jsWriter.vLDT(lLQ0.ELQe.ULf1(272026), false);
                    using (jsWriter.tVpX())
                    {
                        foreach (eOn7 view in lyUF.QyUL.AdaptiveViews(master))
                        {
                            yIS3.XISY.yISG(view, jsWriter, context, false, 0.0);
                        }
                    }
                }
                else
                {
                    jsWriter.vLDT(lLQ0.ELQe.ULf1(272386), false);
                    using (jsWriter.aVpW())
                    {
                        foreach (KeyValuePair<Guid, gOzE> current in widget.PyOP())
                        {
                            jsWriter.vLDT(context.AdaptiveViewId(current.Key), false);
                            yIS3.XISY.kISW(current.Value, jsWriter, context, null, false, null);
                        }
                    }
                }
                jsWriter.vLDT(lLQ0.ELQe.ULf1(272418), false);
                yIS3.XISY.aIS5(widget.QL6A(), jsWriter, context);
                jsWriter.vLDT(lLQ0.ELQe.ULf1(272450), false);
                using (jsWriter.aVpW())
                {
                    yIS3.XISY.pISe(widget.Diagram.DiagramObjects, jsWriter, context, true);
                }
            }
        }

        /// <summary>
        /// Returns true only when path is exactly one element longer than parent and starts with
        /// it. For example, [A,B] against [A,B,C] is true and [A] against [A,B,C] is false; an
        /// empty parent matches any path of length 1.
        /// </summary>
        private static bool IsChildPath(IList<Guid> parent, IList<Guid> path)
        {
            if (parent.Count != path.Count - 1)
            {
                return false;
            }
            for (int i = 0; i < parent.Count; i++)
            {
                if (parent[i] != path[i])
                {
                    return false;
                }
            }
            return true;
        }

        /// <summary>
        /// Collects the ids left in each path once the qVCM step drops one element from the vVRd
        /// sequence. WriteInteractionTree uses the set to tell whether a path's last id is an inner
        /// node of some other path.
        /// </summary>
        private PVPe<Guid> GetParentIds(IEnumerable<List<Guid>> paths)
        {
            return new PVPe<Guid>(eVaz.mVap.mVkR<List<Guid>, Guid>(paths, list => eVaz.mVap.qVCM<Guid>(eVaz.mVap.vVRd<Guid>(list), 1), false));
        }

        /// <summary>
        /// Writes the available paths from GetPossibleAvailablePaths as nested objects keyed by
        /// Guid, in the order that call returns them. openPath tracks the objects currently left
        /// open. A path one step below openPath whose last id is no one's parent is written as a
        /// closed leaf. Any other path closes levels back to the common prefix and opens each
        /// remaining level with the label. For example, [A] then [A,C], where A is a parent, opens
        /// A and writes C as a leaf inside it.
        /// </summary>
        private void WriteInteractionTree(nVp3 jsWriter)
        {
            jsWriter.cLDi();
            List<ValueTypes.ValuePair<List<Guid>, string>> list = eVaz.mVap.lVD1<ValueTypes.ValuePair<List<Guid>, string>>(this.context.GetPossibleAvailablePaths());
            PVPe<Guid> parentIds = this.GetParentIds(eVaz.mVap.Select<ValueTypes.ValuePair<List<Guid>, string>, List<Guid>>(list, x => x.First));
            List<Guid> openPath = new List<Guid>();
            foreach (ValueTypes.ValuePair<List<Guid>, string> current in list)
            {
                List<Guid> path = current.First;
                if (IsChildPath(openPath, path) && !parentIds.Contains(path[path.Count - 1]))
                {
                    jsWriter.vLDT(path[path.Count - 1]);
                    using (jsWriter.aVpW())
                    {
                        jsWriter.DVp7(lLQ0.ELQe.ULf1(272468), current.Second, false, false);
                    }
                    continue;
                }
                int common = 0;
                int limit = Math.Min(openPath.Count, path.Count - 1);
                while (common < limit && openPath[common] == path[common])
                {
                    common++;
                }
                int toClose = openPath.Count - common;
                for (int i = 0; i < toClose; i++)
                {
                    jsWriter.uLDB();
                }
                for (int level = common; level < path.Count; level++)
                {
                    jsWriter.vLDT(path[level]);
                    jsWriter.cLDi();
                    jsWriter.DVp7(lLQ0.ELQe.ULf1(272468), current.Second, false, false);
                }
                openPath = path;
            }
            // Closes every level still open, then the root object opened at the start.
            for (int i = 0; i < openPath.Count; i++)
            {
                jsWriter.uLDB();
            }
            jsWriter.uLDB();
        }

        /// <summary>
        /// Creates the three output folders, writes the document data, which also fills the id
        /// table, and then copies the resource folder without a start page. An IOException from the
        /// copy is rethrown as an Exception that names the output directory and carries the inner
        /// message.
        /// </summary>
        private void WritePrototypeResources(DesignDocument document)
        {
            Directory.CreateDirectory(FileHelpers.FileUtils.CombineUrl(new string[] { OutputDirectory(), lLQ0.ELQe.ULf1(272488) }));
            Directory.CreateDirectory(FileHelpers.FileUtils.CombineUrl(new string[] { OutputDirectory(), zyup.Myu2.tylM }));
            Directory.CreateDirectory(FileHelpers.FileUtils.CombineUrl(new string[] { OutputDirectory(), lLQ0.ELQe.ULf1(272500) }));
            WriteDocumentData(document);
            try
            {
                FIbY(b1Fp.p1sU(), OutputDirectory(), false);
            }
            catch (IOException value)
            {
                Exception inner = B12G.C123.O127().zLp3(value);
                throw new Exception(lLQ0.ELQe.ULf1(272516) + OutputDirectory() + lLQ0.ELQe.ULf1(12774) + inner.Message, inner);
            }
        }

        /// <summary>
        /// Copies the resource folder to the target. With KIiT and writeStartPage both true, it
        /// matches the individual script files with a predicate, writes each script group as one
        /// concatenated file, and references the combined start and plugin files. Otherwise it
        /// copies everything and, unless KIiT is set, references each start script on its own. Only
        /// when writeStartPage is true is the start page rebuilt from the source template with the
        /// two placeholders replaced.
        /// </summary>
        public static void FIbY(object sourceDirectory, object targetDirectory, bool writeStartPage)
        {
            string sourcePrototypeResDir = (string)sourceDirectory;
            wySi.sySb preStartHtml = new wySi.sySb();
            wySi.sySb postStartHtml = new wySi.sySb();
            preStartHtml.hySJ(xIFu.xIFS.cIsQ?.ToString() ?? "", Array.Empty<object>());
            preStartHtml.GyS7(lLQ0.ELQe.ULf1(270938), null);
            if (KIiT && writeStartPage)
            {
                List<string> baseScripts = eVaz.mVap.lVD1<string>(eVaz.mVap.Select<string, string>(baseScriptFiles, js => new FileInfo(Path.Combine(sourcePrototypeResDir, js)).FullName));
                List<string> pageScripts = eVaz.mVap.lVD1<string>(eVaz.mVap.Select<string, string>(pageScriptFiles, js => new FileInfo(Path.Combine(sourcePrototypeResDir, js)).FullName));
                List<string> startScripts = eVaz.mVap.lVD1<string>(eVaz.mVap.Select<string, string>(startScriptFiles, js => new FileInfo(Path.Combine(sourcePrototypeResDir, js)).FullName));
                List<string> pluginScripts = eVaz.mVap.lVD1<string>(eVaz.mVap.Select<string, string>(pluginScriptFiles, js => new FileInfo(Path.Combine(sourcePrototypeResDir, js)).FullName));
                IEnumerable<string> allJsSourcePaths = eVaz.mVap.IV74<string>(eVaz.mVap.IV74<string>(eVaz.mVap.IV74<string>(baseScripts, pageScripts), pluginScripts), pluginScripts);
                FileHelpers.FileUtils.CopyDirectory(sourcePrototypeResDir, targetDirectory, new Predicate<FileSystemInfo>(fInfo => eVaz.mVap.IVRU<string>(allJsSourcePaths, fInfo.FullName)));
                // This file is copied explicitly, overwriting any copy in the target.
                File.Copy(Path.Combine(sourcePrototypeResDir, lLQ0.ELQe.ULf1(272594)), Path.Combine((string)targetDirectory, lLQ0.ELQe.ULf1(272594)), true);
                cIb3(baseScripts, Path.Combine((string)targetDirectory, lLQ0.ELQe.ULf1(271016)));
                cIb3(pageScripts, Path.Combine((string)targetDirectory, lLQ0.ELQe.ULf1(271086)));
                cIb3(startScripts, Path.Combine((string)targetDirectory, lLQ0.ELQe.ULf1(272666)));
                cIb3(pluginScripts, Path.Combine((string)targetDirectory, lLQ0.ELQe.ULf1(272728)));
                preStartHtml.GyS7(lLQ0.ELQe.ULf1(272666), null);
                postStartHtml.GyS7(lLQ0.ELQe.ULf1(272728), null);
            }
            else
            {
                FileHelpers.FileUtils.CopyDirectory(sourcePrototypeResDir, targetDirectory, null);
                if (!KIiT)
                {
                    eVaz.mVap.OVRL<string>(startScriptFiles, js => preStartHtml.GyS7(js, null));
                }
            }
            // Callers such as WritePrototypeResources pass false, so only the copy happens.
            if (!writeStartPage)
            {
                return;
            }
            string html;
            using (StreamReader reader = new StreamReader(Path.Combine(sourcePrototypeResDir, lLQ0.ELQe.ULf1(70114))))
            {
                html = reader.ReadToEnd();
                html = html.Replace(lLQ0.ELQe.ULf1(272792), preStartHtml.fyuI().ToString()).Replace(lLQ0.ELQe.ULf1(272838), postStartHtml.fyuI().ToString());
            }
            using (StreamWriter writer = new StreamWriter(Path.Combine((string)targetDirectory, lLQ0.ELQe.ULf1(70114))))
            {
                writer.Write(html);
            }
        }

        /// <summary>
        /// Creates or truncates the target and writes a header formatted with the current UTC time
        /// and cIsQ. For each source it then writes a separator carrying the file name, followed by
        /// the file's text with newlines normalized. Sources are appended in the order given.
        /// </summary>
        public static void cIb3(IEnumerable<string> sourceFileNames, object targetFileName)
        {
            StreamWriter streamWriter = new StreamWriter(File.Create((string)targetFileName), Encoding.UTF8);
            streamWriter.Write(lLQ0.ELQe.ULf1(272886), DateTime.UtcNow, xIFu.xIFS.cIsQ);
            foreach (string current in sourceFileNames)
            {
                FileInfo fileInfo = new FileInfo(current);
                using (StreamReader streamReader = fileInfo.OpenText())
                {
                    streamWriter.Write(lLQ0.ELQe.ULf1(272942), fileInfo.Name);
                    streamWriter.Write(EVXj.StringExtensions.NormalizeNewLines(streamReader.ReadToEnd()));
                }
            }
            streamWriter.Flush();
            streamWriter.Close();
        }

        /// <summary>
        /// Updates the availability paths first because gyXp, cached here for WritePageHtml, is
        /// read after that update.
        /// </summary>
        private void ApplyStyleSheet(LAU7 styleSheet)
        {
            context.UpdateAvailabilityPaths(styleSheet);
            SetStyleSheetFlag(context.gyXp());
        }

        /// <summary>
        /// Writes the shared stylesheet under the same name that every page links to.
        /// </summary>
        private void WriteStyleSheet(LAU7 styleSheet)
        {
            using (StreamWriter writer = CreateWriter(FileHelpers.FileUtils.CombineUrl(new string[] { OutputDirectory(), zyup.Myu2.pylF })))
            {
                writer.Write(context.GenerateStyleSheet(styleSheet));
            }
        }

        /// <summary>
        /// Writes one sitemap node and its children. A node whose id is not among the pages to
        /// include is dropped with its whole subtree unless x19e is set. When x19e is set, such a
        /// node writes nothing itself but still reserves its page's file name and recurses. An
        /// included page supplies name, type and short id; a node without a page takes its folder
        /// name and the folder type marker.
        /// </summary>
        private void WriteSitemapNode(nVp3 jsWriter, NyyI node, List<Guid> idsToInclude)
        {
            DesignDocument iidi = this.solution.V1Hx();
            Guid pageId = iidi.Sitemap.EL6G(node);
            mOlh page = iidi.gODS(pageId);
            if (!idsToInclude.Contains(pageId))
            {
                if (!this.solution.x19e())
                {
                    return;
                }
                if (page != null)
                {
                    mIju.GetPageFileName(this.solution.V1Hx(), pageId, this.usedPageNames, this.IIbZ());
                }
                List<NyyI> children = node.Children;
                if (children == null)
                {
                    return;
                }
                children.ForEach(child => WriteSitemapNode(jsWriter, child, idsToInclude));
                return;
            }
            string pageName = "";
            string shortId = "";
            string pageType;
            if (page != null)
            {
                pageName = page.SOlJ();
                pageType = page.zOlz();
                shortId = page.SOl6();
            }
            else
            {
                if (iidi.Sitemap.dy9E(node) is NyIZ.tyIX folder)
                {
                    pageName = folder.Name;
                }
                pageType = lLQ0.ELQe.ULf1(65662);
            }
            // The object's contents are written through a callback. The url is empty for the
            // folder type and otherwise is the reserved file name plus extension. A children array
            // is added only when the node has children.
            jsWriter.nVp0(new dVau(() =>
            {
                jsWriter.DVp7(lLQ0.ELQe.ULf1(52506), shortId, false, false);
                jsWriter.DVp7(lLQ0.ELQe.ULf1(288138), pageName, false, false);
                jsWriter.DVp7(lLQ0.ELQe.ULf1(220278), pageType, false, false);
                string url = pageType != lLQ0.ELQe.ULf1(65662)
                    ? mIju.GetPageFileName(this.solution.V1Hx(), pageId, this.usedPageNames, this.IIbZ()) + lLQ0.ELQe.ULf1(71096)
                    : "";
                jsWriter.DVp7(lLQ0.ELQe.ULf1(152), url, false, false);
                if (!eVaz.mVap.yV7Q<NyyI>(node.Children))
                {
                    return;
                }
                jsWriter.vLDT(lLQ0.ELQe.ULf1(52486), false);
                jsWriter.VVpk(new dVau(() =>
                {
                    foreach (NyyI child in node.Children)
                    {
                        WriteSitemapNode(jsWriter, child, idsToInclude);
                    }
                }));
            }));
        }

        /// <summary>
        /// Walks the whole sitemap with fresh name state and returns the file name assigned to
        /// pageId, or null when no page in the sitemap has that id.
        /// </summary>
        public static string LIbt(object document, Guid pageId)
        {
            PVPe<string> pVPe = new PVPe<string>();
            Hashtable hashtable = new Hashtable();
            cVJj<string, Guid> lookup = new cVJj<string, Guid>();
            foreach (NyyI node in ((DesignDocument)document).Sitemap.Tree.Children)
            {
                CollectPageNames(document, node, pVPe, hashtable, lookup, false);
            }
            if (hashtable.ContainsKey(pageId))
            {
                return (string)hashtable[pageId];
            }
            return null;
        }

        /// <summary>
        /// Builds a lookup from file name to page id over the whole sitemap, lower-casing names
        /// when asked. When two names collide, the first page visited keeps the entry.
        /// </summary>
        public static cVJj<string, Guid> yIbd(object document, bool lowerCase)
        {
            cVJj<string, Guid> cVJj = new cVJj<string, Guid>();
            PVPe<string> pVPe = new PVPe<string>();
            Hashtable hashtable = new Hashtable();
            foreach (NyyI node in ((DesignDocument)document).Sitemap.Tree.Children)
            {
                CollectPageNames(document, node, pVPe, hashtable, cVJj, lowerCase);
            }
            return cVJj;
        }

        /// <summary>
        /// Nodes without a page get no name, but their children are still visited in order, so the
        /// numbering of later names depends on sitemap order.
        /// </summary>
        private static void CollectPageNames(object document, object node, PVPe<string> usedNames, object fileNames, cVJj<string, Guid> lookup, bool lowerCase)
        {
            Guid key = ((DesignDocument)document).Sitemap.EL6G((NyyI)node);
            if (((DOD9)document).gODS(key) != null)
            {
                string text = mIju.GetPageFileName(document, key, usedNames, fileNames);
                if (lowerCase)
                {
                    text = text.ToLowerInvariant();
                }
                if (!lookup.ContainsKey(text))
                {
                    lookup.Add(text, key);
                }
            }
            if (eVaz.mVap.yV7Q<NyyI>(((NyyI)node).Children))
            {
                foreach (NyyI child in ((NyyI)node).Children)
                {
                    CollectPageNames(document, child, usedNames, fileNames, lookup, lowerCase);
                }
            }
        }

        /// <summary>
        /// Takes the First(title, 50) of the title and cleans it with tyuL. It returns the result
        /// unchanged unless its lower-case form is already used or it equals the reserved name
        /// ignoring case. In that case it appends a separator and 1, 2, ... up to 9999, returning
        /// the first free candidate; for example, a second "Home" becomes "Home" plus separator
        /// plus "1". If all candidates are taken, it returns the last one tried.
        /// </summary>
        private static string GetUniqueName(PVPe<string> usedNames, object title, Guid pageId)
        {
            string name = (string)fyuM.TextMarkup.tyuL(EVXj.StringExtensions.First(title, 50));
            if (!usedNames.Contains(name.ToLowerInvariant()) && !name.Equals(lLQ0.ELQe.ULf1(71150), StringComparison.InvariantCultureIgnoreCase))
            {
                return name;
            }
            string text = "";
            for (int i = 1; i < 10000; i++)
            {
                text = name + lLQ0.ELQe.ULf1(67674) + i.ToString();
                if (!usedNames.Contains(text.ToLowerInvariant()))
                {
                    return text;
                }
            }
            return text;
        }

        /// <summary>
        /// Looks up the name stored for pageId. On the first request for a page, it reserves a
        /// unique name in usedNames, lower-cased, and in the table. The callers shown check that
        /// gODS finds the page before calling.
        /// </summary>
        private static string GetPageFileName(object document, Guid pageId, PVPe<string> usedNames, object fileNames)
        {
            string text = (string)((Hashtable)fileNames)[pageId];
            if (text == null)
            {
                string title = ((DOD9)document).gODS(pageId).SOlJ();
                text = mIju.GetUniqueName(usedNames, title, pageId);
                usedNames.Add(text.ToLowerInvariant());
                ((Hashtable)fileNames)[pageId] = text;
            }
            return text;
        }

        /// <summary>
        /// Does nothing when debug Switch5 is set, PNG optimization is off, or no path passes the
        /// extension filter. Otherwise it clears the log and optimizes each file under the output
        /// directory in parallel, using at most F19s workers. Any failure log is appended to a
        /// timestamped file in the log folder, and errors while writing that file are ignored.
        /// </summary>
        private void OptimizeImages(IEnumerable<string> images)
        {
            if (DebugTools.DebugSettings.Switch5)
            {
                return;
            }
            if (!this.solution.OptimizePng)
            {
                return;
            }
            List<string> list = eVaz.mVap.lVD1<string>(eVaz.mVap.Select<string, string>(
                eVaz.mVap.CVkx<string>(images, path => path.EndsWith(lLQ0.ELQe.ULf1(2594))),
                path => Path.Combine(this.OutputDirectory(), path)));
            if (eVaz.mVap.owv((object)list))
            {
                return;
            }
            this.optimizeLog.Clear();
            ParallelOptions parallelOptions = new ParallelOptions();
            parallelOptions.MaxDegreeOfParallelism = this.solution.F19s();
            Parallel.ForEach<string>(list, parallelOptions, path => this.OptimizeImage(path, this.solution.OptimizePngLevel));
            if (this.optimizeLog.Length > 0)
            {
                try
                {
                    using (StreamWriter streamWriter = new StreamWriter(Path.Combine(global::Logging.Logger.LVzK(), string.Format(lLQ0.ELQe.ULf1(272988), DateTime.Now)), true))
                    {
                        streamWriter.Write(this.optimizeLog);
                    }
                }
                catch (Exception)
                {
                }
            }
        }

        /// <summary>
        /// Runs the external optimizer from tLJn with the level and path as arguments, without a
        /// window and with its output redirected. A nonzero exit code appends the captured error
        /// text to the shared log under the lock. Any exception is appended as a detailed string
        /// and not rethrown, so one image cannot stop the parallel loop.
        /// </summary>
        private void OptimizeImage(string imagePath, int imageOptimizationLevel)
        {
            try
            {
                string arguments = string.Format(lLQ0.ELQe.ULf1(273044), imageOptimizationLevel, imagePath);
                ProcessStartInfo processStartInfo = new ProcessStartInfo(B12G.C123.Information.tLJn(), arguments);
                processStartInfo.UseShellExecute = false;
                processStartInfo.CreateNoWindow = true;
                processStartInfo.RedirectStandardOutput = true;
                processStartInfo.RedirectStandardError = true;
                Process process = Process.Start(processStartInfo);
                string text = process.StandardError.ReadToEnd();
                process.WaitForExit();
                if (process.ExitCode != 0)
                {
                    lock (this.optimizeLog)
                    {
                        this.optimizeLog.AppendFormat(lLQ0.ELQe.ULf1(273070), DateTime.UtcNow, imagePath, imageOptimizationLevel, text);
                    }
                }
            }
            catch (Exception ex)
            {
                lock (this.optimizeLog)
                {
                    this.optimizeLog.Append(nIy6.ExceptionExtensions.ToDetailedString(ex));
                }
            }
        }

        /// <summary>
        /// Receives the list from BeginErrorCollection's scope.
        /// </summary>
        private void SetErrors(List<PackageException> value)
        {
            this.errors = value;
        }

        /// <summary>
        /// Lets AddPageScripts pass each script array to OVRL as an Action.
        /// </summary>
        private void AddScript(string script)
        {
            this.context.RepeaterContext.GyS7(script, null);
        }
    }
}
