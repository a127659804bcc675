using System;
using System.Drawing;
using AppRuntime;
using QvZ;
using rVz;
using System.Collections.Generic;
using Quaratia.Platform.RichTextServices;
using Quaratia;

namespace GnV
{
	/// <summary>
	/// This is the UI base from which all visual widgets are derived. It is only a base class, with 
	/// the aim that it be re-implemented and the implementation will draw itself on the container.
	/// </summary>
	public partial class JnP : IDisposable
	{
		/// <summary>
		/// Resets the element's state and raises the mouse down event.
		/// </summary>
		public virtual void qC2J(Sv4 e)
		{
			// The state is reset before any mouse-down handler runs, so handlers always see it
			// already cleared.
			this.SetFocused(false);
			// The handler list is read into a local once, so a handler removed while this runs
			// does not affect the null check and the call.
			global::Events.WeakEvent<Sv4> handlers = this.fsHG;
			if (handlers == null) {
				return;
			}
			handlers.Raise(this, e);
		}

		/// <summary>
		/// This event occurs after the mouse pointer has been moved over the control and every time 
		/// the pointer moves over the control.
		/// </summary>
		public virtual void QCMc(Sv4 e)
		{
			global::Events.WeakEvent<Sv4> handlers = this.ysHE;
			if (handlers == null) {
				return;
			}
			handlers.Raise(this, e);
		}

		/// <summary>Gets a value indicating if the mouse is over the control</summary>
		[System.Runtime.CompilerServices.SpecialName]
		public bool RsoB()
		{
			return this.jsHH;
		}

		/// <summary>
		/// Sets only the backing flag and raises nothing; callers raise mC2Q themselves when the
		/// state changes.
		/// </summary>
		[System.Runtime.CompilerServices.SpecialName]
		void HsoJ(bool isMouseOver)
		{
			this.jsHH = isMouseOver;
		}

		/// <summary>Gets the value the host reports for this control, or false without a host.</summary>
		[System.Runtime.CompilerServices.SpecialName]
		public bool Hsoq()
		{
			if (this.Host == null) {
				return false;
			}
			return this.Host.dsVm(this);
		}

		/// <summary>
		/// True when the host reports this control or any control below it as the one under the
		/// pointer; false without a host.
		/// </summary>
		public bool Wsoa()
		{
			if (this.Host == null) {
				return false;
			}
			if (this.Hsoq()) {
				return true;
			}
			return Wgh.zgc.WTqi<JnP>(QsHh, (JnP c) => c.Wsoa());
		}

		/// <summary>
		/// Adds a handler raised when the mouse-over state of the control changes.
		/// </summary>
		/// <param name="handler">Handler to add to the event</param>
		[System.Runtime.CompilerServices.SpecialName]
		public void vsdj(EventHandler handler)
		{
			// The handler list is created on first subscription, so every raise method treats a
			// null list as having no subscribers.
			if (this.msHF == null) {
				this.msHF = new qVm();
			}
			this.msHF.Add(handler, true);
		}

		/// <summary>
		/// Removes a handler raised when the mouse-over state of the control changes.
		/// </summary>
		/// <param name="handler">Handler to remove from the event</param>
		[System.Runtime.CompilerServices.SpecialName]
		public void dsdL(EventHandler handler)
		{
			qVm handlers = this.msHF;
			if (handlers == null) {
				return;
			}
			handlers.Remove(handler);
		}

		/// <summary>
		/// Raised after the mouse-over flag changes, from both OnMouseEnter and jCMY.
		/// </summary>
		protected virtual void mC2Q(EventArgs e)
		{
			qVm handlers = this.msHF;
			if (handlers == null) {
				return;
			}
			handlers.Raise(this, e);
		}

		/// <summary>Occurs when the mouse pointer first over the control.</summary>
		/// <remarks>Called when the mouse pointer has moved into the control and is now over it.</remarks>
		/// <param name="e">A MouseEventArgs object that contains the event data</param>
		public virtual void OnMouseEnter(Sv4 e)
		{
			// Subscribers to the enter event run before the mouse-over flag is set, so during
			// their call RsoB still returns false; the change notification follows once the flag
			// is true.
			global::Events.WeakEvent<Sv4> handlers = this.GsHC;
			if (handlers != null) {
				handlers.Raise(this, e);
			}
			this.HsoJ(true);
			this.mC2Q(EventArgs.Empty);
		}

