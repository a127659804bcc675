using System;
using System.Collections.Generic;
using System.Linq;
using Quaratia.Platform;

namespace D4M
{
	/// <summary>
	/// Base of this build's configuration dialogs (publish, preferences): a selector of the stored
	/// configurations of one type (HFwA) above the pages the subclass adds (nFEx), with an optional
	/// collapsible column for side content and a footer. Ported from build C's twin JZb.cZR, with
	/// only the members this build's callers use.
	/// </summary>
	public abstract class v4s : mEc.hEL
	{
		public static readonly xrnm.wrnp iGrq = new xrnm.wrnp(250d, 180d);

		private readonly double panelWidth;
		private readonly bool collapsible;
		private readonly hdO.ydF<int, Guid> configurationIds = new hdO.ydF<int, Guid>();
		private readonly WeakEvents.WeakEvent<EventArgs> contentChanged = new WeakEvents.WeakEvent<EventArgs>();

		private doC.coO client;
		private GridDefinitions.GridDefinition rootLayout;
		private GridDefinitions.GridDefinition toggleLayout;
		private sO9.UIBase footerContainer;
		private Qw3.kwG sideContent;
		private GridDefinitions.GridDefinition toggleRow;
		private GridDefinitions.GridDefinition settingsLayout;
		private GridDefinitions.GridDefinition selectorRow;
		private cwp.AwM newConfigurationPanel;
		private nCs.HCP newConfigurationNameBox;
		private sWC.MWO createButton;
		private wWE.mWT configurationSelector;
		private sWC.MWO expandToggle;
		private CwZ.OwB pageTabs;
		private int newItemIndex;
		private int manageItemIndex;
		private Guid selectedConfigurationId;
		private bVb.TeamObjectPanel headerPanel;
		private JLV.oLK configuration;
		private bool isSelecting;
		private int lastSelectedIndex;
		private bool readOnly;

		/// <summary>
		/// Guid.Empty as the id means no configuration has been chosen yet, so the list selects the
		/// document's prototype configuration. A width of 0 suits collapsible dialogs, whose settings
		/// column stretches.
		/// </summary>
		public v4s(doC.coO a, Guid b, bool c, double d)
		{
			Lraj.eraw.uYtZJ6();
			client = a;
			selectedConfigurationId = b;
			collapsible = c;
			panelWidth = d;
			BuildLayout();
			D7NI().N7CG(new EventHandler<f5i.F5X>(FFEW));
		}

		protected abstract void nFEx();

		protected abstract string HFwA();

		public abstract void cFd7();

		public doC.coO Client
		{
			get
			{
				return client;
			}
			set
			{
				client = value;
			}
		}

		protected Qw3.kwG W7zH()
		{
			return sideContent;
		}

		public void J7zp(Qw3.kwG content)
		{
			// Swaps whatever occupies the first cell of the toggle row, initially an empty
			// placeholder.
			Qw3.kwG current = toggleRow.GetControl(0);
			toggleRow.VYUh(current, content);
		}

		/// <summary>
		/// Collapsible dialogs get a root with a toggle column, a 1-wide divider and the settings;
		/// otherwise the settings form the whole root, with an extra bottom row for a zero-size spacer.
		/// </summary>
		private void BuildLayout()
		{
			List<GridSizing.GridSize> rootColumns = new List<GridSizing.GridSize> { GridSizing.GridSize.Fit };
			if (collapsible)
			{
				rootColumns.AddRange(new GridSizing.GridSize[] { GridSizing.GridSize.Fixed(1d, double.MinValue), GridSizing.GridSize.Star });
			}
			rootLayout = new GridDefinitions.GridDefinition();
			rootLayout.qYrN(new GridSizing.GridSize[] { GridSizing.GridSize.Star });
			rootLayout.CYrC(rootColumns);

			List<GridSizing.GridSize> settingsRows = new List<GridSizing.GridSize> { GridSizing.GridSize.Fit, GridSizing.GridSize.Star };
			if (!collapsible)
			{
				settingsRows.Add(GridSizing.GridSize.Fit);
			}

			BuildNewConfigurationPanel();
			BuildToggleLayout();
			BuildSettingsLayout(settingsRows);

			if (collapsible)
			{
				ow6.mwH divider = new ow6.mwH();
				divider.Vertical = true;
				rootLayout.LYU6(new Qw3.kwG[] { toggleLayout, divider });
			}
			else
			{
				settingsLayout.lYUx(new ow6.mwH(new NrVy.prKz(0d, 0d)), true);
			}
			rootLayout.lYUx(settingsLayout, true);
			Content = rootLayout;
		}

