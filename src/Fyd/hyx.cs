using System;
using Quaratia.Platform;

namespace Fyd
{
	/// <summary>
	/// Base class for the drop down widgets that show the widget tree in their popup.
	/// </summary>
	public class hyx : Nbb.Nb6<Wej.keC>
	{
		public static readonly pnc.hno<hyx> iMCE = new pnc.hno<hyx>(nameof(hyx), null);

		private string toolTipText;
		private bool footerVisible;
		private string linkText;
		private hdw.Xdn client;
		private CF6.oFZ selected;
		private KLX.nLp searchBox;
		private VnM.jni footerPanel;
		private Eff.wfO footerLink;
		private YJv.oJ2 item;
		private readonly rVz.qVm selectedChangedHandlers = new rVz.qVm();

		private Predicate<Gxd9.MxdE> filter;
		private SpecialWidgets specialWidgets;
		private Quaratia.Platform.Containers includeWidgets;
		private Quaratia.Platform.Containers includeContainers;

		protected hyx() : this("", ControlSize.Regular)
		{
		}

		public hyx(string text, ControlSize size) : this(CreateDropDownButton(text, size))
		{
		}

		/// <summary>
		/// With delayInit the popup content is not built here; sC4k builds it and pushes the
		/// settings on the first show.
		/// </summary>
		protected hyx(Gnl.Unr owner, bool delayInit = false) : base(owner)
		{
			VxDz.txDm.oWct5B();
			fnN.xn3.TsF3<hyx>(KMG5(), iMCE, this);
			// OnPopupVisibleChanged runs on each popup visibility change so it can sync the tree
			// selection and return focus to the owner.
			GMGc().QsaZ(new EventHandler(OnPopupVisibleChanged));
			if (!delayInit)
				MMZF();
		}

		private static Eff.wfO CreateDropDownButton(string text, ControlSize size)
		{
			Eff.wfO button = new Eff.wfO(text, size, false, true, ControlContext.Panel);
			button.EsQz(Quaratia.Platform.WindowlessControls.CustomDrawType.WidgetDropDown);
			button.NsGz(true);
			return button;
		}

		/// <summary>
		/// Gets or sets the client passed to the tree.
		/// </summary>
		public hdw.Xdn Client { get { return client; } set { client = value; } }

		public string jMZr() { return toolTipText; }

		/// <summary>
		/// Sets the tooltip of the owner button.
		/// </summary>
		public void UMZp(string value) { toolTipText = value; KMG5().ToolTip = toolTipText; }

		/// <summary>
		/// Sets the text of the footer link.
		/// </summary>
		public void nMCw(string value) { linkText = value; if (footerLink != null) { footerLink.Text = value; } }

		/// <summary>
		/// Sets whether the footer with the link should be visible.
		/// </summary>
		public void nMZj(bool value) { footerVisible = value; if (footerPanel != null) { footerPanel.Visible = footerVisible; } }

		/// <summary>
		/// Fires when the selected path has changed.
		/// </summary>
		public void eMCx(EventHandler handler) { selectedChangedHandlers.Add(handler, true); }

		/// <summary>
		/// The widget path that has been selected.
		/// </summary>
		public CF6.oFZ tMCW()
		{
			return selected;
		}

		private void SetSelected(CF6.oFZ value)
		{
			// The change event fires only on an actual change.
			if (selected != value)
			{
				selected = value;
				UpdateText(tMCW());
				selectedChangedHandlers.Raise(this, EventArgs.Empty);
			}
		}

		/// <summary>
		/// Sets the selected path without raising the change event, and moves the tree's selection
		/// to it.
		/// </summary>
		public void wMZe(CF6.oFZ frame)
		{
			if (iMGV() != null) { iMGV().NFg(frame == null ? null : iMGV().lyZx(frame)); }
			selected = frame;
			UpdateText(frame);
		}

		public void DMZc()
		{
			UpdateText(tMCW());
		}

		private void UpdateText(CF6.oFZ path)
		{
			// While cCsm() is true the owner's text is left untouched.
			if (cCsm())
				return;
			Gnl.Unr owner = KMG5();
			// A null path or a custom target shows the owner's own text (when it is active) or an
			// empty string.
			if (path != null && !path.l0JB())
			{
				owner.Text = global::MelsaVan.StringExtensions.First(path.C0Jv(), 25);
			}
			else
			{
				owner.Text = owner.IsEffectivelyActive() ? HMGn() : "";
			}
		}

		/// <summary>
		/// Sets all the filters.
		/// </summary>
		public void gMZn(SpecialWidgets special, Quaratia.Platform.Containers widgets, Quaratia.Platform.Containers containers, Predicate<Gxd9.MxdE> widgetFilter)
		{
			// The values are stored as well as pushed, so a tree created later still gets them
			// through SetFilters.
			filter = widgetFilter;
			specialWidgets = special;
			includeWidgets = widgets;
			includeContainers = containers;
			if (iMGV() != null)
				SetFilters();
		}

		private void SetFilters()
		{
			iMGV().ByCx(specialWidgets);
			iMGV().byZD(includeWidgets);
			iMGV().PyZ8(includeContainers);
			iMGV().ryZz(filter);
		}

		public void iMZY(YJv.oJ2 item, pJE.tJh diagram)
		{
			this.item = item;
			iMGV().tyZ3(diagram.Vmsi());
			iMGV().DiagramObjects = diagram.L0wy();
			iMGV().This = GetFilteredItem();
			iMGV().QCRL();
		}

		private YJv.oJ2 GetFilteredItem()
		{
			// Whenever a current diagram is set on the paths, no item is handed to the tree.
			if (CF6.oFZ.CurrentDiagram() != null)
				return null;
			if (item == null)
				return null;
			if (!filter(item))
				return null;
			return item;
		}

