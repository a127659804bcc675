/*
 * Lays out all state diagrams of the editor's current dynamic panel in a wrapping grid for an "all
 * states" view, and manages the hot zones drawn over that view. Activate subscribes to editor,
 * team, client and panel events, saves the viewport, adds one PagePanelHotZone per diagram,
 * arranges the states and scrolls to them. Deactivate reverses this: it zeroes each diagram's
 * AllStatesOffset and restores the saved viewport. Layout reruns at once when a state moves, and
 * through a throttled dispatcher when objects or geometric properties change. During a client
 * transaction it is put off by registering a pending refresh with the editor.
 */
using PointD = global::Quaratia.Geometry.Vector2D;
namespace Quaratia.Plugins.PanelStates
{
	using RectD = global::Geometry.Rect;
	using System;
	using System.Collections.Generic;
	using System.Linq;
	using Quaratia.Constants;
	using Quaratia.DocumentModel.Objects;
	using Quaratia.UI.Model;
	using PanelState = global::Quaratia.Diagram.Interface.PanelState;

	public class AllStatesPlugin : DiagramPlugin, IAllStatesLayout, IDisposable
	{
		private readonly StatesHeaderZone headerZone;

		private readonly StatesBackgroundZone backgroundZone;

		private readonly StatesBoundaryZone boundaryZone;

		private readonly Quaratia.Plugins.Model.TopToolbar topToolbar;

		private readonly Quaratia.Plugins.Model.ContextMenu contextMenu;

		private readonly Quaratia.Plugins.Model.ExplorerTree explorerTree;

		private readonly ThrottledDispatcher arrangeDispatcher;

		private bool isEditable;

		/// <summary>
		/// Subtracted from the panel's ActualSize to get StatesViewOrigin, so the view opens 50
		/// units left of and 100 above the point where layout starts; a panel of (800, 600) gives
		/// an origin of (750, 500).
		/// </summary>
		public static readonly PointD ViewMargin = new PointD(50d, 100d);

		/// <summary>
		/// NaN means nothing was saved; RestoreViewport skips a NaN value.
		/// </summary>
		private PointD savedScrollPosition;

		private PointD savedCanvasOrigin;

		private bool disposed;

		internal Quaratia.Plugins.Model.TopToolbar TopToolbarZone
		{
			get { return this.topToolbar; }
		}

		internal Quaratia.Plugins.Model.ContextMenu ContextMenuZone
		{
			get { return this.contextMenu; }
		}

		internal Quaratia.Plugins.Model.ExplorerTree ExplorerTreeZone
		{
			get { return this.explorerTree; }
		}

		internal DynamicPanel CurrentPanel
		{
			get { return Editor.CurrentDynamicPanelOnCanvas; }
		}

		public AllStatesPlugin(DiagramEditor editor) : base(editor, true)
		{
			// Starting at NaN makes a RestoreViewport before any SaveViewport a no-op.
			this.savedScrollPosition = PointD.NaN;
			this.savedCanvasOrigin = PointD.NaN;
			this.headerZone = new StatesHeaderZone(this);
			this.backgroundZone = new StatesBackgroundZone(this);
			this.boundaryZone = new StatesBoundaryZone(this);
			this.topToolbar = new Quaratia.Plugins.Model.TopToolbar(this);
			this.contextMenu = new Quaratia.Plugins.Model.ContextMenu(this);
			this.explorerTree = new Quaratia.Plugins.Model.ExplorerTree(this);
			this.AddHotZones(new HotZone[]{this.headerZone, this.backgroundZone, this.boundaryZone, this.TopToolbarZone, this.ContextMenuZone, this.ExplorerTreeZone});
			// Every zone stays hidden until Activate shows it.
			foreach (HotZone zone in HotZones)
			{
				zone.Visible = false;
			}
			// Ticks call OnArrangeTimerTick; RestartArrangeTimer stops and restarts it so a burst
			// of changes leads to one arrange.
			this.arrangeDispatcher = ThrottledDispatcher.Create(DispatcherService.Create(), false, new EventHandler(this.OnArrangeTimerTick), StringResources.Get(197672), false);
		}

