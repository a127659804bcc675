/*
 * An abstract panel lets the user pick one of the client's configurations from a drop-down, create
 * a new one inline, or open a manage dialog, and shows subclass-supplied tab pages for the chosen
 * configuration. The layout is built from nested grids: a side panel with a header, swappable
 * content and a bottom host, plus a main grid holding the selector row and the tabs. Drop-down
 * positions map to package ids through configIdsByIndex, with pseudo-entries for create and manage
 * appended after the real configurations. Choosing an entry assigns Configuration, which first
 * saves the previous configuration through RLXC. Subclasses supply the pages through JLlP and the
 * configuration type filter through HLK7.
 */
namespace CNFY
{
    using System;
    using System.Collections.Generic;
    using Quaratia.Constants;
    using Quaratia.Platform;
    using B148;
    using b14t;
    using BAW8;
    using CNUY;
    using eVaz;
    using hOM0;
    using hOq9;
    using iU02;
    using KUQl;
    using l1FS;
    using Size2D = global::Geometry.Size2D;
    using mlw;
    using O155;
    using oOIL;
    using pIyO;
    using rVnT;
    using S18i;
    using vUEa;
    using VVJB;
    using WUWq;
    using dAPE = global::Quaratia.Geometry.Vector2D;
    using XOFN;

	public abstract class vNFB : lNUB, pl4.pl5
	{

		/// <summary>
		/// Set to 250 by 180 in the static constructor.
		/// </summary>
		public static readonly Size2D PNsr;

		/// <summary>
		/// Fixed width of the main grid's single column when the layout is not collapsible.
		/// </summary>
		private readonly double panelLength;

		private aVnH client;
		/// <summary>
		/// Chooses the layout: collapsible puts side panel, splitter and main grid side by side and
		/// lets the toggle hide the main grid; otherwise the main grid stands alone with an extra
		/// bottom row.
		/// </summary>
		private readonly bool collapsible;

		private GridDefinition rootGrid;
		private GridDefinition sidePanel;
		private oUEl contentHost;
		private YOFg currentContent;
		private GridDefinition headerGrid;
		private GridDefinition mainGrid;
		private GridDefinition selectorGrid;
		private wOMe newConfigPanel;
		private PUQK nameTextBox;
		private zOIq createButton;
		private Quaratia.Components.ComboBox configDropDown;
		private zOIq expandToggle;
		private YOqs pageTabs;
		private Size2D expandedSize;

		/// <summary>
		/// Filled by ReloadConfigurations; the create and manage entries get no mapping.
		/// </summary>
		private readonly cVJj<int, Guid> configIdsByIndex = new cVJj<int, Guid>();

		/// <summary>
		/// Set to -2 when the create entry is omitted, so it matches no list position.
		/// </summary>
		private int createItemIndex;
		private int manageItemIndex;
		private Guid selectedConfigId = Guid.Empty;
		private OlE accessory;
		private R1FZ configuration;
		/// <summary>
		/// Reentry guard, because the selection handler itself changes the selection through MOrh.
		/// </summary>
		private bool isHandlingSelection;
		/// <summary>
		/// Restored when the create or manage entry is picked, so the drop-down falls back to a
		/// real configuration.
		/// </summary>
		private int lastSelectedIndex;
		/// <summary>
		/// Subscribers added by aNF2 are raised each time qLl4 swaps the side content.
		/// </summary>
		private readonly SimpleWeakEvent contentChangedHandlers = new SimpleWeakEvent();
		private bool pagesDisabled;

		private static vNFB sharedInstance;


		protected abstract void JLlP();

		protected abstract string HLK7();

		public abstract void tLXD();

		public override string TypeName
		{
			get
			{
				// A suffix is appended only when wNF6 is true.
				return base.TypeName + (wNF6() ? lLQ0.ELQe.ULf1(144948) : "");
			}
		}

		public aVnH Client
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


		protected YOFg ENFZ()
		{
			return currentContent;
		}

