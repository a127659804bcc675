/*
 * Abstract dialog content that lets the user pick, create and manage saved configurations of one
 * kind (the kind string comes from OC44) and edit the chosen one on tabbed pages. It has a
 * collapsible mode, with a toggle column and an expandable settings column, and a fixed-width
 * mode. The constructor builds the grids and fills the selector from the client's document
 * folders. It also hooks ECsi to an event on qhp5(), which Dispose unhooks. Picking a selector row
 * either opens inline name entry, opens a manager dialog, or loads a configuration into the
 * Configuration property. That setter first hands the previous configuration to bCR5, which
 * re-imports it into the client. configurationIds ties selector rows to package ids, and
 * newItemIndex and manageItemIndex mark the trailing command rows.
 */
using System;
using System.Collections.Generic;
using Quaratia.Platform;
using H4h;
using uUy = global::MelsaVan.StringExtensions;
using SxQx = global::Quaratia.RectD;
using tvx;

namespace JZb;

public abstract class cZR : k4c, rQu.ILayoutNode
{
	public static readonly global::Quaratia.SizeD YMwF = new global::Quaratia.SizeD(250d, 180d);

	private readonly double panelWidth;
	private readonly bool collapsible;
	/// <summary>
	/// Maps selector row index to configuration package id. Only configuration rows get entries;
	/// the new-item and manage rows are found through their marker indices instead.
	/// </summary>
	private readonly sPO.LPv<int, Guid> configurationIds;
	private readonly rVz.qVm contentChanged;

	private Ppf.opO client;
	private global::MelsaVan.Models.Grid.GridTrackSizeList rootLayout;
	private global::MelsaVan.Models.Grid.GridTrackSizeList toggleLayout;
	private Tto.JnPProvider footerContainer;
	private GnV.JnP sideContent;
	private global::MelsaVan.Models.Grid.GridTrackSizeList toggleRow;
	private global::MelsaVan.Models.Grid.GridTrackSizeList settingsLayout;
	private global::MelsaVan.Models.Grid.GridTrackSizeList selectorRow;
	private VnM.jni newConfigurationPanel;
	private P0y.H0b newConfigurationNameBox;
	private Eff.wfO createButton;
	private Qf6.QfZ configurationSelector;
	private Eff.wfO expandToggle;
	private inW.lnD pageTabs;
	private global::Quaratia.SizeD expandedSize;
	private int newItemIndex;
	private int manageItemIndex;
	private Guid selectedConfigurationId;
	private sQ7.KQQ headerPanel;
	private Icq.SpecSettings configuration;
	/// <summary>
	/// Re-entry guard for OnConfigurationSelected. That handler changes the selection itself
	/// through Fsku, and without this flag those changes would be handled as fresh user picks.
	/// </summary>
	private bool isSelecting;
	private int lastSelectedIndex;
	private bool readOnly;

	/// <summary>
	/// Fields are assigned before BuildLayout because the build reads collapsible and panelWidth
	/// and ends in RefreshConfigurationList, which uses client, configurationIds and
	/// selectedConfigurationId. The abstract ACsF also runs inside BuildLayout, so a derived
	/// override executes before the derived constructor body.
	/// </summary>
	protected cZR(Ppf.opO a, Guid b, bool c, double d)
	{
		VxDz.txDm.oWct5B();
		configurationIds = new sPO.LPv<int, Guid>();
		contentChanged = new rVz.qVm();
		client = a;
		selectedConfigurationId = b;
		collapsible = c;
		panelWidth = d;
		BuildLayout();
		qhp5().VhA8(new EventHandler<h2J.VariableEventArgs>(ECsi));
	}

	protected abstract void ACsF();

	protected abstract string OC44();

	public abstract void ACRS();

	public override string TypeName
	{
		get
		{
			// In team mode (uMwZ true) a localized suffix is appended to the base type name.
			return base.TypeName + (uMwZ() ? wxDc.FxDB.bJku(146888) : "");
		}
	}

	public Ppf.opO Client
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

	protected GnV.JnP SMwg()
	{
		return sideContent;
	}