		public bool IsEditable
		{
			get { return this.isEditable; }
			set { this.isEditable = value; }
		}

		/// <summary>
		/// Recomputes edit rights from the current team user; Activate takes them from the current
		/// member's HasEditRights instead.
		/// </summary>
		private void OnTeamUserChanged(object sender, TeamEventArgs e)
		{
			Guid userId = Client.GetCurrentUserId();
			TeamUser user = Client.GetTeamClient().Team.GetUser(userId);
			this.IsEditable = user.CanEdit();
		}

		private void OnCurrentPanelChanged(object sender, EventArgs e)
		{
			RefreshHotZones();
		}

		private void RefreshHotZones()
		{
			if (CurrentPanel == null)
			{
				return;
			}
			this.headerZone.UpdateBounds();
			this.backgroundZone.UpdateBounds();
			this.boundaryZone.UpdateBounds();
			UpdateStateHotZonePositions();
		}

		private void UpdateStateHotZonePositions()
		{
			foreach (PagePanelHotZone zone in StateHotZones)
			{
				zone.UpdatePosition();
			}
		}

		/// <summary>
		/// The set or order of diagrams may have changed, so the per-state zones are rebuilt before
		/// arranging and then positioned over the new offsets.
		/// </summary>
		private void OnPanelStateMoved(object sender, EventArgs e)
		{
			RemoveStateHotZones();
			AddStateHotZones();
			ArrangeStates(false);
			UpdateStateHotZonePositions();
		}

		private PointD StatesViewOrigin
		{
			get { return CurrentPanel.ActualSize - ViewMargin; }
		}

		/// <summary>
		/// SaveViewport runs before the canvas origin and scroll position are changed, so
		/// Deactivate can return to them. Zones are added before arranging so the closing
		/// RefreshHotZones positions them, and diagrams are resized before ArrangeStates measures
		/// them.
		/// </summary>
		public void Activate()
		{
			Subscribe();
			SaveViewport();
			AddStateHotZones();
			foreach (HotZone zone in HotZones)
			{
				zone.Visible = true;
			}
			Editor.ScrollIfRequired(true);
			CurrentPanel.EnsurePanelDiagramsResized(true, true);
			ArrangeStates(false);
			this.IsEditable = Editor.Client.GetCurrentMember().HasEditRights();
			Editor.SetCanvasOrigin(StatesViewOrigin);
			Editor.SetScrollPosition(StatesViewOrigin);
			RefreshHotZones();
		}

		private void SaveViewport()
		{
			this.savedScrollPosition = Editor.GetScrollPosition();
			this.savedCanvasOrigin = Editor.GetCanvasOrigin();
		}

		private void RestoreViewport()
		{
			if (!this.savedCanvasOrigin.IsNaN())
			{
				Editor.SetCanvasOrigin(this.savedCanvasOrigin);
			}
			if (!this.savedScrollPosition.IsNaN())
			{
				Editor.SetScrollPosition(this.savedScrollPosition);
			}
		}

		public void Deactivate()
		{
			Unsubscribe();
			// Clearing the offsets returns every diagram to its normal position before the resize.
			foreach (DynamicPanelDiagram diagram in CurrentPanel.PanelDiagrams)
			{
				diagram.AllStatesOffset = PointD.Zero;
			}
			CurrentPanel.EnsurePanelDiagramsResized(true, true);
			RemoveStateHotZones();
			foreach (HotZone zone in HotZones)
			{
				zone.Visible = false;
			}
			RestoreViewport();
		}

		private static bool AlignRowsEnabled
		{
			get { return true; }
		}

