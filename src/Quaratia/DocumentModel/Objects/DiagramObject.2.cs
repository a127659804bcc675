/*
 * Handles placement, rendering, preview and override trapping for diagram objects. Render paints
 * the object, then renders its children recursively, skipping any that fall outside the current
 * clip. The trap methods apply an override under an integer key and return a disposable that
 * releases it, so callers must dispose them to restore state. HandleOverride sends one request to
 * several holders, then repaints.
 */
namespace Quaratia.DocumentModel.Objects;

using System;
using System.Collections.Generic;
using System.Linq;

using Quaratia.Constants;

using Quaratia.Platform;
using Quaratia.Platform.Controls;
using Quaratia.Platform.ObjectPersistanceContext;
using Quaratia.Platform.Styles;
using Quaratia.Renderer;
using Quaratia.Utils;

using kUtils;
using AxColor = global::XrKJ.WrKo;

using static System.MidpointRounding;
using PanelState = global::Quaratia.Diagram.Interface.PanelState;
using AxPoint = global::Quaratia.Geometry.Vector2D;

public abstract partial class DiagramObject : IInteractive, IEvaluationContext, IAttributedObject
{
	public virtual void SetLocation(AxPoint loc, IEnumerable<DiagramObject> additionalKnownObjects, bool forceMove = false)
	{
		// When forced, or when adaptive location is off, the move goes to Move. Otherwise loc is
		// an offset added to the leftmost bounds origin and to each holder that already has a
		// location: leftmost at (10,20) with loc (5,0) gives (15,20).
		if (forceMove || !AllowAdaptiveLocation)
		{
			Move(loc, additionalKnownObjects, forceMove, false, false);
		}
		else
		{
			_SetValueNotification(PName.LOCATION, GetLeftmostBounds().Location + loc, false, true);
			foreach (var valueHolder in xIpA.Values)
			{
				if (valueHolder.isValueSet(PName.LOCATION))
					valueHolder.Location += loc;
			}
			OnLocationChanged(EventArgs.Empty);
		}
	}

	public void ApplyTransform(RenderTransform transform)
	{
		// The parent's transform is applied first, so ancestor translations stack outermost to
		// innermost before this object's own Location.
		var container = GetParentContainer();
		if (container != null)
			container.ApplyTransform(transform);
		transform.Translate(Location);
	}

	public bool UsesLeftAlignForm
	{
		get
		{
			// Contained objects never use the left-align form; any other object uses it when any
			// one of the four capability checks passes.
			if (IsContained)
				return false;

			if (CapabilityChecks.Selected(Capabilities))
				return true;

			if (CapabilityChecks.Disabled(Capabilities))
				return true;

			if (CapabilityChecks.Hint(Capabilities))
				return true;

			return CapabilityChecks.Error(Capabilities);
		}
	}

	protected override bool DelayRender => false;

	public void Render(RenderContext context, bool renderLayerChildren = false)
	{
		if (!ShouldRender())
			return;

		using (iIpT.BeginRender(context))
		{
			// With DelayRender false, PaintMe runs before the children, so the children draw on
			// top; an override returning true paints after them.
			if (!DelayRender)
				PaintMe(context);

			IEnumerable<DiagramObject> children = (this as IDiagramObjectContainer)?.DiagramObjects;
			var offset = AxPoint.Empty;
			var layer = this as Layer;
			// Only a Layer that is not a container takes its children from nested objects; offset
			// equals Location, so the pushed translation is zero for them.
			if (children == null && renderLayerChildren && layer != null)
			{
				children = layer.GetNestedObjects(false);
				offset = layer.Location;
			}

			if (children != null)
			{
				var transform = context.GetTransform();
				using (TransformScope.Push(transform, Location - offset, double.NaN, double.NaN))
				{
					foreach (var child in children)
					{
						// The clip bounds are read inside the pushed scope, and each child is
						// rendered with renderLayerChildren false, so only one level of layer
						// nesting expands.
						var clip = transform.GetClipBounds();
						if (clip.IntersectsWith(child.GetRenderBounds()))
							child.Render(context, false);
					}
				}
			}

			if (DelayRender)
				PaintMe(context);
		}
	}

	public bool HasIPState
	{
		get
		{
			// Returns true when the own flag is set, or when a parent object or a panel state's
			// owner reports it; a root with neither returns false.
			if (TIpb)
				return true;

			if (GetParentContainer() is DiagramObject parent)
				return parent.HasIPState;

			var state = GetParentContainer() as PanelState;
			var owner = state?.GetOwner();
			if (owner != null)
				return owner.HasIPState;

			return false;
		}
	}

	public IDisposable Pin()
	{
		// An object that is already pinned returns null, so only the first caller gets the
		// disposable that runs ClearPin.
		if (BIpj)
			return null;
		BIpj = true;
		return new DisposableAction(ClearPin, null);
	}

