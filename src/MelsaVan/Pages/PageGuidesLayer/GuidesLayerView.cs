/*
 * Shows a diagram editor's ruler guides as draggable hot zones. Each guide in the attached page
 * and diagram guide collections gets a RulerGuideLineZone, which is stored in guideLineDictionary,
 * and the collections' GuidesAdded and GuidesRemoved events keep those zones in step. The guide
 * selection lives in selectedGuideLines and drives copy, cut, paste, delete, lock and drag.
 * Changes go to the editor (AddGuides, DeleteGuides, MoveGuides, LockRulerGuides), and the zones
 * follow through guide and collection events. The guide-less NewGuideLine zone follows a guide
 * being dragged out of a ruler and creates one on drop, while GuideLocationLabel shows the
 * position during mouse interaction.
 */
using System;
using System.IO;
using System.Linq;
using System.Collections.Generic;
using Quaratia.Client;
using Quaratia.Client.Diagram;
using Quaratia.Client.Platform;
using Quaratia.Platform;
using Quaratia.Client.Dependencies.RP10.Models;
using PointD = global::Quaratia.Geometry.Vector2D;
using TextFormat = global::TextFormatting.TextFormat;
using RectangleD = global::Geometry.Rect;
using Quaratia.Utils;
using Theme = global::Quaratia.RP.Core.Theme;
using AdaptiveView = global::dln.ulx;

namespace MelsaVan.Pages.PageGuidesLayer {
	public partial class GuidesLayerView : BaseGeneratedRendererLayerView {
		#region HotZone Member Variables

		IPageModel page;
		/// <summary>
		/// Zone with no Guide that tracks a guide being dragged out of a ruler;
		/// GetRulerGuideLineZones leaves it out by reference, so colors, layout and
		/// selection-by-rectangle never touch it.
		/// </summary>
		public readonly RulerGuideLineZone NewGuideLine;
		/// <summary>
		/// Maps each attached guide to its zone; color setters, SelectGuides and the guide event
		/// handlers index it directly, so a guide must go through AddGuideLineZone before those
		/// paths see it.
		/// </summary>
		readonly Dictionary<RulerGuide, RulerGuideLineZone> guideLineDictionary;
		/// <summary>
		/// Width and height boundary zones are built once and reused: AddGuideLineZone binds them
		/// whenever a guide's id equals viewWidthGuideId or viewHeightGuideId.
		/// </summary>
		readonly RulerGuideLineZone viewHeightLine;
		readonly RulerGuideLineZone viewWidthLine;
		/// <summary>
		/// Shared by every non-boundary zone created in AddGuideLineZone; the zone's ContextMenu
		/// getter refreshes the lock and delete command states before each use.
		/// </summary>
		readonly ContextMenuModel guideContextMenu = new ContextMenuModel(null);
		readonly MenuCommand deleteCommand = new MenuCommand(StringResources.Get(195730), new CommandInfo(null, null, Array.Empty<KeyGesture>()), null, null, null, null);
		readonly MenuCommand lockCommand = new MenuCommand(StringResources.Get(195756), new ToggleCommandInfo(false, null, null, Array.Empty<KeyGesture>()), null, null, null, null);

		/// <summary>
		/// Current guide selection; a zone is selected exactly when it is in this list, which
		/// RulerGuideLineZone.IsSelected checks by Contains.
		/// </summary>
		readonly List<RulerGuideLineZone> selectedGuideLines = new List<RulerGuideLineZone>();

		/// <summary>
		/// Static mirror of IsOutsideView, shared by all instances so the static
		/// RulerGuideLineZone.IsDraggingInsideView can read it.
		/// </summary>
		public static bool GuideIsOutsideView;

		#endregion

		/// <summary>
		/// Colors start from client settings; each setter below repaints only the zones of its
		/// guide kind.
		/// </summary>
		Color pageGuideColor = ClientSettings.PageGuideColor;
		Color globalGuideColor = ClientSettings.GlobalGuideColor;
		Color adaptiveGuideColor = ClientSettings.AdaptiveGuideColor;
		Color printGuideColor = ClientSettings.PrintGuideColor;

		readonly WeakEventSource selectionChangedHandlers = new WeakEventSource();

		/// <summary>
		/// Ids of the boundary guides that UpdateViewBoundaryGuide added to the page collection;
		/// Guid.Empty means none is present.
		/// </summary>
		Guid viewWidthGuideId = Guid.Empty;
		Guid viewHeightGuideId = Guid.Empty;
		/// <summary>
		/// Diagram whose guides are attached, kept so OnDiagramChanged can detach them later;
		/// RulerGuideLineZone.Offset also reads its origin.
		/// </summary>
		IDiagram currentDiagram;

		bool isDraggingFromRuler;
		readonly GuideLocationLabel locationLabel;
		bool isOutsideView;

		/// <summary>
		/// Only NewGuideLine and the location label become hot zones here; the boundary zones join
		/// only when their guide enters the page collection.
		/// </summary>
		public GuidesLayerView(DiagramEditor editor, global::Quaratia.Client.Diagram.VisualDiagram visualDiagram) : base(editor, true) {
			deleteCommand.Info.Executed += OnDeleteCommand;
			lockCommand.Info.Executed += OnLockCommand;

			guideContextMenu.Add(new MenuEntry(deleteCommand, Icons.Get(StringResources.Get(36654)), null));
			guideContextMenu.Add(new MenuEntry(lockCommand, Icons.Get(StringResources.Get(195778)), null));
			guideContextMenu.Add(MenuEntry.Separator);
			guideContextMenu.Add(visualDiagram.CreateGuidesMenuEntry());

			guideLineDictionary = new Dictionary<RulerGuide, RulerGuideLineZone>();

			NewGuideLine = new RulerGuideLineZone(this, false);
			NewGuideLine.Visible = false;
			AddHotZone(NewGuideLine);

			locationLabel = new GuideLocationLabel(this);
			AddHotZone(locationLabel);

			editor.HorizontalRuler.AddLayer(this);
			editor.VerticalRuler.AddLayer(this);

			viewWidthLine = new RulerGuideLineZone(this, true);
			viewWidthLine.MovementFreedom = MovementFreedom.None;
			viewWidthLine.Orientation = Orientation.Vertical;

			viewHeightLine = new RulerGuideLineZone(this, true);
			viewHeightLine.MovementFreedom = MovementFreedom.None;
		}

