/*
 * Wraps one content control in a scrollable host (qUzD), which comes from a factory keyed by item
 * type or from a window context when built for a document. The constructor links UUzC to that
 * host, sizes it to this control's bounds minus the border, and subscribes to the host's scroll,
 * content-size and mouse-down events, which Dispose removes again. The Content setter moves the
 * resize and key-request subscriptions from the old control to the new one. Resizes then keep the
 * host bounds in step and may refit the content width or size the host to the content.
 */
using Application_Initializer = dLvA.DLvO;

using System;
using System.Collections.Generic;
using System.Runtime.CompilerServices;

namespace YUp2
{

	public class JUpJ : YOL6.TOLR
	{
		/// <summary>
		/// Set once in the constructor and cleared by Dispose; only iL06, tUzq and IUzL check it
		/// for null before use.
		/// </summary>
		protected oU71.gU7y qUzD;
		protected MU4H.IU49 UUzC;
		XOFN.YOFg content;
		bool fromDoc;
		/// <summary>
		/// Subtracted from wO9U() to get UUzC's bounds; it is set to BoundingBox(1.0) only when
		/// scrolling is allowed, otherwise it keeps its default value.
		/// </summary>
		BAW8.BoundingBox border;
		/// <summary>
		/// Created on the first XUzK call, so RaiseHostNotified and oUzl do nothing until a handler
		/// has been added.
		/// </summary>
		pIyO.SimpleWeakEvent hostNotifiedHandlers;
		bool sizeToContent;
		bool fitContentWidth;

		[SpecialName]
		public BAW8.BoundingBox SUzF()
		{
		  return border;
		}

		[SpecialName]
		public void SUzs(BAW8.BoundingBox A_0)
		{
		  border = A_0;
		}

		/// <summary>
		/// Builds a non-scrolling, non-document instance; sizeToContent stays true from the
		/// constructor, and the cast throws if Content is not an XOFN.YOFg.
		/// </summary>
		public static YUp2.JUpJ IUpp(object Content, string itemType = "toolbox")
		{
		  YUp2.JUpJ JUpJ = new YUp2.JUpJ(itemType, false);
		  JUpJ.Content = (XOFN.YOFg) Content;
		  return JUpJ;
		}

		/// <summary>
		/// Takes its host from ctx instead of the factory and then turns sizeToContent off, so
		/// content resizes no longer resize the host unless fitContentWidth is set.
		/// </summary>
		public static YUp2.JUpJ XUpz(object content, object ctx)
		{
		  YUp2.JUpJ JUpJ = new YUp2.JUpJ((string) null, false, true, (AppUI.IAppWindow) ctx);
		  JUpJ.Content = (XOFN.YOFg) content;
		  JUpJ.NUzB(false);
		  return JUpJ;
		}

		[SpecialName]
		public override IEnumerable<XOFN.YOFg> NLKQ()
		{
		  return (IEnumerable<XOFN.YOFg>) new XOFN.YOFg[1]{ Content };
		}

		/// <summary>
		/// UUzC must receive qUzD through CU4Q before JO9W sets its bounds. Handlers are attached
		/// last, so the host raises nothing into this instance while the setup is still running.
		/// </summary>
		public JUpJ(string itemType = null, bool allowScrolling = true, bool fromDoc = false, AppUI.IAppWindow ctx = null)
		{
		  Application_Initializer.MTTr();
		  UUzC = new MU4H.IU49();
		  this.fromDoc = fromDoc;
		  qUzD = !this.fromDoc ? B12G.C123.O127().ALpy<oU71.gU7y>(false, itemType ?? lLQ0.ELQe.ULf1(404728), false) : B12G.C123.O127().hLp1(ctx);
		  UUzC.CU4Q(qUzD);
		  if (allowScrolling)
		  {
			this.SUzs(new BAW8.BoundingBox(1.0));
			UUzC.JO9W(wO9U() - this.SUzF());
			eOsH(Quaratia.Platform.BorderStyle.FixedSingle);
		  }
		  else
			UUzC.JO9W(wO9U());
		  NUzB(true);
		  vOFS(UUzC, true);
		  this.AttachHost(this.EUzH());
		}

