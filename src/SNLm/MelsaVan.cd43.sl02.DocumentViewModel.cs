/*
 * Shows the progress of a publish operation, read through fgKb(), in a popup panel. BuildLayout
 * creates a grid with an icon column, a stack of text labels and a column holding a close button
 * and an action button. After aLK6 subscribes OnPublishStateChanged, each state change is sent to
 * one Show* method, which swaps the icon, title, message and the visible labels. The last state
 * seen is kept, so a failure can be worded by what came before it. Hide stops and disposes both
 * timers, hides attached popups, may cancel the operation, and calls zgKi(null). RNLa, PNLD and
 * INLC place this popup relative to other instances.
 */
using System;
using System.Collections.Generic;

namespace SNLm
{
    #region Class rNLd
    public partial class rNLd : kgKH.vgKs<nr4n.fr4v>
    {
        #region Fields
        public static readonly global::Geometry.Size2D bNFN = new global::Geometry.Size2D(360d, 65d);
        private rVnT.aVnH documentContext;
        private SUao.nUah statusIcon;
        private nUd5.yUdP titleLabel;
        private nUd5.yUdP messageLabel;
        private nUd5.yUdP projectCaptionLabel;
        private nUd5.yUdP projectLinkLabel;
        private nUd5.yUdP urlCaptionLabel;
        private nUd5.yUdP urlLinkLabel;
        private oOIL.zOIq actionButton;
        private POVA.mOVO closeButton;
        private hOM0.wOMe textStack;
        /// <summary>
        /// Read only when the state becomes Canceled: ShowCanceled runs only while this is true, so
        /// otherwise the Canceled state leaves the display as it was.
        /// </summary>
        private bool cancelRequested = false;
        /// <summary>
        /// Set by ShowCanceled; once true, OnPublishStateChanged returns at once, so later states
        /// neither redraw the panel nor update lastState.
        /// </summary>
        private bool isCanceled = false;
        /// <summary>
        /// Started by ShowActionFeedback; its tick undoes the LOyn(true) call on the action button
        /// and puts savedActionText back.
        /// </summary>
        private readonly zUR5.xURP feedbackTimer;
        private string savedActionText = null;
        /// <summary>
        /// The state seen at the end of the previous OnPublishStateChanged; ShowFailure reads it
        /// before it is overwritten, so it holds the state before the failure.
        /// </summary>
        private Quaratia.Client.Operations.ValdeRoPublishState lastState;
        /// <summary>
        /// Popups that RNLa moves by the same offset as this window and that Hide hides along with
        /// it.
        /// </summary>
        private readonly List<qg8D.LoadingDialog> attachedPopups = new List<qg8D.LoadingDialog>();
        /// <summary>
        /// Recorded by Show right after the window is placed and returned by qNFx.
        /// </summary>
        private global::Quaratia.Geometry.Vector2D targetPosition = new global::Quaratia.Geometry.Vector2D(0, 0);
        /// <summary>
        /// Armed for 2000 by ShowCanceled; its tick may close the panel.
        /// </summary>
        private readonly zUR5.xURP autoHideTimer;
        #endregion

