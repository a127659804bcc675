/*
 * Defines an abstract base for docked panels that attach to a client object and keep their
 * visibility in step with a check command. Setting Client runs the abstract detach and attach
 * hooks around storing the value, registers the panel with the client, and links panel and command
 * visibility in both directions. Activation stores the current control host, watches it for
 * changes, notifies the client and sets the global command context. Static helpers build a header
 * row with a button strip and map pane names to HU1M members, and the nested QVgL pairs a header
 * with focusable content.
 */
using System;
using System.Collections.Generic;
using System.Runtime.InteropServices;
using System.Windows.Forms;
using BAW8;
using EAkj;
using fVnE;
using hOM0;
using HVnm;
using I14L;
using iU02;
using Newtonsoft.Json;
using xOim = Quaratia.UI.Controls.ControlHost;
using OMn7;
using pU1q;
using qMh0;
using RL0;
using CheckCommands;
using vUEa;
using WUWq;
using XOFN;
namespace DrNV
{
	/// <summary>
	/// Panel state is held in per-instance fields set up by the constructor; derived classes supply
	/// the context, name and client hooks through the abstract members.
	/// </summary>
	public abstract class VrNc : WUWq.GridDefinition, HVnm.dVnd, aVnB.TVni, fVnE.sVnG, System.IDisposable, oVnt.uVnw
	{
		private qsM.MsA client;
		
		public abstract Quaratia.Platform.ToolBoxContext wL0e();
		
		public abstract string UL00();
		
		public abstract void FL0X();
		
		public abstract void TL0Z();
		
		public qsM.MsA Client
		{
			get
			{
				return client;
			}
			set
			{
				// FL0X runs while the field still holds the previous client and TL0Z after the new
				// one is stored. A null value throws NullReferenceException at the XLn4 call. Each
				// set builds a fresh check command seeded with the current Visible value.
				FL0X();
				client = value;
				TL0Z();
				client.XLn4().Add(this);
				VrNn = new CheckCommands.CheckCommand(Visible);
				VrNn.OnFire += OnStateChanged;
				mOjx(OnPanelVisibleChanged);
			}
		}
		
		/// <summary>
		/// Event handler (for the panel's VisibleChanged event) that reflects any
		/// panel visibility changes in the interface state.
		/// </summary>
		/// <param name="sender">Panel object passed by the VisibleChanged event.</param>
		/// <param name="e">Arguments passed by the VisibleChanged event.</param>
		private void OnPanelVisibleChanged(object sender, EventArgs e)
		{
			VrNn.Value = Visible;
		}
		
		/// <summary>
		/// Event handler (for the interface state's changed event) that
		/// reflects any state visibility changes in the panel.
		/// </summary>
		/// <param name="sender">Interface state object passed by
		/// the changed event.</param>
		/// <param name="e">Arguments passed by the changed event.</param>
		private void OnStateChanged(object sender, EventArgs e)
		{
			bool visible;
			visible = (bool)VrNn.Value;
			// Acts only when the values differ, so if the panel handler writes the same value back
			// and the command fires again, the round trip ends here. Showing calls DLvv on the
			// client's zHb object, while hiding calls oLvn.
			if (Visible != visible)
			{
				Visible = visible;
				if (visible)
				{
					Client.zHb().DLvv(this, false);
				}
				else
				{
					Client.zHb().oLvn(this);
				}
			}
		}
		
		/// <summary>
		/// Falls back to Standard when there is no client or when hLn7 returns null, so it can be
		/// called before Client is set.
		/// </summary>
		protected Quaratia.Platform.ObjectPersistanceContext.DesignDocumentType ArNT()
		{
			return
				Client == null || Client.hLn7() == null ?
				Quaratia.Platform.ObjectPersistanceContext.DesignDocumentType.Standard :
				Client.hLn7().IODR();
		}

		/// <summary>
		/// Handlers go into a SimpleWeakEvent; rLSL removes them and qrN1 raises them with this
		/// panel as sender.
		/// </summary>
		public void nLSq(EventHandler handler)
		{
			handlers.Add(handler, true);
		}
		
		public void rLSL(EventHandler handler)
		{
			handlers.Remove(handler);
		}
		
		protected void qrN1(System.EventArgs e)
		{
			handlers.Raise(this, e);
		}
		
