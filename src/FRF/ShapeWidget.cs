/*
 * Holds a shape widget's visibility, location, size, rotation and diagram-space bounds. Each
 * geometry value is read from and written to its own stored value when the shape IsContained, and
 * through DiagramObjectGeometry otherwise. Setters skip unchanged values, call MoveModelStandIns
 * when asked, invalidate the render cache and then raise the matching weak event. The per-view
 * overloads go through SetProperty and GetProperty for a given AdaptiveView instead.
 */
using System;
using System.Collections.Generic;
using Quaratia.Constants;
using SizeD = global::Geometry.Size2D;
using RectD = global::Geometry.Rect;
using AdaptiveView = global::dln.ulx;

namespace FRF
{
  public abstract partial class ShapeWidget : WidgetWithPage, InteractiveObjectWithContextMenu, OkayToRender, IDiagramElement
  {
    /// <summary>
    /// With no view or the default view, the shape is shown only if every conflict is NoConflict or
    /// DefinedNoMatch. For another view it is hidden whenever the owner page is Placed; otherwise
    /// conflicts keyed by that view's Id are also accepted.
    /// </summary>
    public bool VisibleForAvailability()
    {
      AdaptiveView view = CurrentAdaptiveView;
      if (view == null || view.Default)
        return EnumerableMethods.All(AdaptiveViewConflicts, pair => pair.Value == AdaptiveViewNodeConflict.NoConflict || pair.Value == AdaptiveViewNodeConflict.DefinedNoMatch);
      Guid viewId = view.Id;
      if (Diagram.OwnerPage.Placed)
        return false;
      return EnumerableMethods.All(AdaptiveViewConflicts, pair => pair.Value == AdaptiveViewNodeConflict.NoConflict || pair.Value == AdaptiveViewNodeConflict.DefinedNoMatch || pair.Key == viewId);
    }

    public bool VisibleFromSettings
    {
      get => ngqr.Value;
      set
      {
        // Assigning the current value does nothing, so no redraw or event is triggered.
        if (ngqr.Value == value)
          return;
        PageWidget.MarkRenderDirty(true);
        MarkCacheInvalidForRendering(false, true);
        ngqr.Value = value;
        // When ngqr is overridden, the value changes but OnVisibleChanged is not raised and the
        // default is not stored.
        if (ngqr.Overridden)
          return;
        OnVisibleChanged();
        ngqr.StoreAsDefault();
      }
    }

    public bool IsVisible(bool includeParentGroups = false)
    {
      if (!VisibleFromSettings)
        return false;
      // Recurses through ParentGroup, so one hidden group anywhere above hides this shape.
      if (includeParentGroups)
        return ParentGroup == null || ParentGroup.IsVisible(true);
      return true;
    }

    public event EventHandler LocationChanged
    {
      add
      {
        // The handler list is created on the first subscription, and removing a handler before
        // that is a no-op.
        if (Tgqj == null)
          Tgqj = new WeakHandlerList();
        Tgqj.Add(value, true);
      }
      remove => Tgqj?.Remove(value);
    }

    protected virtual void OnLocationChanged(EventArgs a) => Tgqj?.Raise(this, a);

    private PointI RawLocation
    {
      get
      {
        if (IsContained)
          return Egq7.Value;
        return DiagramObjectGeometry.Location;
      }
    }

    public virtual PointI Location
    {
      get
      {
        PointI location = RawLocation;
        // Contained shapes round midpoints to even and others round them away from zero, so 2.5
        // gives 2 when contained and 3 otherwise.
        return location.Round(0, IsContained ? MidpointRounding.ToEven : MidpointRounding.AwayFromZero);
      }
    }

    public void SetLocation(PointI value, bool notifyPageWidget = false, bool moveDesigner = true)
    {
      // Compares against the unrounded raw value, so a move that only changes the fractional part
      // still counts as a change.
      if (!(RawLocation != value))
        return;
      if (moveDesigner)
        MoveModelStandIns();
      // The page widget is notified only when geometry is not overridden and either the caller
      // asked for it or adaptive locations are disallowed.
      SetLocationProperty(value, !GeometryOverride.Overridden && (notifyPageWidget || !AllowAdaptiveLocation));
      MarkCacheInvalidForRendering(false, true);
      // With overridden geometry the location is still stored, but no LocationChanged is raised.
      if (!GeometryOverride.Overridden)
        OnLocationChanged(EventArgs.Empty);
    }

    private void SetLocationProperty(PointI location, bool notifyPageWidget = false, bool notify = true)
    {
      if (IsContained)
      {
        Egq7.Value = location;
        return;
      }
      if (!notifyPageWidget)
      {
        DiagramObjectGeometry.Location = location;
        return;
      }
      // The notifying path stores LOCATION as a visible transactable property rather than writing
      // the geometry directly.
      SetVisibleTransactableProperty(PName.LOCATION, (object) location, true, notify);
    }

    public void SetLocation(PointI location, AdaptiveView view)
    {
      SetProperty(PName.LOCATION, (object) location, view);
    }

    public PointI GetLocation(AdaptiveView view) => GetProperty(view).Location;

    public event EventHandler Resized
    {
      add
      {
        if (sgqG == null)
          sgqG = new WeakHandlerList();
        sgqG.Add(value, true);
      }
      remove => sgqG?.Remove(value);
    }

    protected virtual void OnResized(EventArgs a) => sgqG?.Raise(this, a);

    public event EventHandler OverriddenResized
    {
      add
      {
        if (vgqO == null)
          vgqO = new WeakHandlerList();
        vgqO.Add(value, true);
      }
      remove => vgqO?.Remove(value);
    }

    protected virtual void OnOverriddenResized(EventArgs a) => vgqO?.Raise(this, a);

