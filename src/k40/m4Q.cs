/*
 * Shows the settings panel for local publishing: a folder picker, an alternate folder picker in
 * extended mode, and a checkbox that turns browser opening on or off. The constructor builds every
 * control, but the settings object arrives later through uGjJ. Handlers that read or write
 * settings therefore need uGjJ to have run first. The extendedMode flag, fixed at construction,
 * decides whether the alternate controls exist and whether sGjl has any effect. DGji and qGj3 read
 * and write whichever folder box is currently active.
 */
using System;
using System.Collections.Generic;
using Quaratia.Platform;
using Quaratia.Platform.WindowlessControls;

namespace k40 {
	public class m4Q : GridDefinitions.GridDefinition, k4L.U4t {

		private sWC.MWO localBrowseButton;
		private HWo.DW8 alternateBrowseButton;

		private nCs.HCP localFolderBox;
		private nCs.HCP alternateFolderBox;

		/// <summary>
		/// Controls that sGjl switches on or off together; BuildLayout fills it with the local
		/// folder panel and the default-folder button.
		/// </summary>
		private readonly List<Qw3.kwG> lockableControls;

		private LOj.XOw openBrowserCheckBox;
		private LOj.XOw alternateFolderCheckBox;

		private eCr.MCy folderLabel;
		private cwp.AwM alternateFolderPanel;

		/// <summary>
		/// Two-way maps let the text picked in a combo resolve back to its enum key through
		/// GetKeyFromValue.
		/// </summary>
		private readonly TwoWayCollections.TwoWayDictionary<Browser, string> browserNames;
		private readonly TwoWayCollections.TwoWayDictionary<PrototypeViewOptions, string> viewOptionNames;

		/// <summary>
		/// Set once in the constructor; when false, BuildAlternateFolderSection never runs and
		/// every alternate-folder field stays null.
		/// </summary>
		private bool extendedMode;
		private bool locked;

		private XLx.eLb settings;

		public m4Q(bool a) : base() {
			browserNames = new TwoWayCollections.TwoWayDictionary<Browser, string>();
			viewOptionNames = new TwoWayCollections.TwoWayDictionary<PrototypeViewOptions, string> {
				{PrototypeViewOptions.Default, l50.i5Q.aqRb(PrototypeViewOptions.Default)},
				{PrototypeViewOptions.PagesOpen, l50.i5Q.aqRb(PrototypeViewOptions.PagesOpen)},
				{PrototypeViewOptions.PlayerMinimized, l50.i5Q.aqRb(PrototypeViewOptions.PlayerMinimized)}
			};

			lockableControls = new List<Qw3.kwG>();

			extendedMode = a;
			PYL2(mEc.hEL.s7Ns);

			BuildLayout();
		}

		public PublishType PublishType {
			get { return PublishType.Local; }
		}

		private void BuildLayout() {
			// Three rows sized fit, star, fit, inside a single star-sized column.
			qYrN(new GridSizing.GridSize[] { GridSizing.GridSize.Fit, GridSizing.GridSize.Star, GridSizing.GridSize.Fit });
			CYrC(new GridSizing.GridSize[] { GridSizing.GridSize.Star });

			var folderSection = new cwp.AwM(true, 0d, true);
			folderLabel = new eCr.MCy("", null, AxStringAlignment.Near, AxStringAlignment.Center, ControlSize.Regular, true);

			var localFolderPanel = new cwp.AwM(true, 0d, true);
			localFolderPanel.NYxC(8d);
			localFolderPanel.Vertical = false;
			// The panel gets a 5-unit top margin only outside extended mode, and VYLW gets
			// !extendedMode, the same call sGjl and the alternate toggle use to switch controls.
			localFolderPanel.PYL2(new NrVy.prKz(0d, extendedMode ? 0d : 5d, 0d, 0d));
			localFolderPanel.VYLW(!extendedMode);

			localFolderBox = new nCs.HCP();
			eYL5(196d);
			localFolderBox.Width = 196d;
			localFolderBox.uq8N(OnLocalFolderChanged);

			localBrowseButton = new HWo.DW8();

			var browseHolder = new sO9.UIBase(LayoutAlignment.Fit, LayoutAlignment.Fit, default(NrVy.prKz));
			browseHolder.VerticalAlignment = LayoutAlignment.Far;
			browseHolder.HorizontalAlignment = LayoutAlignment.Fit;
			browseHolder.Content = localBrowseButton;

			localBrowseButton.eYmH(OnBrowseLocalFolder);
			localFolderPanel.LYU6(localFolderBox, browseHolder);

			var defaultFolderButton = new qWs.DWP(DfF.nf1.i2JE(fraD.xraI.qESJ(147086)));
			defaultFolderButton.eYmH(ResetLocalFolder);

			folderSection.LYU6(folderLabel, localFolderPanel, defaultFolderButton);
			lYUx(folderSection, true);

			if (extendedMode) {
				BuildAlternateFolderSection();
			}
			// A blank control is added between the folder sections and the browser section.
			lYUx(new Qw3.kwG(), true);

			var browserSection = new cwp.AwM(true, 0d, true);
			// The checkbox starts selected whenever the current browser setting is anything but
			// None.
			openBrowserCheckBox = new LOj.XOw("", ControlSize.Regular, true, false, false, true) {Text = DfF.nf1.i2JE(fraD.xraI.qESJ(147112)), Selected = n7l.f7j.gqZQ() != Browser.None};
			openBrowserCheckBox.eqvX(OnOpenBrowserToggled);

			browserSection.LYU6(openBrowserCheckBox);
			lYUx(browserSection, true);

			lockableControls.AddRange(new Qw3.kwG[] { localFolderPanel, defaultFolderButton });
		}

