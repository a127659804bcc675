/*
 * Builds a settings panel for expander icons and keeps four values (show expanders, a secondary
 * option, and the collapsed and expanded images) in step with its controls. The constructor stores
 * the incoming values, then SetupControls creates the controls, seeds them from those values,
 * attaches change handlers and nests everything into a root grid assigned to Content. After that,
 * user edits flow one way: each control's change handler writes its value into the matching public
 * property. Every icon action, whether select, reset, default set or alternate set, writes into an
 * icon box, so the box's change handler is the single place the image properties are updated.
 */
namespace VR2
{
	using BmV;
	using UxuM = global::Quaratia.SizeD;
	using lvt;
	using uvO;
	using wxDc;
	using global::MelsaVan.Models.Grid;
	using SxQx = global::Quaratia.RectD;
	using global::MelsaVan.Models.Grid;
	using GnV;
	using H4h;
	using hKg;
	using V0H;
	using Htz;
	using VnM;
	using Eff;
	using y0m;
	using hVv;
	using System;
	using System.Collections.Generic;
	using C20;
	using Quaratia.Platform;

	public class ExpanderPreset : k4c
	{
		#region Private Data
		// UI
		private Htz.utm showExpandersCheckBox;
		/// <summary>
		/// Holds the icon choices; its active state mirrors the show-expanders checkbox in both
		/// directions through ShowExpandersChanged and OptionsGridChanged.
		/// </summary>
		private global::MelsaVan.Models.Grid.GridTrackSizeList optionsGrid;
		private Eff.wfO defaultIconsLink;
		private Eff.wfO alternateIconsLink;
		private VnM.jni iconRowsStack;
		/// <summary>
		/// Displays the current collapsed image at 9 by 9; its change handler is the only path that
		/// writes CollapsedImage after construction.
		/// </summary>
		private y0m.v0w collapsedIconBox;
		private Eff.wfO selectCollapsedLink;
		private Eff.wfO resetCollapsedLink;
		private y0m.v0w expandedIconBox;
		private Eff.wfO selectExpandedLink;
		private Eff.wfO resetExpandedLink;
		private Htz.utm secondaryOptionCheckBox;

		// Properties
		private bool showExpanders;
		private bool secondaryOption;
		private BmV.ImageAsset collapsedImage;
		private BmV.ImageAsset expandedImage;
		#endregion

		/// <summary>
		/// The values are stored before SetupControls runs, so the controls start from them.
		/// </summary>
		public ExpanderPreset(BmV.ImageAsset collapsedImage, BmV.ImageAsset expandedImage, bool showExpanders, bool secondaryOption)
		{
			VxDz.txDm.oWct5B();
			this.collapsedImage = collapsedImage;
			this.expandedImage = expandedImage;
			this.showExpanders = showExpanders;
			this.secondaryOption = secondaryOption;
			SetupControls();
		}

