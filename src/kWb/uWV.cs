/*
 * Wraps one kwG content control in a windowless host taken from the D2A object in RYFJ, while the
 * T2W in XYF4 tracks the width this element makes available. The host is either a new one created
 * by name or a shared one looked up from an o23 argument. The constructor builds and sizes both
 * objects, then subscribes to the host's scroll, mouse-down and change events, and passes them on
 * to weak-event subscribers or to the outer Host. Content size changes and resizes go through one
 * of two flags, fit-to-width or resize-to-content, and Dispose unhooks everything the constructor
 * and the Content setter attached.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;

using EventHelpers;
using DrxM;
using e7a;
using Quaratia.Platform.Controls;
using iw7;
using K7T;
using m2k;
using NrVy;
using n2u;
using OO6;
using Qw3;
using k2w;
using MemoryManagement;
using s2d;
using irxv;
using P7V;
using xrnm;
using Timer = System.Threading.Timer;

namespace kWb {
    public class uWV : Ywq.Gwu {
		protected D2A RYFJ;
		protected T2W XYF4;

		kwG content;
		bool sharedHost;
		prKz border;

		WeakEvent hostChangedHandlers;
		bool resizeToContent;
		bool fitContentWidth;

		WeakEvent scrolledHandlers;

		public prKz OY3D() { return border; }
		public void UY3p(prKz a) { border = a; }

		/// <summary>
		/// Builds a non-shared element with no border, using b as the host name; a must be a kwG or
		/// the cast throws.
		/// </summary>
		public static uWV fY3m(object a, string b = "toolbox") {
			var element = new uWV(b, false, false, null);
			element.Content = (kwG)a;
			return element;
		}
		
		/// <summary>
		/// Builds an element on a shared host resolved from b, then turns off the resize-to-content
		/// flag that the constructor had turned on.
		/// </summary>
		public static uWV gY3U(object a, object b) {
			var element = new uWV(null, false, true, (o23)b);
			element.Content = (kwG)a;
			element.YY3C(false);
			return element;
		}

		public override IEnumerable<kwG> zFwd() { return new kwG[] { Content }; }
		
		/// <summary>
		/// XYF4 must be bound to RYFJ before its width is set, and host events are attached last,
		/// once RYFJ exists. When b is true, a 1-unit border is subtracted from the width given to
		/// XYF4.
		/// </summary>
		public uWV(string a, bool b = true, bool c = false, o23 d = null) {
            Lraj.eraw.uYtZJ6();
            XYF4 = new T2W();
			sharedHost = c;
			
			RYFJ = (sharedHost) ?
				B7o.O78.jq5V().VF7O(d) :
				B7o.O78.jq5V().lF7e<D2A>(false, (a == null ? fraD.xraI.qESJ(393628) : a), false);

			XYF4.UYuR(RYFJ);
            
			if (b) {
				UY3p(new prKz(1d));
				XYF4.BYLA(CYQ8() - OY3D());

				iYQg(Quaratia.Platform.BorderStyle.FixedSingle);
			}
			else {
				XYF4.BYLA(CYQ8());
			}

			YY3C(true);
			lYUx(XYF4, true);
			AttachHost(gY3X());
		}
		
		protected tw5 gY3X() {
			if(RYFJ == null) {
				return null;
			}
			return RYFJ.WindowlessControlHost;
		}
		
		public void fY3b(bool a) {
			gY3X().vFVx(a);
		}

		private void AttachHost(tw5 a) {
		    if (a != null)
		    {
		        a.Scrolled += OnHostScrolled;

		        a.MouseDown += OnHostMouseDown;

		        a.MYPG(OnHostChanged);
		    }
		}

		/// <summary>
		/// Ignores events whose BqSW() is already true. Otherwise it re-issues the event with the
		/// location translated by FYUe to the outer Host, calls JYT6 only if fYTs left the flag
		/// unset, and copies the final flag back to b.
		/// </summary>
		private void OnHostMouseDown(object a, C7v b) {
			if (b.BqSW())
				return;

            C7v hostEvent = new C7v(b, FYUe(b.Location, true));

		    Host.fYTs(hostEvent);

		    if (!hostEvent.BqSW())
		    {
		        Host.JYT6(hostEvent);
		    }

		    b.fqSw(hostEvent.BqSW());
		}

		private void DetachHost(tw5 a) {
			if(a != null) {
				a.Scrolled -= OnHostScrolled;

				a.MouseDown -= OnHostMouseDown;

				a.FYPO(OnHostChanged);
			}
		}

		/// <summary>
		/// Maps the point into host coordinates by subtracting XYF4.Location and adding uYFg(). For
		/// example, location (2,2) and offset (0,50) turn (10,10) into (8,58).
		/// </summary>
		public override kwG vFxH(ref srxh a) {
			srxh original = a;
			a = (a - XYF4.Location) + uYFg();
			kwG found = Quaratia.Platform.Controls.ControlExtensions.ChildAt(gY3X().gYZ6(), a);
			if (found != null)
				return found;

			// The ref argument was overwritten above, so it is restored before the base lookup
			// runs.
			a = original;
			return base.vFxH(ref a);
		}

		/// <summary>
		/// DetachHost reads RYFJ through gY3X, so it must run before RYFJ is cleared. Setting
		/// Content to null goes through the setter, which unhooks the old content.
		/// </summary>
		public override void Dispose() {
			base.Dispose();
			DetachHost(gY3X());

			Content = null;
			RYFJ = null;
			XYF4 = null;
			MemoryManagement.MemoryCollector.SuppressFinalize(this);
		}

		/// <summary>
		/// The weak-event list is created lazily on the first subscription; cYFF does nothing if
		/// nobody ever subscribed.
		/// </summary>
		public void LYF3(EventHandler a) { if (hostChangedHandlers == null) hostChangedHandlers = new WeakEvent(); hostChangedHandlers.Add(a, true); }
		public void cYFF(EventHandler a) {
			WeakEvent c = hostChangedHandlers;
			if (c == null)
				return;

			c.Remove(a);
		}

		private void RaiseHostChanged(EventArgs a) {
			WeakEvent c = hostChangedHandlers;
			if (c == null)
				return;

			c.Raise(this, a);
		}
		private void OnHostChanged(object a, EventArgs b) {
			RaiseHostChanged(EventArgs.Empty);
		}

		/// <summary>
		/// The width given to XYF4 is synced on every resize, before the content is refitted.
		/// </summary>
		protected override void OnResize(X7Z a) {
			{ // sync horizontal size between host and device.
				XYF4.BYLA(CYQ8() - OY3D());
			}

			if(cY3t()) {
				FitContent();
			}

			base.OnResize(a);
		}

		protected override void jFxX(EventArgs a) {
			if(cY3t()) {
				FitContent();
			}

			base.jFxX(a);
		}

		public bool XY30() { return resizeToContent; }
		public void YY3C(bool a) { resizeToContent = a; }

		public bool cY3t() { return fitContentWidth; }
		public void UY3z(bool a) { fitContentWidth = a; }

		/// <summary>
		/// Comparisons use object casts so that only reference identity counts. The old content is
		/// unsubscribed, removed from the host and given a null parent before the new one is added
		/// to the host and its size is copied into RYFJ. Invalidation is wired only for non-shared
		/// hosts.
		/// </summary>
		public kwG Content {
			get { return content; }
			set {
				if (value == this)
					throw new ArgumentException(fraD.xraI.qESJ(393654));

				if((object)Content != (object)value) {
					if (Content != null) {
						Content.GYhS(OnContentSizeChanged);

						Content.WYKO(OnContentInvalidated);

						tw5 j = gY3X();
						if (j != null)
							j.IYTl(Content, true);

						Content.TYQB(null);
					}

					content = value;

					if (Content != null) {
						gY3X().tYTu(content);
						qYF1(Content.Size);

						Content.iYhF(OnContentSizeChanged);

						if (!sharedHost)
							Content.kYKG(OnContentInvalidated);

						Content.VYLW(yYLP());
						Content.TYQB(this);
					}
				}
				
			}
		}

		/// <summary>
		/// Returns this when the outer Host's EYZp() is this element; otherwise asks the content,
		/// or returns null if there is none.
		/// </summary>
		public override kwG PFxy() {
			if((object)Host.EYZp() == (object)this) {
				return this;
			}

			kwG be = Content;
			if(be != null) {
				return be.PFxy();
			}
			return null;
		}
		/// <summary>
		/// Always notifies this element's own host, and notifies the outer Host as well unless
		/// b.sqFt() is true.
		/// </summary>
		private void OnContentInvalidated(object a, y7K b) {
			tw5 g = gY3X();
			if (g != null)
				g.eYZO(b, this);

			if (b.sqFt())
				return;

			tw5 f = Host;
			if (f != null)
				f.eYZO(b, this);
		}
		/// <summary>
		/// Fit-to-width takes priority over resize-to-content. The resize path records the previous
		/// size, so OnResize gets both the old and the new size and also resyncs XYF4.
		/// </summary>
		private void OnContentSizeChanged(object a, EventArgs b) {
			if (cY3t()) {
				FitContent();
				return;
			}

			if (XY30()) {
				wrnp previousSize = Size;
				qYF1(Content.Size);
				OnResize(new X7Z(previousSize, Size));
			}
		}

		/// <summary>
		/// Width is the larger of Width and OYLS(), minus the border width: with 200, 150 and a
		/// 1-unit border, this gives 199. NY9q(true/false) brackets the width change for cwp.AwM
		/// content. Height is applied only when fYLJ() is positive.
		/// </summary>
		private void FitContent() {
            {
	            cwp.AwM a = content as cwp.AwM;

				if(a != null) {
					a.NY9q(true);
				}

	            content.Width = Math.Max(Width - OY3D().Width, OYLS() - OY3D().Width);

				if (a != null) {
					a.NY9q(false);
				}

				double height = content.fYLJ();
              
				if(height > 0) {
					content.Height = height;
				}

				qYF1(Content.Size);
            }
        }

		/// <summary>
		/// With an outer Host, passes that host's PYZE() down; without one, registers this element
		/// with its own host.
		/// </summary>
		protected override void MFdD(EventArgs a)
		{
			if (Host != null)
				WY3P(Host.PYZE());
			else
				RYFJ.WindowlessControlHost.jYZl(this);

			base.MFdD(a);
        }

		protected override void OFd9(EventArgs a)
		{
			WY3P(null);
			base.OFd9(a);
		}
		
		public void WY3P(w26 a) {
			if (gY3X() != null)
				gY3X().JYZe(a);
		}

		public override void OnMouseEnter(C7v a) {
			RYFJ.TriggerPrimary();
			base.OnMouseEnter(a);
		}

		public override void zFvX(EventArgs a) {
			if (RYFJ != null)
				RYFJ.TriggerSecondary();
			base.zFvX(a);
		}

		public bool YYFG() {
			return RYFJ.GetIsActive();
		}

		public void eYFO(bool a) {
			RYFJ.SetIsActive(a);
		}

		public event EventHandler Scrolled {
			add {
				if (scrolledHandlers == null)
					scrolledHandlers = new WeakEvent();
				scrolledHandlers.Add(value, true);
			}
			remove {
				WeakEvent c = scrolledHandlers;
				if (c == null)
					return;

				c.Remove(value);
			}
		}

		private void RaiseScrolled(EventArgs a) {
			WeakEvent c = scrolledHandlers;
			if (c == null)
				return;

			c.Raise(this, a);
		}

		/// <summary>
		/// Forwards the host's event args unchanged to subscribers, then calls WYUT(false, false).
		/// </summary>
		private void OnHostScrolled(object a, EventArgs b) {
			RaiseScrolled(b);
			WYUT(false, false);
		}

		/// <summary>
		/// Pushes yYLP() to the content again, as the Content setter does.
		/// </summary>
		protected override void FFdF(EventArgs a) {
			if (Content != null)
				Content.VYLW(yYLP());

			base.FFdF(a);
		}
		
		public srxh uYFg() {
			return RYFJ.GetMode();
		}
		public void IYFq(srxh a) {
			RYFJ.SetMode(a);
		}

		public void DY3M(prxs a) {
			gY3X().LYTy(a, false);
		}
		public void yY3a(kwG a) {
			gY3X().UYTJ(a);
		}

		public wrnp wYFn() {
			return RYFJ.GetSecondary();
		}
		public prxs KYFI() {
			return gY3X().hYZf();
		}
		public wrnp EYFe() {
			return RYFJ.GetCurrent();
		}
		/// <summary>
		/// The same store that the Content setter and FitContent write the content size into.
		/// </summary>
		public void qYF1(wrnp a) {
			RYFJ.SetCurrent(a);
		}
		
		public bool jYFl() {
			return RYFJ.GetFixedOption();
		}
		public void IYFR(bool a) {
			RYFJ.SetFixedOption(a);
		}

		public void PY3H() {
			if (RYFJ != null)
				RYFJ.TriggerPrimary();
		}
		public void QY3V() {
			if (RYFJ != null)
				RYFJ.TriggerSecondary();
		}
	}
}