		private void BuildAlternateFolderSection() {
			var section = new cwp.AwM(true, 0d, true);
			section.PYL2(new NrVy.prKz(0d, 20d, 0d, 0d));

			var title = new eCr.MCy("", null, AxStringAlignment.Near, AxStringAlignment.Center, ControlSize.Regular, true);
			title.fqBU(ControlSize.RegularTall);
			title.Text = DfF.nf1.i2JE(fraD.xraI.qESJ(147174));

			var panel = new cwp.AwM(true, 0d, true);
			panel.NYxC(8d);
			panel.Vertical = false;
			panel.PYL2(new NrVy.prKz(0d, 8d, 0d, 0d));
			panel.VYLW(false);
			alternateFolderPanel = panel;

			alternateFolderBox = new nCs.HCP();
			eYL5(197d);
			alternateFolderBox.Width = 197d;
			alternateFolderBox.uq8N(OnAlternateFolderChanged);

			alternateBrowseButton = new HWo.DW8();

			var browseHolder = new sO9.UIBase(LayoutAlignment.Fit, LayoutAlignment.Fit, default(NrVy.prKz));
			browseHolder.VerticalAlignment = LayoutAlignment.Far;
			browseHolder.HorizontalAlignment = LayoutAlignment.Fit;
			browseHolder.Content = alternateBrowseButton;

			alternateBrowseButton.eYmH(OnBrowseAlternateFolder);

			alternateFolderCheckBox = new LOj.XOw("", ControlSize.Regular, true, false, false, true) {Text = DfF.nf1.i2JE(fraD.xraI.qESJ(147214))};
			alternateFolderCheckBox.PYL2(new NrVy.prKz(0d, 10d, 0d, 0d));
			alternateFolderCheckBox.eqvX(OnAlternateFolderToggled);

			alternateFolderPanel.LYU6(alternateFolderBox, browseHolder);
			section.LYU6(title, alternateFolderPanel, alternateFolderCheckBox);

			lYUx(section, true);
		}

		/// <summary>
		/// Puts the settings default, qgpw, back into the box; the box's change handler then stores
		/// it as the local folder.
		/// </summary>
		private void ResetLocalFolder(object a, P57.H55 b) {
			localFolderBox.Text = settings.qgpw();
		}

		private void OnBrowseLocalFolder(object a, P57.H55 b) {
			var dialog = new zrh0.VrhQ {
				Description = DfF.nf1.i2JE(fraD.xraI.qESJ(147260))
			};
			// Any result other than OK, such as a cancel, leaves the box unchanged.
			if (dialog.ucbC() != AxDialogResult.OK) return;
			localFolderBox.Text = dialog.WcNP();
		}

		private void OnBrowseAlternateFolder(object a, P57.H55 b) {
			var dialog = new zrh0.VrhQ {
				Description = DfF.nf1.i2JE(fraD.xraI.qESJ(147260))
			};
			if (dialog.ucbC() != AxDialogResult.OK) return;
			alternateFolderBox.Text = dialog.WcNP();
		}

		private void OnLocalFolderChanged(object a, System.EventArgs b) {
			settings.rgv7(localFolderBox.Text);
		}
		private void OnAlternateFolderChanged(object a, System.EventArgs b) {
			settings.sgvY(alternateFolderBox.Text);
		}

		/// <summary>
		/// Fills browserNames with Default first, then each installed browser, then None. The combo
		/// selects the current browser by finding its display name in the item list.
		/// </summary>
		private wWE.mWT CreateBrowserCombo() {
			var installedBrowsers = B7o.O78.jq5V().sF7d();
			browserNames.Add(Browser.Default, l50.i5Q.pqlJ(Browser.Default));

			foreach (var entry in installedBrowsers) {
				browserNames.Add(entry.Key, l50.i5Q.pqlJ(entry.Key));
			}

			browserNames.Add(Browser.None, l50.i5Q.pqlJ(Browser.None));

			var combo = new wWE.mWT();
			combo.OYyv(true);
			combo.bYyf(browserNames.Values);
			combo.iY5f(false);
			combo.tYy7(true);
			combo.BY5F(ControlSize.Small);
			combo.eYL5(115d);
			// IndexOf returns -1 when the current browser's name is not among the items.
			combo.fYS0(FHt.jHD.c2ed<string>(combo.EYyK()).IndexOf(l50.i5Q.pqlJ(n7l.f7j.gqZQ())));
			combo.TYJG(OnBrowserChanged);

			void OnBrowserChanged(object a, System.EventArgs b) {
				n7l.f7j.BqZL(browserNames.GetKeyFromValue(((wWE.mWT)a).XY5c()));
			}

			return combo;
		}