		private void SetCurrentContent(YOFg content)
		{
			currentContent = content;
		}

		public void sNFK(YOFg a)
		{
			// Replaces the header's first child, which BuildSidePanel creates as an empty
			// placeholder.
			YOFg existing = headerGrid.mOFa(0);
			headerGrid.nOF7(existing, a);
		}


		/// <summary>
		/// Collapsible gives columns [VUWy, 1-unit splitter, PUWI] and main rows [VUWy, PUWI];
		/// otherwise one column and rows [VUWy, PUWI, VUWy], and the side panel is never placed in
		/// rootGrid.
		/// </summary>
		private void BuildLayout()
		{
			List<GridSize> columns = new List<GridSize>
			{
				GridSize.VUWy
			};
			if (collapsible)
			{
				columns.AddRange(new GridSize[]
				{
					GridSize.Fixed(1.0, double.MinValue),
					GridSize.PUWI
				});
			}
			GridDefinition grid = new GridDefinition();
			grid.bUWD(new GridSize[]
			{
				GridSize.PUWI
			});
			grid.iUWR(columns);
			rootGrid = grid;
			List<GridSize> rows = new List<GridSize>
			{
				GridSize.VUWy,
				GridSize.PUWI
			};
			if (!collapsible)
			{
				rows.Add(GridSize.VUWy);
			}
			BuildNewConfigPanel();
			BuildSidePanel();
			BuildMainGrid(rows);
			if (collapsible)
			{
				oOL0.rOLe splitter = new oOL0.rOLe
				{
					Vertical = true
				};
				rootGrid.WOFX(new YOFg[]
				{
					sidePanel,
					splitter
				});
			}
			else
			{
				// The zero-size separator is added after the selector and tabs, so it takes the
				// extra third row.
				mainGrid.vOFS(new oOL0.rOLe(new BoundingBox(0.0, 0.0)), true);
			}
			rootGrid.vOFS(mainGrid, true);
			Content = rootGrid;
		}

		private void BuildMainGrid(List<GridSize> rows)
		{
			GridDefinition grid = new GridDefinition();
			grid.iUWR(new GridSize[]
			{
				collapsible ? GridSize.PUWI : GridSize.Fixed(panelLength, double.MinValue)
			});
			grid.bUWD(rows);
			mainGrid = grid;
			Quaratia.Components.ComboBox dropDown = new Quaratia.Components.ComboBox();
			dropDown.IsEditable = false;
			dropDown.RO9Q(150.0);
			dropDown.AutoSizeDropDownWidth = true;
			dropDown.OOrb(Quaratia.Platform.ControlContext.PublishDialog);
			dropDown.DOr8(Quaratia.Platform.ControlSize.RegularDoubleTall);
			dropDown.MOrh(0);
			dropDown.KO99(new BoundingBox(5.0, 5.0, 0.0, 5.0));
			dropDown.Trimming = AxStringTrimming.EllipsisCharacter;
			configDropDown = dropDown;
			configDropDown.nON7(new EventHandler<r144>(OnConfigSelectionChanged));
			grid = new GridDefinition();
			// Selector row height is QUY2() plus 10.
			grid.bUWD(new GridSize[]
			{
				GridSize.Fixed(B12G.C123.v128().QUY2() + 10.0, double.MinValue)
			});
			grid.iUWR(new GridSize[]
			{
				GridSize.VUWy,
				GridSize.PUWI
			});
			selectorGrid = grid;
			selectorGrid.vOFS(configDropDown, true);
			mainGrid.vOFS(selectorGrid, true);
			// The tabs exist before JLlP and ReloadConfigurations, because a selection change can
			// reach the Configuration setter, which iterates pageTabs.Pages.
			pageTabs = new YOqs(double.MinValue, true, LayoutAlignment.Near);
			pageTabs.fOL3(new EventHandler(OnPageChanged));
			JLlP();
			ReloadConfigurations();
			mainGrid.vOFS(pageTabs, true);
			pOFV(mainGrid);
		}

