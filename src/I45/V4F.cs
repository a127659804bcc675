/*
 * Runs a publish dialog. A drop-down lists one entry per server login, a local entry at index 1
 * and, when allowed, an add-server entry. Picking an entry swaps the content panel between the
 * new-prototype, update, overwrite, local and team panels, and the publish button's type follows
 * the panel shown. Configuration set through kFEV feeds the option panels and local-folder
 * validation. When the dialog closes with OK, FFEW stores the names, saves a project copy, builds
 * a parameter dictionary and, for an initial publish, sends it and keeps the dialog open on
 * failure.
 */
namespace I45 {
	using System;
	using System.Collections.Generic;
	using System.IO;
	using System.Linq;
	using System.Net;
	using System.Runtime.CompilerServices;
	using Quaratia.Platform.Configuration;
	using Quaratia.Platform.WindowlessControls;
	
	/// <summary>
	/// The panel fields are created in nFEx, and the constructor already uses them, so they must
	/// exist before the constructor body runs.
	/// </summary>
	public sealed class V4F : D4M.v4s, UVn.tVx
	{
		/// <summary>
		/// When true, the dialog expands every time it is shown, and Expand and Collapse leave the
		/// stored expanded state untouched.
		/// </summary>
		private readonly bool forceExpanded;
		private PublishType initialPublishType;
		private g4m.S4p newPrototypePanel;
		private f4J.l4o updatePanel;
		private P4Z.OverwritePublishPanel overwritePanel;
		private k40.m4Q localPanel;
		private N4H.UpdateProjectDescriptionSharedPanel teamSharedPanel;
		private W4g.z4S teamUserPanel;
		private wWE.mWT serverDropDown;
		private wWE.mWT secondaryDropDown;
		private sWC.MWO optionsControl;
		private XLx.eLb serverConfiguration;
		/// <summary>
		/// Maps drop-down indices to logins. Index 0 holds the first login, index 1 (the local
		/// entry) has no login, and later logins sit at their list position plus one.
		/// </summary>
		private readonly TwoWayCollections.TwoWayDictionary<int, Quaratia.User> loginsByIndex = new TwoWayCollections.TwoWayDictionary<int, Quaratia.User>();
		/// <summary>
		/// Stays -1 until PopulateServers adds the add-server entry, so OnServerChanged never
		/// matches it without one.
		/// </summary>
		private int addServerIndex = -1;
		private int previousServerIndex;
		/// <summary>
		/// Set while OnServerChanged runs, so selection changes made inside it do not re-enter it.
		/// </summary>
		private bool changingServer;
		private readonly I2H.M2U teamRefreshTimer;
		private bool isSharedWorkspace;
		private Quaratia.Platform.Configuration.InterfaceConfiguration activeConfiguration;
		private QuaratiaRPHelper.RPComponents.Views.OkButton localPublishButton;
		private wws.BwP publishButton;
		private B4Y.n4i generalOptions;
		private p4X.k4f displayOptions;
		private r4d.E43 contentOptions;
		private y4G.M4q extraOptions;
		private string projectFilePath;
		private readonly string documentPrototypeId;
		private string folderId;
		private bool publishCompleted;
		private string selectedFolderPath;
		/// <summary>
		/// Characters that make SendPublishRequest reject the new prototype's file name.
		/// </summary>
		private static readonly char[] InvalidFileNameChars = new[] {'\\', '/', ':', '*', '?', '"', '<', '>', '|'};
		private wTZ.nTB currentNotification;
		private string tempFolderName;
		/// <summary>
		/// Reset whenever the login or server list changes, so the next ApplyShortcut does a full
		/// O7mg pass instead of S7m2.
		/// </summary>
		private bool shortcutApplied;
		private readonly mvO.Cv7 shortcuts;
		
		[SpecialName]
	    protected override string HFwA() { return fraD.xraI.qESJ(29354); }
		
		public V4F(doC.coO owner, System.Guid id, bool localOnly, bool forceExpanded):base(owner, id, true, 0d)
		{
			this.forceExpanded = forceExpanded;
			D7NI().TitleBarVisible = false;
			D7NI().Title = DfF.nf1.i2JE(fraD.xraI.qESJ(149272));
			activeConfiguration = Quaratia.Platform.Configuration.Configurations.Active;
			documentPrototypeId = Client.MF3x().DocumentSettings.PrototypeId;
			// Local wins when localOnly is set. Otherwise the type is Update when Y2qf holds for
			// the document's prototype id, and Initial if it does not.
			initialPublishType = localOnly ? Quaratia.Platform.WindowlessControls.PublishType.Local :
				hUM.aUs.Y2qf(documentPrototypeId) ? Quaratia.Platform.WindowlessControls.PublishType.Update : Quaratia.Platform.WindowlessControls.PublishType.Initial;
			Dwz.fwl.KYWr();
			// Both buttons are used by OnServerChanged, so they are created before that handler is
			// attached and PopulateServers picks an entry.
			CreateButtons(hUM.aUs.Y2qf(documentPrototypeId));
			shortcuts = new mvO.Cv7();
			shortcuts.c7m3(OnShortcutSelected);
			serverDropDown = new wWE.mWT();
			serverDropDown.iY5f(false);
			serverDropDown.OYyv(true);
			serverDropDown.SYSM(Quaratia.Platform.ControlContext.PublishDialog);
			serverDropDown.BY5F(Quaratia.Platform.ControlSize.RegularDoubleTall);
			serverDropDown.PYL2(new NrVy.prKz(5d, 5d, 25d, 5d));
			serverDropDown.Trimming = Quaratia.Platform.AxStringTrimming.EllipsisCharacter;
			serverDropDown.WYJE(OnServerChanged);
			J7zp(serverDropDown);
			AddDisposables(new IDisposable[] {shortcuts, serverDropDown});
			PopulateServers(localOnly);
			if (h7z8())
			{
				Aj8.tja teamWorkspace = Client.MF3x().Team.HqnK();
				if (teamWorkspace != null)
				{
					var (_, autoGenUrl, isUserOnly) = Client.MF3x().Team.xqqy();
					ApplyTeamWorkspace(new WjH.WorkspaceInformation {
						AutoGenUrl = autoGenUrl,
						IsUserOnly = new bool?(isUserOnly)
					});
					RefreshTeamWorkspace(teamWorkspace);
					// Refetches the team workspace with an interval of 10000 for as long as the
					// dialog lives. FFEW stops, unhooks and disposes this timer.
					teamRefreshTimer = B7o.O78.pq5x(10000d, true, OnTeamRefreshTick, fraD.xraI.qESJ(149306), true);
					teamUserPanel.X78w(Client.MF3x().Team.HqnK().QYVI());
					teamSharedPanel.PG7o(Client.MF3x().Team.HqnK().QYVI());
				}
			}
			uGrG(OnClearFolder);
			SubscribeEvents();
			// An Update start shows the update panel at once, pointed at the selected login's
			// endpoint for this prototype.
			if (initialPublishType == Quaratia.Platform.WindowlessControls.PublishType.Update)
			{
				updatePanel.IG7F(XG2O().GetEndPoint(PrototypeId));
				aFE5(updatePanel);
			}
			D7NI().Shown += OnDialogLoaded;
		}
		
