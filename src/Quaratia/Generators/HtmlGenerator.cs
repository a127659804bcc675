/*
 * Generates an HTML prototype in the configured output directory. A document-wide script is
 * written first, holding the configuration, sitemap, script lists, global variable defaults and
 * styles; player resources are copied next, then an HTML file and a data script for each selected
 * page, and a stylesheet last. All writing methods share one GenerationContext that holds the page
 * file names, image lists, object paths and the page HTML builder, so CreateContext must run
 * before any of them. Generate raises its events in a fixed order and checks IsCanceled after most
 * of them. Static helpers derive unique page file names from the sitemap, bundle scripts and pass
 * PNG files to an external optimizer in parallel.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Text;
using System.Threading.Tasks;
using Quaratia.DocumentModel;
using Quaratia.DocumentModel.Objects;
using Quaratia.DocumentModel.SpecGen;
using Quaratia.GarbageCollection;
using Quaratia.Platform;
using Quaratia.Utilities;
using Quaratia.Localization;
using StringUtil = global::MelsaVan.StringExtensions;
using Quaratia.Utils;
using AdaptiveView = global::dln.ulx;

namespace Quaratia.Generators
{
    /// <summary>
    /// The static entry points RegenerateDocument and GeneratePage build a new instance for each
    /// call, so their per-instance state starts empty. Calling Generate on an existing instance
    /// replaces the context through CreateContext but keeps the same m_usedFileNames set.
    /// </summary>
    public class HtmlGenerator
    {
        /// <summary>
        /// When set, the player scripts are bundled into combined files instead of being referenced one by one.
        /// </summary>
        public static bool CombineScripts;

        /// <summary>
        /// Added as the last script of every page body by WritePageHtml, after all page content.
        /// </summary>
        private static string s_pageLoadScript;
        /// <summary>
        /// Relative script names, resolved against the prototype resources directory. Each page
        /// lists them one by one when CombineScripts is off; CopyPlayerResources concatenates them
        /// into a bundle when it is on and the index is rewritten.
        /// </summary>
        private static readonly string[] s_coreScriptFiles;
        /// <summary>
        /// Treated like s_coreScriptFiles but bundled separately, and referenced after the document
        /// script when scripts are not combined.
        /// </summary>
        private static readonly string[] s_playerScriptFiles;
        /// <summary>
        /// Referenced from the rewritten index page, either one by one or as a single bundle,
        /// rather than from each generated page.
        /// </summary>
        private static readonly string[] s_preStartScriptFiles;
        /// <summary>
        /// Listed by name in the document script's plugin array and, when combined, also bundled by
        /// CopyPlayerResources.
        /// </summary>
        private static readonly string[] s_pluginScriptFiles;
        /// <summary>
        /// Listed by name in the document script's extra-scripts array. No other code here reads
        /// it.
        /// </summary>
        private static readonly string[] s_extraScriptFiles;

        /// <summary>
        /// Supplies the output directory, the selected page ids, the display flags and the
        /// optimizer settings. It is read throughout and never replaced.
        /// </summary>
        private readonly GeneratorSettings m_configuration;
        /// <summary>
        /// Lower-cased file names already handed out. GetOrCreatePageFileName adds each new name,
        /// so CreateUniqueFileName can tell names apart without regard to case during the sitemap
        /// walk.
        /// </summary>
        private readonly HashSetEx<string> m_usedFileNames;
        /// <summary>
        /// Stays null until CreateContext runs, so PageFileNames and PageCount throw a
        /// NullReferenceException if read before any generation method has started.
        /// </summary>
        private GenerationContext m_context;
        /// <summary>
        /// Copied from the context when a stylesheet is applied. WritePageHtml emits web font
        /// markup when either this copy or the context's current flag is set.
        /// </summary>
        private bool m_usesWebFonts;
        private string m_statusMessage;
        /// <summary>
        /// Can be set by event handlers. Generate and GeneratePageFile check it right after raising
        /// events and stop with a cancel result.
        /// </summary>
        private bool m_isCanceled;

        /// <summary>
        /// Each event keeps its subscribers in its own HandlerCollection, and the matching On
        /// method invokes them with this generator as sender.
        /// </summary>
        private readonly HandlerCollection m_generationStartingHandlers;
        private readonly HandlerCollection m_generationStartedHandlers;
        private readonly HandlerCollection m_pagesGeneratedHandlers;
        private readonly HandlerCollection m_statusMessageChangedHandlers;
        private readonly HandlerCollection m_resourcesCopiedHandlers;
        private readonly HandlerCollection m_generationEndedHandlers;

        /// <summary>
        /// Null unless an error-collection scope is active; CollectErrors tests exactly that. While
        /// a list is present, page exceptions are recorded and generation goes on instead of the
        /// exception being rethrown.
        /// </summary>
        private List<GenerationError> m_errors;
        /// <summary>
        /// Shared by the parallel OptimizeImage calls, so every append happens under a lock on this
        /// builder.
        /// </summary>
        private readonly StringBuilder m_optimizationLog;

        #region Constructor

        /// <summary>
        /// Only stores the settings and creates empty collections. The generation context is not
        /// built until a generation method calls CreateContext.
        /// </summary>
        public HtmlGenerator(GeneratorSettings configuration) {
            m_usedFileNames = new HashSetEx<string>();
            m_generationStartingHandlers = new HandlerCollection();
            m_generationStartedHandlers = new HandlerCollection();
            m_pagesGeneratedHandlers = new HandlerCollection();
            m_statusMessageChangedHandlers = new HandlerCollection();
            m_resourcesCopiedHandlers = new HandlerCollection();
            m_generationEndedHandlers = new HandlerCollection();
            m_optimizationLog = new StringBuilder();
            m_configuration = configuration;
        }

        #endregion

        #region Properties

        string OutputDirectory {
            get {
                return m_configuration.OutputDirectory;
            }
        }

        /// <summary>
        /// Maps page Guids to file names without an extension. The sitemap pass inside
        /// WriteDocumentJs fills it, so page lookups give null before that pass has run.
        /// </summary>
        public Hashtable PageFileNames {
            get {
                return m_context.PageFileNames;
            }
        }

        private bool UsesWebFonts {
            get { return m_usesWebFonts; }
            set { m_usesWebFonts = value; }
        }

        public string StatusMessage {
            get { return m_statusMessage; }
            private set { m_statusMessage = value; }
        }

        public bool IsCanceled {
            get { return m_isCanceled; }
            set { m_isCanceled = value; }
        }

        /// <summary>
        /// Counts every named page. When GenerateAllPageNames is set, that includes names reserved
        /// for pages that are not generated.
        /// </summary>
        public int PageCount {
            get { return PageFileNames.Count; }
        }

        /// <summary>
        /// True only while BeginErrorCollection has installed a list through SetErrors.
        /// </summary>
        private bool CollectErrors {
            get { return m_errors != null; }
        }

        #endregion

        #region Events

        /// <summary>
        /// Generate raises Starting, Started, ResourcesCopied, PagesGenerated and Ended in that
        /// order, plus StatusMessageChanged once per page file written. Setting IsCanceled in a
        /// handler takes effect at the next check.
        /// </summary>
        public event EventHandler GenerationStarting {
            add { m_generationStartingHandlers.Add(value, true); }
            remove { m_generationStartingHandlers.Remove(value); }
        }

        protected void OnGenerationStarting(EventArgs e) {
            m_generationStartingHandlers.Invoke(this, e);
        }

        public event EventHandler GenerationStarted {
            add { m_generationStartedHandlers.Add(value, true); }
            remove { m_generationStartedHandlers.Remove(value); }
        }

        protected void OnGenerationStarted(EventArgs e) {
            m_generationStartedHandlers.Invoke(this, e);
        }

        public event EventHandler PagesGenerated {
            add { m_pagesGeneratedHandlers.Add(value, true); }
            remove { m_pagesGeneratedHandlers.Remove(value); }
        }

        protected void OnPagesGenerated(EventArgs e) {
            m_pagesGeneratedHandlers.Invoke(this, e);
        }

        /// <summary>
        /// Raised just before each page file is written; StatusMessage then holds that page's file
        /// name.
        /// </summary>
        public event EventHandler StatusMessageChanged {
            add { m_statusMessageChangedHandlers.Add(value, true); }
            remove { m_statusMessageChangedHandlers.Remove(value); }
        }

        protected void OnStatusMessageChanged(EventArgs e) {
            m_statusMessageChangedHandlers.Invoke(this, e);
        }

        public event EventHandler ResourcesCopied {
            add { m_resourcesCopiedHandlers.Add(value, true); }
            remove { m_resourcesCopiedHandlers.Remove(value); }
        }

        protected void OnResourcesCopied(EventArgs e) {
            m_resourcesCopiedHandlers.Invoke(this, e);
        }

        public event EventHandler GenerationEnded {
            add { m_generationEndedHandlers.Add(value, true); }
            remove { m_generationEndedHandlers.Remove(value); }
        }

        protected void OnGenerationEnded(EventArgs e) {
            m_generationEndedHandlers.Invoke(this, e);
        }

        #endregion

        #region Error Collection

        /// <summary>
        /// Returns null when a list is already being collected, so the outer scope keeps ownership,
        /// and also when running headless, where page exceptions are rethrown instead of recorded.
        /// A using statement accepts a null resource, so callers can wrap this call without
        /// checking the result.
        /// </summary>
        private IDisposable BeginErrorCollection() {
            if (CollectErrors)
                return null;
            if (AppEnvironment.IsHeadless())
                return null;
            return ScopeGuard.SetValue<List<GenerationError>>(SetErrors, null, new List<GenerationError>());
        }

        /// <summary>
        /// Called inside the collection scope, before it is disposed. No report is produced when
        /// nothing was recorded, so a clean run finishes with a null report.
        /// </summary>
        private ErrorReport CreateErrorReport() {
            if (m_errors == null || m_errors.Count == 0)
                return null;
            return new ErrorReport(StringPool.Get(262596), m_errors);
        }

        private void SetErrors(List<GenerationError> errors) {
            m_errors = errors;
        }

        #endregion

        #region Generation

        /// <summary>
        /// Cancel checks follow GenerationStarting, GenerationStarted, PagesGenerated and
        /// GenerationEnded, and GeneratePageFile checks after each status change. The document
        /// files and resources are written before error collection begins, so exceptions there
        /// always reach the caller. After a finished run the start page is opened in the preview
        /// browser.
        /// </summary>
        public GenerationResult Generate(IProjectFileViewModel file, HashSetEx<Guid> pageIdsToGenerate = null, Dictionary<string, string> googleFonts = null, List<string> sketchFonts = null)
        {
            OnGenerationStarting(EventArgs.Empty);

            // Check to see whether user canceled generation
            if (IsCanceled)
                return GenerationResult.Cancel(null);

            OnGenerationStarted(EventArgs.Empty);
            if (IsCanceled)
                return GenerationResult.Cancel(null);

            // A fresh context is required each run; ApplyStyleSheet and every writer below read
            // it.
            CreateContext();
            ApplyStyleSheet(file.QuaratiaRpModel.StyleSheet);
            // This writes the sitemap and so fills PageFileNames, which the check below depends
            // on.
            WriteDocumentFiles(file.QuaratiaRpModel);

            // When no page was given this particular file name, the start file (the same name that
            // is opened below and rewritten by CopyPlayerResources) is copied under a second name,
            // overwriting any file already there.
            if (!PageFileNames.ContainsValue(StringPool.Get(72194)))
            {
                File.Copy(Path.Combine(OutputDirectory, StringPool.Get(71198)), Path.Combine(OutputDirectory, StringPool.Get(262646)), true);
            }

            OnResourcesCopied(EventArgs.Empty);

            using (BeginErrorCollection())
            {
                // The argument is true only when this generator is not collecting errors itself.
                // Load errors are merged into m_errors after the pages only when collecting.
                using (file.CollectLoadErrors(!CollectErrors))
                {
                    // A false result comes from a cancel during a status change, and is reported
                    // along with any errors recorded so far.
                    if (!GeneratePages(file, pageIdsToGenerate, googleFonts, sketchFonts))
                        return GenerationResult.Cancel(CreateErrorReport());

                    IReadOnlyList<GenerationError> loadErrors = file.GetLoadErrors();
                    if (loadErrors != null && loadErrors.Count > 0 && CollectErrors)
                        m_errors.AddRange(loadErrors);
                }

                // Written after all pages and from the same context the pages used.
                WriteStylesCss(file.QuaratiaRpModel.StyleSheet);

                OnPagesGenerated(EventArgs.Empty);
                if (IsCanceled)
                    return GenerationResult.Cancel(CreateErrorReport());

                OnGenerationEnded(EventArgs.Empty);
                if (IsCanceled)
                    return GenerationResult.Cancel(CreateErrorReport());

                // Starts from the default file. In a debug run the preview view option may pick
                // one of two other files; any other option keeps the default.
                string startFile = StringPool.Get(71198);
                if (AppEnvironment.RunDebug)
                {
                    switch (PreviewSettings.ViewOptions)
                    {
                        case PrototypeViewOptions.PagesOpen:
                            startFile = StringPool.Get(262670);
                            break;
                        case PrototypeViewOptions.PlayerMinimized:
                            startFile = StringPool.Get(262716);
                            break;
                    }
                }

                string startPath = Path.Combine(OutputDirectory, startFile);
                // A failure to open the browser is logged and shown to the user but not rethrown,
                // so the result below is still a finished one.
                try
                {
                    // Turns the local path into an absolute file URI. The Uri constructor throws
                    // for a path it cannot parse, and the catch below handles that.
                    string url = new Uri(startPath).AbsoluteUri;
                    Browser browser = !AppEnvironment.RunDebug ? PreviewSettings.Browser : PreviewSettings.DebugBrowser;
                    AppHost.Current.OpenUrl(url, browser);
                }
                catch (Exception ex)
                {
                    Logger.Error(ex);
                    AppHost.Current.ShowError(Localizer.Format(StringPool.Get(262748), startPath));
                }

                return GenerationResult.Finish(CreateErrorReport());
            }
        }

        /// <summary>
        /// Takes untyped arguments and casts them, so arguments of the wrong type throw an
        /// InvalidCastException. Only the document script and resources are rewritten, not any
        /// page.
        /// </summary>
        public static void RegenerateDocument(object settings, object file) {
            new HtmlGenerator((GeneratorSettings)settings).RegenerateDocumentFiles((IProjectFileViewModel)file);
        }

        private void RegenerateDocumentFiles(IProjectFileViewModel file) {
            // Refresh is suspended on the model while the document files are rewritten.
            using (file.QuaratiaRpModel.SuspendRefresh(null))
            {
                CreateContext();
                WriteDocumentFiles(file.QuaratiaRpModel);
            }
        }

        /// <summary>
        /// Untyped entry point for writing one page; the arguments are cast to the expected types.
        /// </summary>
        public static void GeneratePage(object settings, object file, object page, bool singlePage = false, Dictionary<string, string> googleFonts = null, List<string> sketchFonts = null) {
            new HtmlGenerator((GeneratorSettings)settings).GenerateSinglePage((IProjectFileViewModel)file, (PageItem)page, singlePage, googleFonts, sketchFonts);
        }

        /// <summary>
        /// Unlike GeneratePages, this raises no events and collects no errors, so exceptions reach
        /// the caller. The using scopes are disposed in reverse order after the stylesheet is
        /// written. A page that received no file name during the sitemap pass, because it is not
        /// among the configured ids and GenerateAllPageNames is off, gets no HTML or data file;
        /// only the document files and the stylesheet are written.
        /// </summary>
        private void GenerateSinglePage(IProjectFileViewModel file, PageItem page, bool singlePage, Dictionary<string, string> googleFonts = null, List<string> sketchFonts = null) {
            using (AppHost.Current.CollectGarbage(GCLevel.Normal))
            using (new ScopeGuard(() => VariableScope.Clear(null), null))
            using (RepeaterFunctions.WithTemporaryCachePermission(page.Diagram))
            using (page.SetView(null))
            {
                CreateContext();
                ApplyStyleSheet(page.DocumentModel.StyleSheet);
                // Runs the sitemap pass that fills PageFileNames, so the lookup below needs it.
                WriteDocumentFiles(file.QuaratiaRpModel);

                // The page's adaptive view set stays applied while its HTML and data are produced.
                using (page.DocumentModel.SetAdaptiveViewSet(AdaptiveViewUtil.AdaptiveViewSet(page)))
                {
                    m_context.SetPage(page, m_configuration.ViewOptions);
                    string fileName = (string)PageFileNames[page.PackageId];
                    if (!string.IsNullOrEmpty(fileName))
                    {
                        m_context.BeginPage(fileName, singlePage);
                        WritePageHtml(page.PackageId, page, googleFonts, sketchFonts);
                        // Page data is serialized inside the document's global variable scope, as
                        // GeneratePageFile also does.
                        using (VariableScope.Enter(m_configuration.DocumentModel.GlobalVariableSet))
                        {
                            WritePageData(page.PackageId, page);
                        }
                    }
                }

                WriteStylesCss(file.QuaratiaRpModel.StyleSheet);
            }
        }

        /// <summary>
        /// The configured page ids are narrowed to pageIdsToGenerate when one is given. It returns
        /// false only when a page write is canceled; page exceptions are either recorded or
        /// rethrown.
        /// </summary>
        private bool GeneratePages(IProjectFileViewModel file, HashSetEx<Guid> pageIdsToGenerate, Dictionary<string, string> googleFonts, List<string> sketchFonts) {
            using (file.QuaratiaRpModel.SuspendRefresh(null))
            {
                IEnumerable<Guid> pageIds = m_configuration.PageIds;
                if (pageIdsToGenerate != null)
                    pageIds = pageIds.Intersect(pageIdsToGenerate);

                // The references are turned into a list before the loop, so generating pages does
                // not enumerate the collection while it is being walked.
                foreach (PageReference pageReference in new PageReferenceCollection(file, pageIds).ToList())
                {
                    if (pageIdsToGenerate != null)
                    {
                        // When only a subset is generated, the context's image records and image
                        // cache are reset before each page.
                        m_context.ImageFiles.Clear();
                        m_context.ImageCache.Clear();
                    }
                    try
                    {
                        if (!GeneratePageFile(file, googleFonts, sketchFonts, pageReference))
                            return false;
                    }
                    catch (Exception ex)
                    {
                        // When collecting, the failure is recorded with the page's id and, if
                        // known, its name, and the loop moves on to the next page. Otherwise
                        // throw; rethrows with the original stack.
                        if (CollectErrors)
                        {
                            var error = new GenerationError(StringPool.Get(263710), ex);
                            error.PackageId = pageReference.PackageId;
                            error.SetPageName(pageReference.Item?.GetPageInfo()?.Name);
                            m_errors.Add(error);
                        }
                        else
                        {
                            throw;
                        }
                    }
                }

                // Distinct removes duplicates, since several objects or pages can map to the same
                // image file.
                OptimizeImages(m_context.ImageFiles.Values.Distinct());
            }
            return true;
        }

        /// <summary>
        /// Uses the referenced item when one is loaded, or else builds a placeholder PageItem
        /// carrying only the package id. The garbage-collection level depends on IsPublishing. The
        /// page is released and disposed after its files are written. It returns false only on a
        /// cancel after the status change.
        /// </summary>
        private bool GeneratePageFile(IProjectFileViewModel file, Dictionary<string, string> googleFonts, List<string> sketchFonts, PageReference pageReference) {
            IAppHost appHost = AppHost.Current;
            using (appHost.CollectGarbage((GCLevel)(m_configuration.IsPublishing ? 100 : 50)))
            using (new ScopeGuard(() => VariableScope.Clear(null), null))
            {
                PageItem page = null;
                if (pageReference.Item != null)
                    page = (PageItem)pageReference.Item;
                if (page == null)
                {
                    page = new PageItem(file.QuaratiaRpModel, null);
                    page.SetPackageId(pageReference.PackageId);
                }

                using (page.DocumentModel.SetAdaptiveViewSet(AdaptiveViewUtil.AdaptiveViewSet(page)))
                using (RepeaterFunctions.WithTemporaryCachePermission(page.Diagram))
                {
                    m_context.SetPage(page, m_configuration.ViewOptions);
                    // The lookup uses the reference's package id; a page with no file name is
                    // skipped without an error.
                    string fileName = (string)PageFileNames[pageReference.PackageId];
                    if (StringUtil.HasValue(fileName))
                    {
                        StatusMessage = fileName;
                        OnStatusMessageChanged(EventArgs.Empty);
                        if (IsCanceled)
                            return false;

                        m_context.BeginPage(fileName, false);
                        WritePageHtml(pageReference.PackageId, page, googleFonts, sketchFonts);
                        using (VariableScope.Enter(m_configuration.DocumentModel.GlobalVariableSet))
                        {
                            WritePageData(pageReference.PackageId, page);
                        }
                    }
                }

                page.ReleaseMemory();
                page.Dispose();
            }
            return true;
        }

        /// <summary>
        /// Note fields are taken only when annotations are shown inline or in the sidebar: those
        /// that are selected and have a non-empty name. Otherwise the list is empty, which makes
        /// WriteNotes leave out the widget-notes array.
        /// </summary>
        private void CreateContext() {
            var context = new GenerationContext(m_configuration);
            List<string> noteFields;
            if (m_configuration.ShowAnnotations || m_configuration.ShowAnnotationsSidebar)
            {
                noteFields = m_configuration.WidgetNoteFields
                    .Where(field => field.Selected && StringUtil.HasValue(field.Name))
                    .Select(field => field.Name)
                    .ToList();
            }
            else
            {
                noteFields = new List<string>();
            }
            context.SetNoteFields(noteFields);
            m_context = context;
        }

        #endregion

        #region Output Files

        /// <summary>
        /// File.Create truncates an existing file. On an IOException the user is shown a message
        /// naming the path; if ShowMessage returns true the exception is rethrown, otherwise the
        /// loop tries again. Encoding.UTF8 makes StreamWriter write a byte-order mark. The caller
        /// owns the writer and must close it.
        /// </summary>
        private static StreamWriter CreateWriter(string path) {
            while (true)
            {
                try
                {
                    return new StreamWriter(File.Create(path), Encoding.UTF8);
                }
                catch (IOException)
                {
                    if (AppHost.ShowMessage(Localizer.Format(StringPool.Get(263756), path), null))
                        throw;
                }
            }
        }

        private void WriteDocumentFiles(ProjectDocument document) {
            // Directory.CreateDirectory does nothing when the folder already exists, so reruns
            // into the same output directory are fine.
            Directory.CreateDirectory(PathUtil.Combine(new[] { OutputDirectory, StringPool.Get(266028) }));
            Directory.CreateDirectory(PathUtil.Combine(new[] { OutputDirectory, PrototypeOutput.ImagesFolder }));
            Directory.CreateDirectory(PathUtil.Combine(new[] { OutputDirectory, StringPool.Get(266040) }));
            // Written before the resources are copied. An IOException from this call is not
            // wrapped, because it lies outside the try.
            WriteDocumentJs(document);
            try
            {
                CopyPlayerResources(GeneratorSettings.PrototypeResourcesDirectory, OutputDirectory, false);
            }
            catch (IOException ex)
            {
                // A copy failure is rethrown as a plain Exception. Its message combines pooled
                // text, the output directory and the translated message, and the translated
                // exception is kept as the inner one.
                Exception translated = AppHost.Current.TranslateException(ex);
                throw new Exception(StringPool.Get(266056) + OutputDirectory + StringPool.Get(13720) + translated.Message, translated);
            }
        }

        /// <summary>
        /// Writes one JS object framed by a pooled prefix and suffix, with configuration, sitemap,
        /// plugin scripts, extra scripts, global variable defaults and styles in that order. The
        /// sitemap entry assigns the page file names that every later page lookup needs.
        /// </summary>
        private void WriteDocumentJs(ProjectDocument document) {
            StreamWriter stream = CreateWriter(PathUtil.Combine(new[] { OutputDirectory, StringPool.Get(262954) }));
            stream.Write(StringPool.Get(262990));
            JsWriter writer = JsWriter.Create(stream);
            using (writer.BeginObject())
            {
                writer.WriteName(StringPool.Get(263034), false);
                WriteConfiguration(writer, document);
                writer.WriteName(StringPool.Get(263064), false);
                WriteSitemap(writer);
                writer.WriteName(StringPool.Get(263082), false);
                WritePluginScripts(writer);
                writer.WriteName(StringPool.Get(263110), false);
                WriteExtraScripts(writer);
                writer.WriteName(StringPool.Get(263140), false);
                using (writer.BeginObject())
                {
                    // Variable names are lower-cased as keys, so two variables that differ only in
                    // case give the same key.
                    foreach (GlobalVariable variable in document.GlobalVariableSet.Variables)
                        writer.WriteProperty(variable.Name.ToLower(), variable.DefaultValue, false, false);
                }
                writer.WriteName(StringPool.Get(263174), false);
                WriteStyles(document, writer);
            }
            // The JS writer is finished before the suffix goes to the underlying stream.
            writer.Finish();
            stream.Write(StringPool.Get(263198));
            stream.Close();
        }

        /// <summary>
        /// Writes the default style, then the custom styles keyed by the context's style key, then
        /// the style mappings as Guid-to-Guid pairs.
        /// </summary>
        private void WriteStyles(ProjectDocument document, JsWriter writer) {
            using (writer.BeginObject())
            {
                StyleSheet styleSheet = document.StyleSheet;
                writer.WriteName(StringPool.Get(263206), false);
                DataSerializer.WriteStyle(styleSheet.DefaultStyle, writer, m_context, DataSerializer.DefaultStyleFilter, true, null);
                writer.WriteName(StringPool.Get(263234), false);
                using (writer.BeginObject())
                {
                    foreach (NamedStyle style in styleSheet.CustomStyles)
                    {
                        writer.WriteName(m_context.GetStyleKey(style), false);
                        DataSerializer.WriteStyle(style, writer, m_context, DataSerializer.DefaultStyleFilter, true, null);
                    }
                }
                writer.WriteName(StringPool.Get(263262), false);
                using (writer.BeginObject())
                {
                    foreach (KeyValuePair<Guid, Guid> mapping in styleSheet.StyleMappings)
                        writer.WritePair(mapping.Key, mapping.Value);
                }
            }
        }

        /// <summary>
        /// Only the root's children are written, so the tree root itself has no entry. The page ids
        /// are copied into a list for the membership checks in WriteSitemapNode.
        /// </summary>
        private void WriteSitemap(JsWriter writer) {
            using (writer.BeginObject())
            {
                writer.WriteName(StringPool.Get(263296), false);
                using (writer.BeginArray())
                {
                    List<Guid> pageIds = new List<Guid>(m_configuration.PageIds);
                    foreach (SitemapNode node in m_configuration.Document.Sitemap.Tree.Children)
                        WriteSitemapNode(writer, node, pageIds);
                }
            }
        }

        /// <summary>
        /// Two entries are written as true whatever the settings. Document settings are handed to
        /// the context in the middle of the object. The prototype id and the publishing flag appear
        /// only when the feedback plugin is loaded, and the id is left out when it is null or
        /// empty.
        /// </summary>
        private void WriteConfiguration(JsWriter writer, IProjectModel document) {
            using (writer.BeginObject())
            {
                writer.WriteProperty(StringPool.Get(263318), m_configuration.ShowPageNotes, false);
                writer.WriteProperty(StringPool.Get(263348), m_configuration.ShowPageNoteNames, false);
                writer.WriteProperty(StringPool.Get(263386), m_configuration.ShowAnnotations, false);
                writer.WriteProperty(StringPool.Get(263420), m_configuration.ShowAnnotationsSidebar, false);
                writer.WriteProperty(StringPool.Get(263468), true, false);
                writer.WriteProperty(StringPool.Get(263494), DataSerializer.ToJsonName(LinkStyleConverter.Convert(m_configuration.LinkStyle)), false, false);
                writer.WriteProperty(StringPool.Get(263516), m_configuration.LinkFlowsToPages, false);
                writer.WriteProperty(StringPool.Get(263552), m_configuration.LinkFlowsToPagesNewWindow, false);
                writer.WriteProperty(StringPool.Get(263606), m_configuration.UseLabels, false);
                writer.WriteProperty(StringPool.Get(263628), true, false);
                m_context.SetDocumentSettings(document.DocumentSettings);
                writer.WriteProperty(StringPool.Get(263648), m_configuration.LoadFeedbackPlugin, false);
                if (m_configuration.LoadFeedbackPlugin)
                {
                    if (!string.IsNullOrEmpty(m_configuration.PrototypeId))
                        writer.WriteProperty(StringPool.Get(74188), m_configuration.PrototypeId, false, false);
                    writer.WriteProperty(StringPool.Get(263688), m_configuration.IsPublishing, false);
                }
            }
        }

        private void WritePluginScripts(JsWriter writer) {
            using (writer.BeginArray())
            {
                foreach (string script in s_pluginScriptFiles)
                    writer.WriteValue(script, false);
            }
        }

        private void WriteExtraScripts(JsWriter writer) {
            using (writer.BeginArray())
            {
                foreach (string script in s_extraScriptFiles)
                    writer.WriteValue(script, false);
            }
        }

        /// <summary>
        /// A pooled script always comes first. Without combining, the core and player scripts are
        /// listed one by one, then the document script written by WriteDocumentJs, then the page
        /// data file that WritePageData names, under ResourcesPath. With combining, the document
        /// script sits between two bundle files instead.
        /// </summary>
        private void AddPlayerScripts() {
            m_context.PageHtml.AddScript(StringPool.Get(264478), null);
            if (!CombineScripts)
            {
                Array.ForEach(s_coreScriptFiles, AddPageScript);
                Array.ForEach(s_playerScriptFiles, AddPageScript);
                m_context.PageHtml.AddScript(StringPool.Get(262954), null);
                m_context.PageHtml.AddScript(PathUtil.Combine(new[] { m_context.ResourcesPath, StringPool.Get(264698) }), null);
            }
            else
            {
                m_context.PageHtml.AddScript(StringPool.Get(264556), null);
                m_context.PageHtml.AddScript(StringPool.Get(262954), null);
                m_context.PageHtml.AddScript(StringPool.Get(264626), null);
                m_context.PageHtml.AddScript(PathUtil.Combine(new[] { m_context.ResourcesPath, StringPool.Get(264698) }), null);
            }
        }

        private void AddPageScript(string script) {
            m_context.PageHtml.AddScript(script, null);
        }

        #endregion

        #region Fonts

        /// <summary>
        /// Walks every item the page returns (the true argument is passed through) and gathers each
        /// diagram item's font URLs into one set.
        /// </summary>
        public HashSetEx<string> GetGoogleFontUrls(PageItem page, Dictionary<string, string> googleFonts) {
            HashSetEx<string> fontUrls = new HashSetEx<string>();
            foreach (DocumentItem item in page.GetAllItems(true))
            {
                DiagramItem diagramItem = item as DiagramItem;
                if (diagramItem != null)
                    fontUrls.Add(GetFontUrls(diagramItem.StyleCache.TypefaceToCssName, googleFonts));
            }
            return fontUrls;
        }

        /// <summary>
        /// CSS names that contain a pooled marker are skipped. Each family is looked up as is, then
        /// with a pooled suffix added. For example, family F is missing but F plus the suffix
        /// exists, so the second URL is used. A null family skips the first test, and in C# null
        /// plus a string gives the suffix alone.
        /// </summary>
        private static List<string> GetFontUrls(Dictionary<Typeface, string> typefaces, Dictionary<string, string> googleFonts) {
            List<string> fontUrls = new List<string>();
            foreach (KeyValuePair<Typeface, string> typeface in typefaces)
            {
                if (typeface.Value.Contains(StringPool.Get(264716)))
                    continue;

                string familyName = typeface.Key.FamilyName;
                if (familyName != null && googleFonts.ContainsKey(familyName))
                    fontUrls.Add(googleFonts[familyName]);
                else if (googleFonts.ContainsKey(familyName + StringPool.Get(46130)))
                    fontUrls.Add(googleFonts[familyName + StringPool.Get(46130)]);
            }
            return fontUrls;
        }

        #endregion

        #region Page Html

        /// <summary>
        /// Resets the shared page builder and then fills it in a fixed order: title, meta tags,
        /// stylesheets, favicon, fonts, scripts, body markup, the diagram and the page-level
        /// output, and the load script. The data chunks are written before the HTML because the
        /// HTML build needs the chunk count.
        /// </summary>
        private void WritePageHtml(Guid pageId, PageItem page, Dictionary<string, string> googleFonts = null, List<string> sketchFonts = null) {
            string fileName = (string)PageFileNames[pageId];
            m_context.PageHtml.Clear();
            m_context.PageHtml.SetStandalone(false);
            // The title is the document's page name, HTML-encoded; the page is looked up by id in
            // the document model.
            m_context.PageHtml.SetTitle(HtmlText.Encode(m_configuration.DocumentModel.GetPage(pageId).Name, true));
            m_context.PageHtml.AddMeta(StringPool.Get(264734), null, StringPool.Get(264752));
            m_context.PageHtml.AddMeta(StringPool.Get(264786), null, StringPool.Get(264838));
            m_context.PageHtml.SetPage(page);
            m_context.PageHtml.AddStyleSheet(PathUtil.Combine(new[] { PrototypeOutput.ResourcesFolder, StringPool.Get(264866) }));
            m_context.PageHtml.AddStyleSheet(PrototypeOutput.StylesFile);
            m_context.PageHtml.AddStyleSheet(PathUtil.Combine(new[] { m_context.ResourcesPath, StringPool.Get(264904) }));
            if (m_configuration.HasFavicon)
                m_context.PageHtml.SetFavicon(m_configuration.Favicon);

            // Font links are added only for a real page and only when the caller passed font data.
            if (page != null && googleFonts != null)
            {
                HashSetEx<string> fontUrls = GetGoogleFontUrls(page, googleFonts);
                m_context.PageHtml.AddFontLinks(fontUrls);
            }
            if (page != null && sketchFonts != null)
                m_context.PageHtml.AddFontLinks(sketchFonts);

            AddPlayerScripts();
            m_context.PageHtml.BeginBody();
            m_context.PageHtml.AddBodyHtml(StringPool.Get(264928));
            m_context.PageHtml.AddBodyHtml(StringPool.Get(265122));
            m_context.PageHtml.AddBodyHtml(StringPool.Get(265274));
            m_context.PageHtml.OpenBase();
            m_context.PageHtml.OpenPage();
            m_context.PageHtml.OpenContent();

            if (page != null)
            {
                // The page data must be built before the script block variable is assigned and
                // before the diagram is written into the same context.
                m_context.PageData.Build(page, m_context);
                string variableName = StringPool.Get(265430);
                // An empty script block is registered under a pooled variable name, and the page
                // data is then given the same name.
                m_context.PageHtml.AddScriptBlock(variableName, "", null, null, true, null, false, null);
                m_context.PageData.SetVariableName(variableName);
                m_context.SetPageInteractions(page.Interactions);
                PrototypeOutput.WriteDiagram(page.Diagram, m_context);
                // The divs opened above are closed after the diagram and before the page-level
                // output.
                m_context.PageHtml.CloseDivs();
                PrototypeOutput.WritePage(page, m_context);
            }

            m_context.PageHtml.AddScript(s_pageLoadScript, null);
            m_context.PageHtml.EndBody();

            string webFontsHtml;
            // Example: IncludeWebFonts is true and WebFontsHtml is not empty, but neither the
            // context nor the cached flag reports web fonts. The page then gets an empty string.
            if (!m_configuration.IncludeWebFonts || string.IsNullOrEmpty(m_configuration.WebFontsHtml) || !m_context.UsesWebFonts && !UsesWebFonts)
                webFontsHtml = "";
            else
                webFontsHtml = m_configuration.WebFontsHtml;

            // The third argument is not read by WriteDataChunks. The returned count goes into the
            // HTML build.
            int chunkCount = WriteDataChunks(m_context.PageData.Output, m_context.PageFilesDirectory, StringPool.Get(264904));
            // Uses the same extension suffix that sitemap URLs and WritePageData append to file
            // names.
            using (StreamWriter writer = CreateWriter(OutputDirectory + StringPool.Get(29808) + fileName + StringPool.Get(72180)))
            {
                writer.Write(m_context.PageHtml.Build(webFontsHtml, chunkCount, m_context.ResourcesPath));
            }
        }

        /// <summary>
        /// Splits the page data into chunks of at most 4095 closing braces and writes each chunk to its own file.
        /// </summary>
        private static int WriteDataChunks(StringBuilder data, string directory, string unused) {
            // Returns the number of chunk files written. Empty data gives no chunks and 0.
            List<string> chunks = new List<string>();
            int start = 0;
            string text = data.ToString();
            // Each chunk ends just after the 4095th brace counted from its start. For example,
            // with a count of 3, the text a}b}c}d}e becomes a}b}c} followed by a last chunk d}e
            // holding what is left.
            int end = IndexOfNth(text, '}', 4095, 0);
            while (end > -1)
            {
                chunks.Add(data.ToString(start, end - start + 1));
                start = end + 1;
                end = IndexOfNth(text, '}', 4095, start);
            }
            // Text that ends exactly on a counted brace leaves nothing here, so no empty chunk is
            // added.
            if (start < text.Length)
                chunks.Add(data.ToString(start, text.Length - start));

            for (int index = 0; index < chunks.Count; index++)
            {
                // Chunk files go into the given directory, named by index through
                // HtmlScriptBuilder.GetChunkFileName.
                using (StreamWriter writer = CreateWriter(PathUtil.Combine(new[] { directory, HtmlScriptBuilder.GetChunkFileName(index) })))
                {
                    writer.Write(chunks[index]);
                }
            }
            return chunks.Count;
        }

        /// <summary>
        /// Returns the index of the count-th occurrence of value at or after startIndex, or -1 when
        /// there are fewer. A count of zero or less can never match, because found is incremented
        /// before the test. A non-string argument throws an InvalidCastException.
        /// </summary>
        public static int IndexOfNth(object text, char value, int count, int startIndex = 0) {
            string source = (string)text;
            int found = 0;
            int length = source.Length;
            for (int index = startIndex; index < length; index++)
            {
                if (source[index] != value)
                    continue;
                found++;
                if (found == count)
                    return index;
            }
            return -1;
        }

        #endregion

        #region Page Data

        /// <summary>
        /// Writes the page data script into the page files directory. The object holds the URL, a
        /// local timestamp, the default adaptive view, the view list, the view style names, the
        /// global variable names, any background image, the page item, its masters and the object
        /// paths, with the paths last after all items are serialized.
        /// </summary>
        private void WritePageData(Guid pageId, PageItem page) {
            ProjectDocument document = (ProjectDocument)m_configuration.DocumentModel;
            StreamWriter stream = CreateWriter(Path.Combine(m_context.PageFilesDirectory, StringPool.Get(264698)));
            stream.Write(StringPool.Get(265442));
            JsWriter jsWriter = JsWriter.Create(stream);
            using (jsWriter.BeginObject())
            {
                object fileName = PageFileNames[pageId];
                // A page with no file name gives a URL made of the extension alone, because of ?.
                // and string concatenation.
                jsWriter.WriteProperty(StringPool.Get(152), fileName?.ToString() + StringPool.Get(72180), false, false);
                jsWriter.WriteProperty(StringPool.Get(265492), DateTime.Now, false);

                if (page.UsesAdaptiveViews)
                {
                    jsWriter.WriteName(StringPool.Get(265524), false);
                    WriteAdaptiveView(page, document.DefaultAdaptiveView, m_context, jsWriter);
                }
                else
                {
                    // Pages without adaptive views get a placeholder default view with an empty
                    // name and the page size.
                    jsWriter.WriteName(StringPool.Get(265524), false);
                    using (jsWriter.BeginObject())
                    {
                        jsWriter.WriteProperty(StringPool.Get(53670), "", false, false);
                        jsWriter.WriteName(StringPool.Get(14378), false);
                        DataSerializer.WriteSize(page.Size, jsWriter);
                    }
                }

                jsWriter.WriteName(StringPool.Get(265566), false);
                using (jsWriter.BeginArray())
                {
                    foreach (AdaptiveView view in AdaptiveViewUtil.AdaptiveViews(page))
                        WriteAdaptiveView(page, view, m_context, jsWriter);
                }

                jsWriter.WriteName(StringPool.Get(265596), false);
                using (jsWriter.BeginObject())
                {
                    // Cleared before WriteViewStyle adds a name for each view, so names from an
                    // earlier page are not kept.
                    m_context.ViewStyleNames.Clear();
                    AdaptiveViewUtil.ForEachView(page, view => WriteViewStyle(jsWriter, view), true, false);
                }

                jsWriter.WriteName(StringPool.Get(265620), false);
                jsWriter.WriteStringArray(document.GlobalVariableSet.Names.Select(name => name));

                if (m_context.BackgroundImage != null)
                {
                    jsWriter.WriteName(StringPool.Get(265642), false);
                    using (jsWriter.BeginObject())
                    {
                        jsWriter.WriteProperty(StringPool.Get(265698), m_context.BackgroundImage.Path, false, false);
                        jsWriter.WriteProperty(StringPool.Get(80840), m_context.BackgroundImage.GetSize().Width, false);
                        jsWriter.WriteProperty(StringPool.Get(80854), m_context.BackgroundImage.GetSize().Height, false);
                    }
                    jsWriter.WriteName(StringPool.Get(265710), false);
                    using (jsWriter.BeginObject())
                    {
                        // One entry per view background record, keyed by the context's object key
                        // for that record's key.
                        foreach (var viewImage in m_context.ViewBackgroundImages)
                        {
                            jsWriter.WriteName(m_context.GetObjectKey(viewImage.Key), false);
                            using (jsWriter.BeginObject())
                            {
                                jsWriter.WriteProperty(StringPool.Get(265698), m_context.BackgroundImage.Path, false, false);
                                jsWriter.WriteProperty(StringPool.Get(80840), m_context.BackgroundImage.GetSize().Width, false);
                                jsWriter.WriteProperty(StringPool.Get(80854), m_context.BackgroundImage.GetSize().Height, false);
                            }
                        }
                    }
                }

                Dictionary<Guid, MasterItem> masters = new Dictionary<Guid, MasterItem>();
                // CollectMasters fills the dictionary for the length of this scope, so the masters
                // are read inside it. A master whose id does not resolve to a page in its own
                // document is skipped.
                using (page.Diagram.DiagramObjects.CollectMasters(masters))
                {
                    jsWriter.WriteName(StringPool.Get(265768), false);
                    WriteItem(pageId, page, jsWriter);
                    jsWriter.WriteName(StringPool.Get(265780), false);
                    using (jsWriter.BeginObject())
                    {
                        foreach (Guid masterId in masters.Keys)
                        {
                            MasterItem master = masters[masterId];
                            if (master.DocumentModel.GetPage(masterId) == null)
                                continue;

                            jsWriter.WriteName(masterId);
                            // Each master is written under its own adaptive view set, not the
                            // page's.
                            using (master.DocumentModel.SetAdaptiveViewSet(AdaptiveViewUtil.AdaptiveViewSet(master)))
                            {
                                WriteItem(masterId, master, jsWriter);
                            }
                        }
                    }
                }

                jsWriter.WriteName(StringPool.Get(265798), false);
                WriteObjectPaths(jsWriter);
            }
            jsWriter.Finish();
            stream.Write(StringPool.Get(263198));
            stream.Close();
        }

        /// <summary>
        /// A view width of zero means the width is computed from content: the page is switched to
        /// the view, and the content bounds are used, or the diagram bounds when the content is
        /// empty. A negative X is mirrored away. For example, X = -20 and Width = 300 become X = 0
        /// and Width = 260. Centered pages use the width, others the right edge: X = 40 and Width =
        /// 200 give 200 when centered and 240 otherwise.
        /// </summary>
        private void WriteAdaptiveView(PageItem page, AdaptiveView view, GenerationContext context, JsWriter writer) {
            if (view.Size.Width == 0d)
            {
                using (page.SetView(view))
                {
                    var bounds = page.Diagram.GetContentBounds(false);
                    if (bounds.IsEmpty(false))
                        bounds = page.Diagram.Bounds;
                    if (bounds.X < 0d)
                    {
                        bounds.Width = bounds.Width + 2d * bounds.X;
                        bounds.X = 0d;
                    }
                    double width = page.PageStyle.GetAlignment().Value != LayoutAlignment.Center ? bounds.Right : bounds.Width;
                    DataSerializer.WriteAdaptiveView(view, writer, context, true, width);
                }
                return;
            }
            DataSerializer.WriteAdaptiveView(view, writer, context, true, 0d);
        }

        /// <summary>
        /// The view stays set on the context only while its current style name is recorded and
        /// written under the view's key.
        /// </summary>
        private void WriteViewStyle(JsWriter writer, AdaptiveView view) {
            using (m_context.SetView(view))
            {
                m_context.ViewStyleNames.Add(m_context.CurrentStyleName);
                writer.WriteProperty(m_context.GetViewKey(view), m_context.CurrentStyleName, false, false);
            }
        }

        /// <summary>
        /// The id is always written, formatted with a pooled format string. For a null item the
        /// early return still disposes the using scope, which closes the object with only the id in
        /// it. Non-master items write their view styles keyed by object key; masters write their
        /// adaptive views with a zero width. Both then write interactions and objects.
        /// </summary>
        private void WriteItem(Guid id, DiagramItem item, JsWriter writer) {
            using (writer.BeginObject())
            {
                writer.WriteProperty(StringPool.Get(265890), id.ToString(StringPool.Get(50340)), false, false);
                if (item == null)
                    return;

                writer.WriteProperty(StringPool.Get(215044), item.TypeName, false, false);
                writer.WriteProperty(StringPool.Get(53670), item.Name, false, false);
                WriteNotes(writer, item);
                writer.WriteName(StringPool.Get(265912), false);
                DataSerializer.WriteStyleProperties(item.PageStyle, writer, m_context, WidgetStyle.Empty);

                if (!(item is MasterItem))
                {
                    writer.WriteName(StringPool.Get(265926), false);
                    using (writer.BeginObject())
                    {
                        foreach (KeyValuePair<Guid, WidgetStyle> viewStyle in item.ViewStyles)
                        {
                            writer.WriteName(m_context.GetObjectKey(viewStyle.Key), false);
                            DataSerializer.WriteStyle(viewStyle.Value, writer, m_context, null, false, null);
                        }
                    }
                }
                else
                {
                    MasterItem master = (MasterItem)item;
                    writer.WriteName(StringPool.Get(265566), false);
                    using (writer.BeginArray())
                    {
                        foreach (AdaptiveView view in AdaptiveViewUtil.AdaptiveViews(master))
                            DataSerializer.WriteAdaptiveView(view, writer, m_context, false, 0d);
                    }
                }

                writer.WriteName(StringPool.Get(265958), false);
                DataSerializer.WriteInteractions(item.Interactions, writer, m_context);
                writer.WriteName(StringPool.Get(265990), false);
                using (writer.BeginObject())
                {
                    DataSerializer.WriteObjects(item.Diagram.DiagramObjects, writer, m_context, true);
                }
            }
        }

        #endregion

        #region Notes

        /// <summary>
        /// Does nothing for a null item or when page notes, annotations and the annotation sidebar
        /// are all turned off. Page notes list each selected field that has a non-empty value. The
        /// widget-notes array follows only when the context holds note fields, which CreateContext
        /// fills only when annotations are shown. So with page notes alone, the array is left out.
        /// </summary>
        private void WriteNotes(JsWriter writer, DiagramItem item) {
            if (item == null)
                return;
            if (!m_configuration.ShowPageNotes && !m_configuration.ShowAnnotations && !m_configuration.ShowAnnotationsSidebar)
                return;

            writer.WriteName(StringPool.Get(265824), false);
            using (writer.BeginObject())
            {
                foreach (NoteField field in m_configuration.PageNoteFields.Where(noteField => noteField.Selected))
                {
                    string fieldName = field.Name;
                    var note = item.Annotation.GetField(fieldName);
                    if (!WidgetAnnotation.IsEmpty(note))
                        writer.WriteProperty(HtmlText.Encode(fieldName, true), HtmlText.RenderNote(note, m_context, NoteStyles.Get(WidgetAnnotation.NoteStyle), false, false), false, false);
                }
            }

            if (m_context.WidgetNoteFields.Count <= 0)
                return;

            writer.WriteName(StringPool.Get(265838), false);
            using (writer.BeginArray())
            {
                foreach (WidgetAnnotation annotation in item.Diagram.GetAnnotatedObjects())
                {
                    List<Pair<string, string>> values = new List<Pair<string, string>>();
                    // Special field names are routed to the interactions or widget text handlers;
                    // every other name is read as an annotation field.
                    foreach (string fieldName in m_context.WidgetNoteFields)
                    {
                        switch (SpecialFieldNames.Parse(fieldName))
                        {
                            case AnnotationTableSpecialField.Interactions:
                                AddInteractions(annotation, values);
                                break;
                            case AnnotationTableSpecialField.WidgetText:
                                AddWidgetText(annotation, values);
                                break;
                            default:
                                AddField(annotation, values, fieldName);
                                break;
                        }
                    }
                    // Annotated objects that gave no values for any field are left out of the
                    // array.
                    if (values.Count == 0)
                        continue;

                    using (writer.BeginObject())
                    {
                        // Each entry carries the footnote number, the owner id formatted like item
                        // ids, and the owner label. The last two are empty strings when the
                        // annotation has no owner.
                        writer.WriteProperty(StringPool.Get(265864), item.Diagram.Footnotes.GetNumber(annotation), false, false);
                        WidgetOwner owner = annotation.GetOwner();
                        writer.WriteProperty(StringPool.Get(265872), owner != null ? annotation.OwnerId.ToString(StringPool.Get(50340)) : "", false, false);
                        writer.WriteProperty(StringPool.Get(215178), owner != null ? owner.Label : "", false, false);
                        foreach (Pair<string, string> value in values)
                            writer.WriteProperty(value.First, value.Second, false, false);
                    }
                }
            }
        }

        /// <summary>
        /// Adds an entry only when StaticFieldsModule.Ix accepts the annotation's static fields,
        /// the owner has content, and the interactions text is not blank. Both the special field
        /// name and the text are HTML-encoded.
        /// </summary>
        private void AddInteractions(WidgetAnnotation annotation, List<Pair<string, string>> values) {
            if (!StaticFieldsModule.Ix(annotation.StaticFields))
                return;

            WidgetContent content = annotation.GetOwner()?.GetContent(null);
            if (content != null)
            {
                string text = content.Interactions.ToText();
                if (!StringUtil.IsBlank(text))
                    values.Add(new Pair<string, string>(HtmlText.Encode(SpecialFieldNames.GetName(AnnotationTableSpecialField.Interactions), true), HtmlText.Encode(text, true)));
            }
        }

        /// <summary>
        /// Follows the same pattern as AddInteractions, gated by StaticFieldsModule.Text and using
        /// the content's plain text.
        /// </summary>
        private void AddWidgetText(WidgetAnnotation annotation, List<Pair<string, string>> values) {
            if (!StaticFieldsModule.Text(annotation.StaticFields))
                return;

            WidgetContent content = annotation.GetOwner()?.GetContent(null);
            if (content != null)
            {
                string text = content.Text;
                if (!StringUtil.IsBlank(text))
                    values.Add(new Pair<string, string>(HtmlText.Encode(SpecialFieldNames.GetName(AnnotationTableSpecialField.WidgetText), true), HtmlText.Encode(text, true)));
            }
        }

        /// <summary>
        /// Null or blank notes are skipped. The field name is encoded, while the rendered note HTML
        /// is added as it is.
        /// </summary>
        private void AddField(WidgetAnnotation annotation, List<Pair<string, string>> values, string fieldName) {
            var note = annotation.GetField(fieldName);
            if (note != null && !StringUtil.IsBlank(note.Text))
            {
                string html = HtmlText.RenderNote(note, m_context, NoteStyles.Get(WidgetAnnotation.NoteStyle), false, false);
                values.Add(new Pair<string, string>(HtmlText.Encode(fieldName, true), html));
            }
        }

        #endregion

        #region Object Paths

        /// <summary>
        /// True when path is exactly one element longer than parentPath and starts with it. For
        /// example, [A,B] and [A,B,C] give true, [A] and [A,B,C] give false, and an empty parent
        /// with any one-element path gives true.
        /// </summary>
        private static bool IsChildPath(IList<Guid> parentPath, IList<Guid> path) {
            if (parentPath.Count != path.Count - 1)
                return false;
            for (int index = 0; index < parentPath.Count; index++)
            {
                if (parentPath[index] != path[index])
                    return false;
            }
            return true;
        }

        /// <summary>
        /// Collects every id that appears before the last element of some path, meaning ids that
        /// have children. Take with a negative count yields nothing, so empty paths add nothing.
        /// </summary>
        private HashSetEx<Guid> GetParentIds(IEnumerable<List<Guid>> paths) {
            return new HashSetEx<Guid>(paths.SelectMany(path => path.Take(path.Count - 1)));
        }

        /// <summary>
        /// Writes the object paths as nested objects, keeping the objects of the current path open between entries.
        /// </summary>
        private void WriteObjectPaths(JsWriter writer) {
            // Nesting follows the entry order. Example: entries [A], [A,B], [A,C], [D]. A has
            // children, so it is opened and stays open; B and C are direct leaf children of the
            // open path and are written as closed objects inside A. D shares no prefix with A, so
            // A is closed and D opened, and D is closed by the final loop. The result is
            // {A:{v,B:{v},C:{v}},D:{v}}, where v is the pooled property.
            writer.StartObject();
            List<Pair<List<Guid>, string>> entries = m_context.ObjectPaths.ToList();
            HashSetEx<Guid> parentIds = GetParentIds(entries.Select(entry => entry.First));
            List<Guid> openPath = new List<Guid>();

            foreach (Pair<List<Guid>, string> entry in entries)
            {
                List<Guid> path = entry.First;
                // The quick path covers a leaf that hangs directly under the open path. It is
                // written and closed without changing openPath.
                if (IsChildPath(openPath, path) && !parentIds.Contains(path[path.Count - 1]))
                {
                    writer.WriteName(path[path.Count - 1]);
                    using (writer.BeginObject())
                    {
                        writer.WriteProperty(StringPool.Get(266008), entry.Second, false, false);
                    }
                    continue;
                }

                int common = 0;
                // The common prefix is capped at path.Count - 1, so the last element of the path
                // is never counted as already open.
                int limit = Math.Min(openPath.Count, path.Count - 1);
                while (common < limit && openPath[common] == path[common])
                    common++;

                // Closes the open levels below the shared prefix before opening the new branch.
                int toClose = openPath.Count - common;
                for (int index = 0; index < toClose; index++)
                    writer.EndObject();

                int toOpen = path.Count - common;
                if (toOpen > 0)
                {
                    // Each newly opened level gets the entry's property and stays open for the
                    // entries that follow.
                    for (int index = path.Count - toOpen; index < path.Count; index++)
                    {
                        writer.WriteName(path[index]);
                        writer.StartObject();
                        writer.WriteProperty(StringPool.Get(266008), entry.Second, false, false);
                    }
                    openPath = path;
                }
                else
                {
                    writer.WriteName(path[path.Count - 1]);
                    using (writer.BeginObject())
                    {
                        writer.WriteProperty(StringPool.Get(266008), entry.Second, false, false);
                    }
                }
            }

            // Closes whatever path is still open, then the outer object opened by StartObject.
            for (int index = 0; index < openPath.Count; index++)
                writer.EndObject();
            writer.EndObject();
        }

        #endregion

        #region Resources

        /// <summary>
        /// Copies the prototype resources and, when rewriteIndex is set, writes the target index
        /// page with two pooled placeholders replaced by builder content. WriteDocumentFiles passes
        /// false, so during generation only the copy happens and both builders are discarded.
        /// Arguments are cast to strings.
        /// </summary>
        public static void CopyPlayerResources(object sourceDirectory, object outputDirectory, bool rewriteIndex) {
            string sourcePrototypeResDir = (string)sourceDirectory;
            string targetDirectory = (string)outputDirectory;
            HtmlScriptBuilder preStartHtml = new HtmlScriptBuilder();
            HtmlScriptBuilder pluginHtml = new HtmlScriptBuilder();

            // The pre-start markup starts with the build version text (empty if the version is
            // null) and a pooled script.
            preStartHtml.AppendFormat(BuildInfo.Version?.ToString() ?? "", Array.Empty<object>());
            preStartHtml.AddScript(StringPool.Get(264478), null);

            if (CombineScripts)
            {
                // When combined and rewriting, each script list is resolved to full paths. The
                // directory copy gets a predicate that matches those script paths, one pooled file
                // is copied explicitly with overwrite, and four bundles are written. The index
                // then refers to the pre-start and plugin bundles.
                if (rewriteIndex)
                {
                    List<string> coreScripts = s_coreScriptFiles.Select(js => new FileInfo(Path.Combine(sourcePrototypeResDir, js)).FullName).ToList();
                    List<string> playerScripts = s_playerScriptFiles.Select(js => new FileInfo(Path.Combine(sourcePrototypeResDir, js)).FullName).ToList();
                    List<string> preStartScripts = s_preStartScriptFiles.Select(js => new FileInfo(Path.Combine(sourcePrototypeResDir, js)).FullName).ToList();
                    List<string> pluginScripts = s_pluginScriptFiles.Select(js => new FileInfo(Path.Combine(sourcePrototypeResDir, js)).FullName).ToList();
                    IEnumerable<string> allJsSourcePaths = coreScripts.Concat(playerScripts).Concat(pluginScripts).Concat(pluginScripts);

                    PathUtil.CopyDirectory(sourcePrototypeResDir, targetDirectory, fileInfo => allJsSourcePaths.Contains(fileInfo.FullName));
                    File.Copy(Path.Combine(sourcePrototypeResDir, StringPool.Get(266134)), Path.Combine(targetDirectory, StringPool.Get(266134)), true);
                    CombineFiles(coreScripts, Path.Combine(targetDirectory, StringPool.Get(264556)));
                    CombineFiles(playerScripts, Path.Combine(targetDirectory, StringPool.Get(264626)));
                    CombineFiles(preStartScripts, Path.Combine(targetDirectory, StringPool.Get(266206)));
                    CombineFiles(pluginScripts, Path.Combine(targetDirectory, StringPool.Get(266268)));
                    preStartHtml.AddScript(StringPool.Get(266206), null);
                    pluginHtml.AddScript(StringPool.Get(266268), null);
                }
                else
                {
                    // Combined without a rewrite: the directory is copied as a whole and no
                    // bundles are built.
                    PathUtil.CopyDirectory(sourcePrototypeResDir, targetDirectory, null);
                }
            }
            else
            {
                // Without combining, the pre-start scripts are listed one by one and pluginHtml
                // receives no scripts.
                PathUtil.CopyDirectory(sourcePrototypeResDir, targetDirectory, null);
                foreach (string js in s_preStartScriptFiles)
                    preStartHtml.AddScript(js, null);
            }

            if (!rewriteIndex)
                return;

            // The source index page is the template, so repeated calls start from the same
            // placeholders.
            StreamReader reader = new StreamReader(Path.Combine(sourcePrototypeResDir, StringPool.Get(71198)));
            string indexHtml = reader.ReadToEnd();
            indexHtml = indexHtml.Replace(StringPool.Get(266332), preStartHtml.GetContent().ToString()).Replace(StringPool.Get(266378), pluginHtml.GetContent().ToString());
            reader.Close();

            // This StreamWriter constructor writes UTF-8 without a byte-order mark and replaces
            // any existing target file.
            StreamWriter writer = new StreamWriter(Path.Combine(targetDirectory, StringPool.Get(71198)));
            writer.Write(indexHtml);
            writer.Close();
        }

        /// <summary>
        /// Writes a pooled header formatted with the current UTC time and build version. Then each
        /// input file follows in order, preceded by a pooled header naming the file, with its text
        /// passed through StringUtil.NormalizeScript. File.Create overwrites an existing bundle.
        /// </summary>
        public static void CombineFiles(IEnumerable<string> files, object outputPath) {
            StreamWriter writer = new StreamWriter(File.Create((string)outputPath), Encoding.UTF8);
            writer.Write(StringPool.Get(266426), DateTime.UtcNow, BuildInfo.Version);
            foreach (string file in files)
            {
                FileInfo fileInfo = new FileInfo(file);
                using (StreamReader reader = fileInfo.OpenText())
                {
                    writer.Write(StringPool.Get(266482), fileInfo.Name);
                    writer.Write(StringUtil.NormalizeScript(reader.ReadToEnd()));
                }
            }
            writer.Flush();
            writer.Close();
        }

        #endregion

        #region Styles

        /// <summary>
        /// Must follow CreateContext. The context's web-font flag is cached right after the
        /// stylesheet is set, and WritePageHtml checks both this copy and the current context flag.
        /// </summary>
        private void ApplyStyleSheet(StyleSheet styleSheet) {
            m_context.SetStyleSheet(styleSheet);
            UsesWebFonts = m_context.UsesWebFonts;
        }

        /// <summary>
        /// Writes the CSS the context generates for the stylesheet; any existing styles file is
        /// replaced.
        /// </summary>
        private void WriteStylesCss(StyleSheet styleSheet) {
            using (StreamWriter writer = CreateWriter(PathUtil.Combine(new[] { OutputDirectory, PrototypeOutput.StylesFile })))
            {
                writer.Write(m_context.GenerateCss(styleSheet));
            }
        }

        #endregion

        #region Sitemap and File Names

        /// <summary>
        /// Writes one sitemap entry and recurses depth-first, so file names are assigned in sitemap
        /// order: the first page with a base name keeps it, and later ones get suffixes. For a node
        /// that is not included, nothing is written. With GenerateAllPageNames it still reserves a
        /// name and visits the children, so included descendants land in the current array at this
        /// node's level; without the flag the whole subtree is dropped.
        /// </summary>
        private void WriteSitemapNode(JsWriter writer, SitemapNode node, List<Guid> idsToInclude) {
            ProjectDocument document = m_configuration.Document;
            Guid pageId = document.Sitemap.GetPageId(node);
            PageInfo pageInfo = document.GetPage(pageId);

            if (!idsToInclude.Contains(pageId))
            {
                if (m_configuration.GenerateAllPageNames)
                {
                    if (pageInfo != null)
                        GetOrCreatePageFileName(m_configuration.Document, pageId, m_usedFileNames, PageFileNames);
                    node.Children?.ForEach(child => WriteSitemapNode(writer, child, idsToInclude));
                }
                return;
            }

            string pageName = "";
            string shortId = "";
            string pageType;
            if (pageInfo != null)
            {
                pageName = pageInfo.Name;
                pageType = pageInfo.Type;
                shortId = pageInfo.ShortId;
            }
            else
            {
                // A node with no page info is treated as a folder: it takes the folder's name if
                // one is found, and the pooled folder type in any case.
                SitemapFolder folder = document.Sitemap.GetItem(node) as SitemapFolder;
                if (folder != null)
                    pageName = folder.Name;
                pageType = StringPool.Get(66638);
            }

            writer.WriteObject(() => {
                writer.WriteProperty(StringPool.Get(53662), shortId, false, false);
                writer.WriteProperty(StringPool.Get(281678), pageName, false, false);
                writer.WriteProperty(StringPool.Get(215044), pageType, false, false);
                // Only non-folder entries get a URL. Folders have no page info, so
                // GetOrCreatePageFileName, which needs an existing page, is not reached for them.
                string url = pageType != StringPool.Get(66638)
                    ? GetOrCreatePageFileName(m_configuration.Document, pageId, m_usedFileNames, PageFileNames) + StringPool.Get(72180)
                    : "";
                writer.WriteProperty(StringPool.Get(152), url, false, false);
                if (node.Children != null && node.Children.Count > 0)
                {
                    writer.WriteName(StringPool.Get(53642), false);
                    writer.WriteArray(() => {
                        foreach (SitemapNode child in node.Children)
                            WriteSitemapNode(writer, child, idsToInclude);
                    });
                }
            });
        }

        /// <summary>
        /// Runs a complete naming pass over the sitemap with fresh collections on every call, and
        /// returns null for an id that received no name. Every page in the sitemap is named here,
        /// unlike generation, which by default names only selected pages.
        /// </summary>
        public static string GetPageFileName(object document, Guid pageId) {
            ProjectDocument projectDocument = (ProjectDocument)document;
            HashSetEx<string> usedNames = new HashSetEx<string>();
            Hashtable fileNames = new Hashtable();
            OrderedMap<string, Guid> pageIdsByName = new OrderedMap<string, Guid>();
            foreach (SitemapNode node in projectDocument.Sitemap.Tree.Children)
                CollectFileNames(projectDocument, node, usedNames, fileNames, pageIdsByName, false);

            if (!fileNames.ContainsKey(pageId))
                return null;
            return (string)fileNames[pageId];
        }

        /// <summary>
        /// The same naming pass, returning names mapped to ids in sitemap order, lower-cased when
        /// asked. The ContainsKey guard keeps the first id for a name.
        /// </summary>
        public static OrderedMap<string, Guid> GetPageIdsByFileName(object document, bool lowerCase) {
            ProjectDocument projectDocument = (ProjectDocument)document;
            OrderedMap<string, Guid> pageIdsByName = new OrderedMap<string, Guid>();
            HashSetEx<string> usedNames = new HashSetEx<string>();
            Hashtable fileNames = new Hashtable();
            foreach (SitemapNode node in projectDocument.Sitemap.Tree.Children)
                CollectFileNames(projectDocument, node, usedNames, fileNames, pageIdsByName, lowerCase);
            return pageIdsByName;
        }

        /// <summary>
        /// Pre-order walk. Nodes without a page, such as folders, get no name, but their children
        /// are still visited.
        /// </summary>
        private static void CollectFileNames(ProjectDocument document, SitemapNode node, HashSetEx<string> usedNames, Hashtable fileNames, OrderedMap<string, Guid> pageIdsByName, bool lowerCase) {
            Guid pageId = document.Sitemap.GetPageId(node);
            if (((IProjectModel)document).GetPage(pageId) != null)
            {
                string fileName = GetOrCreatePageFileName(document, pageId, usedNames, fileNames);
                if (lowerCase)
                    fileName = fileName.ToLowerInvariant();
                if (!pageIdsByName.ContainsKey(fileName))
                    pageIdsByName.Add(fileName, pageId);
            }

            if (node.Children != null && node.Children.Count > 0)
            {
                foreach (SitemapNode child in node.Children)
                    CollectFileNames(document, child, usedNames, fileNames, pageIdsByName, lowerCase);
            }
        }

        /// <summary>
        /// The page name is cut to 50 characters and converted to a file name. It is used as is
        /// when no earlier name matches it without regard to case and it differs from one reserved
        /// pooled name. Otherwise a pooled separator and a counter from 1 to 9999 are appended
        /// until a free name turns up. For example, if two pages both give base N, the second
        /// becomes N, the separator, then 1.
        /// </summary>
        private static string CreateUniqueFileName(HashSetEx<string> usedNames, string pageName, Guid pageId) {
            string name = HtmlText.ToFileName(StringUtil.Truncate(pageName, 50));
            if (!usedNames.Contains(name.ToLowerInvariant()) && !name.Equals(StringPool.Get(72234), StringComparison.InvariantCultureIgnoreCase))
                return name;

            string candidate = "";
            for (int index = 1; index < 10000; index++)
            {
                candidate = name + StringPool.Get(68758) + index.ToString();
                if (!usedNames.Contains(candidate.ToLowerInvariant()))
                    return candidate;
            }
            return candidate;
        }

        /// <summary>
        /// Returns the cached name for the id, or creates one and records it in both collections.
        /// The page must exist in the document, since its name is read without a null check; the
        /// callers test for the page first.
        /// </summary>
        private static string GetOrCreatePageFileName(ProjectDocument document, Guid pageId, HashSetEx<string> usedNames, Hashtable fileNames) {
            string fileName = (string)fileNames[pageId];
            if (fileName == null)
            {
                string pageName = ((IProjectModel)document).GetPage(pageId).Name;
                fileName = CreateUniqueFileName(usedNames, pageName, pageId);
                usedNames.Add(fileName.ToLowerInvariant());
                fileNames[pageId] = fileName;
            }
            return fileName;
        }

        #endregion

        #region Image Optimization

        /// <summary>
        /// Returns at once when optimization is skipped by the environment or turned off, or when
        /// no file ends with the pooled extension (EndsWith here is case-sensitive). Relative image
        /// paths are resolved against the output directory. Failures to write the log file are
        /// swallowed, so they cannot fail generation.
        /// </summary>
        private void OptimizeImages(IEnumerable<string> imageFiles) {
            if (AppEnvironment.SkipImageOptimization())
                return;
            if (!m_configuration.OptimizePng)
                return;

            List<string> imagePaths = imageFiles
                .Where(path => path.EndsWith(StringPool.Get(2594)))
                .Select(path => Path.Combine(OutputDirectory, path))
                .ToList();
            if (imagePaths.Count == 0)
                return;

            m_optimizationLog.Clear();
            ParallelOptions options = new ParallelOptions();
            // ParallelOptions accepts -1 for no limit and throws an ArgumentOutOfRangeException
            // for 0 or values below -1, so the configured thread count must be in that range.
            options.MaxDegreeOfParallelism = m_configuration.ImageOptimizationThreads;
            Parallel.ForEach(imagePaths, options, path => OptimizeImage(path, m_configuration.OptimizePngLevel));

            if (m_optimizationLog.Length > 0)
            {
                try
                {
                    // The log is appended to a file in the log directory whose name comes from a
                    // pooled format and the local time.
                    StreamWriter writer = new StreamWriter(Path.Combine(Logger.LogDirectory, string.Format(StringPool.Get(266528), DateTime.Now)), true);
                    writer.Write(m_optimizationLog);
                    writer.Close();
                }
                catch (Exception)
                {
                }
            }
        }

        /// <summary>
        /// Runs the optimizer executable with no shell or window and a pooled argument format built
        /// from the level and path. It reads standard error to the end and logs the exit code
        /// details when the code is nonzero. Any exception, such as a missing executable, is logged
        /// instead of thrown, so one failing image does not abort the parallel loop.
        /// </summary>
        private void OptimizeImage(string imagePath, int imageOptimizationLevel) {
            try
            {
                string arguments = string.Format(StringPool.Get(266584), imageOptimizationLevel, imagePath);
                ProcessStartInfo startInfo = new ProcessStartInfo(AppHost.Information.ImageOptimizerPath, arguments);
                startInfo.UseShellExecute = false;
                startInfo.CreateNoWindow = true;
                startInfo.RedirectStandardOutput = true;
                startInfo.RedirectStandardError = true;
                Process process = Process.Start(startInfo);
                string errorOutput = process.StandardError.ReadToEnd();
                if (process.ExitCode != 0)
                {
                    lock (m_optimizationLog)
                    {
                        m_optimizationLog.AppendFormat(StringPool.Get(266610), DateTime.UtcNow, imagePath, imageOptimizationLevel, errorOutput);
                    }
                }
            }
            catch (Exception ex)
            {
                lock (m_optimizationLog)
                {
                    m_optimizationLog.Append(ExceptionFormatter.Format(ex));
                }
            }
        }

        #endregion
    }
}
