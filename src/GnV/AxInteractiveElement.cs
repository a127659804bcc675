/*
 * Gives the element its colors, painting, focus handling, keyboard events and popups. Colors are
 * looked up by name through norratra.HtN.avcn() on every read. OnPaint fills and outlines the
 * element, raises paint handlers, then passes rs7e() to fnN.xn3.OsFb. The host tracks which
 * element has focus; Focus, Blur and Focused work through it. Event handler lists are created on
 * first subscription. Invalidate, Notify, DismissPopup, Focus and Blur do nothing when Host is
 * null, but Register, ShowPopupAt and ShowPopup call Host without a check.
 */
namespace GnV
{
	using System;

	public partial class JnP : IDisposable
	{
		public GxQJ.NxQk DrawingForeColor
		{
			get { return this.GetStyle().Cm7N(); }
		}

		public virtual string BackColorWidget
		{
			get { return YsFW; }
			set { YsFW = value; }
		}

		public nxAg.NxAU BackgroundColor
		{
			// The name comes from rC29(), not from BackColorWidget, so changing BackColorWidget
			// does not change this color by itself.
			get { return norratra.HtN.avcn().GetColorByName(this.rC29()); }
		}

		public GxQJ.NxQk BackgroundDrawingColor
		{
			get { return this.BackgroundColor.Cm7N(); }
		}

		public yxAb.GxAR Background
		{
			get
			{
				// A transparent color gives a null brush, so OnPaint skips the fill but still
				// draws any border.
				if (this.BackgroundDrawingColor.IsTransparent)
				{
					return null;
				}

				return this.BackgroundDrawingColor.MCx1((nxqb.IPointQuad)this.ClientRectangle, false);
			}
		}

		public virtual string BorderFillWidget
		{
			get { return XsFB; }
			set { XsFB = value; }
		}

		public nxAg.NxAU BorderFillColor
		{
			get { return norratra.HtN.avcn().GetColorByName(this.BorderFillWidget); }
		}

		public GxQJ.NxQk BorderFill
		{
			get { return this.BorderFillColor.Cm7N(); }
		}

		public global::Strokes.StrokePen BorderBrush
		{
			get { return this.BorderFillColor.lm7n(1d); }
		}

		public virtual bool PaintBackground
		{
			// Overrides that return false skip the whole fill and border block, but paint handlers
			// and the OsFb call still run.
			get { return true; }
		}

		public bool PopupTypeSet
		{
			get { return YsFJ; }
			set { YsFJ = value; }
		}

		public virtual void OnPaint(rvy.pvb e)
		{
			if (this.PaintBackground)
			{
				Ix7j.jx7C graphics = e.uvkq();
				yxAb.GxAR brush = this.Background;

				rxAc.PathData rect;
				// The same rounded path is used for both the fill and the FixedSingle border
				// stroke; only the RectD argument differs, 1d here and 0d otherwise.
				if (this.is7H() == Quaratia.Platform.BorderStyle.FixedSingle)
				{
					rect = rxAc.PathData.FromRoundedRectangle(this.ClientRectangle, new global::Quaratia.RectD(1d), Quaratia.Platform.BoxModel.BorderBox, this.CornerRadius);
				}
				else
				{
					rect = rxAc.PathData.FromRoundedRectangle(this.ClientRectangle, new global::Quaratia.RectD(0d), Quaratia.Platform.BoxModel.BorderBox, this.CornerRadius);
				}

				if (brush != null)
				{
					graphics.gCy3(brush, rect);
				}

				if (this.is7H() == Quaratia.Platform.BorderStyle.FixedSingle)
				{
					graphics.tCyd(new global::Strokes.StrokePen(this.BorderFill.aCxG(this.ClientRectangle)), rect);
				}
				else if (this.PopupTypeSet)
				{
					nxAg.NxAU popupBorderColor = norratra.HtN.avcn().PopupBorderColor;
					graphics.JCyH(popupBorderColor.lm7n(1d), this.ClientRectangle);
				}
			}

			// The handler field is copied to a local before the null check so the check and Raise
			// use the same list.
			global::Events.WeakEvent<rvy.pvb> paintHandlers = LsHK;
			if (paintHandlers != null)
			{
				paintHandlers.Raise(this, e);
			}

			// Runs last, after this element's own background, border and paint handlers.
			fnN.xn3.OsFb(this.rs7e(), e.uvkq(), e.HvkO());
		}

