/*
 * Draws resize and rotate handles around the editor's current selection and turns handle drags
 * into geometry edits, with a small tooltip showing location and size. BoundsWidget listens to
 * editor events and rebuilds its eight SizingZone handles from the selection, deciding which to
 * show and what freedom each allows. A drag runs through one zone in order: BeginResize captures
 * the objects and their original rectangles, OnDrag calls Resize repeatedly against a shared
 * GeometryEdit, and Moved or Complete ends it and commits or finishes the edit. All zones share
 * the owner's resizingObjects list and allLocked flag, and the SizingWidget tooltip follows the
 * bounds while a drag is in progress.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Quaratia.Constants;
using Quaratia.DocumentModel.Interaction;
using Quaratia.DocumentModel.Objects;
using Quaratia.Platform;
using AxColor = global::XrKJ.WrKo;
using Rect = global::Geometry.Rect;
using Size = global::Geometry.Size2D;
using TextFormat = global::TextFormatting.TextFormat;
using AxFont = global::orKY.DrKi;
using AxMouseEventArgs = global::K7T.C7v;
using AxCursor = global::srkn.frkx;
using Theme = global::Quaratia.RP.Core.Theme;

namespace Quaratia.Core.Prototype.UIControllers.Widgets
{
  /// <summary>
  /// Adorner that owns the eight sizing handles and the location/size tooltip for the selection on
  /// a diagram page.
  /// </summary>
  public class BoundsWidget : AdornerController
  {
    /// <summary>
    /// Starts true so the handles draw and behave as locked until RefreshFromSelection finds an
    /// unlocked selection; it is reset to true whenever the handles are hidden for lack of a usable
    /// selection.
    /// </summary>
    private bool allLocked = true;
    /// <summary>
    /// One list shared by every SizingZone through their ResizingObjects property, so whichever
    /// zone is dragged fills and clears the same list.
    /// </summary>
    public readonly List<BaseObject> resizingObjects = new List<BaseObject>();
    private readonly SizingWidget sizingWidget;

    public BoundsWidget(Editor parent) : base(parent, true)
    {
      // Creates one handle per corner and edge midpoint; GetZone finds them later by Position.
      AddHotZone(new SizingZone(this, Position.TopLeft));
      AddHotZone(new SizingZone(this, Position.Top));
      AddHotZone(new SizingZone(this, Position.TopRight));
      AddHotZone(new SizingZone(this, Position.Left));
      AddHotZone(new SizingZone(this, Position.Right));
      AddHotZone(new SizingZone(this, Position.BottomLeft));
      AddHotZone(new SizingZone(this, Position.Bottom));
      AddHotZone(new SizingZone(this, Position.BottomRight));

      // The tooltip starts hidden and is shown only during hover or drag.
      var mw = new SizingWidget(this) {Visible = false};
      sizingWidget = mw;

      // The tooltip is also added as a hot zone, so HotZones holds more than sizing zones and
      // SizingZones filters it out by type.
      AddHotZone(Widget);
    }

    private IEnumerable<SizingZone> SizingZones
    {
      get
      {
        return HotZones.OfType<SizingZone>();
      }
    }

    public SizingZone GetZone(Position position)
    {
      // Returns null when no handle has that position.
      return SizingZones.FirstOrDefault(zone => zone.Position == position);
    }

    public override Editor Editor
    {
      get { return base.Editor; }
      set
      {
        // Unhooks from the previous editor before switching, so handlers are never attached twice
        // or left on an editor no longer in use.
        if (Editor != null)
        {
          Editor.EditorSelectionChanged -= OnSelectionChanged;
          Editor.ViewportPanned -= RefreshLocationAndSize;
          Client.Session.UpdateEditors.Info.EditorModeChanged -= RefreshLocationAndSize;
          Editor.TextEditingChanged -= OnTextEditingChanged;
        }

        base.Editor = value;
        if (Editor != null)
        {
          Editor.EditorSelectionChanged += OnSelectionChanged;
          Editor.ViewportPanned += RefreshLocationAndSize;
          Client.Session.UpdateEditors.Info.EditorModeChanged += RefreshLocationAndSize;
          Editor.TextEditingChanged += OnTextEditingChanged;
        }
      }
    }

    /// <summary>
    /// Hides the handles while inline text editing is active, and rebuilds them from the selection
    /// once it ends.
    /// </summary>
    private void OnTextEditingChanged(object sender, EventArgs e)
    {
      if (Editor.ActiveTextEditor == null)
      {
        RefreshLocationAndSize(sender, e);
      }
      else
      {
        SetZonesVisible(false);
      }
    }

    private void OnSelectionChanged(object sender, EventArgs e)
    {
      RefreshLocationAndSize(sender, e);
    }

    /// <summary>
    /// Hides the tooltip first, so a pan, mode change or selection change never leaves it showing
    /// stale bounds.
    /// </summary>
    private void RefreshLocationAndSize(object sender, EventArgs e)
    {
      Widget.Visible = false;
      RefreshFromSelection();
    }

    public override void Update()
    {
      RefreshFromSelection();
      base.Update();
    }

    private void LayoutZones(Quad bounds)
    {
      // Converts an 8-pixel screen square into diagram units, so handles keep the same on-screen
      // size at any zoom.
      var handle = Editor.ScreenToDiagram(new Rect(0d, 0d, 8d, 8d));
      var handleSize = handle.Width;
      var boxModel = Editor.Diagram.PageStyle.BoxModel;
      foreach (var zone in SizingZones)
      {
        zone.Layout(bounds, handleSize, boxModel);
      }
    }

    private void SetZonesVisible(bool visible)
    {
      foreach (var zone in SizingZones)
      {
        zone.Visible = visible;
      }
    }

    public bool IsConnectorMode
    {
      get
      {
        return ToolHelper.DrawConnector(CurrentTool) || ToolHelper.EditConnectorPoints(CurrentTool);
      }
    }

    /// <summary>
    /// Rebuilds handle layout, visibility, auto-fit state and lock state from the editor selection;
    /// it returns at once while a text editor is active.
    /// </summary>
    public void RefreshFromSelection()
    {
      if (Editor.ActiveTextEditor != null)
        return;

      var selection = Editor.Selection;
      // Only the owner of the first selected object is checked, so the handles show when that
      // object sits directly on a diagram page.
      if (IsConnectorMode || !selection.Any() || !(selection[0].GetOwner() is DiagramPage))
      {
        SetZonesVisible(false);
        allLocked = true;
        return;
      }

      // Layout runs before the connector and read-only checks, so hidden handles still sit on the
      // current bounds.
      LayoutZones(SelectionGeometry.SelectionBounds(selection));
      allLocked = selection.All(o => o.IsLocked);

      if (selection.All(o => o is Connector) || Editor.IsReadOnly)
      {
        SetZonesVisible(false);
        return;
      }

      // With several objects, freedom is all or nothing depending on whether every object is
      // locked; a single object uses its own sizing freedoms unless it is locked.
      var freedom = allLocked ? MovementFreedom.None : MovementFreedom.All;
      if (selection.Count == 1)
      {
        var selected = selection[0];
        freedom = selected.IsLocked ? MovementFreedom.None : selected.SizingFreedoms;
      }

      var dynamicPanelsOnly = selection.All(o => o is DynamicPanel);
      foreach (var zone in SizingZones)
      {
        // A handle shows only when the selection's freedom allows that handle's direction, and is
        // drawn as an auto-fit handle when the helper reports it.
        zone.Visible = PositionHelper.Allows(freedom, zone.Freedom);
        zone.AutoFit = PositionHelper.IsAutoFitHandle(freedom, zone.Freedom);
        zone.DynamicPanelsOnly = dynamicPanelsOnly;
      }
    }

    public override void OnMouseEnter(AxMouseEventArgs e)
    {
      // Shows the tooltip on entry only while a selection or move is under way and the editor is
      // not in target mode.
      if (Editor.Mode != Editor.TargetMode && (Editor.IsSelecting || Editor.IsMoving))
      {
        Widget.SelectionBounds = Editor.SelectionBounds;
        Widget.Visible = true;
      }
      base.OnMouseEnter(e);
    }

    public override void OnMouseLeave(AxMouseEventArgs e)
    {
      Widget.Visible = false;
      base.OnMouseLeave(e);
    }

    public override void OnDeactivated()
    {
      Widget.Visible = false;
      base.OnDeactivated();
    }

    public override bool OnKeyDown(AxKeys key)
    {
      // While a resize is active, Escape cancels the drag and every other key is swallowed, so
      // keyboard shortcuts cannot change the selection mid-drag.
      if (key == AxKeys.Escape && Editor.EditingSelection)
      {
        Editor.CancelDrag();
        return true;
      }

      if (Editor.EditingSelection)
        return true;

      return base.OnKeyDown(key);
    }

    public SizingWidget Widget
    {
      get { return sizingWidget; }
    }

    /// <summary>
    /// Draws the tooltip box with a one-unit border and a mostly opaque contrasting fill, then the
    /// location label 10 units in and the size label 15 units past the location label's measured
    /// width.
    /// </summary>
    internal static void RenderTooltip(GraphicsRenderer renderer, Rect bounds, ObjectWidthHeight location, ObjectWidthHeight size)
    {
      var box = new BoxShape(default(Dimension?), BoxModel.BorderBox);
      box.SetBorderWidth(new Dimension(1d));
      box.BoxModel = BoxModel.BorderBox;
      box.SetBounds((Quad)bounds);
      box.Update();

      renderer.Fill(new SolidFill(AxColor.WithAlpha(230, Theme.Current.StrongContrastUiColor)), box);
      var borderColor = Theme.Current.Palette.BorderColor();
      renderer.Stroke(borderColor.ToPen(1d), box);

      var font = new AxFont(AppEnvironment.Fonts.UiFontFamily(), 9d);
      var textColor = Theme.Current.Palette.TextColor();
      var brush = textColor.ToBrush();
      renderer.DrawText(location.Label, font, brush, new Rect(bounds.X + 10d, bounds.Y + 3d, location.Width, bounds.Height - 4d), TextFormat.Default());
      renderer.DrawText(size.Label, font, brush, new Rect(bounds.X + location.Width + 15d, bounds.Y + 3d, size.Width, bounds.Height - 4d), TextFormat.Default());
    }

    /// <summary>
    /// One sizing handle; it turns mouse drags on its position into resizing, or into rotation when
    /// Ctrl is held.
    /// </summary>
    public class SizingZone : AdornerZone
    {
      private readonly BoundsWidget owner;
      private bool keepAspectRatio;
      private readonly Position position;
      private Vector mouseStartLocation;
      /// <summary>
      /// Layers in the selection at drag start; objects whose parent layer is in this set are
      /// resized with their pin settings.
      /// </summary>
      private readonly HashSet<BaseObject> selectedLayers = new HashSet<BaseObject>();
      /// <summary>
      /// Bounding rectangle of the resizing objects at drag start; multi-object rotation turns
      /// around its center and connectors scale against it.
      /// </summary>
      public Rect BoundingRect;
      public Quad RotatedBounds;
      public List<Rect> OriginalRects;
      /// <summary>
      /// First SizingRect seen for each object during one drag, so every step uses the same
      /// starting bounds; EndResize clears it.
      /// </summary>
      private readonly Dictionary<BaseObject, Rect> originalBounds = new Dictionary<BaseObject, Rect>();

      /// <summary>
      /// Position of the handle in the bounding rectangle.
      /// </summary>
      private Vector handleLocation;

      public SizingZone(BoundsWidget owner,
                        Position position) : base(owner)
      {
        this.position = position;
        // The initial cursor follows the handle position; the Cursor property later adjusts it for
        // lock, rotation and the object's rotation.
        SetCursor(PositionHelper.GetCursor(position));

        this.owner = owner;
      }

      /// <summary>
      /// True when a connector tool is active and the single selected object has connector points;
      /// the four edge-midpoint handles then hide so they don't cover those points.
      /// </summary>
      private bool IsConnectorPointZone()
      {
        var selection = Editor.Selection;
        if (selection.Count != 1)
          return false;
        if (!ToolHelper.Connector(Editor.CurrentTool))
          return false;
        var connectorPoints = selection[0].ConnectorPoints;
        if (connectorPoints == null || !connectorPoints.Any())
          return false;

        return Position == Position.Top || Position == Position.Left || Position == Position.Right ||
               Position == Position.Bottom;
      }

      public bool AutoFit { get; set; }

      public bool DynamicPanelsOnly { get; set; }

      /// <summary>
      /// A handle counts as resizable only when it is visible and not in auto-fit state; Resize
      /// uses this on the handle 90 degrees around to decide whether proportional sizing applies.
      /// </summary>
      private bool IsResizableHandle
      {
        get
        {
          if (Visible)
            return !AutoFit;
          return false;
        }
      }

      public override bool Visible
      {
        get
        {
          if (IsConnectorPointZone())
            return false;
          return base.Visible;
        }
      }

      public override bool CapturesMouse
      {
        get { return true; }
      }

      protected override ScalingMode Scaling
      {
        get { return ScalingMode.FixedCenter; }
      }

      public Position Position
      {
        get { return position; }
      }

      public override AxCursor Cursor
      {
        get
        {
          // Locked selections keep the default cursor; otherwise rotation shows the rotate cursor,
          // and resizing shows the resize cursor for the handle direction turned by the current
          // rotation.
          if (owner.allLocked)
            return base.Cursor;
          if (CurrentMode == ResizingMode.Rotating)
            return AxCursor.Rotate;
          if (CurrentMode == ResizingMode.None && IsRotationAllowed())
            return AxCursor.Rotate;
          return PositionHelper.Cursor(PositionHelper.Rotate(Position, Rotation));
        }
      }

      public override void Render(GraphicsRenderer renderer)
      {
        var location = RenderHelper.ToScreen(Bounds.Location, renderer);
        // Rounds the screen position and offsets it one pixel before drawing a 7-by-7 handle,
        // styled by lock, auto-fit and dynamic panel state.
        RenderHelper.DrawHandle(renderer, new Rect(location.Round(0, MidpointRounding.AwayFromZero) + 1d, 7d, 7d), owner.allLocked, AutoFit, DynamicPanelsOnly);
      }

      private ResizingMode CurrentMode { get; set; }

      /// <summary>
      /// Controls which cursor is used, or if rotation is used.
      /// </summary>
      /// <returns></returns>
      private bool IsRotationAllowed()
      {
        // Rotation needs Ctrl without Alt; any multi-selection may rotate, and a single object
        // only when its capabilities allow rotation.
        if (!ModifierKeyHelper.IsControl(AppEnvironment.Input.Modifiers))
          return false;
        if (ModifierKeyHelper.IsAlt(AppEnvironment.Input.Modifiers))
          return false;

        var selection = Editor.GetSelection(false).ToList();
        if (selection.Count > 1)
          return true;
        if (selection.Count != 1)
          return false;
        return CapabilityHelper.Rotation(selection[0].Capabilities);
      }

      /// <summary>
      /// Double-clicking a handle toggles the fitting mode of a single selected object inside its
      /// own undoable edit; the click is reported as handled even when nothing changes.
      /// </summary>
      public override bool OnDoubleClick()
      {
        var selection = Editor.Selection;
        if (selection.Count != 1)
        {
          return true;
        }

        var selected = selection[0];
        var vector = selected as VectorShape;
        if (vector != null)
        {
          var edit = new GeometryEdit(vector);
          using (Controller.BeginEdit(edit))
          using (edit.BeginObjectEdit(vector, true))
          {
            // A handle free in both directions flips both auto-fit flags together: if either was
            // off, both turn on, otherwise both turn off.
            if (PositionHelper.All(Freedom))
            {
              var autoFit = !vector.AutoFitWidth || !vector.AutoFitHeight;
              vector.AutoFitHeight = autoFit;
              vector.AutoFitWidth = autoFit;
            }
            else if (PositionHelper.Horizontal(Freedom))
              vector.AutoFitWidth = !vector.AutoFitWidth;
            else if (PositionHelper.Vertical(Freedom))
              vector.AutoFitHeight = !vector.AutoFitHeight;
          }
          return true;
        }

        var selectionButton = selected as SelectionButton;
        if (selectionButton != null)
        {
          var edit = new GeometryEdit(selectionButton);
          using (Controller.BeginEdit(edit))
          using (edit.BeginObjectEdit(selectionButton, true))
          {
            if (PositionHelper.Horizontal(Freedom))
            {
              selectionButton.AutoFitWidth = !selectionButton.AutoFitWidth;
            }
          }
          return true;
        }

        var imagebox = selected as ImageBox;
        if (imagebox != null)
        {
          var edit = new GeometryEdit(imagebox);
          using (Controller.BeginEdit(edit))
          using (edit.BeginObjectEdit(imagebox, true))
          {
            imagebox.FitToImage = !imagebox.FitToImage;
          }
          return true;
        }

        var dynamicPanel = selected as DynamicPanel;
        if (dynamicPanel != null)
        {
          var edit = new GeometryEdit(dynamicPanel);
          using (Controller.BeginEdit(edit))
          using (edit.BeginObjectEdit(dynamicPanel, true))
          {
            dynamicPanel.FitToContent = !dynamicPanel.FitToContent;
          }
        }
        return true;
      }

      public override bool OnMouseUp()
      {
        // Clears the drag state but keeps the mode while the editor is still dragging, so a drag
        // in progress keeps its resize or rotate mode.
        Reset();
        if (!Editor.IsDragging)
          CurrentMode = ResizingMode.None;
        return true;
      }

      public override bool OnMouseDown(Vector location)
      {
        BeginResize(location, true);
        return true;
      }

      private List<BaseObject> ResizingObjects
      {
        get { return owner.resizingObjects; }
      }

      /// <summary>
      /// Returns the shared list, layer set and captured geometry to their idle state and gives
      /// control of selection and cursor back to the editor.
      /// </summary>
      private void Reset()
      {
        ResizingObjects.Clear();
        selectedLayers.Clear();
        BoundingRect = Rect.Empty;
        RotatedBounds = (Quad)Rect.Empty;
        OriginalRects = null;
        Editor.EditingSelection = false;
        Editor.CursorAdorner = null;
      }

      /// <summary>
      /// Starts a drag: picks rotate or resize mode, collects the objects to change, captures their
      /// starting geometry and prepares snap guides.
      /// </summary>
      public void BeginResize(Vector location, bool allowRotation = true)
      {
        Reset();

        CurrentMode = allowRotation && IsRotationAllowed() ? ResizingMode.Rotating : ResizingMode.Resizing;
        mouseStartLocation = location;

        foreach (var o in Editor.GetSelection(true))
        {
          VectorShape shape = o as VectorShape;
          if (shape != null)
          {
            // Vector shapes go to the front of the list, in reverse selection order; layers are
            // held apart and everything else is appended in selection order.
            ResizingObjects.Insert(0, shape);
          }
          else
          {
            var layer = o as Layer;
            if (layer != null)
              selectedLayers.Add(layer);
            else
              ResizingObjects.Add(o);
          }
        }

        BoundingRect = SelectionGeometry.BoundingRect(ResizingObjects);
        RotatedBounds = SelectionGeometry.RotatedBounds(ResizingObjects);
        OriginalRects = SelectionGeometry.Rects(ResizingObjects).ToList();
        Editor.EditingSelection = true;
        Editor.CursorAdorner = new SizingCursorAdorner();

        using (Editor.SnapGuides.BeginUpdate())
        {
          // Snap guides are rebuilt for the visible area, and object snapping is set up only for
          // resizing, since rotation does not snap to edges.
          Editor.SnapGuides.Reset(Editor.VisibleArea);
          if (CurrentMode != ResizingMode.Rotating)
            SetupSnapping();
        }
      }

      public override bool AcceptsButton(AxMouseButtons mouse = AxMouseButtons.Left)
      {
        return true;
      }

      /// <summary>
      /// Registers snap targets limited to the side being dragged; the range starts inverted so
      /// that an axis the handle does not move adds no targets.
      /// </summary>
      private void SetupSnapping()
      {
        var rect = BoundingRect;
        var bottom = -100000d;
        var top = 100000d;
        var right = -100000d;
        var left = 100000d;

        // A single object rotated off a multiple of 90 degrees keeps both ranges inverted, so it
        // gets no edge snapping.
        if (ResizingObjects.Count != 1 || Rotation % 90d == 0d)
        {
          var side = PositionHelper.Rotate(Position, Rotation);
          // For a bottom-side handle, Y targets are limited to the range from -100000 up to the
          // rectangle's bottom, and the top side mirrors this from its Y upward; edge-midpoint
          // handles leave the other axis inverted.
          if (PositionHelper.BottomSide(side))
          {
            top = -100000d;
            bottom = rect.Bottom;
          }
          else if (PositionHelper.TopSide(side))
          {
            top = rect.Y;
            bottom = 100000d;
          }

          if (PositionHelper.RightSide(side))
          {
            left = -100000d;
            right = rect.Right;
          }
          else if (PositionHelper.LeftSide(side))
          {
            left = rect.X;
            right = 100000d;
          }
        }

        if (!Editor.SnapToObjects)
          return;

        using (Editor.SnapGuides.BeginUpdate())
        {
          foreach (var obj in Editor.DiagramObjects.Where(o => o.SnapToThis && o.IsVisible()))
          {
            // Objects being resized and connectors are never snap targets.
            if (ResizingObjects.Contains(obj) || obj is Connector)
              continue;

            if (bottom > top)
              Editor.SnapGuides.AddYTargets(obj.BoundingRect + obj.OffsetToEditorDiagram(null), false, true, top, bottom);
            if (right > left)
              Editor.SnapGuides.AddXTargets(obj.BoundingRect + obj.OffsetToEditorDiagram(null), false, true, left, right);
          }
        }
      }

      public override void OnDrag(double dx, double dy, Vector location)
      {
        // Holding Shift during a drag asks for proportional resizing.
        Resize(dx, dy, location, false, ModifierKeyHelper.IsShift(AppEnvironment.Input.Modifiers), Orientation.None, false);
      }

      /// <summary>
      /// Casts the controller's current edit; it is null outside a drag once EndResize has cleared
      /// it.
      /// </summary>
      private GeometryEdit Edit
      {
        get { return (GeometryEdit)Controller.CurrentEdit; }
      }

      /// <summary>
      /// Applies one drag step relative to the drag start; every step reads the original rects from
      /// the shared GeometryEdit, so steps replace rather than add to each other.
      /// </summary>
      public void Resize(double dx, double dy, Vector location, bool includeLocked, bool proportional = false, Orientation lockedOrientation = Orientation.None, bool suppressBroadcast = false)
      {
        if (0 == ResizingObjects.Count) return;

        using (owner.Client.Lock(true, null))
        {
          // The first drag step creates the GeometryEdit that records the original geometry; later
          // steps reuse it until EndResize commits it.
          if (!Controller.HasCurrentEdit())
          {
            Controller.CurrentEdit = new GeometryEdit(ResizingObjects);
          }

          if (CurrentMode == ResizingMode.Rotating)
          {
            if (ResizingObjects.Count == 1)
            {
              RotateSingle(ResizingObjects[0], new Vector(dx, dy));
            }
            else
            {
              var center = BoundingRect.Center;

              // The turn is the angle between the start and current mouse positions as seen from
              // the selection center, snapped to 15-degree steps.
              var rotateDelta = SnapAngle(center.AngleTo(mouseStartLocation + new Vector(dx, dy)) - center.AngleTo(mouseStartLocation));
              var theta = MathUtil.DegreesToRadians(rotateDelta);
              var matrix = Vector.RotationMatrix(center, Math.Sin(theta), Math.Cos(theta));
              foreach (var obj in ResizingObjects)
              {
                using (Edit.BeginObjectEdit(obj, false))
                {
                  var connector = obj as Connector;
                  if (connector != null)
                  {
                    RotateConnector(connector, matrix);
                  }
                  else
                  {
                    RotateObject(obj, matrix, rotateDelta);
                  }
                }
              }
              Edit.Flush();
            }
          }
          else
          {
            // Proportional sizing applies only when Shift is held and the handle 90 degrees around
            // is itself a resizable handle.
            keepAspectRatio = proportional && owner.GetZone(PositionHelper.Rotate(Position, 90d)).IsResizableHandle;

            if (ResizingObjects.Count == 1)
            {
              var obj = ResizingObjects[0];
              // Locked objects are resized only when includeLocked is set and the object is not a
              // background.
              if (!obj.IsLocked || includeLocked && !obj.IsBackground)
              {
                // Dragging an auto-fit handle or a corner switches the handle out of auto-fit and
                // clears the object's fit flags on the dragged axes, then rebuilds the handles to
                // match.
                if (AutoFit || PositionHelper.All(Freedom))
                {
                  AutoFit = false;
                  ClearAutoFit(dx, dy, obj, false, false);
                  owner.RefreshFromSelection();
                }

                double rotation;
                var rectToResizeTo = GetTargetRect(obj, new Vector(dx, dy), out rotation);

                using (Edit.BeginObjectEdit(obj, true))
                {
                  ApplyResize(ResizingObjects[0], rectToResizeTo, dx, dy, includeLocked);
                }

                // GetTargetRect returns NaN unless the object is a line, so only lines get a new
                // rotation here.
                if (!MathUtil.IsNaN(rotation))
                  ResizingObjects[0].SetRotation(rotation, rotation);
              }
            }
            else
            {
              var rectOffset = BoundingRect - Controller.GetOffset();
              foreach (var obj in GetOrderedObjects())
              {
                if (!obj.IsLocked || includeLocked && !obj.IsBackground)
                {
                  // Clamps the delta to the selection's rotated size; for example, with a width of
                  // 200, a left-side handle dragged by -300 is limited to -200.
                  dx = PositionHelper.RightSide(Position)
                    ? Math.Min(dx, RotatedBounds.Width)
                    : Math.Max(dx, -RotatedBounds.Width);
                  dy = PositionHelper.BottomSide(Position)
                    ? Math.Min(dy, RotatedBounds.Height)
                    : Math.Max(dy, -RotatedBounds.Height);

                  IxEvaluator.PinInfo pinInfo = null;
                  // Objects inside a selected layer are resized through their pin settings,
                  // measured against their original container rectangle.
                  bool pinned = selectedLayers.Contains(obj.ParentLayer);
                  if (pinned)
                  {
                    pinInfo = new IxEvaluator.PinInfo(obj, obj.Pin.Horizontal, obj.Pin.Vertical, obj.Pin.FixedWidth, obj.Pin.FixedHeight, Edit.OriginalContainerRect(obj).Value);
                  }
                  ClearAutoFit(dx, dy, obj, pinned ? obj.Pin.FixedWidth : false, pinned ? obj.Pin.FixedHeight : false);

                  if (!originalBounds.ContainsKey(obj))
                  {
                    originalBounds[obj] = obj.SizingRect.BoundingRect;
                  }

                  var resizedBounds = IxEvaluator.ApplyPinning(obj, Edit.OriginalRect(obj), originalBounds[obj], new Vector(dx, dy), rectOffset, Position, Freedom, keepAspectRatio, lockedOrientation, pinInfo);
                  using (Edit.BeginObjectEdit(obj, false))
                  {
                    ApplyResize(obj, resizedBounds, dx, dy, includeLocked);
                  }
                }
              }
              Edit.Flush();
            }
          }

          // The tooltip follows the new bounds during the drag.
          owner.Widget.SelectionBounds = SelectionGeometry.BoundingRect(ResizingObjects);
          owner.Widget.Visible = true;

          if (!suppressBroadcast)
          {
            Editor.BroadcastGeometryChanged(ResizingObjects, GeometryEditType.Resize);
          }
          // Both the old rectangles and the objects' current area are invalidated, so no trace of
          // the previous geometry stays on screen.
          Editor.InvalidateRects(OriginalRects, null);
          Editor.InvalidateObjects(ResizingObjects, null);
          Editor.NotifyChanged();
        }
        base.OnDrag(dx, dy, location);
      }

      /// <summary>
      /// An auto-fit or fit flag stays on only if the delta on that axis is zero within 1E-05, or
      /// that axis is locked by pinning; any real drag on the axis turns it off.
      /// </summary>
      private void ClearAutoFit(double dx, double dy, BaseObject selected, bool horizontalLocked, bool verticalLocked)
      {
        var vector = selected as VectorShape;
        if (vector != null)
        {
          if (PositionHelper.Horizontal(Freedom) && vector.AutoFitWidth && !horizontalLocked)
            vector.AutoFitWidth = MathUtil.IsZero(dx, 1E-05);
          if (PositionHelper.Vertical(Freedom) && vector.AutoFitHeight && !verticalLocked)
            vector.AutoFitHeight = MathUtil.IsZero(dy, 1E-05);
        }

        var selectionButton = selected as SelectionButton;
        if (selectionButton != null && PositionHelper.Horizontal(Freedom) && selectionButton.AutoFitWidth)
        {
          selectionButton.AutoFitWidth = MathUtil.IsZero(dx, 1E-05);
        }

        var imagebox = selected as ImageBox;
        if (imagebox != null && imagebox.FitToImage)
        {
          // Image boxes and dynamic panels keep fitting only when neither axis actually changed.
          imagebox.FitToImage = (MathUtil.IsZero(dx, 1E-05) | horizontalLocked) && (MathUtil.IsZero(dy, 1E-05) | verticalLocked);
        }

        var dynamicPanel = selected as DynamicPanel;
        if (dynamicPanel != null && dynamicPanel.FitToContent)
        {
          dynamicPanel.FitToContent = (MathUtil.IsZero(dx, 1E-05) | horizontalLocked) && (MathUtil.IsZero(dy, 1E-05) | verticalLocked);
        }
      }

      /// <summary>
      /// The order in which resized objects are processed matters only when layers are selected;
      /// otherwise the selection order is kept.
      /// </summary>
      private List<BaseObject> GetOrderedObjects()
      {
        var result = new List<BaseObject>(ResizingObjects);
        if (selectedLayers.Count == 0)
          return result;
        result.Sort(Compare);
        return result;
      }

      /// <summary>
      /// When first is outside a selected layer, it goes before a second that is inside one and
      /// ties otherwise; inside, objects are ranked by whether they are anchored and whether they
      /// have a fixed size, with anchored fixed-size objects going last.
      /// </summary>
      private int Compare(BaseObject first, BaseObject second)
      {
        if (!selectedLayers.Contains(first.ParentLayer))
          return selectedLayers.Contains(second.ParentLayer) ? -1 : 0;

        var firstAnchored = IsAnchored(first);
        var secondAnchored = IsAnchored(second);
        var firstFixed = HasFixedSize(first);
        var secondFixed = HasFixedSize(second);

        if (!firstAnchored)
        {
          if (firstFixed)
            return secondAnchored ? -1 : 0;
          return secondAnchored || secondFixed ? -1 : 0;
        }
        if (!firstFixed)
          return secondFixed && secondAnchored ? -1 : 0;
        return secondFixed && secondAnchored ? 0 : 1;
      }

      private static bool IsAnchored(BaseObject obj)
      {
        return obj.Pin.Horizontal != Position.None || obj.Pin.Vertical != Position.None;
      }

      private static bool HasFixedSize(BaseObject obj)
      {
        return obj.Pin.FixedWidth || obj.Pin.FixedHeight;
      }

      /// <summary>
      /// Snaps the absolute resulting angle rather than the delta; for example, an original
      /// rotation of 10 plus a mouse sweep of 33 gives 43, which snaps to 45, so the object is set
      /// to 45 degrees.
      /// </summary>
      private void RotateSingle(BaseObject obj, Vector mouseDelta)
      {
        if (obj.IsLocked)
          return;

        var center = obj.Rect.Center + Controller.GetOffset();
        var currentRotation = Edit.OriginalRotation(obj);
        var rotationDelta = SnapAngle(currentRotation + center.AngleTo(mouseStartLocation + mouseDelta) - center.AngleTo(mouseStartLocation)) - currentRotation;

        using (Edit.BeginObjectEdit(obj, true))
        {
          // Rounds to whole degrees and normalizes, so repeated drag steps give clean angles.
          obj.SetRotation(MathUtil.NormalizeAngle(MathUtil.Round(currentRotation + rotationDelta, 0, MidpointRounding.AwayFromZero)), 0d);
        }
        Editor.InvalidateObject(obj, null);
      }

      private void RotateObject(BaseObject obj, Matrix m, double rotationDelta)
      {
        if (obj.IsLocked)
          return;

        var originalRect = Edit.OriginalRect(obj);
        var originalRotation = Edit.OriginalRotation(obj);
        var center = originalRect.Center + Controller.GetOffset();
        // Moves the object by the displacement of its own center under the rotation, so it orbits
        // the selection center while also turning about itself.
        var rectLocation = originalRect.Location + (m * center - center);

        obj.SetRotation(MathUtil.NormalizeAngle(MathUtil.Round(originalRotation + rotationDelta, 0, MidpointRounding.AwayFromZero)), 0d);
        obj.MoveTo(rectLocation, false, true);
        Editor.InvalidateObject(obj, null);
      }

      /// <summary>
      /// Only connector ends not attached to an object are rotated; attached ends follow their
      /// objects.
      /// </summary>
      private void RotateConnector(Connector connector, Matrix m)
      {
        if (connector.EndObj == null)
        {
          var offset = Controller.GetOffset();
          var endPoint = m * (Edit.OriginalEndPoint(connector) + offset);
          connector.EndPoint = endPoint - offset;
        }

        if (connector.StartObj == null)
        {
          var offset = Controller.GetOffset();
          var startPoint = m * (Edit.OriginalStartPoint(connector) + offset);
          connector.StartPoint = startPoint - offset;
        }
      }

      /// <summary>
      /// Snaps to the nearest 15 degrees when within 5 degrees, or always when Shift is held; for
      /// example, 47 becomes 45, and 52 stays 52 unless Shift is down.
      /// </summary>
      private static double SnapAngle(double angle)
      {
        var remainder = angle - MathUtil.Round(angle / 15d, 0, MidpointRounding.AwayFromZero) * 15d;
        if (ModifierKeyHelper.IsShift(AppEnvironment.Input.Modifiers) || MathUtil.Abs(remainder) <= 5d)
          return angle - remainder;
        return angle;
      }

      /// <summary>
      /// Computes the new rectangle for a single object; the delta is turned into the object's
      /// local frame, constrained to the handle's freedom, and applied against the opposite handle
      /// as anchor.
      /// </summary>
      private Rect GetTargetRect(BaseObject selected, Vector mouseDelta, out double rotation)
      {
        var originalRect = Edit.OriginalRect(selected);
        var line = selected as VectorShape;
        if (line != null && PositionHelper.IsLine(line.Shape))
        {
          var lineRect = GetLineRect(line, new RotatedRect(originalRect, Edit.OriginalRotation(selected)), Position, mouseDelta);
          rotation = lineRect.Rotation;
          return lineRect.Bounds;
        }

        var angle = selected.Rotation;
        var anchor = PositionHelper.Opposite(Position);
        var delta = RenderHelper.Rotate(mouseDelta, -angle);
        delta.Constrain(Freedom);
        delta.ApplyDirection(anchor);
        if (keepAspectRatio)
          delta.KeepAspectRatio(originalRect, Freedom, Orientation.None);

        var rect = new RotatedRect(originalRect, angle);
        rotation = double.NaN;
        var size = delta.ToSize();
        // The size change is rounded to whole units, and the result never drops below the object's
        // minimum size.
        return rect.Resize(size.Round(0, MidpointRounding.AwayFromZero), anchor, selected.MinimumSize()).ToRect();
      }

      /// <summary>
      /// For lines, the handle end moves by the delta and snaps relative to the fixed end; the rect
      /// is rebuilt from the two ends, and its rotation becomes the line's new rotation.
      /// </summary>
      internal static RotatedRect GetLineRect(VectorShape line, RotatedRect rect, Position position, Vector delta)
      {
        var anchor = PositionHelper.Opposite(position);
        var thickness = Math.Max(line.BorderWidth - 1d, 0d);
        var vertical = line.Shape == Shape.VerticalLine;
        // The anchor is the handle opposite the dragged one, so that end of the line stays fixed.
        var fixedPoint = rect[anchor];
        var movedPoint = rect[position] + delta;
        LineHelper.Snap(ref movedPoint, fixedPoint, false);

        Vector start;
        Vector end;
        if (PositionHelper.Left(anchor) || PositionHelper.Top(anchor))
        {
          start = fixedPoint;
          end = movedPoint;
        }
        else
        {
          start = movedPoint;
          end = fixedPoint;
        }

        var direction = start - end;
        var width = direction.Length() * thickness;
        return RotatedRect.FromLine(start, end, width, 1, 0d, 0d, vertical);
      }

      /// <summary>
      /// Set connector values and dynamic points appropriately
      /// </summary>
      private void ApplyResize(BaseObject selected, Rect rectToResizeTo, double dx, double dy, bool includeLocked)
      {
        // Locked objects change only when includeLocked is set and they are not backgrounds.
        if (selected.IsLocked && (!includeLocked || selected.IsBackground))
          return;

        Connector connector = selected as Connector;
        if (connector == null)
        {
          selected.SetBounds(rectToResizeTo, false);
          Editor.InvalidateObject(selected, null);
          return;
        }

        connector.PrepareResize();
        var resizingRect = BoundingRect;
        var mouse = new Vector(dx, dy);
        var movementFreedom = Freedom;

        // Proportional sizing on connectors scales freely in both directions, with the delta
        // adjusted to keep the ratio of the starting bounding rectangle.
        if (keepAspectRatio)
        {
          movementFreedom = MovementFreedom.All;
          mouse.KeepAspectRatio(resizingRect, movementFreedom, PositionHelper.GetOrientation(Position));
        }

        Vector mouseLocation;
        var desiredRectangle = IxEvaluator.ScaleRect(resizingRect, Edit.OriginalRect(selected), mouse, Position,
          keepAspectRatio ? MovementFreedom.All : movementFreedom, out mouseLocation, false);
        connector.ConnectorOnResize(connector, resizingRect, mouse, movementFreedom, desiredRectangle, Position);
        Editor.InvalidateObject(selected, null);
      }

      /// <summary>
      /// Called when dragging with mouse.
      /// </summary>
      /// <param name="dx"></param>
      /// <param name="dy"></param>
      public override void Moved(double dx, double dy)
      {
        // Ending a drag by movement always commits the resize.
        EndResize(true);
        base.Moved(dx, dy);
      }

      /// <summary>
      /// FinishResize flushes the edit before it is committed; CurrentEdit is then cleared so the
      /// next drag starts a new GeometryEdit.
      /// </summary>
      public void EndResize(bool commit = true)
      {
        using (owner.Client.Lock(true, null))
        {
          FinishResize();
          Controller.CommitEdit(Edit, commit);
          Controller.CurrentEdit = null;
          originalBounds.Clear();
        }
      }

      private void FinishResize()
      {
        var edit = Edit;
        if (edit != null)
          edit.Flush();

        using (owner.Client.Lock(true, null))
        {
          CurrentMode = ResizingMode.None;
          Editor.EndGeometryChange();
          // Connector bounds must be read before Reset empties the shared list.
          var changedRects = OriginalRects.Concat(new[] {SelectionGeometry.BoundingRect(ResizingObjects.OfType<Connector>())});
          Editor.InvalidateRects(OriginalRects.Union(changedRects).ToList(), null);
          Reset();

          owner.RefreshFromSelection();
          owner.Widget.Visible = false;
        }
      }

      /// <summary>
      /// Lays out the handles to the objects' final rotated bounds while the list is still filled,
      /// because FinishResize empties it.
      /// </summary>
      public void Complete()
      {
        owner.LayoutZones(SelectionGeometry.RotatedBounds(ResizingObjects));
        FinishResize();
      }

      #region Adornment

      public void Layout(Quad bounds, double handleSize, BoxModel boxModel)
      {
        // One screen pixel in diagram units; the handle rectangle is shrunk by it so handles sit
        // on the inner edge.
        var pixel = 1d / Editor.Zoom;
        var handle = new RotatedRect(bounds.Bounds - new Size(pixel, pixel), RenderHelper.Lerp(bounds.TopLeft, bounds.BottomLeft - pixel, 0.5), bounds.Rotation)[Position];

        // Edge-midpoint handles are rounded up along their edge, so they sit on whole units.
        if (Position == Position.Left || Position == Position.Right)
          handle.Y = Math.Ceiling(handle.Y);
        if (Position == Position.Top || Position == Position.Bottom)
          handle.X = Math.Ceiling(handle.X);

        SetBounds(handle.ToRect(handleSize, Position.Center));

        // The anchor point is worked out from bounds shrunk by one diagram unit rather than one
        // pixel.
        bounds = new RotatedRect(bounds.Bounds - Size.One, RenderHelper.Lerp(bounds.TopLeft, bounds.BottomLeft - 1d, 0.5), bounds.Rotation);
        handleLocation = bounds[Position];
      }

      /// <summary>
      /// In content-box pages, moves the anchor one unit right and down for left and top sides, but
      /// for a single object only when it sits at a right angle.
      /// </summary>
      public override Vector AnchorPoint
      {
        get
        {
          var result = handleLocation;
          if (!PositionHelper.IsContentBox(Editor.Diagram.PageStyle.BoxModel))
            return result;

          var selection = Editor.GetSelection(false).ToList();
          if (selection.Count == 0)
            return result;

          var first = selection[0];
          var multiple = selection.Count != 1;
          if (!multiple)
          {
            var rotation = first.Rotation;
            var rightAngle = MathUtil.IsZero(rotation, 1E-05) ||
                             MathUtil.AreClose(rotation, 90d, 1E-05) ||
                             MathUtil.AreClose(rotation, 180d, 1E-05) ||
                             MathUtil.AreClose(rotation, 270d, 1E-05) ||
                             MathUtil.AreClose(rotation, 360d, 1E-05);
            if (!rightAngle)
              return result;
          }

          var side = multiple ? Position : PositionHelper.Rotate(Position, first.Rotation);
          if (PositionHelper.TopSide(side))
            result.Y += 1d;
          if (PositionHelper.LeftSide(side))
            result.X += 1d;
          return result;
        }
      }

      public override bool OnEnter()
      {
        if (Visible)
        {
          var editorSelection = Editor.Selection;
          // Entering a visible handle shows the tooltip for the current selection bounds.
          owner.Widget.SelectionBounds = editorSelection.Bounds;
          owner.Widget.Visible = true;
        }
        return true;
      }

      public override bool OnLeave()
      {
        owner.Widget.Visible = false;
        return true;
      }

      #endregion

      private enum ResizingMode
      {
        None = 0,
        Resizing = 1,
        Rotating = 2,
      }
    }

    /// <summary>
    /// Shows the location and size of the selection.
    /// </summary>
    public class SizingWidget : ZoneController
    {
      public SizingWidget(AdornerController parent) : base(parent)
      {
      }

      /// <summary>
      /// Shown only when it is enabled and the editor's location/size tooltip setting is on.
      /// </summary>
      public override bool Visible
      {
        get
        {
          if (base.Visible && Controller.Editor.ShowLocSizeTooltip)
            return true;
          return false;
        }
      }

      public Rect SelectionBounds
      {
        set
        {
          // Labels are set first, because TooltipBounds sizes the box from their widths.
          SetLabels(value);
          TooltipBounds = value;
        }
      }

      protected override ScalingMode Scaling
      {
        get { return ScalingMode.FixedSize; }
      }

      public Rect TooltipBounds
      {
        set
        {
          // Places the tooltip 15 units right of and 37 units above the bottom-left corner, scaled
          // by zoom, and never above the selection's top edge.
          var offset = new Vector(15d, -37d) / Editor.Zoom;
          var location = value.BottomLeft + offset;
          location.Y = MathUtil.Max(value.Top, location.Y);
          SetBounds(new Rect(location, LocationLabel.Width + SizeLabel.Width + 20d, 37d));
        }
      }

      protected override void Render(GraphicsRenderer renderer, Rect bounds)
      {
        RenderTooltip(renderer, bounds, LocationLabel, SizeLabel);
      }
    }

    /// <summary>
    /// A tooltip label and an estimated width in drawing units.
    /// </summary>
    public class ObjectWidthHeight
    {
      public string Label;

      public double Width;

      public ObjectWidthHeight()
      {
        Set("");
      }

      public void Set(string label)
      {
        Label = label;
        // Width allows 8 units per character of the longest line minus one; for example, lines of
        // 6 and 5 characters give 40, and an empty label gives -8.
        var lines = Label.Split('\n');
        var longest = lines.Max(t => t.Length);
        Width = (longest - 1) * 8;
      }
    }
  }
}
