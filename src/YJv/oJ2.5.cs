/*
 * Part of a diagram object class. It moves the object either directly or through adaptive per-view
 * styles, and builds the current transform by walking up the chain of containers. It renders the
 * object and its children, drawing only children that fall inside the clip. It also sets up
 * preview styles and visibility inside disposable override scopes, and pushes each override
 * request through the object's several override sets. Smaller helpers cover diagnostics text,
 * comparing connector points, default border and fill, and rounding style geometry.
 */
using System;
using System.Collections.Generic;
using Quaratia.DocumentModel.Objects;
using Quaratia.Platform;
using Quaratia.Utils;

#nullable disable

namespace YJv
{
	public abstract partial class oJ2 : pxsC.gxsT, uJ0.ILifeCycleItem, SJf.NJO, Gxd9.MxdE
	{
		/// <summary>
		/// An unforced move of an adaptive object goes through MoveAdaptive with a new empty
		/// nF8.qFa as the moved set. Any other case sets Location + offset through q0h3 and passes
		/// force on.
		/// </summary>
		public virtual void SetLocationFromOffsetAdaptive(global::Geometry.Vector2D offset, bool force = false)
		{
			if (!force && AllowAdaptiveLocation)
			{
				MoveAdaptive(offset, new nF8.qFa(), false);
				return;
			}
			q0h3(Location + offset, force, false);
		}

		/// <summary>
		/// The movedObjects argument is used only on the Move path. The adaptive path writes the
		/// location property, shifts the styles and raises OnLocationChanged once at the end.
		/// </summary>
		public virtual void MoveAdaptive(global::Geometry.Vector2D offset, IEnumerable<oJ2> movedObjects, bool force = false)
		{
			if (force || !AllowAdaptiveLocation)
			{
				Move(offset, movedObjects, force, false, false);
				return;
			}
			// The new value is based on i00W().Location, not on Location. For example, an i00W
			// location of (10,5) with offset (2,0) gives (12,5).
			I0MJ(Quaratia.Constants.PName.LOCATION, i00W().Location + offset, false, true);
			foreach (HxxX.lxxp style in G0sF.Values)
			{
				if (Jxxn.nxxf.Fm3h(style.LmJy()))
				{
					yxda.Cxdq<global::Geometry.Vector2D> location = style.LmJy();
					// Only styles whose location passes Fm3h are shifted; the others keep
					// inheriting.
					location.Value = location.Value + offset;
				}
			}
			OnLocationChanged(EventArgs.Empty);
		}

		/// <summary>
		/// Recursion applies the outermost container's transform first, then this object's Location
		/// through BCxN. A holder that is neither an oJ2 nor a page adds nothing before the
		/// object's own location.
		/// </summary>
		public void ApplyCurrentTransform(Ix7j.jx7C transform)
		{
			// The holder is another object or the page itself; both apply their own transform first.
			IDiagramObjectContainer container = R0Tc();
			if (container is oJ2 parent)
			{
				parent.ApplyCurrentTransform(transform);
			}
			else if (container is pJE.tJh page)
			{
				page.ApplyCurrentTransform(transform);
			}
			transform.BCxN(Location);
		}

		/// <summary>
		/// Contained objects always return false. Otherwise the result is true if any one of the
		/// four capability checks holds.
		/// </summary>
		public bool S0v4()
		{
			if (IsContained)
			{
				return false;
			}
			return Quaratia.Platform.Controls.CapabilitiesHelper.Selected(Capabilities)
				|| Quaratia.Platform.Controls.CapabilitiesHelper.Disabled(Capabilities)
				|| Quaratia.Platform.Controls.CapabilitiesHelper.Hint(Capabilities)
				|| Quaratia.Platform.Controls.CapabilitiesHelper.Error(Capabilities);
		}

		/// <summary>
		/// Decides whether this object draws itself (k0hn) before its children or after them, on
		/// top.
		/// </summary>
		protected virtual bool DelayRender
		{
			get
			{
				return false;
			}
		}

