/*
 * Keeps an editor's view of its diagram in step with the document and the selection, and places
 * pasted content. r8E gives placement helpers: a paste offset that steps and then wraps, markup
 * text pasted by writing it to a temporary file and importing that file, and bounds that are
 * either offset from a given point or centred in the viewport. n84 is a base that hands subclasses
 * the editor's client, registry, diagrams and selection, reading them from the editor on every
 * access. X8P hooks every object in a container tree, including layers' children, dynamic panel
 * state diagrams and repeater base diagrams. It reacts to selection by forcing objects visible.
 * Bounds and appearance changes made during a command batch are queued until FlushPendingUpdates
 * runs; outside a batch they are applied at once.
 */
using System;
using System.Collections.Generic;
using System.IO;

using Quaratia.Constants;
using Quaratia.DocumentModel;
using Quaratia.DocumentModel.Objects;
using SizeD = global::Geometry.Size2D;
using RectangleD = global::Geometry.Rect;
using PanelState = global::Quaratia.Diagram.Interface.PanelState;
using PanelDiagram = global::yYd.cYx;
using Quaratia.Platform;

namespace sQP
{
	public partial class HQ4 : IServiceConsumer
	{
    internal partial class r8E : n84
    {
      /// <summary>
      /// Runs once before r8E is first used and fills YODZ with seven property names: location,
      /// size, button size, visible, placed, rotation and text rotation.
      /// </summary>
      static r8E()
      {
        YODZ = new PName[] { PName.LOCATION, PName.SIZE, PName.BUTTON_SIZE, PName.VISIBLE, PName.PLACED, PName.ROTATION, PName.TEXT_ROTATION };
      }

      /// <summary>
      /// Moves the stored paste point dODK and wraps it once it drifts too far. For example, if the
      /// point after the shift is (250, 250), width = 250 − 250 + 20 = 20 and step = 5. Since 250 −
      /// 5 = 245 &gt; 200, the point is reset to (25, 5).
      /// </summary>
      private void ShiftPasteLocation()
      {
        dODK = dODK + 10d;
        double width = dODK.X - dODK.Y + 20d;
        double step = width / 4d;
        if (dODK.Y - step > 200d)
        {
          dODK = new DoublePoint(width + step, step);
        }
      }

      /// <summary>
      /// Treats text as markup only if it contains one marker string and, once trimmed, ends with
      /// another. Returns true only when such text was written out and the import then succeeded;
      /// null text throws.
      /// </summary>
      private bool TryPasteMarkupText(string text, DoublePoint? location)
      {
        if (text.Contains(EncryptedStrings.Get(208658)) && text.Trim().EndsWith(EncryptedStrings.Get(208670)))
        {
          // The folder must exist before StreamWriter opens a file in it, or the constructor
          // throws.
          TempFolder.Ensure();
          string path = Path.Combine(TempFolder.GetPath(), EncryptedStrings.Get(208686));
          // StreamWriter(string) creates or overwrites the fixed-name file. The using block
          // flushes and closes it before the import reads it back.
          using (StreamWriter writer = new StreamWriter(path))
          {
            writer.Write(text);
          }
          if (ImportFiles(SeqUtil.Singleton(path), location, true))
          {
            return true;
          }
        }
        return false;
      }

      /// <summary>
      /// With a location, the rectangle starts at that point shifted by 10 × offset on both axes;
      /// offset 3 gives +30, +30, and offset 0 uses the point as is. Without a location, the size
      /// is centred in the current viewport.
      /// </summary>
      private RectangleD GetPlacementBounds(DoublePoint? location, int offset, SizeD size)
      {
        if (location.HasValue)
        {
          return new RectangleD(location.Value + new DoublePoint(10 * offset, 10 * offset), size);
        }
        return Geometry.Center(size, GetViewportBounds());
      }
    }

    /// <summary>
    /// Each property forwards to the editor on every read, so subclasses always see the editor's
    /// current diagram and selection, never a snapshot.
    /// </summary>
    internal abstract class n84
    {
      private readonly HQ4 editor;

      protected n84(HQ4 editor)
      {
        this.editor = editor;
      }

      protected HQ4 Editor
      {
        get { return editor; }
      }

      protected DocumentClient Client
      {
        get { return Editor.Client; }
      }

      protected ObjectRegistry ObjectRegistry
      {
        get { return Editor.ObjectRegistry; }
      }