		private void OnDialogLoaded(object sender, EventArgs e)
		{
			// The stored expanded flag is read from Gei.deX, so a user who expanded the dialog
			// last time sees it expanded again.
			if (Gei.deX.PublishDialogExpanded || forceExpanded)
			{
				Expand(true);
			}
		}
		
		protected override void Expand(bool center = false)
		{
			// Persists the state only for dialogs that were not forced open, so a forced expand
			// does not change the user's saved choice.
			base.Expand(center);
			if (!forceExpanded)
			{
				Gei.deX.PublishDialogExpanded = true;
			}
		}
		
		protected override void Collapse()
		{
			base.Collapse();
			if (!forceExpanded)
			{
				Gei.deX.PublishDialogExpanded = false;
			}
		}
		
		[SpecialName]
		public XLx.eLb lG2j()
		{
			return serverConfiguration;
		}

		[SpecialName]
		private void SetServerConfiguration(XLx.eLb model)
		{
			serverConfiguration = model;
		}
		
		protected override void kFEV(JLV.oLK a)
		{
			// Any previous configuration is handed to rFdS before it is replaced. The new one is
			// then pushed into all four option panels and the local panel.
			XLx.eLb eLb = (XLx.eLb) a;
			if (lG2j() != null)
			{
				rFdS();
			}
			SetServerConfiguration(eLb);
			generalOptions.hGGN(lG2j());
			displayOptions.FGGT(lG2j());
			contentOptions.PGGd(lG2j());
			extraOptions.UGGI(lG2j());
			localPanel.uGjJ(lG2j());
		}
		
		/// <summary>
		/// Example: logins [A, B, C] with multiple servers allowed give entries [default, local, B,
		/// C, add]. The map becomes {0:A, 2:B, 3:C} and addServerIndex becomes 4. At least one
		/// login is needed, because logins[0] is read without a check.
		/// </summary>
		private void PopulateServers(bool localOnly)
		{
			loginsByIndex.Clear();
			var list = new List<string>();
			bool allowMultipleServers = Quaratia.Platform.Configuration.Configurations.Active.AllowMultipleServers;
			List<Quaratia.User> logins = n7l.f7j.hqZa().ToList();
			string item = DfF.nf1.i2JE(fraD.xraI.qESJ(149378));
			list.Add(item);
			loginsByIndex.Add(0, logins[0]);
			list.Add(fraD.xraI.qESJ(149426));
			if (allowMultipleServers)
			{
				if (logins.Count > 1)
				{
					for (int i = 1; i < logins.Count; i++)
					{
						list.Add(FormatLogin(logins[i]));
						loginsByIndex.Add(i + 1, logins[i]);
					}
				}
				// The add-server entry is always last, so its index equals the entry count minus
				// one.
				list.Add(fraD.xraI.qESJ(149460));
				addServerIndex = list.IndexOf(fraD.xraI.qESJ(149460));
			}
			serverDropDown.bYyf(list);
			// Not-found (-1) and index 0 both select entry 0. A local-only dialog ignores the
			// default login and selects the local entry.
			int num = IndexOfLogin(GetDefaultLogin());
			int selectedIndex;
			if (!localOnly)
			{
				if (num <= 0)
				{
					selectedIndex = 0;
				}
				else
				{
					selectedIndex = num;
				}
			}
			else
			{
				selectedIndex = list.IndexOf(fraD.xraI.qESJ(149426));
			}
			serverDropDown.fYS0(selectedIndex);
		}
		
		/// <summary>
		/// Precedence: the login with the document's last-used id, then a login matched by last
		/// publish host, then by last publish address, then the team workspace's login, and last
		/// QqZB. Any earlier non-null result wins.
		/// </summary>
		private Quaratia.User GetDefaultLogin()
		{
			Quaratia.Core.Document documentSettings = Client.MF3x().DocumentSettings;
			var    team             = Client.MF3x().Team;
			Quaratia.User result;
			if (team == null || team.HqnK() is not { } teamWorkspace)
			{
				result = null;
			}
			else
			{
				result = teamWorkspace.wYap();
			}
			var lastUsedLogin = result;
			Quaratia.User decision;
			if (documentSettings.LastUsedLoginId != Guid.Empty)
			{
				decision = n7l.f7j.DqTR(documentSettings.LastUsedLoginId);
			}
			else
			{
				decision = null;
			}
			var value = decision;
			Quaratia.User n7u;
			if ((!hUM.aUs.D2qK(documentSettings.LastUsedPublishHost)))
			{
				n7u = n7l.f7j.xqTi(documentSettings.LastUsedPublishHost, false);
			}
			else
			{
				n7u = null;
			}
			var n7u2 = n7u;
			Quaratia.User n7u3;
			if ((!hUM.aUs.D2qK(documentSettings.LastUsedPublishAddress)))
			{
				n7u3 = n7l.f7j.xqTi(documentSettings.LastUsedPublishAddress, true);
			}
			else
			{
				n7u3 = null;
			}
			var n7u4 = n7u3;
			if (value == null) value = n7u2 ?? n7u4 ?? lastUsedLogin ?? n7l.f7j.QqZB();
			return value;
		}
		