		#region HotZone Information
		/// <summary>
		/// Lazy query over HotZones, so callers that add or remove hot zones while iterating take a
		/// copy first, as DetachGuides does.
		/// </summary>
		IEnumerable<RulerGuideLineZone> GetRulerGuideLineZones() {
			return HotZones.OfType<RulerGuideLineZone>().Where(ZoneIsNotADummy);
		}

		bool ZoneIsNotADummy(RulerGuideLineZone obj) {
			return !ReferenceEquals(obj, NewGuideLine);
		}

		public Color PageGuideColor {
			get {
				return pageGuideColor;
			}
			// UpdateAppearance keeps selected zones in the selection color, so a selected guide
			// shows the new color only after it is deselected.
			set {
				pageGuideColor = value;
				foreach (var guide in GetGuides(GetRulerGuideLineZones()).Regular().WhereNot(guide => guide.IsGlobal())) {
					guideLineDictionary[guide].UpdateAppearance();
				}
			}
		}

		public Color GlobalGuideColor {
			get {
				return globalGuideColor;
			}
			set {
				globalGuideColor = value;
				foreach (var guide in GetGuides(GetRulerGuideLineZones()).Regular().Where(guide => guide.IsGlobal())) {
					guideLineDictionary[guide].UpdateAppearance();
				}
			}
		}

		public Color AdaptiveGuideColor {
			get {
				return adaptiveGuideColor;
			}
			set {
				adaptiveGuideColor = value;
				foreach (var guide in GetGuides(GetRulerGuideLineZones()).Adaptive()) {
					guideLineDictionary[guide].UpdateAppearance();
				}
			}
		}

		public Color PrintGuideColor {
			get {
				return printGuideColor;
			}
			set {
				printGuideColor = value;
				foreach (var guide in GetGuides(GetRulerGuideLineZones()).Print()) {
					guideLineDictionary[guide].UpdateAppearance();
				}
			}
		}

		public IEnumerable<RulerGuideLineZone> HorizontalGuideLines {
			get {
				return GetRulerGuideLineZones().Where(zone => PlatformExtensions.Horizontal(zone.Orientation));
			}
		}

		public IEnumerable<RulerGuideLineZone> VerticalGuideLines {
			get {
				return GetRulerGuideLineZones().Where(zone => PlatformExtensions.Vertical(zone.Orientation));
			}
		}
		#endregion

		/// <summary>
		/// Fires when the current selection could have been changed
		/// </summary>
		public event EventHandler GuideSelectionChanged {
			// Handlers are kept in a WeakEventSource rather than a delegate field, so adding and
			// removing go through its Add and Remove.
			add {
				selectionChangedHandlers.Add(value, true);
			}
			remove {
				selectionChangedHandlers.Remove(value);
			}
		}

		/// <summary>
		/// Refreshes the location label's visibility before listeners run.
		/// </summary>
		void OnGuideSelectionChanged(EventArgs e) {
			UpdateLocationVisibility(false);
			selectionChangedHandlers.Raise(this, e);
		}

		public override bool CanCopy {
			get {
				return selectedGuideLines.Any();
			}
		}

		public override bool CanDelete {
			get {
				return selectedGuideLines.Any();
			}
		}

		public override bool Delete() {
			if(!selectedGuideLines.Any()) {
				return false;
			}
			DeleteSelectedGuides();
			return true;
		}

		/// <summary>
		/// Only visible, unlocked guides are taken; they reach the clipboard even when
		/// Editor.CanEdit is false, and only then are they deleted. Returns true whenever something
		/// was selected, even if filtering left nothing.
		/// </summary>
		public override bool Cut() {
			if(selectedGuideLines.Count == 0) {
				return false;
			}
			var guides = new List<RulerGuide>();
			foreach(var zone in selectedGuideLines) {
				var guide = zone.Guide;
				if(zone.Visible && !guide.Locked) {
					guides.Add(guide);
				}
			}
			CopyToClipboard(guides);
			if(Editor.CanEdit()) {
				Editor.DeleteGuides(guides);
			}
			return true;
		}

		/// <summary>
		/// Unlike Cut, locked guides are copied too; when no selected zone is visible it returns
		/// true without touching the clipboard, so earlier content stays.
		/// </summary>
		public override bool Copy() {
			if(selectedGuideLines.Count == 0) {
				return false;
			}
			var guides = new List<RulerGuide>();
			foreach(var zone in selectedGuideLines) {
				var guide = zone.Guide;
				if(zone.Visible) {
					guides.Add(guide);
				}
			}
			if(guides.Count == 0) {
				return true;
			}
			CopyToClipboard(guides);
			return true;
		}

