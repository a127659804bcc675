/*
 * Builds a form with a name field and a center area that shows one of two panels: a manual panel
 * where a value is typed, or a browse panel whose selection arrives through sFEf. Both panels are
 * built once, and only one is placed in the center layout at a time. zGu2 reports which one is
 * first, and OnToggleMode swaps them. Every change to the name, typed value, selection or mode
 * ends in UpdateValidity, which passes IsInputValid's result to sGla. Clicks on the selection area
 * are passed on to subscribers of a weak event.
 */
using System;
using System.Linq;
using Quaratia.Platform;
using mvO.Cv7;

namespace oP5 {
	public class sPF: KsK.gsN {
		string mName;
		string mSelectedId;
		string mManualValue;
		string mSelectedInfo;
		/// <summary>
		/// The manual panel and the browse panel both live for the whole life of the form. They are
		/// swapped in and out of mCenterLayout rather than rebuilt, so the typed value and the
		/// selection label survive a mode switch.
		/// </summary>
		readonly cwp.AwM mInfoPanel;
		readonly cwp.AwM mBrowseRootPanel;
		readonly Qw3.kwG mCenterLayout;
		nCs.HCP mManualTextBox;
		eCr.MCy mSelectionLabel;
		/// <summary>
		/// Subscribers are added and removed through kGuq and pGuY. The event is raised only from
		/// OnSelectionClicked.
		/// </summary>
		readonly EventHelpers.WeakEvent mSelectionClicked=new EventHelpers.WeakEvent();
		public sPF() {
			{
				var tMpDescription=new eCr.MCy ( "" );
				tMpDescription.Text=DfF.nf1.i2JE ( fraD.xraI.qESJ ( 163060 ) );
				tMpDescription.fqBU (ControlSize.Small);
				eCr.MCy tpDescription=tMpDescription;

				var tMcMyMeta=new nCs.HCP ();
				tMcMyMeta.nqCh(DfF.nf1.i2JE ( fraD.xraI.qESJ ( 163060 ) ));
				eYL5 ( 220 );
				tMcMyMeta.Width=220;
				tMcMyMeta.Xq8y (ControlSize.RegularTallLargeFont);
				tMcMyMeta.FqC6(false);
				nCs.HCP tcMyMeta=tMcMyMeta;
				tcMyMeta.uq8N ( OnNameChanged );

				sO9.UIBase tMpCenterLayout;
				{
					tMpCenterLayout=new sO9.UIBase(LayoutAlignment.Fill, LayoutAlignment.Fill, default(NrVy.prKz));
					tMpCenterLayout.VerticalAlignment=LayoutAlignment.Fit;
					tMpCenterLayout.HorizontalAlignment=LayoutAlignment.Fill;
					tMpCenterLayout.PYL2(new NrVy.prKz(0, 25, 0, 20));
				}
				mCenterLayout =tMpCenterLayout;
				// Both panels are created here, but only the info panel is added to the layout, so
				// the form starts in manual mode (zGu2 returns true).
				mInfoPanel = CreateInfoPanel();
				mBrowseRootPanel = CreateBrowseRootPanel();
				mCenterLayout.lYUx (mInfoPanel,true);
				eCr.MCy tpCenterError;
				{
					var tMpCenterError=new eCr.MCy ( "" );
					tMpCenterError.fqBU ( ControlSize.Regular );
					tMpCenterError.Text=DfF.nf1.i2JE ( fraD.xraI.qESJ ( 163098 ) );
					tpCenterError=tMpCenterError;
				}
				// The children are added in this order: the description, the name box, the
				// switching center area, and the error label.
				LYU6 ( new Qw3.kwG[] {tpDescription, tcMyMeta, mCenterLayout, tpCenterError  } );
				// The debug path fills the selected id from Guid.Empty and the name from the tick
				// count. It then switches to browse mode, so both fields that the browse-mode rule
				// checks hold text.
				if(OXk.DebugSettings.r2dh ())
				{
                    var g=Guid.Empty;
                    SetSelectedId ( g.ToString() );
                    mCenterLayout.VYUh ( mInfoPanel, mBrowseRootPanel );
                    tcMyMeta.Text = DateTime.Now.Ticks.ToString();
				}
			}
		}
		/// <summary>
		/// The debug path in the constructor sets the selected id without calling UpdateValidity,
		/// so in debug runs validity is recomputed here before the base handling.
		/// </summary>
		protected override void IFEa(EventArgs tpEventArgs) {
            if(OXk.DebugSettings.r2dh ())
            {
                UpdateValidity ();
            }
			base.IFEa (tpEventArgs);
		}
		/// <summary>
		/// The sender is cast to nCs.HCP, so this handler must only be attached to that text box.
		/// </summary>
		void OnNameChanged(object tpSource, EventArgs tpE) {
			SetName(((nCs.HCP) tpSource).Text);
			UpdateValidity ();
		}
		public string KG1X() {
			return mName;
		}
		void SetName(string value) {
			mName = value;
		}
		public string HG1N() {
			return mSelectedId;
		}
		void SetSelectedId(string value) {
			mSelectedId = value;
		}
		public string LG18() {
			return mManualValue;
		}
		void SetManualValue(string value) {
			mManualValue = value;
		}
		public string mGur() {
			return mSelectedInfo;
		}
		void SetSelectedInfo(string value) {
			mSelectedInfo = value;
		}
		/// <summary>
		/// Besides returning the panel, this assigns mManualTextBox, which OnManualValueChanged
		/// depends on.
		/// </summary>
		cwp.AwM CreateInfoPanel() {
			{
				var tpPanel=new cwp.AwM(true, 0, true, null);

				var tpMoreInfoLabel=new eCr.MCy ( "" );
				tpMoreInfoLabel.Text=DfF.nf1.i2JE ( fraD.xraI.qESJ ( 163238 ) );
				tpMoreInfoLabel.fqBU ( ControlSize.Small );
				tpMoreInfoLabel.PYL2(new NrVy.prKz(0, 0, 0, 2));

				mManualTextBox =new nCs.HCP();
				mManualTextBox.nqCh(DfF.nf1.i2JE ( fraD.xraI.qESJ ( 163238 ) ));
				eYL5 ( 220 );
				mManualTextBox.Width=220;
				mManualTextBox.Xq8y (ControlSize.RegularTallLargeFont);
				mManualTextBox.FqC6(false);
				mManualTextBox.uq8N ( OnManualValueChanged );

				var tpMoreInfoButton=new KN6.DNH(t7O.c77.browse, fraD.xraI.qESJ ( 163268 ), 4);
				tpMoreInfoButton.HUr(ControlSize.Small);
				tpMoreInfoButton.Hmp(((PrKP.xrK4 tpAccentColor) => hOX.TOf.Uqam().CanvasAccentColor.mnQn()));
				tpMoreInfoButton.AmH(((Rendering.Stroke tpSecondaryBackgroundColor) => hOX.TOf.Uqam().CanvasAccentColor.cnQc(1)));
				tpMoreInfoButton.PYL2 ( new NrVy.prKz ( 0, 9, 0, 0 ) );
				tpMoreInfoButton.qmo ( new NrVy.prKz ( 0, 0, 0, 2 ) );
				// This button and the add button on the browse panel share one handler, so each
				// flips the mode to the other panel.
				tpMoreInfoButton.eYmH(OnToggleMode);

				tpPanel.LYU6(new Qw3.kwG[]{tpMoreInfoLabel, mManualTextBox, tpMoreInfoButton});
				return tpPanel;
			}
		}
		void OnManualValueChanged(object tpSource, EventArgs tpE) {
			SetManualValue(((nCs.HCP) tpSource).Text);
			UpdateValidity ();
		}
		/// <summary>
		/// Builds the browse panel: a title, a bordered row holding the selection label and a
		/// separator, and a button that switches back to manual mode.
		/// </summary>
		cwp.AwM CreateBrowseRootPanel() {
			GridDefinitions.GridDefinition tMrpButtons;
			HWo.DW8 tMtpSeparator;
			KN6.DNH tMdpAddButton;
			{
				GridDefinitions.GridDefinition tpButtons;
				HWo.DW8 tpSeparator;
				KN6.DNH tpAddButton;

				var tpPanel=new cwp.AwM(true, 0, true, null);
				tpPanel.NYxC(2);

				var tpTitle=new eCr.MCy("");
				tpTitle.Text=DfF.nf1.i2JE ( fraD.xraI.qESJ ( 163322 ) );
				tpTitle.fqBU(ControlSize.Small);

				{
					tMrpButtons=new GridDefinitions.GridDefinition();

					// There is one row with a fixed height of 30. The label column takes the
					// remaining width, and the separator column is sized to fit its content.
					tMrpButtons.qYrN ( new GridSizing.GridSize[1] {GridSizing.GridSize.Fixed ( 30, double.MinValue)});
					tMrpButtons.CYrC ( new GridSizing.GridSize[2] {GridSizing.GridSize.Star, GridSizing.GridSize.Fit});
				}
				tpButtons =tMrpButtons;
				tpButtons.SYhT(OnSelectionPaint);

				mSelectionLabel=new eCr.MCy("");
				mSelectionLabel.Text=DfF.nf1.i2JE ( fraD.xraI.qESJ ( 163362 ) );
				mSelectionLabel.fqBU(ControlSize.RegularDoubleTall);
				mSelectionLabel.PYL2(new NrVy.prKz(5, 0, 0, 0));

				{
					tMtpSeparator=new HWo.DW8();
					tMtpSeparator.PYL2(new NrVy.prKz(0, 8, 10, 8));
				}
				tpSeparator =tMtpSeparator;
				// Clicking the separator does not change the selection here. It only raises
				// mSelectionClicked for outside subscribers.
				tpSeparator.eYmH(OnSelectionClicked);
				tpButtons.LYU6(new Qw3.kwG[]{mSelectionLabel, tpSeparator});

				{
					tpAddButton=new KN6.DNH(t7O.c77.add, fraD.xraI.qESJ ( 163400 ), 4);
					tpAddButton.HUr(ControlSize.Small);
					tpAddButton.Hmp(((PrKP.xrK4 tpAccentColor) => hOX.TOf.Uqam().CanvasAccentColor.mnQn()));
					tpAddButton.AmH(((Rendering.Stroke tpSecondaryBackgroundColor) => hOX.TOf.Uqam().CanvasAccentColor.cnQc(1)));
					tpAddButton.PYL2 ( new NrVy.prKz ( 0, 7, 0, 0 ) );
					tpAddButton.qmo ( new NrVy.prKz ( 0, 0, 0, 3 ) );
					tpAddButton.eYmH(OnToggleMode);
				}
				tMdpAddButton =tpAddButton;

				tpPanel.LYU6(new Qw3.kwG[]{tpTitle, tpButtons, tMdpAddButton});
				return tpPanel;
			}
		}
		/// <summary>
		/// Strokes a rounded border with radius 2 around the grid's bounds in the theme's primary
		/// border color.
		/// </summary>
		void OnSelectionPaint(object tpSender, N7s.v7P tEe) {
			var tpInfoPanel=(Qw3.kwG) tpSender;
			var bdgMasterColor=new ShapeGeometry.ShapePath(1, BoxModel.BorderBox);
			bdgMasterColor.RoundedRectangle((zrxP.Erx4)tpInfoPanel.CYQ8(), 2, Position.All);
			lrbk.FrbA tpGraphics=tEe.OqSN();
			XrKJ.WrKo tWgpMasterColor = hOX.TOf.Uqam().PrimaryBorderColor;
			tpGraphics.yF5q(tWgpMasterColor.cnQc(1), bdgMasterColor);
		}
		/// <summary>
		/// Any payload that is not a raQ is ignored. A raQ supplies the id and info that
		/// browse-mode validity and the getters expose.
		/// </summary>
		protected internal override void sFEf(object tpSender, eVe.AVr.NZ0 tHf1) {
			if (!(tHf1.tOUo () is raQ tpInfo)) {
				return;
			}

			SetSelectedId ( tpInfo.LOw4() );
			SetSelectedInfo ( tpInfo.NOwS () );
			// The label text is passed through XYUI with 150 and two flags before it is displayed.
			mSelectionLabel.Text=mSelectionLabel.XYUI(tpInfo.Text, 150, true, false);
			UpdateValidity ();
		}
		void OnSelectionClicked(object sender, P57.H55 tV6) {
			mSelectionClicked.Raise(sender, tV6);
		}
		public void kGuq(EventHandler value) {
			mSelectionClicked.Add(value,true);
		}
		public void pGuY(EventHandler value) {
			mSelectionClicked.Remove(value);
		}
		