		[SpecialName]
		protected Quaratia.UI.Controls.ControlHost EUzH()
		{
		  if (qUzD != null)
			return qUzD.WindowlessControlHost;
		  return (Quaratia.UI.Controls.ControlHost) null;
		}

		[SpecialName]
		public void MUzj(bool isDisposing)
		{
		  this.EUzH().HasFocus = isDisposing;
		}

		void AttachHost(Quaratia.UI.Controls.ControlHost swcHost)
		{
		  if (swcHost != null)
		  {
			swcHost.Scrolled += new System.EventHandler<o12O.T12U>(this.OnHostScrolled);
			swcHost.ContentSizeChanged += new System.EventHandler(this.HostNotified);
			swcHost.MouseDown += new System.EventHandler<q1JU.P1J1>(this.OnHostMouseDown);
		  }
		}

		/// <summary>
		/// Does nothing if the event is already handled. Otherwise it converts the location through
		/// gOF3, raises preview on the outer Host, raises mouse down only if preview left the event
		/// unhandled, and copies the final handled state back to the original event.
		/// </summary>
		void OnHostMouseDown(object sender, q1JU.P1J1 e)
		{
		  if (e.V1Jd())
			return;
		  q1JU.P1J1 nestedMouseEventArgs = new q1JU.P1J1(e, this.gOF3(e.Location, true));
		  Host.RaisePreviewMouseDown(nestedMouseEventArgs);
		  if (!nestedMouseEventArgs.V1Jd())
			Host.RaiseMouseDown(nestedMouseEventArgs);
		  e.b1Jm(nestedMouseEventArgs.V1Jd());
		}

		/// <summary>
		/// Handlers built from the same instance method compare equal, so removing a new delegate
		/// here undoes the subscriptions that AttachHost made.
		/// </summary>
		void DetachHost(Quaratia.UI.Controls.ControlHost swcHost)
		{
		  if (swcHost != null)
		  {
			swcHost.Scrolled -= new System.EventHandler<o12O.T12U>(this.OnHostScrolled);
			swcHost.ContentSizeChanged -= new System.EventHandler(this.HostNotified);
			swcHost.MouseDown -= new System.EventHandler<q1JU.P1J1>(this.OnHostMouseDown);
		  }
		}

		/// <summary>
		/// Maps the position into the host's content space before the hit test. For example,
		/// position (50,40), UUzC.Location (10,10) and ScrollLocation (0,100) give (40,130). On a
		/// miss the caller's position is restored before deferring to base.
		/// </summary>
		public override XOFN.YOFg xFxX(ref global::Quaratia.Geometry.Vector2D position)
		{
		  global::Quaratia.Geometry.Vector2D original = position;
		  position = position - UUzC.Location + ScrollLocation;
		  XOFN.YOFg yofg = global::Prototype.Library.Core.ControlExtensions.ChildAt(EUzH().Controls, position);
		  if (yofg != null)
			return yofg;
		  position = original;
		  return base.xFxX(ref position);
		}

		/// <summary>
		/// DetachHost has to run before qUzD is cleared, because EUzH reads qUzD. Setting Content
		/// to null goes through the setter and unsubscribes from the old content.
		/// </summary>
		public override void Dispose()
		{
		  base.Dispose();
		  DetachHost(EUzH());
		  Content = null;
		  qUzD = null;
		  UUzC = null;
		  MIyr.MemoryCollector.SuppressFinalize(this);
		}

		[SpecialName]
		public void XUzK(System.EventHandler A_0)
		{
		  if (hostNotifiedHandlers == null)
			hostNotifiedHandlers = new pIyO.SimpleWeakEvent();
		  hostNotifiedHandlers.Add(A_0, true);
		}

		[SpecialName]
		public void oUzl(System.EventHandler A_0)
		{
		  if (hostNotifiedHandlers == null)
			return;
		  hostNotifiedHandlers.Remove(A_0);
		}

		void RaiseHostNotified(System.EventArgs e)
		{
		  if (hostNotifiedHandlers == null)
			return;
		  hostNotifiedHandlers.Raise((object) this, e);
		}

		void HostNotified(object sender, System.EventArgs e)
		{
		  this.RaiseHostNotified(System.EventArgs.Empty);
		}

