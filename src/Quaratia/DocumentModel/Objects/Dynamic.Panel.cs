using System;
using System.Collections.Generic;
using System.Linq;
using Quaratia.Constants;
using Quaratia.Platform;
using Quaratia.Utils;
using Rect = global::gxqi.Qxqy;
using Size = global::Quaratia.SizeD;
using Point = global::Geometry.Vector2D;
using PanelState = global::Quaratia.Diagram.Interface.PanelState;
using PanelDiagram = global::yYd.cYx;
using Localizer = global::Quaratia.Localization.Localizer;
using RenderContext = global::Quaratia.TypeDictionaryAutogen.Wrappers.RenderContext;
using UpdateInfo = global::Qwt.awv;

namespace Quaratia.DocumentModel.Objects
{
    /// <summary>
    /// A panel object that can be dynamically displayed amongst multiple states.
    /// </summary>
    public class DynamicPanel : DiagramObject, Tzh.kzc, IPropagates, IEditContainer
    {
        public static readonly string DEFAULT_BASE_PANEL_NAME = Localizer.Translate("Panel_");

        /// <summary>
        /// Lookup used to resolve panel states while loading.
        /// </summary>
        public PanelStateRegistry StateRegistry;

        readonly List<PanelState> m_PanelStates;
        PanelScrollbars m_scrollbars;
        bool m_showInAllStatesMode;
        bool m_isFixed;
        PinAlignment m_horzPinAlignment;
        PinAlignment m_vertPinAlignment;
        double m_horzPinMargin;
        double m_vertPinMargin;
        bool m_keepPinnedInFront;
        bool m_isPercentWidth;
        readonly CoreProperty<bool> m_fitToContent;
        bool m_propagatePanelState;
        PanelDiagram m_previewSelectionDiagramOverride;
        rVz.qVm m_currentPanelIndexChangedHandlers;
        readonly CoreProperty<int> m_currentPanelIndex;
        readonly CoreProperty<double> m_currentPanelOpacity;
        ox7b.IImage m_backgroundImage;
        string m_backgroundImageKey;
        ImageRepeat m_backgroundImageRepeat;
        bool m_trackingSize;
        readonly global::Events.WeakEvent<PanelStatesEventArgs> m_panelStateAddedHandlers;
        readonly global::Events.WeakEvent<PanelStatesEventArgs> m_panelStatesRemovedHandlers;
        readonly rVz.qVm m_panelStatesEditHandlers;
        readonly rVz.qVm m_panelStateMovedHandlers;
        List<Pair<PackageReference, PanelState>> m_pendingReferences;

        /// <summary>
        /// Gets the type of object as it would be exported.
        /// Ex. shape.text, area.image, panel.default
        /// </summary>
        public override string TypeName { get { return "panel.default"; } }

        #region Interactions

        static readonly IxEventType[] validEvents = {
            IxEventType.OnClick,
            IxEventType.OnDoubleClick,
            IxEventType.OnContextMenu,
            IxEventType.OnMouseDown,
            IxEventType.OnMouseUp,
            IxEventType.OnMouseMove,
            IxEventType.OnMouseOver,
            IxEventType.OnMouseOut,
            IxEventType.OnMouseHover,
            IxEventType.OnLongClick,
            IxEventType.OnKeyDown,
            IxEventType.OnKeyUp,
            IxEventType.OnMove,
            IxEventType.OnRotate,
            IxEventType.OnShow,
            IxEventType.OnHide,
            IxEventType.OnPanelStateChange,
            IxEventType.OnDragStart,
            IxEventType.OnDrag,
            IxEventType.OnDragDrop,
            IxEventType.OnSwipeLeft,
            IxEventType.OnSwipeRight,
            IxEventType.OnSwipeUp,
            IxEventType.OnSwipeDown,
            IxEventType.OnLoad,
            IxEventType.OnScroll,
            IxEventType.OnScrollUp,
            IxEventType.OnScrollDown,
            IxEventType.OnResize,
            IxEventType.OnFocus,
            IxEventType.OnLostFocus };
        /// <summary>
        /// 各オブジェクトがサポートできるイベントのタイプを取得します。
        /// </summary>
        public override IEnumerable<IxEventType> SupportedIxEventTypes { get { return validEvents; } }

        static readonly IxEventType[] primaryEvents = {
            IxEventType.OnClick,
            IxEventType.OnPanelStateChange,
            IxEventType.OnDragStart,
            IxEventType.OnDrag,
            IxEventType.OnDragDrop,
            IxEventType.OnSwipeLeft,
            IxEventType.OnSwipeRight,
            IxEventType.OnLoad };
        /// <summary>
        /// 最も頻繫に使われるインタラクションイベントのタイプのリストです。
        /// </summary>
        protected override IEnumerable<IxEventType> PrimaryInteractionEventTypes { get { return primaryEvents; } }

        /// <summary>
        /// コンテクスト・メニューに表示されるプリミティブ・インタラクションのリストです。
        /// </summary>
        public override IEnumerable<(IxEventType, string)> CommonInteractions
        {
            get
            {
                return new[]
                {
                    (IxEventType.OnClick, "Set panel state"),
                    (IxEventType.OnSwipeLeft, "Set panel state"),
                    (IxEventType.OnSwipeRight, "Set panel state"),
                };
            }
        }

        #endregion

        /// <summary>
        /// Gets the capabilities supported by this object.
        /// </summary>
        public override Quaratia.Platform.Controls.Capabilities Capabilities
        {
            get
            {
                return Quaratia.Platform.Controls.Capabilities.Pin |
                       Quaratia.Platform.Controls.Capabilities.FixedWidth | Quaratia.Platform.Controls.Capabilities.FixedHeight |
                       Quaratia.Platform.Controls.Capabilities.Visible;
            }
        }

        /// <summary>
        /// Gets the freedom with which the object can be sized using shape handles.
        /// </summary>
        public override MovementFreedom SizingFreedoms
        {
            get
            {
                return FitToContent ? MovementFreedom.AllAutoFit : MovementFreedom.All;
            }
        }

        public override bool CanAlwaysEdit { get { return true; } }

        /// <summary>
        /// Initializes a new instance of the <see cref="DynamicPanel" /> class.
        /// </summary>
        /// <param name="ownerPackage">The owner package.</param>
        /// <param name="id">The id.</param>
        public DynamicPanel(gzw.qzn ownerPackage) : this(ownerPackage, Guid.NewGuid())
        {
        }

        public DynamicPanel(gzw.qzn ownerPackage, Guid id)
            : base(ownerPackage, id)
        {
            m_PanelStates = new List<PanelState>();

            m_fitToContent = new CoreProperty<bool>(false, invalidateWhenDefault: true);
            m_currentPanelIndex = new CoreProperty<int>(0, false);
            m_currentPanelOpacity = new CoreProperty<double>(1.0, invalidateWhenDefault: true);
            m_panelStateAddedHandlers = new global::Events.WeakEvent<PanelStatesEventArgs>();
            m_panelStatesRemovedHandlers = new global::Events.WeakEvent<PanelStatesEventArgs>();
            m_panelStatesEditHandlers = new rVz.qVm();
            m_panelStateMovedHandlers = new rVz.qVm();
            m_pendingReferences = new List<Pair<PackageReference, PanelState>>();
        }

        /// <summary>
        /// Resolves the references of all objects in the panel states after import.
        /// </summary>
        protected override void OnPostImport()
        {
            if (uCEn() != null)
            {
                // Nested objects of every non-null state diagram are flattened and their
                // references resolved. This happens only when the panel belongs to a document, and
                // before the layout refresh, so the layout sees the resolved targets.
                var references = PanelDiagrams
                    .Where(diagram => diagram != null)
                    .SelectMany(diagram => LJz.DiagramObjectExtensions.FlattenObjects(diagram.DiagramObjects, false, true, false, false, false, false, null))
                    .OfType<IContainsReference>();

                foreach (var reference in references)
                {
                    reference.ResolveReference();
                }

                // The layout is refreshed only when the owner diagram has a base diagram.
                if (M0TD().BaseDiagram != null)
                {
                    RefreshPanelDiagrams();
                }
            }
            base.OnPostImport();
        }