		public void Invalidate(bool recursive = false, bool update = false)
		{
			tn0.Vnt host = this.Host;
			if (host != null)
			{
				host.dsF5(this, update);
			}

			// Children are visited even when Host is null, and they always pass update as false.
			if (recursive)
			{
				foreach (JnP child in this.rs7e())
				{
					child.Invalidate(true, false);
				}
			}
		}

		public void Notify(gxqi.Qxqy args)
		{
			tn0.Vnt host = this.Host;
			if (host != null)
			{
				host.qsFe(args, this);
			}
		}

		public event EventHandler GotFocus
		{
			add
			{
				if (fsFu == null)
				{
					fsFu = new rVz.qVm();
				}
				fsFu.Add(value, true);
			}
			remove
			{
				rVz.qVm handlers = fsFu;
				if (handlers != null)
				{
					handlers.Remove(value);
				}
			}
		}

		public virtual void OnGotFocus(EventArgs e)
		{
			rVz.qVm handlers = fsFu;
			if (handlers != null)
			{
				handlers.Raise(this, e);
			}
		}

		public event EventHandler LostFocus
		{
			add
			{
				if (EsFq == null)
				{
					EsFq = new rVz.qVm();
				}
				EsFq.Add(value, true);
			}
			remove
			{
				rVz.qVm handlers = EsFq;
				if (handlers != null)
				{
					handlers.Remove(value);
				}
			}
		}

		public virtual void OnLostFocus(EventArgs e)
		{
			rVz.qVm handlers = EsFq;
			if (handlers != null)
			{
				handlers.Raise(this, e);
			}
		}

		protected virtual bool RedrawOnFocusChange
		{
			get { return true; }
		}

		/// <summary>
		/// Overrides can send focus to another element; Focus, Focused and FindFocused compare the
		/// host's focused element with this target, not with this.
		/// </summary>
		public virtual JnP FocusTarget()
		{
			return this;
		}

		public void Focus()
		{
			if (this.Host == null)
			{
				return;
			}

			// The previous element is only told it lost focus if the host's focused element really
			// changed. If the element already has focus, no LostFocus is raised and nothing is
			// redrawn, but GotFocus is still raised.
			JnP previous = this.Host.Js2G();
			this.Host.Focus(this.FocusTarget());

			// Elements of type GOm.vOw never get LostFocus from here.
			if (previous != null && !(previous is GOm.vOw) && this.Host.Js2G() != previous)
			{
				previous.OnLostFocus(EventArgs.Empty);
				if (previous.RedrawOnFocusChange)
				{
					previous.Invalidate(false, false);
				}
			}

			if (this.Host.Js2G() == this.FocusTarget())
			{
				this.FocusTarget().OnGotFocus(EventArgs.Empty);
				if (this.RedrawOnFocusChange && previous != this.FocusTarget())
				{
					this.Invalidate(false, false);
				}
			}
		}

		public void Blur()
		{
			if (this.Host == null)
			{
				return;
			}

			JnP focused = this.FindFocused();
			if (focused == null)
			{
				return;
			}

			// CsVE is called on the focused element's host. The redraw below depends on this
			// element's RedrawOnFocusChange, not the focused one's, and passes update as true.
			focused.Host.CsVE();
			if (!(focused.FocusTarget() is GOm.vOw))
			{
				focused.FocusTarget().OnLostFocus(EventArgs.Empty);
			}

			if (this.RedrawOnFocusChange)
			{
				focused.Invalidate(false, true);
			}
		}

		public virtual JnP FindFocused()
		{
			// Depth-first search that checks this element before its children, so the first match
			// wins; each visited element must have a non-null Host.
			if (this.Host.Js2G() == this.FocusTarget())
			{
				return this;
			}

			foreach (JnP child in this.rs7e())
			{
				JnP found = child.FindFocused();
				if (found != null)
				{
					return found;
				}
			}

			return null;
		}

		public bool Focused
		{
			get
			{
				if (this.Host == null)
				{
					return false;
				}

				return this.Host.Js2G() == this.FocusTarget();
			}
		}

		public virtual bxT8.rxTa Cursor
		{
			// A null field reads as bxT8.rxTa.Default. The setter does nothing if the value is
			// unchanged, and calls ActivateForm only when Hsoq() is true.
			get { return QsF4 ?? bxT8.rxTa.Default; }
			set
			{
				if (QsF4 != value)
				{
					QsF4 = value;
					if (this.Hsoq())
					{
						AppRuntime.AppHost.Services.ActivateForm(QsF4);
					}
				}
			}
		}