	private void SetSideContent(GnV.JnP content)
	{
		sideContent = content;
	}

	/// <summary>
	/// Swaps out the first cell of toggleRow, which is the empty placeholder control added when the
	/// toggle layout is built.
	/// </summary>
	public void JMw3(GnV.JnP content)
	{
		GnV.JnP current = toggleRow.GetControl(0);
		toggleRow.ReplaceControl(current, content);
	}

	private void BuildLayout()
	{
		// The list handed to Oshq here gets three tracks in collapsible mode: Fit for the toggle
		// column, a fixed 1-unit track for the vertical spacer, and a proportional one for
		// settings. These match the three controls added below. Otherwise there is a single Fit
		// track holding only settingsLayout.
		List<global::MelsaVan.Models.Grid.GridTrackSize> rootRows = new List<global::MelsaVan.Models.Grid.GridTrackSize> { global::MelsaVan.Models.Grid.GridTrackSize.Fit };
		if (collapsible)
		{
			rootRows.AddRange(new global::MelsaVan.Models.Grid.GridTrackSize[] { global::MelsaVan.Models.Grid.GridTrackSize.Fixed(1d, double.MinValue), global::MelsaVan.Models.Grid.GridTrackSize.OneProportion });
		}
		rootLayout = new global::MelsaVan.Models.Grid.GridTrackSizeList();
		rootLayout.nshJ(new global::MelsaVan.Models.Grid.GridTrackSize[] { global::MelsaVan.Models.Grid.GridTrackSize.OneProportion });
		rootLayout.Oshq(rootRows);

		List<global::MelsaVan.Models.Grid.GridTrackSize> settingsRows = new List<global::MelsaVan.Models.Grid.GridTrackSize> { global::MelsaVan.Models.Grid.GridTrackSize.Fit, global::MelsaVan.Models.Grid.GridTrackSize.OneProportion };
		// Without collapsing, the settings grid gets a third Fit track, filled by the zero-size
		// zn1 added in the else branch below.
		if (!collapsible)
		{
			settingsRows.Add(global::MelsaVan.Models.Grid.GridTrackSize.Fit);
		}

		// The toggle layout must exist before the settings layout, because BuildSettingsLayout
		// calls the derived ACsF hook. The protected helpers available to it, aCsa and GMws, use
		// toggleLayout and footerContainer.
		BuildNewConfigurationPanel();
		BuildToggleLayout();
		BuildSettingsLayout(settingsRows);

		if (collapsible)
		{
			VnI.zn1 spacer = new VnI.zn1();
			spacer.Vertical = true;
			rootLayout.AddControls(new GnV.JnP[] { toggleLayout, spacer });
		}
		else
		{
			settingsLayout.AddControl(new VnI.zn1(new SxQx(0d, 0d)), true);
		}
		rootLayout.AddControl(settingsLayout, true);
		Content = rootLayout;
	}