		#region Setup
		/// <summary>
		/// The controls are seeded from the stored values before any handler is attached, so
		/// seeding cannot run a Changed handler, which by language rules only sees changes made
		/// after it is registered. Moving the handler registrations above the seeding block would
		/// let those handlers fire during setup.
		/// </summary>
		private void SetupControls()
		{
			global::MelsaVan.Models.Grid.GridTrackSizeList rootGrid = new global::MelsaVan.Models.Grid.GridTrackSizeList();
			rootGrid.nshJ(new GridTrackSize[] { GridTrackSize.Fit, GridTrackSize.Fit, GridTrackSize.Fit });
			rootGrid.Oshq(new GridTrackSize[] { GridTrackSize.OneProportion });
			rootGrid.eshP(10d);

			showExpandersCheckBox = new Htz.utm("", ControlSize.Regular, true, false, false, true);
			showExpandersCheckBox.Text = VV2.DT1g(FxDB.bJku(173144));

			optionsGrid = new global::MelsaVan.Models.Grid.GridTrackSizeList();
			optionsGrid.nshJ(new GridTrackSize[] { GridTrackSize.Fit, GridTrackSize.Fit });
			optionsGrid.Oshq(new GridTrackSize[] { GridTrackSize.OneProportion });
			optionsGrid.eshP(10d);
			optionsGrid.Margin = new SxQx(20d, 0d, 0d, 0d);

			// Holds the default and alternate set links side by side, because Vertical is turned
			// off.
			VnM.jni iconSetStack = new VnM.jni(true, 0d, true, (IEnumerable<JnP>)null);
			iconSetStack.zsCZ(10d);
			iconSetStack.Vertical = false;

			defaultIconsLink = new Eff.wfO();
			defaultIconsLink.Link = true;
			defaultIconsLink.Qs8T(true);
			defaultIconsLink.Text = VV2.DT1g(FxDB.bJku(173198));
			defaultIconsLink.osDP(DefaultIconsClicked);

			alternateIconsLink = new Eff.wfO();
			alternateIconsLink.Link = true;
			alternateIconsLink.Qs8T(true);
			alternateIconsLink.Text = VV2.DT1g(FxDB.bJku(173222));
			alternateIconsLink.osDP(AlternateIconsClicked);

			iconRowsStack = new VnM.jni(true, 0d, true, (IEnumerable<JnP>)null);
			iconRowsStack.zsCZ(10d);

			VnM.jni collapsedRow = new VnM.jni(true, 0d, true, (IEnumerable<JnP>)null);
			collapsedRow.Vertical = false;
			collapsedRow.zsCZ(10d);

			collapsedIconBox = new y0m.v0w();
			collapsedIconBox.Csmq(new UxuM(9d, 9d));
			collapsedIconBox.zssn(true);

			selectCollapsedLink = new Eff.wfO();
			selectCollapsedLink.Qs8T(true);
			selectCollapsedLink.Text = VV2.DT1g(FxDB.bJku(93746));
			selectCollapsedLink.Margin = new SxQx(5d, 0d, 0d, 0d);
			selectCollapsedLink.osDP(SelectCollapsedIconClicked);

			resetCollapsedLink = new Eff.wfO();
			resetCollapsedLink.Qs8T(true);
			resetCollapsedLink.Text = VV2.DT1g(FxDB.bJku(113006));
			resetCollapsedLink.osDP(ResetCollapsedIconClicked);

			VnM.jni expandedRow = new VnM.jni(true, 0d, true, (IEnumerable<JnP>)null);
			expandedRow.Vertical = false;
			expandedRow.zsCZ(10d);

			expandedIconBox = new y0m.v0w();
			expandedIconBox.Csmq(new UxuM(9d, 9d));
			expandedIconBox.zssn(true);

			selectExpandedLink = new Eff.wfO();
			selectExpandedLink.Qs8T(true);
			selectExpandedLink.Text = VV2.DT1g(FxDB.bJku(93746));
			selectExpandedLink.Margin = new SxQx(5d, 0d, 0d, 0d);
			selectExpandedLink.osDP(SelectExpandedIconClicked);

			resetExpandedLink = new Eff.wfO();
			resetExpandedLink.Qs8T(true);
			resetExpandedLink.Text = VV2.DT1g(FxDB.bJku(113006));
			resetExpandedLink.osDP(ResetExpandedIconClicked);

			V0H.TextLabel iconsLabel = new V0H.TextLabel("", null, AxStringAlignment.Near, AxStringAlignment.Center, ControlSize.Regular, true);
			iconsLabel.Text = VV2.DT1g(FxDB.bJku(173242));

			secondaryOptionCheckBox = new Htz.utm("", ControlSize.Regular, true, false, false, true);
			secondaryOptionCheckBox.Text = VV2.DT1g(FxDB.bJku(173342));

			showExpandersCheckBox.Selected = ShowExpanders;
			// The grid's active state starts equal to the checkbox, so the options begin disabled
			// when ShowExpanders is false.
			optionsGrid.SetActive(showExpandersCheckBox.Selected);
			collapsedIconBox.csmg(CollapsedImage);
			expandedIconBox.csmg(ExpandedImage);
			secondaryOptionCheckBox.Selected = SecondaryOption;

			showExpandersCheckBox.Av6m(ShowExpandersChanged);
			optionsGrid.AddActiveChangedHandler(OptionsGridChanged);
			collapsedIconBox.psmQ(CollapsedIconChanged);
			expandedIconBox.psmQ(ExpandedIconChanged);
			secondaryOptionCheckBox.Av6m(SecondaryOptionChanged);

			// Each row holds an icon box followed by its select and reset links, and the label
			// sits below both rows in iconRowsStack.
			expandedRow.AddControls(new JnP[] { expandedIconBox, selectExpandedLink, resetExpandedLink });
			collapsedRow.AddControls(new JnP[] { collapsedIconBox, selectCollapsedLink, resetCollapsedLink });
			iconRowsStack.AddControls(new JnP[] { collapsedRow, expandedRow, iconsLabel });
			iconSetStack.AddControls(new JnP[] { defaultIconsLink, alternateIconsLink });
			optionsGrid.AddControls(new JnP[] { iconSetStack, iconRowsStack });
			rootGrid.AddControls(new JnP[] { showExpandersCheckBox, optionsGrid, secondaryOptionCheckBox });

			Content = rootGrid;
		}