		/// <summary>
		/// Ids are written as Guid.Empty and the current view set and view are stamped on each
		/// entry; Paste assigns fresh ids anyway.
		/// </summary>
		RulerGuideClipboardData CreateClipboardData(IEnumerable<RulerGuide> guides) {
			var clipboardData = new RulerGuideClipboardData(Editor.Diagram.GetDocument());
			var guideData = new List<RulerGuideData>();
			foreach(var guide in guides) {
				guideData.Add(new RulerGuideData(Guid.Empty, AdaptiveViewSet, View, guide.Orientation, guide.Value, guide.Locked, guide.IsGlobal()));
			}
			clipboardData.SetGuides(guideData);
			return clipboardData;
		}

		/// <summary>
		/// Returns false only when the clipboard lacks bytes in the named format. Each pasted guide
		/// gets a new Guid and the current view set and view, so pasting twice yields two distinct
		/// guides at the same value.
		/// </summary>
		public override bool Paste() {
			var data = PlatformServices.GetInstance().GetClipboard().GetDataObject().GetData(StringResources.Get(195790)) as byte[];
			if(data == null) {
				return false;
			}
			var stream = new MemoryStream(data, false);
			var clipboardData = (RulerGuideClipboardData)Editor.Client.GetSerializer().Deserialize(stream, Editor.Diagram.GetDocument(), true, null);
			if(clipboardData.GetGuides().Count > 0) {
				var guides = new List<RulerGuideData>();
				foreach(var guide in clipboardData.GetGuides()) {
					guides.Add(new RulerGuideData(Guid.NewGuid(), AdaptiveViewSet, View, guide.Orientation, guide.Value, guide.Locked, guide.IsGlobal()));
				}
				if(guides.Count > 0) {
					Editor.AddGuides(guides);
				}
			}
			return true;
		}

		void RemoveFromSelection(RulerGuideLineZone zone) {
			selectedGuideLines.Remove(zone);
			zone.UpdateAppearance();
			OnGuideSelectionChanged(EventArgs.Empty);
		}

		/// <summary>
		/// The editor's own selection is cleared only when guides go from none to some selected. If
		/// that raises Editor.SelectionChanged, DeselectGuides finds the list still empty, which is
		/// why the clear comes before the additions.
		/// </summary>
		void AddToSelection(IEnumerable<RulerGuideLineZone> zones) {
			if(selectedGuideLines.Count == 0) {
				Editor.Select(null, false, true);
			}

			foreach(var zone in zones) {
				selectedGuideLines.Add(zone);
				zone.UpdateAppearance();
			}
			OnGuideSelectionChanged(EventArgs.Empty);
		}

		public void SelectGuides(IEnumerable<RulerGuide> guides) {
			ReplaceSelection(guideLineDictionary.ValuesFor(guides));
		}

		/// <summary>
		/// Deselecting without an event means a replacement raises GuideSelectionChanged once, from
		/// AddToSelection.
		/// </summary>
		void ReplaceSelection(IEnumerable<RulerGuideLineZone> zones) {
			DeselectGuides(false);
			AddToSelection(zones);
		}

		public void DeselectGuides(bool raiseEvent = true) {
			if(selectedGuideLines.Count == 0) {
				return;
			}
			// The list is cleared before UpdateAppearance runs, so each zone already sees
			// IsSelected as false and reverts to its guide-kind color.
			var selectedGuidesCopy = new List<RulerGuideLineZone>(selectedGuideLines);
			selectedGuideLines.Clear();
			foreach(var zone in selectedGuidesCopy) {
				zone.UpdateAppearance();
			}
			if(raiseEvent) {
				OnGuideSelectionChanged(EventArgs.Empty);
			}
		}

		public void RefreshGuideLines() {
			foreach(var zone in GetRulerGuideLineZones()) {
				zone.Invalidate();
			}
		}

		public void LayoutGuideLines() {
			foreach(var zone in GetRulerGuideLineZones()) {
				zone.DoLayout();
			}
		}

		IEnumerable<RulerGuide> GetGuides(IEnumerable<RulerGuideLineZone> zones) {
			return zones.Select(zone => zone.Guide);
		}

		void OnDeleteCommand(object sender, EventArgs e) {
			if(selectedGuideLines.Any()) {
				DeleteSelectedGuides();
			}
		}

		/// <summary>
		/// The sender is the toggle's info object; its Value, after toggling, decides whether the
		/// whole selection is locked or unlocked.
		/// </summary>
		void OnLockCommand(object sender, EventArgs e) {
			if(!selectedGuideLines.Any()) {
				return;
			}
			if((bool)((IValueCommandInfo)sender).Value) {
				Editor.LockRulerGuides(GetGuides(selectedGuideLines));
			} else {
				Editor.UnlockRulerGuides(GetGuides(selectedGuideLines));
			}
		}

		public IPageModel Page {
			// The old page's zones are detached and its guide collection reset before switching;
			// assigning null only detaches.
			set {
				if(page != null) {
					DetachGuides(page.GetRulerGuides());
					ResetPageGuides();
					page.ViewChanged -= OnPageViewChanged;
				}
				page = value;
				if(page != null) {
					AttachGuides(page.GetRulerGuides());
					page.ViewChanged += OnPageViewChanged;
					OnPageChanged();
				}
			}
		}

		/// <summary>
		/// Sizes come from the current adaptive view when the page has a view set and a current
		/// view, otherwise from the measured diagram bounds. They stay zero without a page or
		/// diagram, or when the shell is not an IDesktopShell, which removes the boundary guides.
		/// </summary>
		public void UpdateViewBoundaryGuides() {
			double width = 0d;
			double height = 0d;
			if(page != null && Diagram != null && Client.GetShell() is IDesktopShell) {
				if(page.GetAdaptiveViewSet() != null && page.CurrentAdaptiveView != null) {
					width = page.CurrentAdaptiveView.Width;
					height = page.CurrentAdaptiveView.Height;
				} else {
					var size = DiagramBounds.Measure(Diagram).Size;
					width = size.Width;
					height = size.Height;
				}
			}

			UpdateViewBoundaryGuide(viewWidthLine, width, ref viewWidthGuideId);
			UpdateViewBoundaryGuide(viewHeightLine, height, ref viewHeightGuideId);

			if(viewWidthLine != null) {
				viewWidthLine.Invalidate();
			}
			if(viewHeightLine != null) {
				viewHeightLine.Invalidate();
			}
		}