		private string ResolveHost(string host)
		{
			// The host is returned unchanged unless it contains the marker text
			// (case-insensitive). In that case the whole host is replaced by Dwz.fwl.kYWs().
			if (!host.Contains(fraD.xraI.qESJ(149492), StringComparison.OrdinalIgnoreCase)) return host;
			return Dwz.fwl.kYWs();
		}
		
		private int IndexOfLogin(Quaratia.User login)
		{
			// A login matches only if host, email and token are all equal. With no match
			// FirstOrDefault yields a pair whose Value is null, which gives -1.
			KeyValuePair<int,Quaratia.User> keyValuePair = loginsByIndex.FirstOrDefault(pair =>
				pair.Value.Host == login.Host && pair.Value.Email == login.Email && pair.Value.Token == login.Token);
			if (keyValuePair.Value != null)
			{
				return keyValuePair.Key;
			}
			return -1;
		}
		
		private static string FormatLogin(object login)
		{
			string result;
			// Shows only the URI's host part when Host parses as an absolute URI. Otherwise it
			// keeps the raw Host string.
			try
			{
				result = new Uri(((Quaratia.User) login).Host).Host;
			}
			catch
			{
				result = ((Quaratia.User) login).Host;
			}
			// Email is appended after a separator only when it is not blank.
			if (!string.IsNullOrWhiteSpace(((Quaratia.User) login).Email))
			{
				result = string.Concat(result, fraD.xraI.qESJ(35694), ((Quaratia.User) login).Email);
			}
			return result;
		}
		
		[SpecialName]
		public Quaratia.User XG2O()
		{
			Quaratia.User result;
			// Returns null for entries with no login: the local entry and the add-server entry.
			if (loginsByIndex.TryGetValue(serverDropDown.sYSN(), out var n7u)) result = n7u;
			else result = null;
			return result;
		}
		
		[SpecialName]
		public void AG22(Quaratia.User login)
		{
			// Reverse lookup in the two-way map: selects the drop-down entry whose login is the
			// given one.
			serverDropDown.fYS0(loginsByIndex.GetKeyFromValue(login));
		}
		
		[SpecialName]
		private bool IsLocalSelected()
		{
			return W7zH() == localPanel;
		}

		private void OnServerChanged(object sender, B5z.g5l e)
		{
			if (changingServer)
			{
				return;
			}
			
			changingServer = true;
			int previousIndex = previousServerIndex;
			int index = serverDropDown.sYSN();
			// Index 1 is always the local entry, as fixed by PopulateServers.
			if (index == 1)
			{
				aFE5(localPanel);
			}
			else if (index == addServerIndex)
			{
				// The old selection is restored before the add-server dialog opens, so cancelling
				// leaves the drop-down where it was. changingServer stops this from re-entering.
				serverDropDown.fYS0(previousIndex);
				serverDropDown.sYUa();
				if (ShowAddServerDialog())
				{
					index = serverDropDown.sYSN();
				}
				else
				{
					index = previousIndex;
				}
			}
			else
			{
				bool hasPrototype = hUM.aUs.Y2qf(Client.MF3x().DocumentSettings.PrototypeId);
				Qw3.kwG teamPanel;
				if (IsSharedWorkspace())
				{
					teamPanel = teamSharedPanel;
				}
				else
				{
					teamPanel = teamUserPanel;
				}

				Qw3.kwG l;
				// Update is shown when the document has a prototype. Otherwise the team panel is
				// shown when h7z8() holds, and the new-prototype panel in every other case.
				if (hasPrototype)
				{
					l = updatePanel;
				}
				else if (h7z8())
				{
					l = teamPanel;
				}
				else
				{
					l = newPrototypePanel;
				}
				aFE5(l);
			}

			// The local panel gets the plain local button. Every other panel gets the typed
			// publish button, re-enabled.
			if (IsLocalSelected())
			{
				g7zQ(localPublishButton);
			}
			else
			{
				g7zQ(publishButton);
				publishButton.AYx2(true);
			}
			// Records the index actually in effect, so after a cancelled add-server it stays at
			// the previous value.
			previousServerIndex = index;
			changingServer = false;
			ResetShortcut();
			Content.Focus();
		}
		
		[SpecialName]
		public Quaratia.Platform.WindowlessControls.PublishType AG2n()
		{
			// Every panel passed to aFE5 must implement k4L.U4t, or this cast throws.
			return ((k4L.U4t)W7zH()).PublishType;
		}
		
		private bool ShowAddServerDialog()
		{
			if (new Ev1.Gvc().J7Nn() != Quaratia.Platform.AxDialogResult.OK)
			{
				return false;
			}
			// The server list is rebuilt to include the new login. The last enumerated pair in
			// loginsByIndex is then selected as the newly added one.
			PopulateServers(false);
			ResetShortcut();
			var lastEntry = loginsByIndex.Last();
			serverDropDown.fYS0(lastEntry.Key);
			return true;
		}
		
		[SpecialName]
		private bool IsSharedWorkspace()
		{
			return isSharedWorkspace;
		}
		
		[SpecialName]
		private void SetSharedWorkspace(bool shared)
		{
			// Does nothing when the value is unchanged. The team panel is swapped only if the
			// other team panel is the one on screen.
			if (shared == isSharedWorkspace) return;
			isSharedWorkspace = shared;
			publishButton.dYxy(shared);
			if (shared)
			{
				if (W7zH() == teamUserPanel) aFE5(teamSharedPanel);
			}
			else
			{
				if (W7zH() == teamSharedPanel) aFE5(teamUserPanel);
			}
		}
		
		private void OnTeamRefreshTick(object sender, EventArgs e)
		{
			if (!h7z8()) return;
			Aj8.tja teamWorkspace = Client.MF3x().Team.HqnK();
			if (teamWorkspace == null) return;
			RefreshTeamWorkspace(teamWorkspace);
		}
		
		private void OnTeamRevisionChanged(object sender, T7w.F7W e)
		{
			if (!h7z8()) return;
			Aj8.tja teamWorkspace = Client.MF3x().Team.HqnK();
			if (teamWorkspace == null) return;
			Quaratia.User login = teamWorkspace.wYap();
			if (login == null) return;
			// Refreshes only for revision events whose id matches the current workspace login's
			// id.
			if (e.NqT2() != login.GetId()) return;
			RefreshTeamWorkspace(teamWorkspace);
		}
		