        #region BuildLayout
        private void BuildLayout()
        {
            Padding = new BAW8.BoundingBox(10d, 7d, 5d, 0d);
            HorizontalAlignment = Quaratia.Platform.LayoutAlignment.Fill;

            var mainGrid = new WUWq.GridDefinition();
            // One entry goes to bUWD and three to iUWR, matching the three children added to the
            // grid at the end of this method.
            mainGrid.bUWD(new iU02.GridSize[] { iU02.GridSize.VUWy });
            mainGrid.iUWR(new iU02.GridSize[] { iU02.GridSize.VUWy, iU02.GridSize.PUWI, iU02.GridSize.VUWy });
            mainGrid.PUWJ(10d);
            mainGrid.KO99(new BAW8.BoundingBox(0d, 0d, 0d, 9d));

            // Status icon column
            statusIcon = new SUao.nUah(pU1q.HU1M.valdero_upload);
            var iconHolder = new vUEa.oUEl(Quaratia.Platform.LayoutAlignment.Fill, Quaratia.Platform.LayoutAlignment.Fill, default(BAW8.BoundingBox));
            iconHolder.VerticalAlignment = Quaratia.Platform.LayoutAlignment.Near;
            iconHolder.HorizontalAlignment = Quaratia.Platform.LayoutAlignment.Fit;
            iconHolder.Content = statusIcon;

            var iconStack = new hOM0.wOMe(true, 0d, true, null);
            iconStack.vOFS(iconHolder, true);
            var iconSpacer = new XOFN.YOFg();
            // A 1 by 45 spacer stacked under the icon in the icon column.
            iconSpacer.BO9L(new global::Geometry.Size2D(1d, 45d));
            iconStack.vOFS(iconSpacer, true);

            // Text column
            textStack = new hOM0.wOMe(true, 0d, true, null);

            titleLabel = new nUd5.yUdP("", null, Quaratia.Platform.AxStringAlignment.Near, Quaratia.Platform.AxStringAlignment.Center, Quaratia.Platform.ControlSize.Regular, true);
            titleLabel.Font = gUig.yUir.Current.cUYj();

            messageLabel = new nUd5.yUdP("", null, Quaratia.Platform.AxStringAlignment.Near, Quaratia.Platform.AxStringAlignment.Center, Quaratia.Platform.ControlSize.Regular, true);
            messageLabel.KO99(new BAW8.BoundingBox(0d, 10d, 0d, 0d));

            projectCaptionLabel = new nUd5.yUdP("", null, Quaratia.Platform.AxStringAlignment.Near, Quaratia.Platform.AxStringAlignment.Center, Quaratia.Platform.ControlSize.Regular, true);
            projectCaptionLabel.Font = gUig.yUir.Current.cUYj();
            projectCaptionLabel.KO99(new BAW8.BoundingBox(0d, 10d, 0d, 0d));
            projectCaptionLabel.Visible = false;
            // The caption text comes from a resource lookup passed through UIVh, the same wrapper
            // used for the literal UI strings below.
            projectCaptionLabel.Text = AIVB.sIVi.UIVh(lLQ0.ELQe.ULf1(144432));
            // GAo7 derives from the cUYj font set a few lines above, so that assignment must stay
            // first.
            projectCaptionLabel.Font = projectCaptionLabel.Font.GAo7();

            projectLinkLabel = new nUd5.yUdP("", null, Quaratia.Platform.AxStringAlignment.Near, Quaratia.Platform.AxStringAlignment.Center, Quaratia.Platform.ControlSize.Regular, true);
            projectLinkLabel.BUmq(Quaratia.Platform.ControlSize.Small);
            projectLinkLabel.Visible = false;
            projectLinkLabel.Cursor = BMwZ.mMwX.wMwR();
            // Both link labels share this hover handler and differ only in their click handlers.
            projectLinkLabel.jOTf(OnLinkHoverChanged);
            projectLinkLabel.GOLJ(OnProjectLinkClick);

            urlCaptionLabel = new nUd5.yUdP("", null, Quaratia.Platform.AxStringAlignment.Near, Quaratia.Platform.AxStringAlignment.Center, Quaratia.Platform.ControlSize.Regular, true);
            urlCaptionLabel.Font = gUig.yUir.Current.cUYj();
            urlCaptionLabel.KO99(new BAW8.BoundingBox(0d, 10d, 0d, 0d));
            urlCaptionLabel.Visible = false;
            urlCaptionLabel.Text = AIVB.sIVi.UIVh(lLQ0.ELQe.ULf1(144464));
            urlCaptionLabel.Font = urlCaptionLabel.Font.GAo7();

            urlLinkLabel = new nUd5.yUdP("", null, Quaratia.Platform.AxStringAlignment.Near, Quaratia.Platform.AxStringAlignment.Center, Quaratia.Platform.ControlSize.Regular, true);
            urlLinkLabel.BUmq(Quaratia.Platform.ControlSize.Small);
            urlLinkLabel.jLZp(lLQ0.ELQe.ULf1(136058));
            urlLinkLabel.Visible = false;
            urlLinkLabel.Cursor = BMwZ.mMwX.wMwR();
            urlLinkLabel.jOTf(OnLinkHoverChanged);
            urlLinkLabel.GOLJ(OnUrlLinkClick);

            // Stack order is display order. SetDetailsVisible shows either messageLabel or the
            // last four labels, never both.
            textStack.WOFX(new XOFN.YOFg[] { titleLabel, messageLabel, projectCaptionLabel, projectLinkLabel, urlCaptionLabel, urlLinkLabel });

            // Button column
            var buttonGrid = new WUWq.GridDefinition();
            buttonGrid.bUWD(new iU02.GridSize[] { iU02.GridSize.VUWy, iU02.GridSize.PUWI, iU02.GridSize.VUWy });
            // The fixed 85 width matches the 85 by 26 action button created below.
            buttonGrid.iUWR(new iU02.GridSize[] { iU02.GridSize.Fixed(85d, double.MinValue) });
            buttonGrid.KO99(new BAW8.BoundingBox(0d, 0d, 0d, 0d));

            closeButton = new POVA.mOVO();
            closeButton.BO9L(new global::Geometry.Size2D(20d, 20d));
            closeButton.mOIh(new global::Quaratia.Geometry.Vector2D(0d, -3d));
            closeButton.UO9S(false);
            // Stays hidden until the Generating, Success, Failure or Canceled view shows it.
            closeButton.Visible = false;
            closeButton.GOLJ(OnCloseClick);

            var closeHolder = new vUEa.oUEl(Quaratia.Platform.LayoutAlignment.Fill, Quaratia.Platform.LayoutAlignment.Fill, default(BAW8.BoundingBox));
            closeHolder.VerticalAlignment = Quaratia.Platform.LayoutAlignment.Fit;
            closeHolder.HorizontalAlignment = Quaratia.Platform.LayoutAlignment.Far;
            closeHolder.Content = closeButton;

            var button = new NOVQ.nOVo();
            button.BO9L(new global::Geometry.Size2D(85d, 26d));
            button.KO99(new BAW8.BoundingBox(0d, 0d, 5d, 0d));
            actionButton = button;
            actionButton.GOLJ(GNLv);

            // Three rows matching the three sizes passed to bUWD: the close button, an empty
            // element, then the action button.
            buttonGrid.WOFX(new XOFN.YOFg[] { closeHolder, new XOFN.YOFg(), actionButton });

            mainGrid.WOFX(new XOFN.YOFg[] { iconStack, textStack, buttonGrid });
            Content = mainGrid;
        }
        #endregion