		void OnPageViewChanged(object sender, EventArgs e) {
			UpdateViewBoundaryGuides();
			Editor.Redraw();
		}

		/// <summary>
		/// Example: size 1024.6 with the zone not yet a hot zone sets zone.Value to 1024.6, then
		/// adds a locked-style boundary guide with value 1024 and stores its id. AddGuideLineZone
		/// then recognises the id, reuses this zone and sets its Value to 1024. A size within 1e-05
		/// of zero removes a shown guide and resets the id.
		/// </summary>
		void UpdateViewBoundaryGuide(RulerGuideLineZone zone, double size, ref Guid guideId) {
			bool hasSize = !MathUtil.NearlyZero(size, 1e-05);
			// Hot zone membership, not the id, tells whether the boundary guide currently exists.
			bool isShown = HotZones.Contains(zone);
			if(hasSize) {
				zone.Value = size;
				int value = (int)size;
				if(!isShown) {
					var guide = new RulerGuide(page.GetDocument(), zone.Orientation, value, true);
					guideId = guide.RulerGuideId;
					page.GetRulerGuides().Add(guide);
				} else {
					page.GetRulerGuides().Find(guideId).Value = value;
				}
			} else if(isShown) {
				page.GetRulerGuides().Find(guideId).Value = 0;
				page.GetRulerGuides().Remove(page.GetRulerGuides().Find(guideId));
				guideId = Guid.Empty;
			}
		}

		public bool IsPrintGuide(RulerGuide guide) {
			return page.GetRulerGuides().IsPrintGuide(guide);
		}

		void ResetPageGuides() {
			page.GetRulerGuides().Reset();
		}

		AdaptiveView View {
			get {
				return page.CurrentAdaptiveView;
			}
		}

		AdaptiveViewSet AdaptiveViewSet {
			get {
				return page.GetAdaptiveViewSet();
			}
		}

		/// <summary>
		/// Existing zones are re-laid out against the new diagram before its guides are attached.
		/// </summary>
		public void OnDiagramChanged() {
			if(currentDiagram != null) {
				DetachGuides(currentDiagram.GetRulerGuides());
			}
			currentDiagram = Diagram;
			if(currentDiagram != null) {
				foreach(var zone in GetRulerGuideLineZones()) {
					zone.DoLayout();
				}
				AttachGuides(currentDiagram.GetRulerGuides());
			}
		}

		/// <summary>
		/// Zones for guides already present are created before subscribing, so the added events
		/// cannot create them a second time.
		/// </summary>
		void AttachGuides(RulerGuideCollection guides) {
			foreach(var guide in guides.GetAll()) {
				AddGuideLineZone(guide);
			}
			RefreshGuideLines();
			guides.GuidesAdded += OnGuidesAdded;
			guides.GuidesRemoved += OnGuidesRemoved;
		}

		/// <summary>
		/// Unsubscribes first, then removes only zones whose guide belongs to this collection,
		/// working from a snapshot because removal edits HotZones. The removed zones are
		/// invalidated afterwards so their old strip and ruler marks repaint.
		/// </summary>
		void DetachGuides(RulerGuideCollection guides) {
			guides.GuidesAdded -= OnGuidesAdded;
			guides.GuidesRemoved -= OnGuidesRemoved;
			var removedZones = new List<RulerGuideLineZone>();
			var guideList = guides.GetAll().ToList();
			foreach(var zone in GetRulerGuideLineZones().ToList()) {
				if(guideList.Contains(zone.Guide)) {
					RemoveGuideLineZone(zone);
					removedZones.Add(zone);
				}
			}
			foreach(var zone in removedZones) {
				zone.Invalidate();
			}
		}

		void RemoveGuideLineZone(RulerGuideLineZone zone) {
			RemoveHotZone(zone);
			guideLineDictionary.Remove(zone.Guide);
			zone.Guide.ValueChanged -= OnGuideValueChanged;
			zone.Guide.Changed -= OnGuideChanged;
		}

		/// <summary>
		/// A new zone moves across its own direction: a vertical line gets horizontal freedom.
		/// Guide is assigned before Value so the draw layer and Offset already reflect the guide's
		/// kind when Value triggers DoLayout.
		/// </summary>
		void AddGuideLineZone(RulerGuide guide) {
			RulerGuideLineZone zone;
			if(guide.RulerGuideId == viewWidthGuideId) {
				zone = viewWidthLine;
			} else if(guide.RulerGuideId == viewHeightGuideId) {
				zone = viewHeightLine;
			} else {
				zone = new RulerGuideLineZone(this, guide.IsViewBoundary());
				zone.Orientation = guide.Orientation;
				zone.MovementFreedom = PlatformExtensions.Vertical(guide.Orientation) ? MovementFreedom.Horizontal : MovementFreedom.Vertical;
				zone.ContextMenu = guideContextMenu;
			}
			zone.Guide = guide;
			zone.Value = guide.Value;
			AddHotZone(zone);
			guideLineDictionary[guide] = zone;
			guide.ValueChanged += OnGuideValueChanged;
			guide.Changed += OnGuideChanged;
		}