	private void BuildSettingsLayout(List<global::MelsaVan.Models.Grid.GridTrackSize> rows)
	{
		settingsLayout = new global::MelsaVan.Models.Grid.GridTrackSizeList();
		// Collapsible settings take the remaining proportional width; the fixed mode uses the
		// panelWidth passed to the constructor.
		settingsLayout.Oshq(new global::MelsaVan.Models.Grid.GridTrackSize[] { collapsible ? global::MelsaVan.Models.Grid.GridTrackSize.OneProportion : global::MelsaVan.Models.Grid.GridTrackSize.Fixed(panelWidth, double.MinValue) });
		settingsLayout.nshJ(rows);

		configurationSelector = new Qf6.QfZ();
		configurationSelector.zskA(false);
		configurationSelector.MinimumWidth = 150d;
		configurationSelector.Cs1s(true);
		configurationSelector.Mskh(ControlContext.PublishDialog);
		configurationSelector.ksk8(ControlSize.RegularDoubleTall);
		configurationSelector.Fsku(0);
		configurationSelector.Margin = new SxQx(5d, 5d, 0d, 5d);
		configurationSelector.Trimming = AxStringTrimming.EllipsisCharacter;
		configurationSelector.Bs1I(new EventHandler<evs>(OnConfigurationSelected));

		selectorRow = new global::MelsaVan.Models.Grid.GridTrackSizeList();
		// Row height is the asset value from bvNL() plus 10, the same height used for toggleRow.
		selectorRow.nshJ(new global::MelsaVan.Models.Grid.GridTrackSize[] { global::MelsaVan.Models.Grid.GridTrackSize.Fixed(AppRuntime.AppHost.Assets.bvNL() + 10d, double.MinValue) });
		selectorRow.Oshq(new global::MelsaVan.Models.Grid.GridTrackSize[] { global::MelsaVan.Models.Grid.GridTrackSize.Fit, global::MelsaVan.Models.Grid.GridTrackSize.OneProportion });
		selectorRow.AddControl(configurationSelector, true);
		settingsLayout.AddControl(selectorRow, true);

		pageTabs = new inW.lnD(double.MinValue, true, LayoutAlignment.Near);
		pageTabs.ksbr(new EventHandler(OnPageChanged));
		// pageTabs exists before ACsF so uMwb can fill it. RefreshConfigurationList runs after,
		// because it sets the selection and can lead to the Configuration setter, which walks
		// pageTabs.Pages.
		ACsF();
		RefreshConfigurationList();
		settingsLayout.AddControl(pageTabs, true);
		csDE(settingsLayout);
	}

	private void BuildToggleLayout()
	{
		toggleLayout = new global::MelsaVan.Models.Grid.GridTrackSizeList();
		toggleLayout.MinimumWidth = 260d;
		toggleLayout.MinimumHeight = 370d;
		toggleLayout.Oshq(new global::MelsaVan.Models.Grid.GridTrackSize[] { global::MelsaVan.Models.Grid.GridTrackSize.Fixed(260d, double.MinValue) });
		// The four tracks hold, in order, toggleRow, a zn1, the side content and the footer. The
		// side content sits at index 2, the proportional track, which is where aCsa re-inserts
		// replacements.
		toggleLayout.nshJ(new global::MelsaVan.Models.Grid.GridTrackSize[] { global::MelsaVan.Models.Grid.GridTrackSize.Fit, global::MelsaVan.Models.Grid.GridTrackSize.Fit, global::MelsaVan.Models.Grid.GridTrackSize.OneProportion, global::MelsaVan.Models.Grid.GridTrackSize.Fit });

		toggleRow = new global::MelsaVan.Models.Grid.GridTrackSizeList();
		toggleRow.Oshq(new global::MelsaVan.Models.Grid.GridTrackSize[] { global::MelsaVan.Models.Grid.GridTrackSize.OneProportion, global::MelsaVan.Models.Grid.GridTrackSize.Fixed(46d, double.MinValue) });
		toggleRow.nshJ(new global::MelsaVan.Models.Grid.GridTrackSize[] { global::MelsaVan.Models.Grid.GridTrackSize.Fixed(AppRuntime.AppHost.Assets.bvNL() + 10d, double.MinValue) });

		cf9.OfE toggleButton = new cf9.OfE
		{
			ToolTip = hVv.VV2.DT1g(wxDc.FxDB.bJku(146912))
		};
		toggleButton.Margin = new SxQx(0d, 5d, 3d, 5d);

		expandToggle = toggleButton.HsQJ();
		expandToggle.osDP(new EventHandler<C20.a2t>(OnExpandToggled));
		toggleRow.AddControls(new GnV.JnP[] { new GnV.JnP(), toggleButton });

		footerContainer = new Tto.JnPProvider(LayoutAlignment.Far, LayoutAlignment.Far, default(SxQx))
		{
			VerticalAlignment = LayoutAlignment.Fit,
			HorizontalAlignment = LayoutAlignment.Center,
			Padding = new SxQx(0.0, 0.0, 0.0, 18.0)
		};
		SetSideContent(new GnV.JnP());
		toggleLayout.AddControls(new GnV.JnP[] { toggleRow, new VnI.zn1(), SMwg(), footerContainer });
		csDE(toggleLayout);
	}

