/*
 * Runs a dialog panel where the user picks a server account and gives a library or team-library
 * path, by typing it or browsing. Editing the path clears the previous result and enables the
 * dialog's OK button only while text is present. Browsing goes through VgPV, restricted to Lib and
 * TeamLib, and OnFileSelected copies the chosen item's path into the text box. On OK,
 * OnDialogClosing resets the error flag and runs a provider check in a modal progress dialog.
 * OnProviderChecked validates the path, sets the error flag and, on success, builds the library
 * URL from the account host and path.
 */
using System;

using Quaratia.Client;
using Quaratia.Platform;
using Quaratia.Platform.Configuration;

using AIVB;
using b14t;
using BAW8;
using CNUY;
using hglI;
using iU02;
using KUQl;
using kym9;
using lLQ0;
using nUd5;
using O155;
using Pglm;
using qNjs;
using rrJ3;
using rVnT;
using SIc5;
using tO3b;
using VOVB;
using Accounts;
using XOFN;

namespace Fg6v
{
	public class Ng6f : lNUB
	{
		private yUdP messageLabel;

		/// <summary>
		/// Resolved path returned by oO3j.HO3i; it is cleared on every edit, so stale values are
		/// not reused.
		/// </summary>
		public string mgPg;

		private PUQK pathTextBox;

		private LOVi browseLink;

		protected readonly Cgld VgPV;

		private jNjF serverSelector;

		private readonly aVnH fileProvider;

		private VNjv.LinkBarView accountPanel;

		private ShortcutFileType fileType;

		private string libraryUrl;

		private string libraryPath;

		/// <summary>
		/// Result of the last validation; read after the progress dialog to decide how the closing
		/// event is marked.
		/// </summary>
		private bool hasError;

		public ShortcutFileType cg67()
		{
			return fileType;
		}

		private void SetFileType(ShortcutFileType value)
		{
			fileType = value;
		}

		public string hg6R()
		{
			return libraryUrl;
		}

		private void SetLibraryUrl(string value)
		{
			libraryUrl = value;
		}

		public string ag65()
		{
			return libraryPath;
		}

		private void SetLibraryPath(string value)
		{
			libraryPath = value;
		}

		/// <summary>
		/// Handlers are detached before VgPV is disposed, so no callback reaches a disposed picker.
		/// </summary>
		public override void Dispose()
		{
			TNUd().JNAd(new EventHandler<J15P>(OnDialogClosing));
			VgPV.SglC(new EventHandler<SZF.TZL.BVxn>(OnFileSelected));
			VgPV.Dispose();
			base.Dispose();
		}

		protected LoginAccount Wg6J()
		{
			return serverSelector.NNjY();
		}

		private void OnServerChanged(object sender, EventArgs e)
		{
			UpdateAccount();
		}

		private void OnServerListChanged(object sender, EventArgs e)
		{
			// The selector shows only when multiple servers are allowed and more than one is
			// configured, e.g. a count of 1 hides it.
			serverSelector.Visible = Configurations.Active.AllowMultipleServers && yUsD.YUs7.gUsJ() > 1;
		}

		private void UpdateAccount()
		{
			// Passes the selected account to VgPV first, so browsing uses the same server as the
			// account panel.
			VgPV.rgll(serverSelector.NNjY());
			serverSelector.Visible = Configurations.Active.AllowMultipleServers && yUsD.YUs7.gUsJ() > 1;
			// Shows the account email only when an account exists and has credentials, otherwise
			// the fixed text KglV.LglB.
			accountPanel.ANje().Text = ((Wg6J() != null && Wg6J().HasCredentials()) ? Wg6J().Email : KglV.LglB);
		}

		private void OnDialogClosing(object sender, J15P e)
		{
			if (TNUd().GetDialogResult() == AxDialogResult.OK)
			{
				if (ClientSettings.WAR(Wg6J(), false))
				{
					// Clears any earlier error so only this check's result is seen after the
					// dialog closes.
					sg6z(false);
					nrJY checkProvider = new nrJY();
					checkProvider.GrJn(nrJY.CheckProviderMode.Skip);
					checkProvider.File = fileProvider.QLna();
					checkProvider.frJQ(3.0);
					checkProvider.ArJS(new EventHandler(OnProviderChecked));
					mNMR.LoginDialog progressForm = new mNMR.LoginDialog(null, false);
					progressForm.BNM4(false);
					progressForm.mNqN(checkProvider);
					progressForm.NNM2(false);
					progressForm.ShowDialog();
					// The flag is read after ShowDialog returns; if set, the closing event is
					// marked with d158(true).
					if (bg6p())
					{
						e.d158(true);
					}
					return;
				}
				// When ClientSettings.WAR fails, the closing event is marked the same way, without
				// running a check.
				e.d158(true);
			}
		}

		private void OnProviderChecked(object sender, EventArgs e)
		{
			fileProvider.QLna().Team.X10O(new zyms(sIVi.UIVh(ELQe.ULf1(117600))));
			sg6z(!ValidatePath());
			if (!bg6p() && !EVXj.StringExtensions.IsNullOrEmpty(mgPg))
			{
				// Runs only after successful validation with a non-empty resolved path, joining
				// host, a fixed separator string and libraryPath.
				SetLibraryUrl(Wg6J().Host + ELQe.ULf1(28644) + ag65());
			}
		}