		/// <summary>
		/// Clears the selection and hides the popup when the footer link is clicked.
		/// </summary>
		private void OnFooterLinkClick(object sender, C20.a2t e) { SetSelected(null); GMGc().Hide(); }

		private void OnItemClicked(object sender, tvx.evs e)
		{
			// Events already marked handled are ignored.
			if (e.HvgH())
				return;
			if (!NCUI())
				return;
			// The popup is hidden before the selection is applied, so change handlers run with it
			// closed.
			GMGc().Hide();
			oeu.Ceq node = iMGV().GetSelectedItem() as oeu.Ceq;
			SetSelected(node == null ? null : node.VylF());
		}

		protected virtual bool NCUI()
		{
			return iMGV().GetSelectedItem() != null;
		}

		private void OnPopupVisibleChanged(object sender, EventArgs e)
		{
			// On opening the tree shows the current selection; on closing, focus returns to the
			// owner.
			if (GMGc().Visible)
			{
				SelectInTree();
			}
			else
			{
				iMGV().WCRW(null);
				KMG5().Focus();
			}
		}

		/// <summary>
		/// Pushes the current settings to the footer and the tree.
		/// </summary>
		protected void zMZV()
		{
			// This expects MMZF to have run, since footerPanel and the tree are created there.
			footerPanel.Visible = footerVisible;
			SetFilters();
			iMGV().Client = Client;
			SelectInTree();
		}

		/// <summary>
		/// Builds the popup content: the search box, the tree and the footer link.
		/// </summary>
		protected void MMZF()
		{
			global::MelsaVan.Models.Grid.GridTrackSizeList grid = new global::MelsaVan.Models.Grid.GridTrackSizeList();
			grid.Oshq(new global::MelsaVan.Models.Grid.GridTrackSize[] { global::MelsaVan.Models.Grid.GridTrackSize.OneProportion });
			grid.nshJ(new global::MelsaVan.Models.Grid.GridTrackSize[] {
				global::MelsaVan.Models.Grid.GridTrackSize.Fit,
				global::MelsaVan.Models.Grid.GridTrackSize.OneProportion,
				global::MelsaVan.Models.Grid.GridTrackSize.Fit });

			searchBox = new KLX.nLp(null, true, true, false, ControlSize.RegularTall, true);
			searchBox.handleKeysInPanel = true;
			searchBox.NameProvider = Wej.keC.uyZt;
			searchBox.filterTextField.hs7F(BorderStyle.None);
			searchBox.FilterTextChanged += OnSearch;

			wfu.Ofq scroller = new wfu.Ofq();
			scroller.psgq(false);
			scroller.hs7F(BorderStyle.None);
			// ECs8 creates the tree, so it must run before the tree is set as the scroller's
			// content.
			ECs8();
			scroller.Content = iMGV();

			footerLink = new Eff.wfO(linkText, ControlSize.Small, false, true, ControlContext.Panel);
			footerLink.Link = true;
			footerLink.msQ7(ControlContext.PanelExt);
			footerLink.Margin = new global::Quaratia.RectD(0.0, 5.0, 0.0, 6.0);
			footerLink.osDP(new EventHandler<C20.a2t>(OnFooterLinkClick));

			// The footer starts hidden; nMZj and zMZV set its visibility from the stored flag.
			footerPanel = new VnM.jni(true, 0.0, true, null) { Visible = false };
			GnV.JnP separator = new GnV.JnP();
			separator.MinimumHeight = 1.0;
			separator.Height = 1.0;
			Tto.JnPProvider linkHost = new Tto.JnPProvider(LayoutAlignment.Center, LayoutAlignment.Fill, default(global::Quaratia.RectD));
			linkHost.Content = footerLink;
			footerPanel.AddControls(new GnV.JnP[] { separator, linkHost });

			grid.AddControls(new GnV.JnP[] { searchBox, scroller, footerPanel });
			cMGL.Content = grid;
			searchBox.TreeView = iMGV();
		}

		protected override void ECs8()
		{
			Wej.keC tree = new Wej.keC();
			tree.bVT(true);
			yMG2(tree);
			iMGV().MVO(new EventHandler<tvx.evs>(OnItemClicked));
		}

		private void SelectInTree()
		{
			iMGV().NFg(tMCW() == null ? null : iMGV().lyZx(tMCW()));
		}

		private void OnSearch(object sender, S2p.ValueEventArgs<bool> e)
		{
			iMGV().Search(searchBox.CreateSearchFilter(null), "", e.Value);
		}

		public override void sC4k()
		{
			// Nothing is laid out or shown unless the popup is settled.
			if (!GMGc().Isx0())
				return;

			// The first show builds the content lazily and then applies the stored settings, in
			// that order.
			if (iMGV() == null)
			{
				MMZF();
				zMZV();
			}

			// 100 pixels are added to the tree's height for the search box, plus 30 when the
			// footer is visible; the height is capped at 400.
			int extra = 100;
			if (footerPanel != null && footerPanel.Visible)
				extra += 30;
			int height = Math.Min(iMGV().zF9() + extra, 400);

			global::MelsaVan.Models.Grid.GridTrackSizeList content = cMGL.Content;
			double? width = hMGY();
			// Without an explicit width the content is at least 210 wide, or wider to match the
			// owner.
			content.Size = new global::Quaratia.SizeD(width.HasValue ? width.GetValueOrDefault() : Math.Max(GMGc().gsxe().Width, 210.0), height);
			GMGc().Show();
			searchBox.mCDS();
		}
	}
}