	private void BuildNewConfigurationPanel()
	{
		newConfigurationPanel = new VnM.jni(true, 0d, true, (IEnumerable<GnV.JnP>)null)
		{
			Vertical = false
		};
		newConfigurationPanel.zsCZ(10d);
		newConfigurationPanel.Margin = new SxQx(15d, 5d, 0d, 5d);

		newConfigurationNameBox = new P0y.H0b();
		newConfigurationNameBox.MinimumWidth = 170d;
		newConfigurationNameBox.tvjr(hVv.VV2.DT1g(wxDc.FxDB.bJku(146976)));
		newConfigurationNameBox.Margin = new SxQx(0d, 0d, 10d, 0d);
		newConfigurationNameBox.qvzJ(new EventHandler(OnNewConfigurationNameChanged));
		newConfigurationNameBox.KeyStroke += new EventHandler<Cvq.gv7>(OnNewConfigurationNameKeyDown);

		nfy.Dfb cancelLink = new nfy.Dfb(hVv.VV2.DT1g(wxDc.FxDB.bJku(68986)));
		cancelLink.osDP(new EventHandler<C20.a2t>(OnCancelNewConfigurationClick));

		createButton = new Eff.wfO
		{
			Text = hVv.VV2.DT1g(wxDc.FxDB.bJku(20960)),
			CornerRadius = 2d
		};
		createButton.esGr(true);
		createButton.MinimumSize = new global::Quaratia.SizeD(60d, 16d);
		// Starts inactive; OnNewConfigurationNameChanged enables it only while the name box has
		// text.
		createButton.SetActive(false);
		createButton.osDP(new EventHandler<C20.a2t>(OnCreateConfigurationClick));

		newConfigurationPanel.AddControls(new GnV.JnP[] { newConfigurationNameBox, cancelLink, createButton });
		csDE(newConfigurationPanel);
	}

	protected void GMws(GnV.JnP a)
	{
		footerContainer.Content = a;
	}

	private void OnPageChanged(object sender, EventArgs e)
	{
		ICs5();
	}

	protected virtual void ICs5()
	{
	}

	private void OnExpandToggled(object sender, C20.a2t e)
	{
		// When VsE0 reads true the panel collapses, and Collapse sets KsEv(false); otherwise
		// Expand sets KsEv(true).
		if (expandToggle.VsE0())
		{
			Collapse();
		}
		else
		{
			Expand(false);
		}
		Invalidate(false, false);
	}

	/// <summary>
	/// Has effect only in collapsible mode. PopDialogSize undoes the PushDialogSize done by Expand,
	/// so the two calls should stay paired.
	/// </summary>
	protected virtual void Collapse()
	{
		if (collapsible)
		{
			settingsLayout.Visible = false;
			qhp5().PopDialogSize();
			expandToggle.KsEv(false);
		}
	}

	protected virtual void Expand(bool center = false)
	{
		if (!collapsible)
		{
			return;
		}
		// Centering arithmetic: with location X = 500, left = 630 and the new X is 630 − 332 =
		// 298, so the window shifts 202 units left. Top is kept unchanged.
		global::Geometry.Vector2D location = qhp5().Location;
		double left = location.X + 130d;
		location = qhp5().Location;
		double top = location.Y;
		// Without a stored expandedSize the dialog grows to 665 × 370.
		qhp5().PushDialogSize(expandedSize.IsEmpty() ? new global::Quaratia.SizeD(665d, 370d) : expandedSize, false);
		settingsLayout.Visible = true;
		expandToggle.KsEv(true);
		if (center)
		{
			qhp5().Location = new global::Geometry.Vector2D(left - 332d, top);
		}
	}

	public Guid oMwK()
	{
		return selectedConfigurationId;
	}

	/// <summary>
	/// Rebuilds the selector so the row for the new id becomes selected.
	/// </summary>
	public void QMwQ(Guid A_0)
	{
		selectedConfigurationId = A_0;

		RefreshConfigurationList();
	}

