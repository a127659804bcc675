/*
 * Generates an HTML prototype of a project document in the settings' output folder: a shared
 * document script, copied player resources, one HTML page plus a page-data script per sitemap
 * page, and a combined stylesheet. Generate drives a run. It raises progress events and checks
 * IsCancelled between phases, builds a fresh GenerationContext, and writes the document file,
 * whose sitemap walk gives each page its unique file name in FileNamesForPageIds. It then
 * generates each page and writes the stylesheet. All page writers share _context, so CreateContext
 * and PrepareOutput must run before any page is written. Static helpers let callers prepare
 * output, generate one page, or compute page file names without a full run.
 */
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
using StringUtil = global::MelsaVan.StringExtensions;
using TextUtil = global::MelsaVan.StringExtensions;
using Quaratia.Utils;
using AdaptiveView = global::dln.ulx;
using Seq = global::Wgh.zgc;

namespace Quaratia.HtmlProto
{
    public class PrototypeGenerator
    {
        /// <summary>
        /// Supplies the output folder, page selection, note fields and display options to every
        /// writer; it is never replaced after construction.
        /// </summary>
        private readonly PrototypeSettings _settings;
        /// <summary>
        /// Lower-cased file names already handed out, shared by every GetPageFileName call from
        /// this instance so two pages never get the same name.
        /// </summary>
        private readonly ItemSet<string> _usedFileNames;
        /// <summary>
        /// Per-run state shared by all writers: the HTML builder, scripts, page file names and
        /// image lists. Each CreateContext call replaces it.
        /// </summary>
        private GenerationContext _context;
        /// <summary>
        /// Cached by ApplyStyleSheet from the stylesheet context, so WritePageHtml can embed web
        /// fonts even when the page context alone reports none.
        /// </summary>
        private bool _usesWebFonts;
        private string _currentPageFileName;
        /// <summary>
        /// Checked after each raised event; a handler can set it to stop Generate or the page loop
        /// at the next check.
        /// </summary>
        private bool _isCancelled;
        /// <summary>
        /// Static and shared by all instances. AddScripts and CopyResources both branch on it, so
        /// page script references and copied resources follow the same mode.
        /// </summary>
        public static bool UseCombinedScripts = false;
        /// <summary>
        /// Added by WritePageHtml as the last script of every page body.
        /// </summary>
        private static string _pageScript = StringTable.Get(266422);

        /// <summary>
        /// In separate-script mode each entry is added to every page; in combined mode the list is
        /// concatenated into one bundle.
        /// </summary>
        private static readonly string[] LibraryScripts =
        {
            StringTable.Get(266486), StringTable.Get(266558), StringTable.Get(266630),
            StringTable.Get(266690), StringTable.Get(266768), StringTable.Get(266848)
        };

        /// <summary>
        /// Core scripts follow the same rule as LibraryScripts, with a bundle of their own in
        /// combined mode.
        /// </summary>
        private static readonly string[] CoreScripts =
        {
            StringTable.Get(265784), StringTable.Get(266912), StringTable.Get(266982), StringTable.Get(267058),
            StringTable.Get(267128), StringTable.Get(267194), StringTable.Get(267268), StringTable.Get(267338),
            StringTable.Get(267406), StringTable.Get(267480), StringTable.Get(267544), StringTable.Get(267622),
            StringTable.Get(267698), StringTable.Get(267764), StringTable.Get(267830), StringTable.Get(267908),
            StringTable.Get(267976), StringTable.Get(268050), StringTable.Get(268116), StringTable.Get(268192),
            StringTable.Get(268262), StringTable.Get(268332), StringTable.Get(268398)
        };

        /// <summary>
        /// Player scripts go into the start page's script block rather than into generated pages;
        /// some entries reuse string-table ids from the other lists.
        /// </summary>
        private static readonly string[] PlayerScripts =
        {
            StringTable.Get(268398), StringTable.Get(266630), StringTable.Get(265784),
            StringTable.Get(268498), StringTable.Get(268574)
        };

        /// <summary>
        /// Listed as an array in the document file and bundled in combined mode.
        /// </summary>
        private static readonly string[] PluginScripts =
        {
            StringTable.Get(268642), StringTable.Get(268698), StringTable.Get(268766)
        };

        /// <summary>
        /// Listed as an array in the document file only.
        /// </summary>
        private static readonly string[] ExtraScripts =
        {
            StringTable.Get(268814), StringTable.Get(268886), StringTable.Get(268970)
        };

        /// <summary>
        /// Each public event has its own handler store; the matching On method raises it with this
        /// generator as sender.
        /// </summary>
        private readonly global::pIyO.SimpleWeakEvent _generationStartingHandlers;
        private readonly global::pIyO.SimpleWeakEvent _generationStartedHandlers;
        private readonly global::pIyO.SimpleWeakEvent _pagesGeneratedHandlers;
        private readonly global::pIyO.SimpleWeakEvent _pageGeneratingHandlers;
        private readonly global::pIyO.SimpleWeakEvent _resourcesPreparedHandlers;
        private readonly global::pIyO.SimpleWeakEvent _generationCompletingHandlers;
        /// <summary>
        /// Null while errors are not being collected; set only inside the CollectErrors scope.
        /// While it is null, GeneratePages rethrows page exceptions.
        /// </summary>
        private List<GenerationError> _errors;
        /// <summary>
        /// Appended to from parallel optimizer tasks, so every append takes a lock on it.
        /// </summary>
        private readonly StringBuilder _optimizationLog;

        private string OutputPath => _settings.OutputFolder();

        /// <summary>
        /// Page id to file name table owned by the context. It is filled as sitemap nodes are
        /// named, so it is usable only after CreateContext and complete only after PrepareOutput.
        /// </summary>
        public Hashtable FileNamesForPageIds => _context.PageFileNames();

        private bool UsesWebFonts
        {
            get { return _usesWebFonts; }
            set { _usesWebFonts = value; }
        }

        public string CurrentPageFileName
        {
            get { return _currentPageFileName; }
            private set { _currentPageFileName = value; }
        }

        public bool IsCancelled
        {
            get { return _isCancelled; }
            set { _isCancelled = value; }
        }

        /// <summary>
        /// Only stores settings and allocates handler stores. The context is created later, so
        /// FileNamesForPageIds and PageCount throw until CreateContext has run.
        /// </summary>
        public PrototypeGenerator(PrototypeSettings settings)
        {
            _usedFileNames = new ItemSet<string>();
            _generationStartingHandlers = new global::pIyO.SimpleWeakEvent();
            _generationStartedHandlers = new global::pIyO.SimpleWeakEvent();
            _pagesGeneratedHandlers = new global::pIyO.SimpleWeakEvent();
            _pageGeneratingHandlers = new global::pIyO.SimpleWeakEvent();
            _resourcesPreparedHandlers = new global::pIyO.SimpleWeakEvent();
            _generationCompletingHandlers = new global::pIyO.SimpleWeakEvent();
            _optimizationLog = new StringBuilder();
            _settings = settings;
        }

        /// <summary>
        /// Raised first by Generate, before any output exists; setting IsCancelled here returns a
        /// result with no report.
        /// </summary>
        public event EventHandler GenerationStarting
        {
            add { _generationStartingHandlers.Add(value, true); }
            remove { _generationStartingHandlers.Remove(value); }
        }

        protected void OnGenerationStarting(EventArgs e)
        {
            _generationStartingHandlers.Raise(this, e);
        }

        public event EventHandler GenerationStarted
        {
            add { _generationStartedHandlers.Add(value, true); }
            remove { _generationStartedHandlers.Remove(value); }
        }

        protected void OnGenerationStarted(EventArgs e)
        {
            _generationStartedHandlers.Raise(this, e);
        }

        public event EventHandler PagesGenerated
        {
            add { _pagesGeneratedHandlers.Add(value, true); }
            remove { _pagesGeneratedHandlers.Remove(value); }
        }

        protected void OnPagesGenerated(EventArgs e)
        {
            _pagesGeneratedHandlers.Raise(this, e);
        }

        public event EventHandler PageGenerating
        {
            add { _pageGeneratingHandlers.Add(value, true); }
            remove { _pageGeneratingHandlers.Remove(value); }
        }

        protected void OnPageGenerating(EventArgs e)
        {
            _pageGeneratingHandlers.Raise(this, e);
        }

        public event EventHandler ResourcesPrepared
        {
            add { _resourcesPreparedHandlers.Add(value, true); }
            remove { _resourcesPreparedHandlers.Remove(value); }
        }