		private void BuildSidePanel()
		{
			GridDefinition grid = new GridDefinition();
			grid.RO9Q(260.0);
			grid.EO9n(370.0);
			grid.iUWR(new GridSize[]
			{
				GridSize.Fixed(260.0, double.MinValue)
			});
			// Rows hold header, separator, current content and contentHost; the content row is
			// index 2, which qLl4 relies on.
			grid.bUWD(new GridSize[]
			{
				GridSize.VUWy,
				GridSize.VUWy,
				GridSize.PUWI,
				GridSize.VUWy
			});
			sidePanel = grid;
			grid = new GridDefinition();
			grid.iUWR(new GridSize[]
			{
				GridSize.PUWI,
				GridSize.VUWy
			});
			grid.bUWD(new GridSize[]
			{
				GridSize.Fixed(B12G.C123.v128().QUY2() + 10.0, double.MinValue)
			});
			headerGrid = grid;
			JOVz.ROVp toggle = new JOVz.ROVp
			{
				ToolTip = AIVB.sIVi.UIVh(lLQ0.ELQe.ULf1(144972))
			};
			toggle.KO99(new BoundingBox(10.0, 5.0, 10.0, 5.0));
			expandToggle = toggle.mOIr();
			expandToggle.GOLJ(new EventHandler<c14w>(OnExpandToggleClick));
			headerGrid.WOFX(new YOFg[]
			{
				new YOFg(),
				toggle
			});
			oUEl host = new oUEl(LayoutAlignment.Fit, LayoutAlignment.Fit, default(BoundingBox))
			{
				VerticalAlignment = LayoutAlignment.Fit,
				HorizontalAlignment = LayoutAlignment.Center,
				Padding = new BoundingBox(0.0, 0.0, 0.0, 18.0)
			};
			contentHost = host;
			// A placeholder keeps ENFZ non-null, so qLl4 has something to remove on the first
			// swap.
			SetCurrentContent(new YOFg());
			sidePanel.WOFX(new YOFg[]
			{
				headerGrid,
				new oOL0.rOLe(),
				ENFZ(),
				contentHost
			});
			pOFV(sidePanel);
		}

		private void BuildNewConfigPanel()
		{
			// Horizontal row of name box, cancel link and create button, swapped into the selector
			// row by ShowNewConfigPanel.
			wOMe panel = new wOMe(true, 0.0, true, null);
			panel.Vertical = false;
			panel.IOM4(10.0);
			panel.KO99(new BoundingBox(15.0, 5.0, 0.0, 5.0));
			newConfigPanel = panel;
			PUQK textBox = new PUQK();
			textBox.RO9Q(170.0);
			textBox.xUfe(AIVB.sIVi.UIVh(lLQ0.ELQe.ULf1(145036)));
			textBox.KO99(new BoundingBox(0.0, 0.0, 10.0, 0.0));
			nameTextBox = textBox;
			nameTextBox.FUv8(new EventHandler(OnNameTextChanged));
			nameTextBox.yOjF(new EventHandler<p18b>(OnNameKeyDown));
			wOVy.sOVI cancelLink = new wOVy.sOVI(AIVB.sIVi.UIVh(lLQ0.ELQe.ULf1(67902)));
			cancelLink.GOLJ(new EventHandler<c14w>(OnCancelClick));
			zOIq button = new zOIq
			{
				Text = AIVB.sIVi.UIVh(lLQ0.ELQe.ULf1(20014)),
				CornerRadius = 2.0
			};
			button.JOyk(true);
			button.BO9L(new Size2D(60.0, 16.0));
			// Starts disabled; OnNameTextChanged enables it once the name is non-empty.
			button.nO94(false);
			createButton = button;
			createButton.GOLJ(new EventHandler<c14w>(OnCreateClick));
			newConfigPanel.WOFX(new YOFg[]
			{
				nameTextBox,
				cancelLink,
				createButton
			});
			pOFV(newConfigPanel);
		}