		public override void cFd7()
		{
			// Five settings are copied from the current configuration onto a fresh one built for
			// the package, and the fresh one replaces Configuration.
			string prototypeUrl = lG2j().xgpZ();
			string folder = lG2j().wgvq();
			bool useFolder = lG2j().RgvO();
			bool deployEnabled = lG2j().Pgvc();
			bool webServerEnabled = lG2j().Dgvu();
			XLx.eLb configuration = (XLx.eLb) yN4.LNE.pxS(Client, Configuration.PackageId);
			configuration.sgvY(folder);
			configuration.dgv2(useFolder);
			configuration.JgvI(deployEnabled);
			configuration.AgpP(prototypeUrl);
			configuration.Wgvl(webServerEnabled);
			Configuration = configuration;
		}
		
		[SpecialName]
		public override bool nFdx()
		{
			return base.nFdx();
		}
		
		[SpecialName]
		public override void yFdV(bool value)
		{
			base.yFdV(value);
			// The same flag is forwarded to the local panel so it stays in step with the base
			// state.
			localPanel.sGjl(value);
		}
		
		private void RefreshTeamWorkspace(Aj8.tja teamWorkspace)
		{
			try
			{
				// Runs without waiting. A faulted result is dropped, and any exception thrown
				// while starting the fetch is swallowed.
				System.Threading.Tasks.Task<WjH.WorkspaceInformation> task = teamWorkspace.aYat();
				if (task == null) return;
				task.ContinueWith(t =>
				{
					if (!t.IsCompleted || t.IsFaulted) return;
					// The result is applied through MF7g, not directly inside the task
					// continuation.
					B7o.O78.jq5V().MF7g(() =>
					{
						ApplyTeamWorkspace(t.Result);
					}, true);
				});
			}
			catch (Exception)
			{
			}
		}
		
		private void ApplyTeamWorkspace(WjH.WorkspaceInformation workspace)
		{
			// Each field is applied only when present, so a partial result does not clear values
			// already shown.
			if (workspace.AutoGenUrl != null)
			{
				teamSharedPanel.WG7f(workspace.AutoGenUrl);
			}
			if (workspace.GetWorkspaceId() != null)
			{
				teamSharedPanel.wG7x(workspace.GetWorkspaceId(), workspace.WorkspaceName);
				teamUserPanel.h78T(workspace.GetWorkspaceId(), workspace.WorkspaceName);
				Client.MF3x().Team.Dqnm().egZq(workspace.GetWorkspaceId());
			}
			if (workspace.WorkspaceName != null)
			{
				Client.MF3x().Team.Dqnm().WorkspaceName = workspace.WorkspaceName;
			}
			// IsUserOnly true means not shared. For example, IsUserOnly = false calls
			// SetSharedWorkspace(true), and a missing value leaves the mode unchanged.
			bool? flag = workspace.IsUserOnly;
			if (!flag.HasValue) return;
			SetSharedWorkspace(!flag.Value);
		}
		
		private void OnActiveConfigurationChanged(object sender, EventArgs e)
		{
			// Ignores events where the active configuration object is unchanged. Otherwise the
			// server list is rebuilt, keeping local-only when the dialog started as Local.
			if (activeConfiguration == Quaratia.Platform.Configuration.Configurations.Active)
			{
				return;
			}

			activeConfiguration = Quaratia.Platform.Configuration.Configurations.Active;
			PopulateServers(initialPublishType == Quaratia.Platform.WindowlessControls.PublishType.Local);
			ResetShortcut();
		}
		
		private void ResetShortcut()
		{
			// Clears the applied flag and rebinds shortcuts to the currently selected login, which
			// may be null.
			shortcutApplied = false;
			shortcuts.j7mu(XG2O());
		}
		
		private void CreateButtons(bool hasPrototype)
		{
			// Both buttons send clicks to iFEQ. The publish button also reports type switches to
			// OnPublishTypeChanged.
			localPublishButton = new QuaratiaRPHelper.RPComponents.Views.OkButton
			{
				Text = DfF.nf1.i2JE(fraD.xraI.qESJ(149426))
			};
			localPublishButton.uYL4(26d);
			localPublishButton.eYL5(228d);
			localPublishButton.eYmH(iFEQ);
			publishButton = new wws.BwP(Client.MF3x().Team.NqnW());
			publishButton.uYL4(26d);
			publishButton.eYL5(228d);
			publishButton.AYxq(iFEQ);
			publishButton.lYxc(OnPublishTypeChanged);
			publishButton.yYxF(hasPrototype);
			AddDisposables(new IDisposable[] {localPublishButton, publishButton});
		}

		protected override void nFEx()
		{
			newPrototypePanel = new g4m.S4p();
			newPrototypePanel.EGrT(Client.MF3x().RgKe());
			newPrototypePanel.fGrB(OnNewPrototypeShortcut);
			newPrototypePanel.qGrp(OnFilenameChanged);
			localPanel = new k40.m4Q(h7z8());
			// The update panel shows the prototype name, or the id when there is no name, or empty
			// text.
			updatePanel = new f4J.l4o(Client.MF3x().DocumentSettings.PrototypeName ?? Client.MF3x().DocumentSettings.PrototypeId ?? "", Client.MF3x().DocumentSettings.WorkspaceName ?? "");
			updatePanel.kG75(Client.MF3x().DocumentSettings.LastUsedPublishAddress);
			overwritePanel = new P4Z.OverwritePublishPanel();
			overwritePanel.pGjC(OnOverwriteShortcut);
			overwritePanel.cGjb(OnPrototypeUrlChanged);
			AddDisposables(new IDisposable[] {newPrototypePanel, updatePanel, overwritePanel, localPanel});
			// Team panels exist only when h7z8() holds. Code that touches teamUserPanel or
			// teamSharedPanel relies on the same check.
			if (h7z8())
			{
				teamUserPanel = new W4g.z4S(Client.MF3x().Team.Dqnm().YgZg(), Client.MF3x().Team.Dqnm().WorkspaceName ?? "");
				teamSharedPanel = new N4H.UpdateProjectDescriptionSharedPanel(Client.MF3x().Team.Dqnm().YgZg(), Client.MF3x().Team.Dqnm().WorkspaceName ?? "");
				RefreshTeamWorkspace(Client.MF3x().Team.HqnK());
				AddDisposables(new IDisposable[] {teamUserPanel, teamSharedPanel});
			}

			CreateOptionsPanels();
		}
		
