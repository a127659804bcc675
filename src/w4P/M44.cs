/*
 * Shows a popup that follows one publish task from upload to a final result, with a status icon,
 * text labels, two link labels, a close icon and an action button. The constructor fixes the size
 * and start position and builds the layout. State-change events from the task (r7xz) are hooked in
 * dFwx and drive the Show* methods, each of which swaps the icon and texts. MoveBy and the
 * IsStacked* checks let callers shift popups and compare their positions. Hide disposes both
 * timers and cancels the task if it has not finished, so it tears the popup down for good.
 */
using System;
using System.Collections.Generic;
using Quaratia.Client.Operations;
using Quaratia.Platform;

namespace w4P
{
	public partial class M44 : jv9.TvY<GgT.Egv>
	{
		/// <summary>
		/// Starting size, 360 wide and 65 high, applied in the constructor before the window
		/// options are set.
		/// </summary>
		public static readonly xrnm.wrnp mDefaultSize = new xrnm.wrnp(360, 65);

		private readonly doC.coO mDocument;

		private uC2.ImagePanel statusIcon;

		private eCr.MCy mTitleLabel;

		private eCr.MCy mMessageLabel;

		private eCr.MCy mSuccessLabel;

		private eCr.MCy mProjectLabel;

		private eCr.MCy mShareLabel;

		private eCr.MCy mUrlLabel;

		private sWC.MWO mActionButton;

		private LWQ.TWm mCloseIcon;

		private cwp.AwM mContentLayout;

		/// <summary>
		/// Guards ShowCanceled: a Canceled state is shown only while this is true.
		/// </summary>
		private bool mWaitingForConfirmationShare;
		/// <summary>
		/// Set only by ShowCanceled; once true, UploadTask_StateChanged ignores every later state
		/// change.
		/// </summary>
		private bool mContentUploadFailed;
		/// <summary>
		/// Two-second timer that puts mWaitingMessage back on the action button after
		/// ShowButtonConfirmation.
		/// </summary>
		private readonly I2H.M2U linkClickTimer;
		/// <summary>
		/// Button text restored by ButtonTextTimer_Tick.
		/// </summary>
		private string mWaitingMessage;

		/// <summary>
		/// State seen on the previous event, updated after each switch so that ShowFailure can tell
		/// which phase failed.
		/// </summary>
		private ValdeRoPublishState mPublishingState;

		/// <summary>
		/// Popups moved with this one in MoveBy and hidden with it in Hide.
		/// </summary>
		private readonly List<wTZ.nTB> mHostedTooltips;

		private irxv.srxh mShownLocation;

		/// <summary>
		/// Auto-hide timer, created at 10 seconds and cut to 2 seconds by ShowCanceled.
		/// </summary>
		private readonly I2H.M2U mHideTimer;