	private void RefreshConfigurationList()
	{
		List<string> items = new List<string>();
		int selectedIndex = -1;
		// An empty stored id falls back to the document settings' prototype configuration id.
		Guid selectedId = oMwK() != Guid.Empty ? oMwK() : Client.PCAU().DocumentSettings.ValderoPrototypeConfigId;
		int defaultIndex = 0;
		int index = 0;
		foreach (Guid id in Client.rCA5().DocumentFolderIds)
		{
			vzf.wzO entry = Client.rCA5().Wm04(id);
			// Entries of other kinds are skipped, so row indices count only matching folders.
			if (entry.gmh8() != OC44())
			{
				continue;
			}
			string name = entry.rmhH();
			// The library source package gets a formatted display name and becomes the fallback
			// selection.
			if (id == Client.rCA5().LibrarySourcePackageId)
			{
				name = hVv.VV2.IT1i(wxDc.FxDB.bJku(131038), new object[] { name });
				defaultIndex = index;
			}
			if (id == selectedId)
			{
				selectedIndex = index;
			}
			items.Add(name);
			configurationIds[index] = id;
			index++;
		}

		// In team mode no new-item row is added. The marker -2 then matches no selector index,
		// since indices are at least -1.
		if (Client.PCAU().Team.FvBh())
		{
			newItemIndex = -2;
		}
		else
		{
			items.Add(wxDc.FxDB.bJku(130348));
			// Both marker indices come from Wgh.zgc.GT4L over the list right after their row is
			// appended.
			newItemIndex = Wgh.zgc.GT4L(items);
		}
		items.Add(wxDc.FxDB.bJku(147028));
		manageItemIndex = Wgh.zgc.GT4L(items);
		configurationSelector.Ms3A(items);
		// If no row matched the selected id, selectedIndex stays -1 and the default row is chosen.
		// That is the library source row if present, else row 0.
		configurationSelector.Fsku(selectedIndex == -1 ? defaultIndex : selectedIndex);
	}

	public sQ7.KQQ tCRa()
	{
		return headerPanel;
	}

	public void YCRY(sQ7.KQQ a)
	{
		headerPanel = a;
		Tto.JnPProvider container = new Tto.JnPProvider(LayoutAlignment.Far, LayoutAlignment.Far, default(SxQx))
		{
			HorizontalAlignment = LayoutAlignment.Far,
			VerticalAlignment = LayoutAlignment.Center
		};
		container.Margin = new SxQx(10d, 0d, 0d, 0d);
		// The container's minimum size is copied from the first control returned by a.rs7e().
		container.MinimumSize = Wgh.zgc.First<GnV.JnP>(a.rs7e()).Size;
		container.Content = a;
		selectorRow.AddControl(container, true);
	}

	public Guid ConfigId => BCRU();

	public Guid BCRU()
	{
		return Configuration.PackageId;
	}

	public Icq.SpecSettings Configuration
	{
		get
		{
			return configuration;
		}
		set
		{
			// The previous configuration goes through bCR5 before it is replaced. The new value
			// must be non-null, because T0Yt is called on it at once.
			if (configuration != null)
			{
				bCR5();
			}
			configuration = value;
			configuration.T0Yt(Client.PCAU().f09C());
			uCsc(value);
			// In team mode, pages are editable only when the item is new, checked out or
			// unsafe/conflicted.
			if (uMwZ())
			{
				Quaratia.Platform.TeamStatus.TeamItemStatus status = Client.PCAU().Team.BvsA(configuration.PackageId);
				bool num = status.IsNew || status.IsCheckedOut || status.IsUnsafeOrConflicted;
				foreach (GnV.JnP page in pageTabs.Pages)
				{
					page.SetActive(num);
				}
			}
		}
	}

	protected virtual void uCsc(Icq.SpecSettings a)
	{
	}

