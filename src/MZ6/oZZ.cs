/*
 * A publish-status popup shown near the bottom right of the editor: it listens to its model's
 * publish state and switches its icon, title, message, two links and two buttons to match. Each
 * state change goes through OnPublishStateChanged to one Show method, and lastState keeps the
 * previous state so a failure can choose its title. The action button cancels during Uploading and
 * copies the prototype URL once links are shown, with a timer that restores its label. Hide stops
 * and disposes both timers, hides child dialogs and cancels the model's work if itSf() reports
 * false, so nothing on the popup should run after it.
 */
using System;
using System.Collections.Generic;
using Quaratia.Client.Operations;
using Quaratia.Platform;

namespace MZ6 {
	public partial class oZZ : mjF.ModelBoundView<z8L.n8j> {

		/// <summary>
		/// Size used as both the starting Size and the MinimumSize; it is set once in the static
		/// constructor to 360 by 65.
		/// </summary>
		public static readonly global::Quaratia.SizeD thz5;

		Ppf.opO editor;
		Y0n.Y0f statusImage;
		V0H.TextLabel titleLabel;
		V0H.TextLabel messageLabel;
		V0H.TextLabel prototypeCaption;
		V0H.TextLabel prototypeLink;
		V0H.TextLabel urlCaption;
		V0H.TextLabel urlLink;
		Eff.wfO actionButton;
		EfK.efS closeButton;
		VnM.jni textPanel;
		/// <summary>
		/// Set only when the action button cancels an upload; without it a Canceled state changes
		/// nothing on screen.
		/// </summary>
		bool reportCancel;
		/// <summary>
		/// Set by ShowCanceled; once true, OnPublishStateChanged returns at once, so the canceled
		/// view stays on screen until the popup hides.
		/// </summary>
		bool finished;
		readonly LO1.jO5 copyFeedbackTimer;
		/// <summary>
		/// Button label saved before the copied text replaces it, and put back by
		/// OnCopyFeedbackTick.
		/// </summary>
		string buttonText;
		/// <summary>
		/// State seen at the end of the previous state change; ShowFailure reads it to pick between
		/// two titles.
		/// </summary>
		ValdeRoPublishState lastState;
		readonly List<nLe.SLK> childDialogs;
		/// <summary>
		/// Location read from IstK.Csxo() right after Show, returned by nhzV.
		/// </summary>
		global::Geometry.Vector2D shownLocation;
		readonly LO1.jO5 autoHideTimer;

		public oZZ(Ppf.opO editor) {
			childDialogs= new List<nLe.SLK>();
			this.editor= editor;
			Size= thz5;
			MinimumSize = thz5;
			IstK.rsxX(this);
			kswS(false);
			var isPC= AppRuntime.AppHost.Options.wCns()== OS.PC;
			CornerRadius= isPC ? 0 : 3;
			IstK.osx6(true);
			IstK.rsaJ(true);
			tCsB(wxDc.FxDB.bJku(132284));
			hs7F(isPC ? BorderStyle.FixedSingle : BorderStyle.None);
			rsw2(isPC);
			IstK.Wsxg(false);
			IstK.Lsx3(false);
			IstK.Asat(false);
			IstK.esxF(false);
			IstK.jsay(editor.RCAD());
			IstK.FsxI(StartupLocationMode.BottomRightOwner);
			// A stored location of exactly zero means none was set yet. The default x puts the
			// popup's right edge under the diagram's right edge. For example, with diagram X 100,
			// width 800 and a rect width of 300, x is 600, or 616 on PC, and the stored location
			// becomes (606, -10).
			if (IstK.isiv== global::Geometry.Vector2D.Zero) {
				var diagram= (PM6.RMZ)editor.DiagramEditor;
				var x= diagram.AbsoluteLocation.X+ diagram.Bounds.Width- ((EO3.kOV)editor.RCAD()).Rect.Width;
				if (AppRuntime.AppHost.Options.wCns()== OS.PC) {
					x += 16d;
				}
				IstK.isiv= new global::Geometry.Vector2D(x- 10d, -10d);
			}
			// The 10000 ms timer calls OnAutoHideTick, which hides the popup only while RsoB() is
			// false. ShowCanceled later passes 2000 to hCG7 before starting it.
			autoHideTimer= AppRuntime.AppHost.TimeoutInvoke(10000d, true, new EventHandler(OnAutoHideTick), wxDc.FxDB.bJku(146246), false);
			copyFeedbackTimer= AppRuntime.AppHost.TimeoutInvoke(2000d, false, new EventHandler(OnCopyFeedbackTick), wxDc.FxDB.bJku(146296), false);
			BuildLayout();
		}

