using System;
using System.Collections.Generic;

namespace qN4O
{
	/// <summary>
	/// Panel whose whole content is one label, created with empty text and then given the string
	/// that the resource lookup returns for id 185210.
	/// </summary>
	public class IN4U : FNaU.aNa1
	{
		public IN4U()
		{
			dLvA.DLvO.MTTr();
			nUd5.yUdP messageLabel = new nUd5.yUdP("", null, Quaratia.Platform.AxStringAlignment.Near, Quaratia.Platform.AxStringAlignment.Center, Quaratia.Platform.ControlSize.Regular, true);
			messageLabel.Text = AIVB.sIVi.UIVh(lLQ0.ELQe.ULf1(185210));
			Content = messageLabel;
		}
	}
}

namespace oN4M
{
	/// <summary>
	/// Lets the user choose between the Frame and ParentFrame link types with two radio buttons;
	/// each selection change reported by nN49 writes the chosen type to
	/// linkFrameAction.CurrentLinkType.
	/// </summary>
	public class kN4A : vUEa.oUEl
	{
		private void InitializeLayout()
		{
			nN49 = new FUoH.WUo9();
			// The handler takes no value from the event arguments; it reads both radio buttons
			// again each time it runs.
			nN49.IUoh(new EventHandler<B148.r144>(OnSelectionChanged));

			WUWq.GridDefinition optionsGrid = new WUWq.GridDefinition();
			// Three equal GridSize.VUWy entries here and one in the next call give one track for
			// the three controls added below, in the order title, frame radio, parent frame radio.
			optionsGrid.iUWR(new iU02.GridSize[] { iU02.GridSize.VUWy, iU02.GridSize.VUWy, iU02.GridSize.VUWy });
			optionsGrid.bUWD(new iU02.GridSize[] { iU02.GridSize.VUWy });
			optionsGrid.pUWp(10d);

			nUd5.yUdP titleLabel = new nUd5.yUdP("", null, Quaratia.Platform.AxStringAlignment.Near, Quaratia.Platform.AxStringAlignment.Center, Quaratia.Platform.ControlSize.Regular, true);
			titleLabel.Text = AIVB.sIVi.UIVh(lLQ0.ELQe.ULf1(185254));

			frameRadio = new AUwd.kUwt("", Quaratia.Platform.ControlSize.Regular, true, false, false, true);
			frameRadio.Text = AIVB.sIVi.UIVh(lLQ0.ELQe.ULf1(89982));

			parentFrameRadio = new AUwd.kUwt("", Quaratia.Platform.ControlSize.Regular, true, false, false, true);
			parentFrameRadio.Text = AIVB.sIVi.UIVh(lLQ0.ELQe.ULf1(90010));

			optionsGrid.WOFX(new XOFN.YOFg[] { titleLabel, frameRadio, parentFrameRadio });
			// The grid goes into nN49 and nN49 becomes the content, so the selection handler
			// attached above sees changes to these radios.
			nN49.vOFS(optionsGrid, true);
			Content = nN49;
		}

		[System.Runtime.CompilerServices.SpecialName]
		private Quaratia.DocumentModel.Interaction.LinkType GetSelectedLinkType()
		{
			if (frameRadio.Selected)
			{
				return Quaratia.DocumentModel.Interaction.LinkType.Frame;
			}

			if (parentFrameRadio.Selected)
			{
				return Quaratia.DocumentModel.Interaction.LinkType.ParentFrame;
			}

			return Quaratia.DocumentModel.Interaction.LinkType.Invalid;
		}

		private void OnSelectionChanged(object sender, B148.r144 e)
		{
			// Runs on every selection change, so clearing both radios writes Invalid to the
			// action.
			linkFrameAction.CurrentLinkType = GetSelectedLinkType();
		}

		private readonly Quaratia.DocumentModel.Interaction.IxLinkFrameAction linkFrameAction;

		public FUoH.WUo9 nN49;

		private AUwd.kUwt frameRadio;

		private AUwd.kUwt parentFrameRadio;
	}
}