		protected override void aFE5(Qw3.kwG panel)
		{
			// After each panel switch, the publish button's type is synced to the new panel's
			// PublishType.
			base.aFE5(panel);
			publishButton.SYxd(AG2n());
		}
		
		private void OnPublishTypeChanged(object sender, B5z.g5l e)
		{
			// Enabled by default. Only Overwrite disables it again until a prototype URL is
			// present.
			publishButton.AYx2(true);
			switch (publishButton.FYxA())
			{
				case Quaratia.Platform.WindowlessControls.PublishType.Initial:
					aFE5(newPrototypePanel);
					break;
				case Quaratia.Platform.WindowlessControls.PublishType.Update:
					updatePanel.IG7F(XG2O().GetEndPoint(PrototypeId));
					aFE5(updatePanel);
					break;
				case Quaratia.Platform.WindowlessControls.PublishType.Overwrite:
					aFE5(overwritePanel);
					publishButton.AYx2(!hUM.aUs.D2qK(overwritePanel.PrototypeUrl));
					break;
				case Quaratia.Platform.WindowlessControls.PublishType.Local:
					aFE5(localPanel);
					break;
				case Quaratia.Platform.WindowlessControls.PublishType.Team:
					// Both team panels get the current workspace before one is chosen by the
					// shared flag.
					teamUserPanel.X78w(Client.MF3x().Team.HqnK().QYVI());
					teamSharedPanel.PG7o(Client.MF3x().Team.HqnK().QYVI());
					aFE5(!isSharedWorkspace ? teamUserPanel : teamSharedPanel);
					break;
				default:
					break;
			}
		}
		
		private void OnNewPrototypeShortcut(object sender, EventArgs e)
		{
			ApplyShortcut((Qw3.kwG)sender, true);
		}
		
		private void OnFilenameChanged(object sender, EventArgs e)
		{
			// The publish button stays disabled while the new prototype's file name is empty.
			publishButton.AYx2(!hUM.aUs.D2qK(newPrototypePanel.hGrf()));
		}
		
		private void OnOverwriteShortcut(object sender, EventArgs e)
		{
			ApplyShortcut((Qw3.kwG)sender, false);
		}
		
		private void OnPrototypeUrlChanged(object sender, EventArgs e)
		{
			publishButton.AYx2(!hUM.aUs.D2qK(overwritePanel.PrototypeUrl));
		}
		
		private void CreateOptionsPanels()
		{
			generalOptions = new B4Y.n4i();
			displayOptions = new p4X.k4f();
			contentOptions = new r4d.E43();
			extraOptions = new y4G.M4q();
			// Adds the four option panels under localized titles.
			this.R7zz(new hdO.ydF<string, Qw3.kwG> {
				[DfF.nf1.i2JE(fraD.xraI.qESJ(37546))] = generalOptions,
				[DfF.nf1.i2JE(fraD.xraI.qESJ(35142))] = displayOptions,
				[DfF.nf1.i2JE(fraD.xraI.qESJ(36214))] = contentOptions,
				[DfF.nf1.i2JE(fraD.xraI.qESJ(149518))] = extraOptions
			});
		}
		
		private void OnClearFolder(object sender, EventArgs e)
		{
			FolderId = "";
		}

		public string Filename =>
			newPrototypePanel.hGrf();
		
		[SpecialName]
		public string uG2u()
		{
			return projectFilePath;
		}
		
		[SpecialName]
		private void SetProjectFilePath(string path)
		{
			projectFilePath = path;
		}

		public bool Create =>
			AG2n() == PublishType.Initial;

		/// <summary>
		/// Update uses the document's stored id. Every other type, including Initial and Local,
		/// reads the overwrite panel's id.
		/// </summary>
		public string PrototypeId =>
			AG2n() == PublishType.Update ? documentPrototypeId : overwritePanel.PrototypeId;

		public string FolderId
		{
			get => folderId;
			private set => folderId = value;
		}
		
		[SpecialName] public bool GG25() => publishCompleted;
		
		[SpecialName]
		private void SetPublishCompleted(bool value)
		{
			publishCompleted = value;
		}

		public string PublishNote =>
			(W7zH() as y41.R4c)?.PublishNote;
		
		[SpecialName]
		public string kG2d()
		{
			return localPanel.DGji();
		}
		
		[SpecialName]
		private void SetLocalPath(string path)
		{
			localPanel.qGj3(path);
		}

		public string Password
		{
			get => newPrototypePanel.Password;
			private set => newPrototypePanel.Password = value;
		}

		[SpecialName]
		public bool wG2x() =>
		newPrototypePanel.DGrV();

		public string WorkspaceName
		{
			get
			{
				// Null for Update, Local and Team, so FFEW then leaves the document's workspace
				// name alone.
				if (AG2n() == PublishType.Initial) return newPrototypePanel.WorkspaceName;
				if (AG2n() == PublishType.Overwrite) return overwritePanel.WorkspaceName;
				return null;
			}
		}

		[SpecialName]
		public string fG2U()
		{
			return selectedFolderPath;
		}
		
		[SpecialName]
		private void SetFolderPath(string path)
		{
			selectedFolderPath = path;
			// The path is also pushed into the new-prototype panel so it shows the chosen folder.
			newPrototypePanel.FGrw(selectedFolderPath);
		}
		
		protected override void iFEQ(object sender, EventArgs e)
		{
			// The team user panel does not go through the base handler. It hands the workspace to
			// HF7B instead.
			if (W7zH() == teamUserPanel)
			{
				B7o.O78.jq5V().HF7B(Client.MF3x().Team.HqnK().QYVI());
				return;
			}
			// In beta configurations a non-local publish with an on-premises login shows a message
			// and is blocked.
			if (W7zH() != localPanel && Quaratia.Platform.Configuration.Configurations.IsBeta)
			{
				Quaratia.User n7u = XG2O();
				if (n7u != null && n7u.GetLoginType() == Quaratia.Platform.LoginType.Onprem)
				{
					B7o.O78.oq5W(DfF.nf1.i2JE(fraD.xraI.qESJ(149532)), DfF.nf1.i2JE(fraD.xraI.qESJ(149804)));
					return;
				}
			}
			base.iFEQ(sender, e);
		}
		