		private void BuildSettingsLayout(List<GridSizing.GridSize> rows)
		{
			settingsLayout = new GridDefinitions.GridDefinition();
			// A fixed panelWidth column is used only when the dialog cannot collapse; a collapsible
			// dialog stretches.
			settingsLayout.CYrC(new GridSizing.GridSize[] { collapsible ? GridSizing.GridSize.Star : GridSizing.GridSize.Fixed(panelWidth, double.MinValue) });
			settingsLayout.qYrN(rows);

			configurationSelector = new wWE.mWT();
			configurationSelector.iY5f(false);
			configurationSelector.eYL5(150d);
			configurationSelector.OYyv(true);
			configurationSelector.SYSM(ControlContext.PublishDialog);
			configurationSelector.BY5F(ControlSize.RegularDoubleTall);
			configurationSelector.fYS0(0);
			configurationSelector.PYL2(new NrVy.prKz(5d, 5d, 0d, 5d));
			configurationSelector.Trimming = AxStringTrimming.EllipsisCharacter;
			configurationSelector.WYJE(new EventHandler<B5z.g5l>(OnConfigurationSelected));

			selectorRow = new GridDefinitions.GridDefinition();
			selectorRow.qYrN(new GridSizing.GridSize[] { GridSizing.GridSize.Fixed(hOX.TOf.Current.tqHZ() + 10d, double.MinValue) });
			selectorRow.CYrC(new GridSizing.GridSize[] { GridSizing.GridSize.Fit, GridSizing.GridSize.Star });
			selectorRow.lYUx(configurationSelector, true);
			settingsLayout.lYUx(selectorRow, true);

			pageTabs = new CwZ.OwB(double.MinValue, true, LayoutAlignment.Near);
			pageTabs.uYm3(new EventHandler(OnPageChanged));
			// The subclass hook runs before the list refresh so pages exist when selection sets a
			// configuration.
			nFEx();
			RefreshConfigurationList();
			settingsLayout.lYUx(pageTabs, true);
			AddDisposable(settingsLayout);
		}

		private void BuildToggleLayout()
		{
			toggleLayout = new GridDefinitions.GridDefinition();
			toggleLayout.eYL5(260d);
			toggleLayout.uYL4(370d);
			toggleLayout.CYrC(new GridSizing.GridSize[] { GridSizing.GridSize.Fixed(260d, double.MinValue) });
			toggleLayout.qYrN(new GridSizing.GridSize[] { GridSizing.GridSize.Fit, GridSizing.GridSize.Fit, GridSizing.GridSize.Star, GridSizing.GridSize.Fit });

			toggleRow = new GridDefinitions.GridDefinition();
			toggleRow.CYrC(new GridSizing.GridSize[] { GridSizing.GridSize.Star, GridSizing.GridSize.Fixed(46d, double.MinValue) });
			toggleRow.qYrN(new GridSizing.GridSize[] { GridSizing.GridSize.Fixed(hOX.TOf.Current.tqHZ() + 10d, double.MinValue) });

			// Build C's twin gives the toggle a tooltip, a hidden string no file of this build
			// uses, so it is left out here.
			QuaratiaRPHelper.RPComponents.Views.SettingsToggleBar toggleButton = new QuaratiaRPHelper.RPComponents.Views.SettingsToggleBar();
			toggleButton.PYL2(new NrVy.prKz(0d, 5d, 3d, 5d));

			expandToggle = toggleButton.SettingsButton;
			expandToggle.eYmH(new EventHandler<P57.H55>(OnExpandToggled));
			toggleRow.LYU6(new Qw3.kwG[] { new Qw3.kwG(), toggleButton });

			footerContainer = new sO9.UIBase(LayoutAlignment.Far, LayoutAlignment.Far, default(NrVy.prKz))
			{
				VerticalAlignment = LayoutAlignment.Fit,
				HorizontalAlignment = LayoutAlignment.Center,
				Padding = new NrVy.prKz(0d, 0d, 0d, 18d)
			};
			sideContent = new Qw3.kwG();
			toggleLayout.LYU6(new Qw3.kwG[] { toggleRow, new ow6.mwH(), W7zH(), footerContainer });
			AddDisposable(toggleLayout);
		}