		/// <summary>
		/// Unchecking the box both clears ShowExpanders and deactivates the options grid, and
		/// checking it does the reverse.
		/// </summary>
		private void ShowExpandersChanged(object a, EventArgs b)
		{
			ShowExpanders = showExpandersCheckBox.Selected;
			optionsGrid.SetActive(showExpandersCheckBox.Selected);
		}

		/// <summary>
		/// Only the checkbox is written here. ShowExpanders itself is assigned solely in
		/// ShowExpandersChanged and in its own setter.
		/// </summary>
		private void OptionsGridChanged(object a, EventArgs b)
		{
			showExpandersCheckBox.Selected = optionsGrid.IsEffectivelyActive();
		}

		private void CollapsedIconChanged(object a, EventArgs b)
		{
			CollapsedImage = collapsedIconBox.tsmi();
		}

		private void ExpandedIconChanged(object a, EventArgs b)
		{
			ExpandedImage = expandedIconBox.tsmi();
		}

		private void SecondaryOptionChanged(object a, EventArgs b)
		{
			SecondaryOption = secondaryOptionCheckBox.Selected;
		}

		/// <summary>
		/// When eKU.OyKP returns no value, the box is not touched, so CollapsedImage keeps its
		/// previous image.
		/// </summary>
		private void SelectCollapsedIconClicked(object a, a2t b)
		{
			BmV.ImageAsset? image = eKU.OyKP(false);
			if (image.HasValue)
			{
				collapsedIconBox.csmg(image.Value);
			}
		}

		/// <summary>
		/// Writes Empty into the box rather than the property.
		/// </summary>
		private void ResetCollapsedIconClicked(object a, a2t b)
		{
			// Reset stores BmV.ImageAsset.isLd through the same box, so the property is updated by
			// CollapsedIconChanged like any other choice.
			collapsedIconBox.csmg(BmV.ImageAsset.Empty);
		}

		/// <summary>
		/// Same pattern as the collapsed case: a null result leaves ExpandedImage unchanged.
		/// </summary>
		private void SelectExpandedIconClicked(object a, a2t b)
		{
			BmV.ImageAsset? image = eKU.OyKP(false);
			if (image.HasValue)
			{
				expandedIconBox.csmg(image.Value);
			}
		}

		private void ResetExpandedIconClicked(object a, a2t b)
		{
			expandedIconBox.csmg(BmV.ImageAsset.Empty);
		}

		/// <summary>
		/// Sets both boxes from the tree0 resources, so the collapsed and expanded images always
		/// change together as a pair.
		/// </summary>
		private void DefaultIconsClicked(object a, a2t b)
		{
			collapsedIconBox.csmg(gvv.LvCe(Hv0.tree0_collapsed, "", -1d, true));
			expandedIconBox.csmg(gvv.LvCe(Hv0.tree0_expanded, "", -1d, true));
		}

		/// <summary>
		/// Same as DefaultIconsClicked, but it uses the tree1 resource pair.
		/// </summary>
		private void AlternateIconsClicked(object a, a2t b)
		{
			collapsedIconBox.csmg(gvv.LvCe(Hv0.tree1_collapsed, "", -1d, true));
			expandedIconBox.csmg(gvv.LvCe(Hv0.tree1_expanded, "", -1d, true));
		}
		#endregion

		#region Public Properties
		/// <summary>
		/// The setter only stores the field. Assigning it after construction does not refresh
		/// collapsedIconBox, because the box is seeded once in SetupControls.
		/// </summary>
		public BmV.ImageAsset CollapsedImage
		{
			get
			{
				return collapsedImage;
			}
			set
			{
				collapsedImage = value;
			}
		}

		public BmV.ImageAsset ExpandedImage
		{
			get
			{
				return expandedImage;
			}
			set
			{
				expandedImage = value;
			}
		}

		/// <summary>
		/// The setter only stores the field. Changing it from code after construction leaves the
		/// checkbox and the options grid as they were.
		/// </summary>
		public bool ShowExpanders
		{
			get
			{
				return showExpanders;
			}
			set
			{
				showExpanders = value;
			}
		}

		public bool SecondaryOption
		{
			get
			{
				return secondaryOption;
			}
			set
			{
				secondaryOption = value;
			}
		}
		#endregion
	}
}