		/// <summary>
		/// Recomputes the host bounds from the new size and fits the width before base handling
		/// runs.
		/// </summary>
		protected override void OnResize(m12L.X12q e)
		{
		  global::Geometry.Rect height = this.wO9U() - this.SUzF();
		  UUzC.JO9W(height);
		  if (lUz3())
			FitContentWidth();
		  base.OnResize(e);
		}

		protected override void UFxZ(System.EventArgs e)
		{
		  if (lUz3())
			FitContentWidth();
		  base.UFxZ(e);
		}

		[SpecialName]
		public bool cUzi()
		{
		  return this.sizeToContent;
		}

		[SpecialName]
		public void NUzB(bool A_0)
		{
		  this.sizeToContent = A_0;
		}

		[SpecialName]
		public bool lUz3()
		{
		  return this.fitContentWidth;
		}

		[SpecialName]
		public void eUzG(bool A_0)
		{
		  this.fitContentWidth = A_0;
		}

		/// <summary>
		/// Rejects this instance as its own content and ignores reassigning the same instance.
		/// Otherwise it unhooks and detaches the old content, sizes the host to the new content,
		/// hooks its events and sets this instance as its owner through rO9c.
		/// </summary>
		public XOFN.YOFg Content
		{
		  get
		  {
			return this.content;
		  }
		  set
		  {
			if (value == this)
			  throw new System.ArgumentException(lLQ0.ELQe.ULf1(404754));
			if ((object) this.Content == (object) value)
			  return;
			if (this.Content != null)
			{
			  this.Content.jOHo(new System.EventHandler<m12L.X12q>(this.OnContentResized));
			  this.Content.yOjF(new System.EventHandler<S18i.p18b>(this.OnContentRequest));
			  this.Content.rO9c(null);
			}
			if (this.content != null)
			  this.EUzH().AddControl(this.content);
			this.content = value;
			if (this.content == null)
			  return;
			this.IUzW(this.content.Size);
			this.content.QOHh(new System.EventHandler<m12L.X12q>(this.OnContentResized));
			this.content.lOjs(new System.EventHandler<S18i.p18b>(this.OnContentRequest));
			if (!fromDoc)
			{
			  Quaratia.UI.Controls.ControlHost host = this.EUzH();
			  host.RemoveControl(this.content, true);
			}
			this.Content.rO9c(this);
			this.Content.nO94(CO95());
		  }
		}

		/// <summary>
		/// Returns this instance when the outer Host has it focused; otherwise asks the content, or
		/// returns null when there is none.
		/// </summary>
		public override XOFN.YOFg IFxS()
		{
		  if ((object) this.Host.FocusedControl == (object) this)
			return this;
		  if (this.Content != null)
			return this.Content.IFxS();
		  return (XOFN.YOFg) null;
		}

		/// <summary>
		/// The inner host processes the key first, and the outer Host only sees it if L18v reports
		/// it still unhandled.
		/// </summary>
		void OnContentRequest(object sender, S18i.p18b e)
		{
		  this.EUzH()?.ProcessKeyDown(e, this);
		  if (e.L18v())
			return;
		  Quaratia.UI.Controls.ControlHost host = this.Host;
		  if (host != null)
			host.ProcessKeyDown(e, this);
		}

		/// <summary>
		/// Width fitting takes precedence; the size-to-content path raises OnResize with the old
		/// and new sizes so that UUzC is updated.
		/// </summary>
		void OnContentResized(object sender, System.EventArgs e)
		{
		  if (lUz3())
		  {
			FitContentWidth();
		  }
		  else if (cUzi())
		  {
			global::Geometry.Size2D oldSize = this.Size;
			this.IUzW(this.Content.Size);
			this.OnResize(new m12L.X12q(oldSize, this.Size));
		  }
		}