		static oZZ() {
			thz5= new global::Quaratia.SizeD(360d, 65d);
		}

		void BuildLayout() {
			// The outer grid holds three tracks in the order icon panel, text panel, button grid,
			// matching the Fit, proportional, Fit list below.
			Padding= new global::Quaratia.RectD(10d, 7d, 5d, 0d);
			HorizontalAlignment= LayoutAlignment.Fill;

			var grid= new global::MelsaVan.Models.Grid.GridTrackSizeList();
			grid.nshJ(new global::MelsaVan.Models.Grid.GridTrackSize[] { global::MelsaVan.Models.Grid.GridTrackSize.Fit });
			grid.Oshq(new global::MelsaVan.Models.Grid.GridTrackSize[] { global::MelsaVan.Models.Grid.GridTrackSize.Fit, global::MelsaVan.Models.Grid.GridTrackSize.OneProportion, global::MelsaVan.Models.Grid.GridTrackSize.Fit });
			grid.cshi(10d);
			grid.Margin = new global::Quaratia.RectD(0d, 0d, 0d, 9d);
			var layout= grid;

			statusImage= new Y0n.Y0f(uvO.Hv0.valdero_upload);
			var imageHolder= new Tto.JnPProvider(LayoutAlignment.Fill, LayoutAlignment.Fill, default(global::Quaratia.RectD));
			imageHolder.VerticalAlignment= LayoutAlignment.Near;
			imageHolder.HorizontalAlignment= LayoutAlignment.Fit;
			imageHolder.Content= statusImage;

			var iconPanel= new VnM.jni(true, 0d, true, (IEnumerable<GnV.JnP>)null);
			iconPanel.AddControl(imageHolder, true);
			var spacer= new GnV.JnP();
			// A 1 by 45 spacer under the icon keeps the icon column at least 45 tall even when the
			// text is short.
			spacer.MinimumSize = new global::Quaratia.SizeD(1d, 45d);
			iconPanel.AddControl(spacer, true);

			textPanel= new VnM.jni(true, 0d, true, (IEnumerable<GnV.JnP>)null);

			titleLabel= new V0H.TextLabel("", null, AxStringAlignment.Near, AxStringAlignment.Center, ControlSize.Regular, true);
			titleLabel.Font= norratra.HtN.Current.AvNg();

			messageLabel= new V0H.TextLabel("", null, AxStringAlignment.Near, AxStringAlignment.Center, ControlSize.Regular, true);
			messageLabel.Margin = new global::Quaratia.RectD(0d, 10d, 0d, 0d);

			prototypeCaption= new V0H.TextLabel("", null, AxStringAlignment.Near, AxStringAlignment.Center, ControlSize.Regular, true);
			prototypeCaption.Font= norratra.HtN.Current.AvNg();
			prototypeCaption.Margin = new global::Quaratia.RectD(0d, 10d, 0d, 0d);
			prototypeCaption.Visible= false;
			// Both captions start hidden and only show through SetLinksVisible(true) in the
			// Generating and Success views.
			prototypeCaption.Text= hVv.VV2.DT1g(wxDc.FxDB.bJku(146372));
			prototypeCaption.Font= prototypeCaption.Font.Pm5K();

			prototypeLink= new V0H.TextLabel("", null, AxStringAlignment.Near, AxStringAlignment.Center, ControlSize.Regular, true);
			prototypeLink.JvrU(ControlSize.Small);
			prototypeLink.Visible= false;
			prototypeLink.Cursor= bxT8.rxTa.OWCp();
			prototypeLink.vsdj(new EventHandler(OnLinkMouseChanged));
			prototypeLink.osDP(new EventHandler<C20.a2t>(OnPrototypeLinkClick));

			urlCaption= new V0H.TextLabel("", null, AxStringAlignment.Near, AxStringAlignment.Center, ControlSize.Regular, true);
			urlCaption.Font= norratra.HtN.Current.AvNg();
			urlCaption.Margin = new global::Quaratia.RectD(0d, 10d, 0d, 0d);
			urlCaption.Visible= false;
			urlCaption.Text= hVv.VV2.DT1g(wxDc.FxDB.bJku(146404));
			urlCaption.Font= urlCaption.Font.Pm5K();

			urlLink= new V0H.TextLabel("", null, AxStringAlignment.Near, AxStringAlignment.Center, ControlSize.Regular, true);
			urlLink.JvrU(ControlSize.Small);
			urlLink.SetStyleName(wxDc.FxDB.bJku(137302));
			urlLink.Visible= false;
			urlLink.Cursor= bxT8.rxTa.OWCp();
			urlLink.vsdj(new EventHandler(OnLinkMouseChanged));
			urlLink.osDP(new EventHandler<C20.a2t>(OnUrlLinkClick));

			textPanel.AddControls(new GnV.JnP[] { titleLabel, messageLabel, prototypeCaption, prototypeLink, urlCaption, urlLink });

			grid= new global::MelsaVan.Models.Grid.GridTrackSizeList();
			grid.nshJ(new global::MelsaVan.Models.Grid.GridTrackSize[] { global::MelsaVan.Models.Grid.GridTrackSize.Fit, global::MelsaVan.Models.Grid.GridTrackSize.OneProportion, global::MelsaVan.Models.Grid.GridTrackSize.Fit });
			// Close button, an empty filler and the action button share one 85-wide track, split
			// Fit, proportional, Fit. So the close button sits at the top, the action button at
			// the bottom and the filler takes what is left.
			grid.Oshq(new global::MelsaVan.Models.Grid.GridTrackSize[] { global::MelsaVan.Models.Grid.GridTrackSize.Fixed(85d, double.MinValue) });
			grid.Margin = new global::Quaratia.RectD(0d, 0d, 0d, 0d);
			var buttonGrid= grid;

			closeButton= new EfK.efS();
			closeButton.MinimumSize = new global::Quaratia.SizeD(20d, 20d);
			closeButton.esQd(new global::Geometry.Vector2D(0d, -3d));
			closeButton.Qs8T(false);
			// The close button stays hidden while uploading and is made visible by every later
			// state view.
			closeButton.Visible= false;
			closeButton.osDP(new EventHandler<C20.a2t>(OnCloseClick));

			var closeHolder= new Tto.JnPProvider(LayoutAlignment.Fill, LayoutAlignment.Fill, default(global::Quaratia.RectD));
			closeHolder.VerticalAlignment= LayoutAlignment.Fit;
			closeHolder.HorizontalAlignment= LayoutAlignment.Far;
			closeHolder.Content= closeButton;

			var button= new Gfl.ffr();
			button.MinimumSize = new global::Quaratia.SizeD(85d, 26d);
			button.Margin = new global::Quaratia.RectD(0d, 0d, 5d, 0d);
			actionButton= button;
			actionButton.osDP(new EventHandler<C20.a2t>(ihzR));

			buttonGrid.AddControls(new GnV.JnP[] { closeHolder, new GnV.JnP(), actionButton });
			layout.AddControls(new GnV.JnP[] { iconPanel, textPanel, buttonGrid });
			Content= layout;
		}