        /// <summary>
        /// Refreshes the layout of every panel diagram.
        /// </summary>
        public void RefreshPanelDiagrams()
        {
            foreach (var panelDiagram in PanelDiagrams)
            {
                panelDiagram.RefreshLayout();
            }
        }

        /// <summary>
        /// Activates all objects of the panel states, then this panel.
        /// </summary>
        public override void Activate()
        {
            foreach (var o in PanelDiagrams.SelectMany(PD => PD.DiagramObjects))
            {
                o.Activate();
            }
            base.Activate();
        }

        /// <summary>
        /// Updates this object.
        /// </summary>
        public override void Update(UpdateInfo info)
        {
            if (IsUpdateRedundant(info)) { return; }

            // The current state is updated first. It is then updated again inside the loop, while
            // sending to the document is suppressed; the Union also covers a current state that is
            // not in the list.
            CurrentPanelState.Update(info);

            if (!info.SkipDiagramObjects)
            {
                using (var _ = info.SuppressSendToDocument())
                {
                    foreach (var state in PanelStates.Union(new[] { CurrentPanelState }))
                    {
                        state.Update(info);
                    }
                }
            }

            base.Update(info);
        }

        /// <summary>
        /// Updates this object and its panel states after an operation was executed.
        /// </summary>
        public override bool UpdateAfterExecute(Operation op)
        {
            var changed = base.UpdateAfterExecute(op);

            foreach (var state in PanelStates)
            {
                // A non-short-circuit OR is used so that every state is updated, even after one
                // has already reported a change.
                changed = changed | state.UpdateAfterExecute(false, op as StyleOperation);
            }

            // A change in this object or in any state forces a layout pass. Otherwise only the
            // rendering is invalidated.
            if (changed)
            {
                InvalidateLayout(false, null);
            }
            else
            {
                InvalidateRendering(false, true);
            }

            return changed;
        }

        /// <summary>
        /// Clears the caches of this object and of all panel diagrams.
        /// </summary>
        public override void u0hF(bool layout = true, bool states = true)
        {
            base.u0hF(layout, states);
            PanelDiagrams.ToList().ForEach(panelDiagram => panelDiagram.ClearCache());
        }

        /// <summary>
        /// Returns whether this panel or its first panel diagram is affected by the specified context.
        /// </summary>
        public override bool IsAffectedBy(EditContext context)
        {
            if (base.IsAffectedBy(context))
            {
                return true;
            }
            // First() throws when there are no non-placeholder states. Only the first panel
            // diagram is checked, not the current one.
            return PanelDiagrams.First().IsAffectedBy(context);
        }

        /// <summary>
        /// Gets the accumulated bounds of this panel and the objects it shows.
        /// </summary>
        public override Rect GetAccumulatedRect(bool footnote = true)
        {
            if (InAllStatesMode)
            {
                return CurrentPanelDiagram.GetAccumulatedRect(footnote);
            }

            // Content outside the panel is added to the bounds only when the panel fits to content
            // or the current diagram includes hidden objects. Objects count when they are placed
            // or have an unplaced override, and when they are visible unless hidden objects are
            // included.
            if ((CurrentPanelIndex >= 0 && CurrentPanelIndex < m_PanelStates.Count) && (FitToContent || CurrentPanelDiagram.IncludesHiddenObjects()))
            {
                return DiagramObjects
                    .Where(x => (x.UnplacedOverride || x.Placed) && (CurrentPanelDiagram.IncludesHiddenObjects() || x.Visible))
                    .Aggregate(base.GetAccumulatedRect(footnote), (current, diagramObj) => exQj.dxQC.Em6r(current, diagramObj.GetAccumulatedRect(footnote), true));
            }

            return base.GetAccumulatedRect(footnote);
        }

        void InvalidatePanelDiagrams()
        {
            PanelDiagrams.ToList().ForEach(InvalidatePanelDiagram);
        }

        void InvalidatePanelDiagram(PanelDiagram panelDiagram)
        {
            InvalidateArea(panelDiagram.GetAccumulatedRect(true));
        }

        /// <summary>
        /// Gets the bounds of the panel without footnotes.
        /// </summary>
        public Rect Bounds()
        {
            return GetAccumulatedRect(false);
        }

        #region Rendering

        /// <summary>
        /// Gets the shapes of this panel, enlarged by the outer shadow when requested.
        /// </summary>
        protected override IEnumerable<Shape> GetShapes(bool shadow, bool includeStyles, bool includeText, bool includeBehavior, bool ignoreFixedPosition)
        {
            // A fixed panel has no shapes unless the fixed position is ignored.
            if (ignoreFixedPosition || !IsFixed)
            {
                // A fixed-size panel uses its own box, enlarged for the outer shadow. A
                // fit-to-content panel takes the shapes of the current diagram, without text or
                // behavior.
                if (!FitToContent)
                {
                    var outerShadow = ((yxda.Cxdq<Uxqk.uxqN>)CurrentPanelDiagram.HCcN().tmkA()).Value;
                    return base.GetShapes(shadow, includeStyles, includeText, includeBehavior, ignoreFixedPosition).Select(r => AdjustShapeForShadow(shadow, outerShadow, r));
                }
                return CurrentPanelDiagram.GetShapes(shadow, includeStyles, false, false, false);
            }

            return Enumerable.Empty<Shape>();
        }

        /// <summary>
        /// Enlarges the specified shape by the outer shadow, keeping its rotation.
        /// </summary>
        internal static Shape AdjustShapeForShadow(bool shadow, Uxqk.uxqN outerShadow, object shape)
        {
            // Without a shadow, or with the shadow off, the shape is returned unchanged. Otherwise
            // the bounds are enlarged, and the rotation is kept as a RotatedRect when it is not
            // zero.
            if (!shadow || !outerShadow.On)
            {
                return (Shape)shape;
            }

            var inflated = YJv.oJ2.w0h2(((Shape)shape).GetBounds(), outerShadow, 0d);
            if (MathUtil.IsZero(((Shape)shape).Rotation))
            {
                return (Shape)inflated;
            }
            return new RotatedRect(inflated, ((Shape)shape).Rotation);
        }

        /// <summary>
        /// Gets the size of the panel for the current state.
        /// </summary>
        public override global::Quaratia.SizeD Size
        {
            get
            {
                Size size = GetPanelSize(CurrentPanelIndex, false, false);
                return new global::Quaratia.SizeD(size.Width, size.Height);
            }
        }

        public override nxqb.IPointQuad SizingRectInEditorDiagram
        {
            get
            {
                if (InAllStatesMode)
                {
                    return (nxqb.IPointQuad)CurrentPanelDiagram.GetSizingRect();
                }
                return base.SizingRectInEditorDiagram;
            }
        }

        protected override Size RenderedSize(Size size)
        {
            if (FitToContent)
            {
                // A fit-to-content panel is always rendered at the size of state 0, whatever the
                // current state is, which matches the state that export draws.
                return GetFitSize(0, false, false, false, false, false, false);
            }
            return base.RenderedSize(size);
        }

        /// <summary>
        /// Gets the size of the panel for the specified state.
        /// </summary>
        public Size GetPanelSize(int state, bool allowEmpty = false, bool ignoreMargin = false)
        {
            if (FitToContent)
            {
                // Here ignoreMargin fills both the margin flag and the recursive flag of
                // GetFitSize.
                return GetFitSize(state, allowEmpty, ignoreMargin, ignoreMargin, false, false, false);
            }
            global::Quaratia.SizeD size = base.Size;
            return new Size(size.Width, size.Height);
        }

        internal static Size DefaultFitSize { get { return new Size(100d, 100d); } }