		/// <summary>Occurs when the mouse pointer has left the control</summary>
		/// <remarks>Called when the mouse pointer moves off the control</remarks>
		/// <param name="e">An object that contains the event data</param>
		public virtual void jCMY(EventArgs e)
		{
			// As with enter, leave subscribers run while RsoB still returns true, and the change
			// notification comes after the flag is cleared.
			qVm handlers = this.XsHb;
			if (handlers != null) {
				handlers.Raise(this, e);
			}
			this.HsoJ(false);
			this.mC2Q(EventArgs.Empty);
		}

		/// <summary>Occurs when a key is pressed and the control has focus</summary>
		/// <param name="e">An object that contains the event data.</param>
		public virtual void yC2m(Sv4 e)
		{
			global::Events.WeakEvent<Sv4> handlers = this.EsHI;
			if (handlers == null) {
				return;
			}
			handlers.Raise(this, e);
		}

		/// <summary>
		/// Occurs when a key is pressed
		/// Unlike Down, Press will repeat in a natural way
		/// </summary>
		public virtual void pCGH(Sv4 e)
		{
			// Any exception thrown by a key-press handler is swallowed, and the remaining handlers
			// in the list may not be called.
			try {
				global::Events.WeakEvent<Sv4> handlers = this.jsHl;
				if (handlers != null) {
					handlers.Raise(this, e);
				}
			}
			catch (Exception) {
			}
		}

		/// <summary>Occurs when a key is released and the control has focus.</summary>
		/// <param name="e">An object that contains the event data.</param>
		public virtual void SCEp(Sv4 e)
		{
			global::Events.WeakEvent<Sv4> handlers = this.rsH9;
			if (handlers == null) {
				return;
			}
			handlers.Raise(this, e);
		}

		/// <param name="e">An object that contains the event data.</param>
		public virtual void eCEC(Sv4 e)
		{
			global::Events.WeakEvent<Sv4> handlers = this.CsHZ;
			if (handlers == null) {
				return;
			}
			handlers.Raise(this, e);
		}

		/// <summary>Occurs when a mouse button is clicked down while the mouse is over the control</summary>
		/// <param name="e">A MouseEventArgs object that contains the event data.</param>
		public virtual void uC2K(Sv4 e)
		{
			global::Events.WeakEvent<Sv4> handlers = this.rsHD;
			if (handlers == null) {
				return;
			}
			handlers.Raise(this, e);
		}

		/// <summary>Occurs when a mouse button is clicked, even if the control is disabled.</summary>
		/// <param name="e">A MouseEventArgs object that contains the event data.</param>
		public virtual void kCEV(Sv4 e)
		{
			global::Events.WeakEvent<Sv4> handlers = this.FsH7;
			if (handlers == null) {
				return;
			}
			handlers.Raise(this, e);
		}

		/// <summary>Occurs when a mouse button is released</summary>
		/// <param name="e">A MouseEventArgs object that contains the event data.</param>
		public virtual void SCE7(Sv4 e)
		{
			global::Events.WeakEvent<Sv4> handlers = this.jsHo;
			if (handlers == null) {
				return;
			}
			handlers.Raise(this, e);
		}

		/// <summary>Occurs when the control is clicked</summary>
		/// <param name="e">A MouseEventArgs object that contains the event data.</param>
		public virtual void nCEw(Sv4 e)
		{
			global::Events.WeakEvent<Sv4> handlers = this.UsH8;
			if (handlers == null) {
				return;
			}
			handlers.Raise(this, e);
		}

		/// <summary>
		/// Occurs when the control is double clicked
		/// </summary>
		/// <param name="e">A MouseEventArgs object that contains the event data.</param>
		public virtual void zCEX(Sv4 e)
		{
			global::Events.WeakEvent<Sv4> handlers = this.zsHd;
			if (handlers == null) {
				return;
			}
			handlers.Raise(this, e);
		}

