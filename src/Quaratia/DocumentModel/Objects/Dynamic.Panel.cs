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
    public partial class DynamicPanel : DiagramObject, Tzh.kzc, IPropagates, IEditContainer, GxHH.HxHd
    {
        public static readonly string DEFAULT_BASE_PANEL_NAME = Localizer.Translate("Panel_");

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
        readonly global::Overrides.OverridableValue<bool> m_fitToContent;
        bool m_propagatePanelState;
        PanelDiagram m_previewSelectionDiagramOverride;
        rVz.qVm m_currentPanelIndexChangedHandlers;
        readonly global::Overrides.OverridableValue<int> m_currentPanelIndex;
        readonly global::Overrides.OverridableValue<double> m_currentPanelOpacity;
        ox7b.IImage m_backgroundImage;
        string m_backgroundImageKey;
        ImageRepeat m_backgroundImageRepeat;
        bool m_trackingSize;
        readonly global::Events.WeakEvent<PanelStatesEventArgs> m_panelStateAddedHandlers;
        readonly global::Events.WeakEvent<PanelStatesEventArgs> m_panelStatesRemovedHandlers;
        readonly rVz.qVm m_panelStatesEditHandlers;
        readonly rVz.qVm m_panelStateMovedHandlers;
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

            m_fitToContent = new global::Overrides.OverridableValue<bool>(false);
            m_currentPanelIndex = new global::Overrides.OverridableValue<int>(0, false);
            m_currentPanelOpacity = new global::Overrides.OverridableValue<double>(1.0);
            m_panelStateAddedHandlers = new global::Events.WeakEvent<PanelStatesEventArgs>();
            m_panelStatesRemovedHandlers = new global::Events.WeakEvent<PanelStatesEventArgs>();
            m_panelStatesEditHandlers = new rVz.qVm();
            m_panelStateMovedHandlers = new rVz.qVm();
        }

        /// <summary>
        /// Told by the nested diagram that holds the panel once that diagram's base diagram is set
        /// (oFz.G0gw): the state diagrams are invalidated so they are drawn again with it.
        /// </summary>
        public void BaseDiagramSet()
        {
            InvalidatePanelDiagrams();
        }

        void InvalidatePanelDiagrams()
        {
            PanelDiagrams.ToList().ForEach(InvalidatePanelDiagram);
        }

        void InvalidatePanelDiagram(PanelDiagram panelDiagram)
        {
            e0h8(panelDiagram.InvalidRect(true));
        }

        #region Rendering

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
                    return SxqS.SxqM.YWyU(CurrentPanelDiagram.qgFG(), Rotation);
                }
                return base.SizingRectInEditorDiagram;
            }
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
                        var bounds = LJz.DiagramObjectExtensions.BoundingRect(objectsToConsider, ignoreMargin, recursive, includeInternalPinned, relative, ignoreHidden);
                        var fitSize = new Size(bounds.Right, bounds.Bottom);
                        // Unless empty sizes are allowed, a very small content size is raised to
                        // the minimum size (SizeD.Max keeps the larger of each side).
                        return allowEmpty ? fitSize : fitSize.Max(c0Tl());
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
                        return LJz.DiagramObjectExtensions.BoundingRect(placedObjects, false, false, false, false, false) + Location;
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
                k0hw(false, null);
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
                    m_fitToContent.Value = value;
                    // The new fit size is applied before rendering is invalidated.
                    FitSizeToContent();
                    u0hF(false, true);

                    // The change is announced only when the value is not overridden. An overridden
                    // value has no change notification here.
                    if (!m_fitToContent.Overridden)
                    {
                        k0hw();
                    }
                }
            }
        }

        void FitSizeToContent()
        {
            G0hG(GetFitSize(0, false, false, false, false, false, false));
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
        public IEnumerable<PanelDiagram> PanelDiagrams { get { return PanelStates.Select(x => x.StateDiagram); } }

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
            if (state.f0aU().smkp().Value != Position.None && state.f0aU().jmkU().Value > 0d)
            {
                return true;
            }

            return state.f0aU().dmkc().Value > 0d;
        }

        #region Rendering Object level members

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
        /// Renders the current panel diagram's background into the rect.
        /// </summary>
        public void RenderBackgroundToRect(RenderContext context, Rect rect)
        {
            CurrentPanelDiagram.RenderBackgroundToRect(context, rect);
        }

        /// <summary>
        /// Returns whether the point lies inside this panel.
        /// </summary>
        public override bool IsAtPoint(Point point, bool exact = false)
        {
            if (CurrentPanelDiagram.DiagramObjects.Any())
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
        public nxAg.NxAU ContainerBackgroundColor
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
                gfx.gCy3(new bxAi.MxAy(nxAg.NxAU.gmHA()), (rxAc.PathData)outline);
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
        /// changed, the resize is raised. Returns null when tracking is already active.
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
            InvalidateArea();

            return new DisposableAction(() =>
            {
                m_trackingSize = false;
                // The old area is always invalidated above; the resize is raised only when the
                // size actually changed.
                if (Size != size)
                {
                    OnResized(EventArgs.Empty);
                }
            }, null);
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
        /// Replaces the panel states with the specified named states, in order (build C's form of
        /// SetPanelStates in Dynamic.Panel.4.cs).
        /// </summary>
        public void ApplyNewValues(List<ValueTypes.ValuePair<string, PanelState>> states, out RepeaterDataEdits.RepeaterDataEdit repeaterDataEdit, bool carryRepeaterData)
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
                u0hF(false, true);

                var addedStates = new List<ValueTypes.ValuePair<PanelState, string>>();
                foreach (var entry in states)
                {
                    if (entry.Second == null || !existingStates.Contains(entry.Second))
                    {
                        // A state object that was passed in but is not owned by this panel is
                        // adopted as it is. Only a null entry gets a fresh PanelState.
                        var newState = entry.Second ?? new PanelState(Guid.NewGuid(), WCEd());
                        addedStates.Add(new ValueTypes.ValuePair<PanelState, string>(newState, entry.First));
                        AddPanelState(newState);
                    }
                    else
                    {
                        entry.Second.Name = entry.First;
                        m_PanelStates.Add(entry.Second);
                        keptStates = true;
                    }
                }

                if (removedStates.Any())
                {
                    RemovePanelStates(removedStates);
                }

                // Names of added states are assigned only after all adds and removes are done.
                // Build C keeps no project change log here (SetPanelStates recorded the change
                // scope in it).
                foreach (var added in addedStates)
                {
                    added.First.Name = added.Second;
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

            // No build holds the edit that carries the repeater data of the panel's Data over a
            // state change, so none is handed back yet, with or without carryRepeaterData.
            repeaterDataEdit = null;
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