        /// <summary>
        /// Gets the size needed to fit the placed objects of the specified state.
        /// </summary>
        public Size GetFitSize(int state = 0,
            bool allowEmpty = false, bool ignoreMargin = false, bool recursive = false, bool includeInternalPinned = false, bool relative = false, bool ignoreHidden = false)
        {
            // The size is the bottom-right corner of the placed objects' bounding rect. It is
            // measured from the panel origin, so objects at 20,30 sized 50x40 give 70x70. Without
            // placed objects the size is Empty when allowEmpty is set, and 100x100 otherwise.
            if ((state >= 0 && state < m_PanelStates.Count))
            {
                var panelDiagram = GetPanelDiagram(state);
                if (panelDiagram != null)
                {
                    var objectsToConsider = panelDiagram.p0tW();
                    if (objectsToConsider.Any())
                    {
                        var fitSize = DiagramObjectUtils.GetBoundingRect(objectsToConsider, ignoreMargin, recursive, includeInternalPinned, relative, ignoreHidden).GetBottomRight().ToSize();
                        // Unless empty sizes are allowed, a very small content size is raised to
                        // Size.Minimum.
                        return allowEmpty ? fitSize : fitSize.Max(global::Geometry.Size2D.Minimum);
                    }
                }
            }
            return allowEmpty ? Size.Zero : DefaultFitSize;
        }

        /// <summary>
        /// Gets the panel bounds for the specified state.
        /// </summary>
        /// <param name="state">the panel state to check the size for.</param>
        public Rect GetAccumulatedPanelSize(int state)
        {
            if ((state >= 0 && state < m_PanelStates.Count))
            {
                var panelDiagram = GetPanelDiagram(state);
                if (panelDiagram != null)
                {
                    var placedObjects = panelDiagram.p0tW();
                    if (placedObjects.Any())
                    {
                        // The relative bounding rect is moved by Location into owner coordinates.
                        // For a state with no placed objects, a 100x100 rect at Location is
                        // returned.
                        return DiagramObjectUtils.GetBoundingRect(placedObjects, false, false, false, false, false) + Location;
                    }
                }
            }
            return new Rect(Location, DefaultFitSize);
        }

        #endregion

        #region Scrolling

        /// <summary>
        /// Gets or sets a bit field indicating the displayed scroll axis.
        /// </summary>
        public PanelScrollbars Scrollbars
        {
            get
            {
                return m_scrollbars;
            }
            set
            {
                m_scrollbars = value;
                InvalidateLayout(false, null);
            }
        }
        #endregion

        #region Show all states

        /// <summary>
        /// パネル・エディター内に全状態表示モードがオンにされているかどうか。
        /// </summary>
        public bool InAllStatesMode
        {
            get
            {
                return m_showInAllStatesMode;
            }
            set
            {
                m_showInAllStatesMode = value;
            }
        }
        #endregion

        public bool IsFixed
        {
            get
            {
                return m_isFixed;
            }
            set
            {
                m_isFixed = value;
            }
        }

        /// <summary>
        /// Gets the horizontal alignment of this panel.
        /// </summary>
        public PinAlignment HorizontalPinAlignment
        {
            get
            {
                return m_horzPinAlignment;
            }
            set
            {
                m_horzPinAlignment = value;
            }
        }

        /// <summary>
        /// Gets the vertical alignment of this panel.
        /// </summary>
        public PinAlignment VerticalPinAlignment
        {
            get
            {
                return m_vertPinAlignment;
            }
            set
            {
                m_vertPinAlignment = value;
            }
        }

        /// <summary>
        /// Gets the horizontal pin margin.
        /// </summary>
        public double HorizontalPinMargin
        {
            get
            {
                return m_horzPinMargin;
            }
            set
            {
                m_horzPinMargin = value;
            }
        }

        /// <summary>
        /// Gets the vertical pin margin.
        /// </summary>
        public double VerticalPinMargin
        {
            get
            {
                return m_vertPinMargin;
            }
            set
            {
                m_vertPinMargin = value;
            }
        }

        /// <summary>
        /// Gets the keep pinned in front.
        /// </summary>
        public bool KeepPinnedInFront
        {
            get
            {
                return m_keepPinnedInFront;
            }
            set
            {
                m_keepPinnedInFront = value;
            }
        }

        /// <summary>
        /// Gets or sets the is percent width.
        /// </summary>
        public bool IsPercentWidth
        {
            get
            {
                return m_isPercentWidth;
            }
            set
            {
                m_isPercentWidth = value;
            }
        }

        #region Fit To Content

        /// <summary>
        /// Gets or sets a value indicating whether to alter the size of this panel based on the state content.
        /// </summary>
        public bool FitToContent
        {
            get
            {
                return m_fitToContent.Value;
            }
            set
            {
                if (m_fitToContent.Value != value)
                {
                    BeginPropertyChange();
                    m_fitToContent.Value = value;
                    // The new fit size is applied inside an edit context on the current diagram,
                    // before rendering is invalidated.
                    ObjectHelper.RunInEditContext(CurrentPanelDiagram, FitSizeToContent, true);
                    InvalidateRendering(false, true);

                    // The change is announced only when the value is not overridden. An overridden
                    // value has no change notification here.
                    if (!m_fitToContent.Overridden)
                    {
                        OnPropertyChanged(EventArgs.Empty);
                    }
                }
            }
        }

        void FitSizeToContent(EditContext context)
        {
            SetSize(GetFitSize(0, false, false, false, false, false, false), context);
        }

        #endregion

        #region Propagation

        /// <summary>
        /// Gets a value indicating whether to propagate panel state changes to all contained diagrams with the same Id.
        /// </summary>
        public bool Propagate
        {
            get
            {
                return m_propagatePanelState;
            }
            set
            {
                m_propagatePanelState = value;
            }
        }

        #endregion

        #region Children
        /// <summary>
        /// パネルの中にネストするすべてのパネル・ダイアグラムを取得します。
        /// </summary>
        public IEnumerable<PanelDiagram> PanelDiagrams { get { return PanelStates.Where(x => !x.IsPlaceholder()).Select(x => x.StateDiagram); } }

        public IEnumerable<Azv.Yz2> SubDiagrams => PanelStates;

        /// <summary>
        /// Gets a collection of all panel state ids.
        /// </summary>
        public IEnumerable<Guid> PanelStateIds
        {
            get { return PanelStates.Select(x => x.PackageId); }
        }

        /// <summary>
        /// Gets a collection of all panel state names.
        /// </summary>
        public IEnumerable<string> PanelStateNames
        {
            get { return PanelStates.Select(x => x.Name); }
        }

        /// <summary>
        /// Gets a collection of all panel states.
        /// </summary>
        public IEnumerable<PanelState> PanelStates
        {
            get
            {
                return m_PanelStates;
            }
        }

        /// <summary>
        /// Gets all diagram ids contained within this panel and all nested contained panel diagrams
        /// </summary>
        public IEnumerable<Guid> AllContainedDiagramIds
        {
            get { return PanelDiagrams.SelectMany(diagram => diagram.N0tT()); }
        }

        /// <summary>
        /// Gets the diagram for the specified index in the panel state.
        /// </summary>
        public PanelDiagram GetPanelDiagram(int index)
        {
            return m_PanelStates[index].StateDiagram;
        }

        /// <summary>
        /// Gets the panel state for the specified index.
        /// </summary>
        public PanelState GetPanelState(int index)
        {
            return m_PanelStates[index];
        }

        /// <summary>
        /// パネル状態リストにおいて指定された状態のインデックスを返します。
        /// 見つからない場合は-1を返します。
        /// </summary>
        public int GetPanelStateIndex(PanelState state)
        {
            return m_PanelStates.IndexOf(state);
        }

        /// <summary>
        /// This method returns a panel diagram at a given index relative to the
        /// currently selected index
        /// </summary>
        /// <param name="relativeIndex"></param>
        /// <returns></returns>
        public pJE.tJh GetAdjacentDiagram(int relativeIndex)
        {
            // The target index is clamped to the valid state range. For example, index 0 with -1
            // stays at 0. With no states the upper bound is -1, and the lookup throws.
            int index = MathUtil.Clamp(CurrentPanelIndex + relativeIndex, 0, NumberOfPanelStates - 1);
            return GetPanelState(index).Diagram;
        }