      protected PageDiagram Diagram
      {
        get { return Editor.Diagram; }
      }

      protected PageDiagram RootDiagram
      {
        get { return Editor.RootDiagram; }
      }

      protected IEnumerable<DrawingObject> DiagramObjects
      {
        get { return Diagram.DiagramObjects; }
      }

      protected ObjectSelection Selection
      {
        get { return Editor.Selection; }
      }
    }

    private partial class X8P : n84
    {
      /// <summary>
      /// Collects objects whose appearance changed inside a command batch. Being a list, it can
      /// hold the same object more than once until FlushPendingUpdates clears it.
      /// </summary>
      private readonly List<DrawingObject> deferredObjects;

      /// <summary>
      /// Selection is read through the editor, so the editor's selection must exist before X8P is
      /// constructed.
      /// </summary>
      public X8P(HQ4 editor) : base(editor)
      {
        deferredObjects = new List<DrawingObject>();
        Selection.ItemAdded += new EventHandler<ItemEventArgs<DrawingObject>>(OnObjectSelected);
        Selection.ItemRemoved += new EventHandler<ItemEventArgs<DrawingObject>>(OnObjectDeselected);
        Selection.ItemsRemoved += new EventHandler<ItemsEventArgs<DrawingObject>>(OnObjectsDeselected);
      }

      private void OnObjectSelected(object sender, ItemEventArgs<DrawingObject> e)
      {
        DoSelectionModify(true, new DrawingObject[] { e.Value });
      }

      private void OnObjectDeselected(object sender, ItemEventArgs<DrawingObject> e)
      {
        DoSelectionModify(false, new DrawingObject[] { e.Value });
      }

      private void OnObjectsDeselected(object sender, ItemsEventArgs<DrawingObject> e)
      {
        // A bulk removal with no items changes nothing and is skipped.
        if (!e.IsEmpty())
        {
          DoSelectionModify(false, SeqUtil.ToArray(e.Items));
        }
      }

      /// <summary>
      /// pin is true for selection and false for deselection. For a layer, only its nested children
      /// are checked for changes: each child is forced visible only if it is also visible in the
      /// editor. On deselection, if panel states are not locked, a panel not in all-states mode
      /// that shows a state other than index 0 is reset to state 0. The OrderedSet keeps each
      /// changed object once, in order, and DGV9 is called only if something changed.
      /// </summary>
      private void DoSelectionModify(bool pin, params DrawingObject[] objs)
      {
        OrderedSet<DrawingObject> changed = new OrderedSet<DrawingObject>();
        for (int i = 0; i < objs.Length; i++)
        {
          DrawingObject o = objs[i];
          o.ForceVisible = pin;
          Layer layer = o as Layer;
          if (layer != null)
          {
            foreach (DrawingObject child in layer.GetNestedObjects(false))
            {
              child.ForceVisible = pin && child.IsVisibleInEditor;
              if (child.ForcedVisibility.Update(pin))
              {
                changed.Add(child);
              }
            }
          }
          else if (o.ForcedVisibility.Update(pin))
          {
            changed.Add(o);
          }
          if (!pin && !Editor.IsPanelStateLocked())
          {
            DynamicPanel panel = o as DynamicPanel;
            if (panel != null && !panel.InAllStatesMode && panel.CurrentPanelIndex != 0)
            {
              DynamicPanelHelper.SetPanelState(panel, 0, false);
              changed.Add(panel);
            }
          }
        }
        if (SeqUtil.Any(changed))
        {
          Editor.DGV9(changed, null);
        }
      }

      /// <summary>
      /// Subscribes to the container's collection events first and then attaches each existing
      /// object, which recurses into nested containers. Attaching the same container twice would
      /// subscribe every handler twice.
      /// </summary>
      internal void AttachContainer(IDiagramObjectContainer container)
      {
        container.DiagramObjects.ItemAdded += new EventHandler<ItemEventArgs<DrawingObject>>(OnDiagramObjectAdded);
        container.DiagramObjects.ItemRemoved += new EventHandler<ItemEventArgs<DrawingObject>>(OnDiagramObjectRemoved);
        container.DiagramObjects.ItemsChanged += new EventHandler<ItemsEventArgs<DrawingObject>>(OnDiagramObjectsChanged);
        foreach (DrawingObject obj in container.DiagramObjects)
        {
          AttachObject(obj);
        }
      }