		/// <summary>
		/// Places diagrams left to right starting at the panel's ActualSize, 70 units apart. A row
		/// wraps when the next diagram would pass the view origin's X plus the visible width,
		/// unless it is the first in its row, so an oversized diagram still gets placed. Example:
		/// size (800, 600) and visible width 1000 give a limit of 1750; widths of 400 land at x 800
		/// and 1270, and the third (1740 + 400 &gt; 1750) wraps to x 800 at y 600 + rowHeight + 70.
		/// Returns whether any offset changed.
		/// </summary>
		private bool ArrangeStates(bool keepCurrentInView = false)
		{
			// Inside a transaction the layout is deferred: the editor gets one pending refresh for
			// this plugin, and false is returned.
			if (Client.IsTransactionInProgress())
			{
				if (!Editor.IsPendingRefresh(this))
				{
					Editor.AddPendingRefresh(this);
				}
				return false;
			}
			if (CurrentPanel == null || !CurrentPanel.InAllStatesMode)
			{
				return false;
			}
			PointD viewOrigin = StatesViewOrigin;
			double rowLimit = viewOrigin.X + Editor.GetVisibleBounds().Width;
			PointD panelSize = CurrentPanel.ActualSize;
			double originX = panelSize.X;
			double x = originX;
			double y = panelSize.Y;
			int spacing = 70;
			double rowHeight = 0d;
			PointD currentShift = PointD.Zero;
			bool changed = false;
			foreach (DynamicPanelDiagram diagram in CurrentPanel.PanelDiagrams)
			{
				SizeD size = diagram.FitBoundingRectInEditor().Size;
				if (x != originX && x + size.Width > rowLimit)
				{
					x = originX;
					y = y + rowHeight + spacing;
					rowHeight = 0d;
				}
				rowHeight = Math.Max(rowHeight, size.Height);
				RectD bounds = diagram.BoundingRect;
				// A bounding rect that starts at negative coordinates is pushed right or down by
				// that amount so its extent begins at (x, y).
				double left = bounds.X < 0d ? x - bounds.X : x;
				double top = bounds.Y < 0d ? y - bounds.Y : y;
				// Offsets are relative to the panel size, so a diagram at (0, 0) placed first gets
				// a zero offset.
				PointD offset = new PointD(left, top) - panelSize;
				if (diagram.AllStatesOffset != offset)
				{
					changed = true;
					if (keepCurrentInView && diagram == CurrentPanel.CurrentPanelDiagram)
					{
						currentShift = offset - diagram.AllStatesOffset;
					}
					diagram.AllStatesOffset = offset;
				}
				x = x + size.Width + spacing;
			}
			// AlignRowsEnabled is always true, so only FitToContent turns this pass off.
			if (AlignRowsEnabled && !CurrentPanel.FitToContent)
			{
				// Groups diagrams by their fitted top after the offsets above are applied. In each
				// group of two or more, diagrams whose content starts above the lowest content top
				// are pushed down to match it.
				foreach (var row in CurrentPanel.PanelDiagrams.GroupBy(panel => panel.FitBoundingRectInEditor().Y))
				{
					if (row.Count() > 1)
					{
						double rowTop = row.Max(p => p.GetContentBounds().Y);
						foreach (DynamicPanelDiagram diagram in row)
						{
							RectD contentBounds = diagram.GetContentBounds();
							if (contentBounds.Y < rowTop)
							{
								changed = true;
								PointD shift = new PointD(0d, rowTop - contentBounds.Y);
								if (keepCurrentInView && diagram.IsCurrent())
								{
									currentShift = currentShift + shift;
								}
								diagram.AllStatesOffset = diagram.AllStatesOffset + shift;
							}
						}
					}
				}
			}
			if (changed)
			{
				// Scrolling by the current diagram's total shift keeps it at the same place on
				// screen.
				if (!currentShift.IsZero())
				{
					Editor.SetScrollPosition(Editor.GetScrollPosition() + currentShift);
				}
				Editor.InvalidateLayout();
				Editor.GetLayoutChangedEvent().Raise(this, EventArgs.Empty);
				Editor.GetCanvas().Invalidate();
				Editor.UpdateScrollBars();
			}
			return changed;
		}

		private IEnumerable<PagePanelHotZone> StateHotZones
		{
			get { return HotZones.OfType<PagePanelHotZone>(); }
		}