		private void BuildNewConfigurationPanel()
		{
			newConfigurationPanel = new cwp.AwM(true, 0d, true, (IEnumerable<Qw3.kwG>)null)
			{
				Vertical = false
			};
			newConfigurationPanel.NYxC(10d);
			newConfigurationPanel.PYL2(new NrVy.prKz(15d, 5d, 0d, 5d));

			newConfigurationNameBox = new nCs.HCP();
			newConfigurationNameBox.eYL5(170d);
			newConfigurationNameBox.nqCh(DfF.nf1.i2JE(fraD.xraI.qESJ(146626)));
			newConfigurationNameBox.PYL2(new NrVy.prKz(0d, 0d, 10d, 0d));
			newConfigurationNameBox.uq8N(new EventHandler(OnNewConfigurationNameChanged));
			newConfigurationNameBox.kYKG(new EventHandler<P7V.y7K>(OnNewConfigurationNameKeyDown));

			qWs.DWP cancelLink = new qWs.DWP(DfF.nf1.i2JE(fraD.xraI.qESJ(68598)));
			cancelLink.eYmH(new EventHandler<P57.H55>(OnCancelNewConfigurationClick));

			createButton = new sWC.MWO
			{
				Text = DfF.nf1.i2JE(fraD.xraI.qESJ(20960)),
				CornerRadius = 2d
			};
			createButton.uYkm(true);
			createButton.LYL7(new xrnm.wrnp(60d, 16d));
			createButton.VYLW(false);
			createButton.eYmH(new EventHandler<P57.H55>(OnCreateConfigurationClick));

			newConfigurationPanel.LYU6(new Qw3.kwG[] { newConfigurationNameBox, cancelLink, createButton });
			AddDisposable(newConfigurationPanel);
		}

		protected void g7zQ(Qw3.kwG a)
		{
			footerContainer.Content = a;
		}

		private void OnPageChanged(object sender, EventArgs e)
		{
			TFES();
		}

		protected virtual void TFES()
		{
		}

		/// <summary>
		/// The toggle reads as checked while expanded, so a checked toggle now means collapse; the
		/// layout is then re-run.
		/// </summary>
		private void OnExpandToggled(object sender, P57.H55 e)
		{
			if (expandToggle.EYkM())
			{
				Collapse();
			}
			else
			{
				Expand(false);
			}
			WYUT(false, false);
		}

		/// <summary>
		/// Collapsing hides only the settings, leaving the toggle column visible; dialogs that cannot
		/// collapse ignore this.
		/// </summary>
		protected virtual void Collapse()
		{
			if (collapsible)
			{
				settingsLayout.Visible = false;
				D7NI().PopDialogSize();
				expandToggle.lYka(false);
			}
		}

		protected virtual void Expand(bool center = false)
		{
			if (!collapsible)
			{
				return;
			}
			// Computes 130 right of the window's left edge; with center set the window moves to that
			// minus 332, about half the 665 default width.
			double left = D7NI().Location.X + 130d;
			double top = D7NI().Location.Y;
			// Build C's twin pushes a stored expanded size but never stores one, so the 665 x 370
			// default is always used.
			D7NI().PushDialogSize(new global::Geometry.Size2D(665d, 370d), false);
			settingsLayout.Visible = true;
			expandToggle.lYka(true);
			if (center)
			{
				D7NI().Location = new global::Quaratia.Geometry.Vector2D(left - 332d, top);
			}
		}

