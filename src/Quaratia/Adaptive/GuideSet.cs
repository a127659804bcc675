/*
 * Mirrors ruler guides from a page context and from the current diagram as GuideZone shapes on
 * this layer, keeping m_guideZones in step through each collection's GuidesAdded/GuidesRemoved
 * events and each guide's ValueChanged/Changed events. A selection list of zones drives cut, copy,
 * paste, delete, lock and move, and each zone takes its color and draw order from its guide's
 * category, or the selected color while selected. When the editor reports a dragged ruler guide,
 * the DragGuide preview zone and a position tooltip follow the mouse, and the drop creates a
 * guide. Dragging an existing guide past the visible bounds on its axis switches to delete mode.
 * Two reusable boundary zones follow the current adaptive view's width and height, or the diagram
 * content size.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using Quaratia;
using Quaratia.Controls;
using Quaratia.Geometry;
using Quaratia.Graphics;
using Quaratia.Platform;
using Quaratia.Themes;
using AxRect = global::Geometry.Rect;
using AxColor = global::XrKJ.WrKo;
using AxFont = global::orKY.DrKi;
using AxMouseEventArgs = global::K7T.C7v;
using AxPoint = global::Quaratia.Geometry.Vector2D;
using AxSize = global::Geometry.Size2D;
using AxCursor = global::srkn.frkx;
using AxThickness = global::NrVy.prKz;
using AxPen = global::Rendering.Stroke;
using Quaratia.Utils;
using Theme = global::Quaratia.RP.Core.Theme;
using AdaptiveView = global::dln.ulx;

namespace Quaratia.Adaptive
{
    public partial class GuideSet : ShapeLayer
    {
        /// <summary>
        /// Source of the guides, adaptive view set and current view; swapped only through the
        /// Context setter, which detaches the previous one first.
        /// </summary>
        private PageContext m_context;
        /// <summary>
        /// Zone used as the drop preview while a new guide is dragged in; GetGuideZones excludes it
        /// by reference, and while it has no Guide it follows the IsPreview paths in Drag, Moved
        /// and Visible.
        /// </summary>
        public readonly GuideZone DragGuide;
        /// <summary>
        /// One entry per hooked guide, keyed by the guide; every lookup through the indexer throws
        /// KeyNotFoundException for a guide that was never hooked or was already removed.
        /// </summary>
        private readonly Dictionary<RulerGuide, GuideZone> m_guideZones = new Dictionary<RulerGuide, GuideZone>();
        /// <summary>
        /// Reused for whichever guide carries m_viewHeightGuideId instead of allocating a new zone;
        /// see AddGuideZone.
        /// </summary>
        private readonly GuideZone m_viewHeightZone;
        private readonly GuideZone m_viewWidthZone;
        private readonly AxContextMenu m_contextMenu;
        private readonly AxMenuItem m_deleteMenuItem;
        private readonly AxMenuItem m_lockMenuItem;
        /// <summary>
        /// Selected zones in insertion order; Add does not check for duplicates, so callers either
        /// clear first (SetSelection) or check IsSelected (SelectOnClick).
        /// </summary>
        private readonly List<GuideZone> m_selectedZones = new List<GuideZone>();
        /// <summary>
        /// Mirrors DragToDelete across all instances so the static GuideZone.IsMovingGuide can tell
        /// a move from a drag-to-delete.
        /// </summary>
        static public bool s_dragging;
        private AxColor m_pageGuideColor;
        private AxColor m_globalGuideColor;
        private AxColor m_adaptiveGuideColor;
        private AxColor m_printGuideColor;
        private readonly WeakHandlerList m_selectionChangedHandlers;
        /// <summary>
        /// Ids of the guides UpdateBoundaryGuide created for the view width and height; Guid.Empty
        /// while none exists.
        /// </summary>
        private Guid m_viewWidthGuideId;
        private Guid m_viewHeightGuideId;
        private AxDiagram m_diagram;
        private bool m_isDraggingNewGuide;
        private readonly GuidePositionTooltip m_tooltip;
        private bool m_dragToDelete;

        /// <summary>
        /// Re-evaluated on every enumeration, so it reflects shapes added or removed since the last
        /// call.
        /// </summary>
        private IEnumerable<GuideZone> GetGuideZones()
        {
            return HotZones.OfType<GuideZone>().Where(IsNotDragGuide);
        }

        public AxColor PageGuideColor
        {
            get
            {
                return m_pageGuideColor;
            }
            set
            {
                // The new color is stored first because UpdateColor reads it back through
                // ApplyGuideStyle; only non-global regular guides are refreshed, and selected ones
                // keep the selected color.
                m_pageGuideColor = value;
                foreach (RulerGuide guide in GuideFilter.Regular(GetGuides(GetGuideZones())).Where(guide => !guide.IsGlobal))
                {
                    m_guideZones[guide].UpdateColor();
                }
            }
        }

        public AxColor GlobalGuideColor
        {
            get
            {
                return m_globalGuideColor;
            }
            set
            {
                // Same pattern as PageGuideColor, restricted to regular guides that are global.
                m_globalGuideColor = value;
                foreach (RulerGuide guide in GuideFilter.Regular(GetGuides(GetGuideZones())).Where(guide => guide.IsGlobal))
                {
                    m_guideZones[guide].UpdateColor();
                }
            }
        }

        public AxColor AdaptiveGuideColor
        {
            get
            {
                return m_adaptiveGuideColor;
            }
            set
            {
                // Refreshes only zones whose guides the adaptive filter returns; UpdateColor
                // leaves selected zones in the selected color.
                m_adaptiveGuideColor = value;
                foreach (RulerGuide guide in GuideFilter.Adaptive(GetGuides(GetGuideZones())))
                {
                    m_guideZones[guide].UpdateColor();
                }
            }
        }

        public AxColor PrintGuideColor
        {
            get
            {
                return m_printGuideColor;
            }
            set
            {
                // Refreshes only zones whose guides the print filter returns.
                m_printGuideColor = value;
                foreach (RulerGuide guide in GuideFilter.Print(GetGuides(GetGuideZones())))
                {
                    m_guideZones[guide].UpdateColor();
                }
            }
        }

        public event EventHandler SelectionChanged
        {
            add
            {
                // Handlers are kept in m_selectionChangedHandlers rather than a delegate field and
                // are raised through it.
                m_selectionChangedHandlers.Add(value, true);
            }
            remove
            {
                m_selectionChangedHandlers.Remove(value);
            }
        }

        /// <summary>
        /// Location labels are refreshed before handlers run, so a handler sees labels that already
        /// match the new selection.
        /// </summary>
        private void OnSelectionChanged(EventArgs e)
        {
            UpdateLocationVisibility(false);
            m_selectionChangedHandlers.Raise(this, e);
        }

        public IEnumerable<GuideZone> HorizontalGuideZones
        {
            get
            {
                return GetGuideZones().Where(zone => zone.Orientation.IsHorizontal());
            }
        }

        public IEnumerable<GuideZone> VerticalGuideZones
        {
            get
            {
                return GetGuideZones().Where(zone => zone.Orientation.IsVertical());
            }
        }

        public override bool CanCut
        {
            get
            {
                return m_selectedZones.Any();
            }
        }

        public override bool CanCopy
        {
            get
            {
                return m_selectedZones.Any();
            }
        }

        /// <summary>
        /// Returns true for any non-empty selection, even when DeleteSelectedGuides ends up
        /// deleting nothing because guides are locked or hidden.
        /// </summary>
        public override bool Delete()
        {
            if (!m_selectedZones.Any())
                return false;

            DeleteSelectedGuides();
            return true;
        }

        /// <summary>
        /// Hidden zones are skipped entirely and visible locked guides are neither copied nor
        /// deleted; the clipboard is written even if the list ends up empty, and deletion happens
        /// only when the editor allows guide changes.
        /// </summary>
        public override bool Cut()
        {
            if (m_selectedZones.Count == 0)
                return false;

            List<RulerGuide> guides = new List<RulerGuide>();
            foreach (GuideZone zone in m_selectedZones)
            {
                RulerGuide guide = zone.Guide;
                if (zone.Visible)
                {
                    if (guide.Locked)
                        continue;
                    guides.Add(guide);
                }
            }

            CopyToClipboard(guides);
            if (Editor.CanModifyGuides)
                Editor.DeleteGuides(guides);
            return true;
        }

        /// <summary>
        /// Unlike Cut, locked guides are included, and the clipboard is left untouched when no
        /// selected zone is visible.
        /// </summary>
        public override bool Copy()
        {
            if (m_selectedZones.Count == 0)
                return false;

            List<RulerGuide> guides = new List<RulerGuide>();
            foreach (GuideZone zone in m_selectedZones)
            {
                RulerGuide guide = zone.Guide;
                if (zone.Visible)
                    guides.Add(guide);
            }

            if (guides.Count != 0)
                CopyToClipboard(guides);
            return true;
        }

        /// <summary>
        /// Ids are written as Guid.Empty because Paste assigns fresh ids; every entry is tagged
        /// with the current view set and view, not with the guide's own.
        /// </summary>
        private ClipboardDocument CreateClipboardDocument(IEnumerable<RulerGuide> guides)
        {
            ClipboardDocument document = new ClipboardDocument(Editor.Diagram.Document);
            List<GuideInfo> infos = new List<GuideInfo>();
            foreach (RulerGuide guide in guides)
            {
                infos.Add(new GuideInfo(Guid.Empty, AdaptiveViewSet, View, guide.Orientation, guide.Value, guide.Locked, guide.IsGlobal));
            }
            document.SetGuides(infos);
            return document;
        }

        /// <summary>
        /// Returns false only when the clipboard holds no byte array under the format name; a
        /// document with no guides still returns true.
        /// </summary>
        public override bool Paste()
        {
            byte[] data = App.Instance.Services.Clipboard.GetData(StringTable.Get(189990)) as byte[];
            if (data == null)
                return false;

            MemoryStream stream = new MemoryStream(data, false);
            // The direct cast throws InvalidCastException if the deserialized object is not a
            // ClipboardDocument.
            ClipboardDocument document = (ClipboardDocument)Editor.Client.Serializer.Deserialize(stream, Editor.Diagram.Document, true, null);
            if (document.Guides.Count > 0)
            {
                List<GuideInfo> guides = new List<GuideInfo>();
                foreach (GuideInfo info in document.Guides)
                {
                    // Each pasted guide gets a new Guid and is retargeted to the current view set
                    // and view, keeping orientation, value, locked and global flags.
                    guides.Add(new GuideInfo(Guid.NewGuid(), AdaptiveViewSet, View, info.Orientation, info.Value, info.Locked, info.IsGlobal));
                }
                if (guides.Count > 0)
                    Editor.AddGuides(guides);
            }
            return true;
        }

        /// <summary>
        /// Removes the zone, then recolors it so UpdateColor, which reads IsSelected from
        /// m_selectedZones, sees it as unselected.
        /// </summary>
        private void Deselect(GuideZone zone)
        {
            m_selectedZones.Remove(zone);
            zone.UpdateColor();
            OnSelectionChanged(EventArgs.Empty);
        }

        private void AddToSelection(IEnumerable<GuideZone> zones)
        {
            // When the selection starts out empty, the editor is first asked to SelectShapes with
            // no shapes, so guides and shapes are not selected together.
            if (m_selectedZones.Count == 0)
                Editor.SelectShapes(null, false, true);

            foreach (GuideZone zone in zones)
            {
                m_selectedZones.Add(zone);
                zone.UpdateColor();
            }
            // Raised once per call, even when zones is empty.
            OnSelectionChanged(EventArgs.Empty);
        }

        /// <summary>
        /// Each guide must already have a zone in m_guideZones.
        /// </summary>
        public void SelectGuides(IEnumerable<RulerGuide> guides)
        {
            SetSelection(guides.Select(guide => m_guideZones[guide]));
        }

        private void SetSelection(IEnumerable<GuideZone> zones)
        {
            // Clears without raising, so a replacement fires one SelectionChanged from
            // AddToSelection instead of two.
            ClearSelection(false);
            AddToSelection(zones);
        }

        public void ClearSelection(bool raiseEvent = true)
        {
            if (m_selectedZones.Count == 0)
                return;

            // Clearing before recoloring lets UpdateColor see each zone as unselected and restore
            // its category color; the copy keeps the zones reachable after Clear.
            List<GuideZone> previous = new List<GuideZone>(m_selectedZones);
            m_selectedZones.Clear();
            foreach (GuideZone zone in previous)
            {
                zone.UpdateColor();
            }

            if (raiseEvent)
                OnSelectionChanged(EventArgs.Empty);
        }

        public void InvalidateGuideZones()
        {
            foreach (GuideZone zone in GetGuideZones())
            {
                zone.Invalidate();
            }
        }

        public void UpdateGuideZoneBounds()
        {
            foreach (GuideZone zone in GetGuideZones())
            {
                zone.UpdateBounds();
            }
        }

        private IEnumerable<RulerGuide> GetGuides(IEnumerable<GuideZone> zones)
        {
            return zones.Select(zone => zone.Guide);
        }

        private void HandleDeleteMenuClick(object sender, EventArgs e)
        {
            if (m_selectedZones.Any())
                DeleteSelectedGuides();
        }

        private void HandleLockMenuClick(object sender, EventArgs e)
        {
            if (!m_selectedZones.Any())
                return;

            // The menu item's value is set in GuideZone.ContextMenu to whether all selected guides
            // are locked, so the click toggles: true unlocks, false locks.
            if ((bool)((MenuItemInfo)sender).Value)
                Editor.UnlockSelectedGuides(GetGuides(m_selectedZones));
            else
                Editor.LockSelectedGuides(GetGuides(m_selectedZones));
        }

        public PageContext Context
        {
            // The old context's guide zones are removed and its boundary guides deleted before the
            // switch; a null value leaves the layer with no context guides.
            set
            {
                if (m_context != null)
                {
                    UnhookGuides(m_context.Guides);
                    RemoveBoundaryGuides();
                    m_context.AdaptiveViewChanged -= new EventHandler<EventArgs>(HandleAdaptiveViewChanged);
                }

                m_context = value;
                if (m_context == null)
                    return;

                HookGuides(m_context.Guides);
                m_context.AdaptiveViewChanged += new EventHandler<EventArgs>(HandleAdaptiveViewChanged);
                OnContextChanged();
            }
        }

        public void UpdateViewSizeGuides()
        {
            // Both sizes stay 0 unless a context and diagram exist and the shell is a
            // DesktopShell, and a 0 size removes the matching boundary guide.
            double width = 0d;
            double height = 0d;

            if (m_context != null && Diagram != null && Client.Shell is DesktopShell)
            {
                // With an adaptive view set and a current view the view's size is used; otherwise
                // the diagram's content bounds.
                if (m_context.AdaptiveViewSet != null && m_context.CurrentAdaptiveView != null)
                {
                    width = m_context.CurrentAdaptiveView.Width;
                    height = m_context.CurrentAdaptiveView.Height;
                }
                else
                {
                    AxSize size = DiagramMeasure.GetContentBounds(Diagram).Size;
                    width = size.Width;
                    height = size.Height;
                }
            }

            UpdateBoundaryGuide(m_viewWidthZone, width, ref m_viewWidthGuideId);
            UpdateBoundaryGuide(m_viewHeightZone, height, ref m_viewHeightGuideId);

            if (m_viewWidthZone != null)
                m_viewWidthZone.Invalidate();
            if (m_viewHeightZone != null)
                m_viewHeightZone.Invalidate();
        }

        private void HandleAdaptiveViewChanged(object sender, EventArgs e)
        {
            UpdateViewSizeGuides();
            Editor.RefreshRulers();
        }

        /// <summary>
        /// A size within 1e-05 of zero counts as absent; isShown means the zone is already on this
        /// layer. Example: size 1024.7 sets zone.Value to 1024.7 and the guide value to 1024,
        /// truncated by the int cast.
        /// </summary>
        private void UpdateBoundaryGuide(GuideZone zone, double size, ref Guid guideId)
        {
            bool hasSize = !MathUtil.IsNearZero(size, 1e-05);
            bool isShown = HotZones.Contains(zone);

            if (hasSize)
            {
                zone.Value = size;
                int value = (int)size;
                if (isShown)
                {
                    // The existing boundary guide is found by the stored id and moved in place.
                    m_context.Guides.Find(guideId).Value = value;
                }
                else
                {
                    RulerGuide guide = new RulerGuide(m_context.Document, zone.Orientation, value, true);
                    // The id is stored before Add so that AddGuideZone, if reached through the
                    // GuidesAdded handler, matches it and reuses this zone instead of creating a
                    // new one.
                    guideId = guide.RulerGuideId;
                    m_context.Guides.Add(guide);
                }
            }
            else if (isShown)
            {
                m_context.Guides.Find(guideId).Value = 0;
                m_context.Guides.Remove(m_context.Guides.Find(guideId));
                // Cleared so a later AddGuideZone no longer maps another guide onto this boundary
                // zone.
                guideId = Guid.Empty;
            }
        }

        public bool IsPrintBoundaryGuide(RulerGuide guide)
        {
            return m_context.Guides.IsPrintBoundary(guide);
        }

        private void RemoveBoundaryGuides()
        {
            m_context.Guides.RemoveBoundaries();
        }

        /// <summary>
        /// Both this and AdaptiveViewSet dereference m_context, so they throw
        /// NullReferenceException when no context is set.
        /// </summary>
        private AdaptiveView View
        {
            get
            {
                return m_context.CurrentAdaptiveView;
            }
        }

        private AdaptiveViewSet AdaptiveViewSet
        {
            get
            {
                return m_context.AdaptiveViewSet;
            }
        }

        /// <summary>
        /// m_diagram is assigned before UpdateBounds runs because each zone's Offset reads the
        /// layer's m_diagram origin; the previous diagram's guides are unhooked first so their
        /// zones do not linger.
        /// </summary>
        public void UpdateDiagram()
        {
            if (m_diagram != null)
                UnhookGuides(m_diagram.RulerGuides);

            m_diagram = Diagram;

            if (m_diagram != null)
            {
                foreach (GuideZone zone in GetGuideZones())
                {
                    zone.UpdateBounds();
                }
                HookGuides(m_diagram.RulerGuides);
            }
        }

        /// <summary>
        /// Zones for existing guides are added before subscribing, and all zones are invalidated
        /// once at the end instead of per guide.
        /// </summary>
        private void HookGuides(RulerGuideCollection guides)
        {
            foreach (RulerGuide guide in guides.Items)
            {
                AddGuideZone(guide);
            }
            InvalidateGuideZones();
            guides.GuidesAdded += new EventHandler<GuidesEventArgs>(HandleGuidesAdded);
            guides.GuidesRemoved += new EventHandler<GuidesEventArgs>(HandleGuidesRemoved);
        }

        /// <summary>
        /// Only zones whose guide belongs to this collection are removed, so context and diagram
        /// collections can be hooked side by side and detached independently.
        /// </summary>
        private void UnhookGuides(RulerGuideCollection guides)
        {
            guides.GuidesAdded -= new EventHandler<GuidesEventArgs>(HandleGuidesAdded);
            guides.GuidesRemoved -= new EventHandler<GuidesEventArgs>(HandleGuidesRemoved);

            List<GuideZone> removedZones = new List<GuideZone>();
            List<RulerGuide> collectionGuides = guides.Items.ToList();
            // Enumerated from a copy, since RemoveGuideZone removes zones as it goes.
            foreach (GuideZone zone in GetGuideZones().ToList())
            {
                if (!collectionGuides.Contains(zone.Guide))
                    continue;

                RemoveGuideZone(zone);
                removedZones.Add(zone);
            }

            // Invalidation is deferred until every zone has been removed.
            foreach (GuideZone zone in removedZones)
            {
                zone.Invalidate();
            }
        }

        /// <summary>
        /// Used when detaching a whole collection; unlike RemoveGuide it leaves the zone's Visible
        /// flag unchanged.
        /// </summary>
        private void RemoveGuideZone(GuideZone zone)
        {
            RemoveShape(zone);
            m_guideZones.Remove(zone.Guide);
            RulerGuide guide = zone.Guide;
            guide.ValueChanged -= new EventHandler(HandleGuideValueChanged);
            guide.Changed -= new EventHandler(HandleGuideChanged);
        }

        private void AddGuideZone(RulerGuide guide)
        {
            GuideZone zone;
            // A guide matching a stored boundary id reuses the prebuilt width or height zone and
            // keeps its settings.
            if (guide.RulerGuideId == m_viewWidthGuideId)
            {
                zone = m_viewWidthZone;
            }
            else if (guide.RulerGuideId == m_viewHeightGuideId)
            {
                zone = m_viewHeightZone;
            }
            else
            {
                zone = new GuideZone(this, guide.IsBoundary);
                zone.Orientation = guide.Orientation;
                // A guide moves across its own line: a vertical guide slides horizontally and a
                // horizontal one vertically.
                zone.MovementFreedom = guide.Orientation.IsVertical() ? MovementFreedom.Horizontal : MovementFreedom.Vertical;
                zone.ContextMenu = m_contextMenu;
            }

            // Setting Guide applies the category color and draw order, and setting Value then
            // recomputes the bounds.
            zone.Guide = guide;
            zone.Value = guide.Value;
            AddShape(zone);
            m_guideZones[guide] = zone;
            guide.ValueChanged += new EventHandler(HandleGuideValueChanged);
            guide.Changed += new EventHandler(HandleGuideChanged);
        }

        private void HandleGuidesAdded(object sender, GuidesEventArgs e)
        {
            foreach (RulerGuide guide in e.Guides)
            {
                AddGuideZone(guide);
            }
        }

        private void HandleGuidesRemoved(object sender, GuidesEventArgs e)
        {
            foreach (RulerGuide guide in e.Guides)
            {
                RemoveGuide(guide);
            }
        }

        /// <summary>
        /// The zone is hidden before removal, so any stale reference still held elsewhere, for
        /// example in m_selectedZones, reports it as not visible.
        /// </summary>
        private void RemoveGuide(RulerGuide guide)
        {
            guide.ValueChanged -= new EventHandler(HandleGuideValueChanged);
            guide.Changed -= new EventHandler(HandleGuideChanged);
            GuideZone zone = m_guideZones[guide];
            zone.Visible = false;
            RemoveShape(zone);
            m_guideZones.Remove(guide);
        }

        /// <summary>
        /// Copies the guide's new value onto its zone, which moves the zone's bounds.
        /// </summary>
        private void HandleGuideValueChanged(object sender, EventArgs e)
        {
            RulerGuide guide = (RulerGuide)sender;
            m_guideZones[guide].Value = guide.Value;
        }

        private void HandleGuideChanged(object sender, EventArgs e)
        {
            RulerGuide guide = (RulerGuide)sender;
            m_guideZones[guide].Invalidate();
        }

        public bool IsDraggingNewGuide
        {
            get
            {
                return m_isDraggingNewGuide;
            }
            set
            {
                // The flag is mirrored to the editor when one is attached, and stored locally
                // either way.
                if (Editor != null)
                    Editor.IsDraggingGuide = value;
                m_isDraggingNewGuide = value;
            }
        }

        private GuidePositionTooltip Tooltip
        {
            get
            {
                return m_tooltip;
            }
        }

        public override DiagramEditor Editor
        {
            get
            {
                return base.Editor;
            }
            // The SelectionCleared handler moves from the old editor to the new one, so clearing
            // the editor's selection also clears the guide selection.
            set
            {
                if (Editor != null)
                    Editor.SelectionCleared -= new EventHandler(HandleEditorSelectionCleared);

                base.Editor = value;

                if (Editor != null)
                    Editor.SelectionCleared += new EventHandler(HandleEditorSelectionCleared);
            }
        }

        private void HandleEditorSelectionCleared(object sender, EventArgs e)
        {
            ClearSelection(true);
        }

        /// <summary>
        /// Only a ruler drag reported by the editor starts the preview: the selection is cleared,
        /// the preview takes the dragged orientation, and a zero-delta Drag puts it under the mouse
        /// at once.
        /// </summary>
        public override void OnDragEnter(AxDragEventArgs e)
        {
            if (Editor.DraggedRulerGuide != null)
            {
                ClearSelection(true);
                DragGuide.Orientation = Editor.DraggedRulerGuide.Orientation;
                DragGuide.Visible = true;
                DragGuide.UpdateTooltipText();
                Tooltip.MoveTo(e.Location);
                Tooltip.Visible = true;
                IsDraggingNewGuide = true;
                DragGuide.Drag(0d, 0d, Editor.MousePosition);
            }
            base.OnDragEnter(e);
        }

        /// <summary>
        /// While a new guide is dragged the event is marked handled with a copy effect, and the
        /// preview moves only when the mouse has actually moved.
        /// </summary>
        public override void OnDragOver(AxDragEventArgs e)
        {
            if (IsDraggingNewGuide)
            {
                e.Handled = true;
                e.Effect = AxDragDropEffects.Copy;
                if (Editor.PreviousMousePosition != Editor.MousePosition)
                    DragGuide.Drag(0d, 0d, Editor.MousePosition);
            }
            base.OnDragOver(e);
        }

        public override void OnDragDrop(AxDragEventArgs e)
        {
            if (IsDraggingNewGuide)
            {
                // Moved on the preview creates the guide through CreateGuide, global when Ctrl is
                // held at drop time.
                DragGuide.Moved(0d, 0d);
                DragGuide.Visible = false;
                Tooltip.Visible = false;
                IsDraggingNewGuide = false;
            }
            base.OnDragDrop(e);
        }

        /// <summary>
        /// No guide is created; IsDragging is reset directly because Moved, which normally clears
        /// it, is not called.
        /// </summary>
        public override void OnDragLeave()
        {
            if (IsDraggingNewGuide)
            {
                DragGuide.Visible = false;
                DragGuide.IsDragging = false;
                Tooltip.Visible = false;
                IsDraggingNewGuide = false;
            }
            base.OnDragLeave();
        }

        private bool DragToDelete
        {
            get
            {
                return m_dragToDelete;
            }
            // Writes the static mirror too, so GuideZone.IsMovingGuide follows this layer's delete
            // mode.
            set
            {
                m_dragToDelete = value;
                s_dragging = value;
            }
        }

        public override bool OnMouseMove(AxMouseEventArgs e, IRenderContext graphics)
        {
            // During a new-guide drag the move is consumed here; while panning it is declined
            // without reaching the base handler.
            if (IsDraggingNewGuide)
                return true;
            if (Editor.IsPanning)
                return false;

            bool found = false;
            foreach (GuideZone zone in GetGuideZones())
            {
                // Only the first visible zone under the hover point can enter drag-to-delete,
                // while location labels are refreshed for every zone when the editor does not
                // always show them.
                if (!found && zone.Visible && zone.HitTest(Editor.HoverPosition))
                {
                    if (zone.IsDragging)
                        UpdateDragToDelete(zone, e.Location);
                    found = true;
                }

                if (!Editor.ShowGuideLocations)
                    UpdateShowLocation(zone, false);
            }
            return base.OnMouseMove(e, graphics);
        }

        public override void OnMouseLeave()
        {
            // Passing true hides the labels of every unselected zone.
            UpdateLocationVisibility(true);
            base.OnMouseLeave();
        }

        private void UpdateLocationVisibility(bool hide)
        {
            foreach (GuideZone zone in GetGuideZones())
            {
                UpdateShowLocation(zone, hide);
            }
        }

        /// <summary>
        /// The tooltip's visibility serves as the mode state, so the cursor and flag change only on
        /// a transition. Example: with visible bounds top 0 and bottom 600, a horizontal guide
        /// dragged to Y 650 gets the remove cursor, hides the tooltip and sets DragToDelete; back
        /// at Y 300 everything is restored.
        /// </summary>
        private void UpdateDragToDelete(GuideZone zone, AxPoint location)
        {
            bool outside = false;
            Editor.AutoScroll();

            if (zone.Guide.Orientation == Orientation.Horizontal)
                outside = location.Y < Editor.VisibleBounds.Top || location.Y > Editor.VisibleBounds.Bottom;
            else if (zone.Guide.Orientation == Orientation.Vertical)
                outside = location.X < Editor.VisibleBounds.Left || location.X > Editor.VisibleBounds.Right;

            if (Tooltip.Visible && outside)
            {
                Editor.SetCursor(AxCursor.Remove);
                Tooltip.Visible = false;
                DragToDelete = true;
            }
            else if (!Tooltip.Visible && !outside)
            {
                Editor.ResetCursor();
                Tooltip.Visible = true;
                DragToDelete = false;
            }
        }

        public override bool OnMouseDown(AxMouseEventArgs e, IRenderContext graphics)
        {
            if (IsDraggingNewGuide)
                return true;
            return base.OnMouseDown(e, graphics);
        }

        /// <summary>
        /// Locked zones are skipped, and each zone's fractional value is truncated to an int before
        /// the editor commits the moves together.
        /// </summary>
        private void MoveSelectedGuides()
        {
            if (!m_selectedZones.Any())
                return;

            List<Pair<RulerGuide, int>> moves = new List<Pair<RulerGuide, int>>();
            foreach (GuideZone zone in m_selectedZones)
            {
                if (zone.IsLocked)
                    continue;
                RulerGuide guide = zone.Guide;
                moves.Add(new Pair<RulerGuide, int>(guide, (int)zone.Value));
            }
            Editor.MoveGuides(moves);
        }

        private void CreateGuide(bool isGlobal, Orientation orientation, double value)
        {
            // The value is truncated to an int and the new guide always starts unlocked.
            Editor.AddGuides(new List<GuideInfo> { new GuideInfo(Guid.NewGuid(), AdaptiveViewSet, View, orientation, (int)value, false, isGlobal) });
        }

        /// <summary>
        /// Does nothing while the editor locks all guides; hidden or locked guides are left out.
        /// Resetting the cursor and stopping auto-scroll also ends a drag-to-delete that led here.
        /// </summary>
        private void DeleteSelectedGuides()
        {
            if (Editor.LockGuides)
                return;

            List<RulerGuide> guides = new List<RulerGuide>();
            foreach (GuideZone zone in m_selectedZones)
            {
                RulerGuide guide = zone.Guide;
                if (!zone.Visible)
                    continue;
                if (!guide.Locked)
                    guides.Add(guide);
            }

            Editor.DeleteGuides(guides);
            Editor.ResetCursor();
            Editor.StopAutoScroll();
        }

        /// <summary>
        /// Boundary and hidden zones are never rubber-band selected; the selection is replaced only
        /// when something was hit, and the base runs unless guides are locked.
        /// </summary>
        public override void SelectInRectangle(AxRect rect)
        {
            if (Editor.LockGuides)
                return;

            List<GuideZone> zones = GetGuideZones().Where(zone => zone.Visible && zone.Bounds.IntersectsWith(rect) && !zone.IsBoundary).ToList();
            if (zones.Any())
                SetSelection(zones);

            base.SelectInRectangle(rect);
        }

        /// <summary>
        /// Precedence: a selected zone always shows its location, then hide forces it off, then
        /// only a hovered zone shows it, and never while any zone is being dragged.
        /// </summary>
        private void UpdateShowLocation(GuideZone zone, bool hide)
        {
            bool show;
            if (zone.IsSelected)
                show = true;
            else if (hide)
                show = false;
            else if (!zone.HitTest(Editor.HoverPosition))
                show = false;
            else
                show = !GetGuideZones().Any(other => other.IsDragging);

            zone.ShowLocation = show;
        }

        private bool IsNotDragGuide(GuideZone zone)
        {
            return !ReferenceEquals(zone, DragGuide);
        }

        /// <summary>
        /// A 3-unit strip shape for one ruler guide, or for the preview when Guide is null, that
        /// handles its own hit-testing, dragging, coloring and ruler invalidation and reports back
        /// to the owning layer.
        /// </summary>
        public class GuideZone : Shape
        {
            /// <summary>
            /// ZOrder multiplies the offset from this base by the base z-order, giving factors 1
            /// for print, 2 for adaptive, 3 for global, 4 for page and 5 for selected guides.
            /// </summary>
            private const int DrawOrderBase = 20480;
            private const int PrintGuideOrder = 20481;
            private const int AdaptiveGuideOrder = 20482;
            private const int GlobalGuideOrder = 20483;
            private const int PageGuideOrder = 20484;
            private const int SelectedGuideOrder = 20485;

            private readonly GuideSet m_layer;
            private bool m_isDragging;
            /// <summary>
            /// Shared by all zones and overwritten by whichever zone last set IsDragging.
            /// </summary>
            private static bool s_anyDragging;
            private readonly bool m_isBoundary;
            private bool m_showLocation;
            private AxColor m_color;
            private RulerGuide m_guide;
            private Orientation m_orientation;
            private double m_value;

            /// <summary>
            /// A new zone starts with the selected draw order and color until Guide is assigned and
            /// ApplyGuideStyle replaces them.
            /// </summary>
            public GuideZone(GuideSet layer, bool isBoundary = false) : base(layer)
            {
                m_showLocation = GuideSettings.ShowGuideLocations;
                m_layer = layer;
                m_isBoundary = isBoundary;
                DrawOrder = SelectedGuideOrder;
                Color = GuideSettings.SelectedGuideColor;
            }

            public bool IsBoundary
            {
                get
                {
                    return m_isBoundary;
                }
            }

            /// <summary>
            /// The global setting forces the getter to true; the setter invalidates the ruler only
            /// on a real change while the zone is visible.
            /// </summary>
            public bool ShowLocation
            {
                get
                {
                    if (GuideSettings.ShowGuideLocations)
                        return true;
                    return m_showLocation;
                }
                set
                {
                    if (value == m_showLocation)
                        return;

                    m_showLocation = value;
                    if (Visible)
                        InvalidateRuler();
                }
            }

            internal AxColor Color
            {
                get
                {
                    return m_color;
                }
                private set
                {
                    // Invalidates only on a real change, so repeated UpdateColor calls do not
                    // redraw.
                    if (m_color != value)
                    {
                        m_color = value;
                        Invalidate();
                    }
                }
            }

            public RulerGuide Guide
            {
                get
                {
                    return m_guide;
                }
                set
                {
                    m_guide = value;
                    ApplyGuideStyle();
                }
            }

            /// <summary>
            /// Checks run in the order print, adaptive, global, page, so a guide with several flags
            /// takes the first match; Guide must be non-null here.
            /// </summary>
            private void ApplyGuideStyle()
            {
                if (Guide.IsPrint)
                {
                    DrawOrder = PrintGuideOrder;
                    Color = m_layer.PrintGuideColor;
                }
                else if (Guide.IsAdaptive)
                {
                    DrawOrder = AdaptiveGuideOrder;
                    Color = m_layer.AdaptiveGuideColor;
                }
                else if (Guide.IsGlobal)
                {
                    DrawOrder = GlobalGuideOrder;
                    Color = m_layer.GlobalGuideColor;
                }
                else
                {
                    DrawOrder = PageGuideOrder;
                    Color = m_layer.PageGuideColor;
                }
            }

            /// <summary>
            /// An existing guide uses its own flag; the preview counts as global only while
            /// dragging with Ctrl held, matching the isGlobal that Moved passes to CreateGuide.
            /// </summary>
            private bool IsGlobalGuide
            {
                get
                {
                    if (!IsPreview)
                        return Guide.IsGlobal;
                    if (!IsDragging)
                        return false;
                    return ModifierKeyState.IsControl(App.Instance.ModifierKeys);
                }
            }

            private bool IsAdaptiveGuide
            {
                get
                {
                    if (Guide != null)
                        return Guide.IsAdaptive;
                    return false;
                }
            }

            private bool IsPrintGuide
            {
                get
                {
                    if (Guide != null)
                        return Guide.IsPrint;
                    return false;
                }
            }

            /// <summary>
            /// The preview, having no guide, applies to every view.
            /// </summary>
            private bool AppliesToCurrentView
            {
                get
                {
                    if (Guide == null)
                        return true;
                    return Guide.AppliesTo(m_layer.AdaptiveViewSet, m_layer.View);
                }
            }

            /// <summary>
            /// Boundary zones ignore base visibility and view matching: print boundaries follow
            /// ShowPrintGuides and the others ShowAdaptiveGuides; regular zones also need base
            /// visibility, a matching view and their category toggle.
            /// </summary>
            public override bool Visible
            {
                get
                {
                    if (IsBoundary)
                    {
                        if (m_layer.IsPrintBoundaryGuide(Guide))
                            return m_layer.Editor.ShowPrintGuides;
                        return m_layer.Editor.ShowAdaptiveGuides;
                    }

                    if (!base.Visible || !AppliesToCurrentView)
                        return false;

                    if (IsGlobalGuide)
                        return m_layer.Editor.ShowGlobalGuides;
                    return m_layer.Editor.ShowPageGuides;
                }
                set
                {
                    base.Visible = value;
                }
            }

            protected override ScalingMode Scaling
            {
                get
                {
                    return ScalingMode.FixedUpperLeft;
                }
            }

            /// <summary>
            /// A selected zone always gets the top draw order and selected color; otherwise the
            /// category style is reapplied.
            /// </summary>
            public void UpdateColor()
            {
                if (IsSelected)
                {
                    DrawOrder = SelectedGuideOrder;
                    Color = GuideSettings.SelectedGuideColor;
                    return;
                }
                ApplyGuideStyle();
            }

            public override int ZOrder
            {
                get
                {
                    return (DrawOrder - DrawOrderBase) * base.ZOrder;
                }
            }

            public override void Render(IRenderContext graphics)
            {
                // Vertical adaptive guides are never drawn, though they can still exist as zones.
                if (IsAdaptiveGuide && Orientation.IsVertical())
                    return;

                AxRect bounds = GetBounds(graphics);
                using (graphics.PushOffset(default(AxPoint)))
                {
                    AxPen pen = new AxPen(Color, 1d);
                    // Adaptive guides are dashed and all others solid; the line lies along the
                    // left edge of vertical bounds or the top edge of horizontal ones.
                    if (IsAdaptiveGuide)
                        pen.SetLineStyle(LineStyle.MediumDash);

                    if (Orientation.IsVertical())
                        graphics.DrawLine(pen, bounds.X, bounds.Y, bounds.X, bounds.Bottom);
                    else
                        graphics.DrawLine(pen, bounds.X, bounds.Y, bounds.Right, bounds.Y);
                }
            }

            public Orientation Orientation
            {
                get
                {
                    return m_orientation;
                }
                set
                {
                    m_orientation = value;
                }
            }

            public double Value
            {
                get
                {
                    return m_value;
                }
                // Every value change recomputes the bounds, which also invalidates the ruler.
                set
                {
                    m_value = value;
                    UpdateBounds();
                }
            }

            public override void Invalidate()
            {
                base.Invalidate();
                InvalidateRuler();
            }

            /// <summary>
            /// A vertical guide marks a position on the horizontal ruler and a horizontal guide on
            /// the vertical ruler.
            /// </summary>
            private void InvalidateRuler()
            {
                if (Orientation.IsVertical())
                    Editor.HorizontalRuler.Invalidate(false, false);
                else
                    Editor.VerticalRuler.Invalidate(false, false);
            }

            public bool IsPreview
            {
                get
                {
                    return Guide == null;
                }
            }

            /// <summary>
            /// Unlike IsLocked, this ignores the guide's own Locked flag, so a locked guide still
            /// receives clicks and the context menu but cannot move.
            /// </summary>
            private bool IsFixed
            {
                get
                {
                    if (IsBoundary)
                        return true;
                    if (IsPreview)
                        return false;
                    return m_layer.Editor.LockGuides;
                }
            }

            public bool IsLocked
            {
                get
                {
                    if (IsBoundary)
                        return true;
                    if (IsPreview)
                        return false;
                    if (m_layer.Editor.LockGuides)
                        return true;
                    return Guide.Locked;
                }
            }

            /// <summary>
            /// Fixed zones keep the base cursor, locked ones show the lock cursor, and the rest
            /// choose a cursor by orientation.
            /// </summary>
            public override AxCursor Cursor
            {
                get
                {
                    if (IsFixed)
                        return base.Cursor;
                    if (IsLocked)
                        return AxCursor.Lock;
                    if (Orientation.IsHorizontal())
                        return AxCursor.hc9u();
                    return AxCursor.jc93();
                }
                set
                {
                    base.Cursor = value;
                }
            }

            public override MovementFreedom MovementFreedom
            {
                get
                {
                    if (IsFixed || IsLocked)
                        return MovementFreedom.None;
                    return base.MovementFreedom;
                }
            }

            public bool IsSelected
            {
                get
                {
                    // Linear search of the layer's selection list on every call.
                    return m_layer.m_selectedZones.Contains(this);
                }
            }

            public bool IsDragging
            {
                get
                {
                    return m_isDragging;
                }
                set
                {
                    m_isDragging = value;
                    s_anyDragging = m_isDragging;
                    Invalidate();
                }
            }

            public static bool IsMovingGuide
            {
                get
                {
                    // True while some zone is dragging and the layer is not in drag-to-delete
                    // mode.
                    if (s_anyDragging)
                        return !GuideSet.s_dragging;
                    return false;
                }
            }

            /// <summary>
            /// Example: a vertical global guide with Value 200 and a diagram origin X of 40 gets a
            /// 3-wide strip at x 160, spanning the canvas height from CanvasOrigin.Y.
            /// </summary>
            internal void UpdateBounds()
            {
                double position = LocalValue;
                AxRect bounds;
                if (Orientation.IsVertical())
                    bounds = new AxRect(position, DiagramEditor.CanvasOrigin.Y, 3d, DiagramEditor.CanvasSize.Height);
                else
                    bounds = new AxRect(DiagramEditor.CanvasOrigin.X, position, DiagramEditor.CanvasSize.Width, 3d);
                SetBounds(bounds);
                InvalidateRuler();
            }

            public double LocalValue
            {
                get
                {
                    return Value - Offset;
                }
            }

            /// <summary>
            /// Page guides use raw values; global, adaptive and print guides are shifted by the
            /// diagram origin on their axis, or by 0 when no diagram is set.
            /// </summary>
            private double Offset
            {
                get
                {
                    if (!IsGlobalGuide && !IsAdaptiveGuide && !IsPrintGuide)
                        return 0d;

                    AxDiagram diagram = m_layer.m_diagram;
                    if (diagram == null)
                        return 0d;

                    AxPoint origin = diagram.Origin;
                    return Orientation.IsVertical() ? origin.X : origin.Y;
                }
            }

            /// <summary>
            /// Fixed zones decline the press; unlocked zones show the tooltip, and each press
            /// clears any leftover drag-to-delete state.
            /// </summary>
            public override bool MouseDown(AxPoint location)
            {
                if (IsFixed)
                    return false;

                if (!IsLocked)
                {
                    UpdateTooltipText();
                    m_layer.Tooltip.MoveTo(location);
                    m_layer.Tooltip.Visible = true;
                }

                SelectOnClick();
                m_layer.DragToDelete = false;
                return true;
            }

            public override bool MouseClick(AxMouseButtons buttons = AxMouseButtons.Left)
            {
                // A right-click selects the zone first so the context menu acts on it; fixed zones
                // decline right-clicks without calling the base.
                if (buttons.IsRight())
                {
                    if (IsFixed)
                        return false;
                    SelectOnClick();
                }
                return base.MouseClick(buttons);
            }

            /// <summary>
            /// An already selected zone keeps the whole selection so several guides can be dragged
            /// together; boundary zones are never selected, Ctrl or Shift adds, and a plain click
            /// replaces.
            /// </summary>
            private void SelectOnClick()
            {
                if (IsSelected)
                    return;
                if (IsBoundary)
                    return;

                if (ModifierKeyState.IsControl(App.Instance.ModifierKeys) || ModifierKeyState.IsShift(App.Instance.ModifierKeys))
                {
                    if (!IsSelected)
                        m_layer.AddToSelection(new List<GuideZone> { this });
                    else
                        m_layer.Deselect(this);
                }
                else
                {
                    m_layer.SetSelection(new List<GuideZone> { this });
                }
            }

            public override bool MouseUp()
            {
                // Fixed zones decline the release; for others the tooltip is hidden and the
                // release is consumed.
                if (IsFixed)
                    return false;

                m_layer.Tooltip.Visible = false;
                return true;
            }

            /// <summary>
            /// Zone values change only for display here; guides change when Moved commits them.
            /// Each selected, unlocked zone of the same orientation moves from its guide's stored
            /// value, so the deltas act as totals since the drag began. Example: vertical guides at
            /// 100 and 250 with dx 12.8 move to 112 and 262.
            /// </summary>
            public override void Drag(double dx, double dy, AxPoint location)
            {
                if (IsLocked)
                    return;

                IsDragging = true;
                if (!IsPreview)
                {
                    foreach (GuideZone zone in m_layer.m_selectedZones.Where(IsMovableAlongside))
                    {
                        int start = zone.Guide.Value;
                        int delta = zone.Orientation.IsVertical() ? (int)dx : (int)dy;
                        zone.Value = start + delta;
                    }
                }
                else
                {
                    // Example: for a vertical preview at mouse X 120.6, Value is 120 without Ctrl,
                    // or 160 with Ctrl and a diagram origin X of 40, so LocalValue stays at 120.
                    double position = Orientation.IsVertical() ? location.X : location.Y;
                    Value = (int)position + Offset;
                }

                base.Drag(dx, dy, location);
                UpdateTooltipText();
                m_layer.Tooltip.MoveTo(location);
            }

            public override void Moved(double dx, double dy)
            {
                // A locked zone returns before IsDragging is cleared or the tooltip hidden.
                if (IsLocked)
                    return;

                IsDragging = false;
                m_layer.Tooltip.Visible = false;

                // A preview creates a new guide, a drag outside the visible bounds deletes the
                // selected guides, and any other drag commits the moved selection.
                if (IsPreview)
                    m_layer.CreateGuide(ModifierKeyState.IsControl(App.Instance.ModifierKeys), Orientation, Value);
                else if (!m_layer.DragToDelete)
                    m_layer.MoveSelectedGuides();
                else
                    m_layer.DeleteSelectedGuides();

                base.Moved(dx, dy);
            }

            /// <summary>
            /// Fills a string-table format with an axis label chosen by orientation and the zone's
            /// unrounded Value.
            /// </summary>
            public void UpdateTooltipText()
            {
                GuidePositionTooltip tooltip = m_layer.Tooltip;
                string format = StringTable.Get(31526);
                string axis;
                if (!Orientation.IsHorizontal())
                    axis = StringTable.Get(80828);
                else
                    axis = StringTable.Get(80834);
                tooltip.Text = string.Format(format, axis, Value);
            }

            public override AxContextMenu ContextMenu
            {
                get
                {
                    // Fixed zones have no menu; otherwise the lock item and delete item are
                    // updated from the current selection each time the menu is requested.
                    if (IsFixed)
                        return null;

                    // All is true for an empty selection, so the lock item is then checked and
                    // delete disabled.
                    bool allLocked = m_layer.m_selectedZones.All(zone => zone.Guide.Locked);
                    m_layer.m_lockMenuItem.Info.SetValue(allLocked);
                    m_layer.m_deleteMenuItem.SetEnabled(!allLocked);
                    return base.ContextMenu;
                }
                set
                {
                    base.ContextMenu = value;
                }
            }

            /// <summary>
            /// Used by Drag so that only unlocked zones with the dragged zone's orientation move
            /// with it.
            /// </summary>
            private bool IsMovableAlongside(GuideZone zone)
            {
                if (zone.IsLocked)
                    return false;
                return zone.Orientation == Orientation;
            }
        }

        /// <summary>
        /// Overlay box near the mouse showing the dragged guide's position; GuideZone and the layer
        /// set its text, placement and visibility.
        /// </summary>
        public class GuidePositionTooltip : OverlayShape
        {
            private readonly GuideSet m_layer;
            private string m_text;

            public GuidePositionTooltip(GuideSet layer) : base(layer)
            {
                m_layer = layer;
                Text = "";
                DrawOrder = 12288;
                Visible = false;
            }

            public override int ZOrder
            {
                get
                {
                    return 1;
                }
            }

            public string Text
            {
                get
                {
                    return m_text;
                }
                set
                {
                    m_text = value;
                }
            }

            public void MoveTo(AxPoint location)
            {
                AxRect size = new AxRect(0d, 0d, 50d, 20d);
                AxRect offset = new AxRect(0d, 0d, 15d, 5d);
                AxRect bounds = m_layer.Editor.ToDocument(size);
                AxRect documentOffset = m_layer.Editor.ToDocument(offset);
                bounds = new AxRect(location.X + documentOffset.Width, location.Y + documentOffset.Height, bounds.Width, bounds.Height);
                SetBounds(bounds);
            }

            protected override void Render(IRenderContext graphics, AxRect bounds)
            {
                AxBoxShape box = new AxBoxShape(new AxThickness?(new AxThickness(1d)), BoxModel.BorderBox);
                box.SetBounds((AxBoxBounds)bounds);
                // The background uses the theme tooltip color at alpha 230 out of 255, with a
                // 1-unit theme border.
                graphics.Fill(new AxSolidBrush(AxColor.FromArgb(230, Theme.Current.TooltipBackgroundColor)), box);
                graphics.Stroke(Theme.Current.ToolTipBorder.ToPen(1d), box);

                // Text is inset by 2 on the left and 3 on top, narrowed by 4 in each direction,
                // centered horizontally and drawn at size 9 in the default font family.
                AxRect textBounds = new AxRect(bounds.X + 2d, bounds.Y + 3d, bounds.Width - 4d, bounds.Height - 4d);
                AxTextFormat format = AxTextFormat.Default;
                format.HorizontalAlignment = AxStringAlignment.Center;
                graphics.DrawString(Text, new AxFont(App.Instance.Fonts.DefaultFamily, 9d), Theme.Current.TooltipTextColor.mnQn(), textBounds, format);
            }
        }
    }
}