		private bool ValidatePath()
		{
			(string, ShortcutFileType) tuple = oO3j.HO3i(Wg6J(), pathTextBox.Text, out var error);
			// mgPg and fileType are updated even when an error follows.
			mgPg = tuple.Item1;
			SetFileType(tuple.Item2);
			if (EVXj.StringExtensions.IsNotNullOrEmpty(error))
			{
				messageLabel.Text = error;
				return false;
			}
			// Only Lib and TeamLib are accepted; any other resolved type gets a message from
			// eIcP.cIc2 and fails.
			if (cg67() == ShortcutFileType.Lib || cg67() == ShortcutFileType.TeamLib)
			{
				SetLibraryPath(pathTextBox.Text);
				return true;
			}
			messageLabel.Text = eIcP.cIc2(pathTextBox.Text);
			return false;
		}

		public bool bg6p()
		{
			return hasError;
		}

		public void sg6z(bool value)
		{
			hasError = value;
		}

		private void OnBrowseClicked(object sender, c14w e)
		{
			if (ClientSettings.WAR(Wg6J(), false))
			{
				if (!VgPV.Ugln(false, browseLink, out var error, true, new ShortcutFileType[] { ShortcutFileType.Lib, ShortcutFileType.TeamLib }))
				{
					messageLabel.Text = error;
				}
			}
		}

		private void OnPathChanged(object sender, EventArgs e)
		{
			mgPg = null;
			messageLabel.Text = "";
			// Enables OK only while the path text is non-empty.
			TNUd().mNAy(EVXj.StringExtensions.IsNotNullOrEmpty(pathTextBox.Text));
		}

		private void OnSignInClicked(object sender, c14w e)
		{
			serverSelector.zNjB();
		}

		private void OnAccountClicked(object sender, c14w e)
		{
			WcVB.ncVi.PcV3(Wg6J(), false, false, false);
		}

		private void OnFileSelected(object sender, SZF.TZL.BVxn e)
		{
			// Selections of any other item type are ignored, leaving the text unchanged.
			Cgld.YVMi selection = e.MVxe() as Cgld.YVMi;
			if (selection != null)
			{
				pathTextBox.Text = selection.dVMw();
			}
		}

		private void InitializeLayout()
		{
			WUWq.GridDefinition rootGrid = new WUWq.GridDefinition();
			// Root grid: one column, with the account panel above the group box.
			rootGrid.iUWR(new iU02.GridSize[] { iU02.GridSize.PUWI });
			rootGrid.bUWD(new iU02.GridSize[] { iU02.GridSize.VUWy, iU02.GridSize.PUWI });
			rootGrid.pUWp(10.0);
			accountPanel = new VNjv.LinkBarView();
			accountPanel.KO99(new BoundingBox(5.0, 0.0, 5.0, 0.0));
			accountPanel.ANje().GOLJ(new EventHandler<c14w>(OnAccountClicked));
			accountPanel.zNjX().GOLJ(new EventHandler<c14w>(OnSignInClicked));
			hUl8.cUl4 groupBox = new hUl8.cUl4();
			groupBox.Text = sIVi.UIVh(ELQe.ULf1(117644));
			WUWq.GridDefinition formGrid = new WUWq.GridDefinition();
			formGrid.iUWR(new iU02.GridSize[] { iU02.GridSize.PUWI });
			// Three rows: server selector, path row and message label, in the order added below.
			formGrid.bUWD(new iU02.GridSize[] { iU02.GridSize.VUWy, iU02.GridSize.VUWy, iU02.GridSize.VUWy });
			formGrid.pUWp(5.0);
			serverSelector = new jNjF();
			serverSelector.KO99(new BoundingBox(5.0, 5.0, 5.0, 0.0));
			WUWq.GridDefinition pathGrid = new WUWq.GridDefinition();
			// Two columns: text box, then browse link.
			pathGrid.iUWR(new iU02.GridSize[] { iU02.GridSize.PUWI, iU02.GridSize.VUWy });
			pathGrid.bUWD(new iU02.GridSize[] { iU02.GridSize.VUWy });
			pathGrid.KO99(new BoundingBox(5.0, 0.0, 5.0, 0.0));
			pathTextBox = new PUQK();
			pathTextBox.KO99(new BoundingBox(0.0, 0.0, 5.0, 0.0));
			pathTextBox.FUv8(new EventHandler(OnPathChanged));
			browseLink = new LOVi();
			browseLink.GOLJ(new EventHandler<c14w>(OnBrowseClicked));
			yUdP obj = new yUdP("", null, AxStringAlignment.Near, AxStringAlignment.Center, ControlSize.Regular, true)
			{
				VerticalAlignment = AxStringAlignment.Near
			};
			BoundingBox margin = new BoundingBox(0.0, 10.0, 0.0, 0.0);
			obj.KO99(margin);
			obj.Text = sIVi.UIVh("");
			obj.jLZp(ELQe.ULf1(93398));
			messageLabel = obj;
			pathGrid.WOFX(new YOFg[] { pathTextBox, browseLink });
			formGrid.WOFX(new YOFg[] { serverSelector, pathGrid, messageLabel });
			groupBox.vOFS(formGrid, true);
			rootGrid.WOFX(new YOFg[] { accountPanel, groupBox });
			Content = rootGrid;
		}
	}
}
