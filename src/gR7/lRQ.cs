/*
 * Abstract page that lists servers from the app settings, hosts one swappable team panel above a
 * team button, and keeps a session aimed at the selected server. Picking a server retargets the
 * session and clears the login flag, while picking the trailing add entry opens a dialog and
 * reloads the list. SMRo starts an action: it blocks tab selection, lays the translucent overlay
 * over the page and starts the action button. When that button finishes, the overlay goes,
 * navigation comes back and FCsx runs. Subclasses supply the name prefix, header height, team
 * button handler and action hooks.
 */
using System;
using System.Collections.Generic;

namespace gR7
{
	public abstract class lRQ : H4h.k4c
	{
		#region Consts
		protected static readonly string mMRz;
		protected static readonly string KMxw;
		protected static readonly string zMxt;
		protected static readonly string MMxh;
		protected static readonly string PMxM;
		protected static readonly string zMxy;

		/// <summary>
		/// Runs once before the type is first used and fills the six protected strings, each by
		/// passing a looked-up string through hVv.VV2.DT1g.
		/// </summary>
		static lRQ()
		{
			VxDz.txDm.oWct5B();
			mMRz = hVv.VV2.DT1g(wxDc.FxDB.bJku(165676));
			KMxw = hVv.VV2.DT1g(wxDc.FxDB.bJku(165718));
			zMxt = hVv.VV2.DT1g(wxDc.FxDB.bJku(165766));
			MMxh = hVv.VV2.DT1g(wxDc.FxDB.bJku(164526));
			PMxM = hVv.VV2.DT1g(wxDc.FxDB.bJku(165814));
			zMxy = hVv.VV2.DT1g(wxDc.FxDB.bJku(163898));
		}
		#endregion

		/// <summary>
		/// Context given to the constructor; ShowErrorForm uses its DiagramEditor and RCAD to place
		/// the error form.
		/// </summary>
		protected readonly Ppf.opO VMxT;

		#region Views
		private Qf6.QfZ serverList;
		private Tto.JnPProvider contentHost;
		private MRu.hRq teamButton;
		private GnV.JnP defaultControl;
		/// <summary>
		/// Index of the add entry that LoadServers appends, set only when multiple servers are
		/// allowed.
		/// </summary>
		private int addServerIndex;
		private readonly Xjt.gjv teamSession;
		/// <summary>
		/// True after uMRG logs in successfully; cleared whenever the list is reloaded or the
		/// server changes, so the next uMRG logs in again.
		/// </summary>
		private bool loginVerified;
		private m8C.B8T actionButton;
		private bool headerVisible;
		private bool suppressServerChange;
		/// <summary>
		/// Last accepted selection, restored when the add dialog is cancelled.
		/// </summary>
		private int selectedServerIndex;
		/// <summary>
		/// False while an action runs; OnTabSelecting then refuses tab selection.
		/// </summary>
		private bool navigationEnabled;
		private nLe.SLK errorForm;
		#endregion

		[System.Runtime.CompilerServices.SpecialName]
		protected abstract string jCsE();

		protected abstract void fC6F();

		protected abstract void FCsx();

		[System.Runtime.CompilerServices.SpecialName]
		protected abstract double uCsG();

		protected abstract void lCsy(object sender, C20.a2t args);