		private readonly pIyO.SimpleWeakEvent handlers;
		
		private ErVo.DataDocker state;
		
		public virtual ErVo.DataDocker iLSF()
		{
			return state;
		}

		public virtual void gLSs(ErVo.DataDocker value)
		{
			state = value;
		}
		
		public virtual string aLS9()
		{
			return UL00();
		}

		private string title;
		
		public virtual string pLSg()
		{
			return title;
		}

		protected virtual void FLSH(string value)
		{
			title = value;
		}
		
		private string threeLetterName;
		
		protected virtual string lLST()
		{
			return threeLetterName;
		}

		protected virtual void FLSj(string value)
		{
			threeLetterName = value;
		}
		
		private string twoLetterName;

		protected virtual string rLSb()
		{
			return twoLetterName;
		}

		protected virtual void cLSi(string value)
		{
			twoLetterName = value;
		}
		
		public EAkj.xAkT frNb()
		{
			return xrNs(UL00());
		}

		public string QrNB()
		{
			return pLSg();
		}
		
		/// <summary>
		/// Prefers the stored three-letter name; otherwise takes the first three characters of the
		/// title. The title starts as "", so with neither value set Substring throws
		/// ArgumentOutOfRangeException.
		/// </summary>
		public string nrN3()
		{
			if (EVXj.StringExtensions.IsNotNullOrEmpty(lLST()))
			{
				return lLST();
			}
			return pLSg().Substring(0, 3);
		}
		
		/// <summary>
		/// Same fallback as nrN3 but with two characters, so a title shorter than two characters
		/// throws.
		/// </summary>
		public string irNE()
		{
			if (EVXj.StringExtensions.IsNotNullOrEmpty(rLSb()))
			{
				return rLSb();
			}
			return pLSg().Substring(0, 2);
		}
		
		private bool toggled;
		
		public virtual bool CLSN()
		{
			return toggled;
		}
		
		public virtual void nLSc(bool value)
		{
			toggled = value;
		}
		
		/// <summary>
		/// Prepends a string from the ULf1 table to the title.
		/// </summary>
		public virtual string VLSB()
		{
			return lLQ0.ELQe.ULf1(31118) + pLSg();
		}
		
		/// <summary>Gets the command context for global shortcuts/menus</summary>
		protected virtual Quaratia.Platform.CommandContext OLSY()
		{
			return Quaratia.Platform.CommandContext.Global;
		}

		public virtual int jL0W()
		{
			return 0;
		}
		
		public object kLS3()
		{
			return null;
		}
		
		static VrNc()
		{
			dLvA.DLvO.MTTr();
		}
		
		/// <summary>
		/// Creates the weak event, state, data object and button list, and sets the title to an
		/// empty string.
		/// </summary>
		protected VrNc()
			:
			base()
		{
			dLvA.DLvO.MTTr();
			handlers = new pIyO.SimpleWeakEvent();
			state = new ErVo.DataDocker();
			title = "";
			data = new qMh0.vMhe();
			irNl = new System.Collections.Generic.List<XOFN.YOFg>();
			OOsG(true);
		}
		
		public static readonly BAW8.BoundingBox orNh = new BAW8.BoundingBox(0, 0, 0, 0);
		
		/// <summary>
		/// Applied as the margin of every header row built by prNF.
		/// </summary>
		public static readonly BAW8.BoundingBox ErNo = new BAW8.BoundingBox(12, 0, 14, 0);
		
		public static readonly BAW8.BoundingBox wrNQ = new BAW8.BoundingBox(10, 26, 10, 3);
		
		public static readonly BAW8.BoundingBox frNf = new BAW8.BoundingBox(0, 5, 0, 0);
		
		public static readonly BAW8.BoundingBox MrNv = new BAW8.BoundingBox(15, 4, 15, 7);
		
		public CheckCommands.CheckCommand VrNn;
		
		public bool OrNe;
		
		/// <summary>
		/// The cast throws InvalidCastException for any client that is not a qsM.MsA; otherwise the
		/// value goes through the public setter with all its hooks.
		/// </summary>
		rVnT.aVnH aVnB.TVni.Client
		{
			get
			{
				return Client;
			}
			set
			{
				Client = (qsM.MsA)value;
			}
		}
		