		void OnLinkMouseChanged(object sender, EventArgs e) {
			// Only in the Generating and Success states, the only ones where the links are shown,
			// does this handler switch the link font between two variants chosen by the link's
			// RsoB().
			if (FhZi().ktca()!= ValdeRoPublishState.Generating && FhZi().ktca()!= ValdeRoPublishState.Success) return;
			var link= (V0H.TextLabel)sender;
			link.Font= link.RsoB() ? link.Font.vm5G() : link.Font.Hm51();
		}

		void OnPrototypeLinkClick(object sender, C20.a2t e) {
			// Each link click opens its URL through the host's services only when the URL is not
			// empty, so a click on a link still showing no address does nothing.
			if (!global::MelsaVan.StringExtensions.IsEmpty(ProjectUrl)) {
				AppRuntime.AppHost.Services.dClV(ProjectUrl);
			}
		}

		void OnUrlLinkClick(object sender, C20.a2t e) {
			if (!global::MelsaVan.StringExtensions.IsEmpty(PrototypeUrl)) {
				AppRuntime.AppHost.Services.dClV(PrototypeUrl);
			}
		}

		string PrototypeUrl { get { return FhZi().ftcs(); } }

		string ProjectUrl { get { return FhZi().otcB(); } }

		string PrototypeName {
			get {
				if (global::MelsaVan.StringExtensions.IsNotEmpty(FhZi().OtcO())) return FhZi().OtcO();
				// The ?? chain skips only null, not empty. The name comes from the model's OtcO()
				// when it is non-empty; otherwise it is the document's PrototypeName, then the
				// model's PrototypeId, then the document's PrototypeId, then "". An empty but
				// non-null document name is returned as it stands.
				return editor.PCAU().DocumentSettings.PrototypeName ?? FhZi().PrototypeId ?? editor.PCAU().DocumentSettings.PrototypeId ?? "";
			}
		}