		private wWE.mWT CreateViewOptionsCombo() {
			var combo = new wWE.mWT();
			combo.OYyv(true);
			combo.bYyf(viewOptionNames.Values);
			combo.iY5f(false);
			combo.tYy7(true);
			combo.BY5F(ControlSize.Small);
			combo.eYL5(115d);
			// Casting the enum to an index only works while PrototypeViewOptions values match the
			// insertion order of viewOptionNames (Default, PagesOpen, PlayerMinimized).
			combo.fYS0((int) n7l.f7j.yqZo());
			combo.TYJG(OnViewOptionChanged);

			void OnViewOptionChanged(object a, System.EventArgs b) {
				n7l.f7j.fqZK(viewOptionNames.GetKeyFromValue(((wWE.mWT) a).XY5c()));
			}

			return combo;
		}

		public bool lGju() {
			return locked;
		}

		public void sGjl(bool a) {
			// Outside extended mode the call does nothing, so locked stays false and lGju keeps
			// returning false.
			if (!extendedMode) return;
			locked = a;

			// Locking (a = true) passes false to VYLW on every listed control; unlocking passes
			// true.
			lockableControls.ForEach(SetControlState);

			void SetControlState(Qw3.kwG control) {
				control.VYLW(!a);
			}
		}

		private void OnAlternateFolderToggled(object a, System.EventArgs b) {
			// Saves the flag and enables the alternate path panel only while the box is checked.
			settings.dgv2(alternateFolderCheckBox.Selected);
			alternateFolderPanel.VYLW(alternateFolderCheckBox.Selected);
		}

		public string DGji() {
			// In extended mode with RgvO true, the alternate box text is returned; otherwise the
			// local box text is.
			if (!extendedMode) return localFolderBox.Text;
			return settings.RgvO() ? alternateFolderBox.Text : localFolderBox.Text;
		}
		/// <summary>
		/// Writes to the same box that DGji would read from under the current RgvO setting.
		/// </summary>
		public void qGj3(string a) {
			if (!extendedMode) {
				localFolderBox.Text = a;
			} else {
				if (settings.RgvO()) {
					alternateFolderBox.Text = a;
				} else {
					localFolderBox.Text = a;
				}
			}
		}

		private void OnOpenBrowserToggled(object a, System.EventArgs b) {
			// Checked maps to Browser.Default and unchecked to Browser.None; a browser chosen
			// earlier is not kept.
			n7l.f7j.BqZL(openBrowserCheckBox.Selected ? Browser.Default : Browser.None);
		}

		/// <summary>
		/// Builds the label text, shortening the path until it measures no more than 70 units wide.
		/// </summary>
		private void SetFolderLabel(string a) {
			string shown;
			double width;
			int length;
			if (extendedMode) {
				folderLabel.Text = fraD.xraI.qESJ(147380);
			}

			shown = a;
			width = Qw3.kwG.cYUn(a, folderLabel.Font, 10000d, true).Width;
			length = shown.Length;

			// Example: if a path measures 120, one trailing character at a time is dropped and the
			// text remeasured until its width is 70 or less. An empty string measures 0, so the
			// loop never runs.
			while (width > 70d) {
				length -= 1;

				shown = shown.Substring(0, length);
				width = Qw3.kwG.cYUn(shown, folderLabel.Font, 10000d, true).Width;
			}

			// A suffix is added only when the path was actually cut.
			if (shown != a) {
				shown += fraD.xraI.qESJ(31940);
			}

			folderLabel.Text = DfF.nf1.i2JE(fraD.xraI.qESJ(147424) + shown + fraD.xraI.qESJ(147452));
		}

		public XLx.eLb IGjy() {
			return settings;
		}

		public void uGjJ(XLx.eLb a) {
			settings = a;
			// Adopts the settings object first, because the lines below and the change handlers
			// read from it.
			SetFolderLabel(settings.xgpZ());

			// When D2qK returns true for the stored folder, the default from qgpw is shown
			// instead.
			localFolderBox.Text = hUM.aUs.D2qK(settings.dgvj()) ? settings.qgpw() : settings.dgvj();

			if (extendedMode) {
				alternateFolderBox.Text = settings.wgvq();
				// The alternate panel's enabled state follows the restored checkbox value, as in
				// OnAlternateFolderToggled.
				alternateFolderCheckBox.Selected = settings.RgvO();
				alternateFolderPanel.VYLW(alternateFolderCheckBox.Selected);
			}
		}
	}
}