	public new IDisposable TrapPreviewStyle(int repeaterLimit = 10)
	{
		// Collects traps for layer children and for descendant repeaters (repeaterLimit -1 skips
		// repeaters), then wraps them in an override trap under a fresh key.
		var disposable = new HashListDisposable(Array.Empty<IDisposable>());
		if (this is Layer layer)
		{
			disposable.AddBack(layer.DiagramObjects.Select(c => c.TrapPreviewStyle()));
		}
		if (repeaterLimit != -1)
		{
			disposable.AddBack(ObjectTraversal.EnumerateDescendants(this, false, true, true, false, null).OfType<Repeater>().Select(r => TrapRepeaterPreview(r, repeaterLimit)));
		}

		var toReturn = TrapOverrides(disposable);
		var inheritedStyle = PlacedStyleToInherit;
		if (inheritedStyle != null)
		{
			var previewStyle = PreviewStyleHolder();
			var style = new StyleLayers(new[] { new ObjectUpdate(NonInteractiveStyle(), "PreviewStyle", false), inheritedStyle });
			style.SetApplied(false);
			previewStyle.Value = style;

			if (this is TextRectObject textRect)
				textRect.SetReferenceTrapLine(false);
			if (this is VectorShape me)
				me.ShowOverridableLine(false);
		}

		// Visibility is forced; if the object is still not visible, the parent is trapped too and
		// both disposables are combined.
		GetDisplaySettings().Placed = BoolOverride.TRUE;
		SetForcedVisible(true);
		VisibleFromSettings = true;
		Visible = true;
		if (!Visible && GetParentContainer() is DiagramObject parent)
			toReturn = new HashListDisposable(new IDisposable[] { parent.TrapPreviewStyle(10), toReturn });
		return toReturn;
	}

	public void Ungreyed()
	{
		// Key 666 is shared by Ungreyed, GreyedInteraction and DisabledInteractionOverride;
		// Ungreyed issues an override only when 666 is not already the current key.
		if (PreviewStyleHolder().CurrentOverrideKey() != 666)
			HandleOverride(new OverrideRequest(OverridableAction.Override, 666, true, false));
	}

	public void GreyedInteraction() => HandleOverride(new OverrideRequest(OverridableAction.Disable, 666, true, true));

	public IDisposable DisabledInteractionOverride() => TrapOverride(666);
	
	/// <summary>
	/// A fresh key from OverrideKeys.Next lets nested traps release independently.
	/// </summary>
	private IDisposable TrapOverrides(IDisposable extraTrap) =>
		TrapOverrides(OverrideKeys.Next(), extraTrap);

	public new IDisposable TrapOverrides(int rootKey, IDisposable extraTrap)
	{
		HandleOverride(new OverrideRequest(OverridableAction.Override, rootKey, true, false));
		return new DisposableAction(() => ReleaseOverride(rootKey), extraTrap);
	}

	public IDisposable TrapOverride(int rootKey)
	{
		HandleOverride(new OverrideRequest(OverridableAction.Disable, rootKey, false, false));
		return new DisposableAction(() => ReleaseDisable(rootKey), null);
	}

	public virtual void HandleOverride(OverrideRequest request)
	{
		// Contained objects ignore overrides entirely.
		if (IsContained)
			return;

		// Render state is invalidated first; Reset also clears the root key before the same
		// request goes to the other holders, and the interactivity event fires only for disable or
		// enable.
		iIpT.MarkValid(false);
		eIp1.ApplyOverride(request, ApplyOverrideStyle);
		if (request.Reset)
			eIp1.ResetOverride(request.RootKey, ResetOverrideStyle);
		JI2l.ApplyOverride(request, null);
		iI2Z.ApplyOverride(request, null);
		DI2e.ApplyOverride(request, null);
		BI20.ApplyOverride(request, null);
		oIps.ApplyOverride(request, null);
		if (request.Disable || request.Enable)
			OnInteractivityChanged();
		RepaintThis(true, true);
	}

	public override string ToString()
	{
		string text;
		try
		{
			// Each part is guarded by try/catch so ToString does not throw; the text is shortened
			// to 10 characters.
			text = AttributedString?.Text.Shorten(10, false) ?? "";
		}
		catch
		{
			text = "<error>";
		}
		string rectangle;
		try
		{
			var rect = Rect;
			rectangle = rect.ToString();
		}
		catch
		{
			rectangle = "Wat. Check out AFq6.PIm98.ToString()";
		}

		return string.Format("{0} ({1}) id: {3} rect: {2}", ShortName(), text, rectangle, GetObjectId());
	}

	private bool AreLocationsfInterpolated()
	{
		// With no stored points this returns false; it returns true when the count differs or any
		// key is missing or has a different unit-relative location.
		if (iI2n == null)
		{
			return false;
		}
		var connectorPoints = ConnectorPoints;
		if (iI2n.Count() != connectorPoints.Count())
		{
			return true;
		}
		foreach (var code in connectorPoints.Keys)
		{
			if (!iI2n.ContainsKey(code) || iI2n[code].UnitRelativeLocation != connectorPoints[code].UnitRelativeLocation)
			{
				return true;
			}
		}
		return false;
	}

	public ObjectConstraints Constraints
	{
		get => CIpi;
		private set => CIpi = value;
	}

	private void SetupDefaultStyle()
	{
		// Defaults apply only when the display settings allow them: a 1-wide solid border and the
		// default fill.
		if (!GetDisplaySettings().ShouldApplyDefaults(true))
			return;

		BorderWidth = 1d;
		LinePattern = LineStyle.Solid;
		BorderFill = new SolidFill(AxColor.FromArgb(0xFF797979u));
		Fill = new SolidFill(AxColor.DefaultFillColor());
	}

	private void RoundStyleGeometry(ObjectUpdate style)
	{
		// Rounds to whole units with ToEven, so 2.5 becomes 2 and 3.5 becomes 4.
		if (style.isValueSet(PName.LOCATION))
			style.Location = style.Location.Round(0, ToEven);

		if (style.isValueSet(PName.SIZE))
			style.Size = style.Size.Round(0, ToEven);
	}
}
