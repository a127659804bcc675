/*
 * Holds the settings for publishing a project as a browsable prototype: password, which pages and
 * adaptive views to generate, note and annotation display, image and output options, and font
 * settings. Both constructors pass their arguments to BaseMove, turn on annotations and page
 * notes, then apply the remaining defaults through Init. Page selection resolves either to all
 * document pages or to the chosen pages followed by their enclosing sitemap folders. The two note
 * field lists are refreshed against the document's default spec sets whenever their getters run,
 * and OnLoaded reconciles them through UpdateSpecGenFields after loading.
 */
using Quaratia.DocumentModel;
using System;
using System.Collections.Generic;
using System.Linq;
using System.IO;
using Quaratia.DocumentModel.Generators;
using Quaratia.DocumentModel.SpecGen;
using MelsaVan.Utility.Helper;

namespace RP8.Backend.Forms
{
    public class PublishingPath : BaseMove
    {
        /// <summary>
        /// Explicitly chosen page ids; the Pages setter copies the incoming sequence into a new
        /// list, so later changes to the caller's collection do not reach this list.
        /// </summary>
        private List<Guid> pages = new List<Guid>(0);
        private List<ISpecGenField> _pageFragmentSpecificationFields = new List<ISpecGenField>();
        private readonly List<ISpecGenField> _diagramObjectSpecificationFields = new List<ISpecGenField>();
        /// <summary>
        /// Computed once for the type from PathHelper.AxDataDir and shared by every instance.
        /// </summary>
        private static readonly string procurementSpecsPath = Path.Combine(PathHelper.AxDataDir, @"addons\ProcurementSpecs");
        private string password = "";
        private bool loadPassword;
        private string homePagePassword = "";
        private bool homePagePasswordProtected;
        private bool useAdaptiveViews;
        private bool generateAllPages = true;
        private List<Guid> adaptiveViews = new List<Guid>(0);
        private bool generateAllAdaptiveViews;
        private bool showPageNotes;
        private bool showNotes;
        private bool showAnnotations;
        private bool pageNotesAreAnnotationFragments;
        private bool includeSitemap = true;
        private PrototypeLinkStyle linkStyle = PrototypeLinkStyle.DisplayMultipleTargetsOnly;
        private bool showHotspots = true;
        private bool showFootnotes;
        private bool openInBrowser = true;
        private bool optimizePng;
        private int optimizePngLevel;
        private int imageWorkerCount;
        private bool minifyOutput;
        private string prototypeId;
        private bool enableFeedback;
        private bool loadFeedbackPlugin;
        private bool loadAnalyticsPlugin;
        private bool regenerateImages;
        private string customCss;
        private bool includeGenerationLog;
        private bool copyResources = true;
        private PublishingImageMode imageMode = PublishingImageMode.Default;
        private bool useWebFonts = true;
        private string fontMappingsText = "";
        private bool useFontMappings = true;
        private List<WebFontSetting> webFonts = new List<WebFontSetting>();
        private List<FontMappingSetting> fontMappings = new List<FontMappingSetting>();

        /// <summary>
        /// Annotations and page notes start on here, while the field defaults leave them off; Init
        /// then sets the remaining publishing defaults.
        /// </summary>
        public PublishingPath(DestinationConfig config) : base(config)
        {
            ShowAnnotations = true;
            ShowPageNotes = true;
            Init();
        }

        public PublishingPath(Guid ServerFileCloudProjectId, Guid customSaveDesitinationId)
            : base(ServerFileCloudProjectId, customSaveDesitinationId)
        {
            ShowAnnotations = true;
            ShowPageNotes = true;
            Init();
        }

        /// <summary>
        /// Called last by both constructors, so these values overwrite the field initializers for
        /// the properties it touches.
        /// </summary>
        private void Init()
        {
            PrototypeId = "";
            EnableFeedback = false;
            LoadFeedbackPlugin = false;
            LoadAnalyticsPlugin = false;
            OptimizePng = false;
            OptimizePngLevel = 2;
            ImageWorkerCount = 10;
            GenerateAllAdaptiveViews = true;
            RegenerateImages = false;
            IncludeGenerationLog = false;
        }

        public static string ProcurementSpecsPath => procurementSpecsPath;

        public string Password { get => password; set => password = value; }
        public bool LoadPassword { get => loadPassword; set => loadPassword = value; }
        public string HomePagePassword { get => homePagePassword; set => homePagePassword = value; }
        public bool HomePagePasswordProtected { get => homePagePasswordProtected; set => homePagePasswordProtected = value; }