		/// <summary>
		/// The zone whose diagram is the editor's active diagram, or null.
		/// </summary>
		private PagePanelHotZone CurrentStateHotZone
		{
			get { return StateHotZones.FirstOrDefault(this.IsActiveDiagramZone); }
		}

		private void AddStateHotZones()
		{
			foreach (DynamicPanelDiagram diagram in CurrentPanel.PanelDiagrams)
			{
				PagePanelHotZone zone = new PagePanelHotZone(this, diagram);
				AddHotZone(zone);
			}
		}

		private void RemoveStateHotZones()
		{
			// The sequence is copied first so removing zones does not change the collection being
			// iterated; SetDiagram(null) detaches each zone from its diagram.
			foreach (PagePanelHotZone zone in StateHotZones.ToList())
			{
				zone.SetDiagram(null);
				RemoveHotZone(zone);
			}
		}

		public void HideStateHotZone(DynamicPanelDiagram diagram)
		{
			PagePanelHotZone zone = StateHotZones.FirstOrDefault(z => z.Diagram == diagram);
			if (zone != null)
			{
				zone.Visible = false;
			}
			// The shared toolbar, menu and tree zones belong to the active diagram, so they are
			// hidden along with its zone.
			if (diagram == Editor.GetActiveDiagram())
			{
				ExplorerTreeZone.Visible = false;
				ContextMenuZone.Visible = false;
				TopToolbarZone.Visible = false;
			}
		}

		/// <summary>
		/// Only per-state zones that are still visible are shown and repositioned, so a zone hidden
		/// by HideStateHotZone stays hidden.
		/// </summary>
		public void ShowHotZones()
		{
			ExplorerTreeZone.Visible = true;
			ContextMenuZone.Visible = true;
			TopToolbarZone.Visible = true;
			foreach (PagePanelHotZone zone in StateHotZones.Where(z => z.Visible))
			{
				zone.Visible = true;
				zone.UpdatePosition();
			}
		}

		public override void Subscribe()
		{
			Editor.CurrentDiagramChanged += new EventHandler(this.OnCurrentPanelChanged);
			Editor.DiagramLoaded += new EventHandler(this.OnCurrentPanelChanged);
			Editor.ZoomChanged += new EventHandler(this.OnZoomChanged);
			Editor.ObjectsChanged += new EventHandler<CollectionChangedEventArgs<DiagramObject>>(this.OnObjectsChanged);
			Client.GetTeamClient().Team.UserPermissionsChanged += new EventHandler<TeamEventArgs>(this.OnTeamUserChanged);
			Client.Controller.PropertiesChanged += new EventHandler<PropertiesChangedEventArgs<PName>>(this.OnPropertiesChanged);
			Client.TransactionCompleted += new EventHandler(this.OnTransactionCompleted);
			CurrentPanel.PanelStateMoved += new EventHandler(this.OnPanelStateMoved);
			CurrentPanel.Resized += new EventHandler(this.OnPanelResized);
			base.Subscribe();
		}

		/// <summary>
		/// New delegates for the same method and target compare equal, so these removals detach the
		/// handlers added in Subscribe, provided CurrentPanel is the same panel as at Subscribe.
		/// </summary>
		public override void Unsubscribe()
		{
			Editor.CurrentDiagramChanged -= new EventHandler(this.OnCurrentPanelChanged);
			Editor.DiagramLoaded -= new EventHandler(this.OnCurrentPanelChanged);
			Editor.ZoomChanged -= new EventHandler(this.OnZoomChanged);
			Editor.ObjectsChanged -= new EventHandler<CollectionChangedEventArgs<DiagramObject>>(this.OnObjectsChanged);
			Client.GetTeamClient().Team.UserPermissionsChanged -= new EventHandler<TeamEventArgs>(this.OnTeamUserChanged);
			Client.Controller.PropertiesChanged -= new EventHandler<PropertiesChangedEventArgs<PName>>(this.OnPropertiesChanged);
			Client.TransactionCompleted -= new EventHandler(this.OnTransactionCompleted);
			CurrentPanel.PanelStateMoved -= new EventHandler(this.OnPanelStateMoved);
			CurrentPanel.Resized -= new EventHandler(this.OnPanelResized);
			base.Unsubscribe();
		}