		public M44(doC.coO a)
		{
			mHostedTooltips = new List<wTZ.nTB>();

			mDocument = a;

			Size = mDefaultSize;

			this.LYL7(mDefaultSize);

			pYrY.DYRK(this);

			jqz9(false);

			// On PC the window gets square corners and a single border; other systems get a radius
			// of 3 and no border.
			bool isWindows = B7o.O78.Information.MFAA() == OS.PC;

			CornerRadius = isWindows ? 0 : 3;

			pYrY.PYRL(true);

			pYrY.UYRN(true);

			xFEv(fraD.xraI.qESJ(131934));

			this.iYQg(isWindows ? BorderStyle.FixedSingle : BorderStyle.None);

			this.hqzd(isWindows);
			pYrY.wYRG(false);
			pYrY.fYRg(false);
			pYrY.jYRw(false);
			pYrY.eYRJ(false);
			pYrY.nYRH(mDocument.CF3A());
			pYrY.nYRE(StartupLocationMode.BottomRightOwner);

			// A start location still at BcjK is replaced by one worked out from the editor.
			// Example: editor X 100 and width 800 give right 900; a CF3A rect width of 360 gives
			// 540, then 556 on PC, so the location becomes (546, -10).
			if (pYrY.eYip == irxv.srxh.BcjK)
			{
				double right;

				DrxM.prxs _withBlock;

				sQP.HQ4 _withBlock1 = (sQP.HQ4)this.mDocument.DiagramEditor;
				right = _withBlock1.yYQp().X;
				_withBlock = _withBlock1.xYLk();
				right += _withBlock.Width;
				_withBlock = ((s2d.o23)this.mDocument.CF3A()).Rect;
				double a2 = right - _withBlock.Width;

				if (B7o.O78.Information.MFAA() == OS.PC)
				{
					// Extra 16 only on PC.
					a2 += 16;
				}

				pYrY.eYip = new irxv.srxh(a2 - 10, -10);
			}

			// Both timers are created here, so Hide can stop and dispose them without a null
			// check.
			this.mHideTimer = B7o.O78.pq5x(10000, true, new EventHandler(this.HideTimer_Tick), fraD.xraI.qESJ(145896), false);
			this.linkClickTimer = B7o.O78.pq5x(2000, false, new EventHandler(this.ButtonTextTimer_Tick), fraD.xraI.qESJ(145946), false);

			// Builds the controls last, after the size and position are fixed.
			this.InitializeLayout();
		}

