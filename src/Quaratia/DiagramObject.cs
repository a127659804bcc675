using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using Quaratia;
using Quaratia.Constants;
using Quaratia.DiagramObjects.Arrow;
using Quaratia.Geometry;
using Quaratia.Geometry.Constants;
using Quaratia.Styles;
using Quaratia.Platform;
using Quaratia.Platform.Commands;
using Quaratia.Platform.Controls;
using Quaratia.Shapes;
using Quaratia.Widgets;
using Quaratia.WPF.Adorners;
using Quaratia.Platform.Widgets;

namespace Quaratia
{
	/// <summary>
	/// Wireframe diagram object model base class.
	/// </summary>
	public abstract partial class DiagramObject : NamedObject, IScope, IInteractable, IHasRenderData
	{
		/// <summary>
		/// Sets the placed value from the given controls: ignored when all of them are placed,
		/// false when none of them are, true otherwise.
		/// </summary>
		public void SetPlaced(IEnumerable<PlatformControl> controls, WPF.Adorners.WorkspaceExplorerView workspace)
		{
			// With no controls, the first All check is true and the result is IGNORE.
			var value = BoolOverride.TRUE;
			if (controls.All(c => c.PlacedResolver.AllTrue))
			{
				value = BoolOverride.IGNORE;
			}
			else if (controls.All(c => c.PlacedResolver.AllFalse))
			{
				value = BoolOverride.FALSE;
			}
			SetPlaced(value, workspace);
		}

		public void SetPlaced(BoolOverride value, WPF.Adorners.WorkspaceExplorerView workspace)
		{
			SetOv(PName.PLACED, value, workspace);
		}

		/// <summary>Gets the current placed value for the given page/master.</summary>
		public BoolOverride GetPlaced(WPF.Adorners.WorkspaceExplorerView workspace)
		{
			return GetSR(workspace).Placed;
		}

		public void SetHidden(IEnumerable<Guid> val)
		{
			// Hidden lists are stored only for non-base adaptive views; on the base view the call
			// does nothing.
			if (!CurrentAdaptiveView.UseBase())
			{
				// Placed is read before SetSA because setting the hidden list may change it; the
				// saved value is written back afterwards.
				var isPlaced = Placed;
				SetSA(CurrentAdaptiveView.UseID(), val);
				// Force value to current placed to avoid creating new placed value
				if (isPlaced)
				{
					CurrentSceneRenderData.Placed = BoolOverride.TRUE;
				}
			}
		}

		public bool PageAndAdaptiveViewPlaced()
		{
			WPF.Adorners.WorkspaceExplorerView curWorkspace = CurrentAdaptiveView;
			if (curWorkspace == null || curWorkspace.Default)
			{
				return PlacedResolver.All(kvp => kvp.Value.PlacedResolver.AllTrue);
			}

			var id = curWorkspace.Id;
			// A placed override on the current adaptive view makes the object count as not placed
			// there, whatever the resolver says.
			if (AdaptiveRenderData.GetOverrides().Placed)
			{
				return false;
			}

			// Entries for other views are skipped, so only the current view's entry must be fully
			// placed.
			return PlacedResolver.All(kvp => kvp.Key != id || kvp.Value.PlacedResolver.AllTrue);
		}

		/// <summary>
		/// Whether or not the diagram object is visible from its settings.
		/// </summary>
		public bool VisibleFromSettings
		{
			get { return s0sJ.Value; }
			set
			{
				if (s0sJ.Value != value)
				{
					// The render cache is invalidated before the value changes so the next render
					// uses the new visibility.
					RenderCache.Invalidate(true);

					// Ensure that the value is unlocked.  This ensures that any text being rendered
					// for the page will take this new value into account, since VisibleFromSettings is
					// used for that.
					EnsureVisibleUnlocked(false, true);

					s0sJ.Value = value;
					// Change handlers and the commit run only for a non-overridden value; an
					// overridden value is stored uncommitted.
					if (!s0sJ.Overridden)
					{
						OnVisibleChanged();
						s0sJ.Commit();
					}
				}
			}
		}

