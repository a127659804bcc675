/*
 * Holds the editor control's display settings and its selection accessors. Most settings setters
 * compare the value with both a backing field and the matching EditorConfiguration property, write
 * both when either differs, and then trigger a redraw path: ClearImageCache for grid settings,
 * InvalidateGuides for guide settings, UpdateRulerProperties for rulers. Getters read
 * EditorConfiguration, and some of them also apply mode checks. RefreshGridConfiguration and
 * RefreshGuideConfiguration copy configuration values straight into the backing fields, then
 * invalidate once. The selection members are thin wrappers over Selection.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using Quaratia.Diagram.Core;
using Quaratia.Diagram.Core.Utility;
using Quaratia.Diagram.Types;
using Quaratia.Diagram.Types.Dynamic;
using Quaratia.DiagramViewer;
using Quaratia.Editor;
using Quaratia.Platform;
using Quaratia.Platform.Controls;
using Quaratia.Platform.Drawing;
using Quaratia.Platform.Utulity;
using Quaratia.Support.FontResolution;
using Quaratia.Support.Utility;
using Quaratia.Transporter.Client;
using EditorConfiguration = global::Gei.deX;
using DiagramObject = global::FRF.sR1;

namespace sQP
{
	// The readable half of build B's editor control: its fields (POrT, QOrP, OOrw ...) are
	// declared in HQ4.cs, seeded from Gei.deX in HQ4.7.cs, and the other halves read these
	// properties (ShowGrid, GridSize, GridDotColor ...).
	public partial class HQ4 : GridDefinitions.GridDefinition
	{

		public bool ShowBackgroundStyles
		{
			get	{ return EditorConfiguration.ShowBackgroundStyles; }
			set	{
                // Checking both sources resyncs them even when only one is stale. For example,
                // with POrT true, configuration false and value true, changed is false but the
                // configuration differs, so both are written.
                var changed = POrT != value;
                if (changed || EditorConfiguration.ShowBackgroundStyles != value)
                {
                    POrT = value;
                    EditorConfiguration.ShowBackgroundStyles = value;
                    // Redrawing only makes sense once a diagram is attached, so the setting is
                    // stored but not repainted when Diagram is null.
                    if (this.Diagram != null)
                    {
                        this.InvalidateDiagram(false);
                        this.RefreshCurrentObject();
                    }
                }
			}
		}

		private void RefreshCurrentObject()
		{
            Client.RefreshCurrentObject();
        }

        #region Infrastructure

		public AxAppController Controller
		{
			get	{return this.Client.Controller;}
		}
        #endregion

        #region Selection management

        public Capabilities Capabilities
        {
            get { return GOjZ; }
            private set
            {
                // OnCapabilitiesChanged fires on every assignment, even when the new value equals
                // the old one.
                GOjZ = value;
                OnCapabilitiesChanged(EventArgs.Empty);
            }
        }
        public p9K.U9N CopySelection
        {
            // Each read builds a new p9K.U9N from Selection, while ExcludeGlobal hands back the
            // Selection instance itself.
            get { return new p9K.U9N(Selection); }
        }
        public p9K.U9N ExcludeGlobal
        {
            get { return Selection; }
        }
        public IEnumerable<DiagramObject> ExcludeUnselectable(bool includeGlobal = true)
        {
            var selection = ExcludeGlobal;
            // includeGlobal is passed through unchanged to EditorUtils.FilterUnselectableObjects.
            return EditorUtils.FilterUnselectableObjects(selection, includeGlobal);
        }
        public IEnumerable<DiagramObject> NonGlobalSelection
        {
            // Where is lazy, so IsNonGlobal is evaluated against the selection as it stands when
            // the result is enumerated.
            get { return Selection.Where(IsNonGlobal); }
        }
        public IEnumerable<DiagramObject> AllSelected
        {
            get { return EnumerateSelected(); }
        }
        public int SelectionCount
        {
            get { return Selection.Count; }
        }
        public DiagramObject SelectedObject
        {
            get
            {
                // With several objects selected, this is simply the first one Selection yields.
                return Selection.First();
            }
        }
        public bool LargeSelection()
        {
            // The limit is strict: 100 selected objects gives false and 101 gives true.
            return SelectionCount > 100;
        }
        public bool SelectObject(DiagramObject dobj, bool append = false, bool toggle = false)
        {
            return Selection.Select(dobj, append, toggle);
        }
        public bool IsSelected(DiagramObject dobj)
        {
            // Returns true only when dobj is the sole selected object, so an object that is one of
            // several selected gives false.
            if (SelectionCount != 1)
                return false;

            return Selection.IsSelected(dobj);
        }

        private bool AllUnselectable(IEnumerable<DiagramObject> dobjs)
        {
            // All returns true for an empty sequence, so no objects at all counts as all
            // unselectable.
            return dobjs.All(dobj => EditorUtils.Unselectable(dobj));
        }

        #endregion

        #region Rulers and the Grid

        /// <summary>
        /// Gets or sets whether or not the ruler is shown to the user.
        /// </summary>
        public bool ShowRulers
        {
            get { return EditorConfiguration.ShowRulers; }
            set
            {
                var b = value;
                var changed = QOrP != b;
                // Same two-source check as the other settings, so a stale QOrP or a stale
                // configuration value both cause a write.
                if (changed || EditorConfiguration.ShowRulers != b)
                {
                    QOrP = b;
                    EditorConfiguration.ShowRulers = b;
                    // UpdateRulerProperties reads back through the ShowRulers getter, so the
                    // configuration must be written first.
                    this.UpdateRulerProperties();
                }
            }
        }

        /// <summary>
		/// Update Ruler display.
		/// </summary>
		private void UpdateRulerProperties()
		{
            // The chained assignment gives PGzb, jGzB and JGzX the same visibility.
            PGzb.Visible = jGzB.Visible = JGzX.Visible = ShowRulers;
		}

		/// <summary>
		/// Gets or sets whether or not the grid is visible.
		/// </summary>
        public bool ShowGrid
		{
			get	{ 
                var gs = this.GridSize;
                // Every condition must hold. The width test multiplies GridSize.Width by xGCy():
                // width 10 with a factor of 0.5 gives 5, so the grid shows, while a factor of 0.3
                // gives 3 and hides it even when the grid is enabled.
                return EditorConfiguration.ShowGrid && (gs.Width * xGCy()) >= 4.0 && !IsPresentationMode() && !IsGridHidden(); }
            set
            {
                var changed = qOrW != value;
                if (changed || EditorConfiguration.ShowGrid != value)
                {
                    this.qOrW = value;
                    EditorConfiguration.ShowGrid = value;
                    // Disposing the cached grid image forces the next paint to rebuild the grid
                    // with the new setting.
                    this.ClearImageCache();
                }
            }
        }

        /// <summary>
        /// Gets or sets whether or not to snap objects to the grid when dragging and resizing.
        /// </summary>
        public bool SnapToGrid
        {
            get { return EditorConfiguration.SnapToGrid; }
            // No backing field and no redraw, because snapping only affects later drag and resize
            // handling.
            set { EditorConfiguration.SnapToGrid = value; }
        }

        /// <summary>
        /// Gets or sets the color to internediate points of grid lines
        /// </summary>
        public XrKJ.WrKo GridDotColor
        {
            get { return EditorConfiguration.GridDotColor; }
            set
            {
                var changed = OOrw != value;
                if (changed || EditorConfiguration.GridDotColor != value)
                {
                    OOrw = value;
                    EditorConfiguration.GridDotColor = value;
                    this.ClearImageCache();
                }
            }
        }

        /// <summary>
		/// Gets or sets the color of interior grid lines.
		/// </summary>
        public XrKJ.WrKo GridLineColor
		{
            get { return EditorConfiguration.GridLineColor; }
            set
            {
                var changed = zOrM != value;
                if (changed || EditorConfiguration.GridLineColor != value)
                {
                    zOrM = value;
                    EditorConfiguration.GridLineColor = value;
                    this.ClearImageCache();
                }
            }
        }

        /// <summary>
		/// Gets or sets the style of the grid.
		/// </summary>
		public GridStyle GridStyle
		{
			get
			{ 
                return EditorConfiguration.GridStyle; 
            }
			set	
            {
                var changed = iOra != value;
                if (changed || EditorConfiguration.GridStyle != value)
				{
                    iOra = value;
                    EditorConfiguration.GridStyle = value;
                    this.ClearImageCache();
				}
            }
		}

        /// <summary>
        /// Gets or sets the size of the grid in the editor window.
        /// </summary>
        public xrnm.wrnp GridSize
        {
            get { 
                return EditorConfiguration.GridSize; }
            set {
                var changed = (ROrH != value);
                // updated catches a configuration GridSize that has drifted from ROrH even when
                // ROrH already equals value.
                var updated = EditorConfiguration.GridSize != value;
                if (changed || updated)
                {
                    ROrH = value;
                    EditorConfiguration.GridSize = value;
                    this.ClearImageCache();
                }
            }
        }

        public void RefreshGridConfiguration()
        {
            // Assigns the backing fields directly rather than through the setters, so four changes
            // cost one cache clear and redraw instead of four.
            var gridLineColor = EditorConfiguration.GridLineColor;
            var gridDotColor = EditorConfiguration.GridDotColor;
            var gridStyle = EditorConfiguration.GridStyle;
            var gridSize = EditorConfiguration.GridSize;
            this.zOrM = gridLineColor;
            this.OOrw = gridDotColor;
            this.iOra = gridStyle;
            this.ROrH = gridSize;
            this.ClearImageCache();
        }
        #endregion

        #region Print Guides

        public bool ShowPrintGuides
		{
            // Viewer-lite mode hides print guides whatever the stored setting says.
            get { return EditorConfiguration.ShowPrintGuides && !IsViewerLite(); }
            set
            {
                var changed = VOrV != value;
                if (changed || EditorConfiguration.ShowPrintGuides != value)
                {
                    VOrV = value;
                    EditorConfiguration.ShowPrintGuides = value;
                    this.InvalidateGuides();
                }
            }
		}
		public XrKJ.WrKo PrintGuideColor
		{
            get { return EditorConfiguration.PrintGuideColor; }
            set
            {
                var changed = yOrD != value;
                if (changed || EditorConfiguration.PrintGuideColor != value)
                {
                    yOrD = value;
                    EditorConfiguration.PrintGuideColor = value;
                    // The renderer gets the new color before invalidation, so the repaint draws
                    // with it.
                    GetGuideRenderer().PrintGuideColor = value;
                    this.InvalidateGuides();
                }
            }
		}

		#endregion

		#region Adaptive Guides


        public bool ShowAdaptiveGuides
		{
            get
            {
                return EditorConfiguration.ShowAdaptiveGuides && !IsViewerLite();
            }
            set
            {

                var changed = wOrp != value;
                if (changed || EditorConfiguration.ShowAdaptiveGuides != value)
                {
                    wOrp = value;
                    EditorConfiguration.ShowAdaptiveGuides = value;
                    this.InvalidateGuides();
                    // Adaptive view state is recomputed with null after the visibility flips.
                    this.UpdateAdaptiveView(null);
                }
            }
		}

		public XrKJ.WrKo AdaptiveGuideColor
		{
            get { return EditorConfiguration.AdaptiveGuideColor; }
            set
            {
                var changed = DOrv != value;
                if (changed || EditorConfiguration.AdaptiveGuideColor != value)
                {
                    DOrv = value;
                    EditorConfiguration.AdaptiveGuideColor = value;
                    GetGuideRenderer().AdaptiveGuideColor = value;
                    this.InvalidateGuides();
                }
            }
		}

        public void ForceRefresh()
        {
            // Layout is refreshed before the diagram is invalidated, so the repaint uses the new
            // layout.
            this.RefreshLayout(true);
            this.InvalidateDiagram(true);
        }

        public void JumpToTopLeftOnSwitch()
        {
            this.GetPagePanel().ScrollToTopLeft();
        }

		#endregion

        public void RefreshGuideConfiguration()
        {
            // yOrN decides in InvalidateGuides whether guides repaint with the diagram or through
            // the guide renderer.
            var renderGuidesAtBack = EditorConfiguration.RenderGuidesInBack;
            this.yOrN = renderGuidesAtBack;

            this.IOr0 = EditorConfiguration.ShowGuideLocations;

            var printGuideColor = EditorConfiguration.PrintGuideColor;
            this.yOrD = printGuideColor;
            GetGuideRenderer().PrintGuideColor = printGuideColor;

            var adaptiveGuideColor = EditorConfiguration.AdaptiveGuideColor;
            this.DOrv = adaptiveGuideColor;
            GetGuideRenderer().AdaptiveGuideColor = adaptiveGuideColor;

            var globalGuideColor = EditorConfiguration.GlobalGuideColor;
            this.nOr8 = globalGuideColor;
            GetGuideRenderer().GlobalGuideColor = globalGuideColor;

            var pageGuideColor = EditorConfiguration.PageGuideColor;
            this.HOrt = pageGuideColor;
            GetGuideRenderer().PageGuideColor = pageGuideColor;

            // Passing force as true invalidates both the diagram and the renderer, because the
            // render-in-back flag may just have changed.
            this.InvalidateGuides(true);
        }

        public void CleanUpExternalDrawingResources()
        {
            GetGuideRenderer().ReleaseResources();
        }

        /// <summary>
        /// Dispose of cached images used to render grid.
        /// </summary>
        private void ClearImageCache()
        {
            // The field is cleared after disposal so a disposed image is never reused, and the
            // diagram is then invalidated so the grid is redrawn.
            var image = kGzo;
            if (image != null)
            {
                image.Dispose();
            }
            kGzo = null;
            this.InvalidateDiagram(false);

        }
        public void RefreshSelection()
        {
            // Re-applies the current Selection through UpdateSelection.
            UpdateSelection(Selection, false, true);
        }

        private void InvalidateGuides(bool force = false)
        {
            // If yOrN is true, the diagram is invalidated; if it is false, only the renderer is;
            // force does both. For example, yOrN true with force false invalidates the diagram
            // only.
            var renderInBack = this.yOrN || force;

            if (renderInBack)
                this.InvalidateDiagram(false);
            if (!this.yOrN || force)
                GetGuideRenderer().Invalidate();

            // Both ruler controls get WYUT(false, false) on every call, whichever branch ran
            // above.
            this.jGzB.WYUT(false, false);
            this.PGzb.WYUT(false, false);
        }

        // Build B's other halves (HQ4.11.cs) know InvalidateGuides by this name.
        private void zGDB(bool force)
        {
            // Forwards to InvalidateGuides unchanged.
            InvalidateGuides(force);
        }

        #region Global Guides
		#region Global Attribute
        public bool ActiveGuides
        {
            // The getter is private, and each set invalidates the guides even when the value has
            // not changed.
            private get { return this.fOrX; }
            set
            {
                this.fOrX = value;
                this.InvalidateGuides();
            }
        }
        public bool ShowGlobalGuides
        {
            // ActiveGuides turns global guides on even when the configuration has them off, but
            // presentation mode or viewer-lite mode still hides them.
            get { return (EditorConfiguration.ShowGlobalGuides || this.ActiveGuides) && !IsPresentationMode() && !IsViewerLite(); }
            set
            {
                // Same two-source comparison as the other settings, applied to EOrB.
                if (EOrB != value || EditorConfiguration.ShowGlobalGuides != value)
                {
                    EOrB = value;
                    EditorConfiguration.ShowGlobalGuides = value;
                    this.InvalidateGuides();
                }
            }
        }
		#endregion
        #endregion

        #region Page Guides
		#region Page Attribute

        public bool ShowPageGuides
        {
            // Same rule as ShowGlobalGuides: ActiveGuides can turn page guides on, and
            // presentation mode or viewer-lite mode hides them.
            get { return (EditorConfiguration.ShowPageGuides || this.ActiveGuides) && !IsPresentationMode() && !IsViewerLite(); }
            set
            {
                if (LOrb != value || EditorConfiguration.ShowPageGuides != value)
                {
                    LOrb = value;
                    EditorConfiguration.ShowPageGuides = value;
                    this.InvalidateGuides();
                }
            }
        }
		#endregion

		#endregion
	}
}
