/*
 * A grid view holding four child controls: a tab manager, a hidden bar 26 units tall, the editor,
 * and a centered panel with a single text label. The constructor only creates the lookup
 * collections and jJ0; ASI must then be called with a client, which builds the children and editor
 * components in cS1 and subscribes to client, editor and settings events. Editor-state changes
 * call YFYi, which hands this view back to the client. mJJ switches between showing the first
 * three children and showing only the text panel.
 */
using System;
using System.Collections.Generic;

namespace BNr
{
	public partial class nNy : GridDefinitions.GridDefinition, BJx.qJb, yoj.Kow, RJr.VJy, urkE.KrkT, pJN.kJe
	{
		private iej.eew hJN;
		/// <summary>
		/// Created once in the constructor and exposed through EFY6, so it is available even before
		/// ASI runs.
		/// </summary>
		private readonly SrkZ.prkB jJ0;
		private Rez.nel uJC;
		private VBe.pBr IJ8;
		private kQu.YQ6 WJt;
		private wQl.lQj IJz;
		private CBg.pBS u4r;
		private bQH.RQU R4j;
		private r0e.Q0r S47;
		private PQD.GQI n4G;
		private M0v.L0h j4O;
		private CRD.DesignDocument X42;
		private E92.f9C U4g;
		private Quaratia.DocumentModel.Objects.DynamicPanel Y4q;
		private MryA.pryg v4Y;
		private FRF.sR1 K4n;
		private bool K4c;
		private Vrk8.mrka F4I;
		public Vrk8.mrka L4E;
		public Vrk8.mrka t4e;
		private sQP.HQ4 s41;
		private gxl.Bxj z4u;
		private eCr.MCy h4l;
		private bool D4R;
		private List<DrkD.irkI> U4i;
		private List<DrkD.irkI> L43;
		private List<DrkD.irkI> R4F;
		private List<DrkD.irkI> b4S;
		private List<DrkD.irkI> g45;
		private List<DrkD.irkI> i4y;
		private List<DrkD.irkI> H4J;
		private static readonly string[] v44;
		private static readonly string[] x4d;
		private static readonly int[] u4k;
		private static string[] q4A;
		private static string[] j46;
		private static BrbP.Jrb4[] L4s;
		private static readonly string[] j4x;
		private static readonly string[] s49;
		private static readonly BrbP.Jrb4[] V4m;
		private static readonly string[] D4U;
		private static readonly string[] a4Q;
		private static readonly BrbP.Jrb4[] t4L;
		private static readonly string[] j4h;
		private static readonly string[] s4o;
		private static readonly BrbP.Jrb4[] O4K;
		private readonly Dictionary<string, erkJ.MenuItem> j4f;
		private readonly Dictionary<ItemType, List<urkG.hrkq>> n4T;
		private readonly List<urkG.hrkq> D4Z;
		private EventHandler b4P;
		private bool g4W;
		private bool W4w;
		private bool x4M;
		private bool W4a;
		private bool b4H;
		internal static nNy OoR;

