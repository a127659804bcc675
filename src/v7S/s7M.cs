/*
 * An abstract pane built on a grid layout that attaches to a client, stays registered with it, and
 * mirrors its visibility through a shared value object. The Client setter must run first: it calls
 * uCMR before the client is swapped and KCMP after, adds the pane to the client's list, and wires
 * visibility in both directions. Activation handlers route through fCP3, which records the host,
 * informs the client and sets the global command context. A change of host, or any state change on
 * the current host, asks the client to clear this pane.
 */
using System;
using System.Collections.Generic;
using Quaratia.Platform;
using ox7b;
using QvZ;
using cd9;
using SxQx = global::Quaratia.RectD;
using global::MelsaVan.Models.Grid;
using t7r;
using oxTW;
using Ipz;
using GnV;
using ixT2;
using VnM;
using L2v;
using rVz;
using hdw;
using MelsaVan.Models.Grid;
using AXq;
using uvO;
using uxCs;
using tn0;
using gXH;
using uXQ;
using Ppf;
using uUy = global::MelsaVan.StringExtensions;
using wxDc;

namespace v7S
{
	public abstract partial class s7M : GridTrackSizeList, IX7, apm, XXd, IDisposable, IMasterCacheEntry
	{
		private Xdn client;

		public static readonly SxQx HzV = new SxQx(0.0, 0.0, 0.0, 0.0);

		public static readonly SxQx Ez2 = new SxQx(12.0, 0.0, 14.0, 0.0);

		public static readonly SxQx Pzf = new SxQx(10.0, 26.0, 10.0, 3.0);

		public static readonly SxQx wz5 = new SxQx(0.0, 5.0, 0.0, 0.0);

		public static readonly SxQx sze = new SxQx(15.0, 4.0, 15.0, 7.0);

		public vxT9 Kzc;

		public bool AzN = false;

		/// <summary>
		/// Handlers added through mCP8 and removed through MCPk; eza raises them all with this pane
		/// as sender.
		/// </summary>
		private readonly qVm changedHandlers = new qVm();

		private N7I state = new N7I();

		private string paneName = "";

		private string abbreviation;

		private string shortAbbreviation;

		private bool toggled;

		private readonly exTD context = new exTD();

		/// <summary>
		/// Extra controls collected by Qzi, in call order.
		/// </summary>
		public readonly List<JnP> pzX = new List<JnP>();

		private readonly bool canCut;

		private readonly bool canCopy;

		private readonly bool canPaste;

		private readonly bool canDelete;

		protected Vnt otww;

		public abstract ToolBoxContext FCMQ();

		public abstract string UCMM();

		public abstract void uCMR();

		public abstract void KCMP();

		public Xdn Client
		{
			get
			{
				return client;
			}
			set
			{
				uCMR();
				client = value;
				KCMP();
				client.aCAn().Add(this);
				// Kzc is rebuilt on every assignment, seeded with the current Visible value.
				Kzc = new vxT9(Visible, (MelsaVan.Commands.Shortcuts.CommandShortcut)null, (MelsaVan.Commands.Shortcuts.CommandShortcut)null);
				Kzc.uW9Q(OnVisibilityValueChanged);
				VisibleChanged += OnVisibleChanged;
			}
		}

		private void OnVisibleChanged(object sender, EventArgs e)
		{
			Kzc.Value = Visible;
		}

		private void OnVisibilityValueChanged(object sender, EventArgs e)
		{
			bool visible = (bool)Kzc.Value;
			// Setting Visible raises VisibleChanged, which writes Kzc.Value back; returning when
			// the two already agree stops that round trip from repeating.
			if (Visible == visible)
			{
				return;
			}
			Visible = visible;
			if (visible)
			{
				// After the local change, the client's fxV() object is told to show or hide this
				// pane to match.
				Client.fxV().oCvv((IX7)this, false);
			}
			else
			{
				Client.fxV().JCvA(this);
			}
		}

		protected Quaratia.Platform.ObjectPersistanceContext.DesignDocumentType ezI()
		{
			// Falls back to Standard when there is no client or when rCA5() returns null.
			if (Client != null && Client.rCA5() != null)
			{
				return Client.rCA5().sm03();
			}
			return Quaratia.Platform.ObjectPersistanceContext.DesignDocumentType.Standard;
		}

		public void mCP8(EventHandler handler)
		{
			changedHandlers.Add(handler, true);
		}

		public void MCPk(EventHandler handler)
		{
			changedHandlers.Remove(handler);
		}

		protected void eza(EventArgs e)
		{
			changedHandlers.Raise(this, e);
		}

		public virtual N7I jCPz()
		{
			return state;
		}

		public virtual void NCDJ(N7I value)
		{
			state = value;
		}

		public virtual string nCDN()
		{
			return UCMM();
		}

		public virtual string kCPG()
		{
			return paneName;
		}

		protected virtual void NCDZ(string value)
		{
			paneName = value;
		}

		protected virtual string aCDu()
		{
			return abbreviation;
		}

		protected virtual void TCDI(string value)
		{
			abbreviation = value;
		}

		protected virtual string OCD9()
		{
			return shortAbbreviation;
		}

		protected virtual void mCDf(string value)
		{
			shortAbbreviation = value;
		}

		public IImage rzZ()
		{
			return nzQ(UCMM());
		}

		public string czb()
		{
			return kCPG();
		}

		public string Yz7()
		{
			// A non-empty abbreviation wins; otherwise the first three characters of the pane name
			// are used, so "Layers" gives "Lay". A pane name shorter than three characters makes
			// Substring throw.
			if (uUy.IsNotEmpty(aCDu()))
			{
				return aCDu();
			}
			return kCPG().Substring(0, 3);
		}

