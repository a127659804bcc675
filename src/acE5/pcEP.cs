/*
 * Keeps one draggable hot-zone overlay for each diagram object that either owns an instance in the
 * viewport's diagram or is marked to show as a placeholder in the active diagram. The manager
 * subscribes to the diagram's ObjectsChanged and StructureChanged events and to the widgets'
 * MessageSent event, and each of these leads to UpdateOverlays. That method removes overlays that
 * no longer qualify, adds the missing ones and repositions every overlay. The overlays dictionary
 * and the base HotZones collection are kept in step by AddWidget and RemoveOverlay. Each overlay
 * follows its object's property and bounds changes and writes drags back through SetObjectBounds.
 */
using IDiagramObject = global::Gxd9.MxdE;
namespace acE5;

using System;
using System.Collections.Generic;
using System.Linq;

using Quaratia;
using Quaratia.Features;
using Quaratia.Messaging;
using Quaratia.Platform;
using Quaratia.Utilities;
using Quaratia.Diagramming;
using Quaratia.Updates;
using Quaratia.Features.Styles;
using Quaratia.Translation;
using Quaratia.Features.Interactions;
using Quaratia.Conditions;
using Quaratia.Utilities.Object;
using Quaratia.Diagramming.State;
using Newtonsoft.Json;
using Quaratia.Diagramming.Model;
using Quaratia.Features.Fonts.Scope3;
using Quaratia.Features.Variables.V2;
using Quaratia.Features.Variables;
using Quaratia.Diagramming.Communication;
using Quaratia.Diagramming.Widgets.Repeater;
using Quaratia.Features.Forms;
using Quaratia.Diagramming.Widgets.Dynamic;
using Quaratia.Diagramming.Data;
using Quaratia.Utilities.Event;
using Quaratia.Authoring.Widgets;

        public class MasterOverlayManager : ViewportWidget
        {
            IWidgets widgets;
            /// <summary>
            /// Maps each diagram object to its overlay, so an object gets at most one overlay;
            /// every entry is also registered as a hot zone.
            /// </summary>
            readonly Dictionary<IDiagramObject, MasterOverlay> overlays;
            DiagramModel subscribedDiagram;

            /// <summary>
            /// Lazy view over the base hot zones, so loops that remove overlays snapshot it with
            /// ToList first.
            /// </summary>
            private IEnumerable<MasterOverlay> Overlays => HotZones.OfType<MasterOverlay>();
            public MasterOverlayManager(PageModel page) : base(page, true)
            {
                overlays = new Dictionary<IDiagramObject, MasterOverlay>();
            }

            public IWidgets Widgets
            {
                // The old source is unhooked before the new one is hooked, so reassigning the same
                // instance leaves exactly one subscription; assigning null just detaches.
                set
                {
                    if (widgets != null)
                    {
                        widgets.MessageSent -= Widgets_MessageSent;
                    }

                    widgets = value;

                    if (widgets != null)
                    {
                        widgets.MessageSent += Widgets_MessageSent;
                    }
                }
            }

            private void Widgets_MessageSent(object sender, EventArgs e)
            {
                UpdateOverlays();

                foreach (var mo in Overlays)
                {
                    mo.Refresh();
                }
            }

            /// <summary>
            /// Call this when the viewport's Diagram changes: overlays and handlers tied to the
            /// previous diagram are torn down first, and a null Diagram leaves no overlays and no
            /// subscriptions.
            /// </summary>
            public void AttachToDiagram()
            {
                if (subscribedDiagram != null)
                {
                    foreach (MasterOverlay mo in Overlays.ToList())
                    {
                        RemoveOverlay(mo);
                    }

                    subscribedDiagram.ObjectsChanged -= Diagram_Changed;
                    subscribedDiagram.StructureChanged -= Diagram_Changed;
                }

                subscribedDiagram = Diagram;

                if (subscribedDiagram != null)
                {
                    UpdateOverlays();
                    subscribedDiagram.ObjectsChanged += Diagram_Changed;
                    subscribedDiagram.StructureChanged += Diagram_Changed;
                }
            }

            private void AddWidget(IDiagramObject newWidget)
            {
                // Skips objects that already have an overlay; Update(false) positions the new
                // overlay without refreshing it.
                if (!overlays.ContainsKey(newWidget))
                {
                    MasterOverlay mo = new MasterOverlay(this, newWidget);
                    AddHotZone(mo);
                    mo.Update(false);
                    overlays[newWidget] = mo;
                }
            }

            private void Diagram_Changed(object sender, EventArgs e) => UpdateOverlays();

            public void UpdateOverlays()
            {
                // With no active diagram the method returns early and existing overlays stay as
                // they are, unlike the disabled case below, which clears them all.
                var diagram = Editor.GetActiveDiagram();
                if (diagram == null)
                {
                    return;
                }

                if (!Editor.OverlaysEnabled())
                {
                    foreach (var mo in Overlays.ToList())
                    {
                        RemoveOverlay(mo);
                    }

                    return;
                }

                // Candidates are instance owners in the viewport's diagram plus flattened objects
                // of the active diagram shown as placeholders; the HashSet merges duplicates, so a
                // guid found in both lists yields one overlay.
                var activeWidgetGuids = Diagram.GetInstances().Select(w => w.OwnerId);
                var linkableWidgets = diagram.DiagramObjects.Flatten().Where(dw => dw.ShowAsPlaceholders()).ToList();
                var overlayGuids = activeWidgetGuids.Concat(linkableWidgets.Select(dw => dw.GetGuid())).ToHashSet();

                // Keys are copied because RemoveOverlay mutates the dictionary; an overlay goes
                // when its guid is no longer a candidate or its object's VCau() is not the active
                // diagram.
                foreach (var dw in overlays.Keys.ToList())
                {
                    if (!overlayGuids.Contains(dw.UniqueIdentifier) || dw.VCau() != diagram)
                    {
                        RemoveOverlay(dw);
                    }
                }

                // Deferred query, so each Contains call reads the dictionary as it is then,
                // including objects added earlier in the loop below.
                var currentOverlayGuids = overlays.Keys.Select(dw => dw.UniqueIdentifier);

                foreach (var guid in overlayGuids)
                {
                    if (currentOverlayGuids.Contains(guid))
                    {
                        continue;
                    }

                    // A guid that cannot be resolved, or that resolves to an object from another
                    // diagram, gets no overlay.
                    IDiagramObject dw = diagram.DiagramObjects.FindByGuid(guid, true, false, true);
                    if (dw != null && dw.VCau() == diagram)
                    {
                        AddWidget(dw);
                    }
                }

                // Final pass refreshes and repositions every overlay, including the ones just
                // added.
                foreach (var mo in Overlays.ToList())
                {
                    mo.Update(true);
                }
            }

            public void RefreshOverlay(IDiagramObject newWidget)
            {
                if (overlays.TryGetValue(newWidget, out MasterOverlay mo))
                {
                    mo.Update(true);
                }
            }

            /// <summary>
            /// Uses the indexer, so the object must already have an overlay; the caller above
            /// passes only keys taken from the dictionary.
            /// </summary>
            private void RemoveOverlay(IDiagramObject removedWidget)
            {
                RemoveOverlay(overlays[removedWidget]);
            }

            /// <summary>
            /// Hides the overlay, unregisters it as a hot zone and drops its map entry, in that
            /// order.
            /// </summary>
            private void RemoveOverlay(MasterOverlay mo)
            {
                mo.Visible = false;
                RemoveHotZone(mo);
                overlays.Remove(mo.DiagramObject);
            }

            public MasterOverlay GetOverlay(IDiagramObject dq)
            {
                // Returns null when the object has no overlay.
                _ = overlays.TryGetValue(dq, out MasterOverlay mo);
                return mo;
            }
        }

        public class MasterOverlay : HotZone
        {
            private readonly MasterOverlayManager manager;
            private IDiagramObject diagramObject;

            public IDiagramObject DiagramObject
            {
                get => diagramObject;
                set => diagramObject = value;
            }
            public MasterOverlay(MasterOverlayManager overlayManager, IDiagramObject newWidget) : base(overlayManager)
            {
                manager = overlayManager;
                DiagramObject = newWidget;

                DiagramObject.PropertyChanged += DiagramObject_Changed;
                DiagramObject.BoundsChanged += DiagramObject_Changed;

                // Only objects whose parent is the diagram itself can be dragged; nested objects
                // get a fixed overlay.
                if (!(DiagramObject.GetParent() is DiagramModel))
                {
                    FixedFreedom = MovementFreedom.None;
                }
                else
                {
                    FixedFreedom = MovementFreedom.Free;
                }

                HandleSize = 16;
            }

            private void DiagramObject_Changed(object sender, EventArgs e)
            {
                Update(false);
            }

            public override int ZIndex => 0;

            public override bool Visible
            {
                get
                {
                    // Overlays are hidden whenever the editor disables them, whatever the object's
                    // own visibility.
                    if (!Editor.OverlaysEnabled())
                    {
                        return false;
                    }

                    return DiagramObject.IsVisible();
                }
            }

            protected override ScalingMode ScalingMode => ScalingMode.FixedUpperLeft;


            public override void MoveTo(BoundingRectangle destination)
            {
                // Writes a drag back to the model, passing the reciprocal of the zoom so the model
                // side can undo the scaling applied in Update.
                manager.Diagram.SetObjectBounds(DiagramObject, destination, false, false, true, 1.0 / Editor.GetZoom());
            }

            internal void Update(bool refresh = false)
            {
                if (refresh)
                {
                    Refresh();
                }

                // The overlay mirrors the object's bounds scaled by one over the zoom, a factor of
                // 0.5 at zoom 2.
                Position = DiagramObject.GetBounds().Scale(1.0 / Editor.GetZoom());
            }

            public override void MoveBy(double offsetX, double offsetY, ResizeDirections resize)
            {
                // Dragging selects the object first unless it is locked; the move itself is still
                // passed to the base class.
                if (!DiagramObject.IsLocked)
                {
                    Editor.Select(DiagramObject);
                }

                base.MoveBy(offsetX, offsetY, resize);
            }
        }
