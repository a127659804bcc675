/*
 * Draws a selectable handle for one Position and toggles its selection when UCMD runs while the
 * handle is effectively active. SelectedPosition reports either that position or None, and setting
 * it selects the handle whenever the value contains the handle's flag. SelectionChanged is raised
 * through a lazily created handler list, and only when the selection actually changes. Painting
 * draws an optional wide hover stroke first and then the axis line on top of it. Subclasses reuse
 * GetToolTip, CreateAxisPen, HoverPen and the two axis tests.
 */
using System;

namespace Quaratia.Platform.Annotation
{
	internal class PinHandle : Gnl.Unr
	{
		public PinHandle(Position position)
		{
			VxDz.txDm.oWct5B();
			this.handlePosition = position;
			this.ToolTip = hVv.VV2.DT1g(PinHandle.GetToolTip(position));
		}

		protected static string GetToolTip(Position position)
		{
			switch (position)
			{
			case Position.Left:
				return wxDc.FxDB.bJku(52312);
			case Position.Top:
				return wxDc.FxDB.bJku(52020);
			case Position.Right:
				return wxDc.FxDB.bJku(52114);
			case Position.Bottom:
				return wxDc.FxDB.bJku(52212);
			case Position.CenterHorizontal:
				return wxDc.FxDB.bJku(52526);
			case Position.CenterVertical:
				return wxDc.FxDB.bJku(52408);
			// Any position not listed here, such as None or a combination of flags, gets an empty
			// tooltip.
			default:
				return "";
			}
		}

		protected override void UCMD(C20.a2t e)
		{
			// An inactive handle ignores UCMD entirely, so its selection cannot change.
			if (this.IsEffectivelyActive())
			{
				this.Selected = !this.Selected;
			}
		}

		protected override void mC2Q(EventArgs e)
		{
			base.mC2Q(e);
			this.Invalidate(false, false);
		}

		public event EventHandler SelectionChanged
		{
			add
			{
				// The list is created on the first subscription, so removing a handler before any
				// add does nothing, and raising the event with no subscribers does nothing.
				if (this.selectionChangedHandlers == null)
				{
					this.selectionChangedHandlers = new rVz.qVm();
				}
				this.selectionChangedHandlers.Add(value, true);
			}
			remove
			{
				rVz.qVm handlers = this.selectionChangedHandlers;
				if (handlers != null)
				{
					handlers.Remove(value);
				}
			}
		}

		protected void OnSelectionChanged()
		{
			rVz.qVm handlers = this.selectionChangedHandlers;
			if (handlers != null)
			{
				handlers.Raise(this, EventArgs.Empty);
			}
		}

		internal bool Selected
		{
			get
			{
				return this.selected;
			}
			set
			{
				// Assigning the current value returns early, which means there is no repaint and
				// no SelectionChanged event.
				if (this.selected == value)
				{
					return;
				}
				this.selected = value;
				this.Invalidate(false, false);
				this.OnSelectionChanged();
			}
		}

		public virtual Position SelectedPosition
		{
			get
			{
				// For example, a Left handle reports Left while selected and None otherwise.
				return (!this.Selected) ? Position.None : this.handlePosition;
			}
			protected set
			{
				// With HasFlag, any value containing this handle's flag selects it. On a Left
				// handle, Left|Top selects it and Top alone deselects it.
				this.Selected = value.HasFlag(this.handlePosition);
			}
		}

		public virtual void Reset()
		{
			this.Selected = false;
		}

		protected static bool AffectsVerticalAxis(Position position)
		{
			// Both axis tests drive the pen choice in CenterPinHandle's painting.
			return G2e.a2K.Top(position) || G2e.a2K.Bottom(position) || G2e.a2K.jvah(position);
		}

		protected static bool AffectsHorizontalAxis(Position position)
		{
			return G2e.a2K.Left(position) || G2e.a2K.Right(position) || G2e.a2K.Ivat(position);
		}

