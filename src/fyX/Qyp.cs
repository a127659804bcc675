using System;
using System.Collections.Generic;
using MelsaVan.Models.Grid;
using Quaratia.Platform;
using Quaratia.Platform.ObjectPersistanceContext;

namespace fyX
{
	/// <summary>
	/// The editor of one style state of a set-image action (iyW.TyD builds one per state): a
	/// dropdown picks whether the state shows a fixed image or a value; the first shows an image
	/// box with a pick button, the second a text box with an edit button. Port of build A's
	/// CN57.wN5k (made by vN5u.jN5S where TyD makes this; declared in qN4O/WidgetPanel.cs).
	/// </summary>
	/// <remarks>
	/// Texts: the dropdown's two entries and the header's style name use build C ids pinned at
	/// matched sites (A's ULf1(84232) is C's bJku(85148) for the image item of the image style
	/// inspector, ULf1(89310) is bJku(90226) for the value key of a property value, ULf1(31572) is
	/// bJku(32816) for the style name of a panel header). The header text (A: ULf1(185180) with
	/// the state's name) is bJku(181072), held at the same site by the readable twin
	/// Quaratia/Controls/StateFillEditor.cs, whose other ids there are the three above.
	/// </remarks>
	public class Qyp : jGp.oGD<Models.Interactions.Widgets.SetImageActionModel>
	{
		public Qyp(hdw.Xdn project)
		{
			VxDz.txDm.oWct5B();
			this.project = project;
			BuildLayout();
			MinimumHeight = 45d;
		}

		private void BuildLayout()
		{
			Content = new VnM.jni(true, 4d, true, (IEnumerable<GnV.JnP>)null);

			V0H.TextLabel header = new V0H.TextLabel("", null, AxStringAlignment.Near, AxStringAlignment.Center, ControlSize.Regular, true);
			header.Qs8T(true);
			header.VerticalAlignment = AxStringAlignment.Center;
			header.Font = JbL.sbj.lMG8;
			header.SetStyleName(wxDc.FxDB.bJku(32816));
			headerLabel = header;

			GridTrackSizeList grid = new GridTrackSizeList();
			grid.nshJ(new GridTrackSize[] { GridTrackSize.Fit });
			// Two columns: the dropdown takes one share between 60 and 200 wide, the second holds
			// whichever editor the mode shows.
			grid.Oshq(new GridTrackSize[] { GridTrackSize.Proportional(1d, 60d, 200d), GridTrackSize.OneProportion });
			grid.eshP(18d);
			contentGrid = grid;

			Qf6.QfZ dropdown = new Qf6.QfZ();
			dropdown.zskA(false);
			dropdown.ys3i(true);
			dropdown.Ms3A(new string[] { hVv.VV2.DT1g(wxDc.FxDB.bJku(85148)), hVv.VV2.DT1g(wxDc.FxDB.bJku(90226)) });
			modeDropdown = dropdown;
			modeDropdown.Ns1g(new EventHandler(OnModeChanged));

			dOs.q0z imageEditor = new dOs.q0z(false);
			imageBox = imageEditor.Qsmn;
			imageBox.Text = "";
			imageBox.YsmB(new global::Quaratia.SizeD(28d, 28d));
			imageBox.Csmq(new global::Quaratia.SizeD(28d, 28d));
			imagePanel = PropertyPanels.PropertiesEditor.CreateAlignmentLayout(imageEditor);
			imageBox.psmQ(new EventHandler(OnImageChanged));
			imageBox.lsmI(new EventHandler(OnImageCleared));
			imageEditor.OsmU.osDP(new EventHandler<C20.a2t>(OnPickRequested));

			valueRow = JbL.sbj.bMGB("", out valueTextBox, out editButton, double.MaxValue);
			valueTextBox.qvzJ(new EventHandler(OnValueTextChanged));
			editButton.osDP(new EventHandler<C20.a2t>(OnEditClicked));
			// Build A adds the text box and button to the row a second time here; bMGB has
			// already placed them (the button in its own host), so that step is left out.

			Tto.JnPProvider dropdownHost = new Tto.JnPProvider(LayoutAlignment.Fill, LayoutAlignment.Center, default(global::Quaratia.RectD));
			dropdownHost.Content = modeDropdown;
			contentGrid.AddControls(new GnV.JnP[] { dropdownHost, imagePanel });

			Content.AddControls(new GnV.JnP[] { headerLabel, contentGrid });
		}