        /// <summary>
        /// Chooses exactly one password: with HomePagePasswordProtected true it returns
        /// HomePagePassword even when that is empty, otherwise Password, so with "a" and "b" set
        /// and protection off the result is "a".
        /// </summary>
        public string EffectivePassword
        {
            get { return HomePagePasswordProtected ? HomePagePassword : Password; }
        }

        public bool UseAdaptiveViews { get => useAdaptiveViews; set => useAdaptiveViews = value; }
        public bool GenerateAllPages { get => generateAllPages; set => generateAllPages = value; }

        /// <summary>
        /// GenerateAllPages takes priority, so the Pages list is ignored while it is true.
        /// </summary>
        public IEnumerable<Guid> PagesToGenerate
        {
            get
            {
                if (GenerateAllPages) return Document.GetPageIds(true);

                return SelectedPagesAndFolders;
            }
        }

        /// <summary>
        /// The result lists the selected pages in their stored order and then appends the ancestor
        /// folder ids of each page.
        /// </summary>
        private IEnumerable<Guid> SelectedPagesAndFolders
        {
            get
            {
                var sitemap = Document.Sitemap;
                var pageIds = Pages.ToList();
                var result = new OrderedSet<Guid>(pageIds);
                // For page P inside folder B, which sits inside folder A, this contributes B and
                // then A after P.
                result.Add(pageIds.SelectMany(id => GetParentFolderIds(id, sitemap)));
                return result;
            }
        }

        /// <summary>
        /// Lazy iterator that yields folder ids from the nearest parent outward; a page not present
        /// in the sitemap yields nothing.
        /// </summary>
        public IEnumerable<Guid> GetParentFolderIds(Guid pageId, Sitemap sitemap)
        {
            var pageNode = sitemap.FindPageById(pageId);
            if (pageNode == null) yield break;
            var parentNode = pageNode.ParentNode;
            while (true)
            {
                var folderNode = sitemap.FindNodeById(parentNode) as IFolderNode;
                // The walk stops at the first ancestor that is not an IFolderNode, so folders
                // above such a node are never returned.
                if (folderNode == null) yield break;
                yield return folderNode.FolderId;
                // Moves one level up before the next lookup; without it the loop would yield the
                // same folder forever.
                parentNode = parentNode.ParentNode;
            }
        }

        public IEnumerable<Guid> Pages
        {
            get => pages; set => pages = new List<Guid>(value);
        }

        /// <summary>
        /// Checks only the explicit list and ignores GenerateAllPages, so it can return false for a
        /// page that will still be generated.
        /// </summary>
        public bool IsPageSelected(Guid pageId)
        {
            return pages.Contains(pageId);
        }

        public bool GenerateAllAdaptiveViews { get => generateAllAdaptiveViews; set => generateAllAdaptiveViews = value; }
        public IEnumerable<Guid> AdaptiveViewsToGenerate
        {
            // Like Pages, the getter hands out the stored list while the setter stores a copy.
            get => adaptiveViews; set => adaptiveViews = new List<Guid>(value);
        }

        public bool ShowPageNotes { get => showPageNotes; set => showPageNotes = value; }

        /// <summary>
        /// Each read re-runs the setup against the document's current page fragment spec set; a
        /// list assigned through the setter is only brought in line with that set on the next read.
        /// </summary>
        public List<ISpecGenField> PageNoteFields
        {
            get
            {
                EnsurePageNoteFieldsSetup();
                return _pageFragmentSpecificationFields;
            }
            set => _pageFragmentSpecificationFields = value;
        }

        public bool ShowNotes { get => showNotes; set => showNotes = value; }

        /// <summary>
        /// Has no setter because the backing list is readonly; callers change selections on the
        /// returned list itself.
        /// </summary>
        public List<ISpecGenField> NoteFields
        {
            get
            {
                EnsureNoteTableFieldsSetup();
                return _diagramObjectSpecificationFields;
            }
        }