		protected virtual void BC23(EventArgs e)
		{
			qVm handlers = this.zsHP;
			if (handlers == null) {
				return;
			}
			handlers.Raise(this, e);
		}

		protected virtual void XC2O(EventArgs e)
		{
			qVm handlers = this.YsHg;
			if (handlers == null) {
				return;
			}
			handlers.Raise(this, e);
		}

		/// <summary>
		/// Add LoseFocus handler method or method to be raised when [losefocus]: Occurs when the control loses focus
		/// </summary>
		/// <param name="handler">Handler to add to the event, or method to be added</param>
		[System.Runtime.CompilerServices.SpecialName]
		public void zs9w(EventHandler<pvQ.DragDropEventArgs> handler)
		{
			if (this.psHV == null) {
				this.psHV = new global::Events.WeakEvent<pvQ.DragDropEventArgs>();
			}
			this.psHV.Add(handler, true);
		}

		/// <summary>
		/// remove LoseFocus handler method or method to be raised when [losefocus]: Occurs when the control loses focus
		/// </summary>
		/// <param name="handler">Handler to remove from the event</param>
		[System.Runtime.CompilerServices.SpecialName]
		public void Ws9t(EventHandler<pvQ.DragDropEventArgs> handler)
		{
			global::Events.WeakEvent<pvQ.DragDropEventArgs> handlers = this.psHV;
			if (handlers == null) {
				return;
			}
			handlers.Remove(handler);
		}

		/// <summary>
		/// Add LostFocus handler method or method to be raised when [lostfocus]: Occurs when the control loses focus
		/// </summary>
		/// <param name="handler">Handler to add to the event, or method to be added</param>
		[System.Runtime.CompilerServices.SpecialName]
		public void Qs9M(EventHandler<pvQ.DragDropEventArgs> handler)
		{
			if (this.YsH2 == null) {
				this.YsH2 = new global::Events.WeakEvent<pvQ.DragDropEventArgs>();
			}
			this.YsH2.Add(handler, true);
		}

		/// <summary>
		/// remove Lostfocus handler method or method to be raised when [lostfocus]: Occurs when the control loses focus
		/// </summary>
		/// <param name="handler">Handler to remove from the event</param>
		[System.Runtime.CompilerServices.SpecialName]
		public void Ws9y(EventHandler<pvQ.DragDropEventArgs> handler)
		{
			global::Events.WeakEvent<pvQ.DragDropEventArgs> handlers = this.YsH2;
			if (handlers == null) {
				return;
			}
			handlers.Remove(handler);
		}

		/// <summary>
		/// Add GainFocus handler method or method to be raised when [gainfocus]: Occurs when the control gains focus
		/// </summary>
		/// <param name="handler">Handler to add to the event, or method to be added</param>
		[System.Runtime.CompilerServices.SpecialName]
		public void Bs90(EventHandler<pvQ.DragDropEventArgs> handler)
		{
			if (this.vsHf == null) {
				this.vsHf = new global::Events.WeakEvent<pvQ.DragDropEventArgs>();
			}
			this.vsHf.Add(handler, true);
		}

		/// <summary>
		/// remove GainFocus handler method or method to be raised when [gainfocus]: Occurs when the control gains focus
		/// </summary>
		/// <param name="handler">Handler to remove from the event</param>
		[System.Runtime.CompilerServices.SpecialName]
		public void Ws9v(EventHandler<pvQ.DragDropEventArgs> handler)
		{
			global::Events.WeakEvent<pvQ.DragDropEventArgs> handlers = this.vsHf;
			if (handlers == null) {
				return;
			}
			handlers.Remove(handler);
		}

		/// <summary>
		/// Add Gotfocus handler method or method to be raised when [gotfocus]: Occurs when the control receives focus
		/// </summary>
		/// <param name="handler">Handler to add to the event, or method to be added</param>
		[System.Runtime.CompilerServices.SpecialName]
		public void vs9m(EventHandler handler)
		{
			if (this.BsH5 == null) {
				this.BsH5 = new qVm();
			}
			this.BsH5.Add(handler, true);
		}