		/// <summary>
		/// Expects content to be set. Width becomes max(Width, AO9o()) minus the border width, so
		/// Width 200, AO9o 150 and border width 2 give 198. IOqV brackets the assignment for wOMe
		/// content. Height changes only if yO9v is positive, then the host is sized to the content.
		/// </summary>
		void FitContentWidth()
		{
		  hOM0.wOMe wOMe = this.content as hOM0.wOMe;
		  if (wOMe != null)
			wOMe.IOqV(true);
		  double val1 = this.Width - this.SUzF().Width;
		  this.content.Width = Math.Max(val1, this.AO9o() - this.SUzF().Width);
		  if (wOMe != null)
			wOMe.IOqV(false);
		  double num = this.content.yO9v();
		  if (num > 0.0)
			this.content.Height = num;
		  this.IUzW(this.Content.Size);
		}

		/// <summary>
		/// Passes the outer Host's view to the inner host and makes this instance its owner; KLXI
		/// clears the view again.
		/// </summary>
		protected override void NLXy(System.EventArgs e)
		{
		  if (Host != null)
			eUz1(Host.View);
		  qUzD.WindowlessControlHost.OwnerControl = this;
		  base.NLXy(e);
		}

		protected override void KLXI(System.EventArgs e)
		{
		  eUz1((DUR8.YUR4) null);
		  base.KLXI(e);
		}

		public void eUz1(DUR8.YUR4 A_0)
		{
		  if (EUzH() != null) EUzH().View = A_0;
		}

		public override void OnMouseEnter(q1JU.P1J1 e)
		{
		  qUzD.qFxO();
		  base.OnMouseEnter(e);
		}

		public override void iL06(System.EventArgs e)
		{
		  qUzD?.LFxU();
		  base.iL06(e);
		}

		[SpecialName]
		public bool XUzd()
		{
		  return qUzD.dFxy();
		}

		[SpecialName]
		public void mUzm(bool A_0)
		{
		  qUzD.CFx1(A_0);
		}

		pIyO.SimpleWeakEvent scrolledHandlers;

		public event System.EventHandler Scrolled
		{
			add {
				if (scrolledHandlers == null)
				  scrolledHandlers = new pIyO.SimpleWeakEvent();
				scrolledHandlers.Add(value, true);
			}
			remove {
				scrolledHandlers?.Remove(value);
			}
		}

		void RaiseScrolled(System.EventArgs e)
		{
		  scrolledHandlers?.Raise((object) this, e);
		}

		/// <summary>
		/// Forwards the scroll to subscribers of Scrolled, then calls COF6(false, false).
		/// </summary>
		void OnHostScrolled(object sender, System.EventArgs e)
		{
		  this.RaiseScrolled(e);
		  this.COF6(false, false);
		}

		/// <summary>
		/// Passes CO95() to the content again, as the Content setter does on assignment.
		/// </summary>
		protected override void WLXH(System.EventArgs e)
		{
		  if (Content != null)
			Content.nO94(CO95());
		  base.WLXH(e);
		}

		public global::Quaratia.Geometry.Vector2D ScrollLocation
		{
			get {
				return qUzD.ScrollLocation;
			}
			set {
				qUzD.ScrollLocation = value;
			}
		}

		public void CUzA(global::Geometry.Rect A_0)
		{
			EUzH().ScrollIntoView(A_0, false);
		}

		public void LUzM(XOFN.YOFg A_0)
		{
		  EUzH().ScrollControlIntoView(A_0);
		}

		[SpecialName]
		public global::Geometry.Size2D DUzf()
		{
		  return qUzD.BFxx();
		}

		[SpecialName]
		public global::Geometry.Rect cUzn()
		{
		  return EUzH().ViewportBounds;
		}

		[SpecialName]
		public global::Geometry.Size2D WUz0()
		{
		  return qUzD.qFxr();
		}

		[SpecialName]
		public void IUzW(global::Geometry.Size2D A_0)
		{
		  qUzD.WFxg(A_0);
		}

		[SpecialName]
		public bool jUzZ()
		{
		  return qUzD.EFxV();
		}

		[SpecialName]
		public void FUzS(bool A_0)
		{
		  qUzD.gFxI(A_0);
		}

		/// <summary>
		/// Makes the same calls as OnMouseEnter and iL06, but does nothing once Dispose has cleared
		/// qUzD.
		/// </summary>
		public void tUzq()
		{
		  if (qUzD == null)
			return;
		  qUzD.qFxO();
		}

		public void IUzL()
		{
		  if (qUzD == null)
			return;
		  qUzD.LFxU();
		}

	}
}