        public bool ShowAnnotations { get => showAnnotations; set => showAnnotations = value; }
        public bool PageNotesAreAnnotationFragments { get => pageNotesAreAnnotationFragments; set => pageNotesAreAnnotationFragments = value; }
        public bool IncludeSitemap { get => includeSitemap; set => includeSitemap = value; }
        public PrototypeLinkStyle LinkStyle { get => linkStyle; set => linkStyle = value; }
        public bool ShowHotspots { get => showHotspots; set => showHotspots = value; }
        public bool ShowFootnotes { get => showFootnotes; set => showFootnotes = value; }
        public bool OpenInBrowser { get => openInBrowser; set => openInBrowser = value; }
        public bool OptimizePng { get => optimizePng; set => optimizePng = value; }
        public int OptimizePngLevel { get => optimizePngLevel; set => optimizePngLevel = value; }
        public int ImageWorkerCount { get => imageWorkerCount; set => imageWorkerCount = value; }
        public bool MinifyOutput { get => minifyOutput; set => minifyOutput = value; }
        public string PrototypeId { get => prototypeId; set => prototypeId = value; }
        public bool EnableFeedback { get => enableFeedback; set => enableFeedback = value; }
        public bool LoadFeedbackPlugin { get => loadFeedbackPlugin; set => loadFeedbackPlugin = value; }
        public bool LoadAnalyticsPlugin { get => loadAnalyticsPlugin; set => loadAnalyticsPlugin = value; }
        public bool RegenerateImages { get => regenerateImages; set => regenerateImages = value; }
        public string CustomCss { get => customCss; set => customCss = value; }
        public bool IncludeGenerationLog { get => includeGenerationLog; set => includeGenerationLog = value; }
        public bool CopyResources { get => copyResources; set => copyResources = value; }
        public PublishingImageMode ImageMode { get => imageMode; set => imageMode = value; }
        public bool UseWebFonts { get => useWebFonts; set => useWebFonts = value; }
        public string FontMappingsText { get => fontMappingsText; set => fontMappingsText = value; }
        public bool UseFontMappings { get => useFontMappings; set => useFontMappings = value; }
        /// <summary>
        /// Only this class can replace the list; outside code edits the returned list in place.
        /// </summary>
        public List<WebFontSetting> WebFonts { get => webFonts; private set => webFonts = value; }
        public List<FontMappingSetting> FontMappings { get => fontMappings; private set => fontMappings = value; }

        /// <summary>
        /// Uses a direct cast, so a base document that is not an IProjectDocument throws
        /// InvalidCastException here, and every property that goes through Document fails with it.
        /// </summary>
        public IProjectDocument Document
        {
            get { return (IProjectDocument)GetDocument(); }
        }

        /// <summary>
        /// Builds a new two-element array on each call, and EnsureNoteTableFieldsSetup passes it to
        /// InitSpecGenFields.
        /// </summary>
        public IEnumerable<AnnotationTableSpecialField> NoteTableSpecialFields
        {
            get { return new[] { AnnotationTableSpecialField.WidgetText, AnnotationTableSpecialField.Interactions }; }
        }

        /// <summary>
        /// Fills the widget note field list from the default diagram object spec set, preselecting
        /// two columns only the first time.
        /// </summary>
        private void EnsureNoteTableFieldsSetup()
        {
            // Captured before InitSpecGenFields runs, since that call fills the list and the later
            // check must know whether it started empty.
            var hasZeroFields = !_diagramObjectSpecificationFields.Any();
            var defaultSpecSet = GetDocument().DiagramObjectAnnotationFieldSet.GetOrCreateDefaultSpecSet();
            InitSpecGenFields(_diagramObjectSpecificationFields, defaultSpecSet, new AnnotationTableSpecialField[0], NoteTableSpecialFields);
            // Only a list that started empty gets WidgetText and Interactions preselected, so
            // selections made later survive repeated reads of NoteFields.
            if (hasZeroFields)
            {
                foreach (var field in _diagramObjectSpecificationFields)
                {
                    // Fields are matched by their item name against the names of the two special
                    // fields, not by reference.
                    if (field.GetItemName() == AnnotationTableSpecialFieldNames.GetName(AnnotationTableSpecialField.WidgetText) || field.GetItemName() == AnnotationTableSpecialFieldNames.GetName(AnnotationTableSpecialField.Interactions))
                    {
                        field.Selected = true;
                    }
                }
            }
        }

        /// <summary>
        /// Unlike the note table, this passes no special fields and preselects nothing, leaving
        /// every selection to the caller or to loaded data.
        /// </summary>
        private void EnsurePageNoteFieldsSetup()
        {
            var fragmentSpecificationFieldSet = Document.PageFragmentAnnotationFieldSet.GetOrCreateDefaultSpecSet();
            InitSpecGenFields(_pageFragmentSpecificationFields, fragmentSpecificationFieldSet, new AnnotationTableSpecialField[0], new AnnotationTableSpecialField[0]);
        }

        /// <summary>
        /// Fixed name returned for every instance, independent of any runtime type.
        /// </summary>
        public override string TypeName
        {
            get { return "PublishingPath"; }
        }

        /// <summary>
        /// Both field lists are reconciled through UpdateSpecGenFields before the base class's own
        /// load handling runs.
        /// </summary>
        protected override void OnLoaded()
        {
            UpdateSpecGenFields(_diagramObjectSpecificationFields, _pageFragmentSpecificationFields);

            base.OnLoaded();
        }
    }
}
