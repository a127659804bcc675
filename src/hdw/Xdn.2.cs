/*
 * Holds the startup argument and runs the periodic update and license checks, each gated by a
 * 24-hour interval kept in ets.AppSettings. Keeps a static reference to the current Xdn instance,
 * which lx9 sets and kxd reads. Switches the watched master cache entry, raising VaY and a
 * notification only when it changes. Wires added components and listeners to this client and
 * registers their items with paH. Also exposes accessors for the timers, collections and settings,
 * and prompts the user to save a file under a different path.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.IO;
using System.IO.Compression;
using System.Windows.Forms;
using System.Diagnostics.CodeAnalysis;
using System.Net.Http;
using Quaratia.Platform;
using Quaratia.Platform.Configuration;

namespace hdw
{
	public abstract partial class Xdn : Ppf.opO
	{
		
		public void Sxl(string a)
		{
			this.startupArgument = a;
		}

		public static void ROA()
		{
			
			// The update check is considered only when the CheckForUpdate setting is on or the
			// build is beta.
			bool flag = ets.AppSettings.CheckForUpdate || Configurations.IsBeta;
			if (flag)
			{
				DateTime utcNow = DateTime.UtcNow;
				// The elapsed time is computed from tick counts, so a stored value of 0 always
				// counts as overdue. A last check 25 hours ago gives TotalHours 25, which exceeds
				// 24 and calls EqS(false).
				bool flag2 = new TimeSpan(utcNow.Ticks - ets.AppSettings.LastUpdateCheckTime).TotalHours > 24.0;
				if (flag2)
				{
					ydJ.rdk.EqS(false);
				}
			}
		}

		public static void FOj()
		{
			
			// The whole license refresh is skipped when pTQ5 returns true.
			bool flag = a3j.f3C.pTQ5();
			if (!flag)
			{
				DateTime utcNow = DateTime.UtcNow;
				// A stored time later than now would give a negative difference that never exceeds
				// 24 hours, so it is reset to 0 to force the refresh below.
				bool flag2 = utcNow.Ticks < ets.AppSettings.LastLicenseUpdateTime;
				if (flag2)
				{
					ets.AppSettings.LastLicenseUpdateTime = 0L;
				}
				utcNow = DateTime.UtcNow;
				bool flag3 = new TimeSpan(utcNow.Ticks - ets.AppSettings.LastLicenseUpdateTime).TotalHours > 24.0;
				if (flag3)
				{
					dxAu.IxAq.JmCt(true, true);
					// The time is stamped after JmCt, so calls within the next 24 hours skip the
					// refresh.
					ets.AppSettings.LastLicenseUpdateTime = DateTime.UtcNow.Ticks;
				}
			}
		}

		private static void zOL(object sender, object e)
		{
			Xdn.sharedState.Hide();
		}

		private static void aOz(object sender, object e)
		{
			// The update check runs before the license check.
			Xdn.ROA();
			Xdn.FOj();
		}

		
		protected XdB.rdo KxC()
		{
			return this.pendingTimer;
		}

		
		protected void Rxb(XdB.rdo value)
		{
			this.pendingTimer = value;
		}

		
		public AXa.EXu nCA0()
		{
			return this.activeListener;
		}

		
		private void Rx7(AXa.EXu value)
		{
			this.activeListener = value;
		}

		
		public kXC.dXT DCAW()
		{
			return this.mainState;
		}

		
		public void UCAg(kXC.dXT value)
		{
			this.mainState = value;
		}

		
		private void RRw()
		{
			
		}

		protected virtual gXH.XXd CCAr()
		{
			return (gXH.XXd)this.RCAD().GetControlFromActiveHost(new HgT.ag8<object>(Xdn.cc.cmi.cmz));
		}

		
		protected virtual object sCAA()
		{
			object controlFromActiveHost;
			try
			{
				controlFromActiveHost = this.RCAD().GetControlFromActiveHost(new HgT.ag8<object>(Xdn.cc.cmi.cna));
			}
			catch (NullReferenceException ex)
			{
				// This builds a diagnostic message from the cache, its current JnP and the text of
				// vOw.FsOb(), falling back to a fixed string when that text is unavailable. The
				// message is rethrown with the NullReferenceException as the inner exception.
				GnV.JnP jnP = this.nCAP().GetCache().Js2G();
				GOm.vOw vOw = jnP as GOm.vOw;
				string text;
				if (vOw == null)
				{
					text = wxDc.FxDB.bJku(8148);
				}
				else
				{
					object obj = vOw.FsOb();
					text = ((obj != null) ? obj.ToString() : null) ?? wxDc.FxDB.bJku(8198);
				}
				string text2 = text;
				throw new Exception(string.Format(wxDc.FxDB.bJku(8264), this.nCAP().GetCache(), jnP, text2), ex);
			}
			return controlFromActiveHost;
		}

		
		public void XCAQ(uXQ.IMasterCacheEntry a = null)
		{
			
			// This instance becomes the one kxd returns. The watcher changes only for a non-null
			// entry, and the notification skips the controlled editor.
			Xdn.lx9(this);
			bool flag = a == null;
			if (!flag)
			{
				this.axF(a);
			}
			this.RaiseNotification(new L2v.n22(L2v.n22.HandlingType.SkipControlledEditor));
		}

		
		public void bCAM(uXQ.IMasterCacheEntry a, L2v.n22 b = null)
		{
			
			Xdn.lx9(this);
			// A null entry falls back to Ixc(), the first listener. A null b becomes a
			// HandlingType.None notification.
			this.axF((a == null) ? this.Ixc() : a);
			this.RaiseNotification((b == null) ? new L2v.n22(L2v.n22.HandlingType.None) : b);
		}

		
		public void ECA2()
		{
			
			Xdn.lx9(this);
			this.RaiseNotification(new L2v.n22(L2v.n22.HandlingType.None));
		}

		
		public bool cCAR(GnV.JnP a)
		{
			
			// This is true only when a equals the cache's current JnP and a.gs8e() also returns
			// true.
			return this.bxo() == a && a.gs8e();
		}

		
		
		public GnV.JnP bxo()
		{
			return this.nCAP().GetCache().Js2G();
		}

		
		
		
		public static Xdn kxd()
		{
			Xdn xdn;
			// The result is null when TryGetTarget yields no target.
			bool flag = Xdn.instanceReference.TryGetTarget(out xdn);
			Xdn result;
			if (flag)
			{
				result = xdn;
			}
			else
			{
				result = null;
			}
			return result;
		}

		
		
		public static void lx9(object a)
		{
			
			// An argument that is not an Xdn throws InvalidCastException here.
			Xdn.instanceReference.SetTarget((Xdn)a);
		}

		
		
		public uXQ.IMasterCacheEntry nCAP()
		{
			return this.watcher;
		}

		
		
		private void axF(uXQ.IMasterCacheEntry a)
		{
			// Assigning the same entry does nothing, so tRn and the VaY handlers run only on a
			// real change, and tRn runs before VaY fires.
			bool flag = this.watcher == a;
			if (!flag)
			{
				this.watcher = a;
				this.tRn();
				this.VaY.Raise(this, EventArgs.Empty);
			}
		}

		
		public Guid? rRt(vzf.wzO a)
		{
			bool flag = a == null;
			Guid? result;
			if (flag)
			{
				result = null;
			}
			else
			{
				// A null result or a non-SFf result from UR3 both produce null.
				yFn.SFf sfF = this.UR3(a, null) as yFn.SFf;
				bool flag2 = sfF != null;
				if (flag2)
				{
					result = new Guid?(sfF.AdaptiveViewSetId);
				}
				else
				{
					result = null;
				}
			}
			return result;
		}

		
		public global::Quaratia.SizeD? JRh(vzf.wzO a)
		{
			bool flag = a == null;
			global::Quaratia.SizeD? result;
			if (flag)
			{
				result = null;
			}
			else
			{
				yFn.SFf sfF = this.UR3(a, null) as yFn.SFf;
				bool flag2 = sfF != null;
				if (flag2)
				{
					result = new global::Quaratia.SizeD?(sfF.Size);
				}
				else
				{
					result = null;
				}
			}
			return result;
		}

		
		private void uRM(object sender, global::Events.IndexedValueEventArgs<Ipz.apm> e)
		{
			Ipz.apm value = e.Value;
			// Client is set before the component's items are registered with paH.
			value.Client = this;
			foreach (SxTg.ExTU pxTU in value.JCQv().uW77())
			{
				this.paH.CChm(pxTU);
			}
		}

		
		private void hRy()
		{
			this.hotkeyManager = new MHH.dHd();
			this.Components.Add(this.hotkeyManager);
			AddMenuComponent();
		}

		// Adds the menu component tHQ.iHA (Xdn.9.cs).
		partial void AddMenuComponent();

		private void oRT(object sender, h2J.VariableEventArgs e)
		{
			cd9.ydE ydE = this.fxV();
			if (ydE != null)
			{
				ydE.c4B();
			}
		}

		private void YR0(object sender, global::Events.IndexedValueEventArgs<AXa.EXu> e)
		{
			AXa.EXu value = e.Value;
			value.Client = this;
			foreach (string key in value.GCQ2())
			{
				// Each name from GCQ2 maps to this listener, and a name already present is
				// overwritten. Controller.IWDz always ends up pointing at the most recently added
				// listener.
				this.listenersByName[key] = value;
			}
			this.Controller.IWDz = value;
			foreach (SxTg.ExTU pxTU in value.JCQv().uW77())
			{
				this.paH.CChm(pxTU);
			}
		}

		
		public WXG.XX8 RCAD()
		{
			return this.uiTimer;
		}

		
		public uxCs.jxTz DCA6()
		{
			return this.syncLock;
		}

		
		public void MCA4(bool a)
		{
			// The shared flag is set before paH.BCh8 runs.
			pdN.Yd3.FW9 = a;
			this.paH.BCh8();
		}

		
		public lzI.xz1 aCAs()
		{
			return this.iaD;
		}

		
		public cd9.ydE fxV()
		{
			return this.preferenceSaver;
		}

		
		
		private void tx2(cd9.ydE value)
		{
			this.preferenceSaver = value;
		}

		
		public void GRv()
		{
			this.fxV().PCv0();
		}

		
		protected void kRs(cd9.ydE value)
		{
			this.tx2(value);
		}

		public void lRm()
		{
			// BxP is invalidated before the preference saver's i4a runs.
			this.BxP().Invalidate(true, false);
			this.fxV().i4a();
		}

		
		
		public qoX.Dop PCAU()
		{
			return this.dispatcher;
		}

		
		public doj.UoC DocumentSettings
		{
			get
			{
				return this.PCAU().DocumentSettings;
			}
		}

		
		public VJc.ProjectDocument rCA5()
		{
			return this.PCAU().Q09P();
		}

		
		public double DocumentBaseDpi
		{
			get
			{
				// The value defaults to 72.0 when there is no project document.
				return (this.rCA5() == null) ? 72.0 : this.rCA5().Sm0E();
			}
		}

		public static string qx5()
		{
			// The file name is the DT1g result concatenated with a second string, placed under the
			// directory that DCYF returns.
			return Path.Combine(AppRuntime.AppHost.Services.eCt4().DCYF(), hVv.VV2.DT1g(wxDc.FxDB.bJku(8460)) + wxDc.FxDB.bJku(8480));
		}
		string Ppf.opO.RCAc()
		{
			return qx5();
		}
		public string FCAa()
		{
			return Path.Combine(AppRuntime.AppHost.Services.eCt4().WCYU(), wxDc.FxDB.bJku(8490));
		}

		
		
		public nxH2.NameManager fCAY()
		{
			return this.refreshTimer;
		}

		
		public void dCAi(nxH2.NameManager a)
		{
			
			// IO2 is raised only when a different NameManager is assigned.
			bool flag = this.refreshTimer != a;
			if (flag)
			{
				this.refreshTimer = a;
				this.IO2(EventArgs.Empty);
			}
		}

		
		public eXO.XXt<Ipz.apm> Components
		{
			get
			{
				return this.keyStates;
			}
		}

		
		
		public eXO.XXt<AXq.IX7> aCAn()
		{
			return this.mouseHooks;
		}

		
		
		public eXO.XXt<AXa.EXu> hCAt()
		{
			return this.listeners;
		}

		
		
		public iHx.QHs Ixc()
		{
			// This assumes at least one listener and that index 0 is an iHx.QHs. Otherwise the
			// indexer or the cast throws.
			return (iHx.QHs)this.hCAt()[0];
		}

		
		public object DiagramEditor
		{
			get
			{
				return this.Ixc().Editor;
			}
		}

		
		public PM6.RMZ Editor
		{
			get
			{
				return this.Ixc().Editor;
			}
		}

		
		public kxTi.KxTy Controller
		{
			get
			{
				return this.invocations;
			}
		}

		
		public Quaratia.Platform.Controls.Capabilities Capabilities
		{
			get
			{
				return this.capabilities;
			}
			set
			{
				
				// qOf is raised only when the value actually changes.
				bool flag = this.capabilities != value;
				if (flag)
				{
					this.capabilities = value;
					this.qOf(EventArgs.Empty);
				}
			}
		}

		
		
		public FXl.YXr VCAy()
		{
			return this.pluginLoader;
		}

		
		private void MRW(string path)
		{
			// Nothing happens unless the user answers Yes to the first question.
			bool flag = AppRuntime.AppHost.Services.dCth(hVv.VV2.DT1g(wxDc.FxDB.bJku(8522)), hVv.VV2.DT1g(wxDc.FxDB.bJku(8996)), AxMessageBoxButtons.YesNo, AxMessageBoxIcon.Question) == AxDialogResult.Yes;
			if (flag)
			{
				JxCi.txCy txCy = new JxCi.txCy();
				try
				{
					FileInfo fileInfo = new FileInfo(path);
					txCy.rWXz(fileInfo.Directory.FullName);
					txCy.FileName = fileInfo.Name;
				}
				catch
				{
				}
				txCy.xWXF(new string[]
				{
					hVv.VV2.DT1g(wxDc.FxDB.bJku(9026)),
					IVT.HVG.PTaM
				});
				// The dialog reopens until the user cancels or picks a path different from the
				// original. A different path is passed with the original to OCvt, which ends the
				// loop. The same path shows a warning and the dialog opens again.
				while (AppRuntime.AppHost.Services.VCtd(txCy) == AxDialogResult.OK)
				{
					string text = txCy.FileName;
					bool flag2 = text != path;
					if (flag2)
					{
						this.OCvt(path, text);
						break;
					}
					AppRuntime.AppHost.Services.dCth(hVv.VV2.DT1g(wxDc.FxDB.bJku(9058)), hVv.VV2.DT1g(wxDc.FxDB.bJku(9182)), AxMessageBoxButtons.OK, AxMessageBoxIcon.Exclamation);
				}
			}
		}
	}
}
