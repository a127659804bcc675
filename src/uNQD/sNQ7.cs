using System;
using System.Collections.Generic;

namespace uNQD
{
	/// <summary>
	/// Base class for team panels that let the user choose a team server and log in.
	/// </summary>
	public abstract class sNQ7 : CNUY.lNUB
	{
		protected static readonly string ANf3 = lLQ0.ELQe.ULf1(147876);

		protected static readonly string rNfG = lLQ0.ELQe.ULf1(147884);

		protected static readonly string nNfE = lLQ0.ELQe.ULf1(147904);

		protected static readonly string mNfw = lLQ0.ELQe.ULf1(147928);

		protected static readonly string JNft = lLQ0.ELQe.ULf1(147946);

		protected static readonly string eNfd = lLQ0.ELQe.ULf1(147968);

		/// <summary>
		/// The diagram editor object.
		/// </summary>
		protected readonly rVnT.aVnH nNfm;

		/// <summary>
		/// The list of team servers.
		/// </summary>
		private Quaratia.Components.ComboBox serverList;

		/// <summary>
		/// The host whose content is swapped by RNf1.
		/// </summary>
		private vUEa.oUEl contentHost;

		/// <summary>
		/// The team panel operation button.
		/// </summary>
		private DNfl.KNfK teamButton;

		private XOFN.YOFg overlay;

		/// <summary>
		/// Index of the entry in the server list that adds a new server.
		/// </summary>
		private int addServerIndex;

		private readonly Pglm.Cgld loginManager;

		/// <summary>
		/// True once a login for the selected server succeeded.
		/// </summary>
		private bool loggedIn;

		private or4w.mr4E editControl;

		/// <summary>
		/// True if the panel should be shown.
		/// </summary>
		private bool panelShown;

		private bool suppressServerChangeNotification;

		/// <summary>
		/// The server list index that was selected last.
		/// </summary>
		private int selectedServerIndex;

		private bool editFinished;

		/// <summary>
		/// The message popup that is currently shown.
		/// </summary>
		private qg8D.LoadingDialog currentMessagePopup;

		/// <summary>
		/// Text shown in front of each server in the server list.
		/// </summary>
		protected abstract string qLaN();

		protected abstract void WLuP();

		protected abstract void MLaV();

		/// <summary>
		/// Top padding of the content while the panel is shown.
		/// </summary>
		protected abstract double QLag();

		protected abstract void bLac(object sender, b14t.c14w e);

		/// <summary>
		/// Builds the content grid of the panel.
		/// </summary>
		private void BuildContent()
		{
			WUWq.GridDefinition grid = new WUWq.GridDefinition();
			grid.bUWD(new iU02.GridSize[] { iU02.GridSize.VUWy, iU02.GridSize.PUWI, iU02.GridSize.VUWy });
			grid.iUWR(new iU02.GridSize[] { iU02.GridSize.VUWy });
			Content = grid;
		}

		/// <summary>
		/// The server that is selected in the server list.
		/// </summary>
		public Accounts.LoginAccount QNfV()
		{
			return yUsD.YUs7.NU9U(serverList.cOrm());
		}

		/// <summary>
		/// Fills the server list and selects the current server.
		/// </summary>
		private void PopulateServerList()
		{
			List<string> items = new List<string>();
			List<Accounts.LoginAccount> servers = eVaz.mVap.lVD1<Accounts.LoginAccount>(yUsD.YUs7.bUHt());
			items.Add(GetServerDisplayText(yUsD.YUs7.VUHm()));
			// Without the multiple-server setting the list holds only the current server, with no
			// entry for adding one, so addServerIndex keeps its earlier value.
			if (Quaratia.Platform.Configuration.Configurations.Active.AllowMultipleServers)
			{
				// The loop starts at 1 because the current server is already added as the first
				// entry, above the loop.
				for (int i = 1; i < servers.Count; i++)
				{
					items.Add(GetServerDisplayText(servers[i]));
				}
				items.Add(lLQ0.ELQe.ULf1(147870));
				// The add entry is found by its text, so a server whose display text matched it
				// would move this index onto that server.
				addServerIndex = items.IndexOf(lLQ0.ELQe.ULf1(147870));
			}
			serverList.PONF(items);
			serverList.MOrh(yUsD.YUs7.dUH0());
			// The login manager is pointed at the newly selected server and the login flag is
			// cleared, so the next login runs against that server.
			loginManager.rgll(QNfV());
			loggedIn = false;
		}