		private void RefreshConfigurationList()
		{
			List<string> items = new List<string>();
			int selectedIndex = -1;
			// An explicitly chosen id wins over the document's prototype configuration id; Guid.Empty
			// means nothing has been chosen yet.
			Guid selectedId = selectedConfigurationId != Guid.Empty ? selectedConfigurationId : Client.MF3x().DocumentSettings.ValderoPrototypeConfigId;
			int defaultIndex = 0;
			int index = 0;
			foreach (Guid id in Client.bF35().Libraries)
			{
				var entry = Client.bF35().UnOh(id);
				if (entry.fnrt() != HFwA())
				{
					continue;
				}
				string name = entry.jnjj();
				if (id == Client.bF35().HiFidelityMasterId)
				{
					name = DfF.nf1.K2JI(fraD.xraI.qESJ(130688), new object[] { name });
					defaultIndex = index;
				}
				if (id == selectedId)
				{
					selectedIndex = index;
				}
				items.Add(name);
				// Maps the visible row to the configuration id; rows hold only configurations whose
				// type matches HFwA, so list index and raw id order differ.
				configurationIds[index] = id;
				index++;
			}

			if (h7z8())
			{
				// In team projects no "new" entry is added; -2 never matches a selector index, so the
				// "new" branch in the selection handler cannot fire.
				newItemIndex = -2;
			}
			else
			{
				items.Add(fraD.xraI.qESJ(129998));
				newItemIndex = items.Count - 1;
			}
			items.Add(fraD.xraI.qESJ(146678));
			manageItemIndex = items.Count - 1;
			configurationSelector.bYyf(items);
			// With no matching selected id, falls back to the default configuration's row, or row 0 if
			// the default is not of this type.
			configurationSelector.fYS0(selectedIndex == -1 ? defaultIndex : selectedIndex);
		}

		public bVb.TeamObjectPanel OFd5()
		{
			return headerPanel;
		}

		public void pFdQ(bVb.TeamObjectPanel a)
		{
			headerPanel = a;
			sO9.UIBase container = new sO9.UIBase(LayoutAlignment.Far, LayoutAlignment.Far, default(NrVy.prKz))
			{
				HorizontalAlignment = LayoutAlignment.Far,
				VerticalAlignment = LayoutAlignment.Center
			};
			container.PYL2(new NrVy.prKz(10d, 0d, 0d, 0d));
			// The container is sized to the header's first child so the selector row keeps its height.
			container.LYL7(a.FYQI().First().Size);
			container.Content = a;
			selectorRow.lYUx(container, true);
		}

		public Guid lFdR()
		{
			return Configuration.PackageId;
		}

		public JLV.oLK Configuration
		{
			get
			{
				return configuration;
			}
			// The outgoing configuration is saved before being replaced, so edits on the pages are not
			// lost when switching.
			set
			{
				if (configuration != null)
				{
					rFdS();
				}
				configuration = value;
				configuration.AgpP(Client.MF3x().RgKe());
				kFEV(value);
				// In team projects pages are editable only when the package status passes one of the
				// three checks, the same rule rFdS uses before saving.
				if (h7z8())
				{
					var status = Client.MF3x().Team.pqqo(configuration.PackageId);
					bool editable = status.JgZD() || status.MgZB() || status.PgZM();
					foreach (Qw3.kwG page in pageTabs.Pages)
					{
						page.VYLW(editable);
					}
				}
			}
		}

		protected virtual void kFEV(JLV.oLK a)
		{
		}

		private void OnConfigurationSelected(object sender, B5z.g5l e)
		{
			// The selector's own index changes re-raise this event; the flag drops those nested calls
			// so resetting the selection does not recurse.
			if (isSelecting)
			{
				return;
			}

			isSelecting = true;

			int index = configurationSelector.sYSN();

			// The "new" and "manage" entries are actions, not configurations, so the selector is put
			// back on the last real configuration after running them.
			if (index == newItemIndex)
			{
				configurationSelector.fYS0(lastSelectedIndex);
				ShowNewConfigurationPanel();
				isSelecting = false;
				return;
			}

			if (index == manageItemIndex)
			{
				configurationSelector.sYUa();
				if (new BTm.OTp(Client).J7Nn() == AxDialogResult.Cancel)
				{
					RefreshConfigurationList();
				}
				configurationSelector.fYS0(lastSelectedIndex);
				isSelecting = false;
				return;
			}

			Guid id = configurationIds[index];

			if (Configuration == null || Configuration.PackageId != id)
			{
				Configuration = yN4.LNE.pxS(Client, id);
			}

			lastSelectedIndex = index;
			isSelecting = false;

			bVb.TeamObjectPanel header = OFd5();
			if (header != null)
			{
				header.TWi();
			}
		}

		private void ShowNewConfigurationPanel()
		{
			pageTabs.VYLW(false);
			newConfigurationNameBox.Clear();
			selectorRow.VYUh(configurationSelector, newConfigurationPanel);
			selectorRow.WYUT(false, false);
			newConfigurationNameBox.Focus();
		}