		/// <summary>
		/// Indicates whether this object is visible from its settings.
		/// If the optional parameter checkParents is set, the parent object
		/// has to be shown as well.
		/// </summary>
		public bool Shown(bool checkParents = false)
		{
			if (!VisibleFromSettings)
				return false;

			// Recursion walks every ancestor, so any hidden ancestor makes the result false.
			if (checkParents && ParentDiagramObject != null)
				return ParentDiagramObject.Shown(true);

			return true;
		}

		#region Location

		public event EventHandler LocationChanged
		{
			add
			{
				if (C0su == null)
				{
					C0su = new global::pIyO.SimpleWeakEvent();
				}
				// Handler lists are created lazily, so objects with no subscribers carry no list
				// and raising is a no-op.
				C0su.Add(value, true);
			}
			remove
			{
				C0su?.Remove(value);
			}
		}

		protected virtual void OnLocationChanged(EventArgs e)
		{
			C0su?.Raise(this, e);
		}

		/// <summary>
		/// Unadjusted location of widget.  It is important that outside classes use Location and not this
		/// in case the object has footnotes.
		/// </summary>
		private PointF LocationUnadjusted
		{
			get
			{
				return IsContained ? P0sq.Value : CurrentSceneRenderData.Location;
			}
		}

		/// <summary>
		/// Gets the DiagramObject's loc.
		/// </summary>
		public virtual PointF Location
		{
			// Contained objects round halves to even, others away from zero, so a value of 2.5
			// gives 2 when contained and 3 otherwise.
			get { return LocationUnadjusted.Round(0, IsContained ? MidpointRounding.ToEven : MidpointRounding.AwayFromZero); }
		}

		/// <summary>
		/// Sets this object's loc, filters out no change assignments.
		/// </summary>
		/// <param name="loc"></param>
		/// <param name="ignoreFootnotes"></param>
		/// <param name="notifyChanged"></param>
		public void SetLocation(PointF loc, bool ignoreFootnotes = false, bool notifyChanged = true)
		{
			// The test uses the unrounded location, so a value that rounds to the same Location
			// still counts as a change.
			if (LocationUnadjusted == loc)
				return;

			if (notifyChanged)
			{
				NotifyChanging();
			}

			// Same rule as for size: all views are written only outside an override and when
			// footnotes are ignored or adaptive locations are disallowed.
			SetLocationInternal(loc, !CurrentOverride.Overridden && (ignoreFootnotes || !AllowAdaptiveLocation), true);
			EnsureVisibleUnlocked(false, true);

			// LocationChanged is not raised while the current value is overridden.
			if (!CurrentOverride.Overridden)
			{
				OnLocationChanged(EventArgs.Empty);
			}
		}

		private void SetLocationInternal(PointF loc, bool setAllViews = false, bool notifyChanged = true)
		{
			if (IsContained)
			{
				P0sq.Value = loc;
			}
			else if (setAllViews)
			{
				SetMI(PName.LOCATION, loc, true, notifyChanged);
			}
			else
			{
				CurrentSceneRenderData.Location = loc;
			}
		}

		/// <summary>
		/// Direct setter for the loc render data value for this object.
		/// </summary>
		/// <param name="location"></param>
		/// <param name="workspace"></param>
		public void SetLocation(PointF location, WorkspaceExplorerView workspace)
		{
			this.SetOv(PName.LOCATION, location, workspace);
		}

		/// <summary>
		/// Direct getter for the loc render data value for this object.
		/// </summary>
		/// <param name="workspace"></param>
		/// <returns></returns>
		public PointF GetLocation(WorkspaceExplorerView workspace)
		{
			return this.GetSR(workspace).Location;
		}


		#endregion

		#region Size

		public event EventHandler Resized
		{
			add
			{
				if (T0s4 == null)
				{
					T0s4 = new global::pIyO.SimpleWeakEvent();
				}
				T0s4.Add(value, true);
			}
			remove
			{
				T0s4?.Remove(value);
			}
		}

		protected virtual void OnResized(EventArgs args)
		{
			T0s4?.Raise(this, args);
		}

		public event EventHandler OverriddenResized
		{
			add
			{
				if (H0sO == null)
				{
					H0sO = new global::pIyO.SimpleWeakEvent();
				}
				H0sO.Add(value, true);
			}
			remove
			{
				H0sO?.Remove(value);
			}
		}

