/*
 * Assigns and tracks the names the HTML output uses for a page: style ids, adaptive view ids,
 * widget ids, state set ids, variant keys and resource ids. SetMasterPage creates fresh per-page
 * dictionaries, so widget ids, recorded style properties and reference infos from an earlier page
 * are dropped, while Ids, state set ids, variants, resource paths and the widget counter carry
 * over. EnterAdaptiveView, EnterRepeaterItem and EnterRepeater switch shared state and undo the
 * switch when the returned object is disposed, so they must be disposed in reverse order of entry.
 * While rendering, style properties and repeater image overrides are recorded per template key or
 * widget id, and they are read back later through StylePropertiesFor and the RepeaterItem methods.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using Quaratia.DocumentModel.Interaction;
using Quaratia.DocumentModel.Objects;
using Quaratia.Platform.ObjectPersistanceContext;

namespace OutputGeneration
{
    /// <summary>
    ///     Generates single HTML output.
    /// </summary>
    public partial class HtmlOutputGenerator
    {
        /// <summary>
        ///     Names that generated style ids must not take.
        /// </summary>
        public static readonly List<string> XDescriptionStyles =
            new List<string>
            {
                "COnD.eOn7.CSS(\"\", 0, 0, 0, 0, true).COn9(false);",
                "COnD.eOn7.CSS(\"\", 0, 0, 0, 0, true).COn9(false);",
                "Quaratia.MasterName.madnep", "Quaratia.MasterName.madnep",
                "Quaratia.PageName.QNaJN", "Quaratia.PageName.QNaJN",
                "COnD.eOn7.CSS(\"\", 0, 0, 0, 0, true).COn9(false);",
                "PageId", "folder", "documentstate", "documentstateheadermessage",
                "pageheader", "pageheadericons", "wurfl", "style.padding",
                "document.writeln(Quaratia.CurrentMasterName);", "nooverridestate",
                "adaptiveview", "document.writeln(Quaratia.CurrentPageName);",
                "firstchild", "enterview", "hideview"
            };

        private List<string> XDescriptionAdditionalStyles;

        /// <summary>
        ///     Widget ids keyed by the path of the widget through its references.
        /// </summary>
        private global::TwoWayCollections.TwoWayDictionary<WidgetPath, string> XPossibleAvailabilityPaths;

        /// <summary>
        ///     Widget ids generated for each template key.
        /// </summary>
        private Dictionary<string, List<string>> XDescription;

        /// <summary>
        ///     Style properties recorded for each template key.
        /// </summary>
        private Dictionary<string, List<StateDescriptionPath>> XKeyedByMasterOrId;

        /// <summary>
        /// Reference infos keyed by Guid. They are written by SetReferenceInfo and exposed through
        /// ReferenceInfos, and SetMasterPage replaces the dictionary for each page.
        /// </summary>
        private Dictionary<Guid, ReferenceInfo> XReferenceInfos;

        private readonly Quaratia.Platform.BoxModel XBoxModel;

        /// <summary>
        /// Maps each state set key to its id. SetMasterPage does not clear this, so a key seen on
        /// an earlier page keeps the id it got then.
        /// </summary>
        private readonly Dictionary<StateSetKey, string> XStateSetIds = new Dictionary<StateSetKey, string>();

        public readonly zVPW.PVPe<string> UsedNames = new zVPW.PVPe<string>();

        private iA1F.HA1L XOutputStates;

        /// <summary>
        /// Number used for the next new state set id. It starts at 1, so the first id is formatted
        /// with 1.
        /// </summary>
        private int XStateSetIndex = 1;

        /// <summary>
        /// Number used for the next widget id. It starts at 0 and is never reset, so widget ids
        /// stay distinct across all pages of one generator.
        /// </summary>
        private int XWidgetStyleIndex;

        /// <summary>
        /// Relative folder that MakeResourceId puts in front of resource names. SetOutputFolder
        /// replaces it with a subfolder for the current output folder.
        /// </summary>
        private string XResourcesFolder = lLQ0.ELQe.ULf1(272500);

        /// <summary>
        /// Variant values keyed by variant key plus state set id; see SetVariant.
        /// </summary>
        private readonly Dictionary<string, string> XVariants = new Dictionary<string, string>();

        /// <summary>
        /// Resource paths keyed by variant. MakeResourceId compares new ids with these values,
        /// extensions removed, to keep ids unique.
        /// </summary>
        public readonly Dictionary<string, string> ResourcePaths = new Dictionary<string, string>();

        public readonly Dictionary<Lyuv.Ayuf, string> ItemIds = new Dictionary<Lyuv.Ayuf, string>();

        /// <summary>
        /// Counter that gives each AddData call its own name.
        /// </summary>
        private int XDataIndex;

        /// <summary>
        ///     Style overrides per widget id, repeater item and state key.
        /// </summary>
        private readonly Dictionary<string, Dictionary<int, Dictionary<string, string>>> XRepeaterStyleOverrides =
            new Dictionary<string, Dictionary<int, Dictionary<string, string>>>();

        /// <summary>
        /// Only the evaluator and resource list are made here; the page state, style writer and id
        /// dictionaries come from SetMasterPage.
        /// </summary>
        public HtmlOutputGenerator()
        {
            Evaluator = new IxEvaluator();
            Resources = new List<pyHf.hyHQ>();
        }

        /// <summary>
        /// Fixed class that HtmlStyle adds when a widget passes the YI49 check on its template
        /// chain.
        /// </summary>
        public static string XScrollable()
        {
            return lLQ0.ELQe.ULf1(326378);
        }

        /// <summary>
        /// Fixed class that HtmlStyle adds when a widget or one of its enclosing references is not
        /// Placed.
        /// </summary>
        public static string XScript()
        {
            return lLQ0.ELQe.ULf1(326416);
        }

        /// <summary>
        ///     Builds the class list of a widget.
        /// </summary>
        public string HtmlStyle(eI6b.FI6j model, bool includeEventOverride = false, bool includeScrollable = false,
            bool includeScript = false, params string[] extras)
        {
            // Classes are added in a fixed order: default style id, own style id, script class,
            // scrollable class, the three optional classes, widget id, then extras. They are
            // joined with a fixed separator.
            var styles = new List<string>();
            // A contained model gets none of the style classes, only the widget id (when the style
            // writer mode is on) and the extras.
            if (!model.IsContained)
            {
                styles.Add(StyleId(model.DefaultStyle));
                var style = model.MyStyle.eOz1();
                if (style != null)
                {
                    styles.Add(StyleId(style));
                }

                if (IsContainedOnTemplate(model, o => !o.Placed))
                {
                    styles.Add(XScript());
                }

                // The scrollable check is skipped only when the writer mode is on and a repeater
                // item is current at the same time.
                if (!StyleWriter.EyWr() || !CurrentRepeaterItemId.HasValue)
                {
                    if (IsContainedOnTemplate(model, o => !o.YI49()))
                    {
                        styles.Add(XScrollable());
                    }
                }

                if (includeEventOverride)
                {
                    styles.Add(lLQ0.ELQe.ULf1(289636));
                }

                if (includeScript)
                {
                    styles.Add(lLQ0.ELQe.ULf1(289694));
                }

                if (includeScrollable)
                {
                    styles.Add(lLQ0.ELQe.ULf1(289674));
                }
            }

            if (StyleWriter.EyWr())
            {
                // WidgetId only looks up an existing id, so CreateWidgetId or GetOrCreateWidgetId
                // must already have run for this model under the same reference chain.
                styles.Add(WidgetId(model));
            }

            styles.AddRange(extras);
            return string.Join(lLQ0.ELQe.ULf1(3272), styles);
        }

        /// <summary>
        /// Tests the predicate on the model and then on each enclosing reference, and returns true
        /// at the first match. The walk goes on only while the model passes iI8B and has a null
        /// yI8y, and each reference sits on the diagram reached so far. For example, with a model
        /// on diagram D1 and a first reference whose Diagram is D1, that reference is tested; the
        /// walk then moves to that reference's OI4z diagram. A reference on another diagram or with
        /// a non-null yI8y ends the walk with false.
        /// </summary>
        public bool IsContainedOnTemplate(eI6b.FI6j model, LVaf.gVah<eI6b.FI6j, bool> when)
        {
            if (when(model)) return true;
            if (!model.iI8B() || model.yI8y() != null) return false;

            var diagram = model.OI4z();
            foreach (var reference in eVaz.mVap.vVRd<ReferenceDiagramObject>(ReferenceDiagramObjects))
            {
                if ((object)reference.Diagram != diagram) return false;
                if (when(reference)) return true;
                if (reference.yI8y() != null) return false;
                diagram = reference.OI4z();
            }

            return false;
        }

        /// <summary>
        ///     Assigns an id to each adaptive view.
        /// </summary>
        /// <param name="views"> The views.</param>
        /// <returns> A dictionary.</returns>
        public Dictionary<Guid, string> GenerateIdDictionary(IEnumerable<COnD.eOn7> views)
        {
            // The index is shared by all views and rises on every try, so each view takes the next
            // generated id not already used as a value in Ids. For example, if the id for index 0
            // already names a style, the first view gets the one for index 1. The results go into
            // Ids, where style ids also live, and the method returns that same dictionary.
            var index = 0;
            foreach (var view in views)
            {
                string id;
                do
                {
                    id = lVuO.SVuU.OVuq(index++, 26u, lVuO.SVuU.Ordering.LowerUpperNumbers);
                } while (Ids.ContainsValue(id));

                Ids[view.Id] = id;
            }

            return Ids;
        }

        /// <summary>
        ///     Assigns ids to the styles of a page.
        /// </summary>
        /// <param name="page"> The page.</param>
        public void UpdateAvailabilityPaths(vAUD.LAU7 page)
        {
            // The default style gets its name from a fixed string instead of its own Name; every
            // other style of the page uses its Name.
            GenerateStyleId(page.DefaultStyle, EVXj.StringExtensions.MVXJ(lLQ0.ELQe.ULf1(228522)));
            foreach (var style in page.zAAI())
            {
                GenerateStyleId(style);
            }
        }

        private string GenerateStyleId(CO4U.gO41 style, string name = null)
        {
            // The name is passed through two text helpers before use. Candidates are the bare
            // name, then the name formatted with counter 1, 2 and so on. The first loop skips
            // reserved names and the second skips ids already in Ids. Because the counter is
            // shared, the second loop continues from where the first stopped.
            name = PyWO.gyWU.OyWv(name ?? style.Name);
            var counter = 1;
            name = fyuM.TextMarkup.Kyuq(name);
            var id = name;
            while (XDescriptionStyles.Contains(id))
            {
                id = EVXj.StringExtensions.FormatInvariant(lLQ0.ELQe.ULf1(96836), new object[] { name, counter++ });
            }

            while (Ids.ContainsValue(id))
            {
                id = EVXj.StringExtensions.FormatInvariant(lLQ0.ELQe.ULf1(96836), new object[] { name, counter++ });
            }

            // Stores the id under the style's Guid and replaces any id already stored for it.
            Ids[style.Id] = id;
            return id;
        }

        public string StyleId(UO8i.zO8b style)
        {
            // Reuses the stored id so that a style keeps one id for the life of the generator.
            if (Ids.ContainsKey(style.Id))
            {
                return Ids[style.Id];
            }

            return GenerateStyleId(style);
        }

        /// <summary>
        ///     Writes the style sheet of a page.
        /// </summary>
        public string GenerateStyleSheet(vAUD.LAU7 page)
        {
            // A new style writer replaces the old one, so HtmlStyle and CurrentRepeaterItemId use
            // this writer from now on. The default style is written first, then the page's other
            // styles, then a fixed closing text and a line break.
            StyleWriter = new Sy0I.Fy0V(this);
            StyleWriter.yy0Q(page.DefaultStyle);
            foreach (var style in page.zAAI())
            {
                StyleWriter.yy0Q(style);
            }

            StyleWriter.vy04().Append(lLQ0.ELQe.ULf1(326458)).AppendLine();
            return StyleWriter.vy04().ToString();
        }

        public List<string> ChangingStyles
        {
            get { return XDescriptionAdditionalStyles; }
            set { XDescriptionAdditionalStyles = value; }
        }

        public ReferenceInfo CurrentReferenceInfo { get; set; }

        /// <summary>
        /// Overwrites any info stored for the same id. The dictionary exists only after
        /// SetMasterPage.
        /// </summary>
        public void SetReferenceInfo(Guid id, ReferenceInfo info)
        {
            XReferenceInfos[id] = info;
        }

        /// <summary>
        /// Exposes the live dictionary, so entries added later appear in earlier enumerations that
        /// have not finished yet.
        /// </summary>
        public IEnumerable<KeyValuePair<Guid, ReferenceInfo>> ReferenceInfos => XReferenceInfos;

        /// <summary>
        ///     Prepares the generator for a page.
        /// </summary>
        public void SetMasterPage(qyUr.IyUx page, bool keepStates)
        {
            // Each page starts with empty widget paths, template ids, recorded properties,
            // reference infos and reference stack.
            XPossibleAvailabilityPaths = new global::TwoWayCollections.TwoWayDictionary<WidgetPath, string>();
            XDescription = new Dictionary<string, List<string>>();
            XKeyedByMasterOrId = new Dictionary<string, List<StateDescriptionPath>>();
            CurrentReferenceInfo = null;
            XReferenceInfos = new Dictionary<Guid, ReferenceInfo>();
            RepeaterContext = new wySi.sySb();
            StyleWriter = new Sy0I.Fy0V(this);
            ReferenceDiagramObjects = new List<ReferenceDiagramObject>();
            Evaluator = new IxEvaluator();
            // Page has to be set before the view and the states are read from it. Assigning
            // OutputStates through its setter recalculates HasStates and StateSetId.
            Page = page;
            CurrentAdaptiveView = Page.CurrentAdaptiveView;
            KeepStates = keepStates;
            OutputStates = Page.nyOu();
            // HasStates is worked out again from the page's own states and copied into
            // PageHasStates. PageHasStates then keeps the page value while later OutputStates
            // changes update only HasStates.
            HasStates = VOPp.oOP2.TO5C(Page.nyOu());
            PageHasStates = HasStates;
        }

        public Quaratia.Platform.BoxModel BoxModel => XBoxModel;

        public wySi.sySb RepeaterContext { get; private set; }

        public Sy0I.Fy0V StyleWriter { get; private set; }

        public Hashtable Cache { get; private set; }

        public Dictionary<Guid, string> Ids { get; private set; }

        public List<ReferenceDiagramObject> ReferenceDiagramObjects { get; private set; }

        public IxEvaluator Evaluator { get; private set; }

        public bool PrimaryOption { get; }

        public bool SecondaryOption { get; }

        /// <summary>
        /// Set from the page's states in SetMasterPage. Unlike HasStates, it does not follow later
        /// changes to OutputStates.
        /// </summary>
        public bool PageHasStates { get; set; }

        public bool HasStates { get; private set; }

        public qyUr.IyUx Page { get; private set; }

        public COnD.eOn7 CurrentAdaptiveView { get; private set; }

        public bool KeepStates { get; private set; }

        /// <summary>
        /// The returned scope switches the view and, unless KeepStates is set, the output states.
        /// Disposing the scope restores both.
        /// </summary>
        public IDisposable EnterAdaptiveView(COnD.eOn7 view)
        {
            return new AdaptiveViewScope(this, view);
        }

        public IDisposable EnterAdaptiveView(Guid viewId)
        {
            var viewSet = Page.AdaptiveViewSet;
            // The view is null when the page has no adaptive view set or the id is not in it. In
            // that case CurrentAdaptiveViewId returns an empty string while the scope is active.
            var view = viewSet != null ? viewSet.FindView(viewId, null) : null;
            return new AdaptiveViewScope(this, view);
        }

        public int? CurrentRepeaterItemId
        {
            // The value lives in RepeaterContext. The setter also passes the writer whether an
            // item is current, so StyleWriter must exist first.
            get => RepeaterContext.LyuU;
            set
            {
                RepeaterContext.LyuU = value;
                StyleWriter.ly0z(value.HasValue);
            }
        }

        /// <summary>
        ///     Switches to a repeater item until the result is disposed.
        /// </summary>
        public IDisposable EnterRepeaterItem(int? itemId = default)
        {
            // Saves the writer mode and the item id, forces the mode on, and restores both on
            // dispose. The mode is forced on even for a null itemId.
            var oldMode = StyleWriter.EyWr();
            var oldItemId = CurrentRepeaterItemId;
            StyleWriter.iyWg(true);
            CurrentRepeaterItemId = itemId;
            return new YVS5.dVSP(new rVaK.dVau(() =>
            {
                StyleWriter.iyWg(oldMode);
                CurrentRepeaterItemId = oldItemId;
            }), null);
        }

        public iA1F.HA1L OutputStates
        {
            get => XOutputStates;
            // Every assignment recalculates HasStates and StateSetId. AdaptiveViewScope relies on
            // this when it swaps states in and out.
            set
            {
                XOutputStates = value;
                HasStates = VOPp.oOP2.TO5C(XOutputStates);
                UpdateStateSetId();
            }
        }

        public string StateSetId { get; private set; }

        /// <summary>
        /// The three cases in order: without states, a fixed id; with states but a null state list,
        /// an empty id; otherwise an id numbered by StateSetKey. The first key seen gets the id
        /// formatted with 1, the next new key gets 2, and a repeated key reuses its earlier id.
        /// </summary>
        private void UpdateStateSetId()
        {
            if (!HasStates)
            {
                StateSetId = lLQ0.ELQe.ULf1(326562);
                return;
            }

            if (OutputStates == null)
            {
                StateSetId = "";
                return;
            }

            var key = new StateSetKey(VOPp.oOP2.TO5C(OutputStates), 0d, 0d);
            if (!XStateSetIds.ContainsKey(key))
            {
                XStateSetIds[key] = string.Format(lLQ0.ELQe.ULf1(326570), XStateSetIndex++);
            }

            StateSetId = XStateSetIds[key];
        }

        public string WidgetId(eI6b.FI6j model)
        {
            return XPossibleAvailabilityPaths[PathFor(model)];
        }

        public string AdaptiveViewId(Guid viewId)
        {
            // The view given by COnD.eOn7.bOeu has no id and yields an empty string; other views
            // are looked up in Ids.
            if (viewId == COnD.eOn7.bOeu)
            {
                return "";
            }

            return eVaz.mVap.bV6M<Guid, string>(Ids, viewId, null);
        }

        public string AdaptiveViewId(COnD.eOn7 view)
        {
            if (view == null)
            {
                return "";
            }

            return AdaptiveViewId(view.Id);
        }

        public string CurrentAdaptiveViewId => AdaptiveViewId(CurrentAdaptiveView);

        /// <summary>
        ///     Creates a new id for a widget.
        /// </summary>
        public string CreateWidgetId(eI6b.FI6j model)
        {
            // Inside a repeater item no new id is created; the id already stored for this path is
            // returned instead.
            var path = PathFor(model);
            if (CurrentRepeaterItemId.HasValue)
            {
                return XPossibleAvailabilityPaths[path];
            }

            // A template reached through several references collects one id per path under its
            // template key. Each new id replaces any id stored for the same path.
            var key = UniqueTemplateKey(model);
            if (!XDescription.ContainsKey(key))
            {
                XDescription[key] = new List<string>();
            }

            var id = string.Format(lLQ0.ELQe.ULf1(326582), XWidgetStyleIndex++);
            XDescription[key].Add(id);
            XPossibleAvailabilityPaths[path] = id;
            return id;
        }

        /// <summary>
        /// Creates an id only when the path has none yet, so repeated calls for the same model and
        /// reference chain return one id.
        /// </summary>
        public string GetOrCreateWidgetId(eI6b.FI6j model)
        {
            var path = PathFor(model);
            if (!XPossibleAvailabilityPaths.ContainsKey(path))
            {
                CreateWidgetId(model);
            }

            return XPossibleAvailabilityPaths[path];
        }

        /// <summary>
        /// Returns the stored list itself, not a copy, or a new empty list when no id was made for
        /// the template.
        /// </summary>
        public IEnumerable<string> WidgetIdsForTemplate(eI6b.FI6j model)
        {
            var key = UniqueTemplateKey(model);
            if (!XDescription.ContainsKey(key))
            {
                return new List<string>();
            }

            return XDescription[key];
        }

        public IEnumerable<ValueTypes.ValuePair<List<Guid>, string>> GetPossibleAvailablePaths()
        {
            // Pairs each widget path's Guid list with the widget id stored for it.
            return eVaz.mVap.Select<KeyValuePair<WidgetPath, string>, ValueTypes.ValuePair<List<Guid>, string>>(
                XPossibleAvailabilityPaths,
                pathToId => new ValueTypes.ValuePair<List<Guid>, string>(pathToId.Key.Guids, pathToId.Value));
        }

        /// <summary>
        /// The Guid of each reference object, in list order, passed through lVD1.
        /// </summary>
        private IEnumerable<Guid> ReferencePath =>
            eVaz.mVap.lVD1<Guid>(eVaz.mVap.Select<ReferenceDiagramObject, Guid>(ReferenceDiagramObjects,
                obj => obj.bORZ()));

        public ReferenceDiagramObject CurrentReference
        {
            get
            {
                // Returns null when owv reports the reference list empty; otherwise returns the
                // object cVCr picks from the list.
                if (eVaz.mVap.owv(ReferenceDiagramObjects))
                {
                    return null;
                }

                return eVaz.mVap.cVCr<ReferenceDiagramObject>(ReferenceDiagramObjects);
            }
        }

        public string CurrentReferenceId
        {
            get
            {
                if (eVaz.mVap.owv(ReferenceDiagramObjects))
                {
                    return null;
                }

                // Builds a path only from the reference Guids and looks up the widget id stored
                // for it.
                return XPossibleAvailabilityPaths[new WidgetPath(eVaz.mVap.lVD1<Guid>(ReferencePath))];
            }
        }

        /// <summary>
        /// The path is the reference Guids followed by the model's Guid. The same widget reached
        /// through two reference chains therefore gets two paths and two ids.
        /// </summary>
        private WidgetPath PathFor(eI6b.FI6j model)
        {
            var id = model.bORZ();
            return CreatePath(ReferencePath, id);
        }

        private static WidgetPath CreatePath(IEnumerable<Guid> guids, Guid guid)
        {
            // Copies the Guids into a new list and adds the widget's Guid at the end, so the new
            // path shares no list with ReferencePath.
            var list = new List<Guid>(guids)
            {
                guid
            };
            return new WidgetPath(list);
        }

        /// <summary>
        ///     The has image.
        /// </summary>
        /// <param name="id"> The id.</param>
        /// <returns> A bool.</returns>
        public bool HasImage(Guid id)
        {
            return GetMasterOverrides(id).HasImage;
        }

        public MasterOverrides GetMasterOverrides(Guid id)
        {
            // Overrides are resolved against the current reference chain, so the result depends on
            // which references are entered.
            return cyNs.RenderContext.GetMasterOverrides(id, ReferenceDiagramObjects);
        }

        public Repeater Repeater { get; private set; }

        /// <summary>Gets a value indicating whether a repeater is current.
        /// </summary>
        public bool IsInRepeater => Repeater != null;

        /// <summary>Makes a repeater current until the result is disposed.
        /// </summary>
        /// <param name="repeater">The repeater.</param>
        /// <param name="name">The name.</param>
        /// <returns>An IDisposable.</returns>
        public IDisposable EnterRepeater(Repeater repeater, string name)
        {
            // On dispose, Repeater is set to null rather than back to an earlier repeater. The
            // name argument is not used here.
            Repeater = repeater;
            return new YVS5.dVSP(new rVaK.dVau(ClearRepeater), null);
        }

        private string BaseFolderPath { get; }

        public string RelativeFolder { get; set; }

        public string OutputFolder { get; set; }

        /// <summary>
        ///     Creates the output folders.
        /// </summary>
        public void SetOutputFolder(string folderName, bool appendSuffix = false)
        {
            // The relative folder sits under a fixed root, and the full folder sits under
            // BaseFolderPath.
            RelativeFolder = FileHelpers.FileUtils.CombineUrl(new[] { lLQ0.ELQe.ULf1(301182), folderName });
            var folder = FileHelpers.FileUtils.CombineUrl(new[] { BaseFolderPath, RelativeFolder });
            try
            {
                if (!Directory.Exists(folder))
                {
                    Directory.CreateDirectory(folder);
                }
            }
            catch (ArgumentException e)
            {
                // An ArgumentException from the directory check or creation is wrapped with the
                // folder path and a description of its characters.
                throw new Exception(lLQ0.ELQe.ULf1(326594) + folder + lLQ0.ELQe.ULf1(2700) + EVXj.StringExtensions.DescribeCharacters(folder), e);
            }

            OutputFolder = folder;
            // The resources folder is set up per output folder, optionally with a fixed subfolder
            // added, and is created on disk if it is missing.
            XResourcesFolder = FileHelpers.FileUtils.CombineUrl(new[] { lLQ0.ELQe.ULf1(272500), folderName });
            if (appendSuffix)
            {
                XResourcesFolder = FileHelpers.FileUtils.CombineUrl(new[] { XResourcesFolder, lLQ0.ELQe.ULf1(326618) });
            }

            var resourcesPath = FileHelpers.FileUtils.CombineUrl(new[] { BaseFolderPath, XResourcesFolder });
            if (!Directory.Exists(resourcesPath))
            {
                Directory.CreateDirectory(resourcesPath);
            }
        }

        public string FullPath(string relativePath)
        {
            return FileHelpers.FileUtils.CombineUrl(new[] { BaseFolderPath, relativePath });
        }

        public string PrependText(string htmlStyle, string text)
        {
            if (EVXj.StringExtensions.IsNotNullOrEmpty(text))
            {
                // Only the first 50 characters of the text are used. They pass through tyuL and
                // are placed before the style with a fixed separator. Null or empty text returns
                // the style unchanged.
                return string.Concat(fyuM.TextMarkup.tyuL(EVXj.StringExtensions.First(text, 50)), lLQ0.ELQe.ULf1(67674), htmlStyle);
            }

            return htmlStyle;
        }

        /// <summary>
        ///     Builds a resource id that no other resource uses.
        /// </summary>
        public string MakeResourceId(string name, SOWk.CacheableImageSource data = default)
        {
            // The id is the resource name under the resources folder with two fixed substrings
            // replaced.
            var id = FileHelpers.FileUtils.CombineUrl(new[] { XResourcesFolder, name })
                .Replace(lLQ0.ELQe.ULf1(44670), lLQ0.ELQe.ULf1(326632))
                .Replace(lLQ0.ELQe.ULf1(45470), lLQ0.ELQe.ULf1(326640));
            // Without image data the id is returned without any uniqueness check.
            if (!data.HasValue())
            {
                return id;
            }

            var baseId = id;
            var index = 0;
            // While the id equals an existing resource path with its extension removed, a new
            // candidate is formatted from the base id and 0, 1, and so on. Nothing is added to
            // ResourcePaths here, so the caller must record the id or a later call can return it
            // again.
            while (eVaz.mVap.IVRU<string>(
                       eVaz.mVap.Select<string, string>(ResourcePaths.Values, p => FileHelpers.FileUtils.WithoutExtension(p)), id))
            {
                id = string.Format(lLQ0.ELQe.ULf1(31858), baseId, index++);
            }

            return id;
        }

        public void SetVariant(string key, string value)
        {
            // The variant is stored under the key with the current state set id appended, so the
            // same key holds separate values for each state set.
            XVariants[key + StateSetId] = value;
        }

        public string GetVariant(string key)
        {
            return GetVariant(key, StateSetId);
        }

        private string GetVariant(string key, string stateSetId)
        {
            // When the state set id is the fixed id that UpdateStateSetId uses for pages without
            // states, the key is its own variant.
            if (stateSetId == lLQ0.ELQe.ULf1(326562))
            {
                return key;
            }

            var variantKey = key + stateSetId;
            if (XVariants.ContainsKey(variantKey))
            {
                return XVariants[variantKey];
            }

            // An unknown variant yields an empty string, not null.
            return "";
        }

        public string GetResourcePathForVariant(string key, string stateSetId)
        {
            // Returns an empty string when the variant has no resource path, including when the
            // variant itself is empty.
            var variant = GetVariant(key, stateSetId);
            if (ResourcePaths.ContainsKey(variant))
            {
                return ResourcePaths[variant];
            }

            return "";
        }

        public List<pyHf.hyHQ> Resources { get; }

        /// <summary>Records a style property of a widget.
        /// </summary>
        /// <param name="model">The model.</param>
        /// <param name="property">The property.</param>
        /// <param name="value">The value.</param>
        /// <param name="addition">The key suffix.</param>
        /// <param name="stateAppendix">The state appendix.</param>
        public void XAddStyleProperty(eI6b.FI6j model, string property, object value, string addition = null,
            string stateAppendix = null)
        {
            // Entries are appended in call order with the current adaptive view. Duplicates are
            // kept, and a suffix keeps its entries in a separate list.
            var key = addition != null ? UniqueTemplateKey(model, addition) : UniqueTemplateKey(model);
            var list = eVaz.mVap.bV6M<string, List<StateDescriptionPath>>(XKeyedByMasterOrId, key, null);
            if (list == null)
            {
                list = new List<StateDescriptionPath>();
                XKeyedByMasterOrId[key] = list;
            }

            list.Add(new StateDescriptionPath
            {
                State = value,
                View = CurrentAdaptiveView,
                Path = property,
                AdditionalStyle = stateAppendix
            });
        }

        /// <summary>
        /// The key is the widget's Guid text followed by the package id of its diagram's page
        /// fragment. The reference path is not part of it, so every placement of one template
        /// shares the key.
        /// </summary>
        private string UniqueTemplateKey(eI6b.FI6j model)
        {
            var id = model.bORZ().ToString();
            return id + model.OI4z().PageFragment.PackageId.ToString();
        }

        private string UniqueTemplateKey(eI6b.FI6j model, string suffix)
        {
            var id = model.bORZ().ToString();
            // Same key as above plus a fixed separator and the suffix, so it never matches the key
            // without a suffix.
            return id + model.OI4z().PageFragment.PackageId.ToString() + lLQ0.ELQe.ULf1(18804) + suffix;
        }

        /// <summary>The style properties recorded for a widget.
        /// </summary>
        public IEnumerable<(object, COnD.eOn7, string, string)> StylePropertiesFor(eI6b.FI6j model)
        {
            // Returns null, not an empty sequence, when nothing is recorded, so callers must check
            // for null. The result is a projection over the stored list.
            var list = eVaz.mVap.bV6M<string, List<StateDescriptionPath>>(XKeyedByMasterOrId,
                UniqueTemplateKey(model), null);
            if (list == null)
            {
                return null;
            }

            return eVaz.mVap.Select<StateDescriptionPath, (object, COnD.eOn7, string, string)>(list,
                x => (x.State, x.View, x.Path, x.AdditionalStyle));
        }

        /// <summary>The style properties recorded for a widget under a key suffix.
        /// </summary>
        public IEnumerable<(object, COnD.eOn7, string, string)> StylePropertiesFor(eI6b.FI6j model, string suffix)
        {
            // Same as the overload above but reads the list stored under the suffixed key.
            var list = eVaz.mVap.bV6M<string, List<StateDescriptionPath>>(XKeyedByMasterOrId,
                UniqueTemplateKey(model, suffix), null);
            if (list == null)
            {
                return null;
            }

            return eVaz.mVap.Select<StateDescriptionPath, (object, COnD.eOn7, string, string)>(list,
                x => (x.State, x.View, x.Path, x.AdditionalStyle));
        }

        public void AddImageData(TycJ.pyc8 interaction)
        {
            foreach (var action in interaction.yyVI())
            {
                AddImageData(action);
            }
        }

        /// <summary>
        /// Only set-image actions carry data; other actions are ignored.
        /// </summary>
        private void AddImageData(IxAction action)
        {
            var setImage = action as IxSetImageAction;
            if (setImage == null)
            {
                return;
            }

            foreach (var path in setImage.DiagramObjectPaths)
            {
                // Data is added for every state in SetImageStatesInfo.k1Ay for which Q1O4 holds on
                // the path and the data is not empty.
                foreach (var state in SetImageStatesInfo.k1Ay)
                {
                    if (!setImage.Q1O4(path, state)) continue;
                    var data = setImage.U1O8(path, state);
                    if (data.IsEmpty()) continue;
                    AddData(data);
                }
            }
        }

        public void AddRepeaterData(Repeater repeater)
        {
            AddRepeaterData(repeater.Data);
        }

        public void AddRepeaterData(RIkh.WIkm data)
        {
            // Each key from BIko is mapped to its image source through cIkn, and each source goes
            // through AddData.
            foreach (var item in eVaz.mVap.Select<string, SOWk.CacheableImageSource>(data.BIko(),
                         new LVaf.gVah<string, SOWk.CacheableImageSource>(data.cIkn)))
            {
                AddData(item);
            }
        }

        private void AddData(SOWk.CacheableImageSource data)
        {
            // Each call uses a name formatted with the next data index, so names never repeat
            // within one generator.
            zyup.Myu2.Sylc(data, string.Format(lLQ0.ELQe.ULf1(326648), XDataIndex++), this);
        }

        /// <summary>Records a style override of an image for the current repeater item.
        /// </summary>
        public void ApplyEventStyleProperty(eI6b.FI6j model, IxStyleState state, string property)
        {
            // Only image boxes get overrides, and only while the evaluator has an item, meaning an
            // ItemId other than -1.
            if (!(model is ImageBox))
            {
                return;
            }

            if (Evaluator.ItemId == -1)
            {
                return;
            }

            var key = UniqueTemplateKey(model);
            var widgetId = WidgetId(model);
            if (!XRepeaterStyleOverrides.ContainsKey(widgetId))
            {
                // The dictionary for the widget is created before the skip check below, so
                // RepeaterItemIds can return an empty key set for the widget.
                XRepeaterStyleOverrides[widgetId] = new Dictionary<int, Dictionary<string, string>>();
            }

            var overrides = XRepeaterStyleOverrides[widgetId];
            var stateKey = yIS3.XISY.IIS6(state);
            if (XKeyedByMasterOrId.ContainsKey(key))
            {
                // Recording is skipped when the entry picked for this state already has this
                // property as its Path and the AV7e check of the existing overrides for this state
                // key and property is false.
                var info = eVaz.mVap.vV7G<StateDescriptionPath>(XKeyedByMasterOrId[key],
                    i => (IxStyleState)i.State == state);
                if (!eVaz.mVap.AV7e<Dictionary<string, string>>(overrides.Values,
                        o => o.ContainsKey(stateKey) && o[stateKey] == property)
                    && info != null
                    && info.Path == property)
                {
                    return;
                }
            }

            // Items are stored one above the evaluator's id: ItemId 0 is stored as 1. A later call
            // for the same item and state key replaces the earlier property.
            var itemId = Evaluator.ItemId + 1;
            if (!overrides.ContainsKey(itemId))
            {
                overrides[itemId] = new Dictionary<string, string>();
            }

            overrides[itemId][stateKey] = property;
        }

        public IEnumerable<int> RepeaterItemIds(string widgetId)
        {
            if (!XRepeaterStyleOverrides.ContainsKey(widgetId))
            {
                // Widgets without overrides yield an empty array.
                return new int[0];
            }

            return XRepeaterStyleOverrides[widgetId].Keys;
        }

        public IEnumerable<string> RepeaterItemStateKeys(string widgetId, int itemId)
        {
            // Assumes the widget and item exist; take them from RepeaterItemIds first.
            return XRepeaterStyleOverrides[widgetId][itemId].Keys;
        }

        public string RepeaterItemStyle(string widgetId, int itemId, string stateKey)
        {
            // Assumes all three keys exist; take the state key from RepeaterItemStateKeys.
            return XRepeaterStyleOverrides[widgetId][itemId][stateKey];
        }

        private void ClearRepeater()
        {
            Repeater = null;
        }

        /// <summary>
        ///     The ids of a widget and the references it is placed through.
        /// </summary>
        private class WidgetPath
        {
            /// <summary>
            /// The hash XORs the Guid hashes, so equal paths hash alike, and Equals compares the
            /// lists with tVDc. The hash is computed once while the list is kept as given, so the
            /// list must not change after the path is built.
            /// </summary>
            private readonly int hashCode;

            public WidgetPath(List<Guid> guids)
            {
                Guids = guids;
                hashCode = eVaz.mVap.VVCG<Guid, int>(Guids, (code, guid) => code ^ guid.GetHashCode());
            }

            public List<Guid> Guids { get; }

            public override int GetHashCode()
            {
                return hashCode;
            }

            public override bool Equals(object obj)
            {
                var other = obj as WidgetPath;
                if (other == null)
                {
                    return false;
                }

                return eVaz.mVap.tVDc<Guid>(Guids, other.Guids);
            }
        }

        public class ReferenceInfo
        {
            public string Path { get; set; }

            public global::Geometry.Size2D Data { get; set; }
        }

        private partial struct StateSetKey
        {
            private bool hasStates;
            private double x;
            private double y;
        }

        /// <summary>
        ///     Switches the adaptive view until disposed.
        /// </summary>
        private class AdaptiveViewScope : IDisposable
        {
            /// <summary>
            /// Keeps the view and a new state list built from the owner's current states, then
            /// switches the view and, unless KeepStates is set, loads the page's states for it.
            /// </summary>
            private readonly HtmlOutputGenerator owner;
            private readonly COnD.eOn7 savedView;
            private readonly iA1F.HA1L savedStates;

            public AdaptiveViewScope(HtmlOutputGenerator owner, COnD.eOn7 view)
            {
                this.owner = owner;
                savedView = owner.CurrentAdaptiveView;
                owner.CurrentAdaptiveView = view;
                savedStates = owner.OutputStates == null
                    ? null
                    : new iA1F.HA1L((IEnumerable<OOzw.gOzE>)owner.OutputStates);
                if (!owner.KeepStates)
                {
                    owner.OutputStates = owner.Page.zyU2(view);
                }
            }

            public void Dispose()
            {
                // Restores through the properties, so HasStates and StateSetId are recalculated.
                // The saved states are restored even when KeepStates kept them unchanged.
                owner.CurrentAdaptiveView = savedView;
                owner.OutputStates = savedStates;
            }
        }

        /// <summary>
        ///     A recorded style property.
        /// </summary>
        private class StateDescriptionPath
        {
            /// <summary>
            /// Holds the recorded value. ApplyEventStyleProperty casts it to IxStyleState, so each
            /// value it reads must be of that type.
            /// </summary>
            public object State { get; set; }

            public COnD.eOn7 View { get; set; }

            public string Path { get; set; }

            public string AdditionalStyle { get; set; }
        }
    }
}