		/// <summary>
		/// Builds a three-column grid: a fitted icon column, a stretching stack of labels and a
		/// fitted footer holding the close icon and the action button.
		/// </summary>
		private void InitializeLayout()
		{
			this.Padding = new NrVy.prKz(10, 7, 5, 0);
			this.HorizontalAlignment = LayoutAlignment.Fill;

			GridDefinitions.GridDefinition TopLayout = new GridDefinitions.GridDefinition();
			TopLayout.qYrN(new GridSizing.GridSize[]{
				GridSizing.GridSize.Fit
			});
			TopLayout.CYrC(new GridSizing.GridSize[]{
				GridSizing.GridSize.Fit,
				GridSizing.GridSize.Star,
				GridSizing.GridSize.Fit
			});
			TopLayout.tYj7(10.0);
			TopLayout.PYL2(new NrVy.prKz(0, 0, 0, 9));

			this.statusIcon = new uC2.ImagePanel(t7O.c77.valdero_upload);

			sO9.UIBase iconFrame;
			{
				int statusIconVerticalAlignment = 3;
				int statusIconHorizontalAlignment = 3;
				NrVy.prKz statusIconPadding = new NrVy.prKz();
				iconFrame = new sO9.UIBase((LayoutAlignment)statusIconVerticalAlignment, (LayoutAlignment)statusIconHorizontalAlignment, statusIconPadding);

				iconFrame.VerticalAlignment = LayoutAlignment.Near;
				iconFrame.HorizontalAlignment = LayoutAlignment.Fit;

				iconFrame.Content = statusIcon;
			}

			cwp.AwM IconLayout = new cwp.AwM(true, 0, true, null);
			IconLayout.lYUx(iconFrame, true);

			{
				Qw3.kwG spacer = new Qw3.kwG();
				// The 1×45 spacer gives the icon column its height.
				spacer.LYL7(new xrnm.wrnp(1, 45));
				IconLayout.lYUx(spacer, true);
			}

			mContentLayout = new cwp.AwM(true, 0, true, null);

			{
				var titleLabel = new eCr.MCy("", null, AxStringAlignment.Near, AxStringAlignment.Center, ControlSize.Regular, true);
				titleLabel.Font = hOX.TOf.Current.HqHG();
				mTitleLabel = titleLabel;
			}

			{
				var messageLabel = new eCr.MCy("", null, AxStringAlignment.Near, AxStringAlignment.Center, ControlSize.Regular, true);
				messageLabel.PYL2(new NrVy.prKz(0, 10, 0, 0));
				mMessageLabel = messageLabel;
			}

			{
				var successLinkLabel = new eCr.MCy("", null, AxStringAlignment.Near, AxStringAlignment.Center, ControlSize.Regular, true);
				successLinkLabel.Font = hOX.TOf.Current.HqHG();
				successLinkLabel.PYL2(new NrVy.prKz(0, 10, 0, 0));
				successLinkLabel.Visible = false;
				successLinkLabel.Text = DfF.nf1.i2JE(fraD.xraI.qESJ(146022));
				mSuccessLabel = successLinkLabel;

				// Success and share labels take a font derived through UnWP from the bold title
				// font.
				mSuccessLabel.Font = mSuccessLabel.Font.UnWP();
			}

			{
				var generatingStatusLabel = new eCr.MCy("", null, AxStringAlignment.Near, AxStringAlignment.Center, ControlSize.Regular, true);
				generatingStatusLabel.fqBU(ControlSize.Small);
				generatingStatusLabel.Visible = false;
				generatingStatusLabel.Cursor = srkn.frkx.Oc9I();
				mProjectLabel = generatingStatusLabel;

				mProjectLabel.jYoy(new EventHandler(this.Link_HoverChanged));
				mProjectLabel.eYmH(new EventHandler<P57.H55>(this.ProjectLabel_Click));
			}

			{
				var contentLabel = new eCr.MCy("", null, AxStringAlignment.Near, AxStringAlignment.Center, ControlSize.Regular, true);
				contentLabel.Font = hOX.TOf.Current.HqHG();
				contentLabel.PYL2(new NrVy.prKz(0, 10, 0, 0));
				contentLabel.Visible = false;
				contentLabel.Text = DfF.nf1.i2JE(fraD.xraI.qESJ(146054));
				mShareLabel = contentLabel;

				mShareLabel.Font = mShareLabel.Font.UnWP();
			}

			{
				var uploadingStatusLabel = new eCr.MCy("", null, AxStringAlignment.Near, AxStringAlignment.Center, ControlSize.Regular, true);
				uploadingStatusLabel.fqBU(ControlSize.Small);
				uploadingStatusLabel.FF7y(fraD.xraI.qESJ(136952));
				uploadingStatusLabel.Visible = false;
				uploadingStatusLabel.Cursor = srkn.frkx.Oc9I();
				mUrlLabel = uploadingStatusLabel;

				mUrlLabel.jYoy(new EventHandler(this.Link_HoverChanged));
				mUrlLabel.eYmH(new EventHandler<P57.H55>(this.UrlLabel_Click));
			}

			// Stacking order is fixed here; SetResultLabelsVisible switches every label after the
			// title.
			mContentLayout.LYU6(new Qw3.kwG[]{
				mTitleLabel,
				mMessageLabel,
				mSuccessLabel,
				mProjectLabel,
				mShareLabel,
				mUrlLabel
			});

			GridDefinitions.GridDefinition FooterLayout = new GridDefinitions.GridDefinition();
			FooterLayout.qYrN(new GridSizing.GridSize[]{
				GridSizing.GridSize.Fit,
				GridSizing.GridSize.Star,
				GridSizing.GridSize.Fit
			});
			FooterLayout.CYrC(new GridSizing.GridSize[]{
				GridSizing.GridSize.Fixed(85, double.MinValue)
			});
			FooterLayout.PYL2(new NrVy.prKz(0, 0, 0, 0));

			{
				LWQ.TWm inBrowserLabel = new LWQ.TWm();
				inBrowserLabel.LYL7(new xrnm.wrnp(20, 20));
				inBrowserLabel.MYdF(new irxv.srxh(0, -3));
				inBrowserLabel.bYLx(false);
				inBrowserLabel.Visible = false;
				mCloseIcon = inBrowserLabel;

				mCloseIcon.eYmH(new EventHandler<P57.H55>(this.CloseIcon_Click));
			}

			sO9.UIBase closeIconFrame;
			{
				int maxX = 3, minX = 3;
				NrVy.prKz e8v7S = new NrVy.prKz();
				closeIconFrame = new sO9.UIBase((LayoutAlignment)maxX, (LayoutAlignment)minX, e8v7S);

				closeIconFrame.VerticalAlignment = LayoutAlignment.Fit;
				closeIconFrame.HorizontalAlignment = LayoutAlignment.Far;
				closeIconFrame.Content = mCloseIcon;
			}

			{
				QuaratiaRPHelper.RPComponents.Views.OkButton _with36 = new QuaratiaRPHelper.RPComponents.Views.OkButton();
				_with36.LYL7(new xrnm.wrnp(85, 26));
				_with36.PYL2(new NrVy.prKz(0, 0, 5, 0));

				mActionButton = _with36;
			}

			mActionButton.eYmH(new EventHandler<P57.H55>(this.B7tW));

			FooterLayout.LYU6(new Qw3.kwG[]{
				closeIconFrame,
				new Qw3.kwG(),
				mActionButton
			});

			TopLayout.LYU6(new Qw3.kwG[]{
				IconLayout,
				mContentLayout,
				FooterLayout
			});

			this.Content = TopLayout;
		}