        #region OnLinkHoverChanged
        private void OnLinkHoverChanged(object a, EventArgs b)
        {
            // Fonts change only in Generating and Success, the two states in which the link labels
            // are shown.
            if (fgKb().Hr8g() != Quaratia.Client.Operations.ValdeRoPublishState.Generating
                && fgKb().Hr8g() != Quaratia.Client.Operations.ValdeRoPublishState.Success)
            {
                return;
            }
            var label = (nUd5.yUdP)a;
            // Picks the iAoC variant of the label's font when YOs7() is true and the gAok variant
            // otherwise.
            label.Font = label.YOs7() ? label.Font.iAoC() : label.Font.gAok();
        }
        #endregion

        #region OnProjectLinkClick
        private void OnProjectLinkClick(object a, b14t.c14w b)
        {
            // A null or empty project URL makes the click do nothing; otherwise the URL is passed
            // to TLpL.
            if (!EVXj.StringExtensions.IsNullOrEmpty(GetProjectUrl()))
            {
                B12G.C123.O127().TLpL(GetProjectUrl());
            }
        }
        #endregion

        #region OnUrlLinkClick
        private void OnUrlLinkClick(object a, b14t.c14w b)
        {
            // Same rule as the project link, but uses the prototype URL.
            if (!EVXj.StringExtensions.IsNullOrEmpty(GetPrototypeUrl()))
            {
                B12G.C123.O127().TLpL(GetPrototypeUrl());
            }
        }
        #endregion

        #region GetPrototypeUrl
        private string GetPrototypeUrl()
        {
            return fgKb().Fr46();
        }
        #endregion

        #region GetProjectUrl
        private string GetProjectUrl()
        {
            return fgKb().tr44();
        }
        #endregion

        #region GetProjectName
        private string GetProjectName()
        {
            // Fallback chain: a non-empty dr4z() wins; otherwise the settings' PrototypeName, or
            // fgKb().PrototypeId if that is null. If the result is still null, the settings'
            // PrototypeId is used, then "". An empty PrototypeName is kept, because ?? only skips
            // null.
            return (EVXj.StringExtensions.IsNotNullOrEmpty(fgKb().dr4z()) ? fgKb().dr4z() : documentContext.QLna().DocumentSettings.PrototypeName ?? fgKb().PrototypeId) ?? documentContext.QLna().DocumentSettings.PrototypeId ?? "";
        }
        #endregion

        #region GetWorkspaceName
        private string GetWorkspaceName()
        {
            // A non-empty WorkspaceName from the operation wins; otherwise the document settings'
            // value, and "" if that is null.
            return (EVXj.StringExtensions.IsNotNullOrEmpty(fgKb().WorkspaceName) ? fgKb().WorkspaceName : documentContext.QLna().DocumentSettings.WorkspaceName) ?? "";
        }
        #endregion