		protected void GNFt(YOFg a)
		{
			contentHost.Content = a;
		}

		private void OnPageChanged(object sender, EventArgs e)
		{
			pLl6();
		}

		protected virtual void pLl6()
		{
		}

		private void OnExpandToggleClick(object sender, c14w e)
		{
			// The toggle's current state decides the direction, and COF6 then refreshes the
			// layout.
			if (expandToggle.dOyz())
			{
				Collapse();
			}
			else
			{
				Expand();
			}
			COF6(false, false);
		}

		/// <summary>
		/// Pops the dialog size that Expand pushed, so the two calls must stay paired.
		/// </summary>
		protected virtual void Collapse()
		{
			if (!collapsible)
			{
				return;
			}
			mainGrid.Visible = false;
			TNUd().PopDialogSize();
			expandToggle.NO1x(false);
		}

		protected virtual void Expand(bool center = false)
		{
			if (!collapsible)
			{
				return;
			}
			dAPE location = TNUd().Location;
			// With the dialog at X=500, x becomes 630, and centering moves it to 298, 202 units
			// left, keeping Y.
			double x = location.X + 130.0;
			location = TNUd().Location;
			double y = location.Y;
			// Without a stored expanded size, 665 by 370 is pushed.
			TNUd().PushDialogSize(expandedSize.IsEmpty() ? new Size2D(665.0, 370.0) : expandedSize, false);
			mainGrid.Visible = true;
			expandToggle.NO1x(true);
			if (center)
			{
				TNUd().Location = new dAPE(x - 332.0, y);
			}
		}

		public Guid uNFa()
		{
			return selectedConfigId;
		}

		public void uNFk(Guid a)
		{
			selectedConfigId = a;
			ReloadConfigurations();
		}

		private void ReloadConfigurations()
		{
			List<string> list = new List<string>();
			int selectedIndex = -1;
			// Without an explicit selection, the document's prototype config id is preselected.
			Guid selectedId = uNFa() == Guid.Empty ? Client.QLna().DocumentSettings.ValderoPrototypeConfigId : uNFa();
			int defaultIndex = 0;
			int index = 0;
			foreach (Guid configId in Client.hLn7().fIDh())
			{
				uOlo.mOlh info = Client.hLn7().gODS(configId);
				// Only configurations whose type matches HLK7 are listed, and they are numbered
				// from 0 in that order.
				if (info.fOl5() != HLK7())
				{
					continue;
				}
				string text = info.SOlJ();
				// The sitemap package gets a formatted label and becomes the default when nothing
				// matches selectedId.
				if (configId == Client.hLn7().GetSitemapPackageId())
				{
					text = AIVB.sIVi.CIVm(lLQ0.ELQe.ULf1(129802), text);
					defaultIndex = index;
				}
				if (configId == selectedId)
				{
					selectedIndex = index;
				}
				list.Add(text);
				configIdsByIndex[index] = configId;
				index++;
			}
			// When O1XW is true, no create entry is listed; the manage entry is always last.
			if (Client.QLna().Team.O1XW())
			{
				createItemIndex = -2;
			}
			else
			{
				list.Add(lLQ0.ELQe.ULf1(129112));
				createItemIndex = mVap.CV6u(list);
			}
			list.Add(lLQ0.ELQe.ULf1(145088));
			manageItemIndex = mVap.CV6u(list);
			configDropDown.PONF(list);
			// Example: three matches, sitemap second, none selected, gives index 1.
			configDropDown.MOrh(selectedIndex == -1 ? defaultIndex : selectedIndex);
		}

		public OlE JLXP()
		{
			return accessory;
		}