		/// <summary>
		/// Changes the link font on hover only while the task is Generating or Succeeded, the two
		/// states in which the link labels are visible.
		/// </summary>
		private void Link_HoverChanged(object a, EventArgs b)
		{
			if (r7xz().zjat() != ValdeRoPublishState.Generating && r7xz().zjat() != ValdeRoPublishState.Success)
			{
				return;
			}

			eCr.MCy label = (eCr.MCy)a;
			bool isHovered = label.FYQh();
			label.Font = isHovered ? label.Font.gnWw() : label.Font.KnWZ();
		}

		/// <summary>
		/// Opens the project URL unless hUM.aUs.D2qK flags it; UrlLabel_Click does the same for the
		/// prototype URL.
		/// </summary>
		private void ProjectLabel_Click(object a, P57.H55 b)
		{
			if (!hUM.aUs.D2qK(ProjectUrl))
			{
				B7o.O78.jq5V().HF7B(ProjectUrl);
			}
		}

		private void UrlLabel_Click(object a, P57.H55 b)
		{
			if (!hUM.aUs.D2qK(PrototypeUrl))
			{
				B7o.O78.jq5V().HF7B(PrototypeUrl);
			}
		}

		private string PrototypeUrl
		{
			get
			{
				return r7xz().pjaV();
			}
		}

		private string ProjectUrl
		{
			get
			{
				return r7xz().Gjav();
			}
		}

		/// <summary>
		/// Uses the task's name when Y2qf accepts it; otherwise falls back through the document
		/// name, the task id and the document id. Because ?? skips only nulls, an empty string
		/// earlier in the chain is returned as it is.
		/// </summary>
		private string PrototypeDisplayName
		{
			get
			{
				if (hUM.aUs.Y2qf(r7xz().Qja0()))
				{
					return r7xz().Qja0();
				}

				return mDocument.MF3x().DocumentSettings.PrototypeName
					?? r7xz().PrototypeId
					?? mDocument.MF3x().DocumentSettings.PrototypeId
					?? "";
			}
		}

		private string WorkspaceDisplayName
		{
			get
			{
				if (hUM.aUs.Y2qf(r7xz().WorkspaceName))
				{
					return r7xz().WorkspaceName;
				}

				return mDocument.MF3x().DocumentSettings.WorkspaceName ?? "";
			}
		}

		/// <summary>
		/// Fits both names into the content width minus 20, in the project label's font.
		/// </summary>
		private string ProjectLinkText
		{
			get
			{
				return I45.V4F.kGOz(PrototypeDisplayName, WorkspaceDisplayName, mContentLayout.Width - 20, mProjectLabel.Font);
			}
		}

