/*
 * Tracks the per-page state that a publish pass needs while writing pages, styles and images, and
 * implements the output interface the writers call through. SetPage must run before any id or
 * override method, because the path-id, object-id, override and path-info maps are only created
 * there. Ids are keyed by the chain of master references on MasterPath plus the object's own id,
 * while overrides and recorded ids are keyed by object id plus package id. Adaptive-view scopes,
 * item scopes and repeater scopes change shared properties and return disposables that put them
 * back. Style names, view names, image counters and the view-value and file maps persist across
 * pages.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using Quaratia.Platform;
using Quaratia.Platform.ObjectPersistanceContext;
using Quaratia.DocumentModel.Objects;
using Quaratia.DocumentModel.Interaction;

namespace cBB
{
    /// <summary>
    /// Context used when packaging and publishing. Build A holds the same class as
    /// OutputGeneration.HtmlOutputGenerator.
    /// </summary>
    public class QBo : Ecx.IOutput
    {
        /// <summary>
        /// CreateStyleName renames any candidate style name that equals an entry here, appending an
        /// index until it no longer matches.
        /// </summary>
        public static readonly List<string> ReservedStyleNames =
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

        /// <summary>
        /// Maps a master-path key to its generated element id; filled by CreatePathId and reset by
        /// SetPage.
        /// </summary>
        private global::TwoWayCollections.TwoWayDictionary<PathKey, string> _idsByPath;
        /// <summary>
        /// Every id ever created for an object key, in creation order, including ids that a later
        /// CreatePathId call replaced in _idsByPath.
        /// </summary>
        private Dictionary<string, List<string>> _idsByObject;
        /// <summary>
        /// Overrides recorded by AddOverride, keyed by GetObjectKey, so all placements of one
        /// object on different master paths share one list.
        /// </summary>
        private Dictionary<string, List<OverrideEntry>> _overridesByObject;
        private Dictionary<Guid, e9W> _pathInfos;
        /// <summary>
        /// Suffix strings already handed out by UpdateViewSuffix, kept for the lifetime of the
        /// context rather than per page.
        /// </summary>
        private readonly Dictionary<ViewKey, string> _viewSuffixes;
        public readonly Jr9.brh<string> UniqueNames;
        /// <summary>
        /// Counter for view suffixes; starts at 1 and is never reset.
        /// </summary>
        private int _nextViewSuffix;
        /// <summary>
        /// Counter for path ids; starts at 0 and is not reset by SetPage, so ids stay distinct
        /// across pages written with one context.
        /// </summary>
        private int _nextId;
        /// <summary>
        /// Empty string means "not inside a repeater scope"; RecordWidgetState checks for that
        /// value.
        /// </summary>
        private string _currentRepeaterKey;
        /// <summary>
        /// Item-type keys registered under each repeater id by AddRepeaterType; the same key can
        /// appear more than once.
        /// </summary>
        private readonly Dictionary<Guid, List<string>> _stylesByRepeater;
        /// <summary>
        /// Per repeater item-type key, the widget state recorded for each state name: Disabled or
        /// Selected.
        /// </summary>
        private readonly Dictionary<string, Dictionary<string, IxStyleState>> _styleStates;
        private readonly string _outputRoot;
        private string _imagesFolder;
        /// <summary>
        /// Values keyed by caller key with ViewSuffix appended, so each view suffix keeps its own
        /// value.
        /// </summary>
        private readonly Dictionary<string, string> _viewValues;
        public Dictionary<string, string> FileMap { get; }
        public Dictionary<BB0.pBt, string> ResourceNames { get; }
        /// <summary>
        /// Counter used to name registered images; never reset.
        /// </summary>
        private int _nextImage;
        /// <summary>
        /// Path id, then item index (Evaluator.ItemId + 1), then state key, mapping to the path
        /// recorded for that state.
        /// </summary>
        private readonly Dictionary<string, Dictionary<int, Dictionary<string, string>>> _stringPaths;

        /// <summary>
        /// Class added by GetClassNames when an object or a master reference on its chain is
        /// inactive.
        /// </summary>
        public static string InactiveClassName => wxDc.FxDB.bJku(318606);

        /// <summary>
        /// Class added by GetClassNames when an object or a master reference on its chain is not
        /// placed.
        /// </summary>
        public static string UnplacedClassName => wxDc.FxDB.bJku(318644);

        /// <summary>
        /// Sets up state that lives for the whole publish pass; per-page maps stay null until
        /// SetPage. UseAdaptiveConditions starts false and SetPage overwrites it.
        /// </summary>
        public QBo(qca.fcu options)
        {
            _viewSuffixes = new Dictionary<ViewKey, string>();
            UniqueNames = new Jr9.brh<string>();
            _nextViewSuffix = 1;
            _currentRepeaterKey = "";
            _stylesByRepeater = new Dictionary<Guid, List<string>>();
            _styleStates = new Dictionary<string, Dictionary<string, IxStyleState>>();
            _imagesFolder = wxDc.FxDB.bJku(266040);
            _viewValues = new Dictionary<string, string>();
            FileMap = new Dictionary<string, string>();
            ResourceNames = new Dictionary<BB0.pBt, string>();
            _stringPaths = new Dictionary<string, Dictionary<int, Dictionary<string, string>>>();

            RepeaterItemInfo = new OBh.dBc();
            StyleWriter = new OBk.HBN(this);
            Cache = new Hashtable();
            PageIdToNameMapping = new Dictionary<Guid, string>();
            MasterPath = new List<ReferenceDiagramObject>();
            Evaluator = new IxEvaluator();
            // Output options are read once here; OutputRoot is the base for every path built by
            // the folder and file methods.
            _outputRoot = options.T0YC();
            BoxModel = options.uCEn().BoxModel;
            PublishOptionA = options.h06d();
            ExtraResources = options.o0rv();
            UseAdaptiveConditions = false;
            PublishOptionB = options.J06F();
        }

        /// <summary>
        /// Resets the context for the given page.
        /// </summary>
        public void SetPage(dFt.oFv page, bool keepViewConditions)
        {
            // A fresh two-way map per page, so ids from a previous page cannot be found through
            // GetPathId.
            _idsByPath = new global::TwoWayCollections.TwoWayDictionary<PathKey, string>();
            _idsByObject = new Dictionary<string, List<string>>();
            _overridesByObject = new Dictionary<string, List<OverrideEntry>>();
            CurrentPathInfo = null;
            _pathInfos = new Dictionary<Guid, e9W>();
            RepeaterItemInfo = new OBh.dBc();
            StyleWriter = new OBk.HBN(this);
            MasterPath = new List<ReferenceDiagramObject>();
            Evaluator = new IxEvaluator();
            // Page must be assigned before the next lines, which read its current view and view
            // conditions.
            Page = page;
            CurrentAdaptiveView = Page.CurrentAdaptiveView;
            KeepViewConditions = keepViewConditions;
            // SetViewConditions already recomputes HasAdaptiveConditions and ViewSuffix; the next
            // line sets the flag from the same conditions so UseAdaptiveConditions can copy it.
            SetViewConditions(Page.f0aU());
            HasAdaptiveConditions = Xxsz.fxsm.QmWR(Page.f0aU());
            UseAdaptiveConditions = HasAdaptiveConditions;
        }

        #region Properties
        public BoxModel BoxModel { get; }

        public OBh.dBc RepeaterItemInfo { get; private set; }

        public OBk.HBN StyleWriter { get; private set; }

        public Hashtable Cache { get; private set; }

        public Dictionary<Guid, string> PageIdToNameMapping { get; private set; }

        public List<ReferenceDiagramObject> MasterPath { get; private set; }

        public IxEvaluator Evaluator { get; private set; }

        public bool PublishOptionA { get; }

        public bool PublishOptionB { get; }

        public bool UseAdaptiveConditions { get; set; }

        public bool HasAdaptiveConditions { get; private set; }

        public dFt.oFv Page { get; private set; }

        public Jm8.Pma CurrentAdaptiveView { get; private set; }

        public bool KeepViewConditions { get; private set; }

        public IxxO.hxx0 ViewConditions { get; private set; }

        public string ViewSuffix { get; private set; }

        public Repeater CurrentRepeater { get; private set; }

        public bool IsInRepeater => CurrentRepeater != null;

        public List<string> AdditionalStyles { get; set; }

        public e9W CurrentPathInfo { get; set; }

        public IEnumerable<KeyValuePair<Guid, e9W>> PathInfos => _pathInfos;

        public string RelativeFolder { get; set; }

        public string OutputFolder { get; set; }

        public List<GYk.SYN> ExtraResources { get; }

        private string OutputRoot => _outputRoot;

        public int? ItemId
        {
            // The item id lives on RepeaterItemInfo, which SetPage replaces, so entering a new
            // page clears it.
            get => RepeaterItemInfo.g0Nd;
            set
            {
                // The setter also tells the style writer whether an item id is present, so assign
                // through ItemId rather than RepeaterItemInfo to keep the two in step.
                RepeaterItemInfo.g0Nd = value;
                StyleWriter.y0fG(value.HasValue);
            }
        }
        #endregion

        /// <summary>
        /// Builds a space-free list of class names, then joins it with a separator string.
        /// Contained objects get no style or flag classes; the path id and any extras are still
        /// added. Example: an uncontained object with a base style, withTextClass and
        /// withStateClass set, and the writer in item mode with an item id yields default style,
        /// base style, state class, text class, path id, then the extras, in that order.
        /// </summary>
        public string GetClassNames(YJv.oJ2 obj, bool withStateClass = false, bool withTextClass = false, bool withExtraClass = false, params string[] extras)
        {
            var classes = new List<string>();
            if (!obj.IsContained)
            {
                // GetStyleName creates a name on first use, so style names can be generated lazily
                // here.
                classes.Add(GetStyleName(obj.DefaultStyle));
                HxxX.lxxp style = (HxxX.lxxp)obj.MyStyle.BaseStyle;
                if (style != null)
                {
                    classes.Add(GetStyleName(style));
                }

                // Checks the object and, if needed, the master references it sits under.
                if (AppliesAlongMasterPath(obj, o => !o.Placed))
                {
                    classes.Add(UnplacedClassName);
                }

                // The inactive class is left out only when the writer is in item mode and an item
                // id is set.
                if (!StyleWriter.E0fI() || !ItemId.HasValue)
                {
                    if (AppliesAlongMasterPath(obj, o => !o.j0yY()))
                    {
                        classes.Add(InactiveClassName);
                    }
                }

                if (withStateClass)
                {
                    classes.Add(wxDc.FxDB.bJku(283766));
                }

                if (withExtraClass)
                {
                    classes.Add(wxDc.FxDB.bJku(283824));
                }

                if (withTextClass)
                {
                    classes.Add(wxDc.FxDB.bJku(283804));
                }
            }

            // GetPathId only reads an existing id, so CreatePathId or GetOrCreatePathId must
            // already have run for this object under the current MasterPath.
            if (StyleWriter.E0fI())
            {
                classes.Add(GetPathId(obj));
            }

            classes.AddRange(extras);
            return string.Join(wxDc.FxDB.bJku(3272), classes);
        }

        /// <summary>
        /// True when the predicate holds for the object, or for one of the master references that
        /// place its diagram. The walk stops with false as soon as a reference lives on a different
        /// diagram than the one reached so far, or X0TH on the object or a reference is non-null.
        /// Each matching step moves to the diagram returned by M0TD of that reference.
        /// </summary>
        public bool AppliesAlongMasterPath(YJv.oJ2 obj, YgM.igb<YJv.oJ2, bool> predicate)
        {
            if (predicate(obj))
            {
                return true;
            }

            // Only objects for which Q0Tn holds and X0TH is null continue up the master chain.
            if (!obj.Q0Tn() || obj.X0TH() != null)
            {
                return false;
            }

            pJE.tJh diagram = obj.M0TD();
            foreach (ReferenceDiagramObject reference in Wgh.zgc.eT4D<ReferenceDiagramObject>(MasterPath))
            {
                if (reference.Diagram != diagram)
                {
                    return false;
                }

                if (predicate(reference))
                {
                    return true;
                }

                if (reference.X0TH() != null)
                {
                    return false;
                }

                diagram = reference.M0TD();
            }

            return false;
        }

        #region GenerateRequiredCaches
        /// <summary>
        /// Assigns each view a name generated from a running counter with base 26, skipping any
        /// name already used as a value in the mapping. The counter restarts at 0 on every call but
        /// already-taken names are skipped, so names stay unique across calls. The mapping is
        /// shared with style names, so views and styles never receive the same name.
        /// </summary>
        public Dictionary<Guid, string> GenPageIdToNameMapping(IEnumerable<Jm8.Pma> views)
        {
            int count = 0;
            foreach (Jm8.Pma view in views)
            {
                string widgetName;
                //Generate a unique name
                do
                {
                    widgetName = Shared.Radix.RadixEncoder.Encode(count++, 26u, Shared.Radix.RadixEncoder.Ordering.LowerUpperNumbers);
                } while (PageIdToNameMapping.ContainsValue(widgetName));

                // An id seen before is overwritten with a new name rather than kept.
                PageIdToNameMapping[view.Id] = widgetName;
            }

            return PageIdToNameMapping;
        }
        #endregion

        #region Style Name Generating/Fetching
        /// <summary>
        /// The default style is named first, from a fixed prefixed name, so it claims that name
        /// before any other style can.
        /// </summary>
        public void GenerateStyleNames(nxde.UxdK styles)
        {
            CreateStyleName(styles.DefaultStyle, global::MelsaVan.StringExtensions.WithPrefix(wxDc.FxDB.bJku(223226)));
            foreach (HxxX.lxxp style in styles.AllStyles0)
            {
                CreateStyleName(style, null);
            }
        }

        /// <summary>
        /// Turns the name into a CSS identifier, then an identifier, and appends an increasing
        /// index until the candidate is not reserved and not already a value in
        /// PageIdToNameMapping. Example: if the base name is reserved and the first indexed form is
        /// taken, the index goes 1, then 2. The reserved check runs only before the uniqueness
        /// check.
        /// </summary>
        private string CreateStyleName(XxxR.jxx6 style, string name = null)
        {
            string baseName = global::Quaratia.Rapid.Exporting.CssStyleConverter.ToCssIdentifier(name ?? style.Name);
            int index = 1;
            baseName = global::HtmlExport.HtmlTextFormatter.ToIdentifier(baseName);
            string styleName = baseName;
            while (ReservedStyleNames.Contains(styleName))
            {
                styleName = global::MelsaVan.StringExtensions.FormatWith(wxDc.FxDB.bJku(97752), new object[] { baseName, index++ });
            }

            while (PageIdToNameMapping.ContainsValue(styleName))
            {
                styleName = global::MelsaVan.StringExtensions.FormatWith(wxDc.FxDB.bJku(97752), new object[] { baseName, index++ });
            }

            // Stored under the style id in the same mapping as view names, which is what
            // GetStyleName reads back.
            PageIdToNameMapping[style.Id] = styleName;
            return styleName;
        }

        /// <summary>
        /// Returns the stored name, creating and storing one on first request.
        /// </summary>
        public string GetStyleName(HxxX.lxxp style)
        {
            if (!PageIdToNameMapping.ContainsKey(style.Id))
            {
                return CreateStyleName(style, null);
            }

            return PageIdToNameMapping[style.Id];
        }

        /// <summary>
        /// Replaces StyleWriter with a new writer, so any state held by the previous writer is
        /// dropped before the styles are written.
        /// </summary>
        public string WriteStyles(nxde.UxdK styles)
        {
            StyleWriter = new OBk.HBN(this);
            StyleWriter.m0fh(styles.DefaultStyle);
            foreach (HxxX.lxxp style in styles.AllStyles0)
            {
                StyleWriter.m0fh(style);
            }

            // The buffer is appended to after all styles, then its whole contents are returned.
            StyleWriter.u0fk().Append(wxDc.FxDB.bJku(318686)).AppendLine();
            return StyleWriter.u0fk().ToString();
        }
        #endregion

        public void SetPathInfo(Guid id, e9W info)
        {
            _pathInfos[id] = info;
        }

        #region Adaptive Views
        /// <summary>
        /// Dispose the returned scope to restore the previous view and conditions; scopes must be
        /// disposed in reverse order of creation.
        /// </summary>
        public IDisposable UseAdaptiveView(Jm8.Pma view)
        {
            return new ViewScope(this, view);
        }

        public IDisposable UseAdaptiveView(Guid viewId)
        {
            gmu.Cmq viewSet = Page.AdaptiveViewSet;
            // A page without an adaptive view set yields a scope for a null view.
            Jm8.Pma view = viewSet != null ? viewSet.FspS(viewId, null) : null;
            return new ViewScope(this, view);
        }

        /// <summary>
        /// Every change of conditions recomputes the adaptive flag and the suffix, so ViewSuffix
        /// always follows ViewConditions.
        /// </summary>
        public void SetViewConditions(IxxO.hxx0 conditions)
        {
            ViewConditions = conditions;
            HasAdaptiveConditions = Xxsz.fxsm.QmWR(ViewConditions);
            UpdateViewSuffix();
        }

        /// <summary>
        /// Without adaptive conditions the suffix is a fixed string, which GetViewValue recognises
        /// to return keys unchanged. With them, a numbered suffix is taken from _viewSuffixes or
        /// created from _nextViewSuffix.
        /// </summary>
        private void UpdateViewSuffix()
        {
            if (!HasAdaptiveConditions)
            {
                ViewSuffix = wxDc.FxDB.bJku(318790);
                return;
            }

            if (ViewConditions == null)
            {
                ViewSuffix = "";
                return;
            }

            // The key holds only the adaptive flag with both doubles zero, so all conditions
            // reaching this line share the one suffix made on first use.
            var key = new ViewKey(Xxsz.fxsm.QmWR(ViewConditions), 0d, 0d);
            if (!_viewSuffixes.ContainsKey(key))
            {
                _viewSuffixes[key] = string.Format(wxDc.FxDB.bJku(318798), _nextViewSuffix++);
            }

            ViewSuffix = _viewSuffixes[key];
        }

        public string GetViewName(Guid viewId)
        {
            // The base view has an empty name.
            if (viewId == Jm8.Pma.BaseId)
            {
                return "";
            }

            // Passes null as the default, so an unknown view id yields null rather than an empty
            // string.
            return Wgh.zgc.jT4N<Guid, string>(PageIdToNameMapping, viewId, null);
        }

        public string GetViewName(Jm8.Pma view)
        {
            if (view == null)
            {
                return "";
            }

            return GetViewName(view.Id);
        }

        public string CurrentViewName => GetViewName(CurrentAdaptiveView);
        #endregion

        /// <summary>
        /// Puts the style writer into item mode and sets ItemId; disposing restores the previous
        /// mode and item id. Nested scopes must be disposed innermost first, or an outer state is
        /// restored too early.
        /// </summary>
        public IDisposable EnterItemScope(int? itemId = default)
        {
            bool oldMode = StyleWriter.E0fI();
            int? oldItemId = ItemId;
            StyleWriter.h0fl(true);
            ItemId = itemId;
            return new Disposables.DisposableAction(new Lg5.Ogg(() =>
            {
                StyleWriter.h0fl(oldMode);
                ItemId = oldItemId;
            }), null);
        }

        #region Ids
        /// <summary>
        /// Reads only; does not create an id.
        /// </summary>
        public string GetPathId(YJv.oJ2 obj)
        {
            return _idsByPath[GetPathKey(obj)];
        }

        /// <summary>
        /// Inside an item scope, returns the id already stored for the path and records nothing, so
        /// item rendering reuses ids from the unscoped pass. Otherwise it formats a new id from
        /// _nextId (first 0, then 1 and so on), appends it to the object's list and stores it under
        /// the path, replacing any earlier id for that path.
        /// </summary>
        public string CreatePathId(YJv.oJ2 obj)
        {
            PathKey pathKey = GetPathKey(obj);
            if (ItemId.HasValue)
            {
                return _idsByPath[pathKey];
            }

            string objectKey = GetObjectKey(obj);
            if (!_idsByObject.ContainsKey(objectKey))
            {
                _idsByObject[objectKey] = new List<string>();
            }

            string id = string.Format(wxDc.FxDB.bJku(318810), _nextId++);
            _idsByObject[objectKey].Add(id);
            _idsByPath[pathKey] = id;
            return id;
        }

        /// <summary>
        /// Creates an id only when the path has none, then reads it back from the map.
        /// </summary>
        public string GetOrCreatePathId(YJv.oJ2 obj)
        {
            PathKey pathKey = GetPathKey(obj);
            if (!_idsByPath.ContainsKey(pathKey))
            {
                CreatePathId(obj);
            }

            return _idsByPath[pathKey];
        }

        /// <summary>
        /// Returns an empty list for objects with no ids; the returned list is the stored one.
        /// </summary>
        public IEnumerable<string> GetIdsForObject(YJv.oJ2 obj)
        {
            string objectKey = GetObjectKey(obj);
            if (!_idsByObject.ContainsKey(objectKey))
            {
                return new List<string>();
            }

            return _idsByObject[objectKey];
        }

        /// <summary>
        /// Pairs each master-path Guid chain with its id.
        /// </summary>
        public IEnumerable<ValueTypes.ValuePair<List<Guid>, string>> GetPathIds()
        {
            return Wgh.zgc.Select<KeyValuePair<PathKey, string>, ValueTypes.ValuePair<List<Guid>, string>>(
                (IEnumerable<KeyValuePair<PathKey, string>>)_idsByPath,
                pathToId => new ValueTypes.ValuePair<List<Guid>, string>(pathToId.Key.Path, pathToId.Value));
        }

        private IEnumerable<Guid> MasterPathIds =>
            Wgh.zgc.ITqD<Guid>(Wgh.zgc.Select<ReferenceDiagramObject, Guid>(MasterPath, reference => reference.EmsJ()));

        public ReferenceDiagramObject CurrentMaster
        {
            get
            {
                if (Wgh.zgc.prs(MasterPath))
                {
                    return null;
                }

                return Wgh.zgc.QTqp<ReferenceDiagramObject>(MasterPath);
            }
        }

        /// <summary>
        /// Reads the id stored under the key made of the master path ids alone, so the innermost
        /// master reference needs an id recorded for that chain.
        /// </summary>
        public string CurrentMasterId
        {
            get
            {
                if (Wgh.zgc.prs(MasterPath))
                {
                    return null;
                }

                return _idsByPath[new PathKey(Wgh.zgc.ITqD<Guid>(MasterPathIds))];
            }
        }

        /// <summary>
        /// The key is the master path ids followed by the object's own id, so the same object
        /// placed through different masters gets different keys.
        /// </summary>
        private PathKey GetPathKey(YJv.oJ2 obj)
        {
            Guid id = obj.EmsJ();
            return CreatePathKey(MasterPathIds, id);
        }

        private static PathKey CreatePathKey(IEnumerable<Guid> parentIds, Guid id)
        {
            // A new list, so the PathKey does not share MasterPath's storage.
            var ids = new List<Guid>(parentIds);
            ids.Add(id);
            return new PathKey(ids);
        }

        public bool HasImageOverride(Guid id)
        {
            return GetMasterOverrides(id).HasImage;
        }

        public MasterOverrides GetMasterOverrides(Guid id)
        {
            return global::Quaratia.TypeDictionaryAutogen.Wrappers.RenderContext.X0uy(id, MasterPath);
        }
        #endregion

        #region Widget States
        /// <summary>
        /// Does nothing outside a repeater scope. Selected is checked after Disabled, so an object
        /// that is both ends up Selected; an object that is neither records nothing.
        /// </summary>
        public void RecordWidgetState(string name, YJv.oJ2 obj, bool disabled = false)
        {
            if (_currentRepeaterKey == "")
            {
                return;
            }

            if (!_styleStates.ContainsKey(_currentRepeaterKey))
            {
                _styleStates[_currentRepeaterKey] = new Dictionary<string, IxStyleState>();
            }

            Dictionary<string, IxStyleState> stateInfo = _styleStates[_currentRepeaterKey];
            // The state name is derived by RepeaterItemInfo from the given name.
            string stateName = RepeaterItemInfo.S0cY(name);
            if (disabled || obj.Disabled)
            {
                stateInfo[stateName] = IxStyleState.Disabled;
            }

            if (obj.Selected)
            {
                stateInfo[stateName] = IxStyleState.Selected;
            }
        }

        /// <summary>
        /// Gets stylename generated related to a certain repeater.
        /// </summary>
        public IEnumerable<string> GetStyleNames(Guid repeaterId)
        {
            return _stylesByRepeater.ContainsKey(repeaterId) ? _stylesByRepeater[repeaterId] : new string[0];
        }

        /// <summary>
        /// Gets states associated with a certain widget.
        /// </summary>
        public IEnumerable<string> GetWidgetStates(string id)
        {
            // Unknown keys yield an empty sequence.
            if (!_styleStates.ContainsKey(id))
            {
                return new string[0];
            }

            return _styleStates[id].Keys;
        }

        /// <summary>
        /// Whether or not the given state is currently active or not.
        /// </summary>
        public bool IsWidgetStateActive(string id, string state, IxStyleState expectedState, bool defaultValue)
        {
            // Returns the default when either the repeater key or the state was never recorded.
            if (!_styleStates.ContainsKey(id))
            {
                return defaultValue;
            }

            Dictionary<string, IxStyleState> stateInfo = _styleStates[id];
            if (stateInfo.ContainsKey(state))
            {
                return stateInfo[state] == expectedState;
            }

            return defaultValue;
        }

        /// <summary>
        /// Adds the current repeater into the ID lookups
        /// </summary>
        public IDisposable AddRepeaterType(Repeater repeater, string itemType)
        {
            CurrentRepeater = repeater;
            _currentRepeaterKey = itemType;

            Guid repeaterId = CurrentRepeater.EmsJ();
            if (!_stylesByRepeater.ContainsKey(repeaterId))
            {
                _stylesByRepeater[repeaterId] = new List<string>();
            }

            _stylesByRepeater[repeaterId].Add(_currentRepeaterKey);

            return new Disposables.DisposableAction(new Lg5.Ogg(Cleanup), null);
        }

        private void Cleanup()
        {
            CurrentRepeater = null;
            _currentRepeaterKey = "";
        }
        #endregion

        #region Folders and Files
        /// <summary>
        /// Builds RelativeFolder from a fixed first segment and the folder, creates it under
        /// OutputRoot, and sets the images folder under a fixed base with an optional fixed
        /// subfolder. Both folders are created if missing. An ArgumentException from the directory
        /// check or creation is rethrown with the path and a character dump of it.
        /// </summary>
        public void SetOutputFolder(string folder, bool useImageSubfolder = false)
        {
            RelativeFolder = IVT.HVG.tTxS(new string[] { wxDc.FxDB.bJku(293450), folder });
            string outputFolder = IVT.HVG.tTxS(new string[] { OutputRoot, RelativeFolder });
            try
            {
                if (!Directory.Exists(outputFolder))
                {
                    Directory.CreateDirectory(outputFolder);
                }
            }
            catch (ArgumentException e)
            {
                throw new Exception(wxDc.FxDB.bJku(318822) + outputFolder + wxDc.FxDB.bJku(2700) + global::MelsaVan.StringExtensions.DumpChars(outputFolder), e);
            }

            OutputFolder = outputFolder;
            // _imagesFolder stays relative; it is combined with OutputRoot only to create the
            // directory and by GetImagePath's callers.
            _imagesFolder = IVT.HVG.tTxS(new string[] { wxDc.FxDB.bJku(266040), folder });
            if (useImageSubfolder)
            {
                _imagesFolder = IVT.HVG.tTxS(new string[] { _imagesFolder, wxDc.FxDB.bJku(318846) });
            }

            string imagesPath = IVT.HVG.tTxS(new string[] { OutputRoot, _imagesFolder });
            if (!Directory.Exists(imagesPath))
            {
                Directory.CreateDirectory(imagesPath);
            }
        }

        public string GetOutputPath(string relativePath)
        {
            return IVT.HVG.tTxS(new string[] { OutputRoot, relativePath });
        }

        /// <summary>
        /// An empty prefix leaves the name unchanged. Otherwise only the first 50 characters of the
        /// prefix are converted to a file name and joined to fileName with a separator. Example: an
        /// 80-character prefix is cut to 50 before conversion.
        /// </summary>
        public string PrefixFileName(string fileName, string prefix)
        {
            if (!global::MelsaVan.StringExtensions.IsNotEmpty(prefix))
            {
                return fileName;
            }

            return string.Concat(global::HtmlExport.HtmlTextFormatter.ToFileName(global::MelsaVan.StringExtensions.First(prefix, 50)), wxDc.FxDB.bJku(68758), fileName);
        }

        /// <summary>
        /// Builds the path under the images folder and applies two string replacements. Images
        /// without a stream get that path directly. Otherwise, while any FileMap value with its
        /// extension removed equals the candidate, a new candidate is formatted from the base path
        /// with index 0, then 1 and so on.
        /// </summary>
        public string GetImagePath(string fileName, BmV.ImageAsset image = default)
        {
            string path = IVT.HVG.tTxS(new string[] { _imagesFolder, fileName })
                .Replace(wxDc.FxDB.bJku(45918), wxDc.FxDB.bJku(318860))
                .Replace(wxDc.FxDB.bJku(46718), wxDc.FxDB.bJku(318868));
            if (!image.HasStream())
            {
                return path;
            }

            string basePath = path;
            int index = 0;
            while (Wgh.zgc.zT4Q<string>(Wgh.zgc.Select<string, string>(FileMap.Values, p => IVT.HVG.RemoveExtension(p)), path))
            {
                path = string.Format(wxDc.FxDB.bJku(33084), basePath, index++);
            }

            return path;
        }

        /// <summary>
        /// The key is stored with the current suffix, so values set in different view suffixes do
        /// not overwrite each other.
        /// </summary>
        public void SetViewValue(string key, string value)
        {
            _viewValues[key + ViewSuffix] = value;
        }

        public string GetViewValue(string key)
        {
            return GetViewValue(key, ViewSuffix);
        }

        /// <summary>
        /// For the fixed non-adaptive suffix set in UpdateViewSuffix, the key itself is returned,
        /// with no lookup. Missing values yield an empty string.
        /// </summary>
        private string GetViewValue(string key, string suffix)
        {
            if (suffix == wxDc.FxDB.bJku(318790))
            {
                return key;
            }

            string viewKey = key + suffix;
            if (_viewValues.ContainsKey(viewKey))
            {
                return _viewValues[viewKey];
            }

            return "";
        }

        /// <summary>
        /// Maps a key through the view value for the suffix, then through FileMap; either lookup
        /// missing yields an empty string.
        /// </summary>
        public string GetFileForView(string key, string suffix)
        {
            string viewKey = GetViewValue(key, suffix);
            if (FileMap.ContainsKey(viewKey))
            {
                return FileMap[viewKey];
            }

            return "";
        }
        #endregion

        #region Overrides
        /// <summary>
        /// Each entry records the CurrentAdaptiveView at the time of the call, so call this inside
        /// the UseAdaptiveView scope of the view the value belongs to. A qualifier gives a separate
        /// list for the same object.
        /// </summary>
        public void AddOverride(YJv.oJ2 obj, string path, object value, string qualifier = null, string tag = null)
        {
            string objectKey = qualifier == null ? GetObjectKey(obj) : GetObjectKey(obj, qualifier);
            List<OverrideEntry> entries = Wgh.zgc.jT4N<string, List<OverrideEntry>>(_overridesByObject, objectKey, null);
            if (entries == null)
            {
                entries = new List<OverrideEntry>();
                _overridesByObject[objectKey] = entries;
            }

            entries.Add(new OverrideEntry
            {
                Value = value,
                View = CurrentAdaptiveView,
                Path = path,
                Tag = tag
            });
        }

        /// <summary>
        /// Object id followed by the package id of the object's diagram fragment; not tied to
        /// MasterPath.
        /// </summary>
        private string GetObjectKey(YJv.oJ2 obj)
        {
            Guid id = obj.EmsJ();
            string key = id.ToString();
            id = obj.M0TD().PageFragment.PackageId;
            return key + id.ToString();
        }

        /// <summary>
        /// Same key as the unqualified form plus a separator and the qualifier.
        /// </summary>
        private string GetObjectKey(YJv.oJ2 obj, string qualifier)
        {
            Guid id = obj.EmsJ();
            string key = id.ToString();
            id = obj.M0TD().PageFragment.PackageId;
            return key + id.ToString() + wxDc.FxDB.bJku(19750) + qualifier;
        }

        /// <summary>
        /// Returns null, not an empty sequence, when nothing was recorded, so callers must check
        /// for null. Tuples are value, view, path, tag.
        /// </summary>
        public IEnumerable<(object, Jm8.Pma, string, string)> GetRecordedOverrides(YJv.oJ2 obj)
        {
            List<OverrideEntry> entries = Wgh.zgc.jT4N<string, List<OverrideEntry>>(_overridesByObject, GetObjectKey(obj), null);
            if (entries == null)
            {
                return null;
            }

            return Wgh.zgc.Select<OverrideEntry, (object, Jm8.Pma, string, string)>(entries, x => (x.Value, x.View, x.Path, x.Tag));
        }

        public IEnumerable<(object, Jm8.Pma, string, string)> GetRecordedOverrides(YJv.oJ2 obj, string qualifier)
        {
            List<OverrideEntry> entries = Wgh.zgc.jT4N<string, List<OverrideEntry>>(_overridesByObject, GetObjectKey(obj, qualifier), null);
            if (entries == null)
            {
                return null;
            }

            return Wgh.zgc.Select<OverrideEntry, (object, Jm8.Pma, string, string)>(entries, x => (x.Value, x.View, x.Path, x.Tag));
        }
        #endregion

        #region Images
        public void CollectActionImages(IFe.lFK interaction)
        {
            foreach (IxAction action in interaction.o0qc())
            {
                CollectActionImage(action);
            }
        }

        /// <summary>
        /// Only set-image actions contribute; for each object path and each supported state, every
        /// static image that is not empty is registered.
        /// </summary>
        private void CollectActionImage(IxAction action)
        {
            if (action is IxSetImageAction setImageAction)
            {
                foreach (CF6.oFZ objectPath in setImageAction.DiagramObjectPaths)
                {
                    foreach (IxStyleState state in SetImageStatesInfo.AllSupportedStates)
                    {
                        if (setImageAction.IsImageStatic(objectPath, state))
                        {
                            BmV.ImageAsset image = setImageAction.GetStaticImage(objectPath, state);
                            if (image.IsEmpty())
                            {
                                continue;
                            }

                            RegisterImage(image);
                        }
                    }
                }
            }
        }

        public void CollectRepeaterImages(Repeater repeater)
        {
            CollectDataImages(repeater.Data);
        }

        /// <summary>
        /// Each string from VTjP is turned into an image through VTjK, then registered.
        /// </summary>
        public void CollectDataImages(UJo.BJY data)
        {
            foreach (BmV.ImageAsset image in Wgh.zgc.Select<string, BmV.ImageAsset>(data.VTjP(), new YgM.igb<string, BmV.ImageAsset>(data.VTjK)))
            {
                RegisterImage(image);
            }
        }

        /// <summary>
        /// Each image gets a name formatted from the running image counter and is handed on with
        /// this context.
        /// </summary>
        private void RegisterImage(BmV.ImageAsset image)
        {
            Ecx.Rcs.r0na(image, string.Format(wxDc.FxDB.bJku(318876), _nextImage++), this);
        }
        #endregion

        #region Item State Paths
        /// <summary>
        /// Applies only to ImageBox objects and only when the evaluator has an item id other than
        /// -1. The object must already have a path id. The path is stored under item index
        /// Evaluator.ItemId + 1, so item 0 is stored at index 1. The write is skipped when a
        /// recorded override for this state already holds the same path and no item has recorded it
        /// yet.
        /// </summary>
        public void RecordActionPathString(YJv.oJ2 obj, IxStyleState state, string path)
        {
            if (!(obj is ImageBox) || Evaluator.ItemId == -1)
            {
                return;
            }

            string objectKey = GetObjectKey(obj);
            string pathId = GetPathId(obj);
            if (!_stringPaths.ContainsKey(pathId))
            {
                _stringPaths[pathId] = new Dictionary<int, Dictionary<string, string>>();
            }

            Dictionary<int, Dictionary<string, string>> itemStates = _stringPaths[pathId];
            string stateKey = QJL.uJj.kTru(state);

            if (_overridesByObject.ContainsKey(objectKey))
            {
                // Takes the override whose value, read as a style state, matches the requested
                // state.
                OverrideEntry recorded = Wgh.zgc.dTqq<OverrideEntry>(_overridesByObject[objectKey], entry => (IxStyleState)entry.Value == state);
                bool alreadyRecorded = Wgh.zgc.WTqi<Dictionary<string, string>>(itemStates.Values,
                    stateOverride => stateOverride.ContainsKey(stateKey) && stateOverride[stateKey] == path);
                if (!alreadyRecorded && recorded != null && recorded.Path == path)
                {
                    return;
                }
            }

            int itemIndex = Evaluator.ItemId + 1;
            if (!itemStates.ContainsKey(itemIndex))
            {
                itemStates[itemIndex] = new Dictionary<string, string>();
            }

            itemStates[itemIndex][stateKey] = path;
        }

        public IEnumerable<int> AllRepeaterIndexes(string pathId)
        {
            if (!_stringPaths.ContainsKey(pathId))
            {
                return new int[0];
            }
            return _stringPaths[pathId].Keys;
        }

        /// <summary>
        /// Returns the state keys recorded for an item of a particular path id.
        /// </summary>
        public IEnumerable<string> GetAllIdsForStateKey(string pathId, int itemIndex)
        {
            // Uses dictionary indexers, which throw KeyNotFoundException for unknown path ids or
            // indexes; use AllRepeaterIndexes first.
            return _stringPaths[pathId][itemIndex].Keys;
        }

        public string GetStatePath(string pathId, int itemIndex, string stateKey)
        {
            // Throws KeyNotFoundException if any of the three keys is missing.
            return _stringPaths[pathId][itemIndex][stateKey];
        }
        #endregion

        #region Build C names
        // Build C's callers know the members below by these names.

        public OBk.HBN k0es() => StyleWriter;

        /// <summary>
        /// Creates the id on demand rather than only reading it.
        /// </summary>
        public string a054(YJv.oJ2 obj) => GetOrCreatePathId(obj);

        public string L05h(YJv.oJ2 obj, bool withStateClass = false, bool withTextClass = false, bool withExtraClass = false, params string[] extras) => GetClassNames(obj, withStateClass, withTextClass, withExtraClass, extras);

        public IxxO.hxx0 h0eV() => ViewConditions;

        public bool P0eI() => UseAdaptiveConditions;

        public string r0en() => ViewSuffix;

        public Dictionary<Guid, string> K0eB() => PageIdToNameMapping;

        public int? Y0e9() => ItemId;

        public IxEvaluator D0ei() => Evaluator;

        public List<ReferenceDiagramObject> U0eR() => MasterPath;

        /// <summary>The innermost reference being written (the last one pushed on MasterPath), or null.</summary>
        public ReferenceDiagramObject k0er() => MasterPath.Count == 0 ? null : MasterPath[MasterPath.Count - 1];

        public Repeater z0ej() => CurrentRepeater;

        public void F05K(string name, YJv.oJ2 obj, bool disabled = false) => RecordWidgetState(name, obj, disabled);

        public void a052(IFe.lFK interaction) => CollectActionImages(interaction);

        public void a055(Repeater repeater) => CollectRepeaterImages(repeater);

        public void D05e(UJo.BJY data) => CollectDataImages(data);

        public IDisposable x05u(int? itemId = default) => EnterItemScope(itemId);

        public IDisposable e05I(Repeater repeater, string itemType) => AddRepeaterType(repeater, itemType);

        public IDisposable M05J(Guid viewId) => UseAdaptiveView(viewId);

        public string N05O(Guid viewId) => GetViewName(viewId);

        public string R05v(HxxX.lxxp style) => GetStyleName(style);

        public MasterOverrides s051(Guid id) => GetMasterOverrides(id);

        public IEnumerable<(object, Jm8.Pma, string, string)> z05V(YJv.oJ2 obj, string qualifier) => GetRecordedOverrides(obj, qualifier);

        public IEnumerable<string> G05i(YJv.oJ2 obj) => GetIdsForObject(obj);

        public IEnumerable<int> v05S(string pathId) => AllRepeaterIndexes(pathId);

        public IEnumerable<string> F05n(string pathId, int itemIndex) => GetAllIdsForStateKey(pathId, itemIndex);

        public string I05U(string pathId, int itemIndex, string stateKey) => GetStatePath(pathId, itemIndex, stateKey);

        public IEnumerable<string> U05Q(Guid repeaterId) => GetStyleNames(repeaterId);

        public IEnumerable<string> h05G(string id) => GetWidgetStates(id);

        public bool s05E(string id, string state, IxStyleState expectedState, bool defaultValue) => IsWidgetStateActive(id, state, expectedState, defaultValue);

        /// <summary>The markup writer the page is written through.</summary>
        public OBh.dBc k0eT() => RepeaterItemInfo;

        public bool W0cw() => IsInRepeater;


        public string s0eX() => CurrentMasterId;

        public string q05R(Jm8.Pma view) => GetViewName(view);

        public IEnumerable<(object, Jm8.Pma, string, string)> p05F(YJv.oJ2 obj) => GetRecordedOverrides(obj);

        public void F05d(YJv.oJ2 obj, string path, object value, string qualifier = null, string tag = null) => AddOverride(obj, path, value, qualifier, tag);

        public string U058(string key, string suffix) => GetFileForView(key, suffix);

        public void X05m(Guid id, e9W info) => SetPathInfo(id, info);

        /// <summary>The background image path of a page written without an adaptive view.</summary>
        public void b0ew(e9W info) => CurrentPathInfo = info;
        #endregion

        /// <summary>
        /// Hash code is computed once in the constructor from every Guid in Path, so the list must
        /// not change after the key is built. Equality compares the two Guid lists through lTqC.
        /// </summary>
        private class PathKey
        {
            private readonly int _hashCode;

            public List<Guid> Path { get; }

            public PathKey(List<Guid> path)
            {
                Path = path;
                _hashCode = Wgh.zgc.BT40<Guid, int>(Path, (code, guid) => code ^ guid.GetHashCode());
            }

            public override int GetHashCode()
            {
                return _hashCode;
            }

            public override bool Equals(object obj)
            {
                var other = obj as PathKey;
                if (other == null)
                {
                    return false;
                }

                return Wgh.zgc.lTqC<Guid>(Path, other.Path);
            }
        }

        /// <summary>
        /// Holds a path string and a size value; instances are stored by SetPathInfo and
        /// CurrentPathInfo.
        /// </summary>
        public class e9W
        {
            public string Path { get; set; }

            public global::Quaratia.SizeD Value { get; set; }

            public void gvJk(global::Quaratia.SizeD value) => Value = value;
        }

        /// <summary>
        /// Has no Equals override, so as a dictionary key it uses the default value-type equality
        /// over its three fields.
        /// </summary>
        private struct ViewKey
        {
            private bool _isAdaptive;
            private double _first;
            private double _second;

            public ViewKey(bool isAdaptive, double first, double second)
            {
                _isAdaptive = isAdaptive;
                _first = first;
                _second = second;
            }
        }

        /// <summary>
        /// Switches the context to a view on construction and restores both view and conditions on
        /// Dispose. Saved conditions are held as a new condition set built from the current ones,
        /// or null.
        /// </summary>
        private class ViewScope : IDisposable
        {
            private readonly QBo _context;
            private readonly Jm8.Pma _previousView;
            private readonly IxxO.hxx0 _previousConditions;

            public ViewScope(QBo context, Jm8.Pma view)
            {
                _context = context;
                _previousView = context.CurrentAdaptiveView;
                context.CurrentAdaptiveView = view;
                _previousConditions = context.ViewConditions != null
                    ? new IxxO.hxx0((IEnumerable<Rxx1.cxx5>)context.ViewConditions)
                    : null;
                // With KeepViewConditions set, the page's conditions stay in force and only the
                // view changes.
                if (!context.KeepViewConditions)
                {
                    context.SetViewConditions(context.Page.x0aT(view));
                }
            }

            public void Dispose()
            {
                _context.CurrentAdaptiveView = _previousView;
                // Goes through SetViewConditions so the adaptive flag and ViewSuffix are
                // recomputed for the restored conditions.
                _context.SetViewConditions(_previousConditions);
            }
        }

        /// <summary>
        /// One recorded override; View is the adaptive view that was current when it was added.
        /// </summary>
        private class OverrideEntry
        {
            public object Value { get; set; }

            public Jm8.Pma View { get; set; }

            public string Path { get; set; }

            public string Tag { get; set; }
        }
    }
}