		/// <summary>
		/// Builds the page: server list on top, the panel host in the middle and the team button
		/// at the bottom, plus the overlay that SMRo lays over them while an action runs.
		/// </summary>
		protected lRQ(Ppf.opO context)
		{
			VxDz.txDm.oWct5B();
			VMxT = context;
			teamSession = new Xjt.gjv();
			navigationEnabled = true;
			serverList = new Qf6.QfZ();
			serverList.Bs1I(new EventHandler<tvx.evs>(OnServerSelectionChanged));
			contentHost = new Tto.JnPProvider(Quaratia.Platform.LayoutAlignment.Stretch, Quaratia.Platform.LayoutAlignment.Stretch, default(global::Quaratia.RectD));
			teamButton = new MRu.hRq();
			teamButton.osDP(new EventHandler<C20.a2t>(lCsy));
			// The overlay fills the page and only paints a translucent cover; it is added and
			// removed by wMRE and eMRI.
			defaultControl = new GnV.JnP { Anchor = Quaratia.Platform.Position.All };
			defaultControl.KeyPress += new EventHandler<rvy.pvb>(PaintOverlay);
			InitializeStatusContent();
			((global::MelsaVan.Models.Grid.GridTrackSizeList)Content).AddControls(new GnV.JnP[] { serverList, contentHost, teamButton });
			// The selection is read before the handler can see it, so loading does not count as
			// a server change.
			suppressServerChange = true;
			LoadServers();
			selectedServerIndex = serverList.sskJ();
			suppressServerChange = false;
			// Closing the dialog is refused while an action runs (see OnTabSelecting).
			qhp5().VhA8(new EventHandler<h2J.VariableEventArgs>(OnTabSelecting));
		}

		private void InitializeStatusContent()
		{
			global::MelsaVan.Models.Grid.GridTrackSizeList status = new global::MelsaVan.Models.Grid.GridTrackSizeList();
			status.nshJ(new global::MelsaVan.Models.Grid.GridTrackSize[] { global::MelsaVan.Models.Grid.GridTrackSize.Fit, global::MelsaVan.Models.Grid.GridTrackSize.OneProportion, global::MelsaVan.Models.Grid.GridTrackSize.Fit });
			status.Oshq(new global::MelsaVan.Models.Grid.GridTrackSize[] { global::MelsaVan.Models.Grid.GridTrackSize.Fit });
			Content = status;
		}

		[System.Runtime.CompilerServices.SpecialName]
		public Hvl.kvr dMRH()
		{
			// The list index is passed straight to wvF9, so list order must match settings order:
			// item 0 is the Tv2y server and items 1 onward are servers[1] onward.
			return ets.AppSettings.wvF9(serverList.sskJ());
		}

		private void LoadServers()
		{
			List<string> items = new List<string>();
			List<Hvl.kvr> servers = Wgh.zgc.ITqD<Hvl.kvr>(ets.AppSettings.Jv2h());
			// Item 0 comes from Tv2y and the loop starts at 1, so servers[0] is never listed
			// itself; three servers give three items, and the add entry lands at index 3.
			items.Add(GetServerDisplayName(ets.AppSettings.Tv2y()));
			if (Quaratia.Platform.Configuration.Configurations.Active.AllowMultipleServers)
			{
				if (servers.Count > 1)
				{
					for (int index = 1; index < servers.Count; index++)
					{
						Hvl.kvr server = servers[index];
						items.Add(GetServerDisplayName(server));
					}
				}
				items.Add(wxDc.FxDB.bJku(149810));
				addServerIndex = items.IndexOf(wxDc.FxDB.bJku(149810));
			}
			serverList.Ms3A(items);
			// The selection is restored from Rv2J, then the session is retargeted to it and must
			// log in again.
			serverList.Fsku(ets.AppSettings.Rv2J());
			teamSession.IhC7(dMRH());
			loginVerified = false;
		}

		private string GetServerDisplayName(Hvl.kvr server)
		{
			// Both forms start with the subclass prefix from jCsE; SvQT chooses a fixed suffix
			// instead of a separator plus the host.
			if (server.SvQT())
				return jCsE() + wxDc.FxDB.bJku(165410);
			return jCsE() + wxDc.FxDB.bJku(3272) + server.Host;
		}

		[System.Runtime.CompilerServices.SpecialName]
		protected MelsaVan.TeamPanelBase uMRV()
		{
			// A direct cast: a host content of another type throws, and empty content returns
			// null.
			return (MelsaVan.TeamPanelBase)contentHost.Content;
		}