namespace NN4i
{
	/// <summary>
	/// Editor for a link-window action: a target selector built from the action, a labelled
	/// dropdown of link types, and popup options that are visible only while the action is a popup.
	/// </summary>
	public class hN4b : FNaU.aNa1
	{
		public hN4b(Quaratia.DocumentModel.Interaction.IxLinkWindowAction action, qsM.MsA project)
		{
			dLvA.DLvO.MTTr();
			hOM0.wOMe panel = new hOM0.wOMe(true, 0d, true, (IEnumerable<XOFN.YOFg>)null);
			panel.IOM4(14d);
			Content = panel;
			linkWindowAction = action;
			// The selector is built from the action's Target, AllowReloadAndBack, DataSet and the
			// value from IxMap.GyV4(); OnLinkTypeChanged later pushes AllowReloadAndBack to it
			// again.
			targetSelector = new RN8J.lN88(project, linkWindowAction.Target, linkWindowAction.AllowReloadAndBack, linkWindowAction.DataSet, linkWindowAction.IxMap.GyV4());
			Content.vOFS(targetSelector, true);
			pNav(FNaU.aNa1.rNaG());
			gN4w.zN4E linkTypeDropdown = new gN4w.zN4E(linkWindowAction);
			hOM0.wOMe linkTypeSection = FNaU.aNa1.zNaO(AIVB.sIVi.UIVh(lLQ0.ELQe.ULf1(185272)), linkTypeDropdown, true);
			Content.vOFS(linkTypeSection, true);
			JN4Q.QN4o options = new JN4Q.QN4o(linkWindowAction);
			// Initial visibility mirrors IsPopup; OnLinkTypeChanged keeps it in step after each
			// change.
			options.Visible = linkWindowAction.IsPopup;
			popupOptions = options;
			// linkTypeSection and popupOptions are grouped in the container returned by SNaf(),
			// which is added to Content last.
			SNaf().Utw().WOFX(new XOFN.YOFg[] { linkTypeSection, popupOptions });
			SNaf().GtP(false);
			Content.vOFS(SNaf(), true);
			// The dropdown attached its own handler in its constructor, before this one. With the
			// usual delegate order it sets CurrentLinkType first, so IsPopup and
			// AllowReloadAndBack are already up to date when this handler reads them.
			linkTypeDropdown.SelectedIndexChanged += new EventHandler(OnLinkTypeChanged);
		}

		private void OnLinkTypeChanged(object sender, EventArgs e)
		{
			// Both updates run inside the scope returned by VOFf(true), which is disposed when the
			// block ends.
			using (IDisposable updateScope = VOFf(true))
			{
				popupOptions.Visible = linkWindowAction.IsPopup;
				targetSelector.INJL(linkWindowAction.AllowReloadAndBack);
			}
		}

		/// <summary>
		/// Forwards to the target selector's hN8p.
		/// </summary>
		public override void DLaA()
		{
			targetSelector.hN8p();
		}

		private readonly Quaratia.DocumentModel.Interaction.IxLinkWindowAction linkWindowAction;

		private readonly JN4Q.QN4o popupOptions;

		private readonly RN8J.lN88 targetSelector;
	}
}

namespace gN4w
{
	/// <summary>
	/// Dropdown that maps list positions 0 to 3 to the link types Current, New, Popup and Parent,
	/// and writes the user's choice back to the link-window action.
	/// </summary>
	public class zN4E : Quaratia.Components.ComboBox
	{
		public zN4E(Quaratia.DocumentModel.Interaction.IxLinkWindowAction action)
		{
			dLvA.DLvO.MTTr();
			linkWindowAction = action;
			AutoSizeDropDownWidth = true;
			// The order of these four strings must match the indices used in the switch below and
			// in GetSelectedLinkType; reordering one without the others selects the wrong type.
			PONF(new string[] { AIVB.sIVi.UIVh(lLQ0.ELQe.ULf1(89792)), AIVB.sIVi.UIVh(lLQ0.ELQe.ULf1(89824)), AIVB.sIVi.UIVh(lLQ0.ELQe.ULf1(89856)), AIVB.sIVi.UIVh(lLQ0.ELQe.ULf1(89884)) });
			IsEditable = false;
			OpenOnClick = true;
			Quaratia.DocumentModel.Interaction.LinkType linkType = linkWindowAction.CurrentLinkType;
			// A link type outside the four listed cases calls no MOrh, so the dropdown keeps its
			// default selection.
			switch (linkType)
			{
				case Quaratia.DocumentModel.Interaction.LinkType.Current:
					MOrh(0);
					break;
				case Quaratia.DocumentModel.Interaction.LinkType.New:
					MOrh(1);
					break;
				case Quaratia.DocumentModel.Interaction.LinkType.Popup:
					MOrh(2);
					break;
				case Quaratia.DocumentModel.Interaction.LinkType.Parent:
					MOrh(3);
					break;
			}

			// Attached after the initial index is set, so setting that index above does not reach
			// this handler.
			SelectedIndexChanged += new EventHandler(OnSelectionChanged);
		}

		[System.Runtime.CompilerServices.SpecialName]
		private Quaratia.DocumentModel.Interaction.LinkType GetSelectedLinkType()
		{
			// Any index outside 0 to 3, for example -1 when nothing is selected, maps to
			// LinkType.Invalid.
			int selectedIndex = cOrm();
			switch (selectedIndex)
			{
				case 0:
					return Quaratia.DocumentModel.Interaction.LinkType.Current;
				case 1:
					return Quaratia.DocumentModel.Interaction.LinkType.New;
				case 2:
					return Quaratia.DocumentModel.Interaction.LinkType.Popup;
				case 3:
					return Quaratia.DocumentModel.Interaction.LinkType.Parent;
				default:
					return Quaratia.DocumentModel.Interaction.LinkType.Invalid;
			}
		}