		/// <summary>
		/// The base version only passes the call down to each child in turn.
		/// </summary>
		public virtual void UpdateState()
		{
			foreach (JnP child in this.rs7e())
			{
				child.UpdateState();
			}
		}

		public event EventHandler<Cvq.gv7> KeyStroke
		{
			add
			{
				if (YsFO == null)
				{
					YsFO = new global::Events.WeakEvent<Cvq.gv7>();
				}
				YsFO.Add(value, true);
			}
			remove
			{
				global::Events.WeakEvent<Cvq.gv7> handlers = YsFO;
				if (handlers == null)
				{
					return;
				}
				handlers.Remove(value);
			}
		}

		protected internal virtual void OnKeyStroke(Cvq.gv7 e)
		{
			// Handlers receive this element as sender, and nothing is raised if no handler was
			// ever added.
			global::Events.WeakEvent<Cvq.gv7> handlers = YsFO;
			if (handlers != null)
			{
				handlers.Raise(this, e);
			}
		}

		public event EventHandler<Cvq.gv7> KeyRelease
		{
			add
			{
				if (isFR == null)
				{
					isFR = new global::Events.WeakEvent<Cvq.gv7>();
				}
				isFR.Add(value, true);
			}
			remove
			{
				global::Events.WeakEvent<Cvq.gv7> handlers = isFR;
				if (handlers == null)
				{
					return;
				}
				handlers.Remove(value);
			}
		}

		protected internal virtual void OnKeyRelease(Cvq.gv7 e)
		{
			global::Events.WeakEvent<Cvq.gv7> handlers = isFR;
			if (handlers != null)
			{
				handlers.Raise(this, e);
			}
		}

		public event EventHandler<UvM.vvi> TextInput
		{
			add
			{
				if (PsFx == null)
				{
					PsFx = new global::Events.WeakEvent<UvM.vvi>();
				}
				PsFx.Add(value, true);
			}
			remove
			{
				global::Events.WeakEvent<UvM.vvi> handlers = PsFx;
				if (handlers == null)
				{
					return;
				}
				handlers.Remove(value);
			}
		}

		protected internal virtual void OnTextInput(UvM.vvi e)
		{
			global::Events.WeakEvent<UvM.vvi> handlers = PsFx;
			if (handlers != null)
			{
				handlers.Raise(this, e);
			}
		}

		public event EventHandler<Cvq.gv7> KeyMessage
		{
			add
			{
				if (rsFa == null)
				{
					rsFa = new global::Events.WeakEvent<Cvq.gv7>();
				}
				rsFa.Add(value, true);
			}
			remove
			{
				global::Events.WeakEvent<Cvq.gv7> handlers = rsFa;
				if (handlers == null)
				{
					return;
				}
				handlers.Remove(value);
			}
		}

		protected internal virtual void OnKeyMessage(Cvq.gv7 e)
		{
			global::Events.WeakEvent<Cvq.gv7> handlers = rsFa;
			if (handlers != null)
			{
				handlers.Raise(this, e);
			}
		}

		public void Register(nfA.afH item)
		{
			// The item is given this element through qsxc before it is passed to Host.vsF2.
			item.qsxc(this);
			this.Host.vsF2(item);
		}

		public void ShowPopupAt(global::Geometry.Vector2D location, yxTX.GxTp popup)
		{
			this.Host.BsFp(this, location, popup);
		}

		public void ShowPopup(yxTX.GxTp popup)
		{
			// The popup is anchored to the whole client rectangle, while ShowPopupAt anchors it to
			// a single point.
			this.Host.psFX(this, this.ClientRectangle, popup);
		}

		public void DismissPopup()
		{
			tn0.Vnt host = this.Host;
			if (host != null)
			{
				host.GsFf();
			}
		}

		protected virtual int OffsetLeft
		{
			// Only the left offset is nonzero by default; subclasses can override each side
			// separately.
			get { return -3; }
		}

		protected virtual int OffsetTop
		{
			get { return 0; }
		}

		protected virtual int OffsetRight
		{
			get { return 0; }
		}

		protected virtual int OffsetBottom
		{
			get { return 0; }
		}

		public virtual bool IsActive
		{
			get { return nsFg; }
			// The setter is private, so only code inside JnP can change IsActive.
			private set { nsFg = value; }
		}
	}
}