		/// <summary>
		/// remove Gotfocus handler method or method to be raised when [gotfocus]: Occurs when the control receives focus
		/// </summary>
		/// <param name="handler">Handler to remove from the event</param>
		[System.Runtime.CompilerServices.SpecialName]
		public void ss9W(EventHandler handler)
		{
			qVm handlers = this.BsH5;
			if (handlers == null) {
				return;
			}
			handlers.Remove(handler);
		}

		/// <summary>
		/// Add ChangeText handler method or method to be raised when [changetext]: Occurs when text in the controls Text property has changed
		/// </summary>
		/// <param name="handler">Handler to add to the event, or method to be added</param>
		[System.Runtime.CompilerServices.SpecialName]
		public void Os9J(EventHandler<pvQ.DragDropEventArgs> handler)
		{
			if (this.ssHe == null) {
				this.ssHe = new global::Events.WeakEvent<pvQ.DragDropEventArgs>();
			}
			this.ssHe.Add(handler, true);
		}

		/// <summary>
		/// remove ChangeText handler method or method to be raised when [changetext]: Occurs when text in the controls Text property has changed
		/// </summary>
		/// <param name="handler">Handler to remove from the event</param>
		[System.Runtime.CompilerServices.SpecialName]
		public void gs9u(EventHandler<pvQ.DragDropEventArgs> handler)
		{
			global::Events.WeakEvent<pvQ.DragDropEventArgs> handlers = this.ssHe;
			if (handlers == null) {
				return;
			}
			handlers.Remove(handler);
		}

		/// <summary>
		/// Add ChangeColor handler method or method to be raised when [changecolor]: Occurs when color in the controls Color property has changed
		/// </summary>
		/// <param name="handler">Handler to add to the event, or method to be added</param>
		[System.Runtime.CompilerServices.SpecialName]
		public void Ks94(EventHandler<pvQ.DragDropEventArgs> handler)
		{
			if (this.SsHc == null) {
				this.SsHc = new global::Events.WeakEvent<pvQ.DragDropEventArgs>();
			}
			this.SsHc.Add(handler, true);
		}

		/// <summary>
		/// remove ChangeColor handler method or method to be raised when [changecolor]: Occurs when color in the controls Color property has changed
		/// </summary>
		/// <param name="handler">Handler to remove from the event</param>
		[System.Runtime.CompilerServices.SpecialName]
		public void es9O(EventHandler<pvQ.DragDropEventArgs> handler)
		{
			global::Events.WeakEvent<pvQ.DragDropEventArgs> handlers = this.SsHc;
			if (handlers == null) {
				return;
			}
			handlers.Remove(handler);
		}

		/// <summary>
		/// Add ChangeBounds handler method or method to be raised when [changebounds]: Occurs when any of the elements of the controls Bounds property has changed
		/// </summary>
		/// <param name="handler">Handler to add to the event, or method to be added</param>
		[System.Runtime.CompilerServices.SpecialName]
		public void As9x(EventHandler<pvQ.DragDropEventArgs> handler)
		{
			if (this.dsHN == null) {
				this.dsHN = new global::Events.WeakEvent<pvQ.DragDropEventArgs>();
			}
			this.dsHN.Add(handler, true);
		}

		/// <summary>
		/// remove ChangeBounds handler method or method to be raised when [changebounds]: Occurs when any of the elements of the controls Bounds property has changed
		/// </summary>
		/// <param name="handler">Handler to remove from the event</param>
		[System.Runtime.CompilerServices.SpecialName]
		public void Os9a(EventHandler<pvQ.DragDropEventArgs> handler)
		{
			global::Events.WeakEvent<pvQ.DragDropEventArgs> handlers = this.dsHN;
			if (handlers == null) {
				return;
			}
			handlers.Remove(handler);
		}