		/// <summary>
		/// Builds the text shown for a server in the server list.
		/// </summary>
		/// <param name="server">Current item.</param>
		private string GetServerDisplayText(Accounts.LoginAccount server)
		{
			if (!server.IsQuaratiaLogin())
			{
				return qLaN() + lLQ0.ELQe.ULf1(3272) + server.Host;
			}
			return qLaN() + lLQ0.ELQe.ULf1(167630);
		}

		protected jNQS.jNQZ tNfy()
		{
			return (jNQS.jNQZ)(object)contentHost.Content;
		}

		protected void RNf1(jNQS.jNQZ content)
		{
			// Setting the same content again returns early, so its handlers are not attached
			// twice.
			if ((object)contentHost.Content == (object)content)
			{
				return;
			}
			// The handlers of the old content are detached before it is removed, so it raises no
			// credentials changes after it is replaced.
			jNQS.jNQZ previous = (object)contentHost.Content as jNQS.jNQZ;
			if (previous != null)
			{
				previous.GNQl(OnCredentialsOptionChanged);
				loginManager.SglC(previous.HLar);
				contentHost.ALWB(previous);
			}
			content.CNQK(OnCredentialsOptionChanged);
			contentHost.Content = content;
			loginManager.lglD(content.HLar);
			COF6(true, false);
		}

		/// <summary>
		/// Logs in to the selected server, or runs the follow-up step when already logged in.
		/// Shows a message popup when the login reports an error.
		/// </summary>
		protected void MNQP(bool creating, XOFN.YOFg owner)
		{
			// When the client settings check fails for the selected server, nothing is done and no
			// popup is shown.
			if (!Quaratia.Client.ClientSettings.WAR(QNfV(), false))
			{
				return;
			}
			// Once logged in, only the follow-up step runs; the login itself is not repeated.
			if (loggedIn)
			{
				loginManager.jglv(creating, owner);
				return;
			}
			loginManager.rgll(QNfV());
			string errorMessage;
			if (creating)
			{
				loggedIn = loginManager.Ugln(true, owner, out errorMessage, false, Array.Empty<Quaratia.Platform.ShortcutFileType>());
			}
			else
			{
				loggedIn = loginManager.Agle(owner, out errorMessage);
			}
			// The popup depends only on the error message, so a login that succeeds can still
			// report one.
			if (errorMessage != null)
			{
				MNfN(errorMessage, creating, null);
			}
		}

		protected void tNQ5()
		{
			vOFS(overlay, true);
		}

		protected void xNQ4()
		{
			ALWB(overlay);
		}

		/// <summary>
		/// The team panel operation button's state.
		/// </summary>
		protected Quaratia.Platform.WindowlessControls.TeamButtonState GNfO()
		{
			return teamButton.State;
		}

		/// <summary>
		/// The team panel operation button's state.
		/// </summary>
		protected void VNfA(Quaratia.Platform.WindowlessControls.TeamButtonState state)
		{
			teamButton.State = state;
		}

		/// <summary>
		/// The team panel operation button's text.
		/// </summary>
		protected string FNfq()
		{
			return teamButton.Text;
		}

		/// <summary>
		/// The team panel operation button's text.
		/// </summary>
		protected void HNfL(string text)
		{
			teamButton.Text = text;
		}

		public or4w.mr4E UNfs()
		{
			return editControl;
		}

		protected void JNf9(or4w.mr4E control)
		{
			if (editControl != null)
			{
				editControl.nrJu(OnEditCommitted);
				editControl.Finished -= OnEditFinished;
			}
			editControl = control;
			if (editControl != null)
			{
				editControl.ArJS(OnEditCommitted);
				editControl.Finished += OnEditFinished;
			}
		}

		private void OnEditCommitted(object sender, System.EventArgs e)
		{
			WLuP();
		}

		private void OnEditFinished(object sender, System.EventArgs e)
		{
			xNQ4();
			eNfB(true);
			MLaV();
		}

		/// <summary>
		/// Display the credentials check box based on the parameter.
		/// </summary>
		private void OnCredentialsOptionChanged(object sender, V15o.N15m<bool> e)
		{
			teamButton.nO94(e.Value);
		}

		/// <summary>
		/// True if the panel is shown.
		/// </summary>
		protected bool xNfT()
		{
			return panelShown;
		}