		[System.Runtime.CompilerServices.SpecialName]
		protected void AMR2(MelsaVan.TeamPanelBase value)
		{
			// Returning on the same instance keeps its handlers from being attached twice. The old
			// panel is unhooked and removed before the new one is hooked, so only one panel gets
			// session data. value must not be null, because its ReadyChanged is subscribed.
			if (ReferenceEquals(contentHost.Content, value))
				return;
			MelsaVan.TeamPanelBase previous = contentHost.Content as MelsaVan.TeamPanelBase;
			if (previous != null)
			{
				previous.ReadyChanged -= new EventHandler<S2p.ValueEventArgs<bool>>(OnContentCommitStateChanged);
				teamSession.RhCH(new EventHandler<fQd.wQx.Pee>(previous.OnPanelData));
				contentHost.cC2p(previous);
			}
			value.ReadyChanged += new EventHandler<S2p.ValueEventArgs<bool>>(OnContentCommitStateChanged);
			contentHost.Content = value;
			teamSession.VhC9(new EventHandler<fQd.wQx.Pee>(value.OnPanelData));
			Invalidate(true, false);
		}

		protected void uMRG(bool isNewServer, GnV.JnP owner)
		{
			// Nothing happens unless Ns6 accepts the selected server. Once logged in, the call
			// goes straight to ihCK. Otherwise the session is retargeted and logs in through MhCQ
			// or NhCG, and the result becomes loginVerified, so a failure is retried on the next
			// call. Any error message is shown with isNewServer as its creating flag.
			if (!pdN.Yd3.Ns6(dMRH()))
				return;
			if (loginVerified)
			{
				teamSession.ihCK(isNewServer, owner);
				return;
			}
			teamSession.IhC7(dMRH());
			string errorMessage;
			if (isNewServer)
				loginVerified = teamSession.MhCQ(true, owner, out errorMessage, false, Array.Empty<Quaratia.Platform.ShortcutFileType>());
			else
				loginVerified = teamSession.NhCG(owner, out errorMessage);
			if (errorMessage != null)
				dMRd(errorMessage, isNewServer, null);
		}

		protected void wMRE()
		{
			AddControl(defaultControl, true);
		}

		protected void eMRI()
		{
			cC2p(defaultControl);
		}

		[System.Runtime.CompilerServices.SpecialName]
		protected Quaratia.Platform.WindowlessControls.TeamButtonState pMR5()
		{
			return teamButton.State;
		}

		[System.Runtime.CompilerServices.SpecialName]
		protected void NMRe(Quaratia.Platform.WindowlessControls.TeamButtonState value)
		{
			teamButton.State = value;
		}

		[System.Runtime.CompilerServices.SpecialName]
		protected string hMRN()
		{
			return teamButton.Text;
		}

		[System.Runtime.CompilerServices.SpecialName]
		protected void mMRS(string value)
		{
			teamButton.Text = value;
		}

		[System.Runtime.CompilerServices.SpecialName]
		public m8C.B8T yMRU()
		{
			return actionButton;
		}

		[System.Runtime.CompilerServices.SpecialName]
		protected void DMRY(m8C.B8T value)
		{
			// Handlers are removed from the old button before the swap so it no longer calls fC6F
			// or the finish steps; passing null just detaches.
			if (actionButton != null)
			{
				actionButton.RemoveWorkHandler(new EventHandler(OnActionButtonBeforeFinished));
				actionButton.Finished -= new EventHandler(OnActionButtonFinished);
			}
			actionButton = value;
			if (actionButton != null)
			{
				actionButton.AddWorkHandler(new EventHandler(OnActionButtonBeforeFinished));
				actionButton.Finished += new EventHandler(OnActionButtonFinished);
			}
		}

		private void OnActionButtonBeforeFinished(object sender, EventArgs e) => fC6F();

		private void OnActionButtonFinished(object sender, EventArgs e)
		{
			// The cover is removed and navigation re-enabled before the subclass hook FCsx runs.
			eMRI();
			SMRj(true);
			FCsx();
		}