		public override void FFEW(object sender, f5i.F5X e)
		{
			// The team timer is shut down first, whatever the dialog result.
			if (h7z8())
			{
				teamRefreshTimer?.Stop();
				teamRefreshTimer?.bFxY(OnTeamRefreshTick);
				teamRefreshTimer?.Dispose();
			}
			base.FFEW(sender, e);
			if (D7NI().m7CM() != Quaratia.Platform.AxDialogResult.OK)
			{
				return;
			}
			if (AG2n() == Quaratia.Platform.WindowlessControls.PublishType.Team)
			{
				// Closing from the team user panel calls e.nq3w(true), as the failure paths below
				// do. The shared team path instead sets two flags and returns.
				if (W7zH() == teamUserPanel)
				{
					e.nq3w(true);
					return;
				}
				OFd5().aWQ(true);
				Client.MF3x().Team.OqYA(true);
				return;
			}
			if (AG2n() == Quaratia.Platform.WindowlessControls.PublishType.Initial)
			{
				Client.MF3x().DocumentSettings.PrototypeName = newPrototypePanel.hGrf();
			}
			else if (AG2n() == Quaratia.Platform.WindowlessControls.PublishType.Overwrite)
			{
				Client.MF3x().DocumentSettings.PrototypeName = overwritePanel.PrototypeName;
			}
			if (hUM.aUs.Y2qf(WorkspaceName))
			{
				Client.MF3x().DocumentSettings.WorkspaceName = WorkspaceName;
			}
			// Names are stored and the document is committed and marked clean before any
			// validation, so a later failure still keeps these changes.
			Client.CommitOuterObject(true);
			Client.MF3x().MarkClean();
			string text;
			if (AG2n() == Quaratia.Platform.WindowlessControls.PublishType.Local)
			{
				if (!ValidateLocalFolder(out text))
				{
					e.nq3w(true);
					if (text != null)
					{
						ShowNotification(text, false);
					}
				}
				return;
			}
			// Stops here when Gei.deX.yYB rejects the selected login.
			if (!Gei.deX.yYB(XG2O()))
			{
				e.nq3w(true);
				return;
			}
			// Must run before the dictionary is built, because the request records the saved
			// copy's file size from uG2u().
			SaveProjectCopy();
			
			var dictionary = new hdO.ydF<string, string>();
			dictionary[fraD.xraI.qESJ(73962)] = XG2O().Email;
			long length = new FileInfo(uG2u()).Length;
			dictionary[fraD.xraI.qESJ(149874)] = length.ToString();
			dictionary[fraD.xraI.qESJ(4998)] = xiV.HiK.c2mf.ToString();
			dictionary[fraD.xraI.qESJ(74100)] = dUb.sUV.U2qY(XG2O().Password);
			dictionary[fraD.xraI.qESJ(74010)] = XG2O().GetObserverCode();
			dictionary[fraD.xraI.qESJ(68940)] = DfF.nf1.b2JF;
			bool isNewDesign = AG2n() == Quaratia.Platform.WindowlessControls.PublishType.Initial || AG2n() == Quaratia.Platform.WindowlessControls.PublishType.Overwrite;
			dictionary[fraD.xraI.qESJ(74056)] = isNewDesign.ToString();
			// The token is sent only when the login is in observer mode.
			if (XG2O().GetObserverMode())
			{
				dictionary[fraD.xraI.qESJ(74072)] = XG2O().Token;
			}
			switch (AG2n())
			{
				case Quaratia.Platform.WindowlessControls.PublishType.Initial:
					dictionary[fraD.xraI.qESJ(149898)] = newPrototypePanel.hGrf();
					if (!string.IsNullOrEmpty(FolderId))
					{
						dictionary[fraD.xraI.qESJ(74154)] = FolderId;
					}
					break;
				case Quaratia.Platform.WindowlessControls.PublishType.Update:
					dictionary[fraD.xraI.qESJ(74174)] = Client.MF3x().DocumentSettings.PrototypeId;
					break;
				case Quaratia.Platform.WindowlessControls.PublishType.Overwrite:
					dictionary[fraD.xraI.qESJ(74174)] = PrototypeId;
					dictionary[fraD.xraI.qESJ(149898)] = Client.MF3x().RgKe();
					break;
			}
			// Only Initial goes on to SendPublishRequest. Update and Overwrite return here once
			// the dictionary is built.
			if (AG2n() != Quaratia.Platform.WindowlessControls.PublishType.Initial)
			{
				return;
			}
			if (SendPublishRequest(dictionary, out text))
			{
				return;
			}
			e.nq3w(true);
			if (text != null)
			{
				ShowNotification(text, false);
			}
		}
		
		private bool SendPublishRequest(hdO.ydF<string, string> parameters, out string error)
		{
			error = null;
			SetPublishCompleted(false);
			string text = newPrototypePanel.hGrf();
			// Example: the name "a/b" stops at '/' and returns an error formatted with that
			// character, before any request is sent.
			for (int i = 0; i < text.Length; i++)
			{
				char c = text[i];
				if (InvalidFileNameChars.Contains(c))
				{
					error = DfF.nf1.K2JI(fraD.xraI.qESJ(149918), c);
					return false;
				}
			}
			Client.MF3x().DocumentSettings.ValderoPrototypeConfigId = lFdR();
			Dwz.fwl.JYWI();
			// Posts the parameters to the selected login's host plus a fixed path. A true success
			// flag ends with true.
			hdO.ydF<string, object> response = Dwz.fwl.hYWO(string.Concat(XG2O().Host, fraD.xraI.qESJ(149998)), parameters, null, null, null);
			if ((bool)response[fraD.xraI.qESJ(68792)])
			{
				return true;
			}
			// An expired login is marked through ClearCredentials, and the server's message is shown.
			if (HandleLoginExpired(response))
			{
				error = (string)response[fraD.xraI.qESJ(68828)];
				return false;
			}
			// A typed error is turned into localized text. Without one, the server's message is
			// used.
			string existingId = (string)response[fraD.xraI.qESJ(50614)];
			object errorType = response[fraD.xraI.qESJ(68856)];
			error = ((errorType != null)
				? global::Quaratia.International.MessageText.GetValderoErrorMessage((Quaratia.International.ValderoErrorType)errorType, "", PrototypeId)
				: ((string)response[fraD.xraI.qESJ(68828)]));
			// True despite the failure only when the response carries an existing id and the type
			// is Overwrite.
			return existingId != null && AG2n() == Quaratia.Platform.WindowlessControls.PublishType.Overwrite;
		}
		