		protected override void jC6O()
		{
			// Nothing to load until a target object is bound.
			if (Itpl() == null)
			{
				return;
			}

			// The stored state decides the mode; loading selects the dropdown index, which also
			// swaps the visible editor through OnModeChanged.
			if (Itpl().IsStaticImage(State))
			{
				BmV.ImageAsset image = Itpl().GetStaticImage(State);
				modeDropdown.Fsku(0);
				imageBox.csmg(image);
			}
			else
			{
				// selectedScope is set before the text so writes triggered by the text change
				// carry the matching scope.
				selectedScope = Itpl().GetImageLiteralScope(State);
				string text = Itpl().GetImageLiteralText(State);
				modeDropdown.Fsku(1);
				valueTextBox.Text = text;
			}
		}

		private void OnModeChanged(object sender, EventArgs e)
		{
			if (Itpl() == null)
			{
				return;
			}

			// The grid's last child is always the current mode editor, so it is removed and
			// replaced rather than appended.
			if (modeDropdown.sskJ() == 0)
			{
				// Switching to image mode resets the image box to no image.
				imageBox.csmg(BmV.ImageAsset.Empty);
				contentGrid.RemoveControl(Wgh.zgc.Last<GnV.JnP>(contentGrid.rs7e()));
				contentGrid.AddControl(imagePanel, true);
			}
			else
			{
				valueTextBox.Text = "";
				// Called directly so clearing the value is written to the target even if setting
				// an identical empty text raises no change event.
				OnValueTextChanged(this, EventArgs.Empty);
				contentGrid.RemoveControl(Wgh.zgc.Last<GnV.JnP>(contentGrid.rs7e()));
				contentGrid.AddControl(valueRow, true);
			}
		}

		private void OnPickRequested(object sender, C20.a2t e)
		{
			BmV.ImageAsset? picked = hKg.eKU.OyKP(true);
			if (picked.HasValue)
			{
				imageBox.csmg(picked.Value);
			}
		}

		private void OnImageCleared(object sender, EventArgs e)
		{
			imageBox.csmg(BmV.ImageAsset.Empty);
		}

		private void OnImageChanged(object sender, EventArgs e)
		{
			// btpb guards against writing back while values are being loaded into the controls.
			if (!btpb)
			{
				Itpl().SetImagePathToImage(imageBox.tsmi(), State);
			}
		}

		private void OnValueTextChanged(object sender, EventArgs e)
		{
			if (!btpb)
			{
				Itpl().SetImagePathToLiteral(valueTextBox.Text, selectedScope, State);
			}
		}

		private void OnEditClicked(object sender, C20.a2t e)
		{
			utpE(project, selectedScope, valueTextBox.Text, false, new Action<lFX.aFp, string>(OnValueEdited));
		}

		private void OnValueEdited(lFX.aFp scope, string text)
		{
			selectedScope = scope;
			valueTextBox.Text = text;
			// Written explicitly since the text box event is skipped while btpb is set and the
			// scope changes even when the text does not.
			Itpl().SetImagePathToLiteral(valueTextBox.Text, selectedScope, State);
		}

		private V0H.TextLabel headerLabel;

		private Qf6.QfZ modeDropdown;

		private VnM.jni imagePanel;

		private y0m.v0w imageBox;

		private GridTrackSizeList valueRow;

		private P0y.H0b valueTextBox;

		private Kfp.bfW editButton;

		private GridTrackSizeList contentGrid;

		private readonly hdw.Xdn project;

		private lFX.aFp selectedScope;

		private IxStyleState state;

		/// <summary>
		/// The style state this editor shows. Setting it also writes the state's name, upper-cased,
		/// into the header, so the header label must exist first.
		/// </summary>
		public IxStyleState State
		{
			get { return state; }
			set
			{
				state = value;
				headerLabel.Text = hVv.VV2.IT1i(wxDc.FxDB.bJku(181072), new object[] { global::Quaratia.AxDM.StyleInternal.IxStyleStateExt.GetName(State) }).ToUpper();
			}
		}
	}
}