		protected virtual void OnOverriddenResized(EventArgs args)
		{
			H0sO?.Raise(this, args);
		}

		/// <summary>
		/// Unadjusted size of widget.  It is important that outside classes use Size and not this
		/// in case the object has footnotes.
		/// </summary>
		private SizeF SizeUnadjusted
		{
			get
			{
				return IsContained ? r0sR.Value : CurrentSceneRenderData.Size;
			}
		}

		/// <summary>
		/// Gets the size of the DiagramObject.
		/// </summary>
		public virtual SizeF Size
		{
			get { return SizeUnadjusted.Round(0, MidpointRounding.AwayFromZero); }
		}

		/// <summary>
		/// True if this diagram object can have adaptive sizing.
		/// </summary>
		protected virtual bool AllowAdaptive
		{
			get { return true; }
		}

		/// <summary>
		/// True if this diagram object can have adaptive locations.
		/// </summary>
		protected virtual bool AllowAdaptiveLocation
		{
			get { return true; }
		}

		/// <summary>
		/// Allows diagram objects to modify the given size.
		/// </summary>
		protected virtual SizeF GetAdjustedSize(SizeF sz)
		{
			return sz;
		}

		/// <summary>
		/// Sets the size of the object, filters out no change size setting.
		/// </summary>
		/// <param name="size"></param>
		/// <param name="ignoreFootnotes"></param>
		/// <param name="notifyChanged"></param>
		public void SetSize(SizeF size, bool ignoreFootnotes = false, bool notifyChanged = true)
		{
			// The minimum size is applied both before and after GetAdjustedSize, so an override
			// that shrinks the size below MinDiagramSize is still clamped back up.
			var adjustedSize = GetAdjustedSize(size.LessThan(MinDiagramSize));
			size = adjustedSize.LessThan(MinDiagramSize);
			// The comparison is against the clamped and adjusted size, so a request that clamps to
			// the current size raises no change notification and no resize event.
			if (SizeUnadjusted == size)
				return;

			if (notifyChanged)
			{
				NotifyChanging();
			}

			// Sizes go to every adaptive view only when no override is active and either footnotes
			// are ignored or the object disallows adaptive sizing; otherwise only the current view
			// changes.
			SetSizeInternal(size, !CurrentOverride.Overridden && (ignoreFootnotes || !AllowAdaptive), true);
			EnsureVisibleUnlocked(false, true);

			// An overridden change raises OverriddenResized instead of Resized, so Resized
			// listeners see only changes to the base value.
			if (CurrentOverride.Overridden)
			{
				OnOverriddenResized(EventArgs.Empty);
			}
			else
			{
				OnResized(EventArgs.Empty);
			}
		}

		private void SetSizeInternal(SizeF size, bool setAllViews = false, bool notifyChanged = true)
		{
			if (IsContained)
			{
				r0sR.Value = size;
			}
			else if (setAllViews)
			{
				SetMI(PName.SIZE, size, true, notifyChanged);
			}
			else
			{
				CurrentSceneRenderData.Size = size;
			}
		}

		/// <summary>
		/// Direct setter for the size render data value for this object.
		/// </summary>
		public void SetSize(SizeF value, WorkspaceExplorerView workspace)
		{
			SetOv(PName.SIZE, value, workspace);
		}

		/// <summary>
		/// Direct getter for the size render data value for this object.
		/// </summary>
		public SizeF GetSize(WorkspaceExplorerView workspace)
		{
			return GetSR(workspace).Size;
		}


		#endregion

		#region Rect

		public virtual RectangleF Rect
		{
			get { return new RectangleF(Location, Size); }
		}

		public void SetRect(RectangleF val, bool ignoreFootnotes = false)
		{
			// Size is set before location inside one update batch, so both changes are grouped and
			// size clamping happens before the move.
			using (BeginUpdate())
			{
				SetSize(val.Size, ignoreFootnotes);
				SetLocation(val.Location, ignoreFootnotes);
			}
		}

		 #endregion

		#region XYWH
		public double X { get { return Location.X; } }

		public double Y { get { return Location.Y; } }

		public double Height { get { return Size.Height; } }

		public double Width { get { return Size.Width; } }

		public double Right { get { return Location.X + Size.Width; } }