      /// <summary>
      /// Removing with a new delegate works because delegates compare equal by target and method.
      /// keepSelection is passed to every object in the container.
      /// </summary>
      internal void DetachContainer(IDiagramObjectContainer container, bool keepSelection)
      {
        container.DiagramObjects.ItemAdded -= new EventHandler<ItemEventArgs<DrawingObject>>(OnDiagramObjectAdded);
        container.DiagramObjects.ItemRemoved -= new EventHandler<ItemEventArgs<DrawingObject>>(OnDiagramObjectRemoved);
        container.DiagramObjects.ItemsChanged -= new EventHandler<ItemsEventArgs<DrawingObject>>(OnDiagramObjectsChanged);
        foreach (DrawingObject obj in container.DiagramObjects)
        {
          DetachObject(obj, keepSelection);
        }
      }

      /// <summary>
      /// Hooks bounds and appearance events and then recurses into nested containers, every panel
      /// state diagram and a repeater's base diagram. Only objects whose parent container is a
      /// PageDiagram are registered.
      /// </summary>
      private void AttachObject(DrawingObject obj)
      {
        obj.BoundsChanged += new EventHandler<ItemsEventArgs<RectangleD>>(OnObjectBoundsChanged);
        obj.AppearanceChanged += new EventHandler(OnObjectAppearanceChanged);
        IDiagramObjectContainer container = obj as IDiagramObjectContainer;
        if (container != null)
        {
          AttachContainer(container);
        }
        DynamicPanel panel = obj as DynamicPanel;
        if (panel != null)
        {
          panel.PanelStateAdded += new EventHandler<PanelStatesEventArgs>(OnPanelStateAdded);
          panel.PanelStatesRemoved += new EventHandler<PanelStatesEventArgs>(OnPanelStatesRemoved);
          foreach (PanelDiagram panelDiagram in panel.PanelDiagrams)
          {
            AttachContainer(panelDiagram);
          }
        }
        Repeater repeater = obj as Repeater;
        if (repeater != null)
        {
          AttachContainer(repeater.BaseDiagram);
        }
        if (obj.ParentContainer is PageDiagram)
        {
          ObjectRegistry.Register(obj);
        }
      }

      /// <summary>
      /// Each removed state's diagram is fully detached, so its objects are deselected and
      /// unregistered.
      /// </summary>
      private void OnPanelStatesRemoved(object sender, PanelStatesEventArgs e)
      {
        foreach (PanelState state in e.PanelStates)
        {
          DetachContainer(state.Diagram, false);
        }
      }

      /// <summary>
      /// New panel states get their diagrams hooked, so objects inside them are tracked like the
      /// rest.
      /// </summary>
      private void OnPanelStateAdded(object sender, PanelStatesEventArgs e)
      {
        foreach (PanelState state in e.PanelStates)
        {
          AttachContainer(state.Diagram);
        }
      }

      /// <summary>
      /// Nested containers are detached with keepSelection true, so their objects stay selected and
      /// registered. Panel and repeater diagrams pass false and are cleared fully. Removing an
      /// object while the connector or pen tool is active switches back to the default tool.
      /// </summary>
      private void DetachObject(DrawingObject obj, bool keepSelection = false)
      {
        IDiagramObjectContainer container = obj as IDiagramObjectContainer;
        if (container != null)
        {
          DetachContainer(container, true);
        }
        if (!keepSelection)
        {
          if (Selection.Contains(obj))
          {
            Editor.XGvE(obj, false);
          }
          ObjectRegistry.Unregister(obj);
          if (Editor.CurrentTool == Editor.Tools.ConnectorTool || Editor.CurrentTool == Editor.Tools.PenTool)
          {
            Editor.SelectDefaultTool();
          }
        }
        obj.BoundsChanged -= new EventHandler<ItemsEventArgs<RectangleD>>(OnObjectBoundsChanged);
        obj.AppearanceChanged -= new EventHandler(OnObjectAppearanceChanged);
        DynamicPanel panel = obj as DynamicPanel;
        if (panel != null)
        {
          panel.PanelStateAdded -= new EventHandler<PanelStatesEventArgs>(OnPanelStateAdded);
          panel.PanelStatesRemoved -= new EventHandler<PanelStatesEventArgs>(OnPanelStatesRemoved);
          foreach (PanelDiagram panelDiagram in panel.PanelDiagrams)
          {
            DetachContainer(panelDiagram, false);
          }
          // Because of this return, repeater handling applies only to objects that are not dynamic
          // panels.
          return;
        }
        Repeater repeater = obj as Repeater;
        if (repeater != null)
        {
          DetachContainer(repeater.BaseDiagram, false);
        }
      }