		private void OnSelectionChanged(object sender, EventArgs e)
		{
			linkWindowAction.CurrentLinkType = GetSelectedLinkType();
		}

		private readonly Quaratia.DocumentModel.Interaction.IxLinkWindowAction linkWindowAction;
	}
}


namespace CN57
{
	/// <summary>
	/// Editor for a set-image action on one style state. The dropdown switches between a swatch
	/// editor at index 0 and an asset text row with a browse button at index 1.
	/// </summary>
	public class wN5k : kgcm.lgct<og3Y.IxSetImageAction>
	{
		public wN5k(qsM.MsA project)
		{
			dLvA.DLvO.MTTr();
			this.project = project;
			BuildLayout();
			// EO9n(45d) is called only after BuildLayout has created all the controls.
			EO9n(45d);
		}

		private void BuildLayout()
		{
			Content = new hOM0.wOMe(true, 4d, true, (IEnumerable<XOFN.YOFg>)null);

			nUd5.yUdP header = new nUd5.yUdP("", null, Quaratia.Platform.AxStringAlignment.Near, Quaratia.Platform.AxStringAlignment.Center, Quaratia.Platform.ControlSize.Regular, true);
			header.UO9S(true);
			header.VerticalAlignment = Quaratia.Platform.AxStringAlignment.Center;
			header.Font = FNaU.aNa1.mNaW;
			// The header starts with the text for id 31572; the State setter replaces it with the
			// state's name in upper case.
			header.jLZp(lLQ0.ELQe.ULf1(31572));
			headerLabel = header;

			WUWq.GridDefinition grid = new WUWq.GridDefinition();
			grid.bUWD(new iU02.GridSize[] { iU02.GridSize.VUWy });
			// The first column takes GridSize.Proportional(1, 60, 200) and holds the dropdown; the
			// second takes PUWI and holds either the swatch panel or the asset row.
			grid.iUWR(new iU02.GridSize[] { iU02.GridSize.Proportional(1d, 60d, 200d), iU02.GridSize.PUWI });
			grid.pUWp(18d);
			contentGrid = grid;

			Quaratia.Components.ComboBox dropdown = new Quaratia.Components.ComboBox();
			dropdown.IsEditable = false;
			dropdown.OpenOnClick = true;
			dropdown.PONF(new string[] { AIVB.sIVi.UIVh(lLQ0.ELQe.ULf1(84232)), AIVB.sIVi.UIVh(lLQ0.ELQe.ULf1(89310)) });
			modeDropdown = dropdown;
			modeDropdown.nON7(new EventHandler<B148.r144>(OnModeChanged));

			FUkl.dUkK swatchEditor = new FUkl.dUkK(false);
			// Only the editor's PUk7 button is kept in a field; swatchPanel wraps the whole editor
			// and is what gets swapped into the grid.
			swatchButton = swatchEditor.PUk7;
			swatchButton.Text = "";
			swatchButton.uUky(new global::Geometry.Size2D(28d, 28d));
			swatchButton.MUkO(new global::Geometry.Size2D(28d, 28d));
			swatchPanel = bNgR.TNgC.CNNe(swatchEditor);
			swatchButton.iUkB(new EventHandler(OnSwatchChanged));
			swatchButton.sUkG(new EventHandler(OnSwatchCleared));
			swatchEditor.xUkD.GOLJ(new EventHandler<b14t.c14w>(OnPickRequested));

			// jNaL returns the row and hands out its text box and button through out parameters;
			// both are then added to the row.
			assetRow = FNaU.aNa1.jNaL("", out assetTextBox, out browseButton, double.MaxValue);
			assetTextBox.FUv8(new EventHandler(OnAssetTextChanged));
			browseButton.GOLJ(new EventHandler<b14t.c14w>(OnBrowseClicked));
			assetRow.WOFX(new XOFN.YOFg[] { assetTextBox, browseButton });

			vUEa.oUEl dropdownHost = new vUEa.oUEl(Quaratia.Platform.LayoutAlignment.Fill, Quaratia.Platform.LayoutAlignment.Center, default(BAW8.BoundingBox));
			dropdownHost.Content = modeDropdown;
			// The grid starts in swatch mode; OnModeChanged swaps its last child to change mode.
			contentGrid.WOFX(new XOFN.YOFg[] { dropdownHost, swatchPanel });

			Content.WOFX(new XOFN.YOFg[] { headerLabel, contentGrid });
		}