        /// <summary>
        /// 与えられたパッケージIDを持っているパネル状態のダイアグラムを返します。
        /// </summary>
        public PanelDiagram GetPanelDiagram(Guid id)
        {
            var state = m_PanelStates.FirstOrDefault(panel => panel.PackageId == id);
            if (state == null)
            {
                // the diagram doesn't belong to this panel
                return null;
            }
            return state.StateDiagram;
        }

        /// <summary>
        /// Gets the index of the panel state whose diagram has the specified id.
        /// </summary>
        /// <returns>状態のインデックスかダイアグラムを見つけられないなら-1。</returns>
        public int GetPanelStateDiagramIndex(Guid id)
        {
            // This matches on the diagram id, not the package id. It returns -1 when nothing is
            // found.
            return m_PanelStates.FindIndex(panel => panel.StateDiagram.EmsJ() == id);
        }

        /// <summary>
        /// 取得する状態の数。
        /// </summary>
        public int NumberOfPanelStates
        {
            get
            {
                return m_PanelStates.Count;
            }
        }

        #endregion

        #region Object heirarchy operations

        /// <summary>
        /// Unloads this diagram object.
        /// </summary>
        protected internal override void UnloadRecursively()
        {
            base.UnloadRecursively();

            foreach (var o in AllPlacedObjects)
            {
                o.UnloadRecursively();
            }
        }

        /// <summary>
        /// Performs operations after reloading this diagram object.
        /// </summary>
        protected internal override void ReloadRecursively()
        {
            base.ReloadRecursively();

            foreach (var o in AllPlacedObjects)
            {
                o.ReloadRecursively();
            }
        }

        protected internal override void InspectorLoad()
        {
            base.InspectorLoad();

            foreach (var o in AllPlacedObjects)
            {
                o.InspectorLoad();
            }
        }
        #endregion

        #region Contains
        public bool Contains(YJv.oJ2 diagramObject)
        {
            return CurrentPanelDiagram.DiagramObjects.Contains(diagramObject);
        }

        /// <summary>
        /// Returns an enumeration of the objects directly contained in this dynamic panel.
        /// </summary>
        public IEnumerable<DiagramObject> DiagramObjects
        {
            get
            {
                return CurrentPanelDiagram.DiagramObjects.Cast<DiagramObject>();
            }
        }

        #endregion

        /// <summary>
        /// Gets or sets the panel diagram shown while previewing a state.
        /// </summary>
        public PanelDiagram PreviewSelectionDiagramOverride
        {
            get
            {
                return m_previewSelectionDiagramOverride;
            }
            set
            {
                m_previewSelectionDiagramOverride = value;
            }
        }

        /// <summary>
        /// Gets the diagram of the currently selected panel state.
        /// </summary>
        public PanelDiagram CurrentPanelDiagram
        {
            get
            {
                PanelState state = CurrentPanelState;
                return (state != null) ? state.StateDiagram : null;
            }
        }

        /// <summary>
        /// Gets the currently selected state, or null when the panel has no states.
        /// </summary>
        public PanelState CurrentPanelState
        {
            get
            {
                if (m_PanelStates.Count > 0)
                {
                    // A stored index that is out of range, for example after states were removed,
                    // is clamped on read instead of failing. A stored index of 5 with 3 states
                    // gives state 2.
                    return m_PanelStates[MathUtil.Clamp(CurrentPanelIndex, 0, m_PanelStates.Count - 1)];
                }
                return null;
            }
        }

        /// <summary>
        /// Returns an enumeration of all placed objects in the CurrentPanelDiagram.
        /// </summary>
        public IEnumerable<YJv.oJ2> CurrentPlacedObjects { get { return CurrentPanelDiagram.p0tW(); } }

        /// <summary>
        /// Returns an enumeration of all placed objects in each state of this panel.
        /// </summary>
        IEnumerable<YJv.oJ2> AllPlacedObjects
        {
            get
            {
                return PanelDiagrams.SelectMany(p => p.p0tW());
            }
        }

        /// <summary>
        /// Returns an enumeration of all objects in each state of this panel.
        /// </summary>
        public IEnumerable<YJv.oJ2> AllObjects
        {
            get
            {
                return PanelDiagrams.SelectMany(p => p.DiagramObjects);
            }
        }

        /// <summary>
        /// Returns an enumeration of all pinned objects in each state of this panel.
        /// </summary>
        public IEnumerable<YJv.oJ2> AllPinnedObjects
        {
            get
            {
                return PanelDiagrams.SelectMany(p => p.GetPinnedObjects());
            }
        }

        /// <summary>
        /// Returns an enumeration of all fixed dimension objects in each state of this panel.
        /// </summary>
        public IEnumerable<YJv.oJ2> AllFixedDimensionObjects
        {
            get
            {
                return PanelDiagrams.SelectMany(p => p.GetFixedDimensionObjects());
            }
        }

        /// <summary>
        /// Returns an enumeration of all constrained objects in each state of this panel.
        /// </summary>
        public IEnumerable<YJv.oJ2> AllConstrainedObjects
        {
            get
            {
                return PanelDiagrams.SelectMany(p => p.GetConstrainedObjects());
            }
        }

        /// <summary>
        /// Fires when the current state is changed.
        /// </summary>
        public event EventHandler CurrentPanelIndexChanged
        {
            add
            {
                if (m_currentPanelIndexChangedHandlers == null)
                {
                    m_currentPanelIndexChangedHandlers = new rVz.qVm();
                }
                m_currentPanelIndexChangedHandlers.Add(value, true);
            }
            remove
            {
                var handlers = m_currentPanelIndexChangedHandlers;
                if (handlers != null)
                {
                    handlers.Remove(value);
                }
            }
        }

        #region Panel State Index

        /// <summary>
        /// Gets or sets the index of the current panel state.
        /// </summary>
        public int CurrentPanelIndex
        {
            get
            {
                return m_currentPanelIndex.Value;
            }
            set
            {
                // The change event is raised only for a real change. The value is not checked
                // against the number of states here.
                if (m_currentPanelIndex.Value != value)
                {
                    m_currentPanelIndex.Value = value;

                    var handlers = m_currentPanelIndexChangedHandlers;
                    if (handlers != null)
                    {
                        handlers.Raise(this, EventArgs.Empty);
                    }
                }
            }
        }

        /// <summary>
        /// Gets or sets the current panel state opacity.
        /// </summary>
        public double OverrideOpacity
        {
            get
            {
                return m_currentPanelOpacity.Value;
            }
            set
            {
                m_currentPanelOpacity.Value = value;
            }
        }

        #endregion

        public override void ClearOverrides(StyleNotation notation)
        {
            m_fitToContent.ClearOverride(notation, null);
            m_currentPanelIndex.ClearOverride(notation, null);
            m_currentPanelOpacity.ClearOverride(notation, null);

            if (notation.IncludeChildren)
            {
                foreach (var state in PanelStates)
                {
                    state.ClearOverrides(notation);
                }
            }

            base.ClearOverrides(notation);
        }

        /// <summary>
        /// Returns whether the panel content is clipped to the outline of the specified state.
        /// </summary>
        public bool HasShapedOutline(PanelState state = null)
        {
            // A null state means the current state. With no states at all the current state is
            // null, and the style reads below would then throw.
            if (state == null)
            {
                state = CurrentPanelState;
            }

            // A fixed-size panel always clips to its outline. A fit-to-content panel clips only
            // when rounded corners with a positive radius, or a positive border width, give it a
            // shape.
            if (!FitToContent)
            {
                return true;
            }

            // Corners give a shaped outline only when a corner style is set and the radius is
            // above 0.
            if (state.f0aU().GetCornerStyle().Value != CornerStyle.None && state.f0aU().jmkU().Value > 0d)
            {
                return true;
            }

            return state.f0aU().dmkc().Value > 0d;
        }