		void OnGuidesAdded(object sender, RulerGuidesEventArgs e) {
			foreach(var guide in e.Guides) {
				AddGuideLineZone(guide);
			}
		}

		void OnGuidesRemoved(object sender, RulerGuidesEventArgs e) {
			foreach(var guide in e.Guides) {
				RemoveGuideLine(guide);
			}
		}

		/// <summary>
		/// Looking up a guide that has no zone throws KeyNotFoundException from the dictionary
		/// indexer.
		/// </summary>
		void RemoveGuideLine(RulerGuide guide) {
			guide.ValueChanged -= OnGuideValueChanged;
			guide.Changed -= OnGuideChanged;
			var zone = guideLineDictionary[guide];
			zone.Visible = false;
			RemoveHotZone(zone);
			guideLineDictionary.Remove(guide);
		}

		/// <summary>
		/// Copies the guide's value to its zone, whose Value setter relays out the strip.
		/// </summary>
		void OnGuideValueChanged(object sender, EventArgs e) {
			var guide = (RulerGuide)sender;
			guideLineDictionary[guide].Value = guide.Value;
		}

		void OnGuideChanged(object sender, EventArgs e) {
			var guide = (RulerGuide)sender;
			guideLineDictionary[guide].Invalidate();
		}

		public bool IsDraggingFromRuler {
			get {
				return isDraggingFromRuler;
			}
			// The editor is told about the ruler drag before the field changes.
			set {
				if(Editor != null) {
					Editor.SetRulerDragActive(value);
				}
				isDraggingFromRuler = value;
			}
		}

		GuideLocationLabel LocationLabel {
			get {
				return locationLabel;
			}
		}

		public override DiagramEditor Editor {
			get {
				return base.Editor;
			}
			// Moves the SelectionChanged subscription from the old editor to the new one.
			set {
				if(Editor != null) {
					Editor.SelectionChanged -= OnEditorSelectionChanged;
				}
				base.Editor = value;
				if(Editor != null) {
					Editor.SelectionChanged += OnEditorSelectionChanged;
				}
			}
		}

		/// <summary>
		/// Any selection change in the editor clears the guide selection and raises
		/// GuideSelectionChanged.
		/// </summary>
		void OnEditorSelectionChanged(object sender, EventArgs e) {
			DeselectGuides(true);
		}

		bool IsOutsideView {
			get {
				return isOutsideView;
			}
			set {
				isOutsideView = value;
				GuideIsOutsideView = value;
			}
		}

		/// <summary>
		/// Zone values were already moved during Drag; this only commits them, truncated to int.
		/// Example: a guide at 100 dragged by dx 12.7 shows 112 and is committed as the pair
		/// (guide, 112).
		/// </summary>
		void MoveSelectedGuides() {
			if(!selectedGuideLines.Any()) {
				return;
			}
			var movedGuides = new List<Pair<RulerGuide, int>>();
			foreach(var zone in selectedGuideLines) {
				if(!zone.IsLocked) {
					var guide = zone.Guide;
					movedGuides.Add(new Pair<RulerGuide, int>(guide, (int)zone.Value));
				}
			}
			Editor.MoveGuides(movedGuides);
		}

		/// <summary>
		/// The value is truncated and the guide starts unlocked, bound to the current view set and
		/// view.
		/// </summary>
		void CreateGuide(bool isGlobal, Orientation orientation, double value) {
			Editor.AddGuides(EnumerableExtensions.Yield(new RulerGuideData(Guid.NewGuid(), AdaptiveViewSet, View, orientation, (int)value, false, isGlobal)));
		}

		/// <summary>
		/// Does nothing while the editor locks all guides; otherwise only visible, unlocked
		/// selected guides are deleted.
		/// </summary>
		void DeleteSelectedGuides() {
			if(Editor.LockGuides) {
				return;
			}
			var guides = new List<RulerGuide>();
			foreach(var zone in selectedGuideLines) {
				var guide = zone.Guide;
				if(zone.Visible && !guide.Locked) {
					guides.Add(guide);
				}
			}
			Editor.DeleteGuides(guides);
			Editor.ResetCursor();
			Editor.InvalidateView();
		}

		/// <summary>
		/// Boundary and hidden zones cannot be picked. An empty hit keeps the current guide
		/// selection, and the base selection runs in both cases.
		/// </summary>
		public override void SelectInRectangle(RectangleD rect) {
			if(Editor.LockGuides) {
				return;
			}
			var zones = GetRulerGuideLineZones().Where(zone => zone.Visible && zone.GetBounds().IntersectsWith(rect) && !zone.IsViewBoundary).ToList();
			if(zones.Any()) {
				ReplaceSelection(zones);
			}
			base.SelectInRectangle(rect);
		}

		public class RulerGuideLineZone : DraggableZone {
			/// <summary>
			/// Layers are consecutive above GuideLayerBase; Priority multiplies the offset by the
			/// base priority, so print guides get 1× (20481 − 20480) and selected guides 5×.
			/// </summary>
			const int GuideLayerBase = 20480;
			const int PrintGuideLayer = 20481;
			const int AdaptiveGuideLayer = 20482;
			const int GlobalGuideLayer = 20483;
			const int PageGuideLayer = 20484;
			const int SelectedGuideLayer = 20485;

			readonly GuidesLayerView layer;
			bool isDragging;
			/// <summary>
			/// Last IsDragging value set on any zone, shared by all zones for IsDraggingInsideView.
			/// </summary>
			static bool lastDragging;
			readonly bool isViewBoundary;
			bool showLocation = ClientSettings.ShowGuideLocations;
			Color color;
			RulerGuide guide;
			Orientation orientation;
			double position;