		/// <summary>
		/// Add CustomAction handler method or method to be raised when [customaction]: When a control triggers an action of its own, ie: Drag events
		/// </summary>
		/// <param name="handler">Handler to add to the event, or method to be added</param>
		[System.Runtime.CompilerServices.SpecialName]
		public void Ts9g(EventHandler<pvQ.DragDropEventArgs> handler)
		{
			if (this.rsHS == null) {
				this.rsHS = new global::Events.WeakEvent<pvQ.DragDropEventArgs>();
			}
			this.rsHS.Add(handler, true);
		}

		/// <summary>
		/// remove CustomAction handler method or method to be raised when [customaction]: When a control triggers an action of its own, ie: Drag events
		/// </summary>
		/// <param name="handler">Handler to remove from the event</param>
		[System.Runtime.CompilerServices.SpecialName]
		public void Vs9P(EventHandler<pvQ.DragDropEventArgs> handler)
		{
			global::Events.WeakEvent<pvQ.DragDropEventArgs> handlers = this.rsHS;
			if (handlers == null) {
				return;
			}
			handlers.Remove(handler);
		}

		/// <summary>
		/// Raises the CustomAction event
		/// </summary>
		protected internal virtual void mCR4(pvQ.DragDropEventArgs e)
		{
			global::Events.WeakEvent<pvQ.DragDropEventArgs> handlers = this.rsHS;
			if (handlers == null) {
				return;
			}
			handlers.Raise(this, e);
		}

		/// <summary>
		/// Raises the GotFocus event
		/// </summary>
		protected internal void IsD9(pvQ.DragDropEventArgs e)
		{
			// The GotFocus list is a qVm that stores plain EventHandler delegates, unlike the
			// other focus lists, yet it is raised here with a pvQ.PvA argument.
			qVm handlers = this.BsH5;
			if (handlers == null) {
				return;
			}
			handlers.Raise(this, e);
		}

		/// <summary>
		/// Raises the ChangeBounds event
		/// </summary>
		protected internal virtual void yCRA(pvQ.DragDropEventArgs e)
		{
			global::Events.WeakEvent<pvQ.DragDropEventArgs> handlers = this.dsHN;
			if (handlers == null) {
				return;
			}
			handlers.Raise(this, e);
		}

		/// <summary>
		/// Raises the GainFocus event
		/// </summary>
		protected internal void tsDH(pvQ.DragDropEventArgs e)
		{
			global::Events.WeakEvent<pvQ.DragDropEventArgs> handlers = this.vsHf;
			if (handlers == null) {
				return;
			}
			handlers.Raise(this, e);
		}

		/// <summary>
		/// Raises the ChangeText event
		/// </summary>
		protected internal virtual void VCRD(pvQ.DragDropEventArgs e)
		{
			global::Events.WeakEvent<pvQ.DragDropEventArgs> handlers = this.ssHe;
			if (handlers == null) {
				return;
			}
			handlers.Raise(this, e);
		}

		/// <summary>
		/// Raises the LostFocus event
		/// </summary>
		protected internal void zsDF(pvQ.DragDropEventArgs e)
		{
			global::Events.WeakEvent<pvQ.DragDropEventArgs> handlers = this.YsH2;
			if (handlers == null) {
				return;
			}
			handlers.Raise(this, e);
		}

		/// <summary>
		/// Raises the LoseFocus event
		/// </summary>
		protected internal void EsDV(pvQ.DragDropEventArgs e)
		{
			global::Events.WeakEvent<pvQ.DragDropEventArgs> handlers = this.psHV;
			if (handlers == null) {
				return;
			}
			handlers.Raise(this, e);
		}

		/// <summary>
		/// Raises the ChangeColor event
		/// </summary>
		protected internal virtual void NCRP(pvQ.DragDropEventArgs e)
		{
			global::Events.WeakEvent<pvQ.DragDropEventArgs> handlers = this.SsHc;
			if (handlers == null) {
				return;
			}
			handlers.Raise(this, e);
		}