        #region Rendering Object level members

        /// <summary>
        /// Renders the panel background, shadow, the current state and the scrollbars.
        /// </summary>
        public override void Render(RenderContext context)
        {
            // Export always renders state 0. The previous index is saved here and restored at the
            // end, so the editor's current state is unchanged after an export. Rendering is
            // invalidated on both switches so that cached output of the other state is not reused.
            int previousIndex = CurrentPanelIndex;

            if (context.IsExport() && previousIndex != 0)
            {
                CurrentPanelIndex = 0;
                InvalidateRendering(true, true);
            }

            var gfx = context.Document;
            Rect rect = Rect;
            var currentPanelDiagram = CurrentPanelDiagram;

            // An empty state is still drawn for exports and thumbnails, so that the panel keeps
            // its box there. In the live editor an empty state is skipped, and only the mask path
            // below may draw it.
            bool shouldDraw = !currentPanelDiagram.IsEmpty() || context.IsExport() || context.IsThumbnail();

            if (shouldDraw && (Visible || IsForcedVisible(context)))
            {
                // A panel with no states draws nothing of its own, not even the background. By
                // this point the current diagram has already been read above.
                if (m_PanelStates.Count == 0)
                {
                    return;
                }

                var style = currentPanelDiagram.HCcN();
                double borderWidth = style.dmkc().Value;

                using (exQj.dxQC.km68(gfx, default(Point), OverrideOpacity, double.NaN))
                {
                    Rect paddedRect = rect + exQj.dxQC.jmrm(DYNAMIC_PANEL_PADDING, gfx);
                    var outline = CurrentPanelDiagram.GetOutlineGeometry(rect);
                    DrawOuterShadow(gfx, ((yxda.Cxdq<Uxqk.uxqN>)style.tmkA()).Value, outline, paddedRect);

                    var boxRenderer = BoxRenderer.Create(style, rect, borderWidth);
                    boxRenderer.Prepare();

                    var fill = context.GetFillInfo();
                    if (fill.Bounds.HasValue)
                    {
                        // The fill bounds come in absolute coordinates. They are shifted by this
                        // object's absolute offset so that gradients and images line up with the
                        // panel.
                        fill.Bounds = fill.Bounds - GetAbsoluteOffset(null);
                    }

                    boxRenderer.Render(fill, Color.Transparent().WithOpacity(1d), style.Rmkb().Value, null, false, true);

                    // The clip is replaced rather than intersected, so the saved state must be
                    // restored before the border is drawn. Otherwise the border would be cut by
                    // the content clip.
                    var savedState = gfx.Save();
                    // When the outline is shaped (rounded corners or a border), the content is
                    // clipped to the outline geometry. Otherwise it is clipped to the padded
                    // bounds, moved back into local space by the absolute offset.
                    if (HasShapedOutline(null))
                    {
                        gfx.UCx7(outline, Quaratia.Platform.Drawing.CombineMode.Replace);
                    }
                    else
                    {
                        gfx.UCx7(Bounds() + exQj.dxQC.jmrm(DYNAMIC_PANEL_PADDING, gfx) - GetAbsoluteOffset(null), Quaratia.Platform.Drawing.CombineMode.Replace);
                    }

                    // The contents are drawn in panel-relative coordinates, so the target is moved
                    // to the panel origin first.
                    gfx.BCxN(rect.Location);
                    using (currentPanelDiagram.BeginRender(context.GetRenderMode()))
                    {
                        currentPanelDiagram.t0wi(context, false);
                    }
                    gfx.kCyG(savedState);

                    // The border is drawn in a second pass, after the contents. This keeps the
                    // border on top of the child objects instead of under them.
                    var border = DiagramObject.CreateBorderPaint(rect, borderWidth, Quaratia.Platform.BoxModel.BorderBox, style.emkS().Value, LineStyle.Solid);
                    boxRenderer.Render(fill, border, style.Rmkb().Value, null, true, false);
                }

                RenderScrollbars(gfx, rect);
            }

            // This runs outside the visibility check above. A hidden panel that is not empty still
            // reaches RenderMaskedState, which draws the hidden-object mask when that is enabled.
            if (!currentPanelDiagram.IsEmpty())
            {
                RenderMaskedState(context, rect, false);
            }

            base.Render(context);

            // This restores the state that was current before the export switch above. It runs
            // only when that switch happened: for an export with index 0 nothing was changed, so
            // nothing is restored.
            if (context.IsExport() && previousIndex != 0)
            {
                CurrentPanelIndex = previousIndex;
                InvalidateRendering(true, true);
            }
        }

        /// <summary>
        /// Renders the highlights of the current panel diagram.
        /// </summary>
        public void RenderHighlights(RenderContext context, Rect rect)
        {
            CurrentPanelDiagram.RenderHighlights(context, rect);
        }

        /// <summary>
        /// Gets whether the current panel diagram has a background to render.
        /// </summary>
        public bool HasBackgroundToRender
        {
            get
            {
                return CurrentPanelDiagram.HasBackgroundToRender;
            }
        }

        /// <summary>
        /// Returns whether the point lies inside this panel.
        /// </summary>
        public override bool IsAtPoint(Point point, bool exact = false)
        {
            if (!CurrentPanelDiagram.IsEmpty())
            {
                return base.IsAtPoint(point, exact);
            }
            // A panel whose current state is empty is hit-tested against its edit bounds, so it
            // can still be clicked.
            return FitBoundingRectInEditor().Contains(point);
        }

        /// <summary>
        /// Gets the bounds used while editing the panel content.
        /// </summary>
        public gxqi.Qxqy FitBoundingRectInEditor()
        {
            if (CurrentPanelDiagram != null)
            {
                return CurrentPanelDiagram.FitBoundingRectInEditor();
            }

            // This point is reached only when there is no current diagram. OpenChildContainer is
            // then null, so the union below is never taken here.
            gxqi.Qxqy rect = BoundingRectInEditorDiagram();
            if (OpenChildContainer != null)
            {
                rect = exQj.dxQC.Em6r(rect, OpenChildContainer.FitBoundingRectInEditor(), true);
            }
            return rect;
        }

        /// <summary>
        /// Gets, sets the container object for child objects.
        /// </summary>
        public IEditContainer OpenChildContainer
        {
            get
            {
                return CurrentPanelDiagram?.OpenChildContainer;
            }
            set
            {
                CurrentPanelDiagram.OpenChildContainer = value;
            }
        }

        /// <summary>
        /// Gets the fill color of the current panel state.
        /// </summary>
        public Color ContainerBackgroundColor
        {
            get
            {
                return CurrentPanelDiagram.Fill.Color;
            }
        }

        public bool ShouldInvalidateFullBounds
        {
            get
            {
                return CurrentPanelDiagram.ShouldInvalidateFullBounds;
            }
        }

        /// <summary>
        /// Gets an enumeration of rectangles describing the bounding box of clipping regions in order.
        /// </summary>
        /// <param name="rect"></param>
        /// <param name="zoom"></param>
        public IEnumerable<Rect> GetClipRegions(Rect rect, double zoom)
        {
            return CurrentPanelDiagram.GetClipRegions(rect, zoom);
        }

        /// <summary>
        /// Draws the outer shadow of the panel outside of its outline.
        /// </summary>
        public static void DrawOuterShadow(object graphics, Uxqk.uxqN outerShadow, object outline, Rect bounds)
        {
            var gfx = (Ix7j.jx7C)graphics;
            var savedState = gfx.Save();

            // The shadow area is the padded bounds enlarged by the shadow plus 10. The outline is
            // filled white under the shadow layer, clipped to the outline together with that area.
            Rect shadowBounds = YJv.oJ2.w0h2(bounds, outerShadow, 10d);
            var shadowGeometry = new rxAc.PathData(shadowBounds);

            gfx.UCx7(new List<rxAc.PathData> { (rxAc.PathData)outline, shadowGeometry }, Quaratia.Platform.Drawing.CombineMode.Replace, false);

            using (exQj.dxQC.am6V(graphics, outerShadow, shadowBounds))
            {
                gfx.gCy3(new SolidBrush(Color.White()), (rxAc.PathData)outline);
            }

            gfx.kCyG(savedState);
        }