        #region GetProjectCaption
        private string GetProjectCaption()
        {
            // Uses the text stack width minus 20, the same margin used when the URL label text is
            // fitted.
            return aNjC.qNjD.jNb3(this.GetProjectName(), this.GetWorkspaceName(), textStack.Width - 20d, projectLinkLabel.Font);
        }
        #endregion

        #region ShowActionFeedback
        /// <summary>
        /// Stores the argument rather than the current button text. A call with "Retry" shows
        /// "Cancel" until the feedback timer ticks, then shows "Retry".
        /// </summary>
        private void ShowActionFeedback(string a)
        {
            actionButton.LOyn(true);
            actionButton.Text = "Cancel";

            savedActionText = a;

            feedbackTimer.Start();
        }
        #endregion

        #region OnFeedbackTimerTick
        private void OnFeedbackTimerTick(object a, EventArgs b)
        {
            actionButton.LOyn(false);
            actionButton.Text = savedActionText;
        }
        #endregion

        #region OnCloseClick
        private void OnCloseClick(object a, b14t.c14w b)
        {
            Hide();
        }
        #endregion

        #region aLK6
        /// <summary>
        /// Subscribes to state changes; jLKP removes the same handler, so the two must stay paired.
        /// </summary>
        protected override void aLK6()
        {
            base.aLK6();
            fgKb().gr8V(OnPublishStateChanged);
        }
        #endregion

        #region OnPublishStateChanged
        private void OnPublishStateChanged(object a, EventArgs b)
        {
            if (isCanceled)
            {
                return;
            }

            switch (fgKb().Hr8g())
            {
                case Quaratia.Client.Operations.ValdeRoPublishState.Uploading:
                    ShowUploading();
                    break;
                case Quaratia.Client.Operations.ValdeRoPublishState.Generating:
                    ShowGenerating();
                    break;
                case Quaratia.Client.Operations.ValdeRoPublishState.Success:
                    ShowSuccess();
                    break;
                case Quaratia.Client.Operations.ValdeRoPublishState.Failure:
                    ShowFailure();
                    break;
                case Quaratia.Client.Operations.ValdeRoPublishState.Canceled:
                    // Canceled without cancelRequested draws nothing, but lastState is still
                    // updated below.
                    if (cancelRequested)
                    {
                        ShowCanceled();
                    }
                    break;
            }

            // Updated only after the switch, so ShowFailure sees the state from before the
            // failure.
            lastState = fgKb().Hr8g();
        }
        #endregion

        #region SetDetailsVisible
        private void SetDetailsVisible(bool a)
        {
            projectCaptionLabel.Visible = projectLinkLabel.Visible = urlCaptionLabel.Visible = urlLinkLabel.Visible = a;
            // Keeps the message label and the four detail labels mutually exclusive.
            messageLabel.Visible = !a;
        }
        #endregion

        #region ShowUploading
        private void ShowUploading()
        {
            SetDetailsVisible(false);
            statusIcon.GUae(pU1q.HU1M.valdero_upload);

            // The title is the literal prefix joined to Vr4C().XUxf() from the operation.
            titleLabel.Text = "Uploading s0" + fgKb().Vr4C().XUxf();
            messageLabel.Trimming = Quaratia.Platform.AxStringTrimming.EllipsisCharacter;
            messageLabel.Text = fgKb().hrpx();

            closeButton.Visible = false;
            // Leaves the action button with no text during upload.
            actionButton.Text = "";
        }
        #endregion

        #region ShowGenerating
        private void ShowGenerating()
        {
            SetDetailsVisible(true);
            statusIcon.GUae(pU1q.HU1M.cloud);

            titleLabel.Text = AIVB.sIVi.UIVh("Uploaded. Generating project page");

            closeButton.Visible = true;
            closeButton.ToolTip = AIVB.sIVi.UIVh("Cancel");
            actionButton.Text = "Cancel";

            // The prototype URL is shortened with sNHj to the text stack width minus 20 at the
            // label's font.
            urlLinkLabel.Text = GNHq.bNHM.sNHj(GetPrototypeUrl(), textStack.Width - 20d, urlLinkLabel.Font);
            projectLinkLabel.Text = GetProjectCaption();
        }
        #endregion