		/// <summary>
		/// Loads the action's image for State. If HasImageSource is true it shows swatch mode with
		/// GetImageSourceType; otherwise it shows asset mode with the scope and text.
		/// </summary>
		protected override void tLKO()
		{
			if (Wgce() == null)
			{
				return;
			}

			if (Wgce().HasImageSource(State))
			{
				SOWk.CacheableImageSource swatch = Wgce().GetImageSourceType(State);
				// The mode is selected before the swatch is set. If this selection runs
				// OnModeChanged, its reset to Empty happens first and the loaded swatch is kept.
				modeDropdown.MOrh(0);
				swatchButton.aUk9(swatch);
			}
			else
			{
				selectedAsset = Wgce().GetImageScope(State);
				string assetText = Wgce().GetImageSource(State);
				modeDropdown.MOrh(1);
				// Set after MOrh(1) for the same reason: a mode change clears the text box.
				assetTextBox.Text = assetText;
			}
		}

		private void OnModeChanged(object sender, B148.r144 e)
		{
			if (Wgce() == null)
			{
				return;
			}

			// Index 0 means swatch; any other index, including -1, takes the asset branch.
			if (modeDropdown.cOrm() == 0)
			{
				swatchButton.aUk9(SOWk.CacheableImageSource.Empty);
				// Removes whatever is last in the grid and appends the chosen editor, so the grid
				// always holds the dropdown host and exactly one editor.
				contentGrid.ALWB(eVaz.mVap.Last<XOFN.YOFg>((IEnumerable<XOFN.YOFg>)contentGrid));
				contentGrid.vOFS(swatchPanel, true);
			}
			else
			{
				assetTextBox.Text = "";
				// Sends the cleared text to the action through the same path as typing, rather
				// than relying on the Text setter to raise the change event.
				OnAssetTextChanged(this, EventArgs.Empty);
				contentGrid.ALWB(eVaz.mVap.Last<XOFN.YOFg>((IEnumerable<XOFN.YOFg>)contentGrid));
				contentGrid.vOFS(assetRow, true);
			}
		}

		private void OnPickRequested(object sender, b14t.c14w e)
		{
			// A null result, when no image was picked, leaves the swatch unchanged.
			SOWk.CacheableImageSource? picked = global::Quaratia.Client.DiagramEditing.Helpers.ReadWriteHelpers.PickImage(true);
			if (picked.HasValue)
			{
				swatchButton.aUk9(picked.Value);
			}
		}

		private void OnSwatchCleared(object sender, EventArgs e)
		{
			swatchButton.aUk9(SOWk.CacheableImageSource.Empty);
		}

		private void OnSwatchChanged(object sender, EventArgs e)
		{
			// The swatch value is written to the action only while egcZ is false.
			if (!egcZ)
			{
				Wgce().SetImageSourceType(swatchButton.jUks(), State);
			}
		}

		private void OnAssetTextChanged(object sender, EventArgs e)
		{
			if (!egcZ)
			{
				Wgce().SetImageSource(assetTextBox.Text, selectedAsset, State);
			}
		}

		private void OnBrowseClicked(object sender, b14t.c14w e)
		{
			// Opens the asset chooser with the project, the current asset and the current text;
			// OnAssetChosen receives the result.
			Qgcv(project, selectedAsset, assetTextBox.Text, false, new Action<lyIT.IyIH, string>(OnAssetChosen));
		}

		private void OnAssetChosen(lyIT.IyIH asset, string assetText)
		{
			// Unlike the text-changed handler, this writes to the action without checking egcZ.
			selectedAsset = asset;
			assetTextBox.Text = assetText;
			Wgce().SetImageSource(assetTextBox.Text, selectedAsset, State);
		}

		private nUd5.yUdP headerLabel;

		private Quaratia.Components.ComboBox modeDropdown;

		private hOM0.wOMe swatchPanel;

		private BUaS.PUaZ swatchButton;

		private WUWq.GridDefinition assetRow;

		private KUQl.PUQK assetTextBox;

		private EOVT.MOVH browseButton;

		private WUWq.GridDefinition contentGrid;

		private readonly qsM.MsA project;

		private lyIT.IyIH selectedAsset;

		private Quaratia.Platform.ObjectPersistanceContext.IxStyleState state;

		/// <summary>
		/// Setting State also rebuilds the header from the state's name and upper-cases it; tLKO
		/// and every setter call read this value.
		/// </summary>
		public Quaratia.Platform.ObjectPersistanceContext.IxStyleState State
		{
			get
			{
				return state;
			}
			set
			{
				state = value;
				headerLabel.Text = AIVB.sIVi.CIVm(lLQ0.ELQe.ULf1(185180), new object[] { global::Quaratia.AxDM.StyleInternal.IxStyleStateExt.GetName(State) }).ToUpper();
			}
		}
	}
}