		/// <summary>
		/// Shows or hides the panel and changes the top padding of the content accordingly.
		/// </summary>
		protected void fNfj(bool show)
		{
			panelShown = show;
			serverList.Visible = show;
			// The hidden panel uses a fixed top padding of 30, which also leaves room for the line
			// drawn by OnPaint.
			double topPadding = show ? QLag() : 30d;
			contentHost.Padding = new BAW8.BoundingBox(0d, topPadding, 0d, 0d);
			contentHost.cOFe();
		}

		/// <summary>
		/// While the panel is shown, draws a line in the primary border color below the top of the control.
		/// </summary>
		public override void OnPaint(f1JK.i1Ju args)
		{
			base.OnPaint(args);
			if (!xNfT())
			{
				return;
			}
			global::Geometry.Rect bounds = wO9U();
			// The line sits 29 below the top, one unit inside the 30 padding used while the panel
			// is hidden.
			double lineY = bounds.Top + 29d;
			xAkU.PAk1 graphics = args.a1Jl();
			KABK.fABu borderColor = gUig.yUir.zUBD().PrimaryBorderColor;
			AxShape.AxLinePen pen = borderColor.VABz(1d);
			global::Quaratia.Geometry.Vector2D startPoint = new global::Quaratia.Geometry.Vector2D(0d, lineY);
			bounds = wO9U();
			graphics.GFgX(pen, startPoint, new global::Quaratia.Geometry.Vector2D(bounds.Right, lineY));
		}

		/// <summary>
		/// Fills the bounds of the sender with a translucent background color.
		/// </summary>
		private void OnOverlayPaint(object sender, f1JK.i1Ju args)
		{
			xAkU.PAk1 graphics = args.a1Jl();
			KABK.fABu color = gUig.yUir.zUBD().PrimaryBackgroundColor;
			// An alpha of 170 of 255 leaves the overlay about two thirds opaque, so the content
			// behind it shows faintly.
			color = color.WithAlpha(170);
			graphics.aFg7(color.pABp(), ((XOFN.YOFg)sender).wO9U());
		}

		/// <summary>
		/// Called when another entry of the server list is selected.  The entry for adding a server opens the
		/// dialog for it; any other new selection resets the login for the chosen server.
		/// </summary>
		private void OnServerSelectionChanged(object sender, B148.r144 e)
		{
			// Picking the add entry never stays selected: after the dialog the list is either
			// rebuilt or set back to the previous index.
			if (serverList.cOrm() == addServerIndex)
			{
				serverList.SOF2();
				if (new wgKQ.pgKo().cNUw() == Quaratia.Platform.AxDialogResult.OK)
				{
					PopulateServerList();
				}
				else
				{
					serverList.MOrh(selectedServerIndex);
				}
				return;
			}
			// Reselecting the same server keeps the current login state.
			if (selectedServerIndex == serverList.cOrm())
			{
				return;
			}
			selectedServerIndex = serverList.cOrm();
			loginManager.rgll(QNfV());
			loggedIn = false;
			// While this flag is set, the server change still resets the login but derived classes
			// are not told about it.
			if (!suppressServerChangeNotification)
			{
				LLaI();
			}
		}

		/// <summary>
		/// Called after another server was selected.
		/// </summary>
		protected virtual void LLaI()
		{
		}

		protected bool uNfi()
		{
			return editFinished;
		}

		protected void eNfB(bool value)
		{
			editFinished = value;
		}

		private void OnEditLeaving(object sender, O155.J15P e)
		{
			// Leaving the edit control is cancelled until the edit has been marked finished.
			if (!uNfi())
			{
				e.d158(true);
			}
		}

		/// <summary>
		/// Starts an edit: the finished flag is cleared first, so leaving is blocked until
		/// OnEditFinished sets it again.
		/// </summary>
		protected void DNfr()
		{
			eNfB(false);
			tNQ5();
			VNfA(Quaratia.Platform.WindowlessControls.TeamButtonState.Operation);
			UNfs().WLuC();
		}

		/// <summary>
		/// Shows an open-file dialog in the default team path and returns the chosen file, or null when cancelled.
		/// </summary>
		protected string nNfg(string fileName, Quaratia.Platform.ShortcutFileType fileType)
		{
			RM5T.fM5H dialog = new RM5T.fM5H();
			dialog.OM5b(Y1pD.T1p7.DefaultTeamPath);
			dialog.FileName = fileName;
			if (fileType == Quaratia.Platform.ShortcutFileType.TeamLib)
			{
				dialog.mM5x(new string[]
				{
					AIVB.sIVi.UIVh(lLQ0.ELQe.ULf1(167658)),
					lLQ0.ELQe.ULf1(167716)
				});
				dialog.IM5G(lLQ0.ELQe.ULf1(10482).Replace(lLQ0.ELQe.ULf1(1512), ""));
			}
			else
			{
				dialog.mM5x(new string[]
				{
					AIVB.sIVi.UIVh(lLQ0.ELQe.ULf1(167742)),
					lLQ0.ELQe.ULf1(167784)
				});
				dialog.IM5G(lLQ0.ELQe.ULf1(10448).Replace(lLQ0.ELQe.ULf1(1512), ""));
			}
			if (dialog.rM5N() == Quaratia.Platform.AxDialogResult.OK)
			{
				return dialog.FileName;
			}
			return null;
		}

