/*
 * Gives a diagram object its placement, location, size, rotation and visibility, and places it
 * within the diagram. Most setters have two paths. A setter that takes an AdaptiveView records the
 * value for that view through AddState. The current-view setters write straight to the spec state,
 * to a contained object's own stores, or to the adapted states. After a change, the current-view
 * setters run InternalRuleTracing and raise change notifications only when the current state is
 * not overridden. Readers take the current spec state, and the public geometry is rounded.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Quaratia.Constants;
using Quaratia.RP.Core;
using Quaratia.RP.Utils;
using Quaratia.RP.Core.Utils;
using Quaratia.Platform.Core;
using EventHandlerUtils;
using Rect = global::Geometry.Rect;
using Size = global::Geometry.Size2D;
using AdaptiveView = global::dln.ulx;
using Vector = global::Quaratia.Geometry.Vector2D;

namespace Quaratia.DocumentModel.Objects
{
  public abstract partial class DiagramObject {

    public bool VisibleFromSettings {
      get { return JI2l.Value; }
      set {
        // An unchanged value returns at once, so dependency cleanup, rule tracing and notification
        // run only on a real change.
        if(JI2l.Value == value) return;

        // dependency cleanup
        Repository.CleanupInvalidDependencies(true);

        InternalRuleTracing(false, true);
        JI2l.Value = value;
        // When JI2l is overridden, the new value is stored but visibility is not refreshed and no
        // change is raised.
        if(JI2l.Overridden) return;
        RefreshVisibility();
        JI2l.RaiseChanged();
      }
    }

    public new bool Placed {
      get {
        // Both conditions must hold, so an UnplacedOverride hides placement even when the spec
        // state says TRUE.
        return Quaratia.Constants.BoolOverrideExtensions.True(SpecState.Placed) && !UnplacedOverride;
      }
    }

    public void SetPlaced(IEnumerable<StateField> n, AdaptiveView view) {
      var placed = BoolOverride.TRUE;

      // All is true for an empty sequence, so an empty n takes this first branch and yields
      // IGNORE.
      if(n.All(sn => _placedFalseStates.Contains(sn))) {
        placed = BoolOverride.IGNORE;
      } else if(n.All(sn => _placedTrueStates.Contains(sn))) {
        placed = BoolOverride.FALSE;
      }

      SetPlaced(placed, view);
    }

    public void SetPlaced(BoolOverride @override, AdaptiveView view) {
      AddState(PName.PLACED, @override, view);
    }

    public BoolOverride GetPlaced(AdaptiveView view) {
      return GetSpecState(view).Placed;
    }

    public void SetPlaced(IEnumerable<Guid> g) {
      // Only a non-base current view is changed. Placed is read before the adapted states are
      // replaced, and a true value is written back as TRUE afterward.
      if(!AdaptiveViews.IsBaseView(CurrentAdaptiveView)) {
        var p = Placed;
        SetAdaptedStates(AdaptiveViews.GetId(CurrentAdaptiveView), g);

        if(p) SpecState.Placed = BoolOverride.TRUE;
      }
    }

    public bool IsUnplacedInAllViews() {
      var view = CurrentAdaptiveView;
      if(view == null || view.Default) {
        // In the default view, or with no view, the object counts as unplaced only if no adapted
        // state is placed.
        return AdaptedStates.All(s => !Quaratia.Constants.BoolOverrideExtensions.True(s.Value.Placed));
      }

      var id = view.Id;
      // In any other view, a placed reference object means the answer is false. The current view's
      // own entry is then skipped.
      if(Owner.ReferenceObject.Placed) return false;
      return AdaptedStates.All(s => s.Key == id || !Quaratia.Constants.BoolOverrideExtensions.True(s.Value.Placed));
    }

    /// <summary>
    /// Returns <b>true</b> if the diagram object is visible from settings.
    /// Optionally the <see cref="TopParent"/>'s visibility is also taken into consideration.
    /// </summary>
    /// <param name="includeParents">Determines whether the visibility of the parents is taken into account or not.</param>
    public bool IsVisibleFromSettings(bool includeParents = false) {
      if(!VisibleFromSettings) return false;
      if(!includeParents) return true;
      // A null TopParent ends the walk, so a root's answer depends only on its own setting.
      return TopParent == null || TopParent.IsVisibleFromSettings(true);
    }

    private Vector LocalLocation {
      get { return !IsContained ? SpecState.Location : uI2k.Value; }
    }

    public new virtual Vector Location {
      // A contained object rounds midpoints to even and any other object rounds them away from
      // zero, so an x of 2.5 becomes 2 or 3.
      get { return LocalLocation.Round(0, IsContained ? MidpointRounding.ToEven : MidpointRounding.AwayFromZero); }
    }

    public void SetLocation(Vector x, bool includeChildren = false, bool requestResize = true) {
      // The check compares the unrounded local value, so a move below the rounding step still goes
      // through.
      if(LocalLocation == x) return;
      if(requestResize) RequestResize();
      // The value spans the adapted states, children included, only when the state is not
      // overridden and either children are requested or adaptive location is not allowed.
      SetLocationInternal(x, !CurrentState.Overridden && (includeChildren || !AllowAdaptiveLocation), true);
      InternalRuleTracing(false, true);
      if(CurrentState.Overridden) return;
      // Listeners hear of the move only after the value is stored and rule tracing has run.
      OnLocationChanged(EventArgs.Empty);
    }

    void SetLocationInternal(Vector x, bool includeChildren = false, bool root = true) {
      // A contained object keeps its own value in uI2k, and neither the spec state nor the adapted
      // states are written.
      if(IsContained) {
        uI2k.Value = x;
        return;
      }

      if(!includeChildren) {
        SpecState.Location = x;
        return;
      }
      SetAdaptedState(PName.LOCATION, x, includeChildren: true, root: root);
    }

    public void SetLocation(Vector x, AdaptiveView view) {
      AddState(PName.LOCATION, x, view);
    }

    public Vector GetLocation(AdaptiveView view) {
      return GetSpecState(view).Location;
    }

    public event EventHandler? OverriddenResized {
      add {
        // The weak event store is made on the first subscription, so raising before any subscriber
        // is a no-op.
        if(qI2D == null) qI2D = new global::pIyO.SimpleWeakEvent();
        qI2D.Add(value, true);
      }
      remove {
        qI2D?.Remove(value);
      }
    }

    protected virtual void OnOverriddenResized(EventArgs? e) {
      qI2D?.Raise(this, e);
    }

    private Size LocalSize {
      get { return !IsContained ? SpecState.Size : kI2C.Value; }
    }

    public new virtual Size Size {
      get { return LocalSize.Round(0, MidpointRounding.AwayFromZero); }
    }

    protected virtual Size CorrectedSize(Size size) => size;

    public void SetSize(Size size, bool includeChildren = false, bool requestResize = true) {
      // The size is rounded before CorrectedSize and again after it, so an override's result still
      // keeps MaxPrecisionName.
      var correctedSize = CorrectedSize(size.RoundHalfUp(MaxPrecisionName));
      size = correctedSize.RoundHalfUp(MaxPrecisionName);
      if(LocalSize == size) return;
      if(requestResize) RequestResize();
      SetSizeInternal(size, !CurrentState.Overridden && (includeChildren || !AllowAdaptive), true);
      InternalRuleTracing(false, true);
      // An overridden state raises OverriddenResized and not Resized.
      if(CurrentState.Overridden) {
        OnOverriddenResized(EventArgs.Empty);
        return;
      }
      OnResized(EventArgs.Empty);
    }

    void SetSizeInternal(Size size, bool includeChildren = false, bool root = true) {
      if(IsContained) {
        kI2C.Value = size;
        return;
      }

      if(!includeChildren) {
        SpecState.Size = size;
        return;
      }
      SetAdaptedState(PName.SIZE, size, includeChildren: true, root: root);
    }

    public void SetSize(Size x, AdaptiveView view) {
      AddState(PName.SIZE, x, view);
    }

    public Size GetSize(AdaptiveView view) {
      return GetSpecState(view).Size;
    }

    public new virtual Rect Rect {
      get {
        return new Rect(Location, Size);
      }
    }

    public void SetRect(Rect r, bool includeChildren = false) {
      // Size is set before location, inside a binding-suppression scope that ends when the using
      // block is disposed.
      using(var suppressBinding = NewSuppressBinding()) {
        SetSize(r.Size, includeChildren);
        SetLocation(r.Location, includeChildren);
      }
    }

    public new double X {
      get { return Location.X; }
    }

    public new double Y {
      get { return Location.Y; }
    }

    public new double Height {
      get { return Size.Height; }
    }

    public new double Width {
      get { return Size.Width; }
    }

    public new double Right {
      get {
        // The sum uses the rounded Location and Size, so it matches Rect rather than the raw
        // stored values.
        return Location.X + Size.Width;
      }
    }

    public new double Bottom {
      get {
        return Location.Y + Size.Height;
      }
    }

    protected bool IsRotated() { return a0sx != -3.702276e+07; }

    public ChangeRotation BeginRotationChange(double dR = 0) {
      return new ChangeRotation(this, dR);
    }

    public override double Rotation {
      get {
        // When a0sx differs from the constant tested in IsRotated, that value wins over
        // capabilities and the spec state.
        if(IsRotated()) return a0sx;
        if(!Capabilities.SupportsRotation()) return 0;
        return SpecState.Rotation;
      }
    }

    public double TextRotation { get { return Rotation; } }

    public void SetRotation(double r, double dR, AdaptiveView view) {
      AddState(PName.ROTATION, r, view);
    }

    public double GetRotation(AdaptiveView view) {
      return GetSpecState(view).Rotation;
    }

    /// <summary>
    /// Gets the index of the diagram object among all diagram objects of its diagram.
    /// </summary>
    public int Depth => Diagram.DiagramObjects.Flatten(true).IndexOf(this);

    public virtual Rect RectForArrowRendering => RectInDiagram - BorderWidth / 2d;

    public virtual Rect RectInDiagram {
      get {
        // Results are cached per CurModelID. A cached default(Rect) counts as absent, so such a
        // rect is worked out again on every read.
        var ri = gI26.GetValueOrDefault(CurModelID, default(Rect));

        return ri != default(Rect) ? ri : (gI26[CurModelID] = RectInDiagramInternal);
      }
    }

    /// <summary>
    /// The rect pairs the position summed over the container chain with this object's own size.
    /// </summary>
    protected virtual Rect RectInDiagramInternal => new Rect(LocationInDiagram, Size);

    public new virtual Vector LocationInDiagram {
      get {
        var p = Container as DiagramObject;
        // The walk climbs through DiagramObject containers and stops at the first container that
        // is not one, adding each container's location in turn.
        return p == null ? Location : Location + p.LocationInDiagram;
      }
    }

    public Vector CenterInDiagram {
      get { return LocationInDiagram + Center(null); }
    }
  }
}