		private void HideNewConfigurationPanel()
		{
			pageTabs.VYLW(true);
			selectorRow.VYUh(newConfigurationPanel, configurationSelector);
			selectorRow.WYUT(false, false);
		}

		private void OnNewConfigurationNameKeyDown(object sender, P7V.y7K e)
		{
			// Enter and Escape are marked handled so they do not reach the window.
			Quaratia.Constants.AxKeys key = e.sqFb();
			if (key == Quaratia.Constants.AxKeys.Enter)
			{
				CreateConfigurationFromInput();
				e.CqFz(true);
			}
			else if (key == Quaratia.Constants.AxKeys.Escape)
			{
				HideNewConfigurationPanel();
				e.CqFz(true);
			}
		}

		private void OnNewConfigurationNameChanged(object sender, EventArgs e)
		{
			// Create stays disabled until the name box passes the check on its text.
			createButton.VYLW(hUM.aUs.Y2qf(newConfigurationNameBox.Text));
		}

		private void OnCancelNewConfigurationClick(object sender, EventArgs e)
		{
			HideNewConfigurationPanel();
		}

		private void OnCreateConfigurationClick(object sender, EventArgs e)
		{
			CreateConfigurationFromInput();
		}

		private void CreateConfigurationFromInput()
		{
			HideNewConfigurationPanel();
			CreateConfiguration(newConfigurationNameBox.Text);
			// The new configuration sits just before the "new" entry after the refresh, so
			// newItemIndex - 1 selects it.
			configurationSelector.fYS0(newItemIndex - 1);
		}

		/// <summary>
		/// Order matters: the package is created, registered under the typed name, saved, then marked,
		/// before the client update and the list rebuild that must see it.
		/// </summary>
		private void CreateConfiguration(string name)
		{
			var created = yN4.LNE.Axy(HFwA(), Client.bF35());
			Guid packageId = created.PackageId;

			Client.bF35().YnO9(packageId, created.TypeName, name);
			Client.MF3x().Kghz(created, null);
			Client.bF35().AddPackage(packageId);

			Client.BF3d();

			RefreshConfigurationList();
		}

		protected bool h7z8()
		{
			return Client.MF3x().Team.NqnW();
		}

		public void uGrG(EventHandler a)
		{
			contentChanged.Add(a, true);
		}

		/// <summary>
		/// Replaces the side content in the toggle column's third row and notifies listeners registered
		/// through uGrG.
		/// </summary>
		protected virtual void aFE5(Qw3.kwG a)
		{
			if (W7zH() != null)
			{
				toggleLayout.RemoveControl(W7zH());
			}
			sideContent = a;
			// Row 2 is the stretching row reserved for side content in BuildToggleLayout.
			toggleLayout.InsertControl(2, W7zH(), true);
			contentChanged.Raise(this, EventArgs.Empty);
		}

		protected virtual void iFEQ(object a, EventArgs b)
		{
			D7NI().Ok();
		}

		protected void R7zz(hdO.ydF<string, Qw3.kwG> a)
		{
			pageTabs.fY9P(a.Keys);
			pageTabs.Pages = a.Values;
		}

		protected Qw3.kwG uGrj()
		{
			return pageTabs.fYmg();
		}

		/// <summary>
		/// Saves the configuration when the dialog closes, then takes the focus away.
		/// </summary>
		public virtual void FFEW(object sender, f5i.F5X e)
		{
			rFdS();
			OYUP();
		}

		public virtual bool nFdx()
		{
			return readOnly;
		}

		public virtual void yFdV(bool a)
		{
			if (readOnly == a)
			{
				return;
			}
			readOnly = a;
			foreach (Qw3.kwG page in pageTabs.Pages)
			{
				page.VYLW(!readOnly);
			}
		}

		/// <summary>
		/// In team projects a configuration whose status passes none of the checks is not written back;
		/// outside team projects it is always saved.
		/// </summary>
		public void rFdS()
		{
			if (h7z8())
			{
				var status = Client.MF3x().Team.pqqo(Configuration.PackageId);
				if (!status.JgZD() && !status.MgZB() && !status.PgZM())
				{
					return;
				}
			}
			Client.MF3x().Kghz(Configuration, null);
			Client.BF3d();
		}

		public override void Dispose()
		{
			D7NI().s7CO(new EventHandler<f5i.F5X>(FFEW));
			base.Dispose();
		}
	}
}