		/// <summary>
		/// Swaps in a confirmation text and saves the text to restore; linkClickTimer's tick calls
		/// PYk5(false) and puts the saved text back.
		/// </summary>
		private void ShowButtonConfirmation(string a)
		{
			mActionButton.PYk5(true);
			mActionButton.Text = fraD.xraI.qESJ(146124);
			mWaitingMessage = a;
			linkClickTimer.Start();
		}

		private void ButtonTextTimer_Tick(object a, EventArgs b)
		{
			mActionButton.PYk5(false);
			mActionButton.Text = mWaitingMessage;
		}

		private void CloseIcon_Click(object a, P57.H55 b)
		{
			Hide();
		}

		protected override void dFwx()
		{
			base.dFwx();

			r7xz().njHj(new EventHandler(this.UploadTask_StateChanged));
		}

		/// <summary>
		/// Maps the task's current state to a view; a Canceled state without
		/// mWaitingForConfirmationShare leaves the view as it was but still records the state.
		/// </summary>
		private void UploadTask_StateChanged(object a, EventArgs b)
		{
			if (mContentUploadFailed)
			{
				return;
			}

			switch (r7xz().zjat())
			{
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
					if (mWaitingForConfirmationShare)
					{
						ShowCanceled();
					}
					break;
			}

			// Recorded after the switch on purpose: on an Uploading→Failure change, ShowFailure
			// still sees Uploading and picks the upload-failed title.
			mPublishingState = r7xz().zjat();
		}

		/// <summary>
		/// The message label is always shown exactly when the result labels are hidden, and the
		/// other way round.
		/// </summary>
		private void SetResultLabelsVisible(bool a)
		{
			mSuccessLabel.Visible = mProjectLabel.Visible = mShareLabel.Visible = mUrlLabel.Visible = a;
			mMessageLabel.Visible = !a;
		}

		private void ShowUploading()
		{
			SetResultLabelsVisible(false);
			statusIcon.TextImage = t7O.c77.valdero_upload;
			mTitleLabel.Text = fraD.xraI.qESJ(146142) + r7xz().Kjaa().xq4A();
			mMessageLabel.Trimming = AxStringTrimming.EllipsisCharacter;
			mMessageLabel.Text = r7xz().kjDs();
			mCloseIcon.Visible = false;
			mActionButton.Text = fraD.xraI.qESJ(68598);
		}

		private void ShowGenerating()
		{
			SetResultLabelsVisible(true);
			statusIcon.TextImage = t7O.c77.cloud;
			mTitleLabel.Text = DfF.nf1.i2JE(fraD.xraI.qESJ(146172));
			mCloseIcon.Visible = true;
			mCloseIcon.ToolTip = DfF.nf1.i2JE(fraD.xraI.qESJ(146196));
			mActionButton.Text = fraD.xraI.qESJ(146078);
			// URL text is shortened to the content width minus 20, like the project link.
			mUrlLabel.Text = f4J.l4o.NG7l(PrototypeUrl, mContentLayout.Width - 20, mUrlLabel.Font);
			mProjectLabel.Text = ProjectLinkText;
		}

		/// <summary>
		/// Compares the size before and after the result labels appear and moves the window by any
		/// growth in height. Example: 65→110 gives grow 45, so y falls by 45 on PC and rises by 45
		/// elsewhere; the sign flips as it does on Mac in MoveBy.
		/// </summary>
		private void ShowSuccess()
		{
			xrnm.wrnp oldSize = Size;

			SetResultLabelsVisible(true);
			statusIcon.TextImage = t7O.c77.valdero_success;
			mTitleLabel.Text = DfF.nf1.i2JE(fraD.xraI.qESJ(146292));
			mUrlLabel.Text = f4J.l4o.NG7l(PrototypeUrl, mContentLayout.Width - 20, mUrlLabel.Font);
			mCloseIcon.Visible = true;
			mCloseIcon.ToolTip = DfF.nf1.i2JE(fraD.xraI.qESJ(56812));
			mProjectLabel.Text = ProjectLinkText;

			xrnm.wrnp newSize = Size;
			double grow = newSize.Height - oldSize.Height;
			if (grow > 0)
			{
				irxv.srxh location = pYrY.sYR3();
				irxv.srxh offset;
				if (B7o.O78.Information.MFAA() == OS.PC)
				{
					offset = new irxv.srxh(0, grow);
				}
				else
				{
					offset = new irxv.srxh(0, -grow);
				}

				pYrY.RYRn(location - offset);
			}
		}