        #region ShowSuccess
        private void ShowSuccess()
        {
            // Size is read before and after the labels change, so the window can be shifted by
            // however much it grew.
            var oldSize = Size;

            SetDetailsVisible(true);
            statusIcon.GUae(pU1q.HU1M.valdero_success);
            titleLabel.Text = AIVB.sIVi.UIVh("Uploaded to");
            urlLinkLabel.Text = GNHq.bNHM.sNHj(GetPrototypeUrl(), textStack.Width - 20d, urlLinkLabel.Font);

            closeButton.Visible = true;
            closeButton.ToolTip = AIVB.sIVi.UIVh("None of your projects on ValdeRo will be disrupted by restarting Quaratia RP. No work will be lost.");
            projectLinkLabel.Text = GetProjectCaption();

            var newSize = Size;
            // Worked example: height 65 before and 120 after gives growth 55. A shrink or no
            // change leaves the window where it is.
            double growth = newSize.Height - oldSize.Height;
            if (growth > 0d)
            {
                var position = cU05.GUJZ();
                // On PC the offset is (0, 55), so position minus offset lowers Y by 55. On any
                // other OS the offset is (0, -55), raising Y by 55.
                var offset = B12G.C123.Information.oLJQ() != Quaratia.Platform.OS.PC
                    ? new global::Quaratia.Geometry.Vector2D(0d, -growth)
                    : new global::Quaratia.Geometry.Vector2D(0d, growth);
                cU05.XUJh(position - offset);
            }
        }
        #endregion

        #region ShowFailure
        private void ShowFailure()
        {
            SetDetailsVisible(false);
            statusIcon.GUae(pU1q.HU1M.valdero_error);

            // If the previous state was Uploading, the title comes from a resource string; any
            // other previous state gives the generation message.
            titleLabel.Text = lastState != Quaratia.Client.Operations.ValdeRoPublishState.Uploading
                ? "The project couldn't be generated"
                : lLQ0.ELQe.ULf1(144784);

            string message = fgKb().hrpx();
            // The operation's message is shown as an attributed string whose size, typeface and
            // color come from the current settings, with line spacing 12.
            var style = new iO8F.FilledTextStyle(lLQ0.ELQe.ULf1(144830), false);
            style.FontSize = B12G.C123.v128().DUYg();
            style.LineSpacing = 12d;
            style.Typeface = B12G.C123.v128().TUYB().HAQ1();
            KABK.fABu textColor = gUig.yUir.zUBD().PrimaryTextColor;
            style.ForeGroundFill = textColor.PAB2();
            messageLabel.AttributedString = c17M.P17A.g17T(message, style);

            closeButton.ToolTip = AIVB.sIVi.UIVh("None of your projects on ValdeRo will be disrupted by restarting Quaratia RP. No work will be lost.");
            closeButton.Visible = true;
            actionButton.Visible = true;
            actionButton.Text = AIVB.sIVi.UIVh("Restart Now");
            closeButton.vO9I().RO9Q(closeButton.Width);
        }
        #endregion

        #region ShowCanceled
        private void ShowCanceled()
        {
            SetDetailsVisible(false);
            // Set before anything else is drawn, so any state change after this returns early in
            // OnPublishStateChanged.
            isCanceled = true;

            // The delay is set to 2000 with bFxM before the timer starts.
            autoHideTimer.bFxM(2000);
            autoHideTimer.Start();

            statusIcon.GUae(pU1q.HU1M.valdero_error);
            titleLabel.Text = AIVB.sIVi.UIVh("Upload canceled");
            messageLabel.Text = AIVB.sIVi.UIVh("None of your publishes on ValdeRo have been affected. When you start a new upload, a new link will be created.");

            closeButton.ToolTip = AIVB.sIVi.UIVh("None of your projects on ValdeRo will be disrupted by restarting Quaratia RP. No work will be lost.");
            closeButton.Visible = true;

            // The Canceled view has no action button, unlike Failure, which offers a restart.
            actionButton.Visible = false;
        }
        #endregion

        #region RNLa
        /// <summary>
        /// Shifts the popup by the given offset. Anchor is adjusted with the offset as passed in. On
        /// Mac the sign is flipped only for the window and attached popup moves, since screen Y
        /// runs the other way there.
        /// </summary>
        public void RNLa(global::Quaratia.Geometry.Vector2D a)
        {
            // Worked example on Mac with a = (0, 10): the anchor moves by -(0, 10), while the
            // window and attached popups move by +10 in Y, because the negated offset is
            // subtracted.
            cU05.Anchor = cU05.Anchor - a;
            if (B12G.C123.G1pF() == Quaratia.Platform.OS.Mac)
            {
                a = -a;
            }

            var f = cU05.GUJZ() - a;
            // Attached popups get the same, possibly flipped, offset as the window.
            MoveAttachedPopups(a);
            cU05.XUJh(f);
        }
        #endregion