		/// <summary>
		/// Queues a message popup over the team panel for displaying an error message.
		/// </summary>
		protected void MNfN(string errorMessage, bool whileCreating, System.Exception ex = null)
		{
			// The popup is queued rather than shown at once, and the lambda captures the arguments
			// for when it runs.
			B12G.C123.O127().gLpN(new rVaK.dVau(() => ShowMessagePopup(errorMessage, whileCreating, ex)), true);
		}

		/// <summary>
		/// Displays a message popup at the bottom right of the editor, replacing the popup shown before.
		/// </summary>
		private void ShowMessagePopup(string message, bool whileCreating, System.Exception ex)
		{
			string title;
			if (!whileCreating)
			{
				title = lLQ0.ELQe.ULf1(167804);
			}
			else
			{
				title = lLQ0.ELQe.ULf1(167848);
			}
			// A message that gVXf flags is replaced by fixed text before the popup is built.
			if (EVXj.StringExtensions.IsNullOrEmpty(message))
			{
				message = lLQ0.ELQe.ULf1(3272);
			}
			aNQW.hNQ0 popup = new aNQW.hNQ0(title, message, ex, true);
			popup.Rg85(false);
			global::Quaratia.Geometry.Vector2D location;
			try
			{
				Lc1K.Mc1u editor = (Lc1K.Mc1u)nNfm.DiagramEditor;
				location = editor.uO9r();
				double x = location.X;
				global::Geometry.Rect size = editor.GO90();
				double right = x + size.Width;
				size = ((AppUI.IAppWindow)nNfm.KLnS()).Rect;
				// With the editor's left at 100, an editor width of 800 and an owner width of
				// 1000, offsetX is 900 - 1000 = -100; on PC 16 is added, giving -84.
				double offsetX = right - size.Width;
				if (B12G.C123.Information.oLJQ() == Quaratia.Platform.OS.PC)
				{
					offsetX += 16d;
				}
				popup.cU05.bU2U(nNfm.KLnS());
				popup.cU05.AUJf(Quaratia.Platform.StartupLocationMode.BottomRightOwner);
				// A further 10 is taken off both axes, so the popup keeps a small gap from the
				// corner.
				popup.cU05.Anchor = new global::Quaratia.Geometry.Vector2D(offsetX - 10d, -10d);
			}
			catch
			{
				popup.cU05.bU2U(nNfm.KLnS());
				popup.cU05.AUJf(Quaratia.Platform.StartupLocationMode.BottomRightOwner);
				JU8a.Popup startup = popup.cU05;
				location = TNUd().Location;
				double x2 = location.X;
				double y = 10d;
				location = TNUd().Location;
				startup.Anchor = new global::Quaratia.Geometry.Vector2D(x2, y - location.Y);
			}
			// Only one popup is shown at a time; the earlier one is hidden before the new one is
			// kept.
			qg8D.LoadingDialog previous = currentMessagePopup;
			if (previous != null)
			{
				previous.Hide();
			}
			currentMessagePopup = popup;
			popup.Show(global::Quaratia.Geometry.Vector2D.Zero);
		}

		/// <summary>
		/// This method handles keyboard events for the widget.
		/// </summary>
		protected internal override void OL0r(S18i.p18b keyArgs)
		{
			if (keyArgs.Q18m() == Quaratia.Constants.AxKeys.Enter)
			{
				// Enter is marked handled before the button is pressed, and the base handler still
				// runs afterwards.
				keyArgs.J18n(true);
				if (teamButton.CO95())
				{
					teamButton.POLP();
				}
			}
			base.OL0r(keyArgs);
		}

		/// <summary>
		/// This method is called to Dispose of the object.
		/// </summary>
		public override void Dispose()
		{
			// The login manager belongs to this panel, so it is disposed here before the base
			// class.
			loginManager.Dispose();
			base.Dispose();
		}
	}
}