		/// <summary>
		/// Nothing is drawn when m0yf() is false. The q0sS state scope wraps the whole pass, so
		/// state changed while drawing is undone when it ends.
		/// </summary>
		public void S0M2(global::Quaratia.TypeDictionaryAutogen.Wrappers.RenderContext renderer, bool deep = false)
		{
			if (!m0yf())
			{
				return;
			}
			using (q0sS.BeginStateScope(renderer))
			{
				if (!DelayRender)
				{
					k0hn(renderer);
				}
				DiagramObjectContainer container = this as DiagramObjectContainer;
				IEnumerable<oJ2> children = container != null ? container.DiagramObjects : null;
				global::Geometry.Vector2D origin = global::Geometry.Vector2D.Zero;
				Layer layer = this as Layer;
				// The layer fallback applies only when this is not a DiagramObjectContainer, deep
				// is true and this is a Layer. The origin then becomes the layer's Location, and
				// the children's offset is Location - origin.
				if (children == null && deep && layer != null)
				{
					children = layer.GetNestedObjects(false);
					origin = layer.Location;
				}
				if (children != null)
				{
					Ix7j.jx7C transform = renderer.z0uW();
					// The translation stays pushed on the renderer's transform only for the
					// duration of the using block.
					using (exQj.dxQC.km68(transform, Location - origin, double.NaN, double.NaN))
					{
						foreach (oJ2 child in children)
						{
							// The clip is read after translation and tested against each child's
							// invalid rect, so children outside it are skipped. Children are
							// always drawn with deep false.
							gxqi.Qxqy clip = transform.dCyR();
							if (clip.MChw(child.InvalidRectInContainer()))
							{
								child.S0M2(renderer, false);
							}
						}
					}
				}
				if (DelayRender)
				{
					k0hn(renderer);
				}
			}
		}

		/// <summary>
		/// True if X0sU is set here or on any ancestor. The walk goes through oJ2 containers, or
		/// through an OYs.oFz holder's PCYZ() object, and returns false at the top.
		/// </summary>
		public bool z0vR()
		{
			if (X0sU)
			{
				return true;
			}
			oJ2 parent = R0Tc() as oJ2;
			if (parent != null)
			{
				return parent.z0vR();
			}
			OYs.oFz owner = R0Tc() as OYs.oFz;
			oJ2 ownerObject = owner != null ? owner.PCYZ() : null;
			if (ownerObject != null)
			{
				return owner.PCYZ().z0vR();
			}
			return false;
		}

		/// <summary>
		/// Guards against re-entry. The first call sets V0sn and returns a disposable that runs
		/// B0ym. While V0sn stays set, further calls return null.
		/// </summary>
		public IDisposable L0Mf()
		{
			if (V0sn)
			{
				return null;
			}
			V0sn = true;
			return new Disposables.DisposableAction(new Lg5.Ogg(B0ym), null);
		}

		/// <summary>
		/// Null unless the current view leaves placement at ignore; then the resolved style of the
		/// first view it is based on (nearest first, up the base views) whose placement is
		/// overridden and placed.
		/// </summary>
		public HxxX.lxxp PlacedStyleToInherit
		{
			get
			{
				if (!AllowAdaptive)
				{
					return null;
				}
				Jm8.Pma view = CurrentAdaptiveView;
				// A null current view falls back to the document's default view, so the views it is
				// based on can be walked.
				if (view == null)
				{
					view = uCEn().DefaultAdaptiveView;
				}
				if (!Jxxn.nxxf.Ignore(q0Ma(view)[Quaratia.Constants.PName.PLACED]))
				{
					return null;
				}
				// Walks from the nearest base view outward and returns the first style found. A
				// chain where no base view matches yields null.
				for (Jm8.Pma parent = view.GetParentView(); parent != null; parent = parent.GetParentView())
				{
					Sxxh.ixxc chain = q0Ma(parent);
					Bxdi.pxdy placed = (Bxdi.pxdy)chain[Quaratia.Constants.PName.PLACED];
					if (Jxxn.nxxf.Overridden(placed) && placed.Placed)
					{
						HxxX.lxxp style = chain.CreateStyle("placedStyle");
						style.SetOwner(Vmsi());
						// A layer's inherited style keeps only its placement settings.
						if (this is Layer)
						{
							style.KeepProps(Xxsz.fxsm.PlacementProps);
						}
						return style;
					}
				}
				return null;
			}
		}