        #region MoveAttachedPopups
        private void MoveAttachedPopups(global::Quaratia.Geometry.Vector2D a)
        {
            foreach (qg8D.LoadingDialog d in attachedPopups)
            {
                // Each popup is moved from its own current position, so their positions relative
                // to this window are kept.
                var e = d.cU05.GUJZ();
                d.cU05.XUJh(e - a);
            }
        }
        #endregion

        #region qNFx
        public global::Quaratia.Geometry.Vector2D qNFx()
        {
            return targetPosition;
        }
        #endregion

        #region SetTargetPosition
        private void SetTargetPosition(global::Quaratia.Geometry.Vector2D a)
        {
            targetPosition = a;
        }
        #endregion

        #region jLKP
        protected override void jLKP()
        {
            base.jLKP();
            fgKb().Gr8I(OnPublishStateChanged);
        }
        #endregion

        #region OnAutoHideTimerTick
        private void OnAutoHideTimerTick(object a, EventArgs b)
        {
            // Hides only when YOs7() is false; otherwise this tick leaves the panel open.
            if (!YOs7())
            {
                Hide();
            }
        }
        #endregion

        #region Hide
        public override void Hide()
        {
            // An already hidden panel returns here, so the timers are not stopped and disposed a
            // second time.
            if (!Visible)
            {
                return;
            }

            autoHideTimer.Stop();
            // Each tick handler is detached before its timer is disposed.
            autoHideTimer.JFxL(OnAutoHideTimerTick);
            autoHideTimer.Dispose();

            feedbackTimer.Stop();
            feedbackTimer.JFxL(OnFeedbackTimerTick);
            feedbackTimer.Dispose();

            foreach (qg8D.LoadingDialog d in attachedPopups)
            {
                d.Hide();
            }

            base.Hide();

            // The operation is canceled on close unless Gr24() reports true; zgKi(null) then runs
            // last, after the base Hide.
            if (!fgKb().Gr24())
            {
                fgKb().Cancel();
            }
            zgKi(null);
        }
        #endregion

        #region Show
        public void Show()
        {
            // The window is first shown at the zero vector, and then its resulting position
            // becomes the target position.
            base.Show(global::Quaratia.Geometry.Vector2D.Zero);
            SetTargetPosition(cU05.GUJZ());
        }
        #endregion

        #region PNLD
        /// <summary>
        /// Compares the X values of corner points from both windows' AUJu() bounds, plus a Top
        /// against Bottom test. The d1pT() branches here are the reverse of INLC's, so for one
        /// d1pT() result the two methods test opposite horizontal relations.
        /// </summary>
        public bool PNLD(rNLd a)
        {
            if (B12G.C123.d1pT())
            {
                return cU05.AUJu().lFNJ().X >= a.cU05.AUJu().SFN2().X
                    && cU05.AUJu().rFN8().X <= a.cU05.AUJu().WFNp().X
                    && cU05.AUJu().Top <= a.cU05.AUJu().Bottom;
            }

            return cU05.AUJu().WFNp().X >= a.cU05.AUJu().rFN8().X
                && cU05.AUJu().SFN2().X <= a.cU05.AUJu().lFNJ().X
                && a.cU05.AUJu().Top <= cU05.AUJu().Bottom;
        }
        #endregion

        #region INLC
        /// <summary>
        /// Same tests as PNLD with the branches swapped: the d1pT() branch here matches PNLD's
        /// other branch, and the reverse.
        /// </summary>
        public bool INLC(rNLd a)
        {
            if (B12G.C123.d1pT())
            {
                return cU05.AUJu().WFNp().X >= a.cU05.AUJu().rFN8().X
                    && cU05.AUJu().SFN2().X <= a.cU05.AUJu().lFNJ().X
                    && a.cU05.AUJu().Top <= cU05.AUJu().Bottom;
            }

            return cU05.AUJu().lFNJ().X >= a.cU05.AUJu().SFN2().X
                && cU05.AUJu().rFN8().X <= a.cU05.AUJu().WFNp().X
                && cU05.AUJu().Top <= a.cU05.AUJu().Bottom;
        }
        #endregion
    }
    #endregion
}