	private void OnConfigurationSelected(object A_0, evs A_1)
	{
		if (isSelecting)
		{
			return;
		}

		isSelecting = true;

		int index = configurationSelector.sskJ();

		// The new-item row is a command, not a choice: the selection snaps back to the last real
		// row before the name entry appears.
		if (index == newItemIndex)
		{
			configurationSelector.Fsku(lastSelectedIndex);
			ShowNewConfigurationPanel();
			isSelecting = false;
			return;
		}

		// After the manager dialog, the list is rebuilt only when the dialog returns Cancel; the
		// previous row is then reselected either way.
		if (index == manageItemIndex)
		{
			configurationSelector.BsPj();
			if (new Quaratia.ProjectManagerViewer.SpecManager.SpecView(Client).Khp2() == AxDialogResult.Cancel)
			{
				RefreshConfigurationList();
			}
			configurationSelector.Fsku(lastSelectedIndex);
			isSelecting = false;
			return;
		}

		Guid id = configurationIds[index];

		// Reselecting the row already loaded does not reload it, which avoids an extra bCR5 round
		// trip in the setter.
		if (Configuration == null || Configuration.PackageId != id)
		{
			Configuration = DHZ.nH4.Ilg(Client, id);
		}

		lastSelectedIndex = index;
		isSelecting = false;

		sQ7.KQQ header = tCRa();
		if (header != null)
		{
			header.w2l();
		}
	}

	/// <summary>
	/// The name-entry panel takes the selector's grid cell while the tabs are disabled.
	/// HideNewConfigurationPanel reverses both steps.
	/// </summary>
	private void ShowNewConfigurationPanel()
	{
		pageTabs.SetActive(false);
		newConfigurationNameBox.Clear();
		selectorRow.ReplaceControl(configurationSelector, newConfigurationPanel);
		selectorRow.Invalidate(false, false);
		newConfigurationNameBox.Focus();
	}

	private void HideNewConfigurationPanel()
	{
		pageTabs.SetActive(true);
		selectorRow.ReplaceControl(newConfigurationPanel, configurationSelector);
		selectorRow.Invalidate(false, false);
	}

	/// <summary>
	/// Enter creates from the current text and Escape cancels. Both pass true to RvPa on the key
	/// event.
	/// </summary>
	private void OnNewConfigurationNameKeyDown(object sender, Cvq.gv7 e)
	{
		Quaratia.Constants.AxKeys key = e.ivPu();
		if (key == Quaratia.Constants.AxKeys.Enter)
		{
			CreateConfigurationFromInput();
			e.RvPa(true);
		}
		else if (key == Quaratia.Constants.AxKeys.Escape)
		{
			HideNewConfigurationPanel();
			e.RvPa(true);
		}
	}

	private void OnNewConfigurationNameChanged(object sender, EventArgs e)
	{
		createButton.SetActive(uUy.IsNotEmpty(newConfigurationNameBox.Text));
	}

	private void OnCancelNewConfigurationClick(object sender, EventArgs e)
	{
		HideNewConfigurationPanel();
	}

	private void OnCreateConfigurationClick(object sender, EventArgs e)
	{
		CreateConfigurationFromInput();
	}

	/// <summary>
	/// The panel is hidden first, then the configuration is created. CreateConfiguration rebuilds
	/// the list, moving the new-item marker down one row. newItemIndex − 1 is then the row just
	/// before the marker in the rebuilt list.
	/// </summary>
	private void CreateConfigurationFromInput()
	{
		HideNewConfigurationPanel();
		CreateConfiguration(newConfigurationNameBox.Text);
		configurationSelector.Fsku(newItemIndex - 1);
	}

	/// <summary>
	/// Creates a settings object of this panel's kind, registers it under the typed name, and
	/// imports it into the client. It then adds its folder, calls UCAX and refreshes the selector
	/// so the new entry gets a row.
	/// </summary>
	private void CreateConfiguration(string A_0)
	{
		Icq.SpecSettings created = DHZ.nH4.Plk(OC44(), Client.rCA5());
		Guid packageId = created.PackageId;

		Client.rCA5().Am0W(packageId, created.TypeName, A_0);
		Client.PCAU().ImportPackage(created, null);
		Client.rCA5().AddDocumentFolder(packageId);

		Client.UCAX();

		RefreshConfigurationList();
	}