    private SizeD RawSize
    {
      get
      {
        if (IsContained)
          return Ygq2.Value;
        return DiagramObjectGeometry.Size;
      }
    }

    public virtual SizeD Size
    {
      get
      {
        SizeD size = RawSize;
        return size.Round(0, MidpointRounding.AwayFromZero);
      }
    }

    protected virtual bool AllowAdaptive => true;

    protected virtual bool AllowAdaptiveLocation => true;

    protected virtual SizeD GetAdjustedSize(SizeD size) => size;

    public void SetSize(SizeD size, bool notifyPageWidget = false, bool moveDesigner = true)
    {
      // The size is clamped before and after GetAdjustedSize, so an override cannot push it below
      // MinimumSize.
      SizeD adjustedSize = GetAdjustedSize(size.Clamp(MinimumSize));
      size = adjustedSize.Clamp(MinimumSize);
      if (!(RawSize != size))
        return;
      if (moveDesigner)
        MoveModelStandIns();
      SetSizeProperty(size, !GeometryOverride.Overridden && (notifyPageWidget || !AllowAdaptive));
      MarkCacheInvalidForRendering(false, true);
      // Overridden geometry raises OverriddenResized instead of Resized.
      if (!GeometryOverride.Overridden)
        OnResized(EventArgs.Empty);
      else
        OnOverriddenResized(EventArgs.Empty);
    }

    private void SetSizeProperty(SizeD size, bool notifyPageWidget = false, bool notify = true)
    {
      if (IsContained)
      {
        Ygq2.Value = size;
        return;
      }
      if (!notifyPageWidget)
      {
        DiagramObjectGeometry.Size = size;
        return;
      }
      SetVisibleTransactableProperty(PName.SIZE, (object) size, true, notify);
    }

    public void SetSize(SizeD size, AdaptiveView view)
    {
      SetProperty(PName.SIZE, (object) size, view);
    }

    public SizeD GetSize(AdaptiveView view) => GetProperty(view).Size;

    public virtual RectD Rect => new RectD(Location, Size);

    public void SetBounds(RectD bounds, bool notifyPageWidget = false)
    {
      // The disposable is held across both setters and released in finally even if one of them
      // throws.
      IDisposable disposable = DisableMoveDesigner();
      try
      {
        // Size is applied before location.
        SetSize(bounds.Size, notifyPageWidget);
        SetLocation(bounds.Location, notifyPageWidget);
      }
      finally
      {
        disposable?.Dispose();
      }
    }

    public double X => Location.X;

    public double Y => Location.Y;

    public double Height => Size.Height;

    public double Width => Size.Width;

    /// <summary>
    /// Derived from the rounded values: X 10 and Width 30 give Right 40.
    /// </summary>
    public double Right => Location.X + Size.Width;

    public double Bottom => Location.Y + Size.Height;

    protected bool HasRotation => !(Ygqg == -37022760.0);

    public RotationRestorer StartRotationOverride(double rotation = 0.0) => new RotationRestorer(this, rotation);

    public virtual double Rotation
    {
      get
      {
        // A rotation held in Ygqg takes precedence over the geometry rotation, and shapes without
        // the rotation capability report 0.
        if (HasRotation)
          return Ygqg;
        if (CapabilityChecks.Rotation(Capabilities))
          return DiagramObjectGeometry.Rotation;
        return 0.0;
      }
    }

    public double TextRotation => Rotation;

    public void SetRotation(double value, double centerSpin = 0.0)
    {
      // Without the rotation capability the call is ignored entirely, including MoveModelStandIns.
      if (!CapabilityChecks.Rotation(Capabilities))
        return;
      MoveModelStandIns();
      DiagramObjectGeometry.Rotation = value;
    }

    public void SetRotation(double value, double centerSpin, AdaptiveView view)
    {
      SetProperty(PName.ROTATION, (object) value, view);
    }

    public double GetRotation(AdaptiveView view) => GetProperty(view).Rotation;

    /// <summary>
    /// The position is counted in the reversed ordering of the page's diagram objects.
    /// </summary>
    public int Index => EnumerableMethods.IndexOf<ShapeWidget>(DiagramObjectOrdering.Reverse(Page.DiagramObjects, true), this);

    /// <summary>
    /// Shrinks the diagram rectangle by half the border width, so a border of 4 subtracts 2.
    /// </summary>
    public virtual RectD RectForArrowRendering => RectInDiagram - BorderWidth / 2.0;

    public virtual RectD RectInDiagram
    {
      get
      {
        // Results are cached per GetCacheKeyTime key. A rectangle equal to default(RectD) is
        // treated as a miss and is recomputed on every read.
        RectD cached = EnumerableMethods.GetValueOrDefault<Guid, RectD>(Mgqq, GetCacheKeyTime(), default(RectD));
        if (cached != default(RectD))
          return cached;
        RectD rectInDiagram = RectInDiagramInternal;
        Mgqq[GetCacheKeyTime()] = rectInDiagram;
        return rectInDiagram;
      }
    }

    protected virtual RectD RectInDiagramInternal => new RectD(LocationInDiagram, Size);

    public virtual PointI LocationInDiagram
    {
      get
      {
        ShapeWidget parent = ParentWidget as ShapeWidget;
        if (parent == null)
          return Location;
        // Offsets accumulate up the ShapeWidget parent chain: a child at (5,5) in a top-level
        // parent at (10,20) gives (15,25).
        return Location + parent.LocationInDiagram;
      }
    }

    /// <summary>
    /// Adds the offset to the root editing diagram to the diagram-space location.
    /// </summary>
    public PointI ExactLocationInRootEditingDiagram => LocationInDiagram + OffsetToEditorDiagram(null);
  }
}