		public void zLX5(OlE a)
		{
			accessory = a;
			oUEl host = new oUEl(LayoutAlignment.Fit, LayoutAlignment.Fit, default(BoundingBox))
			{
				HorizontalAlignment = LayoutAlignment.Far,
				VerticalAlignment = LayoutAlignment.Center
			};
			host.KO99(new BoundingBox(10.0, 0.0, 0.0, 0.0));
			// The host is sized to the first element returned by a.mOsB() and placed right-aligned
			// in the selector row.
			host.BO9L(mVap.First<YOFg>(a.mOsB()).Size);
			host.Content = a;
			selectorGrid.vOFS(host, true);
		}

		public Guid ConfigId => DLX7();

		public Guid DLX7()
		{
			return Configuration.PackageId;
		}

		public R1FZ Configuration
		{
			get
			{
				return configuration;
			}
			set
			{
				// The previous configuration is saved before being replaced; value must not be
				// null, since R1FC is called on it.
				if (configuration != null)
				{
					RLXC();
				}
				configuration = value;
				configuration.R1FC(Client.QLna().VyoL());
				jLl5(value);
				if (!wNF6())
				{
					return;
				}
				CyeG.Rye3 status = Client.QLna().Team.J10B(configuration.PackageId);
				// When wNF6 is true, pages are enabled only if the team status reports one of
				// these three flags, the same test RLXC uses.
				bool editable = status.Gyee() || status.iyeZ() || status.LyeQ();
				foreach (YOFg page in pageTabs.Pages)
				{
					page.nO94(editable);
				}
			}
		}

		protected virtual void jLl5(R1FZ a)
		{
		}

		private void OnConfigSelectionChanged(object sender, r144 e)
		{
			if (isHandlingSelection)
			{
				return;
			}
			isHandlingSelection = true;
			int index = configDropDown.cOrm();
			if (index == createItemIndex)
			{
				// The pseudo-entry is undone before the inline create panel appears.
				configDropDown.MOrh(lastSelectedIndex);
				ShowNewConfigPanel();
				isHandlingSelection = false;
				return;
			}
			if (index == manageItemIndex)
			{
				configDropDown.CloseDropDown();
				// Configurations are reloaded only when the manage dialog returns Cancel; the
				// previous selection is restored either way.
				if (new fg5u.Lg5S(Client).cNUw() == AxDialogResult.Cancel)
				{
					ReloadConfigurations();
				}
				configDropDown.MOrh(lastSelectedIndex);
				isHandlingSelection = false;
				return;
			}
			Guid configId = configIdsByIndex[index];
			// A configuration is fetched only when it differs from the current one, so reselecting
			// it skips the setter and its save.
			if (Configuration == null || Configuration.PackageId != configId)
			{
				Configuration = PublishGeneration.CtxMenuGroupsForDocOperations.GetClientConfiguration(Client, configId);
			}
			lastSelectedIndex = index;
			isHandlingSelection = false;
			JLXP()?.Flm();
		}

		private void ShowNewConfigPanel()
		{
			// Tabs are disabled while the drop-down is swapped out for the name panel;
			// HideNewConfigPanel reverses both.
			pageTabs.nO94(false);
			nameTextBox.XUQk();
			selectorGrid.nOF7(configDropDown, newConfigPanel);
			selectorGrid.COF6(false, false);
			nameTextBox.Focus();
		}

		private void HideNewConfigPanel()
		{
			pageTabs.nO94(true);
			selectorGrid.nOF7(newConfigPanel, configDropDown);
			selectorGrid.COF6(false, false);
		}

		private void OnNameKeyDown(object sender, p18b e)
		{
			Quaratia.Constants.AxKeys axKeys = e.Q18m();
			// Enter commits and Escape cancels; both mark the key handled through J18n(true).
			if (axKeys == Quaratia.Constants.AxKeys.Enter)
			{
				CommitNewConfig();
				e.J18n(true);
			}
			else if (axKeys == Quaratia.Constants.AxKeys.Escape)
			{
				HideNewConfigPanel();
				e.J18n(true);
			}
		}

		private void OnNameTextChanged(object sender, EventArgs e)
		{
			createButton.nO94(EVXj.StringExtensions.IsNotNullOrEmpty(nameTextBox.Text));
		}