			/// <summary>
			/// Starts in the selected layer and color; NewGuideLine keeps them because it never
			/// receives a Guide.
			/// </summary>
			public RulerGuideLineZone(GuidesLayerView layer, bool isViewBoundary = false) : base(layer) {
				this.layer = layer;
				this.isViewBoundary = isViewBoundary;
				SetLayer(SelectedGuideLayer);
				Color = ClientSettings.SelectedGuideColor;
			}

			public bool IsViewBoundary {
				get {
					return isViewBoundary;
				}
			}

			/// <summary>
			/// The client setting overrides the per-zone flag; a change repaints the rulers only
			/// while the zone is visible.
			/// </summary>
			public bool ShowLocation {
				get {
					if(ClientSettings.ShowGuideLocations) {
						return true;
					}
					return showLocation;
				}
				set {
					if(value == showLocation) {
						return;
					}
					showLocation = value;
					if(Visible) {
						InvalidateRulers();
					}
				}
			}

			/// <summary>
			/// Invalidates only on a real change, so repeated UpdateAppearance calls cause no extra
			/// repaint.
			/// </summary>
			internal Color Color {
				get {
					return color;
				}
				private set {
					if(color != value) {
						color = value;
						Invalidate();
					}
				}
			}

			public RulerGuide Guide {
				get {
					return guide;
				}
				set {
					guide = value;
					UpdateColor();
				}
			}

			/// <summary>
			/// Order decides the look: a guide that is both print and global is drawn in the print
			/// layer and color.
			/// </summary>
			void UpdateColor() {
				if(Guide.IsPrint()) {
					SetLayer(PrintGuideLayer);
					Color = layer.PrintGuideColor;
				} else if(Guide.IsAdaptive()) {
					SetLayer(AdaptiveGuideLayer);
					Color = layer.AdaptiveGuideColor;
				} else if(Guide.IsGlobal()) {
					SetLayer(GlobalGuideLayer);
					Color = layer.GlobalGuideColor;
				} else {
					SetLayer(PageGuideLayer);
					Color = layer.PageGuideColor;
				}
			}

			/// <summary>
			/// For the guide-less zone, holding Control during a drag makes it global, matching the
			/// isGlobal choice Moved passes to CreateGuide; this changes its Offset and Visible
			/// while dragging.
			/// </summary>
			bool IsGlobal {
				get {
					if(HasNoGuide) {
						return IsDragging && ModifierKeysExtensions.HasControl(PlatformServices.GetInstance().GetModifierKeys());
					}
					return Guide.IsGlobal();
				}
			}

			bool IsAdaptive {
				get {
					if(Guide != null) {
						return Guide.IsAdaptive();
					}
					return false;
				}
			}

			bool IsPrint {
				get {
					if(Guide != null) {
						return Guide.IsPrint();
					}
					return false;
				}
			}

			bool AppliesToCurrentView {
				get {
					if(Guide == null) {
						return true;
					}
					return Guide.AppliesTo(layer.AdaptiveViewSet, layer.View);
				}
			}

			/// <summary>
			/// Boundary zones ignore base visibility and view filtering; the page collection's
			/// print check picks the print or adaptive show setting. Other zones must be visible
			/// and apply to the current view, then follow the global or page toggle.
			/// </summary>
			public override bool Visible {
				get {
					if(IsViewBoundary) {
						if(layer.IsPrintGuide(Guide)) {
							return layer.Editor.ShowPrintGuides;
						}
						return layer.Editor.ShowAdaptiveGuides;
					}
					if(!base.Visible || !AppliesToCurrentView) {
						return false;
					}
					if(IsGlobal) {
						return layer.Editor.ShowGlobalGuides;
					}
					return layer.Editor.ShowPageGuides;
				}
				set {
					base.Visible = value;
				}
			}

			protected override ScalingMode ScalingMode {
				get {
					return ScalingMode.FixedUpperLeft;
				}
			}

			public void UpdateAppearance() {
				if(IsSelected) {
					SetLayer(SelectedGuideLayer);
					Color = ClientSettings.SelectedGuideColor;
				} else {
					UpdateColor();
				}
			}

			/// <summary>
			/// Example: a page guide in layer 20484 gets 4× the base priority, below a selected
			/// guide's 5×.
			/// </summary>
			public override int Priority {
				get {
					return (GetLayer() - GuideLayerBase) * base.Priority;
				}
			}

			/// <summary>
			/// Vertical adaptive guides are not drawn. Adaptive horizontal guides use a medium
			/// dash, and each line runs along the left or top edge of the strip.
			/// </summary>
			public override void Paint(IRenderContext graphics) {
				if(IsAdaptive && PlatformExtensions.Vertical(Orientation)) {
					return;
				}
				var bounds = GetDrawBounds(graphics);
				using(graphics.PushOrigin(default(PointD))) {
					var pen = new Pen(Color, 1d);
					if(IsAdaptive) {
						PlatformExtensions.SetLineStyle(pen, LineStyle.MediumDash);
					}
					if(PlatformExtensions.Vertical(Orientation)) {
						graphics.DrawLine(pen, bounds.X, bounds.Y, bounds.X, bounds.Bottom);
					} else {
						graphics.DrawLine(pen, bounds.X, bounds.Y, bounds.Right, bounds.Y);
					}
				}
			}

			public Orientation Orientation {
				get {
					return orientation;
				}
				set {
					orientation = value;
				}
			}

			/// <summary>
			/// Diagram coordinate of the guide; every set relays out the strip and marks the
			/// rulers.
			/// </summary>
			public double Value {
				get {
					return position;
				}
				set {
					position = value;
					DoLayout();
				}
			}

