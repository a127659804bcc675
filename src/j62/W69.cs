/*
 * Builds an input panel that takes a name plus one of two alternative sources, either a typed path
 * or an item picked from elsewhere, and reports whether enough has been entered. The path panel
 * and the selection panel are built separately, and sourceHost shows one of them at a time; DM49
 * tells which one by checking the host's first child. Every text change, pick, reset or source
 * switch goes through UpdateState. UpdateState re-runs IsComplete so readiness always matches the
 * source currently shown. Picking is delegated: the drop button raises pickRequested, and the
 * chosen item comes back through OnPanelData.
 */
using System;
using System.Linq;
using PanelBase = MelsaVan.TeamPanelBase;
using StackPanel = VnM.jni;
using GridPanel = global::MelsaVan.Models.Grid.GridTrackSizeList;
using Label = V0H.TextLabel;
using TextInput = P0y.H0b;
using IconButton = IH5.vHg;
using DropButton = QfU.efX;
using Element = GnV.JnP;
using Thickness = global::Quaratia.RectD;
using GridLength = global::MelsaVan.Models.Grid.GridTrackSize;
using ControlSize = Quaratia.Platform.ControlSize;
using ClickArgs = C20.a2t;
using PaintArgs = rvy.pvb;
using Icons = uvO.Hv0;
using Localizer = hVv.VV2;
using TextTools = global::MelsaVan.StringExtensions;
using Border = rxAc.PathData;
using Rect = nxqb.IPointQuad;
using DrawingContext = Ix7j.jx7C;
using ThemeColor = nxAg.NxAU;
using Theme = norratra.HtN;
using ItemEntry = Xjt.gjv.fDK;
using DataArgs = fQd.wQx.Pee;
using EventList = rVz.qVm;

namespace j62 {
    using StringTable = wxDc.FxDB;
		public class W69 : PanelBase {
		private string name;
		private string selectedKey;
		private string path;
		private string selectedDetail;
		private readonly StackPanel pathPanel;
		private readonly StackPanel selectionPanel;
		private readonly Element sourceHost;
		private TextInput pathInput;
		private Label selectionLabel;
		private readonly EventList pickRequested;

		/// <summary>
		/// UpdateState runs here only when a3j.f3C.pTQ5() returns true; the base handler runs
		/// either way.
		/// </summary>
		protected override void BCsl(EventArgs e) {
			if (a3j.f3C.pTQ5()) {
				UpdateState();
			}

			base.BCsl(e);
		}

		private void OnNameChanged(object sender, EventArgs e) {
			SetName(((TextInput)sender).Text);
			UpdateState();
		}

		public string AM4K() {
			return name;
		}

		private void SetName(string value) {
			name = value;
		}

		public string HM4E() {
			return selectedKey;
		}

		private void SetSelectedKey(string value) {
			selectedKey = value;
		}

		public string HM4Z() {
			return path;
		}

		private void SetPath(string value) {
			path = value;
		}

		public string qM4D() {
			return selectedDetail;
		}

		private void SetSelectedDetail(string value) {
			selectedDetail = value;
		}

		private StackPanel CreatePathPanel() {
			StackPanel panel;
			Label caption;
			IconButton switchButton;
			double width;
			panel = new StackPanel(true, 0d, true, null);
			caption = new Label("", null, Quaratia.Platform.AxStringAlignment.Near, Quaratia.Platform.AxStringAlignment.Center, ControlSize.Regular, true);
			caption.Text = Localizer.DT1g(StringTable.bJku(163588));
			caption.JvrU(ControlSize.Small);
			caption.Margin = new Thickness(0d, 0d, 0d, 2d);
			TextInput input = new TextInput();
			input.tvjr(Localizer.DT1g(StringTable.bJku(163588)));
			width = 220d;
			// The panel's minimum width is tied to the input width, so the panel never becomes
			// narrower than the 220-wide path box.
			MinimumWidth = width;
			input.Width = width;
			input.nvLH(ControlSize.RegularTallLargeFont);
			input.Jvje(false);
			pathInput = input;
			// Each edit copies the text into path and recomputes readiness, so HM4Z always
			// reflects the box contents.
			pathInput.qvzJ(OnPathChanged);
			switchButton = new IconButton(Icons.browse, StringTable.bJku(163618), 4d);
			switchButton.ebM(ControlSize.Small);
			switchButton.OC6(brush => Theme.avcn().QvET().Pm7S());
			switchButton.JCn(pen => Theme.avcn().QvET().lm7n(1d));
			switchButton.Margin = new Thickness(0d, 9d, 0d, 0d);
			switchButton.tCH(new Thickness(0d, 0d, 0d, 2d));
			switchButton.osDP(OnSwitchClick);
			panel.AddControls(new Element[] {
				caption,
				pathInput,
				switchButton
			});

			return panel;
		}

		private void OnPathChanged(object sender, EventArgs e) {
			SetPath(((TextInput)sender).Text);
			UpdateState();
		}