		/// <summary>
		/// The name is required in both modes. Example: in manual mode, a name with an empty typed
		/// value is invalid. After a switch to browse mode, the same name is valid once a selection
		/// has set the id.
		/// </summary>
		bool IsInputValid() {
			if (zGu2()) {
				if (hUM.aUs.D2qK(KG1X())) {
					return false;
				}
				if (hUM.aUs.D2qK(LG18())) {
					return false;
				}
				return true;
			}
			else {
				if (hUM.aUs.D2qK(KG1X())) {
					return false;
				}
				if (hUM.aUs.D2qK(HG1N())) {
					return false;
				}
				return true;
			}
		}
		/// <summary>
		/// This resets the label and the id, but leaves mSelectedInfo as it was.
		/// </summary>
		public void XG1D() {
			mSelectionLabel.Text=DfF.nf1.i2JE ( fraD.xraI.qESJ ( 163362 ) );
			SetSelectedId ( null );
			UpdateValidity ();
		}
		void UpdateValidity() {
			sGla ( IsInputValid () );
		}
		public bool zGu2() {
			// Relies on the layout holding exactly one panel, so its first child identifies the
			// mode.
			return (object)mCenterLayout.FYQI().First()==mInfoPanel;
		}
		void OnToggleMode(object tpSender, P57.H55 tE6) {
			if (zGu2()) {
				// Validity is recomputed after the swap because the required field changes with
				// the mode.
				mCenterLayout.VYUh ( mInfoPanel, mBrowseRootPanel );
				UpdateValidity ();
			}
			else {
				mCenterLayout.VYUh ( mBrowseRootPanel, mInfoPanel );
				UpdateValidity ();
			}
		}
	}
}