		private void OnCancelClick(object sender, EventArgs e)
		{
			HideNewConfigPanel();
		}

		private void OnCreateClick(object sender, EventArgs e)
		{
			CommitNewConfig();
		}

		private void CommitNewConfig()
		{
			HideNewConfigPanel();
			CreateConfiguration(nameTextBox.Text);
			// After the reload, createItemIndex - 1 is the last configuration entry, just before
			// the create item.
			configDropDown.MOrh(createItemIndex - 1);
		}

		private void CreateConfiguration(string name)
		{
			// The new package of HLK7's type is named through pODe, passed to gymp, then JIDO and
			// DLnw run before the list is rebuilt.
			R1FZ created = PublishGeneration.CtxMenuGroupsForDocOperations.CreateConfiguration(HLK7(), Client.hLn7());
			Guid packageId = created.PackageId;
			Client.hLn7().pODe(packageId, created.TypeName, name);
			Client.QLna().gymp(created, null);
			Client.hLn7().JIDO(packageId);
			Client.DLnw();
			ReloadConfigurations();
		}

		protected bool wNF6()
		{
			return Client.QLna().Team.O1XW();
		}

		public void aNF2(EventHandler handler)
		{
			contentChangedHandlers.Add(handler, true);
		}

		public void LNFp(EventHandler handler)
		{
			contentChangedHandlers.Remove(handler);
		}

		protected virtual void qLl4(YOFg content)
		{
			// The old content leaves the side panel, the new one goes into row 2, and weak
			// subscribers are notified.
			if (ENFZ() != null)
			{
				sidePanel.ALWB(ENFZ());
			}
			SetCurrentContent(content);
			sidePanel.jOFu(2, ENFZ(), true);
			contentChangedHandlers.Raise(this, EventArgs.Empty);
		}

		protected virtual void xLl8(object sender, EventArgs e)
		{
			TNUd().Accept();
		}

		protected void ENF5(cVJj<string, YOFg> pages)
		{
			// Keys go to hOq7 and values become Pages, so both must enumerate in the same order.
			pageTabs.hOq7(pages.Keys);
			pageTabs.Pages = pages.Values;
		}

		protected YOFg INF8()
		{
			return pageTabs.KOLM();
		}

		public virtual void TLlJ(object a, J15P b)
		{
			// Saves through RLXC, then calls COF5; Dispose detaches this handler.
			RLXC();
			COF5();
		}

		public virtual bool nLXR()
		{
			return pagesDisabled;
		}

		public virtual void oLX6(bool a)
		{
			// Acts only on a real change and sets every page's enabled state to its inverse.
			if (pagesDisabled != a)
			{
				pagesDisabled = a;
				foreach (YOFg page in pageTabs.Pages)
				{
					page.nO94(!pagesDisabled);
				}
			}
		}

		public void RLXC()
		{
			// When wNF6 is false, gymp and DLnw always run; otherwise only for the three status
			// flags.
			if (!wNF6())
			{
				Client.QLna().gymp(Configuration, null);
				Client.DLnw();
				return;
			}
			CyeG.Rye3 status = Client.QLna().Team.J10B(Configuration.PackageId);
			if (status.Gyee() || status.iyeZ() || status.LyeQ())
			{
				Client.QLna().gymp(Configuration, null);
				Client.DLnw();
			}
		}


		public override void Dispose()
		{
			// TLlJ is detached through JNAd before base disposal.
			TNUd().JNAd(new EventHandler<J15P>(TLlJ));
			base.Dispose();
		}

		static vNFB()
		{
			// MTTr runs before PNsr is assigned.
			dLvA.DLvO.MTTr();
			PNsr = new Size2D(250.0, 180.0);
		}

		internal static bool mFQB()
		{
			// True while no shared instance is stored; gFQY returns that instance, which may be
			// null.
			return sharedInstance == null;
		}

		internal static vNFB gFQY()
		{
			return sharedInstance;
		}
	}

}