        protected void OnResourcesPrepared(EventArgs e)
        {
            _resourcesPreparedHandlers.Raise(this, e);
        }

        public event EventHandler GenerationCompleting
        {
            add { _generationCompletingHandlers.Add(value, true); }
            remove { _generationCompletingHandlers.Remove(value); }
        }

        protected void OnGenerationCompleting(EventArgs e)
        {
            _generationCompletingHandlers.Raise(this, e);
        }

        /// <summary>
        /// Counts assigned file names, including pages hidden from the sitemap whose names were
        /// reserved, so it can exceed the number of pages written.
        /// </summary>
        public int PageCount => FileNamesForPageIds.Count;

        private bool CollectsErrors => _errors != null;

        /// <summary>
        /// Installs a new error list through SetErrors inside a Scope; disposing the scope ends
        /// collection. It returns null, which a using statement accepts, when a list is already
        /// active, so nested calls share the outer list. It also returns null when the debug flag
        /// asks for errors to be thrown.
        /// </summary>
        private IDisposable CollectErrors()
        {
            if (CollectsErrors)
                return null;
            if (DebugFlags.ThrowErrors())
                return null;
            return Scope.Set<List<GenerationError>>(SetErrors, null, new List<GenerationError>());
        }

        /// <summary>
        /// Wraps the collected errors with a string-table caption when Seq.PTqx accepts the list;
        /// otherwise returns null.
        /// </summary>
        private ErrorReport BuildErrorReport()
        {
            if (Seq.PTqx(_errors))
                return new ErrorReport(StringTable.Get(262226), _errors);
            return null;
        }

        /// <summary>
        /// Returns Cancel as soon as IsCancelled is seen after an event. Early returns carry no
        /// report; later ones carry the collected errors. googleFonts and sketchFonts pass
        /// unchanged to every page head. pageIdsToGenerate narrows the pages written but not the
        /// sitemap, which still lists every page selected in the settings.
        /// </summary>
        public GenerationResult Generate(ProjectFile file, ItemSet<Guid> pageIdsToGenerate = null, Dictionary<string, string> googleFonts = null, List<string> sketchFonts = null)
        {
            OnGenerationStarting(EventArgs.Empty);
            if (IsCancelled)
                return GenerationResult.Cancel(null);

            OnGenerationStarted(EventArgs.Empty);
            if (IsCancelled)
                return GenerationResult.Cancel(null);

            // The context must exist before the stylesheet is applied, and PrepareOutput writes
            // the sitemap that assigns the file names the next check and every page depend on.
            CreateContext();
            ApplyStyleSheet(file.Document().StyleSheet);
            PrepareOutput(file.Document());
            // When no assigned page file name equals a particular string-table name, the start
            // page file is copied under another name, overwriting any earlier copy.
            if (!FileNamesForPageIds.ContainsValue(StringTable.Get(71806)))
                File.Copy(Path.Combine(OutputPath, StringTable.Get(70810)), Path.Combine(OutputPath, StringTable.Get(262276)), true);

            OnResourcesPrepared(EventArgs.Empty);
            // Page exceptions become GenerationError entries only inside this scope;
            // file.BeginGeneration is told whether the generator is not collecting.
            using (CollectErrors())
            {
                using (file.BeginGeneration(!CollectsErrors))
                {
                    if (!GeneratePages(file, pageIdsToGenerate, googleFonts, sketchFonts))
                        return GenerationResult.Cancel(BuildErrorReport());
                    // Errors the project file recorded during generation are merged into the run's
                    // list only while collecting.
                    var errors = file.Errors();
                    if (Seq.PTqx(errors) && CollectsErrors)
                        _errors.AddRange(errors);
                }

                // Written once after all pages, from the same context the pages used.
                WriteStyleSheet(file.Document().StyleSheet);
                OnPagesGenerated(EventArgs.Empty);
                if (IsCancelled)
                    return GenerationResult.Cancel(BuildErrorReport());

                OnGenerationCompleting(EventArgs.Empty);
                if (IsCancelled)
                    return GenerationResult.Cancel(BuildErrorReport());

                // In debug runs the browser view option can swap the default start page for one of
                // two alternatives; any other option keeps the default.
                var startPage = StringTable.Get(70810);
                if (DebugFlags.RunDebug)
                {
                    switch (BrowserSettings.ViewOption())
                    {
                        case PrototypeViewOptions.PagesOpen:
                            startPage = StringTable.Get(262300);
                            break;
                        case PrototypeViewOptions.PlayerMinimized:
                            startPage = StringTable.Get(262346);
                            break;
                    }
                }

                var startPath = Path.Combine(OutputPath, startPage);
                try
                {
                    // The URL is a string-table prefix followed by the start path with one
                    // separator string replaced by another. Debug runs use the debug browser
                    // setting.
                    var url = string.Concat(StringTable.Get(262378), startPath.Replace(StringTable.Get(29814), StringTable.Get(29808)));
                    var browser = DebugFlags.RunDebug ? BrowserSettings.DebugBrowser() : BrowserSettings.ShippingBrowser();
                    App.Services().OpenUrl(url, browser);
                }
                catch (Exception e)
                {
                    ErrorLog.Report(e);
                    App.ShowError(TextUtil.Format(StringTable.Get(262398), new object[] { startPath }));
                }

                return GenerationResult.Finish(BuildErrorReport());
            }
        }

        /// <summary>
        /// Writes the shared document script: a prefix, one JS object (configuration, sitemap,
        /// plugin and extra script lists, global variables, styles), then a suffix. AddScripts
        /// references it under the same string-table name. Writing the sitemap here assigns every
        /// page file name, so this must run before any page is generated.
        /// </summary>
        private void WriteDocumentFile(ProjectDocument document)
        {
            var streamWriter = CreateWriter(FileUtil.Combine(new[] { OutputPath, StringTable.Get(262604) }));
            streamWriter.Write(StringTable.Get(262640));
            var jsWriter = JsWriter.Create(streamWriter);
            using (jsWriter.BuildObject())
            {
                jsWriter.WriteName(StringTable.Get(262684), false);
                WriteConfiguration(jsWriter, document);
                jsWriter.WriteName(StringTable.Get(262714), false);
                WriteSitemap(jsWriter);
                jsWriter.WriteName(StringTable.Get(262732), false);
                WritePluginScripts(jsWriter);
                jsWriter.WriteName(StringTable.Get(262760), false);
                WriteExtraScripts(jsWriter);
                jsWriter.WriteName(StringTable.Get(262790), false);
                using (jsWriter.BuildObject())
                {
                    // Keys are lower-cased variable names in the set's order, each mapped to its
                    // initial value.
                    foreach (var variable in document.GlobalVariableSet.OrderedVariables())
                        jsWriter.WriteString(variable.Name.ToLower(), variable.InitialValue(), false, false);
                }

                jsWriter.WriteName(StringTable.Get(262824), false);
                WriteStyles(document, jsWriter);
            }

            jsWriter.Finish();
            streamWriter.Write(StringTable.Get(262848));
            streamWriter.Close();
        }

        /// <summary>
        /// Writes the default style, every style keyed by the context's style key, and the style
        /// sheet's id map as name/value pairs.
        /// </summary>
        private void WriteStyles(ProjectDocument document, JsWriter writer)
        {
            using (writer.BuildObject())
            {
                var styleSheet = document.StyleSheet;
                writer.WriteName(StringTable.Get(262856), false);
                StyleJson.WriteStyle(styleSheet.DefaultStyle, writer, _context, StyleJson.DefaultFilter, true, null);
                writer.WriteName(StringTable.Get(262884), false);
                using (writer.BuildObject())
                {
                    foreach (var style in styleSheet.AllStyles())
                    {
                        writer.WriteName(_context.StyleKey(style), false);
                        StyleJson.WriteStyle(style, writer, _context, StyleJson.DefaultFilter, true, null);
                    }
                }

                writer.WriteName(StringTable.Get(262912), false);
                using (writer.BuildObject())
                {
                    foreach (var pair in styleSheet.StyleIdMap)
                        writer.WritePair(pair.Key, pair.Value);
                }
            }
        }