		string WorkspaceName {
			get {
				if (global::MelsaVan.StringExtensions.IsNotEmpty(FhZi().WorkspaceName)) return FhZi().WorkspaceName;
				return editor.PCAU().DocumentSettings.WorkspaceName ?? "";
			}
		}

		/// <summary>
		/// Text is fitted to 20 less than the text panel's width, the same margin used for the URL
		/// link.
		/// </summary>
		string PrototypeLinkText { get { return sZ2.nZ9.VMTb(PrototypeName, WorkspaceName, textPanel.Width- 20d, prototypeLink.Font); } }

		void ShowCopiedText(string text) {
			actionButton.lsG2(true);
			actionButton.Text= wxDc.FxDB.bJku(146474);
			buttonText= text;
			copyFeedbackTimer.Start();
		}

		/// <summary>
		/// The action button cancels a publish that is still uploading, and the cancel is then
		/// reported; once the links are shown it copies the prototype link and shows the copied
		/// text for 2000 ms. What it does after a failure is not known from any build, so it does
		/// nothing then.
		/// </summary>
		void ihzR(object sender, C20.a2t e) {
			var state= FhZi().ktca();
			if (state== ValdeRoPublishState.Uploading) {
				// Set before Cancel so that the Canceled state that follows is shown, not ignored.
				reportCancel= true;
				FhZi().Cancel();
				return;
			}
			// Copying needs both a state in which the links are shown and a non-empty URL; in any
			// other state a click does nothing.
			if ((state== ValdeRoPublishState.Generating || state== ValdeRoPublishState.Success) && !global::MelsaVan.StringExtensions.IsEmpty(PrototypeUrl)) {
				System.Windows.Forms.Clipboard.SetText(PrototypeUrl);
				ShowCopiedText(actionButton.Text);
			}
		}

		void OnCopyFeedbackTick(object sender, EventArgs e) {
			// Undoes ShowCopiedText by calling lsG2(false) and putting the saved label back.
			actionButton.lsG2(false);
			actionButton.Text= buttonText;
		}

		void OnCloseClick(object sender, C20.a2t e) {
			Hide();
		}

		protected override void OnModelAttached() {
			base.OnModelAttached();
			// The handler is attached on model attach and removed on detach with a new delegate
			// for the same method. This removal works because delegates to the same method on the
			// same instance compare equal.
			FhZi().TtcP(new EventHandler(OnPublishStateChanged));
		}

		protected override void OnModelDetaching() {
			base.OnModelDetaching();
			FhZi().ltck(new EventHandler(OnPublishStateChanged));
		}

		void OnPublishStateChanged(object sender, EventArgs e) {
			if (finished) return;
			switch (FhZi().ktca()) {
				case ValdeRoPublishState.Uploading:
					ShowUploading();
					break;
				case ValdeRoPublishState.Generating:
					ShowGenerating();
					break;
				case ValdeRoPublishState.Success:
					ShowSuccess();
					break;
				case ValdeRoPublishState.Failure:
					ShowFailure();
					break;
				case ValdeRoPublishState.Canceled:
					if (reportCancel) ShowCanceled();
					break;
			}
			// Recorded even when the state was ignored, for example a Canceled without
			// reportCancel, so ShowFailure compares with the last state received.
			lastState= FhZi().ktca();
		}