		public RL0.CLe trNt()
		{
			return Client.zHb();
		}
		
		private readonly qMh0.vMhe data;
		
		public qMh0.vMhe hLev()
		{
			return data;
		}

		public readonly System.Collections.Generic.List<XOFN.YOFg> irNl;
		
		public virtual System.Guid kLe4()
		{
			return Client.OLnh().kLe4();
		}
		
		public bool zLeP()
		{
			return true;
		}
		
		public bool nLe5()
		{
			return true;
		}
		
		/// <summary>
		/// Appends to irNl in argument order; an empty call adds nothing.
		/// </summary>
		public void HrNU(params XOFN.YOFg[] buttons)
		{
			irNl.AddRange(buttons);
		}
		
		private readonly bool canCut;
		
		public virtual bool sLeD()
		{
			return canCut;
		}
		
		private readonly bool canCopy;
		
		public virtual bool GLeC()
		{
			return canCopy;
		}
		
		private readonly bool canPaste;
		
		public virtual bool iLeR()
		{
			return canPaste;
		}
		
		private readonly bool canDelete;
		
		public virtual bool HLe6()
		{
			return canDelete;
		}
		
		/// <summary>
		/// The edit actions do nothing at this level; only overrides give them behaviour.
		/// </summary>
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
		
		protected Quaratia.UI.Controls.ControlHost wrNC;
		
		/// <summary>
		/// With no stored host, returns Host only when its focused control answers COFm(this) as
		/// true, and otherwise null.
		/// </summary>
		public virtual Quaratia.UI.Controls.ControlHost NLee()
		{
			if (wrNC == null)
			{
				var dock = Host.FocusedControl;
				if (dock != null)
				{
					if (dock.COFm(this))
					{
						return Host;
					}
				}
				return null;
			}
			return wrNC;
		}
		
		/// <summary>
		/// Acts only on a different reference: it unsubscribes from the old host, subscribes to the
		/// new one, then tells the client through aLe0. Passing null just detaches.
		/// </summary>
		public virtual void oLSG(Quaratia.UI.Controls.ControlHost host)
		{
			if (!ReferenceEquals(wrNC, host))
			{
				if (wrNC != null)
				{
					wrNC.Changed -= OnHostChanged;
					wrNC.FocusedControlChanged -= OnHostChanged;
				}
				wrNC = host;
				if (wrNC != null)
				{
					wrNC.Changed += OnHostChanged;
					wrNC.FocusedControlChanged += OnHostChanged;
				}
				aLe0();
			}
		}
		
		private void OnHostChanged(object sender, System.EventArgs e)
		{
			aLe0();
		}
		
		public void aLe0()
		{
			Client.G9E(this);
		}
		
		/// <summary>
		/// YrNA and ArNL take the host from a YOFg sender, while ArNM expects the sender itself to
		/// be a ControlHost. Any other sender type makes the cast throw.
		/// </summary>
		protected void YrNA(object sender, q1JU.P1J1 e)
		{
			lLSA(((XOFN.YOFg)sender).Host, I14L.g14q.HandlingType.None);
		}
		
		protected void ArNM(object sender, q1JU.P1J1 e)
		{
			lLSA((Quaratia.UI.Controls.ControlHost)sender, I14L.g14q.HandlingType.None);
		}
		
		/// <summary>
		/// Passes null to the client's aLne.
		/// </summary>
		protected void wrNq(object sender, q1JU.P1J1 e)
		{
			Client.aLne(null);
		}
		
		protected void ArNL(object sender, System.EventArgs e)
		{
			lLSA(((XOFN.YOFg)sender).Host, I14L.g14q.HandlingType.None);
		}
		
		/// <summary>
		/// Order matters: the host is stored and subscribed before the client's vLn0 call, and the
		/// global context is set last from OLSY, which is Global unless overridden.
		/// </summary>
		public virtual void lLSA(Quaratia.UI.Controls.ControlHost host, I14L.g14q.HandlingType handling = I14L.g14q.HandlingType.None)
		{
			oLSG(host);
			Client.vLn0(this, new I14L.g14q(handling));
			OMn7.VMnk.AMlf = OLSY();
		}
		