		public string az8()
		{
			if (uUy.IsNotEmpty(OCD9()))
			{
				return OCD9();
			}
			// Same rule as Yz7 with two characters, so "Layers" gives "La".
			return kCPG().Substring(0, 2);
		}

		public virtual bool nCPE()
		{
			return toggled;
		}

		public virtual void rCPy(bool value)
		{
			toggled = value;
		}

		public virtual string DCDL()
		{
			return FxDB.bJku(32352) + kCPG();
		}

		protected virtual CommandContext wCDK()
		{
			return CommandContext.Global;
		}

		public virtual int XCM2()
		{
			return 0;
		}

		public object qCDo()
		{
			return null;
		}

		protected s7M()
		{
			VxDz.txDm.oWct5B();
			ms7S(true);
		}

		opO apm.Client
		{
			get
			{
				return Client;
			}
			set
			{
				Client = (Xdn)value;
			}
		}

		public ydE Xz9()
		{
			return Client.fxV();
		}

		public exTD JCQv()
		{
			return context;
		}

		public virtual Guid ECQn()
		{
			return Client.nCA0().ECQn();
		}

		public bool wCQi()
		{
			return true;
		}

		public bool HCQe()
		{
			return true;
		}

		public void Qzi(params JnP[] buttons)
		{
			pzX.AddRange(buttons);
		}

		public virtual bool JCQF()
		{
			return canCut;
		}

		public virtual bool BCQc()
		{
			return canCopy;
		}

		public virtual bool vCQa()
		{
			return canPaste;
		}

		public virtual bool dCQY()
		{
			return canDelete;
		}

		public virtual void Cut()
		{
		}

		public virtual void Copy()
		{
		}

		public virtual void Paste()
		{
		}

		public virtual void SelectAll()
		{
		}

		public virtual void Delete()
		{
		}

		public virtual Vnt GetCache()
		{
			// An assigned host takes priority; otherwise this control's own Host is returned only
			// if Host.Js2G() lies inside this pane.
			if (otww != null)
			{
				return otww;
			}
			if (Host.Js2G() == null)
			{
				return null;
			}
			if (Host.Js2G().IsDescendantOf(this))
			{
				return Host;
			}
			return null;
		}

		public virtual void cCDj(Vnt host)
		{
			// Reassigning the same host returns early and does not clear.
			if (ReferenceEquals(otww, host))
			{
				return;
			}
			if (otww != null)
			{
				// Both handlers are detached from the old host before switching, so it can no
				// longer trigger Clear.
				otww.ts2D(OnHostStateChanged);
				otww.Es2X(OnHostStateChanged);
			}
			otww = host;
			if (otww != null)
			{
				otww.Cs2b(OnHostStateChanged);
				otww.fs2p(OnHostStateChanged);
			}
			// Runs for every real change, including a switch to null.
			Clear();
		}

		private void OnHostStateChanged(object sender, EventArgs e)
		{
			Clear();
		}

		public void Clear()
		{
			Client.cRS(this);
		}

		protected void RzP(object sender, Sv4 e)
		{
			// RzP and Rz1 activate the pane using the sender control's host, while Pzk treats the
			// sender itself as the host.
			fCP3(((JnP)sender).Host);
		}

		protected void Pzk(object sender, Sv4 e)
		{
			fCP3((Vnt)sender);
		}

		protected void Lz3(object sender, Sv4 e)
		{
			Client.XCAQ(null);
		}

		protected void Rz1(object sender, EventArgs e)
		{
			fCP3(((JnP)sender).Host);
		}

		public virtual void fCP3(Vnt host, n22.HandlingType handling = n22.HandlingType.None)
		{
			// Order matters: the host is stored first, then the client is notified with the
			// handling type, and only then is jxTz.XWN8 set, to Global unless wCDK is overridden.
			cCDj(host);
			Client.bCAM(this, new n22(handling));
			jxTz.XWN8 = wCDK();
		}

		public static GridTrackSizeList szK(object content, params JnP[] buttons)
		{
			GridTrackSizeList header = new GridTrackSizeList();
			// One fixed 32-unit row holding a proportional content column and a column that fits
			// the button row, with a 15-unit gap and the Ez2 margin.
			header.nshJ(new GridTrackSize[] { GridTrackSize.Fixed(32.0, double.MinValue) });
			header.Oshq(new GridTrackSize[] { GridTrackSize.OneProportion, GridTrackSize.Fit });
			header.cshi(15.0);
			header.Margin = Ez2;
			GridTrackSizeList result = header;
			jni buttonRow = new jni(false, 7.0, false, (IEnumerable<JnP>)null);
			buttonRow.AddControls(buttons);
			// The content is cast to JnP, so any other type throws InvalidCastException here.
			result.AddControls(new JnP[2]
			{
				(JnP)content,
				buttonRow
			});
			return result;
		}

		public static IImage nzQ(object paneName)
		{
			string name = (string)paneName;
			// Matches by exact string equality against each known pane name in turn.
			if (name == FxDB.bJku(7862))
			{
				return Hv0.component_pane;
			}
			if (name == FxDB.bJku(7782))
			{
				return Hv0.library_pane;
			}
			if (name == FxDB.bJku(7994))
			{
				return Hv0.style_pane;
			}
			if (name == FxDB.bJku(7832))
			{
				return Hv0.page;
			}
			if (name == FxDB.bJku(8026))
			{
				return Hv0.outline_pane;
			}
			if (name == FxDB.bJku(7916))
			{
				return Hv0.ix_pane;
			}
			if (name == FxDB.bJku(7964))
			{
				return Hv0.notes_pane;
			}
			// An unrecognised name throws, with that name appended to the message.
			throw new NotSupportedException(FxDB.bJku(36066) + name);
		}

		static s7M()
		{
			VxDz.txDm.oWct5B();
		}
	}
}