			public override void Invalidate() {
				base.Invalidate();
				InvalidateRulers();
			}

			/// <summary>
			/// A vertical guide is marked on the horizontal ruler, and a horizontal guide on the
			/// vertical ruler.
			/// </summary>
			void InvalidateRulers() {
				if(PlatformExtensions.Vertical(Orientation)) {
					Editor.HorizontalRuler.Invalidate(false, false);
				} else {
					Editor.VerticalRuler.Invalidate(false, false);
				}
			}

			public bool HasNoGuide {
				get {
					return Guide == null;
				}
			}

			/// <summary>
			/// Fixed zones ignore the mouse entirely, while locked but unfixed zones can still be
			/// selected and show the lock cursor; IsLocked adds the guide's own Locked flag to the
			/// editor-wide lock.
			/// </summary>
			bool IsFixed {
				get {
					if(IsViewBoundary) {
						return true;
					}
					if(HasNoGuide) {
						return false;
					}
					return layer.Editor.LockGuides;
				}
			}

			public bool IsLocked {
				get {
					if(IsViewBoundary) {
						return true;
					}
					if(HasNoGuide) {
						return false;
					}
					if(layer.Editor.LockGuides) {
						return true;
					}
					return Guide.Locked;
				}
			}

			public override Cursor Cursor {
				get {
					if(IsFixed) {
						return base.Cursor;
					}
					if(IsLocked) {
						return Cursor.Lock;
					}
					// Vertical lines get the west-east resize cursor, horizontal ones north-south.
					if(!PlatformExtensions.Horizontal(Orientation)) {
						return Cursor.SizeWE();
					}
					return Cursor.SizeNS();
				}
				set {
					base.Cursor = value;
				}
			}

			public override MovementFreedom MovementFreedom {
				get {
					if(IsFixed) {
						return MovementFreedom.None;
					}
					if(IsLocked) {
						return MovementFreedom.None;
					}
					return base.MovementFreedom;
				}
			}

			public bool IsSelected {
				get {
					return layer.selectedGuideLines.Contains(this);
				}
			}

			public bool IsDragging {
				get {
					return isDragging;
				}
				set {
					isDragging = value;
					lastDragging = isDragging;
					Invalidate();
				}
			}

			/// <summary>
			/// True only if the last drag state set was dragging and the pointer was not flagged as
			/// outside the view.
			/// </summary>
			public static bool IsDraggingInsideView {
				get {
					if(lastDragging) {
						return !GuideIsOutsideView;
					}
					return false;
				}
			}

			/// <summary>
			/// Example: a vertical global guide at Value 200 with diagram origin X 50 gets a 3-unit
			/// strip at x 150, spanning the view height from the view origin.
			/// </summary>
			internal void DoLayout() {
				double screenPosition = ScreenPosition;
				RectangleD bounds;
				if(PlatformExtensions.Vertical(Orientation)) {
					bounds = new RectangleD(screenPosition, DiagramEditor.GetViewOrigin().Y, 3d, DiagramEditor.GetViewSize().Height);
				} else {
					bounds = new RectangleD(DiagramEditor.GetViewOrigin().X, screenPosition, DiagramEditor.GetViewSize().Width, 3d);
				}
				SetBounds(bounds);
				InvalidateRulers();
			}

			public double ScreenPosition {
				get {
					return Value - Offset;
				}
			}

			/// <summary>
			/// Page guides use no offset; global, adaptive and print guides are shifted by the
			/// diagram origin on the axis matching their orientation, or by zero with no diagram.
			/// </summary>
			double Offset {
				get {
					if(!IsGlobal && !IsAdaptive && !IsPrint) {
						return 0d;
					}
					var diagram = layer.currentDiagram;
					if(diagram == null) {
						return 0d;
					}
					var origin = diagram.GetOrigin();
					if(PlatformExtensions.Vertical(Orientation)) {
						return origin.X;
					}
					return origin.Y;
				}
			}

			/// <summary>
			/// The label appears only for movable guides; the selection updates either way and the
			/// outside-view flag resets for the new gesture.
			/// </summary>
			public override bool MouseDown(PointD location) {
				if(IsFixed) {
					return false;
				}
				if(!IsLocked) {
					UpdateLocationText();
					layer.LocationLabel.MoveTo(location);
					layer.LocationLabel.Visible = true;
				}
				UpdateSelection();
				layer.IsOutsideView = false;
				return true;
			}

			/// <summary>
			/// A right click selects the guide before the base handles it, so the context menu acts
			/// on the clicked guide.
			/// </summary>
			public override bool MouseButtonDown(AxMouseButtons button = AxMouseButtons.Left) {
				if(PlatformExtensions.Right(button)) {
					if(IsFixed) {
						return false;
					}
					UpdateSelection();
				}
				return base.MouseButtonDown(button);
			}

			/// <summary>
			/// An already selected zone keeps the whole selection, so dragging one of several moves
			/// them all. Without Control or Shift the click replaces the selection; with either it
			/// adds this zone.
			/// </summary>
			void UpdateSelection() {
				if(IsSelected || IsViewBoundary) {
					return;
				}
				if(!ModifierKeysExtensions.HasControl(PlatformServices.GetInstance().GetModifierKeys()) && !ModifierKeysExtensions.HasShift(PlatformServices.GetInstance().GetModifierKeys())) {
					layer.ReplaceSelection(new List<RulerGuideLineZone> { this });
					return;
				}
				if(!IsSelected) {
					layer.AddToSelection(new List<RulerGuideLineZone> { this });
				} else {
					layer.RemoveFromSelection(this);
				}
			}