        /// <summary>
        /// Top-level sitemap nodes are written recursively against one copied list of included page
        /// ids.
        /// </summary>
        private void WriteSitemap(JsWriter writer)
        {
            using (writer.BuildObject())
            {
                writer.WriteName(StringTable.Get(262946), false);
                using (writer.BuildArray())
                {
                    var idsToInclude = new List<Guid>(_settings.PageIds());
                    foreach (var node in _settings.Document().Sitemap.Tree.Children)
                        WriteSitemapNode(writer, node, idsToInclude);
                }
            }
        }

        /// <summary>
        /// Besides writing flags, this hands the document's adaptive view settings to the context,
        /// a side effect the rest of the run sees through _context. The prototype id and publishing
        /// flag appear only when the feedback plugin is enabled, and the id is left out when empty.
        /// </summary>
        private void WriteConfiguration(JsWriter writer, DocumentBase document)
        {
            using (writer.BuildObject())
            {
                writer.WriteBool(StringTable.Get(262968), _settings.ShowWidgetNotes(), false);
                writer.WriteBool(StringTable.Get(262998), _settings.ShowPageNotes(), false);
                writer.WriteBool(StringTable.Get(263036), _settings.ShowFootnotes(), false);
                writer.WriteBool(StringTable.Get(263070), _settings.ShowNotesPane(), false);
                writer.WriteBool(StringTable.Get(263118), true, false);
                writer.WriteString(StringTable.Get(263144), StyleJson.ToCssColor(ColorUtil.FromSetting(_settings.HighlightColor())), false, false);
                writer.WriteBool(StringTable.Get(263166), _settings.ScaleToWidth(), false);
                writer.WriteBool(StringTable.Get(263202), _settings.ShowHotspots(), false);
                writer.WriteBool(StringTable.Get(263256), _settings.ShowSitemap(), false);
                writer.WriteBool(StringTable.Get(263278), true, false);
                _context.SetAdaptiveViews(document.AdaptiveViewSettings());
                writer.WriteBool(StringTable.Get(263298), _settings.LoadFeedbackPlugin, false);
                if (_settings.LoadFeedbackPlugin)
                {
                    if (!string.IsNullOrEmpty(_settings.PrototypeId))
                        writer.WriteString(StringTable.Get(73800), _settings.PrototypeId, false, false);
                    writer.WriteBool(StringTable.Get(263338), _settings.IsPublishing(), false);
                }
            }
        }

        private void WritePluginScripts(JsWriter writer)
        {
            using (writer.BuildArray())
            {
                foreach (var script in PluginScripts)
                    writer.WriteValue(script, false);
            }
        }

        private void WriteExtraScripts(JsWriter writer)
        {
            using (writer.BuildArray())
            {
                foreach (var script in ExtraScripts)
                    writer.WriteValue(script, false);
            }
        }

        /// <summary>
        /// Creates a throwaway generator for callers that only need the output folder prepared.
        /// Both arguments are cast, so other types throw InvalidCastException.
        /// </summary>
        public static void Prepare(object settings, object file)
        {
            new PrototypeGenerator((PrototypeSettings)settings).PrepareDocument((ProjectFile)file);
        }

        private void PrepareDocument(ProjectFile file)
        {
            // Document updates stay suspended while the context is built and the document file and
            // resources are written.
            using (file.Document().SuspendUpdates(null))
            {
                CreateContext();
                PrepareOutput(file.Document());
            }
        }

        /// <summary>
        /// Same casting rule. Generates one page with a throwaway generator, which first rewrites
        /// the document file and resources.
        /// </summary>
        public static void GeneratePage(object settings,
            object file,
            object page,
            bool isBounded = false,
            Dictionary<string, string> googleFonts = null,
            List<string> sketchFonts = null)
        {
            new PrototypeGenerator((PrototypeSettings)settings).GenerateSinglePage((ProjectFile)file, (PageDocument)page, isBounded, googleFonts, sketchFonts);
        }

        /// <summary>
        /// Each call rebuilds the context and the output, so the page starts with fresh file names
        /// and image state. Current global variables are reset through a Scope, and the diagram
        /// gets temporary repeater cache permission for the call.
        /// </summary>
        private void GenerateSinglePage(ProjectFile file,
            PageDocument page,
            bool isBounded,
            Dictionary<string, string> googleFonts = null,
            List<string> sketchFonts = null)
        {
            using (App.Services().GarbageCollectionScope(GCLevel.Normal))
            using (new Scope(() => GlobalVariables.SetCurrent(null), null))
            using (RepeaterFunctions.WithTemporaryCachePermission(page.Diagram))
            using (page.UseView(null))
            {
                CreateContext();
                ApplyStyleSheet(page.Model().StyleSheet);
                PrepareOutput(file.Document());
                using (page.Model().UseAdaptiveViews(AdaptiveViewUtil.AdaptiveViewSet(page)))
                {
                    _context.SetPage(page, _settings.PageOptions());
                    // A page with no assigned name, or an empty one, gets no HTML or data file,
                    // but the stylesheet is still rewritten. isBounded reaches only BeginPage.
                    var fileName = (string)FileNamesForPageIds[page.PackageId];
                    if (!string.IsNullOrEmpty(fileName))
                    {
                        _context.BeginPage(fileName, isBounded);
                        WritePageHtml(page.PackageId, page, googleFonts, sketchFonts);
                        using (GlobalVariables.Use(_settings.Model().GlobalVariableSet))
                            WritePageData(page.PackageId, page);
                    }
                }

                WriteStyleSheet(file.Document().StyleSheet);
            }
        }

        /// <summary>
        /// Returns false only when a page reports cancellation. Any other page failure is rethrown
        /// when not collecting, or recorded with the page id and name so the remaining pages still
        /// run. PNG optimization then runs once over the image files the context holds.
        /// </summary>
        private bool GeneratePages(ProjectFile file, ItemSet<Guid> pageIdsToGenerate, Dictionary<string, string> googleFonts, List<string> sketchFonts)
        {
            using (file.Document().SuspendUpdates(null))
            {
                IEnumerable<Guid> pageIds = _settings.PageIds();
                // Intersecting with the settings' pages means requested ids outside that selection
                // are ignored.
                if (pageIdsToGenerate != null)
                    pageIds = Seq.Intersect(pageIds, pageIdsToGenerate);

                foreach (var entry in Seq.OTqY<PageEntry>(new PageSequence(file, pageIds)))
                {
                    // In partial runs the context's image file list and image cache are emptied
                    // before each page.
                    if (pageIdsToGenerate != null)
                    {
                        _context.ImageFiles.Clear();
                        _context.ImageCache.Clear();
                    }

                    try
                    {
                        if (!GeneratePageEntry(file, googleFonts, sketchFonts, entry))
                            return false;
                    }
                    catch (Exception e)
                    {
                        if (!CollectsErrors)
                            throw;
                        var error = new GenerationError(StringTable.Get(263360), e);
                        error.PackageId = entry.PackageId;
                        // Null-conditional calls cover a page that never loaded or has no info;
                        // the error then has no page name.
                        error.SetPageName(entry.LoadedPage()?.Info()?.Name());
                        _errors.Add(error);
                    }
                }

                OptimizeImages(Seq.KTqA(_context.ImageFiles.Values));
            }

            return true;
        }

        /// <summary>
        /// Returns false only when a PageGenerating handler sets IsCancelled. CurrentPageFileName
        /// is set before the event so handlers can tell which page is next. Publishing runs use the
        /// higher GC level.
        /// </summary>
        private bool GeneratePageEntry(ProjectFile file, Dictionary<string, string> googleFonts, List<string> sketchFonts, PageEntry entry)
        {
            var level = _settings.IsPublishing() ? GCLevel.High : GCLevel.Medium;
            using (App.Services().GarbageCollectionScope(level))
            using (new Scope(() => GlobalVariables.SetCurrent(null), null))
            {
                PageDocument page = null;
                // A page the entry already loaded is reused; otherwise a temporary one is loaded
                // by package id. Either way it is unloaded and disposed after writing.
                if (entry.LoadedPage() != null)
                    page = (PageDocument)entry.LoadedPage();
                if (page == null)
                {
                    page = new PageDocument(file.Document(), (PageHost)null);
                    page.Load(entry.PackageId);
                }

                using (page.Model().UseAdaptiveViews(AdaptiveViewUtil.AdaptiveViewSet(page)))
                using (RepeaterFunctions.WithTemporaryCachePermission(page.Diagram))
                {
                    _context.SetPage(page, _settings.PageOptions());
                    var fileName = (string)FileNamesForPageIds[entry.PackageId];
                    // Pages with no assigned file name are loaded but not written.
                    if (StringUtil.HasText(fileName))
                    {
                        CurrentPageFileName = fileName;
                        OnPageGenerating(EventArgs.Empty);
                        if (IsCancelled)
                            return false;
                        _context.BeginPage(fileName, false);
                        WritePageHtml(entry.PackageId, page, googleFonts, sketchFonts);
                        // Page data is written with the model's global variable set made current.
                        using (GlobalVariables.Use(_settings.Model().GlobalVariableSet))
                            WritePageData(entry.PackageId, page);
                    }
                }

                page.Unload();
                page.Dispose();
            }

            return true;
        }