		private StackPanel CreateSelectionPanel() {
			StackPanel panel;
			GridPanel selectionBox;
			DropButton pickButton;
			IconButton switchButton;
			Label caption;
			panel = new StackPanel(true, 0d, true, null);
			panel.zsCZ(2d);
			caption = new Label("", null, Quaratia.Platform.AxStringAlignment.Near, Quaratia.Platform.AxStringAlignment.Center, ControlSize.Regular, true);
			caption.Text = Localizer.DT1g(StringTable.bJku(163672));
			caption.JvrU(ControlSize.Small);
			// One row with a fixed height of 30, and two columns: the label takes the proportional
			// share and the pick button fits its content.
			selectionBox = new GridPanel();
			selectionBox.nshJ(new GridLength[] {
				GridLength.Fixed(30d, double.MinValue)
			});
			selectionBox.Oshq(new GridLength[] {
				GridLength.OneProportion,
				GridLength.Fit
			});
			selectionBox.KeyPress += OnSelectionBoxPaint;
			selectionLabel = new Label("", null, Quaratia.Platform.AxStringAlignment.Near, Quaratia.Platform.AxStringAlignment.Center, ControlSize.Regular, true);
			selectionLabel.Text = Localizer.DT1g(StringTable.bJku(163712));
			selectionLabel.JvrU(ControlSize.RegularDoubleTall);
			selectionLabel.Margin = new Thickness(5d, 0d, 0d, 0d);
			pickButton = new DropButton();
			pickButton.Margin = new Thickness(0d, 8d, 10d, 8d);
			pickButton.osDP(OnPickClick);
			selectionBox.AddControls(new Element[] {
				selectionLabel,
				pickButton
			});
			switchButton = new IconButton(Icons.add, StringTable.bJku(163750), 4d);
			switchButton.ebM(ControlSize.Small);
			switchButton.OC6(brush => Theme.avcn().QvET().Pm7S());
			switchButton.JCn(pen => Theme.avcn().QvET().lm7n(1d));
			switchButton.Margin = new Thickness(0d, 7d, 0d, 0d);
			switchButton.tCH(new Thickness(0d, 0d, 0d, 3d));
			switchButton.osDP(OnSwitchClick);
			panel.AddControls(new Element[] {
				caption,
				selectionBox,
				switchButton
			});

			return panel;
		}

		/// <summary>
		/// Draws a rounded outline with width 1 and corner radius 2 around the sender's client
		/// rectangle, using the theme's primary border color.
		/// </summary>
		private void OnSelectionBoxPaint(object sender, PaintArgs e) {
			Element box;
			Border border;
			box = (Element)sender;
			e.uvkq();
			border = new Border(1d, Quaratia.Platform.BoxModel.BorderBox);
			border.AddRoundedRectangle((Rect)box.ClientRectangle, 2d, Quaratia.Platform.Position.All);
			DrawingContext context = e.uvkq();
			ThemeColor borderColor = Theme.avcn().PrimaryBorderColor;
			context.tCyd(borderColor.lm7n(1d), border);
		}

		/// <summary>
		/// Payloads that are not an ItemEntry are ignored. For an entry, its key and detail are
		/// stored, the label shows the entry text, and readiness is recomputed.
		/// </summary>
		protected internal override void OnPanelData(object sender, DataArgs e) {
			ItemEntry entry;
			entry = e.ayD2() as ItemEntry;
			if (entry != null) {
				SetSelectedKey(entry.wy5l());
				SetSelectedDetail(entry.Ty5Q());
				selectionLabel.Text = selectionLabel.TsDe(entry.Text, 150d, true, false);
				UpdateState();
			}
		}

		/// <summary>
		/// Clicks are forwarded to subscribers, who must supply the picked item, which this panel
		/// receives back through OnPanelData.
		/// </summary>
		private void OnPickClick(object sender, ClickArgs e) {
			pickRequested.Raise(sender, e);
		}

		/// <summary>
		/// Handlers added here receive every pick-button click; mM4V removes them again.
		/// </summary>
		public void GM4F(EventHandler handler) {
			pickRequested.Add(handler, true);
		}

		public void mM4V(EventHandler handler) {
			pickRequested.Remove(handler);
		}

		/// <summary>
		/// A name is always required, and the second required value depends on which source is
		/// shown. For example, in path mode with name "a" and an empty path the result is false; in
		/// selection mode with name "a" and key "k" it is true.
		/// </summary>
		private bool IsComplete() {
			if (DM49()) {
				if (TextTools.IsEmpty(AM4K())) {
					return false;
				}

				return !TextTools.IsEmpty(HM4Z());
			}

			if (TextTools.IsEmpty(AM4K())) {
				return false;
			}

			return !TextTools.IsEmpty(HM4E());
		}

		/// <summary>
		/// Restores the placeholder label and clears the key, which makes selection mode
		/// incomplete. selectedDetail keeps its previous value, so qM4D still returns it.
		/// </summary>
		public void FM4k() {
			selectionLabel.Text = Localizer.DT1g(StringTable.bJku(163712));
			SetSelectedKey(null);
			UpdateState();
		}

		private void UpdateState() {
			OnReadyChanged(IsComplete());
		}

		public bool DM49() {
			// This requires sourceHost to hold at least one child, because First throws on an
			// empty sequence.
			return sourceHost.rs7e().First() == pathPanel;
		}

		/// <summary>
		/// Both switch buttons share this handler, so each click swaps to the other panel.
		/// Readiness is recomputed right after the swap because IsComplete checks a different field
		/// in each mode.
		/// </summary>
		private void OnSwitchClick(object sender, ClickArgs e) {
			if (DM49()) {
				sourceHost.ReplaceControl(pathPanel, selectionPanel);
				UpdateState();
			} else {
				sourceHost.ReplaceControl(selectionPanel, pathPanel);
				UpdateState();
			}
		}
	}
}