		/// <summary>
		/// A repeaterLimit of -1 skips trapping repeaters. Layers also trap each direct child
		/// through ifz.
		/// </summary>
		public IDisposable TrapPreviewStyle(int repeaterLimit = 10)
		{
			DisposableGroups.DisposableGroup traps = new DisposableGroups.DisposableGroup(Array.Empty<IDisposable>());
			Layer layer = this as Layer;
			if (layer != null)
			{
				traps.AddRange(Wgh.zgc.Select<oJ2, IDisposable>(layer.DiagramObjects, new YgM.igb<oJ2, IDisposable>(ajx.ied.ifz)));
			}
			if (repeaterLimit != -1)
			{
				traps.AddRange(Wgh.zgc.Select<Repeater, IDisposable>(Wgh.zgc.ATu5<Repeater>(LJz.DiagramObjectExtensions.FlattenObject(this, false, true, true, false, null)), new YgM.igb<Repeater, IDisposable>(new ako { repeaterLimit = repeaterLimit }.iio)));
			}
			// A fresh key from KeyScope.NextId scopes these overrides, and the collected traps are
			// handed over as the extra disposable.
			IDisposable trap = TrapOverrides((IDisposable)traps);
			HxxX.lxxp inheritedStyle = PlacedStyleToInherit;
			if (inheritedStyle != null)
			{
				global::Overrides.OverridableValue<Sxxh.ixxc> styleOverride = h00J();
				// The replacement chain holds a new style followed by the inherited one, with base
				// inheritance turned off. Text rects and vector shapes then recompute their
				// geometry from it.
				Sxxh.ixxc styles = new Sxxh.ixxc(new HxxX.lxxp[] { new HxxX.lxxp(Vmsi(), wxDc.FxDB.bJku(293982), false), inheritedStyle });
				styles.SetInheritFromBase(false);
				styleOverride.Value = styles;
				TextRectObject textRect = this as TextRectObject;
				if (textRect != null)
				{
					textRect.UpdateRect(false);
				}
				VectorShape vectorShape = this as VectorShape;
				if (vectorShape != null)
				{
					vectorShape.InitializeNoDimension(false);
				}
			}
			r00O().Placed = Quaratia.Constants.BoolOverride.TRUE;
			ForceVisible = true;
			VisibleFromSettings = true;
			Visible = true;
			// If the object is still not visible after being forced, the parent oJ2 is trapped
			// too, with the default limit of 10. The parent's trap comes first in the returned
			// group.
			if (!Visible && R0Tc() is oJ2)
			{
				trap = new DisposableGroups.DisposableGroup(new IDisposable[] { ((oJ2)R0Tc()).TrapPreviewStyle(10), trap });
			}
			return trap;
		}

		/// <summary>
		/// The override under key 666 is requested only when h00J().LTW7() does not already report
		/// that key, so it is never applied twice.
		/// </summary>
		public void t0M5()
		{
			if (h00J().LTW7() != 666)
			{
				UpdateOverrides(new global::Quaratia.PluggableStatefulAPI.Events.OverrideRequest(OverridableAction.Override, 666, true, false));
			}
		}

		/// <summary>
		/// Disables the same key 666 used by t0M5, with both request flags true.
		/// </summary>
		public void U0Me()
		{
			UpdateOverrides(new global::Quaratia.PluggableStatefulAPI.Events.OverrideRequest(OverridableAction.Disable, 666, true, true));
		}

		public IDisposable T0Mc()
		{
			return E0MN(666);
		}

		private IDisposable TrapOverrides(IDisposable extraTrap)
		{
			return TrapOverrides(global::KeyScopes.KeyScope.NextId(), extraTrap);
		}

		/// <summary>
		/// The returned disposable runs akp.iir with this object and rootKey, and carries extraTrap
		/// as its second argument.
		/// </summary>
		public IDisposable TrapOverrides(int rootKey, IDisposable extraTrap)
		{
			UpdateOverrides(new global::Quaratia.PluggableStatefulAPI.Events.OverrideRequest(OverridableAction.Override, rootKey, true, false));
			return new Disposables.DisposableAction(new Lg5.Ogg(new akp { iiq = this, rootKey = rootKey }.iir), extraTrap);
		}

		/// <summary>
		/// Mirrors TrapOverrides, but sends a Disable request with both flags false.
		/// </summary>
		public IDisposable E0MN(int rootKey)
		{
			UpdateOverrides(new global::Quaratia.PluggableStatefulAPI.Events.OverrideRequest(OverridableAction.Disable, rootKey, false, false));
			return new Disposables.DisposableAction(new Lg5.Ogg(new akq { iis = this, rootKey = rootKey }.iit), null);
		}