        /// <summary>
        /// Builds a new context and replaces the old one. Note fields are empty when neither
        /// footnotes nor the notes pane are shown; otherwise they are the selected fields with
        /// non-blank names.
        /// </summary>
        private void CreateContext()
        {
            var context = new GenerationContext(_settings);
            List<string> noteFields;
            if (!_settings.ShowFootnotes() && !_settings.ShowNotesPane())
                noteFields = new List<string>();
            else
                noteFields = Seq.ITqD(Seq.Select(Seq.bTuF(_settings.NoteFields(), field => field.Selected && StringUtil.HasText(field.FieldName())), field => field.FieldName()));
            context.SetNoteFields(noteFields);
            _context = context;
        }

        /// <summary>
        /// Loops until the file can be created and returns a UTF-8 writer. On IOException it shows
        /// a message with the path; when ShowMessage returns true the exception is rethrown,
        /// otherwise creation is retried.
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
                    if (App.ShowMessage(TextUtil.Format(StringTable.Get(263406), new object[] { path }), null))
                        throw;
                }
            }
        }

        /// <summary>
        /// Combined mode references bundle names; separate mode adds each library script, then each
        /// core script, through AddScript. Both include the document script under the name
        /// WriteDocumentFile writes, and the page data script under the page's relative root, as
        /// WritePageData writes it. Must run before EndScripts in WritePageHtml.
        /// </summary>
        private void AddScripts()
        {
            _context.Html().AddScript(StringTable.Get(264128), null);
            if (UseCombinedScripts)
            {
                _context.Html().AddScript(StringTable.Get(264206), null);
                _context.Html().AddScript(StringTable.Get(262604), null);
                _context.Html().AddScript(StringTable.Get(264276), null);
                _context.Html().AddScript(FileUtil.Combine(new[] { _context.RelativeRoot(), StringTable.Get(264348) }), null);
            }
            else
            {
                Seq.IT4E(LibraryScripts, AddScript);
                Seq.IT4E(CoreScripts, AddScript);
                _context.Html().AddScript(StringTable.Get(262604), null);
                _context.Html().AddScript(FileUtil.Combine(new[] { _context.RelativeRoot(), StringTable.Get(264348) }), null);
            }
        }

        /// <summary>
        /// Gathers matched web-font entries from every diagram document in the page (AllDocuments
        /// with true); other document types are skipped.
        /// </summary>
        public ItemSet<string> CollectFonts(PageDocument page, Dictionary<string, string> googleFonts)
        {
            var fonts = new ItemSet<string>();
            foreach (var document in page.AllDocuments(true))
            {
                if (document is DiagramDocument diagramDocument)
                    fonts.Add(MatchFonts(diagramDocument.StyleCache.TypefaceToCssName, googleFonts));
            }

            return fonts;
        }

        /// <summary>
        /// Skips mappings whose CSS name contains a marker string, then looks up the family name,
        /// then the family name plus a suffix. With a null family the first test fails and the
        /// second looks up the suffix alone, since string.Concat treats null as empty. A typeface
        /// with no match adds nothing.
        /// </summary>
        private static List<string> MatchFonts(Dictionary<Typeface, string> typefaceToCssName, Dictionary<string, string> googleFonts)
        {
            var fonts = new List<string>();
            foreach (var pair in typefaceToCssName)
            {
                if (pair.Value.Contains(StringTable.Get(264366)))
                    continue;
                var family = pair.Key.FamilyName();
                if (family != null && googleFonts.ContainsKey(family))
                    fonts.Add(googleFonts[family]);
                else if (googleFonts.ContainsKey(string.Concat(family, StringTable.Get(45766))))
                    fonts.Add(googleFonts[string.Concat(family, StringTable.Get(45766))]);
            }

            return fonts;
        }

        /// <summary>
        /// Builds one page in the shared HTML builder: clear, title and meta, stylesheets, optional
        /// custom header and fonts, scripts, then the body with the diagram inside a root element.
        /// Calls follow the builder's order: scripts before EndScripts, head before body. The page
        /// script is split into chunks, and the chunk count goes to Render, which produces the file
        /// text.
        /// </summary>
        private void WritePageHtml(Guid packageId, PageDocument page, Dictionary<string, string> googleFonts = null, List<string> sketchFonts = null)
        {
            var fileName = (string)FileNamesForPageIds[packageId];
            _context.Html().Clear();
            _context.Html().SetStandalone(false);
            // The title is the settings model's page name, HTML-encoded; FindPage must resolve
            // this id.
            _context.Html().SetTitle(HtmlUtil.Encode(_settings.Model().FindPage(packageId).Name(), true));
            _context.Html().AddMeta(StringTable.Get(264384), null, StringTable.Get(264402));
            _context.Html().AddMeta(StringTable.Get(264436), null, StringTable.Get(264488));
            _context.Html().SetPage(page);
            _context.Html().AddStyleSheet(FileUtil.Combine(new[] { HtmlWriter.ResourcesFolder, StringTable.Get(264516) }));
            _context.Html().AddStyleSheet(HtmlWriter.StyleSheetFile);
            _context.Html().AddStyleSheet(FileUtil.Combine(new[] { _context.RelativeRoot(), StringTable.Get(264554) }));
            if (_settings.HasCustomHeader())
                _context.Html().AddHeaderContent(_settings.CustomHeader());

            // Google fonts are matched per diagram; Sketch fonts are added as given.
            if (page != null && googleFonts != null)
                _context.Html().AddFonts(CollectFonts(page, googleFonts));
            if (page != null && sketchFonts != null)
                _context.Html().AddFonts(sketchFonts);

            AddScripts();
            _context.Html().EndScripts();
            _context.Html().AddHeadHtml(StringTable.Get(264578));
            _context.Html().AddHeadHtml(StringTable.Get(264772));
            _context.Html().AddHeadHtml(StringTable.Get(264924));
            _context.Html().EndHead();
            _context.Html().BeginBody();
            _context.Html().BeginBase();
            // A null page still gets a head and the trailing page script, but no diagram or page
            // scripts.
            if (page != null)
            {
                _context.Scripts().Begin(page, _context);
                var rootId = StringTable.Get(265080);
                // The same root id goes to the script builder so generated scripts target this
                // element.
                _context.Html().BeginElement(rootId, "", null, null, true, null, false, null);
                _context.Scripts().SetRootId(rootId);
                _context.SetInteractions(page.Interactions());
                HtmlWriter.WriteDiagram(page.Diagram, _context);
                _context.Html().EndElement();
                HtmlWriter.WritePageScripts(page, _context);
            }

            _context.Html().AddScript(_pageScript, null);
            _context.Html().EndBody();
            string webFontUrl;
            // Web fonts are embedded only when embedding is on, a URL is set, and either the page
            // context or the stylesheet reported web-font use; otherwise an empty URL is passed.
            if (!_settings.EmbedWebFonts() || string.IsNullOrEmpty(_settings.WebFontUrl()) || !_context.UsesWebFonts() && !UsesWebFonts)
                webFontUrl = "";
            else
                webFontUrl = _settings.WebFontUrl();

            // The page file path is the output folder, a separator, the page file name and a
            // string-table extension.
            var chunkCount = SplitScriptFiles(_context.Scripts().Content(), _context.PageDataDirectory(), StringTable.Get(264554));
            using (var streamWriter = CreateWriter(string.Concat(OutputPath, StringTable.Get(29808), fileName, StringTable.Get(71792))))
                streamWriter.Write(_context.Html().Render(webFontUrl, chunkCount, _context.RelativeRoot()));
        }

        /// <summary>
        /// Cuts the accumulated script after every 4095th closing brace, keeping the brace in its
        /// chunk, and writes chunk i to the page data directory as ScriptBuilder.ChunkFileName(i).
        /// content must be a StringBuilder because chunks are cut from it directly. Example: 9000
        /// braces give chunks ending at braces 4095 and 8190 plus the tail, so 3 files; fewer than
        /// 4095 braces give one chunk, and empty text gives zero.
        /// </summary>
        private static int SplitScriptFiles(object content, object directory, object scriptName)
        {
            var chunks = new List<string>();
            var start = 0;
            var text = content.ToString();
            var end = IndexOfNth(text, '}', 4095, 0);
            while (end > -1)
            {
                chunks.Add(((StringBuilder)content).ToString(start, end - start + 1));
                start = end + 1;
                end = IndexOfNth(text, '}', 4095, start);
            }

            if (start < text.Length)
                chunks.Add(((StringBuilder)content).ToString(start, text.Length - start));

            for (var i = 0; i < chunks.Count; i++)
            {
                using (var streamWriter = CreateWriter(FileUtil.Combine(new[] { (string)directory, ScriptBuilder.ChunkFileName(i) })))
                    streamWriter.Write(chunks[i]);
            }

            return chunks.Count;
        }

        /// <summary>
        /// Returns the index of the occurrence-th value at or after startIndex, or -1 when there
        /// are fewer. Example: "a}b}c}" with '}' and occurrence 2 returns 3. An occurrence of 0 or
        /// less never matches and returns -1.
        /// </summary>
        public static int IndexOfNth(object text, char value, int occurrence, int startIndex = 0)
        {
            var count = 0;
            var length = ((string)text).Length;
            for (var i = startIndex; i < length; i++)
            {
                if (((string)text)[i] != value)
                    continue;
                count++;
                if (count == occurrence)
                    return i;
            }

            return -1;
        }

        /// <summary>
        /// Writes the page data script: a prefix, then one JS object holding the file name,
        /// generation time, page view, adaptive views, view ids and global variable names. It also
        /// holds an optional background image, the page diagram, its masters and the id tree, and
        /// ends with the shared suffix.
        /// </summary>
        private void WritePageData(Guid packageId, PageDocument page)
        {
            var document = (ProjectDocument)_settings.Model();
            var streamWriter = CreateWriter(Path.Combine(_context.PageDataDirectory(), StringTable.Get(264348)));
            streamWriter.Write(StringTable.Get(265092));
            var jsWriter = JsWriter.Create(streamWriter);
            using (jsWriter.BuildObject())
            {
                jsWriter.WriteString(StringTable.Get(152), string.Concat(FileNamesForPageIds[packageId]?.ToString(), StringTable.Get(71792)), false, false);
                jsWriter.WriteDate(StringTable.Get(265142), DateTime.Now, false);
                jsWriter.WriteName(StringTable.Get(265174), false);
                // Fixed-size pages describe their view through the document's default adaptive
                // view; other pages get an object with an empty name and the page size.
                if (page.HasFixedSize())
                {
                    WritePageView(page, document.DefaultAdaptiveView, _context, jsWriter);
                }
                else
                {
                    using (jsWriter.BuildObject())
                    {
                        jsWriter.WriteString(StringTable.Get(53306), "", false, false);
                        jsWriter.WriteName(StringTable.Get(14378), false);
                        StyleJson.WriteSize(page.Size, jsWriter);
                    }
                }

                jsWriter.WriteName(StringTable.Get(265216), false);
                using (jsWriter.BuildArray())
                {
                    foreach (var view in AdaptiveViewUtil.AdaptiveViews(page))
                        WritePageView(page, view, _context, jsWriter);
                }

                jsWriter.WriteName(StringTable.Get(265246), false);
                using (jsWriter.BuildObject())
                {
                    // View ids are reset so this page records only its own views; WriteViewId
                    // stores each one ForEachView visits.
                    _context.ViewIds.Clear();
                    AdaptiveViewUtil.ForEachView(page, view => WriteViewId(jsWriter, view), true, false);
                }

                jsWriter.WriteName(StringTable.Get(265270), false);
                jsWriter.WriteStrings(Seq.Select(document.GlobalVariableSet.Names(), name => name));
                // The background block and its per-view map appear only when the context has a
                // background image.
                if (_context.BackgroundImage() != null)
                {
                    jsWriter.WriteName(StringTable.Get(265292), false);
                    using (jsWriter.BuildObject())
                    {
                        jsWriter.WriteString(StringTable.Get(265348), _context.BackgroundImage().Path, false, false);
                        jsWriter.WriteNumber(StringTable.Get(80452), _context.BackgroundImage().Size().Width, false);
                        jsWriter.WriteNumber(StringTable.Get(80466), _context.BackgroundImage().Size().Height, false);
                    }

                    jsWriter.WriteName(StringTable.Get(265360), false);
                    using (jsWriter.BuildObject())
                    {
                        foreach (var pair in _context.ViewBackgroundImages())
                        {
                            jsWriter.WriteName(_context.ViewIdKey(pair.Key), false);
                            using (jsWriter.BuildObject())
                            {
                                jsWriter.WriteString(StringTable.Get(265348), _context.BackgroundImage().Path, false, false);
                                jsWriter.WriteNumber(StringTable.Get(80452), _context.BackgroundImage().Size().Width, false);
                                jsWriter.WriteNumber(StringTable.Get(80466), _context.BackgroundImage().Size().Height, false);
                            }
                        }
                    }
                }

                // CollectMasters fills the dictionary while its scope is open, so the masters are
                // written inside it. A master is written only if its own model still finds it by
                // id.
                var masters = new Dictionary<Guid, MasterDocument>();
                using (page.Diagram.DiagramObjects.CollectMasters(masters))
                {
                    jsWriter.WriteName(StringTable.Get(265418), false);
                    WriteDiagram(packageId, page, jsWriter);
                    jsWriter.WriteName(StringTable.Get(265430), false);
                    using (jsWriter.BuildObject())
                    {
                        foreach (var masterId in masters.Keys)
                        {
                            var master = masters[masterId];
                            if (master.Model().FindPage(masterId) != null)
                            {
                                jsWriter.WriteName(masterId);
                                using (master.Model().UseAdaptiveViews(AdaptiveViewUtil.AdaptiveViewSet(master)))
                                    WriteDiagram(masterId, master, jsWriter);
                            }
                        }
                    }
                }

                // Written last, from the id paths the context holds once the diagrams are written.
                jsWriter.WriteName(StringTable.Get(265448), false);
                WriteIdTree(jsWriter);
            }

            jsWriter.Finish();
            streamWriter.Write(StringTable.Get(262848));
            streamWriter.Close();
        }

        /// <summary>
        /// A view with a non-zero width is written as is. Otherwise the width comes from the
        /// diagram's content bounds under that view, or the full bounds when empty, and content
        /// reaching left of zero is trimmed on both sides. Example: X -20, Width 300 becomes X 0,
        /// Width 260, and either alignment passes 260. With X 10 and Width 300, a centered page
        /// passes 300, any other alignment passes Right, 310.
        /// </summary>
        private void WritePageView(PageDocument page, AdaptiveView view, GenerationContext context, JsWriter writer)
        {
            var size = view.Size;
            if (size.Width != 0d)
            {
                StyleJson.WriteAdaptiveView(view, writer, context, true, 0d);
                return;
            }

            using (page.UseView(view))
            {
                var bounds = page.Diagram.ContentBounds(false);
                if (bounds.IsEmpty(false))
                    bounds = page.Diagram.Bounds;
                if (bounds.X < 0d)
                {
                    bounds.Width = bounds.Width + 2d * bounds.X;
                    bounds.X = 0d;
                }

                StyleJson.WriteAdaptiveView(view, writer, context, true, page.PageStyle().Alignment().Value != LayoutAlignment.Center ? bounds.Right : bounds.Width);
            }
        }

        /// <summary>
        /// Records the view id in the context and writes it under the view key, both while that
        /// view is current.
        /// </summary>
        private void WriteViewId(JsWriter writer, AdaptiveView view)
        {
            using (_context.UseView(view))
            {
                _context.ViewIds.Add(_context.CurrentViewId());
                writer.WriteString(_context.ViewKey(view), _context.CurrentViewId(), false, false);
            }
        }

        /// <summary>
        /// Does nothing when there is no document or when widget notes, footnotes and the notes
        /// pane are all hidden. Writes the document's selected non-empty annotation fields. When
        /// spec fields are configured, it then writes one row per diagram annotation that yields at
        /// least one value.
        /// </summary>
        private void WriteAnnotations(JsWriter writer, DiagramDocument document)
        {
            if (document == null)
                return;
            if (!_settings.ShowWidgetNotes() && !_settings.ShowFootnotes() && !_settings.ShowNotesPane())
                return;

            writer.WriteName(StringTable.Get(265474), false);
            using (writer.BuildObject())
            {
                foreach (var field in Seq.bTuF(_settings.AnnotationFields(), f => f.Selected))
                {
                    var fieldName = field.FieldName();
                    var value = document.Annotation.Field(fieldName);
                    if (!Annotation.IsEmpty(value))
                        writer.WriteString(HtmlUtil.Encode(fieldName, true), HtmlUtil.FormatNote(value, _context, NoteFormats.Get(Annotation.NoteFormat), false, false), false, false);
                }
            }

            if (_context.SpecFieldNames().Count > 0)
            {
                writer.WriteName(StringTable.Get(265488), false);
                using (writer.BuildArray())
                {
                    foreach (var annotation in document.Diagram.Annotations())
                    {
                        var values = new List<Pair<string, string>>();
                        foreach (var fieldName in _context.SpecFieldNames())
                        {
                            // Special names pull interactions or widget text from the annotated
                            // widget; any other name is read as a note field.
                            switch (SpecFields.Parse(fieldName))
                            {
                                case AnnotationTableSpecialField.Interactions:
                                    AddInteractions(annotation, values);
                                    break;
                                case AnnotationTableSpecialField.WidgetText:
                                    AddWidgetText(annotation, values);
                                    break;
                                default:
                                    AddNoteField(annotation, values, fieldName);
                                    break;
                            }
                        }

                        if (Seq.IsEmpty(values))
                            continue;

                        using (writer.BuildObject())
                        {
                            // Each row carries the footnote number, the owner id in a string-table
                            // format and the owner label; both are empty without an owner.
                            writer.WriteString(StringTable.Get(265514), document.Diagram.Footnotes().NumberOf(annotation), false, false);
                            var owner = annotation.Owner();
                            writer.WriteString(StringTable.Get(265522), owner != null ? annotation.OwnerId.ToString(StringTable.Get(49976)) : "", false, false);
                            writer.WriteString(StringTable.Get(214822), owner != null ? owner.Label() : "", false, false);
                            foreach (var value in values)
                                writer.WriteString(value.First, value.Second(), false, false);
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Adds a value only if the annotation's static fields allow interactions, the owner has
        /// content, and the description is not blank. Name and text are both HTML-encoded.
        /// </summary>
        private void AddInteractions(Annotation annotation, List<Pair<string, string>> values)
        {
            if (FieldFlags.Interactions(annotation.StaticFields))
            {
                var content = annotation.Owner()?.Content(null);
                if (content != null)
                {
                    var text = content.Interactions().Describe();
                    if (!StringUtil.IsBlank(text))
                        values.Add(new Pair<string, string>(HtmlUtil.Encode(SpecFields.DisplayName(AnnotationTableSpecialField.Interactions), true), HtmlUtil.Encode(text, true)));
                }
            }
        }

        /// <summary>
        /// Same rule as AddInteractions, applied to the widget's text.
        /// </summary>
        private void AddWidgetText(Annotation annotation, List<Pair<string, string>> values)
        {
            if (FieldFlags.Text(annotation.StaticFields))
            {
                var content = annotation.Owner()?.Content(null);
                if (content != null)
                {
                    var text = content.Text;
                    if (!StringUtil.IsBlank(text))
                        values.Add(new Pair<string, string>(HtmlUtil.Encode(SpecFields.DisplayName(AnnotationTableSpecialField.WidgetText), true), HtmlUtil.Encode(text, true)));
                }
            }
        }

        /// <summary>
        /// Adds the field only when it exists and its text is not blank. The value is formatted as
        /// note HTML; the name is only encoded.
        /// </summary>
        private void AddNoteField(Annotation annotation, List<Pair<string, string>> values, string fieldName)
        {
            var value = annotation.Field(fieldName);
            if (value != null && !StringUtil.IsBlank(value.Text))
            {
                var html = HtmlUtil.FormatNote(value, _context, NoteFormats.Get(Annotation.NoteFormat), false, false);
                values.Add(new Pair<string, string>(HtmlUtil.Encode(fieldName, true), html));
            }
        }

        /// <summary>
        /// Always writes the package id; the rest only for a non-null document. Masters get their
        /// adaptive views list, other diagrams a map of view styles keyed by view id, and
        /// interactions and diagram objects follow for both.
        /// </summary>
        private void WriteDiagram(Guid packageId, DiagramDocument document, JsWriter writer)
        {
            using (writer.BuildObject())
            {
                writer.WriteString(StringTable.Get(265540), packageId.ToString(StringTable.Get(49976)), false, false);
                if (document != null)
                {
                    writer.WriteString(StringTable.Get(214688), document.TypeName, false, false);
                    writer.WriteString(StringTable.Get(53306), document.Name, false, false);
                    WriteAnnotations(writer, document);
                    writer.WriteName(StringTable.Get(265562), false);
                    StyleJson.WritePageStyle(document.PageStyle(), writer, _context, ViewStyle.Empty);
                    if (document is MasterDocument master)
                    {
                        writer.WriteName(StringTable.Get(265216), false);
                        using (writer.BuildArray())
                        {
                            foreach (var view in AdaptiveViewUtil.AdaptiveViews(master))
                                StyleJson.WriteAdaptiveView(view, writer, _context, false, 0d);
                        }
                    }
                    else
                    {
                        writer.WriteName(StringTable.Get(265576), false);
                        using (writer.BuildObject())
                        {
                            foreach (var pair in document.ViewStyles())
                            {
                                writer.WriteName(_context.ViewIdKey(pair.Key), false);
                                StyleJson.WriteStyle(pair.Value, writer, _context, null, false, null);
                            }
                        }
                    }

                    writer.WriteName(StringTable.Get(265608), false);
                    StyleJson.WriteInteractions(document.Interactions(), writer, _context);
                    writer.WriteName(StringTable.Get(265640), false);
                    using (writer.BuildObject())
                        StyleJson.WriteDiagramObjects(document.Diagram.DiagramObjects, writer, _context, true);
                }
            }
        }

        /// <summary>
        /// True only when child is exactly one id longer and starts with all of parent. Example:
        /// [A,B] with [A,B,C] is true; [A] with [A,B,C] and [A,X] with [A,B,C] are false.
        /// </summary>
        private static bool IsChildPath(IList<Guid> parent, IList<Guid> child)
        {
            if (parent.Count != child.Count - 1)
                return false;
            for (var i = 0; i < parent.Count; i++)
            {
                if (parent[i] != child[i])
                    return false;
            }

            return true;
        }

        /// <summary>
        /// Builds a set from the paths via Seq.ATqM; WriteIdTree checks a path's last id against it
        /// before writing that id as a leaf.
        /// </summary>
        private ItemSet<Guid> CollectParentIds(IEnumerable<List<Guid>> paths)
        {
            return new ItemSet<Guid>(Seq.ATqM(paths, path => Seq.fTqz(Seq.JT4o(path), 1), false));
        }

        /// <summary>
        /// Writes the context's id paths as nested objects, with current as the chain of objects
        /// left open; each entry's value is written into every object it opens. Example: current
        /// [A], path [A,B,C]: shared prefix 1, nothing closed, B and C opened, current becomes
        /// [A,B,C]. Next [A,B,D]: prefix 2, C closed, D opened.
        /// </summary>
        private void WriteIdTree(JsWriter writer)
        {
            writer.OpenObject();
            var entries = Seq.ITqD(_context.IdPaths());
            var parentIds = CollectParentIds(Seq.Select(entries, entry => entry.First));
            var current = new List<Guid>();
            foreach (var entry in entries)
            {
                var path = entry.First;
                // A direct child of the open chain whose id is not in the parent set is written as
                // a closed leaf, leaving current unchanged.
                if (IsChildPath(current, path) && !parentIds.Contains(path[path.Count - 1]))
                {
                    writer.WriteName(path[path.Count - 1]);
                    using (writer.BuildObject())
                        writer.WriteString(StringTable.Get(265658), entry.Second(), false, false);
                    continue;
                }

                // At most path.Count - 1 ids are compared, so the path's own last id is never
                // counted as shared.
                var common = 0;
                var max = Math.Min(current.Count, path.Count - 1);
                while (common < max && current[common] == path[common])
                    common++;

                // Objects below the shared prefix are closed before the new branch opens.
                var toClose = current.Count - common;
                for (var i = 0; i < toClose; i++)
                    writer.CloseObject();

                int levels;
                if (path.Count != 0 || !parentIds.Contains(path[path.Count - 1]))
                    levels = path.Count - common;
                else
                    levels = 0;

                if (levels > 0)
                {
                    for (var n = path.Count - levels; n < path.Count; n++)
                    {
                        writer.WriteName(path[n]);
                        writer.OpenObject();
                        writer.WriteString(StringTable.Get(265658), entry.Second(), false, false);
                    }

                    // current becomes the whole path, so all its levels stay open for later
                    // children.
                    current = path;
                }
                else
                {
                    writer.WriteName(path[path.Count - 1]);
                    using (writer.BuildObject())
                        writer.WriteString(StringTable.Get(265658), entry.Second(), false, false);
                }
            }

            // Closes what remains of the open chain, then the outer object.
            for (var i = 0; i < current.Count; i++)
                writer.CloseObject();
            writer.CloseObject();
        }

        /// <summary>
        /// Creates three output folders, writes the document file, then copies resources without
        /// rewriting the start page. A copy IOException is rethrown as an Exception whose message
        /// holds the output path, with the described IO error as inner exception.
        /// </summary>
        private void PrepareOutput(ProjectDocument document)
        {
            Directory.CreateDirectory(FileUtil.Combine(new[] { OutputPath, StringTable.Get(265678) }));
            Directory.CreateDirectory(FileUtil.Combine(new[] { OutputPath, HtmlWriter.ImagesFolder }));
            Directory.CreateDirectory(FileUtil.Combine(new[] { OutputPath, StringTable.Get(265690) }));
            WriteDocumentFile(document);
            try
            {
                CopyResources(PrototypeSettings.ResourceSourcePath(), OutputPath, false);
            }
            catch (IOException e)
            {
                var error = App.Services().DescribeIoError(e);
                throw new Exception(string.Concat(StringTable.Get(265706), OutputPath, StringTable.Get(13720), error.Message), error);
            }
        }

        /// <summary>
        /// Separate mode copies the whole resource folder. Combined mode with writeStartPage copies
        /// it through a filter built from the script paths, copies one script explicitly and writes
        /// four bundles with CombineFiles. Combined mode without writeStartPage copies everything.
        /// Only with writeStartPage is the start page rewritten, replacing two placeholder strings
        /// with the script blocks built here.
        /// </summary>
        public static void CopyResources(object sourceDir, object targetDir, bool writeStartPage)
        {
            var sourcePrototypeResDir = (string)sourceDir;
            var preStartHtml = new ScriptBuilder();
            var postStartHtml = new ScriptBuilder();
            // The pre-start block starts with the build version text, empty when there is none,
            // followed by a common script.
            preStartHtml.AppendFormat(BuildInfo.Version?.ToString() ?? "", Array.Empty<object>());
            preStartHtml.AddScript(StringTable.Get(264128), null);
            if (!UseCombinedScripts)
            {
                FileUtil.CopyDirectory(sourcePrototypeResDir, targetDir, null);
                Seq.IT4E(PlayerScripts, js => preStartHtml.AddScript(js, null));
            }
            else if (writeStartPage)
            {
                var libraryPaths = Seq.ITqD(Seq.Select(LibraryScripts, js => new FileInfo(Path.Combine(sourcePrototypeResDir, js)).FullName));
                var corePaths = Seq.ITqD(Seq.Select(CoreScripts, js => new FileInfo(Path.Combine(sourcePrototypeResDir, js)).FullName));
                var playerPaths = Seq.ITqD(Seq.Select(PlayerScripts, js => new FileInfo(Path.Combine(sourcePrototypeResDir, js)).FullName));
                var pluginPaths = Seq.ITqD(Seq.Select(PluginScripts, js => new FileInfo(Path.Combine(sourcePrototypeResDir, js)).FullName));
                var allJsSourcePaths = Seq.ITup(Seq.ITup(Seq.ITup(libraryPaths, corePaths), pluginPaths), pluginPaths);
                FileUtil.CopyDirectory(sourcePrototypeResDir, targetDir, info => Seq.zT4Q(allJsSourcePaths, info.FullName));
                // This script is copied separately in combined mode, so it exists as its own file
                // beside the bundles.
                File.Copy(Path.Combine(sourcePrototypeResDir, StringTable.Get(265784)), Path.Combine((string)targetDir, StringTable.Get(265784)), true);
                CombineFiles(libraryPaths, Path.Combine((string)targetDir, StringTable.Get(264206)));
                CombineFiles(corePaths, Path.Combine((string)targetDir, StringTable.Get(264276)));
                CombineFiles(playerPaths, Path.Combine((string)targetDir, StringTable.Get(265856)));
                CombineFiles(pluginPaths, Path.Combine((string)targetDir, StringTable.Get(265918)));
                preStartHtml.AddScript(StringTable.Get(265856), null);
                postStartHtml.AddScript(StringTable.Get(265918), null);
            }
            else
            {
                FileUtil.CopyDirectory(sourcePrototypeResDir, targetDir, null);
            }

            if (!writeStartPage)
                return;

            // The source start page is read whole and written to targetDir with StreamWriter's
            // default UTF-8 encoding.
            var reader = new StreamReader(Path.Combine(sourcePrototypeResDir, StringTable.Get(70810)));
            var content = reader.ReadToEnd();
            content = content.Replace(StringTable.Get(265982), preStartHtml.Content().ToString()).Replace(StringTable.Get(266028), postStartHtml.Content().ToString());
            reader.Close();
            var streamWriter = new StreamWriter(Path.Combine((string)targetDir, StringTable.Get(70810)));
            streamWriter.Write(content);
            streamWriter.Close();
        }

        /// <summary>
        /// Concatenates files in the given order into one UTF-8 file. A header is formatted with
        /// the current UTC time and build version; each file then gets a marker with its name,
        /// followed by its content passed through StringUtil.EscapeScript. A missing source file
        /// throws from OpenText.
        /// </summary>
        public static void CombineFiles(IEnumerable<string> filePaths, object targetPath)
        {
            var streamWriter = new StreamWriter(File.Create((string)targetPath), Encoding.UTF8);
            streamWriter.Write(StringTable.Get(266076), DateTime.UtcNow, (object)BuildInfo.Version);
            foreach (var filePath in filePaths)
            {
                var fileInfo = new FileInfo(filePath);
                using (var reader = fileInfo.OpenText())
                {
                    streamWriter.Write(StringTable.Get(266132), fileInfo.Name);
                    streamWriter.Write(StringUtil.EscapeScript(reader.ReadToEnd()));
                }
            }

            streamWriter.Flush();
            streamWriter.Close();
        }

        /// <summary>
        /// Needs an existing context; web-font use is read right after the stylesheet is set.
        /// </summary>
        private void ApplyStyleSheet(StyleSheet styleSheet)
        {
            _context.SetStyleSheet(styleSheet);
            UsesWebFonts = _context.UsesWebFonts();
        }

        /// <summary>
        /// Renders the stylesheet from the context into the shared stylesheet file, replacing any
        /// earlier one.
        /// </summary>
        private void WriteStyleSheet(StyleSheet styleSheet)
        {
            using (var streamWriter = CreateWriter(FileUtil.Combine(new[] { OutputPath, HtmlWriter.StyleSheetFile })))
                streamWriter.Write(_context.RenderStyleSheet(styleSheet));
        }

        /// <summary>
        /// A page outside idsToInclude is not written. With ReserveHiddenPageNames it still takes a
        /// file name, so visible pages cannot claim that name, and its children are visited,
        /// placing included descendants at this level. Folders, which have no page, use the folder
        /// name, a fixed type and an empty URL. Pages get their unique file name plus an extension.
        /// </summary>
        private void WriteSitemapNode(JsWriter writer, SitemapNode node, List<Guid> idsToInclude)
        {
            var document = _settings.Document();
            var pageId = document.Sitemap.PageIdFor(node);
            var page = document.FindPage(pageId);
            if (!idsToInclude.Contains(pageId))
            {
                if (_settings.ReserveHiddenPageNames())
                {
                    if (page != null)
                        GetPageFileName(_settings.Document(), pageId, _usedFileNames, FileNamesForPageIds);
                    node.Children?.ForEach(child => WriteSitemapNode(writer, child, idsToInclude));
                }

                return;
            }

            var pageName = "";
            var shortId = "";
            string pageType;
            if (page != null)
            {
                pageName = page.Name();
                pageType = page.PageType();
                shortId = page.ShortId();
            }
            else
            {
                if (document.Sitemap.ItemFor(node) is SitemapFolder folder)
                    pageName = folder.Name;
                pageType = StringTable.Get(66250);
            }

            writer.WriteObject(() =>
            {
                writer.WriteString(StringTable.Get(53298), shortId, false, false);
                writer.WriteString(StringTable.Get(281328), pageName, false, false);
                writer.WriteString(StringTable.Get(214688), pageType, false, false);
                writer.WriteString(StringTable.Get(152), pageType != StringTable.Get(66250)
                    ? string.Concat(GetPageFileName(_settings.Document(), pageId, _usedFileNames, FileNamesForPageIds), StringTable.Get(71792))
                    : "", false, false);
                // The child array is written only when Seq.tTqa accepts the children.
                if (Seq.tTqa(node.Children))
                {
                    writer.WriteName(StringTable.Get(53278), false);
                    writer.WriteArray(() =>
                    {
                        foreach (var child in node.Children)
                            WriteSitemapNode(writer, child, idsToInclude);
                    });
                }
            });
        }

        /// <summary>
        /// Recomputes names over the whole sitemap with fresh name sets, so the result depends only
        /// on tree order; returns null for a page the walk did not name.
        /// </summary>
        public static string GetFileNameForPage(object document, Guid pageId)
        {
            var usedNames = new ItemSet<string>();
            var fileNames = new Hashtable();
            var lookup = new LookupTable<string, Guid>();
            foreach (var node in ((ProjectDocument)document).Sitemap.Tree.Children)
                CollectFileNames(document, node, usedNames, fileNames, lookup, false);
            if (fileNames.ContainsKey(pageId))
                return (string)fileNames[pageId];
            return null;
        }

        /// <summary>
        /// Same walk, returning name-to-page entries. With lowerCase the names are lower-cased
        /// invariantly; on a repeated name the first page is kept.
        /// </summary>
        public static LookupTable<string, Guid> BuildFileNameLookup(object document, bool lowerCase)
        {
            var lookup = new LookupTable<string, Guid>();
            var usedNames = new ItemSet<string>();
            var fileNames = new Hashtable();
            foreach (var node in ((ProjectDocument)document).Sitemap.Tree.Children)
                CollectFileNames(document, node, usedNames, fileNames, lookup, lowerCase);
            return lookup;
        }

        /// <summary>
        /// Depth first: a node's page is named before its children. A node whose page FindPage
        /// cannot resolve gets no name, but its children are still visited.
        /// </summary>
        private static void CollectFileNames(object document, object node, ItemSet<string> usedNames, object fileNames, LookupTable<string, Guid> lookup, bool lowerCase)
        {
            var pageId = ((ProjectDocument)document).Sitemap.PageIdFor((SitemapNode)node);
            if (((DocumentBase)document).FindPage(pageId) != null)
            {
                var name = GetPageFileName(document, pageId, usedNames, fileNames);
                if (lowerCase)
                    name = name.ToLowerInvariant();
                if (!lookup.ContainsKey(name))
                    lookup.Add(name, pageId);
            }

            if (Seq.tTqa(((SitemapNode)node).Children))
            {
                foreach (var child in ((SitemapNode)node).Children)
                    CollectFileNames(document, child, usedNames, fileNames, lookup, lowerCase);
            }
        }

        /// <summary>
        /// Uses the first 50 characters as a file name. The name is returned unless its lower-case
        /// form is taken or it equals a reserved string-table name, ignoring case. Otherwise a
        /// separator and a counter from 1 are appended until the result is unused. Example: with
        /// "home" taken, "Home" becomes "Home" + separator + "1". After 9999 tries the last
        /// candidate is returned.
        /// </summary>
        private static string MakeUniqueFileName(ItemSet<string> usedNames, object name, Guid pageId)
        {
            var fileName = HtmlUtil.ToFileName(StringUtil.First(name, 50));
            if (!usedNames.Contains(fileName.ToLowerInvariant()) && !fileName.Equals(StringTable.Get(71846), StringComparison.InvariantCultureIgnoreCase))
                return fileName;

            var candidate = "";
            for (var i = 1; i < 10000; i++)
            {
                candidate = string.Concat(fileName, StringTable.Get(68370), i.ToString());
                if (!usedNames.Contains(candidate.ToLowerInvariant()))
                    return candidate;
            }

            return candidate;
        }

        /// <summary>
        /// Returns the stored name, or makes a unique one, records its lower-case form as used and
        /// stores it, so repeat calls return the same name. FindPage must resolve the id when no
        /// name is stored.
        /// </summary>
        private static string GetPageFileName(object document, Guid pageId, ItemSet<string> usedNames, object fileNames)
        {
            var fileNameTable = (Hashtable)fileNames;
            var fileName = (string)fileNameTable[pageId];
            if (fileName == null)
            {
                var pageName = ((DocumentBase)document).FindPage(pageId).Name();
                fileName = MakeUniqueFileName(usedNames, pageName, pageId);
                usedNames.Add(fileName.ToLowerInvariant());
                fileNameTable[pageId] = fileName;
            }

            return fileName;
        }

        /// <summary>
        /// Skipped by a debug flag or when _settings.OptimizePng is off. Filters image files by a
        /// string-table extension, maps them to output paths and optimizes them in parallel up to
        /// the configured limit. Logged failures are appended to a timestamped file in the error
        /// log directory; failing to write it is ignored.
        /// </summary>
        private void OptimizeImages(IEnumerable<string> imageFiles)
        {
            if (DebugFlags.SkipImageOptimization())
                return;
            if (!_settings.OptimizePng)
                return;

            var images = Seq.ITqD(Seq.Select(Seq.bTuF(imageFiles, path => path.EndsWith(StringTable.Get(2594))), ToOutputPath));
            if (Seq.IsEmpty(images))
                return;

            _optimizationLog.Clear();
            var options = new ParallelOptions();
            options.MaxDegreeOfParallelism = _settings.MaxParallelism();
            Parallel.ForEach(images, options, image => OptimizeImage(image, _settings.OptimizePngLevel));
            if (_optimizationLog.Length > 0)
            {
                try
                {
                    var logWriter = new StreamWriter(Path.Combine(ErrorLog.Directory(), string.Format(StringTable.Get(266178), DateTime.Now)), true);
                    logWriter.Write(_optimizationLog);
                    logWriter.Close();
                }
                catch (Exception)
                {
                }
            }
        }

        /// <summary>
        /// Runs the external optimizer on one image with formatted arguments and no window.
        /// Standard error is read to the end before WaitForExit, so the process cannot stall on a
        /// full error pipe. A non-zero exit code or any exception is appended to the shared log
        /// under its lock.
        /// </summary>
        private void OptimizeImage(string imagePath, int imageOptimizationLevel)
        {
            try
            {
                var arguments = string.Format(StringTable.Get(266234), imageOptimizationLevel, imagePath);
                var startInfo = new ProcessStartInfo(App.Information.ImageOptimizerPath(), arguments);
                startInfo.UseShellExecute = false;
                startInfo.CreateNoWindow = true;
                startInfo.RedirectStandardOutput = true;
                startInfo.RedirectStandardError = true;
                using (var process = Process.Start(startInfo))
                {
                    var errorOutput = process.StandardError.ReadToEnd();
                    process.WaitForExit();
                    if (process.ExitCode != 0)
                    {
                        lock (_optimizationLog)
                            _optimizationLog.AppendFormat(StringTable.Get(266260), DateTime.UtcNow, imagePath, imageOptimizationLevel, errorOutput);
                    }
                }
            }
            catch (Exception e)
            {
                lock (_optimizationLog)
                    _optimizationLog.Append(ExceptionText.Describe(e));
            }
        }

        /// <summary>
        /// Callback CollectErrors passes to Scope.Set to install the active error list.
        /// </summary>
        private void SetErrors(List<GenerationError> errors)
        {
            _errors = errors;
        }

        /// <summary>
        /// Method-group target for the Seq.IT4E calls in AddScripts.
        /// </summary>
        private void AddScript(string script)
        {
            _context.Html().AddScript(script, null);
        }

        /// <summary>
        /// Maps an image file name to its path under the output folder for OptimizeImages.
        /// </summary>
        private string ToOutputPath(string fileName)
        {
            return Path.Combine(OutputPath, fileName);
        }
    }
}