		/// <summary>
		/// The host the control is placed on; setting it also passes the host on to the child controls.
		/// </summary>
		public virtual tn0.Vnt Host
		{
			get {
				return this.TsHn;
			}
			// The handlers below run while TsHn still holds the old host, so a leave raised here
			// reaches subscribers before the element is detached.
			set {
				if (!ReferenceEquals(this.TsHn, value)) {
					this.XC2O(EventArgs.Empty);
					// An element moved to another host or removed cannot stay marked as under the
					// mouse; raising the leave path clears the flag and notifies mouse-over
					// subscribers.
					if (this.RsoB()) {
						this.jCMY(EventArgs.Empty);
					}
					if (this.TsHn != null) {
						// Only cleared when this element is the one the old host reports through
						// Js2G, so detaching an element leaves another element's state on that
						// host untouched.
						if (ReferenceEquals(this, this.Host.Js2G())) {
							this.Host.CsVE();
						}
						// Reset only on full removal from a host, and only when the old host
						// reports this element through fs2T.
						if (value == null && this.csoO()) {
							this.SetFocused(false);
						}
					}
					// The field is assigned before BC23 so its handlers see the new host.
					this.TsHn = value;
					this.BC23(EventArgs.Empty);
				}
				// Runs even when the host is unchanged, so setting the same host again still
				// pushes it down to every child; each child compares by reference and only raises
				// its own events if its host differs.
				foreach (JnP child in this.rs7e()) {
					child.Host = this.Host;
				}
			}
		}

		/// <summary>
		/// Without a host, line metrics come from jvX.ev3i instead of the host, so the result can
		/// differ once the element is attached to a host.
		/// </summary>
		public Ix7j.jx7C nsD2()
		{
			if (this.Host != null) {
				return this.Host.ACE4(LineHeightOptions.Default);
			}
			return AppHost.DebugConsole.QChJ(LineHeightOptions.Default);
		}

		/// <summary>
		/// The 10000 default width works as an effectively unbounded box for single-line
		/// measurement.
		/// </summary>
		public static global::Quaratia.SizeD AsDf(object text, object font, double maxWidth = 10000d, bool wrap = true)
		{
			return YwE.hwh.Ps6A(text, font, LineHeightOptions.Default, maxWidth, wrap);
		}

		/// <summary>
		/// Shortens the text until it fits the given width, optionally trimming it and appending a suffix when it was shortened.
		/// </summary>
		public static string lsD5(object text, double maxWidth, object font, bool appendSuffix, bool trim)
		{
			// The cast throws when text is not a string, and a null string fails on Length below.
			string result = (string)text;
			// Measured with a 10000 width and wrapping on, as AsDf does by default, so the width
			// compared is that of the text laid out in that box.
			double width = AsDf(result, font, 10000d, true).Width;
			int length = result.Length;
			bool shortened = false;
			// Removes one character per pass and measures again, so the cost grows with how many
			// characters must go. For example a 40-character text that fits at 30 characters is
			// measured 11 times. If nothing fits, the loop ends at an empty string.
			while (width > maxWidth && length > 0) {
				length = length - 1;
				result = result.Substring(0, length);
				width = AsDf(result, font, 10000d, true).Width;
				shortened = true;
			}
			// Trimming and the suffix apply only when at least one character was removed; text
			// that already fits comes back unchanged. The single & evaluates both operands, which
			// is harmless for these bools.
			if (shortened & trim) {
				result = result.Trim();
			}
			// The suffix is added after the fit test, so the returned string can be wider than
			// maxWidth.
			if (shortened & appendSuffix) {
				result = string.Concat(result, wxDc.FxDB.bJku(32214));
			}
			return result;
		}

		public string TsDe(string text, double maxWidth, bool appendSuffix, bool trim)
		{
			// Measures with this element's Font, so the result depends on the current font.
			return lsD5(text, maxWidth, this.Font, appendSuffix, trim);
		}

		public void nsDc(string text, double maxWidth, bool appendSuffix)
		{
			// The text is never trimmed here, and assigning Text may raise the ChangeText path if
			// the setter does so.
			this.Text = this.TsDe(text, maxWidth, appendSuffix, false);
		}

		[System.Runtime.CompilerServices.SpecialName]
		public bool csoO()
		{
			// Without a host this is always false.
			if (this.Host == null) {
				return false;
			}
			return ReferenceEquals(this.Host.fs2T(), this);
		}
	}
}