		public iej.eew Client
		{
			get
			{
				return hJN;
			}
			set
			{
				hJN = value;
			}
		}
		/// <summary>
		/// Explicit interface form of Client. The setter's cast passes null through, but any coO
		/// value that is not an iej.eew throws InvalidCastException.
		/// </summary>
		doC.coO yoj.Kow.Client
		{
			get
			{
				return Client;
			}
			set
			{
				Client = (iej.eew)value;
			}
		}
		[global::System.Runtime.CompilerServices.SpecialName]
		public SrkZ.prkB EFY6()
		{
			return jJ0;
		}
		[global::System.Runtime.CompilerServices.SpecialName]
		public VBe.pBr rJ1()
		{
			return IJ8;
		}
		/// <summary>
		/// Called only from cS1, just before the handler is attached to the editor, so rJ1 returns
		/// null until ASI has run.
		/// </summary>
		[global::System.Runtime.CompilerServices.SpecialName]
		private void SetEditorHandler(VBe.pBr value)
		{
			IJ8 = value;
		}
		[global::System.Runtime.CompilerServices.SpecialName]
		public override Qw3.kwG LFYZ()
		{
			return Editor.LFYZ();
		}
		[global::System.Runtime.CompilerServices.SpecialName]
		public iw7.tw5 rFYb()
		{
			return Editor.WGb9();
		}
		public void YFYi()
		{
			Client.HRD(this);
		}
		/// <summary>
		/// The order matters here. Client is assigned first because cS1 passes it to the new
		/// controls. cS1 must run before SubscribeClientEvents, which uses TabManager, and before
		/// the rFYb subscriptions, which read Editor.
		/// </summary>
		public void ASI(iej.eew client)
		{
			Client = client;
			cS1();
			SubscribeClientEvents();
			rFYb().zYPR(new EventHandler(OnEditorStateChanged));
			rFYb().fYZ0(new EventHandler(OnEditorStateChanged));
			hOX.TOf.Current.WqDA(new EventHandler(OnSettingsChanged));
		}
		private void OnEditorStateChanged(object sender, EventArgs e)
		{
			YFYi();
		}
		private void OnSettingsChanged(object sender, EventArgs e)
		{
			// WYUT runs with (true, false) before the client is notified through fRn.
			WYUT(true, false);
			Client.fRn();
		}
		public nNy()
		{
			Lraj.eraw.uYtZJ6();
			j4f = new Dictionary<string, erkJ.MenuItem>();
			n4T = new Dictionary<ItemType, List<urkG.hrkq>>();
			D4Z = new List<urkG.hrkq>();
			jJ0 = new SrkZ.prkB();
			// Runs last, after every collection field has been created.
			iYQ1(true);
		}
		public sQP.HQ4 Editor
		{
			get
			{
				return s41;
			}
			private set
			{
				s41 = value;
			}
		}
		[global::System.Runtime.CompilerServices.SpecialName]
		public N01.N0c vJ3()
		{
			return Editor.hGCx();
		}
		public gxl.Bxj TabManager
		{
			get
			{
				return z4u;
			}
			set
			{
				z4u = value;
			}
		}
		[global::System.Runtime.CompilerServices.SpecialName]
		public bool MJy()
		{
			return D4R;
		}
		[global::System.Runtime.CompilerServices.SpecialName]
		public void mJJ(bool value)
		{
			// If the value is unchanged, the method returns before any layout work.
			if (D4R == value)
			{
				return;
			}
			D4R = value;
			// Disposing the cYUy(true) scope ends it on both exit paths, including the early
			// return in the false branch.
			using (cYUy(true))
			{
				// When the flag is false, mYrs gets true for indices 0–2 and false for 3. When it
				// is true, the flags are reversed, and the label text is set before index 3 is
				// enabled.
				if (!value)
				{
					mYrs(0, true);
					mYrs(1, true);
					mYrs(2, true);
					mYrs(3, false);
					return;
				}
				mYrs(0, false);
				mYrs(1, false);
				mYrs(2, false);
				eCr.MCy mCySimpleText = h4l;
				string text;
				// A null bF35() or a false znOW() gives string 14870, and only a true znOW() gives
				// 14972. For example, when no bF35 object exists, the first branch is skipped and
				// 14870 is used.
				if (Client.bF35() != null)
				{
					if (!Client.bF35().znOW())
					{
						text = DfF.nf1.i2JE(fraD.xraI.qESJ(14870));
					}
					else
					{
						text = DfF.nf1.i2JE(fraD.xraI.qESJ(14972));
					}
				}
				else
				{
					text = DfF.nf1.i2JE(fraD.xraI.qESJ(14870));
				}
				mCySimpleText.Text = text;
				mYrs(3, true);
			}
		}
		protected void cS1()
		{
			Editor = new sQP.HQ4(Client);
			TabManager = new gxl.Bxj();
			// The same height from the current settings object is applied both through uYL4 and
			// through Height.
			double tabManagerHeight = hOX.TOf.Current.xqDO();
			TabManager.uYL4(tabManagerHeight);
			TabManager.Height = tabManagerHeight;
			uJC = new Rez.nel(Client)
			{
				Anchor = Quaratia.Platform.Position.All,
				Visible = false
			};
			// This bar starts invisible and is anchored on all sides. Its navigation event only
			// forwards to Client.DF3s.
			uJC.uYL4(26d);
			uJC.Height = 26d;
			uJC.tYo2(new EventHandler<K7T.C7v>(OnNavigationRequested));
			sO9.UIBase rOR = new sO9.UIBase(Quaratia.Platform.LayoutAlignment.Center, Quaratia.Platform.LayoutAlignment.Center, default(NrVy.prKz));
			rOR.xFEv(fraD.xraI.qESJ(15078));
			h4l = new eCr.MCy("", null, Quaratia.Platform.AxStringAlignment.Near, Quaratia.Platform.AxStringAlignment.Center, Quaratia.Platform.ControlSize.Regular, true)
			{
				Font = hOX.TOf.Current.uqHr()
			};
			h4l.FF7y(fraD.xraI.qESJ(15124));
			rOR.Content = h4l;
			// The first list has four entries for the four children added below (Fit, Fit, Star,
			// Star). The second list has one Star entry.
			List<GridSizing.GridSize> list = new List<GridSizing.GridSize>();
			list.Add(GridSizing.GridSize.Fit);
			list.Add(GridSizing.GridSize.Fit);
			list.Add(GridSizing.GridSize.Star);
			list.Add(GridSizing.GridSize.Star);
			qYrN(list);
			list = new List<GridSizing.GridSize>();
			list.Add(GridSizing.GridSize.Star);
			CYrC(list);
			LYU6(new Qw3.kwG[] { TabManager, uJC, Editor, rOR });
			// Index 3 starts false, which matches D4R's initial false value, so mJJ(false) would
			// change nothing at first.
			mYrs(3, false);
			// The handler is stored first so that rJ1 returns it when it is attached on the next
			// line.
			SetEditorHandler(new VBe.pBr(Editor));
			Editor.pGpJ(rJ1());
			// Several components are kept in fields so their events can be handled (cy4 and zSi)
			// or so they can be reached later. The others are only attached to the editor.
			WJt = new kQu.YQ6(Editor, Client.KF3R());
			WJt.pOgj(new EventHandler(cy4));
			Editor.pGpJ(WJt);
			IJz = new wQl.lQj(Editor);
			Editor.pGpJ(IJz);
			Editor.pGpJ(new NBD.QBI(Editor));
			Editor.pGpJ(new CBv.JBh(Editor));
			u4r = new CBg.pBS(Editor);
			u4r.lOyh(new EventHandler(zSi));
			Editor.pGpJ(u4r);
			Editor.pGpJ(R4j = new bQH.RQU(Editor));
			Editor.pGpJ(S47 = new r0e.Q0r(Editor));
			n4G = new PQD.GQI(Editor);
			Editor.pGpJ(n4G);
			j4O = new M0v.L0h(Editor, true);
			Editor.pGpJ(j4O);
			// The editor events are wired only after every component has been attached.
			Editor.dGtX(new System.EventHandler<q0u.k06>(T5o));
			Editor.cGzE(new System.EventHandler(U5f));
			Editor.xGt8(new System.EventHandler<C5a.j5B<Quaratia.DocumentModel.Objects.ReferenceDiagramObject>>(xyN));
			Editor.yGzr(new System.EventHandler<C5a.j5B<Quaratia.DocumentModel.Objects.Repeater>>(Ny0));
			Editor.fGzG(new System.EventHandler(byU));
			Client.KF3R().UpdateEditors.Info.ncof(new System.EventHandler(fym));
			Editor.uGzg(new System.EventHandler(wyh));
			vJ3().aOSy.JOSc(Gei.deX.MIm);
			qS3();
			ISw();
			HSv();
			// All five objects returned by these methods get fchP(true).
			uJd().fchP(true);
			cJA().fchP(true);
			eJs().fchP(true);
			TJ9().fchP(true);
			fJU().fchP(true);
			// Web and print layout are set as opposites, both taken from ShowPrintGuides.
			this.Client.KF3R().WebLayout.Info.Value = !this.Editor.ShowPrintGuides;
			this.Client.KF3R().PrintLayout.Info.Value = this.Editor.ShowPrintGuides;
			// These lines copy each current editor display flag into the matching Wrkl.irkj
			// option, so the options start in step with the editor.
			Wrkl.irkj.MaskHiddenObjects.Info.Value = this.Editor.MaskHiddenObjects;
			Wrkl.irkj.MaskMasters.Info.Value = this.Editor.MaskMasters;
			Wrkl.irkj.MaskDynamicPanels.Info.Value = this.Editor.MaskDynamicPanels;
			Wrkl.irkj.MaskRepeaters.Info.Value = this.Editor.MaskRepeaters;
			Wrkl.irkj.MaskHyperlinks.Info.Value = this.Editor.MaskHyperlinks;
			Wrkl.irkj.MaskImageMaps.Info.Value = this.Editor.MaskImageMaps;
			Wrkl.irkj.ShowFootnotes.Info.Value = this.Editor.oG0O();
			Wrkl.irkj.ShowHalo.Info.Value = this.Editor.ShowHalo;
			Wrkl.irkj.ShowLocSizeTooltip.Info.Value = this.Editor.ShowLocSizeTooltip;
			Wrkl.irkj.ShowBackgroundStyles.Info.Value = this.Editor.ShowBackgroundStyles;
			Wrkl.irkj.ShowRulers.Info.Value = this.Editor.ShowRulers;
			Wrkl.irkj.ShowGrid.Info.Value = this.Editor.ShowGrid;
			Wrkl.irkj.SnapToGrid.Info.Value = this.Editor.SnapToGrid;
			Wrkl.irkj.ShowGlobalGuides.Info.Value = this.Editor.ShowGlobalGuides;
			Wrkl.irkj.ShowPageGuides.Info.Value = this.Editor.ShowPageGuides;
			Wrkl.irkj.ShowAdaptiveGuides.Info.Value = this.Editor.ShowAdaptiveGuides;
			Wrkl.irkj.ShowPrintGuides.Info.Value = this.Editor.ShowPrintGuides;
			Wrkl.irkj.LockGuides.Info.Value = this.Editor.LockGuides;
			Wrkl.irkj.RenderGuidesInBack.Info.Value = this.Editor.RenderGuidesInBack;
			Wrkl.irkj.ShowGuideLocations.Info.Value = this.Editor.ShowGuideLocations;
			Wrkl.irkj.SnapToGuides.Info.Value = this.Editor.SnapToGuides;
			Wrkl.irkj.SnapToObjects.Info.Value = this.Editor.SnapToObjects;
			// Called after the option values have been synced.
			D5h();
		}
		private void OnNavigationRequested(object sender, K7T.C7v e)
		{
			Client.DF3s();
		}
		private void SubscribeClientEvents()
		{
			this.Client.SFKz(new System.EventHandler(this.IS0));
			this.Client.xF3l(new System.EventHandler(this.NS8));
			this.Client.pF31(new System.EventHandler(this.hSC));
			this.Client.kF3O(new System.EventHandler<t5F.d51>(this.zyo));
			// These two events use += directly, while the others go through the client's subscribe
			// methods.
			this.Client.MF3x().DocumentChanged += new System.EventHandler<C5a.j5B<Quaratia.DocumentModel.Saving.DocumentChangeAction>>(this.Ryv);
			this.Client.Closed += new System.EventHandler(this.sSR);
			this.Client.GF3z().W2gY(new qJU.eJJ(this.FJ2));
			this.Client.GF3z().T2gI(new sJ6.cJH(this.tJg));
			this.Client.MF3x().Team.qqnB(new System.EventHandler<dDZ.YDB>(this.SSB));
			this.Client.Controller.ncUg(new System.EventHandler(this.sy9));
			this.Client.Controller.BcUn(new System.EventHandler<u7n.R7b<Quaratia.Constants.PName>>(this.Vyx));
			this.Client.KF3R().PrintSetup.Info.ncof(new System.EventHandler(this.PrintSetup));
			this.Client.KF3R().PrintOuterObject.Info.ncof(new System.EventHandler(this.I5A));
			this.Client.KF3R().ExportToImageOuterObject.Info.ncof(new System.EventHandler(this.X5x));
			this.Client.KF3R().PrintDocument.Info.ncof(new System.EventHandler(this.m56));
			this.Client.KF3R().ExportToImageDocument.Info.ncof(new System.EventHandler(this.U59));
			// Done last, after every client event is wired. TabManager must already exist, which
			// is why ASI calls cS1 first.
			this.TabManager.ujJg(this.Client);
		}
	}
}