		void SetLinksVisible(bool visible) {
			urlLink.Visible= visible;
			urlCaption.Visible= visible;
			prototypeLink.Visible= visible;
			prototypeCaption.Visible= visible;
			// The message label and the links are never shown together: the message is visible
			// exactly when the links are hidden.
			messageLabel.Visible= !visible;
		}

		void ShowUploading() {
			SetLinksVisible(false);
			statusImage.Ass2(uvO.Hv0.valdero_upload);
			titleLabel.Text= wxDc.FxDB.bJku(146492) + FhZi().Etc0().IvKc();
			messageLabel.Trimming= AxStringTrimming.EllipsisCharacter;
			messageLabel.Text= FhZi().OtSn();
			closeButton.Visible= false;
			actionButton.Text= wxDc.FxDB.bJku(68986);
		}

		void ShowGenerating() {
			SetLinksVisible(true);
			statusImage.Ass2(uvO.Hv0.cloud);
			titleLabel.Text= hVv.VV2.DT1g(wxDc.FxDB.bJku(146522));
			closeButton.Visible= true;
			closeButton.ToolTip= hVv.VV2.DT1g(wxDc.FxDB.bJku(146546));
			actionButton.Text= wxDc.FxDB.bJku(146428);
			// URL text is fitted to 20 less than the panel width using the link's own font, so it
			// is computed only after the links have been made visible.
			urlLink.Text= qZX.IZp.eMhn(PrototypeUrl, textPanel.Width- 20d, urlLink.Font);
			prototypeLink.Text= PrototypeLinkText;
		}

		void ShowSuccess() {
			var oldSize= Size;
			SetLinksVisible(true);
			statusImage.Ass2(uvO.Hv0.valdero_success);
			titleLabel.Text= hVv.VV2.DT1g(wxDc.FxDB.bJku(146642));
			urlLink.Text= qZX.IZp.eMhn(PrototypeUrl, textPanel.Width- 20d, urlLink.Font);
			closeButton.Visible= true;
			closeButton.ToolTip= hVv.VV2.DT1g(wxDc.FxDB.bJku(57200));
			prototypeLink.Text= PrototypeLinkText;
			var newSize= Size;
			// The popup may grow when links replace the message. On PC the location moves by minus
			// the growth in y, elsewhere by plus the growth. For example, 30 of growth at (500,
			// 400) gives (500, 370) on PC and (500, 430) elsewhere.
			var grown= newSize.Height- oldSize.Height;
			if (grown > 0d) {
				var location= IstK.Csxo();
				var shift= AppRuntime.AppHost.Options.wCns()== OS.PC ? new global::Geometry.Vector2D(0d, grown) : new global::Geometry.Vector2D(0d, -grown);
				IstK.ssxQ(location- shift);
			}
		}

		void ShowFailure() {
			SetLinksVisible(false);
			statusImage.Ass2(uvO.Hv0.valdero_error);
			// Title depends on whether the state before the failure was Uploading; the message is
			// the model's OtSn() text drawn with 12-point line spacing.
			titleLabel.Text= lastState!= ValdeRoPublishState.Uploading ? wxDc.FxDB.bJku(146676) : wxDc.FxDB.bJku(146724);
			var format= new PxxW.gxxD(wxDc.FxDB.bJku(146770), false);
			format.FontSize= AppRuntime.AppHost.Assets.lvNM();
			format.LineSpacing= 12d;
			format.Typeface= AppRuntime.AppHost.Assets.yvN3().Om5e();
			format.ForeGroundFill= norratra.HtN.avcn().PrimaryTextColor.Cm7N();
			messageLabel.AttributedString= Y2a.I2u.gv4y(FhZi().OtSn(), format);
			closeButton.ToolTip= hVv.VV2.DT1g(wxDc.FxDB.bJku(57200));
			closeButton.Visible= true;
			actionButton.Visible= true;
			actionButton.Text= hVv.VV2.DT1g(wxDc.FxDB.bJku(146450));
			// Runs after the close button is made visible so its holder keeps at least the
			// button's width.
			closeButton.Parent.MinimumWidth = closeButton.Width;
		}