        Point GetDiagramOffset()
        {
            // This adds up the locations of all panels the object is nested in, walking out until
            // the owner diagram is no longer a panel diagram.
            Point offset = Point.Zero;
            pJE.tJh diagram = M0TD();

            PanelDiagram panelDiagram;
            while ((panelDiagram = diagram as PanelDiagram) != null)
            {
                DynamicPanel panel = panelDiagram.j0gK();
                offset = offset + panel.Location;
                diagram = panel.M0TD();
            }

            return offset;
        }

        /// <summary>
        /// Renders the masks of this panel.
        /// </summary>
        public override void RenderOverlays(RenderContext context)
        {
            RenderMaskedState(context, Rect, true);
        }

        public Size DYNAMIC_PANEL_PADDING
        {
            get
            {
                // The border-box model adds 1 of padding in each axis. Any other box model adds
                // none.
                if (G2e.a2K.TvRF(BoxModel))
                {
                    return new Size(1d, 1d);
                }
                return Size.Zero;
            }
        }

        /// <summary>
        /// Draws the dynamic panel mask, or the hidden object mask when the panel is hidden.
        /// </summary>
        public void RenderMaskedState(RenderContext context, Rect rect, bool hidden = false)
        {
            if (!hidden && (Visible || IsForcedVisible(context)))
            {
                if (context.MaskDynamicPanels)
                {
                    RenderHelper.DrawMask(context.Document, rect, 1d, MaskColors.DynamicPanel(), BoxModel, false);
                }
            }
            else if (context.MaskHiddenObjects)
            {
                context.Document.tCym((Brush)DiagramObject.HiddenMaskBrush, rect + DYNAMIC_PANEL_PADDING);
            }

            if (DebugSettings.ShowObjectBounds)
            {
                // The debug overlay is drawn with a layer shifted by the negative location, so it
                // is placed in panel-relative space.
                using (exQj.dxQC.km68(context.Document, -Location, double.NaN, double.NaN))
                {
                    RenderDebugOverlay(context.Document);
                }
            }
        }

        /// <summary>
        /// Renders dynamic panel scrollbars.
        /// </summary>
        /// <param name="gfx">The GFX.</param>
        /// <param name="bounds">The bounds.</param>
        public void RenderScrollbars(Ix7j.jx7C gfx, Rect bounds)
        {
            var scrollbars = Scrollbars;

            if (PanelFunctions.None(scrollbars))
            {
                return;
            }

            // A fit-to-content panel draws no scrollbars, because its content is never larger than
            // the panel.
            if (FitToContent)
            {
                return;
            }

            bounds = bounds + DYNAMIC_PANEL_PADDING;
            int scrollbarWidth = RenderHelper.ScrollbarWidth();
            int scrollbarHeight = RenderHelper.ScrollbarHeight();
            var viewportSize = ObjectHelper.GetOwnerState(this).GetViewportSize();
            // When the owner state has a viewport height, full scrollbars are drawn. Otherwise
            // only a track and arrows stand in for them.
            bool hasViewport = viewportSize.Height > 0d;

            // vertical
            if (PanelFunctions.Vertical(scrollbars))
            {
                // With both scrollbars shown, the vertical bar stops one scrollbar height short of
                // the bottom, so the two bars do not overlap in the corner.
                int bottomOffset = PanelFunctions.Horizontal(scrollbars) ? scrollbarHeight : 0;
                var rect = new Rect(bounds.Right - scrollbarWidth, bounds.Y, (double)scrollbarWidth, bounds.Height - bottomOffset);

                if (hasViewport)
                {
                    RenderHelper.DrawScrollbar(gfx, rect, false);
                }
                else
                {
                    RenderHelper.DrawScrollTrack(gfx, rect, false, true);
                    rect.Height = scrollbarHeight;
                    RenderHelper.DrawScrollArrow(gfx, rect, Direction.Up, false);
                    rect.Y = bounds.Bottom - bottomOffset - rect.Height;
                    RenderHelper.DrawScrollArrow(gfx, rect, Direction.Down, false);
                }
            }

            // horizontal
            if (PanelFunctions.Horizontal(scrollbars))
            {
                int rightOffset = PanelFunctions.Vertical(scrollbars) ? scrollbarWidth : 0;
                var rect = new Rect(bounds.X, bounds.Bottom - scrollbarHeight, bounds.Width - rightOffset, (double)scrollbarHeight);

                if (hasViewport)
                {
                    RenderHelper.DrawScrollbar(gfx, rect, true);
                    // This return ends the method after the horizontal bar. The white corner
                    // square below is drawn only when there is no viewport.
                    return;
                }

                RenderHelper.DrawScrollTrack(gfx, rect, true, true);
                rect.Width = scrollbarWidth;
                RenderHelper.DrawScrollArrow(gfx, rect, Direction.Left, false);
                rect.X = bounds.Right - rightOffset - rect.Width;
                RenderHelper.DrawScrollArrow(gfx, rect, Direction.Right, false);

                // right corner rect
                if (PanelFunctions.Vertical(scrollbars))
                {
                    // At this point rect is the right arrow box, so rect.Right is the inner edge
                    // of the vertical bar. The square fills the corner below it.
                    gfx.tCym(Color.White().ToBrush(), new Rect(rect.Right, rect.Top, (double)scrollbarWidth, (double)scrollbarHeight));
                }
            }
        }

        /// <summary>
        /// Renders the fill and the background image of the specified panel diagram.
        /// </summary>
        public void RenderBackground(Ix7j.jx7C gfx, Rect rect, PanelDiagram panelDiagram)
        {
            Rect clipRect = rect;
            rect = rect + DYNAMIC_PANEL_PADDING;
            var style = panelDiagram.HCcN();

            var solidFill = style.omkZ().Value as SolidFill;
            if (solidFill != null)
            {
                using (DisposableAction.Toggle(value => gfx.SetAntialias(value), false))
                {
                    gfx.tCym((Brush)new SolidBrush(solidFill.Color), rect);
                }
            }

            var image = style.Rmkb().Value;
            if (image.IsEmpty())
            {
                return;
            }

            ImageRepeat repeat = style.Cmk8().Value;
            if (!G2e.a2K.jvxE(repeat))
            {
                // The prepared image is rebuilt only when the image key or the repeat mode
                // changes, and reused otherwise.
                if (m_backgroundImage == null || m_backgroundImageKey != image.GetHash() || m_backgroundImageRepeat != repeat)
                {
                    m_backgroundImage = exQj.dxQC.WmrD<Rxx1.cxx5>(style, ObjectHelper.GetOwnerState(this).GetStyle(), false);
                    m_backgroundImageKey = image.GetHash();
                    m_backgroundImageRepeat = repeat;
                }

                Point imageOffset;
                Point origin = exQj.dxQC.Dmrd<Rxx1.cxx5>(style, rect, false, 1d, out imageOffset);
                var imageSize = image.Size;

                // The clip starts from the unpadded rect plus the scaled padding, so the image
                // does not go past the panel box.
                using (exQj.dxQC.wm69(gfx, clipRect + exQj.dxQC.jmrm(DYNAMIC_PANEL_PADDING, gfx), Quaratia.Platform.Drawing.CombineMode.Intersect, origin))
                {
                    // Build C's draw options carry no interpolation setting.
                    var options = new XxQT.oxQG
                    {
                        sm6o = repeat,
                        ym67 = imageSize
                    };
                    exQj.dxQC.rmro(gfx, m_backgroundImage, rect, rect + imageSize, options);
                }
                return;
            }

            using (exQj.dxQC.wm69(gfx, clipRect + exQj.dxQC.jmrm(DYNAMIC_PANEL_PADDING, gfx), Quaratia.Platform.Drawing.CombineMode.Intersect, default(Point)))
            {
                Rect imageRect = exQj.dxQC.AmrC<Rxx1.cxx5>(rect, style, image.Size);
                image.Draw(gfx, imageRect, 1d, ImageCache);
            }
        }