		private void OnContentCommitStateChanged(object sender, S2p.ValueEventArgs<bool> e)
		{
			// The team button is active only while the current panel reports it is ready.
			teamButton.SetActive(e.Value);
		}

		[System.Runtime.CompilerServices.SpecialName]
		protected bool wMRr()
		{
			return headerVisible;
		}

		[System.Runtime.CompilerServices.SpecialName]
		protected void zMRp(bool value)
		{
			headerVisible = value;
			serverList.Visible = value;
			// A hidden header leaves 30 units of top padding; OnPaint draws its separator at Top +
			// 29 only while the header is visible.
			double top = value ? uCsG() : 30d;
			contentHost.Padding = new global::Quaratia.RectD(0d, top, 0d, 0d);
			contentHost.FlushUpdates();
		}

		public override void OnPaint(rvy.pvb ea)
		{
			base.OnPaint(ea);
			if (!wMRr())
				return;
			gxqi.Qxqy rectangle = ClientRectangle;
			double y = rectangle.Top + 29d;
			Ix7j.jx7C context = ea.uvkq();
			nxAg.NxAU borderColor = norratra.HtN.avcn().PrimaryBorderColor;
			global::Strokes.StrokePen pen = borderColor.lm7n(1d);
			global::Geometry.Vector2D point = new global::Geometry.Vector2D(0d, y);
			rectangle = ClientRectangle;
			context.oCyy(pen, point, new global::Geometry.Vector2D(rectangle.Right, y));
		}

		private void PaintOverlay(object sender, rvy.pvb args)
		{
			Ix7j.jx7C context = args.uvkq();
			nxAg.NxAU color = norratra.HtN.avcn().PrimaryBackgroundColor;
			// The page background with alpha 170 gives the translucent cover.
			color = color.WithAlpha(170);
			context.tCym(color.Pm7S(), ((GnV.JnP)sender).ClientRectangle);
		}

		private void OnServerSelectionChanged(object sender, tvx.evs e)
		{
			// With the add entry picked, a cancelled dialog puts back the previous selection. An
			// OK reloads the list, which re-reads the selection from the settings.
			if (serverList.sskJ() == addServerIndex)
			{
				serverList.DismissPopup();
				if (new cjE.pjh().Khp2() != Quaratia.Platform.AxDialogResult.OK)
				{
					serverList.Fsku(selectedServerIndex);
					return;
				}
				LoadServers();
				return;
			}
			// Picking the current server again does nothing, so its login is kept.
			if (selectedServerIndex == serverList.sskJ())
				return;
			selectedServerIndex = serverList.sskJ();
			teamSession.IhC7(dMRH());
			loginVerified = false;
			if (!suppressServerChange)
				yCsh();
		}

		/// <summary>
		/// Hook called after the user changes server; it is not called while the constructor loads
		/// the list.
		/// </summary>
		protected virtual void yCsh()
		{
		}

		[System.Runtime.CompilerServices.SpecialName]
		protected bool FMRA()
		{
			return navigationEnabled;
		}

		[System.Runtime.CompilerServices.SpecialName]
		protected void SMRj(bool value)
		{
			navigationEnabled = value;
		}

		private void OnTabSelecting(object sender, h2J.VariableEventArgs e)
		{
			// Setting Value to true refuses the selection while an action runs.
			if (!FMRA())
				e.Value = true;
		}

		/// <summary>
		/// The action button must have been set through DMRY first, or yMRU returns null and the
		/// last call throws.
		/// </summary>
		protected void SMRo()
		{
			SMRj(false);
			wMRE();
			NMRe(Quaratia.Platform.WindowlessControls.TeamButtonState.Operation);
			yMRU().JC6U();
		}