		void ShowCanceled() {
			SetLinksVisible(false);
			// Setting finished here freezes the popup; the auto-hide timer is then restarted after
			// hCG7(2000).
			finished= true;
			autoHideTimer.hCG7(2000);
			autoHideTimer.Start();
			statusImage.Ass2(uvO.Hv0.valdero_error);
			titleLabel.Text= hVv.VV2.DT1g(wxDc.FxDB.bJku(146800));
			messageLabel.Text= hVv.VV2.DT1g(wxDc.FxDB.bJku(146836));
			closeButton.ToolTip= hVv.VV2.DT1g(wxDc.FxDB.bJku(57200));
			closeButton.Visible= true;
			actionButton.Visible= false;
		}

		public void ahzG(global::Geometry.Vector2D offset) {
			// The stored location always moves by minus the offset, but on Mac the window move
			// uses the negated offset. For example, an offset of (0, 20) moves the window by (0,
			// -20) on Windows and by (0, 20) on Mac.
			IstK.isiv= IstK.isiv- offset;
			if (AppRuntime.AppHost.OperatingSystem== OS.Mac) {
				offset= -offset;
			}
			var location= IstK.Csxo()- offset;
			// Child dialogs are shifted by the same, possibly negated, offset before this window
			// moves, so they keep their relative position.
			MoveChildDialogs(offset);
			IstK.ssxQ(location);
		}

		void MoveChildDialogs(global::Geometry.Vector2D offset) {
			foreach (var child in childDialogs) {
				var location= child.IstK.Csxo();
				child.IstK.ssxQ(location- offset);
			}
		}

		public global::Geometry.Vector2D nhzV() {
			return shownLocation;
		}

		void SetShownLocation(global::Geometry.Vector2D location) {
			shownLocation= location;
		}

		void OnAutoHideTick(object sender, EventArgs e) {
			// Hides only while RsoB() is false; otherwise the tick passes and the popup stays.
			if (!RsoB()) {
				Hide();
			}
		}

		public override void Hide() {
			// The early return keeps a second Hide from stopping and disposing the timers twice.
			if (!Visible) return;
			autoHideTimer.Stop();
			autoHideTimer.rCGX(new EventHandler(OnAutoHideTick));
			autoHideTimer.Dispose();
			copyFeedbackTimer.Stop();
			copyFeedbackTimer.rCGX(new EventHandler(OnCopyFeedbackTick));
			copyFeedbackTimer.Dispose();
			foreach (var child in childDialogs) {
				child.Hide();
			}
			base.Hide();
			// If itSf() is false when the popup goes away, the model's operation is canceled.
			// Because reportCancel is still false in that case, the resulting Canceled state is
			// not shown.
			if (!FhZi().itSf()) {
				FhZi().Cancel();
			}
			ihZg(null);
		}

		public void Show() {
			base.Show(global::Geometry.Vector2D.Zero);
			// The location is read after base.Show has placed the window, so nhzV returns where it
			// actually appeared.
			SetShownLocation(IstK.Csxo());
		}

		/// <summary>
		/// The overlap test flips its edge comparisons on IsWindows; VhzZ uses the same two cases with
		/// the condition reversed.
		/// </summary>
		public bool xhzl(oZZ other) {
			var bounds= IstK.Tsxd();
			var otherBounds= other.IstK.Tsxd();
			if (AppRuntime.AppHost.IsWindows) {
				return bounds.dCh9().X >= otherBounds.LChf().X && bounds.wChI().X <= otherBounds.QChL().X && bounds.Top <= otherBounds.Bottom;
			}
			return bounds.QChL().X >= otherBounds.wChI().X && bounds.LChf().X <= otherBounds.dCh9().X && otherBounds.Top <= bounds.Bottom;
		}

		public bool VhzZ(oZZ other) {
			var bounds= IstK.Tsxd();
			var otherBounds= other.IstK.Tsxd();
			// Only the platform test is inverted relative to xhzl, so on any one platform the two
			// methods run opposite branches of the same comparison.
			if (!AppRuntime.AppHost.IsWindows) {
				return bounds.dCh9().X >= otherBounds.LChf().X && bounds.wChI().X <= otherBounds.QChL().X && bounds.Top <= otherBounds.Bottom;
			}
			return bounds.QChL().X >= otherBounds.wChI().X && bounds.LChf().X <= otherBounds.dCh9().X && otherBounds.Top <= bounds.Bottom;
		}
	}
}