		/// <summary>
		/// The error message is drawn as an attributed string styled with the app font size, a
		/// 12-point line spacing and the primary text colour, not as plain label text.
		/// </summary>
		private void ShowFailure()
		{
			SetResultLabelsVisible(false);
			statusIcon.TextImage = t7O.c77.valdero_error;
			mTitleLabel.Text = mPublishingState == ValdeRoPublishState.Uploading ? fraD.xraI.qESJ(146374) : fraD.xraI.qESJ(146326);

			string message = r7xz().kjDs();
			frrZ.JrrB style = new frrZ.JrrB(fraD.xraI.qESJ(146420), false);
			style.FontSize = B7o.O78.cq50().dqaa();
			style.LineSpacing = 12;
			style.Typeface = B7o.O78.cq50().EqHg().Dnw7();
			XrKJ.WrKo textColor = hOX.TOf.Uqam().PrimaryTextColor;
			style.ForeGroundFill = textColor.unQY();
			mMessageLabel.AttributedString = P5x.t5b.oqeM(message, style);

			mCloseIcon.ToolTip = DfF.nf1.i2JE(fraD.xraI.qESJ(56812));
			mCloseIcon.Visible = true;
			mActionButton.Visible = true;
			mActionButton.Text = DfF.nf1.i2JE(fraD.xraI.qESJ(146100));
			mCloseIcon.xYQN().eYL5(mCloseIcon.Width);
		}

		/// <summary>
		/// Freezes the view by setting mContentUploadFailed and then auto-hides after 2 seconds
		/// instead of 10.
		/// </summary>
		private void ShowCanceled()
		{
			SetResultLabelsVisible(false);
			mContentUploadFailed = true;
			mHideTimer.YFxK(2000);
			mHideTimer.Start();
			statusIcon.TextImage = t7O.c77.valdero_error;
			mTitleLabel.Text = DfF.nf1.i2JE(fraD.xraI.qESJ(146450));
			mMessageLabel.Text = DfF.nf1.i2JE(fraD.xraI.qESJ(146486));
			mCloseIcon.ToolTip = DfF.nf1.i2JE(fraD.xraI.qESJ(56812));
			mCloseIcon.Visible = true;
			mActionButton.Visible = false;
		}

		/// <summary>
		/// Shifts the stored start point eYip by a. On Mac the window and its tooltips move by -a.
		/// Example: a = (0,20) lowers eYip's y by 20 everywhere, while the window's y falls by 20
		/// off Mac and rises by 20 on Mac.
		/// </summary>
		public void MoveBy(irxv.srxh a)
		{
			if (B7o.O78.Gqyu() == OS.Mac)
			{
				pYrY.eYip = pYrY.eYip - a;
				a = -a;
			}
			else
			{
				pYrY.eYip = pYrY.eYip - a;
			}

			irxv.srxh newLocation = pYrY.sYR3() - a;
			MoveHostedTooltips(a);
			pYrY.RYRn(newLocation);
		}

		private void MoveHostedTooltips(irxv.srxh a)
		{
			foreach (wTZ.nTB tooltip in mHostedTooltips)
			{
				// Each tooltip moves by the same delta as this window, so all keep their offsets.
				irxv.srxh location = tooltip.pYrY.sYR3();
				tooltip.pYrY.RYRn(location - a);
			}
		}

		public irxv.srxh ShownLocation
		{
			get
			{
				return mShownLocation;
			}
			private set
			{
				mShownLocation = value;
			}
		}