	/// <summary>
	/// Team-mode flag; the same call decides whether the new-item row exists and whether pages
	/// follow team status.
	/// </summary>
	protected bool uMwZ()
	{
		return Client.PCAU().Team.FvBh();
	}

	/// <summary>
	/// Handlers registered here are raised by aCsa whenever the side content is replaced.
	/// </summary>
	public void tMw8(EventHandler A_0)
	{
		contentChanged.Add(A_0, true);
	}

	public void yMwd(EventHandler A_0)
	{
		contentChanged.Remove(A_0);
	}

	/// <summary>
	/// Removes the current side content, stores the new one and inserts it at index 2 of
	/// toggleLayout, the proportional track. It then notifies contentChanged subscribers.
	/// </summary>
	protected virtual void aCsa(GnV.JnP a)
	{
		if (SMwg() != null)
		{
			toggleLayout.cC2p(SMwg());
		}
		SetSideContent(a);
		toggleLayout.InsertControl(2, SMwg(), true);
		contentChanged.Raise(this, EventArgs.Empty);
	}

	protected virtual void ACsY(object a, EventArgs b)
	{
		qhp5().Accept();
	}

	/// <summary>
	/// Keys become the tab titles and values the pages, both taken from the same map.
	/// </summary>
	protected void uMwb(sPO.LPv<string, GnV.JnP> a)
	{
		pageTabs.asbR(a.Keys);
		pageTabs.Pages = a.Values;
	}

	protected GnV.JnP LMw7()
	{
		return pageTabs.jsbF();
	}

	/// <summary>
	/// Hooked to qhp5() in the constructor: the current configuration goes through bCR5, then Blur
	/// is called.
	/// </summary>
	public virtual void ECsi(object A_0, h2J.VariableEventArgs A_1)
	{
		bCR5();
		Blur();
	}

	public virtual bool QCRF()
	{
		return readOnly;
	}

	/// <summary>
	/// Setting the same value is a no-op; otherwise every page is made active exactly when readOnly
	/// is false.
	/// </summary>
	public virtual void yCRc(bool A_0)
	{
		if (readOnly == A_0)
		{
			return;
		}
		readOnly = A_0;
		foreach (GnV.JnP page in pageTabs.Pages)
		{
			page.SetActive(!readOnly);
		}
	}

	/// <summary>
	/// In team mode an item that is not new, checked out or unsafe/conflicted is left alone.
	/// Otherwise the configuration is imported into the client and UCAX runs. Configuration must
	/// already be set.
	/// </summary>
	public void bCR5()
	{
		if (uMwZ())
		{
			Quaratia.Platform.TeamStatus.TeamItemStatus status = Client.PCAU().Team.BvsA(Configuration.PackageId);
			if (!status.IsNew && !status.IsCheckedOut && !status.IsUnsafeOrConflicted)
			{
				return;
			}
		}
		Client.PCAU().ImportPackage(Configuration, null);
		Client.UCAX();
	}

	/// <summary>
	/// Removes the ECsi handler added in the constructor before base disposal.
	/// </summary>
	public override void Dispose()
	{
		qhp5().vhAd(new EventHandler<h2J.VariableEventArgs>(ECsi));
		base.Dispose();
	}

	// The layout-node interface (rQu.ILayoutNode) under its declared names, joined to this
	// class's own members.
	Guid rQu.ILayoutNode.GetId() => BCRU();
	void rQu.ILayoutNode.Initialize() => ACRS();
	void rQu.ILayoutNode.Invalidate() => bCR5();
	bool rQu.ILayoutNode.GetIsDirty() => QCRF();
	void rQu.ILayoutNode.SetIsDirty(bool isDirty) => yCRc(isDirty);
	sQ7.KQQ rQu.ILayoutNode.GetProperties() => tCRa();
	void rQu.ILayoutNode.SetProperties(sQ7.KQQ properties) => YCRY(properties);
}