		private void SaveProjectCopy()
		{
			// Each call makes a new tick-named subfolder under a fixed folder, so saved copies
			// never overwrite each other.
			string text = System.IO.Path.Combine(B7o.O78.Dq5B().GFs7(), fraD.xraI.qESJ(73534));
			System.IO.Directory.CreateDirectory(text);
			string text2 = System.IO.Path.Combine(text, CreateTempFolderName());
			System.IO.Directory.CreateDirectory(text2);
			// The file name is the project name plus one of two extensions, chosen by znOW().
			SetProjectFilePath(System.IO.Path.Combine(text2, string.Concat(Client.bF35().Name, fraD.xraI.qESJ(1512), Client.bF35().znOW() ? fraD.xraI.qESJ(24116) : fraD.xraI.qESJ(24142))));
			Client.MF3x().SaveCopy(uG2u(), false);
		}
		
		private bool HandleLoginExpired(hdO.ydF<string, object> response)
		{
			// The expiry flag is optional in the response. Its absence counts as not expired.
			if (response.ContainsKey(fraD.xraI.qESJ(73612)) && (bool)response[fraD.xraI.qESJ(73612)])
			{
				XG2O().ClearCredentials();
				return true;
			}
			return false;
		}
		
		private bool ValidateLocalFolder(out string error)
		{
			error = null;
			// An empty sitemap fails at once with a fixed message.
			if (Client.bF35().Sitemap.Tree.Children.Count == 0)
			{
				error = Sf7.Kf5.P2Jt;
				return false;
			}
			// When RgvO and nFdx both hold, the local path comes from the configuration's folder,
			// not from what was typed.
			if (lG2j().RgvO() && nFdx())
			{
				SetLocalPath(lG2j().wgvq());
			}
			// Example: "  C:\out\ " becomes "C:\out". The cleaned path is then written back to
			// whichever configuration field is in use.
			SetLocalPath(kG2d().Trim().TrimEnd(new char[] {'\\', '/'}));
			if (lG2j().RgvO() && nFdx())
			{
				lG2j().sgvY(kG2d());
			}
			else
			{
				lG2j().rgv7(kG2d());
			}
			if (kG2d().Length == 0)
			{
				error = DfF.nf1.i2JE(fraD.xraI.qESJ(150052));
				return false;
			}
			// Finds the parent folder. "C:\out\site" gives "C:\out", and a path with no separator
			// after the first character is used whole.
			string text = kG2d().Replace('/', '\\');
			int num = text.LastIndexOf('\\');
			string text2 = ((num <= 0)? kG2d() : kG2d().Substring(0, num));
			// A missing parent folder (unless it is the default prototype path) needs
			// confirmation. Declining returns false with no error text, so no notification
			// appears.
			if (text2 != B76.u7H.DefaultPrototypePath)
			{
				if (!System.IO.Directory.Exists(text2))
				{
					JTM.ATs ats = new JTM.ATs(DfF.nf1.i2JE(fraD.xraI.qESJ(150188)), DfF.nf1.i2JE(fraD.xraI.qESJ(150250)), DfF.nf1.i2JE(fraD.xraI.qESJ(74056)), DfF.nf1.i2JE(fraD.xraI.qESJ(68598)), DfF.nf1.i2JE(fraD.xraI.qESJ(147086)), new xrnm.wrnp(350.0, 120.0));
					ats.N7Tw(OnCreateFolderConfirmed);
					if (ats.J7Nn() != Quaratia.Platform.AxDialogResult.OK)
					{
						return false;
					}
				}
			}
			// Creates the target folder itself. Any exception becomes a localized error.
			if (!System.IO.Directory.Exists(kG2d()))
			{
				try
				{
					System.IO.Directory.CreateDirectory(kG2d());
				}
				catch (Exception)
				{
					error = DfF.nf1.i2JE(fraD.xraI.qESJ(18856));
					return false;
				}
			}
			// The deploy flag is set only when the path came from the configuration.
			lG2j().JgvI(lG2j().RgvO() && nFdx());
			return true;
		}
		
		private void OnCreateFolderConfirmed(object sender, EventArgs e)
		{
			// Takes the path from qgpw(), cleans it the same way as ValidateLocalFolder, stores
			// it, and closes the confirmation dialog with OK.
			SetLocalPath(lG2j().qgpw().Trim().TrimEnd(new char[] {'\\', '/'}));
			lG2j().rgv7(kG2d());
			((JTM.ATs)sender).D7NI().Ok();
		}
		
		private void ShowNotification(string message, bool isShortcutError = false)
		{
			// The isShortcutError flag picks between two title texts.
			string text = (isShortcutError ? fraD.xraI.qESJ(150436) : fraD.xraI.qESJ(150388));
			var notification = new P48.ConnectorKeyboardService(text, message, false);
			var editor = ((sQP.HQ4) Client.DiagramEditor);
			var  position    = editor.yYQp();
			// Places the notification near the editor's right edge, with its right side lined up
			// with the owner's width. PC adds 16, and the offset shifts it 10 up and 10 left.
			double num = position.X + editor.xYLk().Width - ((s2d.o23)Client.CF3A()).Rect.Width;
			if (B7o.O78.Information.MFAA() == Quaratia.Platform.OS.PC) num += 16;

			notification.pYrY.nYRH(Client.CF3A());
			notification.pYrY.nYRE(Quaratia.Platform.StartupLocationMode.BottomRightOwner);
			notification.pYrY.eYip = new irxv.srxh(num - 10, -10.0);
			// Only one notification is tracked. A new one hides the previous one.
			if (currentNotification != null)
			{
				currentNotification.Hide();
			}
			currentNotification = notification;
			notification.Show(irxv.srxh.BcjK);
		}
		