		public override void OnPaint(rvy.pvb graphics)
		{
			// The thick accent pen is used only when SelectedPosition equals handlePosition, that
			// is, when the handle is selected.
			global::Strokes.StrokePen pen = PinHandle.CreateAxisPen(this.SelectedPosition == this.handlePosition, this.IsEffectivelyActive());
			global::Geometry.Vector2D start = global::Geometry.Vector2D.Zero;
			global::Geometry.Vector2D end = global::Geometry.Vector2D.Zero;
			// Only the four edge positions set endpoints, and any other position leaves both
			// points at Vector2D.Zero.
			switch (this.handlePosition)
			{
			case Position.Left:
				// Rounded endpoints are pulled inward asymmetrically: by 3 at the start and 1 at
				// the end for Left. Right mirrors this with 1 and 3, and Top and Bottom do the
				// same along y.
				start = this.ClientRectangle.eChK().Round(0, MidpointRounding.AwayFromZero) + new global::Geometry.Vector2D(3d, 0d);
				end = this.ClientRectangle.yChj().Round(0, MidpointRounding.AwayFromZero) - new global::Geometry.Vector2D(1d, 0d);
				break;
			case Position.Top:
				start = this.ClientRectangle.hCho().Round(0, MidpointRounding.AwayFromZero) + new global::Geometry.Vector2D(0d, 3d);
				end = this.ClientRectangle.kChp().Round(0, MidpointRounding.AwayFromZero) - new global::Geometry.Vector2D(0d, 1d);
				break;
			case Position.Right:
				start = this.ClientRectangle.eChK().Round(0, MidpointRounding.AwayFromZero) + new global::Geometry.Vector2D(1d, 0d);
				end = this.ClientRectangle.yChj().Round(0, MidpointRounding.AwayFromZero) - new global::Geometry.Vector2D(3d, 0d);
				break;
			case Position.Bottom:
				start = this.ClientRectangle.hCho().Round(0, MidpointRounding.AwayFromZero) + new global::Geometry.Vector2D(0d, 1d);
				end = this.ClientRectangle.kChp().Round(0, MidpointRounding.AwayFromZero) - new global::Geometry.Vector2D(0d, 3d);
				break;
			}
			if (this.RsoB() && this.IsEffectivelyActive())
			{
				Orientation orientation = G2e.a2K.svaJ(this.handlePosition);
				// The inflate vector extends the hover stroke 1 unit past each end of the axis
				// line, along x for a horizontal orientation and along y for a vertical one.
				double right = G2e.a2K.Vertical(orientation) ? 0d : 1d;
				double bottom = G2e.a2K.Vertical(orientation) ? 1d : 0d;
				global::Geometry.Vector2D inflate = new global::Geometry.Vector2D(right, bottom);
				graphics.uvkq().oCyy(this.HoverPen, start - inflate, end + inflate);
			}
			graphics.uvkq().oCyy(pen, start, end);
			base.OnPaint(graphics);
		}

		protected static global::Strokes.StrokePen CreateAxisPen(bool active, bool enabled)
		{
			// An active handle gets the accent colour at width 4. Otherwise it gets the soft
			// contrast colour at width 2, and a disabled handle's colour is also passed through
			// KvQS.
			nxAg.NxAU color = active ? norratra.HtN.avcn().PrimaryUiAccentColor : norratra.HtN.avcn().SoftContrastUiColor;
			if (!enabled)
			{
				color = norratra.HtN.avcn().KvQS(color);
			}
			return new global::Strokes.StrokePen(color, active ? 4d : 2d);
		}

		protected global::Strokes.StrokePen HoverPen
		{
			get
			{
				// A new 10-wide pen is built on every access.
				return new global::Strokes.StrokePen(norratra.HtN.avcn().HighlightColor.Um77(0.02), 10d);
			}
		}

		protected readonly Position handlePosition;

		private rVz.qVm selectionChangedHandlers;

		private bool selected;
	}
}