		public double Bottom { get { return Location.Y + Size.Height; } }

		#endregion

		#region Rotation

		/// <summary>
		/// Whether or not this object holds a rotation value of its own.
		/// </summary>
		protected bool IsNonDefaultRotationValue
		{
			// The stored rotation counts as the object's own only when it differs from this exact
			// sentinel; any other value, including zero, takes precedence over the capability
			// check and the scene render data.
			get { return a0sx != -3.702276e+07; }
		}

		public RotationScope CreateRotationScope(double height = 0d)
		{
			return new RotationScope(this, height);
		}

		/// <summary>
		/// Gets the diagram objects rotation.
		/// </summary>
		public virtual double Rotation
		{
			get
			{
				if (IsNonDefaultRotationValue)
					return a0sx;

				// Objects without the rotation capability report zero even if the scene data holds
				// a rotation.
				if (!Capabilities.Rotation())
					return 0d;

				return CurrentSceneRenderData.Rotation;
			}
		}

		public double TextRotation => Rotation;

		/// <summary>
		/// Sets the DiagramObjects rotation, if its capabilities allow.
		/// </summary>
		/// <param name="rotation">double</param>
		public void SetRotation(double rotation, double height = 0.0)
		{
			// Without the rotation capability nothing changes and no change notification is sent.
			if (!Capabilities.Rotation())
				return;

			NotifyChanging();
			CurrentSceneRenderData.Rotation = rotation;
		}

		/// <summary>
		/// Object override function to allow editor children to override 
		/// the object parent function.  Sets the rotation value based on
		/// the current object view.
		/// </summary>
		public void SetRotation(double value, double height, WorkspaceExplorerView view)
		{
			SetOv(PName.ROTATION, value, view);
		}

		/// <summary>
		/// Object override function to allow editor children to override 
		/// the object parent function.  Gets the rotation value based on
		/// the current object view.
		/// </summary>
		public double GetRotation(WorkspaceExplorerView view)
		{
			return GetSR(view).Rotation;
		}

		#endregion

		/// <summary>
		/// Index of this DiagramObject in its Page's DiagramObjects collection.
		/// </summary>
		public int LayerDepth
		{
			// Indexes the whole traversed tree, so this walks every object on the page on each
			// read and yields -1 if this object is absent.
			get { return Page.DiagramObjects.TraverseDiagramTree(true).IndexOf(this); }
		}

		#region RectForArrowRendering and RectInDiagram

		/// <summary>
		/// A property for having arrows come into contact with the border, even if there is one.
		/// </summary>
		public virtual RectangleF RectForArrowRendering => RectInDiagram - BorderWidth / 2d;
		/// <summary>
		/// A slightly expensive property to get this object's rect.  Stores results in a Dictionary.
		/// </summary>
		/// <returns></returns>
		public virtual RectangleF RectInDiagram
		{
			get
			{
				// A cached rectangle equal to default(RectangleF) is treated as missing, so an
				// object whose rect in the diagram is genuinely empty at the origin is recomputed
				// on every read.
				var rect = Q0sa.GetOrDefault(ScopeElementId);

				if (rect != default(RectangleF))
				{
					return rect;
				}

				// The cache is keyed by ScopeElementId, so objects sharing that id share one
				// cached rect; the stored value stays until the dictionary is cleared elsewhere.
				Q0sa[ScopeElementId] = RectInDiagramInternal;
				return Q0sa[ScopeElementId];
			}
		}

		protected virtual RectangleF RectInDiagramInternal
			=> new RectangleF(LocationInDiagram, Size);

		public virtual PointF LocationInDiagram
		{
			get
			{
				var parent = Parent as DiagramObject;
				if (parent != null)
				{
					// Locations are relative to the parent, so a parent at (10, 20) and a child at
					// (5, 5) gives (15, 25) in the diagram.
					return Location + parent.LocationInDiagram;
				}

				return Location;
			}
		}

		/// <summary>
		/// Gets the loc of this object on the page, this includes loc offset from parents.
		/// </summary>
		/// <returns></returns>
		public PointF LocationInPage
		{
			get { return LocationInDiagram + OffsetToEditorDiagram(null); }
		}

		#endregion
	}
}