        #endregion

        /// <summary>
        /// Gets the panel states as packages.
        /// </summary>
        public IEnumerable<PanelState> GetStatePackages()
        {
            return m_PanelStates;
        }

        public override string ToString()
        {
            return string.Format("{0} ({1})", base.ToString(), NumberOfPanelStates);
        }

        /// <summary>
        /// Gets the objects of all panel states.
        /// </summary>
        public override IEnumerable<Gxd9.MxdE> SubObjects
        {
            get
            {
                var subObjects = new List<Gxd9.MxdE>();
                foreach (var package in GetStatePackages())
                {
                    subObjects.AddRange(package.Diagram.DiagramObjects);
                }
                return subObjects;
            }
        }

        public gxqi.Qxqy LastBoundsRendered
        {
            get
            {
                return CurrentPanelDiagram.LastBoundsRendered;
            }
            set
            {
                CurrentPanelDiagram.LastBoundsRendered = value;
            }
        }

        #region Panel state members

        void AddDefaultState()
        {
            var state = new PanelState(Guid.NewGuid(), WCEd());
            state.Name = GetNewStateName(null, null);
            state.DynamicPanel = this;
            m_PanelStates.Add(state);
        }

        /// <summary>
        /// Translates the names of all panel states.
        /// </summary>
        public override void Translate()
        {
            // The list is copied first, so the states can be renamed while it is being walked.
            foreach (var state in m_PanelStates.ToList())
            {
                state.Name = Localizer.Translate(state.Name);
            }
        }

        /// <summary>
        /// Returns the names of all panel states.
        /// </summary>
        public override IEnumerable<string> GetTranslationStrings()
        {
            foreach (var state in m_PanelStates)
            {
                yield return state.Name;
            }
        }

        /// <summary>
        /// Disposes the panel states and the cached background image.
        /// </summary>
        public override void Dispose()
        {
            foreach (var state in m_PanelStates)
            {
                state.Dispose();
            }
            m_PanelStates.Clear();

            m_backgroundImage?.Dispose();

            base.Dispose();
        }

        /// <summary>
        /// Starts tracking the panel size; when the returned object is disposed and the size
        /// changed, the bounds change is completed. Returns null when tracking is already active.
        /// </summary>
        DisposableAction SuspendSizeTracking()
        {
            // Nested calls must not start a second bounds change. SetPanelStates calls
            // AddPanelState and RemovePanelStates while tracking is active, so the inner call gets
            // null; a null resource in a using block is allowed and does nothing.
            if (m_trackingSize)
            {
                return null;
            }

            m_trackingSize = true;
            var size = Size;
            BeginBoundsChange();

            return new DisposableAction(() =>
            {
                m_trackingSize = false;
                // EndBoundsChange runs only when the size actually changed. BeginBoundsChange,
                // however, is always called above, so an unchanged size leaves that begin call
                // without a matching end.
                if (Size != size)
                {
                    EndBoundsChange();
                }
            }, null);
        }

        /// <summary>
        /// Replaces the panel states with the specified named states.
        /// </summary>
        public void SetPanelStates(List<Pair<string, PanelState>> states, out ChangeSet removedObjects, bool collectRemovedObjects = false)
        {
            using (SuspendSizeTracking())
            {
                // The current state is captured before the list is cleared. This lets the index
                // follow the same state object to its new position, for example from index 2 to
                // index 0 after a reorder.
                var currentState = CurrentPanelState;
                var requestedStates = new HashSet<PanelState>(states.Select(x => x.Second).Where(x => x != null));
                // Requested states are matched by reference. Null entries in the request mean
                // "create a new state" and never match an existing one.
                var removedStates = m_PanelStates.Where(x => !requestedStates.Contains(x)).ToList();
                var existingStates = new HashSet<PanelState>(m_PanelStates);
                bool keptStates = false;

                // The list is rebuilt in the requested order. Existing states are appended
                // directly, without add events, and unknown or null entries are created through
                // AddPanelState so that their add events fire.
                m_PanelStates.Clear();
                InvalidateRendering(false, true);

                var addedStates = new List<Pair<PanelState, string>>();
                foreach (var entry in states)
                {
                    if (entry.Second == null || !existingStates.Contains(entry.Second))
                    {
                        // A state object that was passed in but is not owned by this panel is
                        // adopted as it is. Only a null entry gets a fresh PanelState with no
                        // owner package.
                        var newState = entry.Second ?? new PanelState(Guid.NewGuid(), WCEd());
                        addedStates.Add(new Pair<PanelState, string>(newState, entry.First));
                        AddPanelState(newState);
                    }
                    else
                    {
                        entry.Second.Name = entry.First;
                        m_PanelStates.Add(entry.Second);
                        keptStates = true;
                    }
                }

                removedObjects = null;
                if (removedStates.Any())
                {
                    RemovePanelStates(removedStates);

                    if (collectRemovedObjects)
                    {
                        // The changed objects are taken from the base diagram of the first removed
                        // state. This assumes all removed states share that base diagram.
                        var baseDiagram = removedStates.First().StateDiagram.BaseDiagram;
                        removedObjects = ChangeSet.Create(baseDiagram, removedStates.SelectMany(d => LJz.DiagramObjectExtensions.FlattenObjects(d.DiagramObjects, true, true, false, true, false, false, null)));
                    }
                }

                if (addedStates.Count > 0 || removedStates.Count > 0)
                {
                    // Names of added states are assigned only after all adds and removes are done,
                    // immediately before the change is recorded in the change log.
                    foreach (var added in addedStates)
                    {
                        added.First.Name = added.Second;
                    }
                    GetProject().GetChangeLog().Record(ObjectHelper.GetChangeScope(this));
                }

                if (keptStates)
                {
                    // If the previous current state was removed, IndexOf returns -1 and Math.Max
                    // clamps the index to 0. When no state was kept at all, the index is left
                    // unchanged; CurrentPanelState clamps it on read.
                    CurrentPanelIndex = Math.Max(0, m_PanelStates.IndexOf(currentState));
                    OnPanelStateMoved();
                }

                // The preview override may point to a diagram that was just removed, so it is
                // cleared on every state edit.
                PreviewSelectionDiagramOverride = null;
                OnPanelStatesEdit();
            }
        }

        /// <summary>
        /// Returns a state name that is not yet used in this panel.
        /// </summary>
        public string GetNewStateName(HashSet<string> existingNames = null, string baseName = null)
        {
            // A base name that starts with "_" gets "State" put in front of it, so the generated
            // name does not start with an underscore.
            string prefix = !string.IsNullOrEmpty(baseName) ? baseName : DEFAULT_BASE_PANEL_NAME;
            if (prefix != null && prefix.StartsWith("_"))
            {
                prefix = "State" + prefix;
            }

            // Existing names come from the panel diagrams, so placeholder states are not included
            // unless the caller passes its own set.
            var names = existingNames ?? PanelDiagrams.Select(panel => panel.Name).ToHashSet();

            // Both the compact form ("Panel1") and the spaced form ("Panel 1") count as taken, but
            // only the spaced form is returned. Indexes 1 to 999 are tried; when all are taken,
            // the plain default base name is returned, even if it is a duplicate.
            for (int index = 1; index < 1000; index++)
            {
                string compactName = prefix + index.ToString();
                string name = string.Format("{0} {1}", prefix, index);
                if (!names.Contains(compactName) && !names.Contains(name))
                {
                    return name;
                }
            }

            return DEFAULT_BASE_PANEL_NAME;
        }