		/// <summary>
		/// Opens the file dialog in DefaultTeamPath with the given name. TeamLib gets one filter
		/// pair and default, and every other type gets the other pair. Returns null unless the
		/// dialog ends with OK.
		/// </summary>
		protected string gMR8(string initialFileName, Quaratia.Platform.ShortcutFileType type)
		{
			JxCi.txCy dialog = new JxCi.txCy();
			dialog.rWXz(DvI.Yv1.DefaultTeamPath);
			dialog.FileName = initialFileName;
			if (type == Quaratia.Platform.ShortcutFileType.TeamLib)
			{
				dialog.xWXF(new string[] { hVv.VV2.DT1g(wxDc.FxDB.bJku(165438)), wxDc.FxDB.bJku(165496) });
				dialog.rWAy(wxDc.FxDB.bJku(10400).Replace(wxDc.FxDB.bJku(1512), ""));
			}
			else
			{
				dialog.xWXF(new string[] { hVv.VV2.DT1g(wxDc.FxDB.bJku(165522)), wxDc.FxDB.bJku(165564) });
				dialog.rWAy(wxDc.FxDB.bJku(10366).Replace(wxDc.FxDB.bJku(1512), ""));
			}
			if (dialog.gWXf() != Quaratia.Platform.AxDialogResult.OK)
				return null;
			return dialog.FileName;
		}

		protected void dMRd(string errorMessage, bool whileCreating, Exception e = null)
		{
			// Posts ShowErrorForm through AClZ instead of showing it at once; the lambda captures
			// the arguments.
			AppRuntime.AppHost.Services.AClZ(new Lg5.Ogg(() => ShowErrorForm(errorMessage, whileCreating, e)), true);
		}

		private void ShowErrorForm(string errorMessage, bool whileCreating, Exception e)
		{
			string title = whileCreating ? wxDc.FxDB.bJku(165628) : wxDc.FxDB.bJku(165584);
			if (global::MelsaVan.StringExtensions.IsEmpty(errorMessage))
				errorMessage = wxDc.FxDB.bJku(3272);
			BRd.fRx form = new BRd.fRx(title, errorMessage, e, true);
			form.ph2l(false);
			// Example: editor X 100, width 800 and RCAD width 1000 give right = -100, or -84 on
			// PC, so the offset from the owner's bottom-right corner is (-94, -10).
			try
			{
				PM6.RMZ editor = (PM6.RMZ)VMxT.DiagramEditor;
				global::Geometry.Vector2D location = editor.AbsoluteLocation;
				double x = location.X;
				gxqi.Qxqy rectangle = editor.Bounds;
				double editorRight = x + rectangle.Width;
				rectangle = ((EO3.kOV)VMxT.RCAD()).Rect;
				double right = editorRight - rectangle.Width;
				if (AppRuntime.AppHost.Options.wCns() == Quaratia.Platform.OS.PC)
					right += 16d;
				form.IstK.jsay(VMxT.RCAD());
				form.IstK.FsxI(Quaratia.Platform.StartupLocationMode.BottomRightOwner);
				form.IstK.isiv = new global::Geometry.Vector2D(right - 10d, -10d);
			}
			catch
			{
				form.IstK.jsay(VMxT.RCAD());
				form.IstK.FsxI(Quaratia.Platform.StartupLocationMode.BottomRightOwner);
				global::Geometry.Vector2D location = qhp5().Location;
				double x = location.X;
				location = qhp5().Location;
				form.IstK.isiv = new global::Geometry.Vector2D(x, 10d - location.Y);
			}
			// Only one error form stays open: the one shown before is hidden and replaced.
			nLe.SLK previous = errorForm;
			if (previous != null)
				previous.Hide();
			errorForm = form;
			form.Show(global::Geometry.Vector2D.Zero);
		}

		protected internal override void OnKeyStroke(Cvq.gv7 args)
		{
			if (args.ivPu() == Quaratia.Constants.AxKeys.Enter)
			{
				// Enter is always marked handled and clicks the team button only when it is
				// effectively active; base handling still runs.
				args.RvPa(true);
				if (teamButton.IsEffectivelyActive())
					teamButton.PerformClick();
			}
			base.OnKeyStroke(args);
		}

		public override void Dispose()
		{
			// The page's own session is disposed before the base cleanup.
			teamSession.Dispose();
			base.Dispose();
		}
	}
}
