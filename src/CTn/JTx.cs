/*
 * Shows a dialog content in which the user picks a server account and enters or browses to a
 * library location, then checks that location when the dialog is confirmed with OK.
 * RefreshServerInfo syncs the X7KB browser and the account bar with the selected server user. On
 * OK, OnDialogClosing runs a check through an r4n.s4x runner, and OnCheckCompleted then calls
 * ValidateLocation. The hasError flag carries the outcome back so that the closing can be
 * cancelled. The location getters K7KL, s7KK and P7KZ expose what the last validation stored.
 */
using System;

namespace CTn
{
	public class JTx : mEc.hEL
	{
		private eCr.MCy messageLabel;
		/// <summary>
		/// Set from the first item of the lookup result in ValidateLocation and reset to null
		/// whenever the location text changes, so it never outlives an edit.
		/// </summary>
		public string z7Kp;
		private nCs.HCP locationTextBox;
		private HWo.DW8 browseButton;
		protected readonly mvO.Cv7 X7KB;
		private s49.b4R serverSelector;
		private readonly doC.coO documentSource;
		private B4D.E4I accountBar;
		private Quaratia.Platform.ShortcutFileType fileType;
		private string resolvedLocation;
		private string libraryPath;
		/// <summary>
		/// Cleared before each check run and set by OnCheckCompleted when validation fails;
		/// OnDialogClosing reads it to decide whether to cancel.
		/// </summary>
		private bool hasError;

		public Quaratia.Platform.ShortcutFileType K7KL()
		{
			return fileType;
		}

		private void SetFileType(Quaratia.Platform.ShortcutFileType value)
		{
			fileType = value;
		}

		public string s7KK()
		{
			return resolvedLocation;
		}

		private void SetResolvedLocation(string value)
		{
			resolvedLocation = value;
		}

		public string P7KZ()
		{
			return libraryPath;
		}

		private void SetLibraryPath(string value)
		{
			libraryPath = value;
		}

		/// <summary>
		/// Handlers are detached before X7KB is disposed so that neither the dialog nor X7KB calls
		/// back into this object afterwards.
		/// </summary>
		public override void Dispose()
		{
			D7NI().s7CO(OnDialogClosing);
			X7KB.i7mF(OnSelectionChanged);
			X7KB.Dispose();
			base.Dispose();
		}

		protected Quaratia.User X7Kw()
		{
			return serverSelector.EGOg();
		}

		private void OnServerChanged(object sender, EventArgs e)
		{
			RefreshServerInfo();
		}

		/// <summary>
		/// Same visibility rule as in RefreshServerInfo: the selector shows only when the active
		/// configuration allows multiple servers and n7l.f7j.WqTE() is above one, e.g. 2 shows it
		/// and 1 hides it.
		/// </summary>
		private void OnServerListChanged(object sender, EventArgs e)
		{
			s49.b4R selector = serverSelector;
			bool visible;
			if (Quaratia.Platform.Configuration.Configurations.Active.AllowMultipleServers)
			{
				visible = n7l.f7j.WqTE() > 1;
			}
			else
			{
				visible = false;
			}
			selector.Visible = visible;
		}

		private void RefreshServerInfo()
		{
			X7KB.j7mu(serverSelector.EGOg());
			s49.b4R selector = serverSelector;
			bool visible;
			if (Quaratia.Platform.Configuration.Configurations.Active.AllowMultipleServers)
			{
				visible = n7l.f7j.WqTE() > 1;
			}
			else
			{
				visible = false;
			}
			selector.Visible = visible;
			sWC.MWO accountLink = accountBar.KGOi();
			string text;
			// Falls back to the Lv5.yvF.D79N text both when no user is selected and when the user
			// is not logged in.
			if (X7Kw() != null && X7Kw().IsLoggedIn())
			{
				text = X7Kw().Email;
			}
			else
			{
				text = Lv5.yvF.D79N;
			}
			accountLink.Text = text;
		}