		/// <summary>
		/// The header object must be a YOFg or the cast throws. The buttons go into a separate
		/// strip placed beside the header in the row.
		/// </summary>
		public static WUWq.GridDefinition prNF(object header, params XOFN.YOFg[] buttons)
		{
			WUWq.GridDefinition row = new WUWq.GridDefinition();
			row.bUWD(iU02.GridSize.Fixed(32, double.MinValue));
			row.iUWR(iU02.GridSize.PUWI, iU02.GridSize.VUWy);
			row.PUWJ(15);
			row.KO99(ErNo);
			hOM0.wOMe buttonStrip = new hOM0.wOMe(false, 7, false, (System.Collections.Generic.IEnumerable<XOFN.YOFg>)null);
			buttonStrip.WOFX(buttons);
			row.WOFX((XOFN.YOFg)header, buttonStrip);
			return row;
		}
		
		/// <summary>
		/// The argument must be a string or the cast throws; each known name maps to one HU1M
		/// member.
		/// </summary>
		public static EAkj.xAkT xrNs(object paneName)
		{
			string name = (string)paneName;
			if (name == lLQ0.ELQe.ULf1(7952))
			{
				return pU1q.HU1M.component_pane;
			}
			if (name == lLQ0.ELQe.ULf1(7872))
			{
				return pU1q.HU1M.library_pane;
			}
			if (name == lLQ0.ELQe.ULf1(8084))
			{
				return pU1q.HU1M.style_pane;
			}
			if (name == lLQ0.ELQe.ULf1(7922))
			{
				return pU1q.HU1M.page;
			}
			if (name == lLQ0.ELQe.ULf1(8116))
			{
				return pU1q.HU1M.outline_pane;
			}
			if (name == lLQ0.ELQe.ULf1(8006))
			{
				return pU1q.HU1M.ix_pane;
			}
			if (name == lLQ0.ELQe.ULf1(8054))
			{
				return pU1q.HU1M.notes_pane;
			}
			// Any name not matched above throws, with the name appended to the message.
			throw new System.NotSupportedException(lLQ0.ELQe.ULf1(34920) + name);
		}
		
		internal static VrNc OFH8;
		
		/// <summary>
		/// Reports true while the static OFH8 holds no panel.
		/// </summary>
		internal static bool PFHJ()
		{
			return OFH8 == null;
		}
		
		internal static VrNc mFH2()
		{
			return OFH8;
		}
		
		/// <summary>
		/// Grid that places a header above content and, on a header mouse press, focuses the
		/// content when it is visible.
		/// </summary>
		public class QVgL : WUWq.GridDefinition
		{
			public readonly oOIL.zOIq HVgs;
			
			public readonly XOFN.YOFg GVg9;
			
			internal static VrNc.QVgL WF6g;
			
			public QVgL(XOFN.YOFg content, HMfC.RMfD source)
			{
				dLvA.DLvO.MTTr();
				bUWD(iU02.GridSize.PUWI);
				iUWR(iU02.GridSize.VUWy, iU02.GridSize.PUWI);
				PUWJ(2);
				// The header is built from source, and its mouse-down handler is attached before
				// the content field is assigned.
				HVgs = new brN5.mrNP(source);
				HVgs.MouseDown += OnHeaderMouseDown;
				GVg9 = content;
				vUEa.oUEl layout;
				BAW8.BoundingBox margin;
				margin = default(BAW8.BoundingBox);
				// The content stretches horizontally and is centred vertically with a zero margin.
				layout = new vUEa.oUEl(Quaratia.Platform.LayoutAlignment.Stretch, Quaratia.Platform.LayoutAlignment.Center, margin);
				layout.vOFS(GVg9, true);
				WOFX(HVgs, layout);
			}
			
			private void OnHeaderMouseDown(object sender, q1JU.P1J1 e)
			{
				if (GVg9.Visible)
				{
					GVg9.Focus();
				}
			}
			
			protected override void GL0S(b14t.c14w e)
			{
				base.GL0S(e);
				// After the base handling, POLP is called on the header only while the content is
				// hidden.
				if (!GVg9.Visible)
				{
					HVgs.POLP();
				}
			}
			
			internal static bool SF6N()
			{
				return WF6g == null;
			}
			
			internal static VrNc.QVgL vF6c()
			{
				return WF6g;
			}
		}
	}
}