      /// <summary>
      /// Bulk changes only mark the diagram as changed; items are neither attached nor detached
      /// here.
      /// </summary>
      private void OnDiagramObjectsChanged(object sender, ItemsEventArgs<DrawingObject> e)
      {
        Editor.MarkDiagramChanged(true);
      }

      private void OnDiagramObjectAdded(object sender, ItemEventArgs<DrawingObject> e)
      {
        DrawingObject obj = e.Value;
        AttachObject(obj);
        Editor.MarkDiagramChanged(true);
      }

      private void OnDiagramObjectRemoved(object sender, ItemEventArgs<DrawingObject> e)
      {
        DrawingObject obj = e.Value;
        DetachObject(obj, false);
        Editor.ObjectRegistry.Unregister(obj);
        Editor.MarkDiagramChanged(true);
      }

      /// <summary>
      /// Both pending lists live on the editor and are shared with it. Each bounds event adds all
      /// its rectangles, so the bounds list can be longer than the object set.
      /// </summary>
      private OrderedSet<DrawingObject> PendingMovedObjects
      {
        get { return Editor.pendingMovedObjects; }
      }

      private List<RectangleD> PendingMovedBounds
      {
        get { return Editor.pendingMovedBounds; }
      }

      /// <summary>
      /// Events are ignored while the editor suppresses them. Inside a batch, the object and its
      /// rectangles are queued; otherwise they are refreshed and invalidated at once. The sender
      /// must be a DrawingObject, or the cast throws.
      /// </summary>
      private void OnObjectBoundsChanged(object sender, ItemsEventArgs<RectangleD> e)
      {
        if (Editor.SuppressBoundsEvents)
        {
          return;
        }
        DrawingObject obj = (DrawingObject) sender;
        if (Client.IsInCommandBatch)
        {
          PendingMovedObjects.Add(obj);
          PendingMovedBounds.AddRange(e.Items);
          return;
        }
        UpdateMovedObjects(SeqUtil.SingletonList(obj), e.Items, null, true);
      }

      private void OnObjectAppearanceChanged(object sender, EventArgs e)
      {
        DrawingObject obj = (DrawingObject) sender;
        if (Client.IsInCommandBatch)
        {
          deferredObjects.Add(obj);
          return;
        }
        RefreshObjects(SeqUtil.Singleton(obj), true);
      }

      /// <summary>
      /// If any moves are pending, one update covers the moved objects and the deferred appearance
      /// objects, then all three collections are cleared. Otherwise only appearance changes are
      /// refreshed.
      /// </summary>
      public void FlushPendingUpdates(bool invalidate)
      {
        if (SeqUtil.Any(PendingMovedObjects))
        {
          UpdateMovedObjects(PendingMovedObjects, PendingMovedBounds, deferredObjects, invalidate);
          PendingMovedObjects.Clear();
          PendingMovedBounds.Clear();
          deferredObjects.Clear();
          return;
        }
        if (SeqUtil.Any(deferredObjects))
        {
          RefreshObjects(deferredObjects, invalidate);
          deferredObjects.Clear();
        }
      }

      /// <summary>
      /// Materialize lets objects be read twice, for the refresh and the selection check, without
      /// enumerating the source again. Regions and scroll bounds are updated only when invalidate
      /// is true, and the inspector only when a changed object affects the selection.
      /// </summary>
      private void UpdateMovedObjects(IEnumerable<DrawingObject> objects, IEnumerable<RectangleD> bounds, IEnumerable<DrawingObject> others = null, bool invalidate = true)
      {
        objects = SeqUtil.Materialize(objects);
        RefreshObjects(SeqUtil.Append(objects, others), invalidate);
        if (invalidate)
        {
          Editor.InvalidateRegions(SeqUtil.ToList(bounds), null);
          Editor.UpdateScrollBounds();
        }
        if (Editor.AffectsSelection(objects))
        {
          Editor.Inspector.RefreshValues();
        }
      }
    }
	}
}