		private void OnDialogClosing(object sender, f5i.F5X e)
		{
			// Closings with any result other than OK pass through without a check.
			if (D7NI().m7CM() != Quaratia.Platform.AxDialogResult.OK)
			{
				return;
			}
			if (!Gei.deX.yYB(X7Kw()))
			{
				e.nq3w(true);
				return;
			}
			// Resetting the flag first keeps a failure from an earlier OK attempt from cancelling
			// this one.
			z7KH(false);
			igU.RgJ check = new igU.RgJ();
			check.bjVR(igU.RgJ.CheckProviderMode.Skip);
			check.File = documentSource.MF3x();
			check.rjV1(3.0);
			check.hjVy(OnCheckCompleted);
			r4n.s4x runner = new r4n.s4x(null, false);
			runner.i78E(false);
			runner.d78S(check);
			runner.H78u(false);
			runner.mFEN();
			// Read after mFEN returns, so only a failure that OnCheckCompleted recorded during
			// that call cancels the closing.
			if (B7Ka())
			{
				e.nq3w(true);
			}
		}

		private void OnCheckCompleted(object sender, EventArgs e)
		{
			documentSource.MF3x().Team.Vqq4(new HD0.vDQ(DfF.nf1.i2JE(fraD.xraI.qESJ(117318))));
			z7KH(!ValidateLocation());
			if (B7Ka())
			{
				return;
			}
			if (hUM.aUs.D2qK(z7Kp))
			{
				return;
			}
			// Reached only when validation succeeded, which means P7KZ holds the text accepted as
			// a Lib or TeamLib location.
			SetResolvedLocation(X7Kw().Host + fraD.xraI.qESJ(29808) + P7KZ());
		}

		/// <summary>
		/// Returns true only for Lib and TeamLib shortcut types. Every failure path writes its
		/// reason to messageLabel, and z7Kp and the file type are stored even when validation
		/// fails.
		/// </summary>
		private bool ValidateLocation()
		{
			string error;
			System.ValueTuple<string, Quaratia.Platform.ShortcutFileType> result = MwC.ShortcutDownloader.LookupShortcutExchange(X7Kw(), locationTextBox.Text, out error);
			z7Kp = result.Item1;
			SetFileType(result.Item2);
			if (hUM.aUs.Y2qf(error))
			{
				messageLabel.Text = error;
				return false;
			}
			if (K7KL() == Quaratia.Platform.ShortcutFileType.Lib || K7KL() == Quaratia.Platform.ShortcutFileType.TeamLib)
			{
				SetLibraryPath(locationTextBox.Text);
				return true;
			}
			// Any other resolved type is rejected with a message built from the entered text.
			messageLabel.Text = global::Quaratia.International.MessageText.GetLicenseTrackMessage(locationTextBox.Text);
			return false;
		}

		public bool B7Ka()
		{
			return hasError;
		}

		public void z7KH(bool value)
		{
			hasError = value;
		}

		private void OnBrowseClick(object sender, P57.H55 e)
		{
			if (!Gei.deX.yYB(X7Kw()))
			{
				return;
			}
			string error;
			// The browse dialog is limited to Lib and TeamLib, the same types ValidateLocation
			// accepts.
			if (!X7KB.O7mg(false, browseButton, out error, true, new Quaratia.Platform.ShortcutFileType[] { Quaratia.Platform.ShortcutFileType.Lib, Quaratia.Platform.ShortcutFileType.TeamLib }))
			{
				messageLabel.Text = error;
			}
		}

		private void OnLocationTextChanged(object sender, EventArgs e)
		{
			z7Kp = null;
			messageLabel.Text = "";
			// Any edit invalidates the previous lookup result and clears the shown message before
			// D7NI().A70P is called.
			D7NI().A70P(hUM.aUs.Y2qf(locationTextBox.Text));
		}

		private void OnServerActionClick(object sender, P57.H55 e)
		{
			serverSelector.hGO2();
		}

		private void OnSignInClick(object sender, P57.H55 e)
		{
			aQn.sQx.kGwi(X7Kw(), false, false, false);
		}