        /// <summary>
        /// Adds a panel state to this panel.
        /// </summary>
        public void AddPanelState(PanelState state)
        {
            m_PanelStates.Add(state);
            state.DynamicPanel = this;
            OnPanelStateMoved();
            OnPanelStateAdded(new PanelStatesEventArgs(new[] { state }));
        }

        /// <summary>
        /// Removes the specified panel states from this panel.
        /// </summary>
        public void RemovePanelStates(IEnumerable<PanelState> states)
        {
            using (SuspendSizeTracking())
            {
                // This removes by reference. The states sequence is enumerated several times here,
                // so it must give the same items each time, for example a list rather than a
                // one-off query.
                m_PanelStates.RemoveAll(x => states.Contains(x));
                // The packages of every diagram inside the removed states are dropped from the
                // owner package, including the ones nested in inner panels.
                qCEh().LmMi(states.SelectMany(x => x.StateDiagram.N0tT()));
                OnPanelStateMoved();
                OnPanelStatesRemoved(new PanelStatesEventArgs(states));
            }
        }

        /// <summary>
        /// Moves the panel state with the specified package id to a new index.
        /// </summary>
        public void MovePanelState(Guid packageId, int index)
        {
            using (SuspendSizeTracking())
            {
                PanelState state = null;
                // Only the first state with a matching package id is moved. If no state matches,
                // null is inserted at the index. The index refers to the list after removal, so
                // valid values run from 0 to Count-1, and Count also inserts at the end.
                for (int i = 0; i < m_PanelStates.Count; i++)
                {
                    if (m_PanelStates[i].PackageId == packageId)
                    {
                        state = m_PanelStates[i];
                        m_PanelStates.RemoveAt(i);
                        break;
                    }
                }

                m_PanelStates.Insert(index, state);
                OnPanelStateMoved();
            }
        }

        /// <summary>
        /// Fires when a panel state is added.
        /// </summary>
        public event EventHandler<PanelStatesEventArgs> PanelStateAdded
        {
            add
            {
                m_panelStateAddedHandlers.Add(value, true);
            }
            remove
            {
                m_panelStateAddedHandlers.Remove(value);
            }
        }

        void OnPanelStateAdded(PanelStatesEventArgs eventArgs)
        {
            m_panelStateAddedHandlers.Raise(this, eventArgs);
        }

        /// <summary>
        /// Fires when a panel state is removed.
        /// </summary>
        public event EventHandler<PanelStatesEventArgs> PanelStatesRemoved
        {
            add
            {
                m_panelStatesRemovedHandlers.Add(value, true);
            }
            remove
            {
                m_panelStatesRemovedHandlers.Remove(value);
            }
        }

        void OnPanelStatesRemoved(PanelStatesEventArgs eventArgs)
        {
            m_panelStatesRemovedHandlers.Raise(this, eventArgs);
        }

        /// <summary>
        /// Fires when a panel state is edited.
        /// </summary>
        public event EventHandler PanelStatesEdit
        {
            add
            {
                m_panelStatesEditHandlers.Add(value, true);
            }
            remove
            {
                m_panelStatesEditHandlers.Remove(value);
            }
        }

        void OnPanelStatesEdit()
        {
            m_panelStatesEditHandlers.Raise(this, EventArgs.Empty);
        }

        /// <summary>
        /// Fires when panel states are moved.
        /// </summary>
        public event EventHandler PanelStateMoved
        {
            add
            {
                m_panelStateMovedHandlers.Add(value, true);
            }
            remove
            {
                m_panelStateMovedHandlers.Remove(value);
            }
        }

        void OnPanelStateMoved()
        {
            // The current diagram is refreshed with a preview update before listeners run, so
            // handlers see a layout that matches the new order. With no states there is no
            // diagram, and only the handlers run.
            var panelDiagram = CurrentPanelDiagram;

            if (panelDiagram != null)
            {
                panelDiagram.Update(UpdateInfo.Preview(null, true, false, false));
            }

            m_panelStateMovedHandlers.Raise(this, EventArgs.Empty);
        }

        #endregion

        /// <summary>
        /// Replaces a package id in this panel and all its states.
        /// </summary>
        public override void ReplacePackageId(Guid oldId, Guid newId)
        {
            base.ReplacePackageId(oldId, newId);

            foreach (var state in m_PanelStates)
            {
                state.ReplacePackageId(oldId, newId);
            }
        }

        /// <summary>
        /// Applies the edit to this panel and the state of every panel diagram.
        /// </summary>
        public override void ApplyEdit(EditContext context, bool notify = true)
        {
            base.ApplyEdit(context, notify);

            foreach (var panelDiagram in PanelDiagrams)
            {
                panelDiagram.State.ApplyEdit(context);
            }
        }

        void ResolveReferences(PackageReference reference, PanelState state)
        {
            foreach (var node in GetReferenceIndex().FindReferencingNodes(reference))
            {
                node.ResolveTo(state);
            }
        }

        /// <summary>
        /// Creates or looks up the panel states for the specified package entries.
        /// </summary>
        public IEnumerable<PanelState> LoadPanelStates(IEnumerable<IPackageEntry> entries)
        {
            // This is a lazy iterator. States are created and pending references are queued only
            // as the caller enumerates it, so ResolvePendingReferences must run after a full
            // enumeration.
            foreach (var entry in entries)
            {
                var reference = entry as PackageReference;
                if (reference != null)
                {
                    // A reference entry creates a new reference state around the target diagram
                    // and takes that diagram's id as its package id. It is resolved later, once
                    // all states exist.
                    var referencedDiagram = (PanelDiagram)reference.GetTarget();
                    var referenceState = new PanelState((Project)GetProject(), referencedDiagram);
                    referenceState.DynamicPanel = this;
                    referenceState.SetIsReference(true);
                    referenceState.Settings = ((Project)GetProject()).Settings;
                    referenceState.OwnerPackage = qCEh();
                    referenceState.hmMk(referencedDiagram.EmsJ());
                    m_pendingReferences.Add(new Pair<PackageReference, PanelState>(reference, referenceState));
                    yield return referenceState;
                    continue;
                }

                Guid packageId = ((PackageEntry)entry).Value;
                var state = (PanelState)RegistryHelper.Find(StateRegistry, GetProject().GetProjectId(), packageId, qCEh());
                // A package id with no entry in the registry gets a new named state. Both its
                // diagram id and its package id are set to the loaded id, so that later lookups by
                // that id find it.
                if (state == null)
                {
                    var newState = new PanelState(Guid.NewGuid(), WCEd());
                    newState.Name = GetNewStateName(null, null);
                    newState.DynamicPanel = this;
                    state = newState;
                    state.StateDiagram.SetId(packageId);
                    state.hmMk(packageId);
                }
                state.DynamicPanel = this;
                yield return state;
            }
        }

        /// <summary>
        /// Resolves the references collected while loading the panel states.
        /// </summary>
        public void ResolvePendingReferences()
        {
            foreach (var pending in m_pendingReferences)
            {
                var reference = pending.First;
                var state = pending.Second;
                ResolveReferences(reference, state);

                if (StateRegistry != null)
                {
                    // The resolved state is registered under its sub-package id, so other lookups
                    // through the registry find this reference state.
                    StateRegistry[GetProject().GetProjectId(), state.SubPackageId] = state;
                }
            }
            // The pending list is set to null after resolving. A second call, or a later reference
            // entry in LoadPanelStates, would then throw, so loading and resolving run exactly
            // once.
            m_pendingReferences = null;
        }

        /// <summary>
        /// Returns whether no panel state contains an object matching the filter.
        /// </summary>
        public bool IsEmpty(Func<YJv.oJ2, bool> filterObject)
        {
            // A panel with no states counts as empty. Otherwise it is empty only when no object in
            // any state passes the filter.
            if (m_PanelStates.Count > 0)
            {
                return m_PanelStates.All(x => !x.Diagram.DiagramObjects.Where(filterObject).Any());
            }
            return true;
        }
    }
}