		[SpecialName]
		public string NG2h()
		{
			return tempFolderName;
		}

		[SpecialName]
		private void SetTempFolderName(string name)
		{
			tempFolderName = name;
		}

		private string CreateTempFolderName()
		{
			// A fixed prefix plus the current DateTime ticks. The name is kept so NG2h() can
			// return it later.
			string text = string.Concat(fraD.xraI.qESJ(150484), DateTime.Now.Ticks.ToString());
			SetTempFolderName(text);
			return text;
		}
		
		private void OnShortcutSelected(object sender, eVe.AVr.NZ0 e)
		{
			if (!(e.tOUo() is mvO.Cv7.raQ shortcut)) return;
			// Default-type shortcuts target a new prototype's folder, with a marker text removed
			// from the path. Other types fill the overwrite panel.
			if (shortcut.Type == default)
			{
				SetFolderPath(shortcut.yOwF().Replace(fraD.xraI.qESJ(150498), ""));
				FolderId = shortcut.LOw4();
				newPrototypePanel.WorkspaceName = shortcut.NOwS();
			}
			else
			{
				overwritePanel.PrototypeId = shortcut.LOw4();
				overwritePanel.PrototypeUrl = GetPrototypeUrl(shortcut.LOw4());
				overwritePanel.PrototypeName = shortcut.eOwA();
				overwritePanel.WorkspaceName = shortcut.NOwS();
			}
		}
		
		private string GetPrototypeUrl(string prototypeId)
		{
			string projectUrl = null; 
			try
			{
				var url = string.Concat(XG2O().Host, fraD.xraI.qESJ(150524), prototypeId);
				// projectUrl is read right after Request returns, so a value is used only if the
				// callback has run by then.
				sjK.WebRequests.Request(url, request => projectUrl = ReadPrototypeUrl(request), false);
				if (hUM.aUs.Y2qf(projectUrl)) return projectUrl;
			}
			catch (Exception e)
			{
				Rf4.Logger.Write(string.Concat(fraD.xraI.qESJ(150584), prototypeId, fraD.xraI.qESJ(150676), e.Message));
			}
			// An empty lookup or a failure falls back to the host plus a fixed segment plus the
			// prototype id.
			return string.Concat(XG2O().Host, fraD.xraI.qESJ(29808), prototypeId);
		}
		
		private string ReadPrototypeUrl(HttpWebRequest request)
		{
			// A cookie container is added when missing, so jYWG can load the login's cookies into
			// it.
			if (request.CookieContainer == null)
			{
				request.CookieContainer = new CookieContainer();
			}
			Dwz.fwl.jYWG(request.CookieContainer, XG2O());
			hdO.ydF<string, object> data;
			using (WebResponse response = request.GetResponse())
			{
				Stream responseStream = response.GetResponseStream();
				using (responseStream)
				{
					if (responseStream == null)
					{
						return null;
					}
					// A null stream or a null data object yields null. Otherwise a single field is
					// read as a string, and a non-string value gives null.
					data = Newtonsoft.Json.JsonConvert.DeserializeObject<Quaratia.Platform.Configuration.ResponseObject<hdO.ydF<string, object>>>(new StreamReader(responseStream).ReadToEnd())?.data;
				}
			}
			if (data == null)
			{
				return null;
			}
			return data[fraD.xraI.qESJ(150702)] as string;
		}
		
		private void ApplyShortcut(Qw3.kwG panel, bool isNewPrototype)
		{
			// Does nothing when Gei.deX.yYB rejects the selected login.
			if (!Gei.deX.yYB(XG2O())) return;
			// After the first successful application, later calls take the S7m2 path until
			// ResetShortcut clears the flag.
			if (shortcutApplied)
			{
				shortcuts.S7m2(isNewPrototype, panel);
				return;
			}
			shortcutApplied = shortcuts.O7mg(isNewPrototype, panel, out string error, false, new Quaratia.Platform.ShortcutFileType[]
			{
				Quaratia.Platform.ShortcutFileType.Rp,
				Quaratia.Platform.ShortcutFileType.Lib
			});
			if (error != null)
			{
				ShowNotification(error, true);
			}
		}
		
		public override void Dispose()
		{
			// The configuration event is static, so it is unhooked before base disposal. Otherwise
			// the event would keep this dialog reachable.
			UnsubscribeEvents();
			base.Dispose();
		}
		
		private void SubscribeEvents()
		{
			Configurations.ActiveChanged += OnActiveConfigurationChanged;
			// Team revision events are hooked only when h7z8() holds. UnsubscribeEvents relies on
			// the same answer to unhook them.
			if (!h7z8()) return;
			n7l.f7j.oqPK(OnTeamRevisionChanged);
		}

		private void UnsubscribeEvents()
		{
			Configurations.ActiveChanged -= OnActiveConfigurationChanged;
			if (!h7z8()) return;
			n7l.f7j.VqPf(OnTeamRevisionChanged);
		}
		
		/// <summary>
		/// Builds the folder, separator and name text. While it is wider than maxWidth, one
		/// character is cut from the folder's end at a time, and the folder is trimmed after each
		/// cut.
		/// </summary>
		public static string kGOz(object name, object folder, double maxWidth, object font)
		{
			string str;
			if (hUM.aUs.Y2qf((string)folder))
			{
				str = string.Concat((string)folder, fraD.xraI.qESJ(29814), (string)name);
			}
			else
			{
				str = (string)name ?? "";
			}
			double width = Qw3.kwG.cYUn(str, font, 10000d, true).Width;
			int num = 3;
			while (width > maxWidth)
			{
				// Once the folder is down to 3 characters or fewer, the whole string is trimmed by
				// mYUc instead. For example, "Projects" shrinks to "Proj", then to "Pro", where
				// mYUc takes over.
				if (((string)folder).Length <= num)
				{
					return Qw3.kwG.mYUc(str, maxWidth, font, true, true);
				}
				folder = ((string)folder).Remove(((string)folder).Length - 1).Trim();
				str = string.Concat((string)folder, fraD.xraI.qESJ(150730), (string)name);
				width = Qw3.kwG.cYUn(str, font, 10000d, true).Width;
			}
			// Leading backslashes are stripped before the result is returned.
			return str.TrimStart(new char[] {'\\'});
		}
	}
}