		/// <summary>
		/// Contained objects ignore every request. The style cache is cleared first, then the style
		/// chain is updated (with G0yB on reset), then the five other override sets. A preview
		/// refresh follows only for disable or enable requests, and u0hF runs last.
		/// </summary>
		public virtual void UpdateOverrides(global::Quaratia.PluggableStatefulAPI.Events.OverrideRequest update)
		{
			if (IsContained)
			{
				return;
			}
			q0sS.ResetStyleCache(false);
			e0sd.fTWE(update, new YgM.igb<Sxxh.ixxc, Sxxh.ixxc>(X0yW));
			if (update.Reset)
			{
				e0sd.dTWG(update.Id, new ugr.Callback<Sxxh.ixxc>(G0yB));
			}
			s0sJ.fTWE(update, null);
			u0ss.fTWE(update, null);
			S0sy.fTWE(update, null);
			e0sT.fTWE(update, null);
			n0se.fTWE(update, null);
			if (update.Disable || update.Enable)
			{
				UpdateForPreview();
			}
			u0hF(true, true);
		}

		/// <summary>
		/// Each part is built in its own try/catch, so a failing getter leaves a fallback string
		/// instead of throwing. The text is cut to 10 characters, and null text becomes empty.
		/// </summary>
		public override string ToString()
		{
			string text;
			try
			{
				Y2a.I2u attributedString = AttributedString;
				string shortText = attributedString == null ? null : global::MelsaVan.StringExtensions.Truncate(attributedString.Text, 10, false);
				text = shortText ?? "";
			}
			catch
			{
				text = wxDc.FxDB.bJku(294018);
			}
			string rect;
			try
			{
				gxqi.Qxqy bounds = Rect;
				rect = bounds.ToString();
			}
			catch
			{
				rect = wxDc.FxDB.bJku(294042);
			}
			return string.Format(wxDc.FxDB.bJku(294066), new object[] { c0yE(), text, rect, EmsJ() });
		}

		/// <summary>
		/// Returns false when no previous points are stored. Equal counts plus every current key
		/// found in N0sM mean the key sets match, so only the UnitRelativeLocation values are left
		/// to compare.
		/// </summary>
		private bool M0MS()
		{
			if (N0sM == null)
			{
				return false;
			}
			Dictionary<Guid, ConnectorPoint> points = ConnectorPoints;
			if (Wgh.zgc.Count<KeyValuePair<Guid, ConnectorPoint>>((ICollection<KeyValuePair<Guid, ConnectorPoint>>)N0sM) != Wgh.zgc.Count<KeyValuePair<Guid, ConnectorPoint>>((ICollection<KeyValuePair<Guid, ConnectorPoint>>)points))
			{
				return true;
			}
			foreach (Guid key in points.Keys)
			{
				if (!N0sM.ContainsKey(key))
				{
					return true;
				}
				if (!N0sM[key].UnitRelativeLocation.Equals(points[key].UnitRelativeLocation))
				{
					return true;
				}
			}
			return false;
		}

		public YJW.mJD K0va()
		{
			return a0sY;
		}

		private void e0vi(YJW.mJD value)
		{
			a0sY = value;
		}

		/// <summary>
		/// Applies a 1.0 solid border and the fixed fills only when r00O().gmx7(true) is true.
		/// </summary>
		private void H0Mn()
		{
			if (!r00O().gmx7(true))
			{
				return;
			}
			BorderWidth = 1.0;
			LinePattern = LineStyle.Solid;
			BorderFill = new hxuX.Dxup(nxAg.NxAU.vm72(4286151033u));
			Fill = new hxuX.Dxup(nxAg.NxAU.gmHA());
		}

		/// <summary>
		/// Rounds only the style values that pass Fm3h, to whole units with banker's rounding, so
		/// 2.5 becomes 2 and 3.5 becomes 4.
		/// </summary>
		private void C0MU(HxxX.lxxp style)
		{
			if (Jxxn.nxxf.Fm3h(style.LmJy()))
			{
				global::Geometry.Vector2D location = style.Location;
				style.Location = location.Round(0, MidpointRounding.ToEven);
			}
			if (Jxxn.nxxf.Fm3h(style.rmJ0()))
			{
				global::Quaratia.SizeD size = style.Size;
				style.Size = size.Round(0, MidpointRounding.ToEven);
			}
		}
	}
}