		private void OnPanelResized(object sender, EventArgs e)
		{
			UpdateStateHotZonePositions();
		}

		private void OnZoomChanged(object sender, EventArgs e)
		{
			UpdateStateHotZonePositions();
		}

		private void OnObjectsChanged(object sender, CollectionChangedEventArgs<DiagramObject> e)
		{
			RestartArrangeTimer();
		}

		/// <summary>
		/// Shows again the shared zones that OnPropertiesChanged hid during the transaction.
		/// </summary>
		private void OnTransactionCompleted(object sender, EventArgs e)
		{
			ShowHotZones();
		}

		private void OnArrangeTimerTick(object sender, EventArgs e)
		{
			// Timer-driven layout keeps the current diagram in view, and zones move only when
			// something changed.
			if (ArrangeStates(true))
			{
				UpdateStateHotZonePositions();
			}
		}

		private void OnPropertiesChanged(object sender, PropertiesChangedEventArgs<PName> e)
		{
			// Only size, location, visibility or rotation changes affect layout. Outside a
			// transaction the throttled arrange is restarted; inside one, the current diagram's
			// zone is hidden until the transaction completes.
			if (e.Properties.Intersect(new PName[]{PName.SIZE, PName.LOCATION, PName.VISIBLE, PName.ROTATION}).Any())
			{
				if (!Client.IsTransactionInProgress())
				{
					RestartArrangeTimer();
					return;
				}
				HideStateHotZone(CurrentPanel.CurrentPanelDiagram);
			}
		}

		public override bool CanDelete
		{
			get
			{
				// Deleting needs this plugin's edit flag, the editor's permission, a current state
				// and at least two states, so the panel always keeps one.
				if (!this.IsEditable || !Editor.CanEditDocument())
				{
					return false;
				}
				if (CurrentPanel.CurrentPanelState != null)
				{
					return CurrentPanel.NumberOfPanelStates > 1;
				}
				return false;
			}
		}

		public override bool Delete()
		{
			DeleteCurrentState();
			return true;
		}

		internal void DeleteCurrentState()
		{
			// The edit captures the current state before navigation changes it.
			DynamicPanelStatesEdit edit = DynamicPanelStatesEdit.DeleteStates(new PanelState[]{CurrentPanel.CurrentPanelState});
			int nextIndex;
			// The last state falls back to the previous one, any other to the next; with three
			// states, index 2 opens 1 and index 0 opens 1.
			if (CurrentPanel.CurrentPanelIndex == CurrentPanel.NumberOfPanelStates - 1)
			{
				nextIndex = CurrentPanel.CurrentPanelIndex - 1;
			}
			else
			{
				nextIndex = CurrentPanel.CurrentPanelIndex + 1;
			}
			Editor.OpenDiagram(CurrentPanel.GetPanelDiagram(nextIndex), null);
			Editor.ApplyEdit(edit, true);
		}

		private void RestartArrangeTimer()
		{
			this.arrangeDispatcher.Stop();
			this.arrangeDispatcher.Start();
		}

		public void Rearrange()
		{
			if (CurrentPanel != null && ArrangeStates(false))
			{
				UpdateStateHotZonePositions();
			}
		}

		protected void Dispose(bool disposing)
		{
			// The disposed flag makes repeated calls do nothing.
			if (this.disposed)
			{
				return;
			}
			if (disposing)
			{
				RemoveStateHotZones();
				this.arrangeDispatcher.Dispose();
				DiagramEditor editor = Editor;
				if (editor != null)
				{
					// Removing the pending refresh stops the editor from calling back into a
					// disposed plugin.
					editor.RemovePendingRefresh(this);
				}
			}
			this.disposed = true;
		}

		public void Dispose()
		{
			Dispose(true);
			GC.SuppressFinalize(this);
		}

		private bool IsActiveDiagramZone(PagePanelHotZone zone)
		{
			return zone.Diagram == Editor.GetActiveDiagram();
		}
	}
}
