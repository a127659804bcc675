/*
 * Builds a pin-settings dialog for diagram panels. It has a pin-to-browser checkbox, horizontal
 * and vertical panels that each hold three alignment radios and an offset field, and an extra
 * checkbox. The constructor copies one panel's settings into private fields, and BuildLayout
 * creates and nests the controls and loads those fields into them. Event handlers then copy user
 * edits back into the fields. Pin, offset and extra values are stored as soon as their controls
 * change, while the two alignments are stored only when ApplyAlignment runs.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using Quaratia;
using Quaratia.Platform;
using Quaratia.DocumentModel.Objects;

namespace qbu
{
    public class Tbq : H4h.k4c
    {
		private Htz.utm _pinCheckBox;
		private R02.d09 _horizontalPanel;
		private ctw.ltn _leftRadio;
		private ctw.ltn _centerRadio;
		private ctw.ltn _rightRadio;
		private R0q.G07 _horizontalOffset;
		private R02.d09 _verticalPanel;
		private ctw.ltn _topRadio;
		private ctw.ltn _middleRadio;
		private ctw.ltn _bottomRadio;
		private R0q.G07 _verticalOffset;
		private Htz.utm _extraCheckBox;
		/// <summary>
		/// The panel's rectangle in the diagram; its X and Y become the offset shown when the left
		/// or top radio is clicked.
		/// </summary>
		private gxqi.Qxqy _location;
		/// <summary>
		/// Working copy of the settings; the accessor methods below read and write these fields,
		/// not the panel.
		/// </summary>
		private bool _pinToBrowser;
		private PinAlignment _horizontalAlignment;
		private PinAlignment _verticalAlignment;
		private double _horizontalOffsetValue;
		private double _verticalOffsetValue;
		private bool _extraOption;
		/// <summary>
		/// The dialog starts from the first panel's pin settings and position; the radios show the
		/// stored alignments, and ApplyAlignment reads them back when the dialog closes.
		/// </summary>
		public Tbq(IEnumerable<DynamicPanel> panels)
		{
			// Only this first panel's values seed the dialog; the other panels in the sequence are
			// not read here.
			DynamicPanel first = Wgh.zgc.First<DynamicPanel>(panels);
			_pinToBrowser = first.IsFixed;
			_horizontalAlignment = first.HorizontalPinAlignment;
			_horizontalOffsetValue = first.HorizontalPinMargin;
			_verticalAlignment = first.VerticalPinAlignment;
			_verticalOffsetValue = first.VerticalPinMargin;
			_extraOption = first.KeepPinnedInFront;
			_location = first.RectInDiagram;
			BuildLayout();
			// Only center/right and middle/bottom are set from the stored alignments; left and top
			// were marked selected in BuildLayout, so a Near alignment leaves them as built.
			_centerRadio.Selected = _horizontalAlignment == PinAlignment.Center;
			_rightRadio.Selected = _horizontalAlignment == PinAlignment.Far;
			_middleRadio.Selected = _verticalAlignment == PinAlignment.Center;
			_bottomRadio.Selected = _verticalAlignment == PinAlignment.Far;
			// ApplyAlignment is handed to qhp5().VhA8, so the alignment fields change only when it
			// is invoked, not while radios are clicked.
			qhp5().VhA8(ApplyAlignment);
		}
		private void BuildLayout()
		{
			global::MelsaVan.Models.Grid.GridTrackSizeList root = new global::MelsaVan.Models.Grid.GridTrackSizeList();
			// Five Fit entries and one OneProportion entry; the five match the five controls added
			// to root at the end of this method.
			root.nshJ(new global::MelsaVan.Models.Grid.GridTrackSize[] { global::MelsaVan.Models.Grid.GridTrackSize.Fit, global::MelsaVan.Models.Grid.GridTrackSize.Fit, global::MelsaVan.Models.Grid.GridTrackSize.Fit, global::MelsaVan.Models.Grid.GridTrackSize.Fit, global::MelsaVan.Models.Grid.GridTrackSize.Fit });
			root.Oshq(new global::MelsaVan.Models.Grid.GridTrackSize[] { global::MelsaVan.Models.Grid.GridTrackSize.OneProportion });
			root.eshP(10d);
			V0H.TextLabel heading = new V0H.TextLabel("", null, AxStringAlignment.Near, AxStringAlignment.Center, ControlSize.Regular, true) { Text = hVv.VV2.DT1g(wxDc.FxDB.bJku(178086)) };
			_pinCheckBox = new Htz.utm("", ControlSize.Regular, true, false, false, true) { Text = hVv.VV2.DT1g(wxDc.FxDB.bJku(178332)) };
			_pinCheckBox.Margin = new global::Quaratia.RectD(0d, 5d, 0d, 0d);
			_horizontalPanel = new R02.d09 { Text = hVv.VV2.DT1g(wxDc.FxDB.bJku(178378)) };
			_horizontalPanel.Margin = new global::Quaratia.RectD(0d, 10d, 0d, 0d);

			VnM.jni horizontalStack = new VnM.jni(true, 0d, true, (IEnumerable<GnV.JnP>)null);
			horizontalStack.zsCZ(10d);
			x0G.g08 horizontalOptions = new x0G.g08();
			global::MelsaVan.Models.Grid.GridTrackSizeList horizontalRow = new global::MelsaVan.Models.Grid.GridTrackSizeList();
			horizontalRow.nshJ(new global::MelsaVan.Models.Grid.GridTrackSize[] { global::MelsaVan.Models.Grid.GridTrackSize.Fit });
			// Three 70-wide tracks, one per radio added later; the offset rows below use two
			// 50-wide tracks for the label and the field.
			horizontalRow.Oshq(new global::MelsaVan.Models.Grid.GridTrackSize[] { global::MelsaVan.Models.Grid.GridTrackSize.Fixed(70d, double.MinValue), global::MelsaVan.Models.Grid.GridTrackSize.Fixed(70d, double.MinValue), global::MelsaVan.Models.Grid.GridTrackSize.Fixed(70d, double.MinValue) });
			horizontalRow.eshP(10d);
			_leftRadio = new ctw.ltn("", ControlSize.Regular, true, false, false, true) { Text = hVv.VV2.DT1g(wxDc.FxDB.bJku(63084)), Selected = true };
			// Among the horizontal radios, only left gets a click handler, which toggles the
			// offset field.
			_leftRadio.Av6m(OnLeftClicked);
			_centerRadio = new ctw.ltn("", ControlSize.Regular, true, false, false, true) { Text = hVv.VV2.DT1g(wxDc.FxDB.bJku(63068)) };
			_rightRadio = new ctw.ltn("", ControlSize.Regular, true, false, false, true) { Text = hVv.VV2.DT1g(wxDc.FxDB.bJku(63054)) };
			global::MelsaVan.Models.Grid.GridTrackSizeList horizontalOffsetRow = new global::MelsaVan.Models.Grid.GridTrackSizeList();
			horizontalOffsetRow.nshJ(new global::MelsaVan.Models.Grid.GridTrackSize[] { global::MelsaVan.Models.Grid.GridTrackSize.Fit });
			horizontalOffsetRow.Oshq(new global::MelsaVan.Models.Grid.GridTrackSize[] { global::MelsaVan.Models.Grid.GridTrackSize.Fixed(50d, double.MinValue), global::MelsaVan.Models.Grid.GridTrackSize.Fixed(50d, double.MinValue) });
			horizontalOffsetRow.eshP(5d);
			// Uses the same text id as the vertical offset label.
			V0H.TextLabel horizontalOffsetLabel = new V0H.TextLabel("", null, AxStringAlignment.Near, AxStringAlignment.Center, ControlSize.Regular, true) { Text = hVv.VV2.DT1g(wxDc.FxDB.bJku(172672)) };
			_horizontalOffset = new R0q.G07(true);

			_verticalPanel = new R02.d09 { Text = hVv.VV2.DT1g(wxDc.FxDB.bJku(178410)) };
			_verticalPanel.Margin = new global::Quaratia.RectD(0d, 10d, 0d, 0d);
			VnM.jni verticalStack = new VnM.jni(true, 0d, true, (IEnumerable<GnV.JnP>)null);
			verticalStack.zsCZ(10d);
			x0G.g08 verticalOptions = new x0G.g08();
			global::MelsaVan.Models.Grid.GridTrackSizeList verticalRow = new global::MelsaVan.Models.Grid.GridTrackSizeList();
			verticalRow.nshJ(new global::MelsaVan.Models.Grid.GridTrackSize[] { global::MelsaVan.Models.Grid.GridTrackSize.Fit });
			verticalRow.Oshq(new global::MelsaVan.Models.Grid.GridTrackSize[] { global::MelsaVan.Models.Grid.GridTrackSize.Fixed(70d, double.MinValue), global::MelsaVan.Models.Grid.GridTrackSize.Fixed(70d, double.MinValue), global::MelsaVan.Models.Grid.GridTrackSize.Fixed(70d, double.MinValue) });
			verticalRow.eshP(10d);
			_topRadio = new ctw.ltn("", ControlSize.Regular, true, false, false, true) { Text = hVv.VV2.DT1g(wxDc.FxDB.bJku(63672)), Selected = true };
			// Only top gets a click handler among the vertical radios, mirroring the horizontal
			// group.
			_topRadio.Av6m(OnTopClicked);
			_middleRadio = new ctw.ltn("", ControlSize.Regular, true, false, false, true) { Text = hVv.VV2.DT1g(wxDc.FxDB.bJku(178438)) };
			_bottomRadio = new ctw.ltn("", ControlSize.Regular, true, false, false, true) { Text = hVv.VV2.DT1g(wxDc.FxDB.bJku(63690)) };
			global::MelsaVan.Models.Grid.GridTrackSizeList verticalOffsetRow = new global::MelsaVan.Models.Grid.GridTrackSizeList();
			verticalOffsetRow.nshJ(new global::MelsaVan.Models.Grid.GridTrackSize[] { global::MelsaVan.Models.Grid.GridTrackSize.Fit });
			verticalOffsetRow.Oshq(new global::MelsaVan.Models.Grid.GridTrackSize[] { global::MelsaVan.Models.Grid.GridTrackSize.Fixed(50d, double.MinValue), global::MelsaVan.Models.Grid.GridTrackSize.Fixed(50d, double.MinValue) });
			verticalOffsetRow.eshP(5d);
			V0H.TextLabel verticalOffsetLabel = new V0H.TextLabel("", null, AxStringAlignment.Near, AxStringAlignment.Center, ControlSize.Regular, true) { Text = hVv.VV2.DT1g(wxDc.FxDB.bJku(172672)) };
			_verticalOffset = new R0q.G07(true);

			_extraCheckBox = new Htz.utm("", ControlSize.Regular, true, false, false, true) { Text = hVv.VV2.DT1g(wxDc.FxDB.bJku(178454)) };
			_extraCheckBox.Margin = new global::Quaratia.RectD(0d, 5d, 0d, 0d);

			// Controls are loaded from the fields before any handler is attached below, so these
			// assignments cannot reach the handlers and rewrite the fields.
			_pinCheckBox.Selected = PinToBrowser;
			// The two alignment panels and the extra checkbox are enabled only while pinning is
			// selected.
			_horizontalPanel.SetActive(_pinCheckBox.Selected);
			_horizontalOffset.Value = eMQH();
			_verticalPanel.SetActive(_pinCheckBox.Selected);
			_verticalOffset.Value = zMQ2();
			_extraCheckBox.Selected = rMQe();
			_extraCheckBox.SetActive(_pinCheckBox.Selected);

			_pinCheckBox.Av6m(OnPinClicked);
			_horizontalPanel.AddActiveChangedHandler(OnHorizontalPanelChanged);
			_horizontalOffset.pvXv(OnHorizontalOffsetChanged);
			_verticalPanel.AddActiveChangedHandler(OnVerticalPanelChanged);
			_verticalOffset.pvXv(OnVerticalOffsetChanged);
			_extraCheckBox.Av6m(OnExtraClicked);
			_extraCheckBox.AddActiveChangedHandler(OnExtraChanged);

			// Nesting is built innermost first: rows go into option groups and stacks, stacks into
			// the panels, and finally everything into root, which becomes Content.
			verticalOffsetRow.AddControls(new GnV.JnP[] { verticalOffsetLabel, _verticalOffset });
			verticalRow.AddControls(new GnV.JnP[] { _topRadio, _middleRadio, _bottomRadio });
			verticalOptions.AddControl(verticalRow, true);
			verticalStack.AddControls(new GnV.JnP[] { verticalOptions, verticalOffsetRow });
			_verticalPanel.AddControl(verticalStack, true);
			horizontalOffsetRow.AddControls(new GnV.JnP[] { horizontalOffsetLabel, _horizontalOffset });
			horizontalRow.AddControls(new GnV.JnP[] { _leftRadio, _centerRadio, _rightRadio });
			horizontalOptions.AddControl(horizontalRow, true);
			horizontalStack.AddControls(new GnV.JnP[] { horizontalOptions, horizontalOffsetRow });
			_horizontalPanel.AddControl(horizontalStack, true);
			root.AddControls(new GnV.JnP[] { heading, _pinCheckBox, _horizontalPanel, _verticalPanel, _extraCheckBox });
			Content = root;
		}
		/// <summary>
		/// Stores the pin choice, then enables or disables the three dependent sections to match
		/// it.
		/// </summary>
		private void OnPinClicked(object sender, EventArgs e)
		{
			PinToBrowser = _pinCheckBox.Selected;
			_horizontalPanel.SetActive(_pinCheckBox.Selected);
			_verticalPanel.SetActive(_pinCheckBox.Selected);
			_extraCheckBox.SetActive(_pinCheckBox.Selected);
		}
		/// <summary>
		/// Keeps the pin checkbox in step with the panel's effective active state; OnPinClicked
		/// changes that state, so these two handlers drive each other's controls.
		/// </summary>
		private void OnHorizontalPanelChanged(object sender, EventArgs e)
		{
			_pinCheckBox.Selected = _horizontalPanel.IsEffectivelyActive();
		}
		/// <summary>
		/// Offset edits are stored at once through FMQF, so eMQH reflects them without waiting for
		/// ApplyAlignment.
		/// </summary>
		private void OnHorizontalOffsetChanged(object sender, EventArgs e)
		{
			FMQF(_horizontalOffset.Value);
		}
		private void OnVerticalPanelChanged(object sender, EventArgs e)
		{
			_pinCheckBox.Selected = _verticalPanel.IsEffectivelyActive();
		}
		private void OnVerticalOffsetChanged(object sender, EventArgs e)
		{
			AMQf(_verticalOffset.Value);
		}
		/// <summary>
		/// Stores the extra option as soon as the checkbox is clicked.
		/// </summary>
		private void OnExtraClicked(object sender, EventArgs e)
		{
			GMQc(_extraCheckBox.Selected);
		}
		/// <summary>
		/// Same rule as the panel handlers: the pin checkbox follows the extra checkbox's effective
		/// active state.
		/// </summary>
		private void OnExtraChanged(object sender, EventArgs e)
		{
			_pinCheckBox.Selected = _extraCheckBox.IsEffectivelyActive();
		}
		/// <summary>
		/// With left selected, the offset field is disabled and shows the panel's current X;
		/// otherwise it is enabled and reset to 0. For example, with _location.X of 120, clicking
		/// left shows 120 in a disabled field.
		/// </summary>
		private void OnLeftClicked(object sender, EventArgs e)
		{
			_horizontalOffset.SetActive(!_leftRadio.Selected);
			_horizontalOffset.Value = (_leftRadio.Selected ? _location.X : 0);
		}
		/// <summary>
		/// Vertical counterpart of OnLeftClicked: with top selected the field is disabled and shows
		/// _location.Y, otherwise it is enabled and set to 0.
		/// </summary>
		private void OnTopClicked(object sender, EventArgs e)
		{
			_verticalOffset.SetActive(!_topRadio.Selected);
			_verticalOffset.Value = (_topRadio.Selected ? _location.Y : 0);
		}
		/// <summary>
		/// Center takes precedence over right, and when neither is selected the result is Near, so
		/// the left radio is never read. The vertical axis follows the same rule with middle and
		/// bottom. Example: center unselected and right selected gives Far.
		/// </summary>
		private void ApplyAlignment(object sender, EventArgs e)
		{
			GMQ7(_centerRadio.Selected ? PinAlignment.Center : (_rightRadio.Selected ? PinAlignment.Far : PinAlignment.Near));
			pMQd(_middleRadio.Selected ? PinAlignment.Center : (_bottomRadio.Selected ? PinAlignment.Far : PinAlignment.Near));
		}
		/// <summary>
		/// BuildLayout reads this flag into the checkbox and OnPinClicked writes it back.
		/// </summary>
		public bool PinToBrowser { get { return _pinToBrowser; } set { _pinToBrowser = value; } }
		/// <summary>
		/// Returns the constructor's value until ApplyAlignment calls GMQ7.
		/// </summary>
		public PinAlignment fMQD()
		{
			return _horizontalAlignment;
		}
		public void GMQ7(PinAlignment value)
		{
			_horizontalAlignment = value;
		}
		/// <summary>
		/// Returns the constructor's value until ApplyAlignment calls pMQd.
		/// </summary>
		public PinAlignment NMQ8()
		{
			return _verticalAlignment;
		}
		public void pMQd(PinAlignment value)
		{
			_verticalAlignment = value;
		}
		/// <summary>
		/// Kept current by OnHorizontalOffsetChanged through FMQF; BuildLayout also reads it to
		/// fill the field.
		/// </summary>
		public double eMQH()
		{
			return _horizontalOffsetValue;
		}
		public void FMQF(double value)
		{
			_horizontalOffsetValue = value;
		}
		/// <summary>
		/// Kept current by OnVerticalOffsetChanged through AMQf.
		/// </summary>
		public double zMQ2()
		{
			return _verticalOffsetValue;
		}
		public void AMQf(double value)
		{
			_verticalOffsetValue = value;
		}
		/// <summary>
		/// Seeded from KeepPinnedInFront and updated by OnExtraClicked through GMQc.
		/// </summary>
		public bool rMQe()
		{
			return _extraOption;
		}
		public void GMQc(bool value)
		{
			_extraOption = value;
		}
	}
}