		protected override void VFwV()
		{
			base.VFwV();

			r7xz().KjH7(new EventHandler(this.UploadTask_StateChanged));
		}

		/// <summary>
		/// Skips the hide while FYQh() holds, the same check Link_HoverChanged uses for hover.
		/// </summary>
		private void HideTimer_Tick(object a, EventArgs b)
		{
			if (FYQh())
			{
				return;
			}

			this.Hide();
		}

		/// <summary>
		/// The Visible guard makes repeat calls no-ops, so a second call never reaches the timers
		/// this one has disposed. Handlers are removed before each timer is disposed.
		/// </summary>
		public override void Hide()
		{
			if (!Visible)
			{
				return;
			}

			mHideTimer.Stop();
			mHideTimer.bFxY(new EventHandler(this.HideTimer_Tick));
			mHideTimer.Dispose();

			linkClickTimer.Stop();
			linkClickTimer.bFxY(new EventHandler(this.ButtonTextTimer_Tick));
			linkClickTimer.Dispose();

			foreach (wTZ.nTB tooltip in mHostedTooltips)
			{
				tooltip.Hide();
			}

			base.Hide();

			var uploadTask = r7xz();
			// A task that kjDJ reports as unfinished is canceled when the popup closes.
			if (!uploadTask.kjDJ())
			{
				uploadTask.Cancel();
			}

			R79r(null);
		}

		/// <summary>
		/// Shows at BcjK, letting the start location set in the constructor apply, then records
		/// where the window ended up.
		/// </summary>
		public void Show()
		{
			base.Show(irxv.srxh.BcjK);

			ShownLocation = pYrY.sYR3();
		}

		/// <summary>
		/// Tests whether the X ranges taken from the bounds' corners overlap and then compares Top
		/// with Bottom. The yqy3 branches swap roles, and IsStackedUnder is this method with its
		/// two branches exchanged.
		/// </summary>
		public bool IsStackedOver(M44 a)
		{
			DrxM.prxs bounds = pYrY.zYRS();
			DrxM.prxs otherBounds = a.pYrY.zYRS();

			if (B7o.O78.yqy3())
			{
				bool checkCode = bounds.lFWF().X >= otherBounds.GFWh().X;
				if (checkCode)
				{
					checkCode = bounds.OFWM().X <= otherBounds.YFWe().X;
					if (checkCode)
					{
						return bounds.Top <= otherBounds.Bottom;
					}
				}

				return false;
			}
			else
			{
				bool checkCode = bounds.YFWe().X >= otherBounds.OFWM().X;
				if (checkCode)
				{
					checkCode = bounds.GFWh().X <= otherBounds.lFWF().X;
					if (checkCode)
					{
						return otherBounds.Top <= bounds.Bottom;
					}
				}

				return false;
			}
		}

		/// <summary>
		/// Mirror of IsStackedOver: the yqy3 branch here is that method's other branch, and the
		/// reverse.
		/// </summary>
		public bool IsStackedUnder(M44 a)
		{
			DrxM.prxs bounds = pYrY.zYRS();
			DrxM.prxs otherBounds = a.pYrY.zYRS();

			if (B7o.O78.yqy3())
			{
				bool checkCode = bounds.YFWe().X >= otherBounds.OFWM().X;
				if (checkCode)
				{
					checkCode = bounds.GFWh().X <= otherBounds.lFWF().X;
					if (checkCode)
					{
						return otherBounds.Top <= bounds.Bottom;
					}
				}

				return false;
			}
			else
			{
				bool checkCode = bounds.lFWF().X >= otherBounds.GFWh().X;
				if (checkCode)
				{
					checkCode = bounds.OFWM().X <= otherBounds.YFWe().X;
					if (checkCode)
					{
						return bounds.Top <= otherBounds.Bottom;
					}
				}

				return false;
			}
		}
	}
}