			public override bool MouseUp() {
				if(IsFixed) {
					return false;
				}
				layer.LocationLabel.Visible = false;
				return true;
			}

			/// <summary>
			/// The guide-less zone follows the cursor and adds Offset back so ScreenPosition lands
			/// under it. Guide zones add dx or dy to the guide's stored value, not the zone's
			/// current one, so the guide stays unchanged until Moved. Example: stored 100 with dx
			/// 12.7 shows 112 on every same-orientation unlocked selected zone.
			/// </summary>
			public override void Drag(double dx, double dy, PointD location) {
				if(IsLocked) {
					return;
				}
				IsDragging = true;
				if(HasNoGuide) {
					double coordinate;
					if(PlatformExtensions.Vertical(Orientation)) {
						coordinate = location.X;
					} else {
						coordinate = location.Y;
					}
					Value = (int)coordinate + Offset;
				} else {
					foreach(var zone in layer.selectedGuideLines.Where(CanMoveWith)) {
						zone.Value = zone.Guide.Value + (PlatformExtensions.Vertical(zone.Orientation) ? (int)dx : (int)dy);
					}
				}
				base.Drag(dx, dy, location);
				UpdateLocationText();
				layer.LocationLabel.MoveTo(location);
			}

			/// <summary>
			/// Locked zones return before IsDragging is cleared. On drop, a guide-less zone creates
			/// a guide, global with Control; a drop flagged outside the view deletes the selection;
			/// anything else commits the move.
			/// </summary>
			public override void Moved(double dx, double dy) {
				if(IsLocked) {
					return;
				}
				IsDragging = false;
				layer.LocationLabel.Visible = false;
				if(HasNoGuide) {
					layer.CreateGuide(ModifierKeysExtensions.HasControl(PlatformServices.GetInstance().GetModifierKeys()), Orientation, Value);
				} else if(layer.IsOutsideView) {
					layer.DeleteSelectedGuides();
				} else {
					layer.MoveSelectedGuides();
				}
				base.Moved(dx, dy);
			}

			public void UpdateLocationText() {
				layer.LocationLabel.Text = string.Format(StringResources.Get(30292), PlatformExtensions.Horizontal(Orientation) ? StringResources.Get(79918) : StringResources.Get(79912), Value);
			}

			/// <summary>
			/// Read each time the menu opens: the lock toggle is checked and delete disabled when
			/// every selected guide is locked, which All also reports for an empty selection.
			/// </summary>
			public override ContextMenuModel ContextMenu {
				get {
					if(IsFixed) {
						return null;
					}
					bool allLocked = layer.selectedGuideLines.All(zone => zone.Guide.Locked);
					layer.lockCommand.Info.SetValue(allLocked);
					layer.deleteCommand.SetEnabled(!allLocked);
					return base.ContextMenu;
				}
				set {
					base.ContextMenu = value;
				}
			}

			/// <summary>
			/// Includes this zone itself, so the dragged guide moves with the rest of its
			/// orientation.
			/// </summary>
			bool CanMoveWith(RulerGuideLineZone zone) {
				if(zone.IsLocked) {
					return false;
				}
				return zone.Orientation == Orientation;
			}
		}

		/// <summary>
		/// Small overlay next to the pointer showing the text that UpdateLocationText builds; it
		/// starts empty and hidden, and its fixed Priority of 1 does not depend on its layer.
		/// </summary>
		public class GuideLocationLabel : OverlayZone {
			const int LabelLayer = 12288;

			readonly GuidesLayerView layer;
			string text;

			public GuideLocationLabel(GuidesLayerView layer) : base(layer) {
				this.layer = layer;
				Text = "";
				SetLayer(LabelLayer);
				Visible = false;
			}

			public override int Priority {
				get {
					return 1;
				}
			}

			public string Text {
				get {
					return text;
				}
				set {
					text = value;
				}
			}

			/// <summary>
			/// Sizes are given in diagram units and converted by Editor.ToScreen, so the label
			/// keeps its size under zoom. Its top-left sits down and right of the cursor, by 15 by
			/// 5 units at 100% zoom.
			/// </summary>
			public void MoveTo(PointD location) {
				var labelSize = new RectangleD(0d, 0d, 50d, 20d);
				var cursorOffset = new RectangleD(0d, 0d, 15d, 5d);
				var bounds = layer.Editor.ToScreen(labelSize);
				var offset = layer.Editor.ToScreen(cursorOffset);
				bounds = new RectangleD(location.X + offset.Width, location.Y + offset.Height, bounds.Width, bounds.Height);
				SetBounds(bounds);
			}

			/// <summary>
			/// Fills a rounded box with the theme background at alpha 230, outlines it, then
			/// centers the text with a 2-unit horizontal and 3-unit top inset in the default
			/// 9-point font.
			/// </summary>
			protected override void Paint(IRenderContext graphics, RectangleD bounds) {
				var shape = new RoundedRectangle(new CornerRadius(1d), BoxModel.BorderBox);
				shape.SetRectangle((RectF)bounds);
				graphics.FillShape(new SolidBrush(Color.WithAlpha(230, Theme.GetCurrent().GetBackground())), shape);
				graphics.DrawShape(Theme.GetCurrent().GetBorder().ToPen(1d), shape);
				var textBounds = new RectangleD(bounds.X + 2d, bounds.Y + 3d, bounds.Width - 4d, bounds.Height - 4d);
				var format = TextFormat.Default;
				format.HorizontalAlignment = AxStringAlignment.Center;
				graphics.DrawString(Text, new FontInfo(PlatformServices.GetFonts().GetDefaultFamily(), 9d), Theme.GetCurrent().GetForeground().ToBrush(), textBounds, format);
			}
		}
	}
}