		/// <summary>
		/// Items that are not mvO.Cv7.raQ leave the text box unchanged.
		/// </summary>
		private void OnSelectionChanged(object sender, eVe.AVr.NZ0 e)
		{
			mvO.Cv7.raQ item = e.tOUo() as mvO.Cv7.raQ;
			if (item != null)
			{
				locationTextBox.Text = item.LOw4();
			}
		}

		/// <summary>
		/// Outer grid: one star column with a fit row for the account bar and a star row for the
		/// group box, spaced 10 apart. Inside the group, three fit rows hold the server selector,
		/// the path row and the message label. The path row gives the text box the star column and
		/// the browse button a fit column.
		/// </summary>
		private void BuildLayout()
		{
			GridDefinitions.GridDefinition grid = new GridDefinitions.GridDefinition();
			grid.CYrC(new GridSizing.GridSize[] { GridSizing.GridSize.Star });
			grid.qYrN(new GridSizing.GridSize[] { GridSizing.GridSize.Fit, GridSizing.GridSize.Star });
			grid.eYjO(10.0);
			GridDefinitions.GridDefinition layout = grid;

			B4D.E4I bar = new B4D.E4I();
			bar.PYL2(new NrVy.prKz(5.0, 0.0, 5.0, 0.0));
			accountBar = bar;
			accountBar.KGOi().eYmH(OnSignInClick);
			accountBar.YGOS().eYmH(OnServerActionClick);

			hC1.YCc groupBox = new hC1.YCc();
			groupBox.Text = DfF.nf1.i2JE(fraD.xraI.qESJ(117362));
			hC1.YCc group = groupBox;

			grid = new GridDefinitions.GridDefinition();
			grid.CYrC(new GridSizing.GridSize[] { GridSizing.GridSize.Star });
			grid.qYrN(new GridSizing.GridSize[] { GridSizing.GridSize.Fit, GridSizing.GridSize.Fit, GridSizing.GridSize.Fit });
			grid.eYjO(5.0);
			GridDefinitions.GridDefinition groupContent = grid;

			s49.b4R selector = new s49.b4R();
			selector.PYL2(new NrVy.prKz(5.0, 5.0, 5.0, 0.0));
			serverSelector = selector;

			grid = new GridDefinitions.GridDefinition();
			grid.CYrC(new GridSizing.GridSize[] { GridSizing.GridSize.Star, GridSizing.GridSize.Fit });
			grid.qYrN(new GridSizing.GridSize[] { GridSizing.GridSize.Fit });
			grid.PYL2(new NrVy.prKz(5.0, 0.0, 5.0, 0.0));
			GridDefinitions.GridDefinition pathRow = grid;

			nCs.HCP textBox = new nCs.HCP();
			textBox.PYL2(new NrVy.prKz(0.0, 0.0, 5.0, 0.0));
			locationTextBox = textBox;
			locationTextBox.uq8N(OnLocationTextChanged);

			browseButton = new HWo.DW8();
			browseButton.eYmH(OnBrowseClick);

			eCr.MCy label = new eCr.MCy("", null, Quaratia.Platform.AxStringAlignment.Near, Quaratia.Platform.AxStringAlignment.Center, Quaratia.Platform.ControlSize.Regular, true);
			label.VerticalAlignment = Quaratia.Platform.AxStringAlignment.Near;
			label.PYL2(new NrVy.prKz(0.0, 10.0, 0.0, 0.0));
			label.Text = DfF.nf1.i2JE("");
			label.FF7y(fraD.xraI.qESJ(93964));
			messageLabel = label;

			pathRow.LYU6(new Qw3.kwG[] { locationTextBox, browseButton });
			groupContent.LYU6(new Qw3.kwG[] { serverSelector, pathRow, messageLabel });
			group.lYUx(groupContent, true);
			layout.LYU6(new Qw3.kwG[] { accountBar, group });
			Content = layout;
		}
	}
}
