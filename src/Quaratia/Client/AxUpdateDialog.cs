/*
 * Shows a modal update dialog that runs a task and switches between a loading view and a completed
 * view. ShowUpdateDialog builds an f8R.z86 from the source, stores the dialog in the static
 * current, and hooks the Shown event so OnShown calls JC6U on the task. Progress reaches the
 * controls through the Queue methods, which pass ShowLoadingState, UpdateStatus, UpdateProgress
 * and ShowCompletedState as delegates to the host services. The state field decides what the
 * action button and Escape do. HandleFinished closes the dialog if a cancel was requested;
 * otherwise it queues the completed view and notifies the client when it is an hdw.Xdn.
 */
using System;

namespace Quaratia.Client
{
    public partial class AxUpdateDialog : H4h.k4c
    {
        #region Mark-up

        private global::MelsaVan.Models.Grid.GridTrackSizeList rootLayout;
        private readonly global::Quaratia.SizeD preferredSize;
        private V0H.TextLabel titleLabel;
        private V0H.TextLabel messageLabel;
        private V0H.TextLabel statusLabel;
        private Tto.JnPProvider checkIcon;
        private afV.SfP actionButton;
        private Gfl.ffr secondaryButton;
        private I0a.x0u progressBar;
        private o8J.u8k task;

        #endregion

        /// <summary>
        /// Holds the most recently shown dialog. ShowUpdateDialog overwrites it on each call, and
        /// OnClosed sets it back to null.
        /// </summary>
        private static AxUpdateDialog current;
        private Ppf.opO client;
        /// <summary>
        /// Set only by an action click during Loading and never reset in this class. Once true,
        /// HandleFinished closes the dialog through Cancel instead of showing the completed view.
        /// </summary>
        private bool cancelRequested;
        private enum DialogState
        {
            Loading,
            ErrorLoading,
            Success
        }
        /// <summary>
        /// Chooses the branch taken in OnActionClick, OnSecondaryClick and OnKeyStroke. BuildLayout
        /// and ShowLoadingState set Loading, and ShowCompletedState sets Success.
        /// </summary>
        private DialogState state;

        /// <summary>
        /// owner must be a Ppf.opO and source a qoX.Dop, or the casts throw InvalidCastException.
        /// The Shown handler is attached before Khp2 is called, so OnShown can run once the dialog
        /// appears.
        /// </summary>
        public static Quaratia.Platform.AxDialogResult ShowUpdateDialog(object source, object owner)
        {
            var updateTask = new f8R.z86((qoX.Dop)source);
            var dialog = new AxUpdateDialog(updateTask);
            current = dialog;
            current.SetTask(updateTask);
            current.Client = (Ppf.opO)owner;
            current.qhp5().Modal = true;
            current.qhp5().Shown += new System.EventHandler(current.OnShown);
            return dialog.Khp2();
        }

        private void OnShown(object sender, EventArgs e)
        {
            task.JC6U();
        }

        protected Ppf.opO Client
        {
            get => this.client;
            set { this.client = value; }
        }

        /// <summary>
        /// Builds the control tree and assigns it to Content last. In each grid the number of track
        /// sizes passed to nshJ or Oshq matches the number of children. The root's five entries
        /// cover the header, status label, progress bar, an empty filler and the footer, so the
        /// filler in the fourth slot gets the single proportional track. In the footer, the empty
        /// first control likewise takes the proportional track ahead of the two Fit buttons.
        /// </summary>
        private void BuildLayout()
        {
            var root = new global::MelsaVan.Models.Grid.GridTrackSizeList();
            root.Oshq(new global::MelsaVan.Models.Grid.GridTrackSize[] { global::MelsaVan.Models.Grid.GridTrackSize.OneProportion });
            root.nshJ(new global::MelsaVan.Models.Grid.GridTrackSize[] { global::MelsaVan.Models.Grid.GridTrackSize.Fit, global::MelsaVan.Models.Grid.GridTrackSize.Fit, global::MelsaVan.Models.Grid.GridTrackSize.Fit, global::MelsaVan.Models.Grid.GridTrackSize.OneProportion, global::MelsaVan.Models.Grid.GridTrackSize.Fit });
            root.eshP(5d);
            root.Margin = new global::Quaratia.RectD(0d, 20d, 0d, 0d);
            rootLayout = root;

            var header = new global::MelsaVan.Models.Grid.GridTrackSizeList();
            header.nshJ(new global::MelsaVan.Models.Grid.GridTrackSize[] { global::MelsaVan.Models.Grid.GridTrackSize.Fit });
            header.cshi(15d);

            titleLabel = new V0H.TextLabel(hVv.VV2.DT1g(""), null, Quaratia.Platform.AxStringAlignment.Near, Quaratia.Platform.AxStringAlignment.Center, Quaratia.Platform.ControlSize.Regular, true);
            titleLabel.Font = new pxAF.gxAJ(AppRuntime.AppHost.Assets.Evcr(), 18d);

            var textColumn = new global::MelsaVan.Models.Grid.GridTrackSizeList();
            textColumn.Oshq(new global::MelsaVan.Models.Grid.GridTrackSize[] { global::MelsaVan.Models.Grid.GridTrackSize.Fit, global::MelsaVan.Models.Grid.GridTrackSize.OneProportion });
            textColumn.nshJ(new global::MelsaVan.Models.Grid.GridTrackSize[] { global::MelsaVan.Models.Grid.GridTrackSize.Fit });
            textColumn.cshi(6d);

            messageLabel = new V0H.TextLabel("", null, Quaratia.Platform.AxStringAlignment.Near, Quaratia.Platform.AxStringAlignment.Center, Quaratia.Platform.ControlSize.Regular, true);
            messageLabel.Font = new pxAF.gxAJ(AppRuntime.AppHost.Assets.Evcr(), 10d);

            var icon = new y0m.v0w();
            icon.Visible = false;
            icon.Csmq(new global::Quaratia.SizeD(17d, 17d));
            icon.csmg(hKg.eKU.IyKk(uvO.Hv0.team_checkedout, "", 0, true));
            checkIcon = icon;

            textColumn.AddControls(new GnV.JnP[] { checkIcon, messageLabel });

            var titleStack = new VnM.jni(true, 5d, true, (System.Collections.Generic.IEnumerable<GnV.JnP>)null);
            titleStack.AddControls(new GnV.JnP[] { titleLabel, textColumn });

            var logo = new GnV.JnP();
            logo.MinimumSize = new global::Quaratia.SizeD(55d, 55d);
            // The logo is drawn only by OnPaintLogo through this KeyPress subscription. The 55 by
            // 55 minimum size matches the scale that handler applies.
            logo.KeyPress += new System.EventHandler<rvy.pvb>(OnPaintLogo);

            header.Oshq(new global::MelsaVan.Models.Grid.GridTrackSize[] { global::MelsaVan.Models.Grid.GridTrackSize.Fit, global::MelsaVan.Models.Grid.GridTrackSize.OneProportion });
            header.AddControls(new GnV.JnP[] { logo, titleStack });

            statusLabel = new V0H.TextLabel("", null, Quaratia.Platform.AxStringAlignment.Near, Quaratia.Platform.AxStringAlignment.Center, Quaratia.Platform.ControlSize.Regular, true);
            statusLabel.Font = new pxAF.gxAJ(AppRuntime.AppHost.Assets.Evcr(), 10d);
            statusLabel.Margin = new global::Quaratia.RectD(0d, 15d, 0d, 0d);

            var bar = new I0a.x0u();
            bar.MinimumSize = new global::Quaratia.SizeD(200d, norratra.HtN.Current.FvSG());
            bar.Size = new global::Quaratia.SizeD(200d, norratra.HtN.Current.FvSG());
            bar.Margin = new global::Quaratia.RectD(0d, 5d, 0d, 0d);
            progressBar = bar;

            actionButton = new afV.SfP();
            actionButton.Qs8T(true);

            secondaryButton = new Gfl.ffr();
            secondaryButton.Text = hVv.VV2.DT1g(wxDc.FxDB.bJku(57200));
            secondaryButton.Qs8T(true);

            var footer = new global::MelsaVan.Models.Grid.GridTrackSizeList();
            footer.eshP(10d);
            footer.Oshq(new global::MelsaVan.Models.Grid.GridTrackSize[] { global::MelsaVan.Models.Grid.GridTrackSize.OneProportion, global::MelsaVan.Models.Grid.GridTrackSize.Fit, global::MelsaVan.Models.Grid.GridTrackSize.Fit });
            footer.nshJ(new global::MelsaVan.Models.Grid.GridTrackSize[] { global::MelsaVan.Models.Grid.GridTrackSize.Fit });
            footer.AddControls(new GnV.JnP[] { new GnV.JnP(), actionButton, secondaryButton });

            rootLayout.AddControls(new GnV.JnP[] { header, statusLabel, progressBar, new GnV.JnP(), footer });

            // Both buttons route their clicks through osDP. The Loading state set just below is
            // the state OnActionClick sees first.
            actionButton.osDP(new System.EventHandler<C20.a2t>(OnActionClick));
            secondaryButton.osDP(new System.EventHandler<C20.a2t>(OnSecondaryClick));

            state = DialogState.Loading;
            Content = rootLayout;
        }

        private void OnPaintLogo(object sender, rvy.pvb e)
        {
            var graphics = e.uvkq();
            var image = (PxAo.FxAY)(object)uvO.Hv0.rp_logo;
            // Scales the image so it fills 55 by 55 whatever its pixel size. For example, a 110 by
            // 220 image gets factors of 0.5 and 0.25.
            graphics.LCxJ(55d / image.Width, 55d / image.Height);
            graphics.yCxI((ox7b.IImage)image, new global::Geometry.Vector2D(0d, 0d));
            graphics.jCyk();
        }

        private void OnClosed(object sender, h2J.VariableEventArgs e)
        {
            current = null;
            progressBar.Stop();
        }

        /// <summary>
        /// Hides the check icon on every click, then branches on state. In Loading the dialog stays
        /// open because only a cancel is requested, and closing waits for HandleFinished to see
        /// cancelRequested.
        /// </summary>
        private void OnActionClick(object sender, C20.a2t e)
        {
            checkIcon.Visible = false;
            switch (state)
            {
                case DialogState.Loading:
                    cancelRequested = true;
                    var updateTask = GetTask();
                    if (updateTask != null)
                        updateTask.Cancel();
                    return;

                case DialogState.Success:
                    qhp5().Accept();
                    return;

                // ErrorLoading falls through to here; the dialog is dismissed through Cancel, the
                // same path as a completed cancel.
                default:
                    qhp5().Cancel();
                    return;
            }
        }

        /// <summary>
        /// Only ErrorLoading returns quietly. In Loading or Success this throws
        /// ArgumentOutOfRangeException, and both ShowLoadingState and ShowCompletedState hide this
        /// button.
        /// </summary>
        private void OnSecondaryClick(object sender, C20.a2t e)
        {
            checkIcon.Visible = false;
            if (state == DialogState.ErrorLoading)
            {
                return;
            }

            throw new ArgumentOutOfRangeException();
        }

        /// <summary>
        /// Each Queue method wraps one update method in an Lg5.Ogg delegate and passes it to AClZ
        /// with true. The label, button and progress changes happen inside those delegates, not in
        /// the caller.
        /// </summary>
        private void QueueLoadingState()
        {
            AppRuntime.AppHost.Services.AClZ(new Lg5.Ogg(ShowLoadingState), true);
        }

        private void QueueStatusUpdate()
        {
            AppRuntime.AppHost.Services.AClZ(new Lg5.Ogg(UpdateStatus), true);
        }

        private void QueueProgressUpdate()
        {
            AppRuntime.AppHost.Services.AClZ(new Lg5.Ogg(UpdateProgress), true);
        }

        private void QueueCompletedState()
        {
            AppRuntime.AppHost.Services.AClZ(new Lg5.Ogg(ShowCompletedState), true);
        }

        /// <summary>
        /// Escape accepts the dialog only in Success and only when rvPx() returns false, and then
        /// calls RvPa(true). Every key, Escape included, still reaches base.OnKeyStroke.
        /// </summary>
        protected internal override void OnKeyStroke(Cvq.gv7 args)
        {
            if (args.ivPu() == Quaratia.Constants.AxKeys.Escape)
            {
                if (!args.rvPx())
                {
                    if (state == DialogState.Success)
                    {
                        qhp5().Accept();
                        args.RvPa(true);
                    }
                }
            }
            base.OnKeyStroke(args);
        }

        /// <summary>
        /// The cancel check comes first, so a cancelled run never shows the completed view.
        /// Otherwise the completed view is queued before exq runs. Casting through object lets the
        /// as test work on any Client: it yields null and skips exq when Client is not an hdw.Xdn.
        /// </summary>
        private void HandleFinished()
        {
            if (cancelRequested)
            {
                qhp5().Cancel();
                return;
            }

            QueueCompletedState();

            var installer = (object)Client as hdw.Xdn;
            if (installer != null)
            {
                installer.exq();
            }
        }

        private void ShowLoadingState()
        {
            state = DialogState.Loading;
            titleLabel.Text = hVv.VV2.DT1g(wxDc.FxDB.bJku(142010));
            messageLabel.Text = hVv.VV2.DT1g(wxDc.FxDB.bJku(142058));
            actionButton.Text = hVv.VV2.DT1g(wxDc.FxDB.bJku(68986));
            secondaryButton.Visible = false;
            progressBar.Visible = true;
        }

        private void UpdateStatus()
        {
            // If GetTask returns null, the null-conditional sets the label text to null instead of
            // throwing.
            statusLabel.Text = GetTask()?.OtSn();
        }

        private void UpdateProgress()
        {
            // Clamps to 0 through 100 before scaling to the bar's 0 to 1 range: 42 gives 0.42,
            // 137.5 gives 1.0 and -4 gives 0.
            double percent = Math.Max(Math.Min(GetTask().HtSc(), 100d), 0d);
            progressBar.Value = percent / 100d;
        }

        private void ShowCompletedState()
        {
            // State is set before anything else, so if PerformClick below raises the click
            // handler, OnActionClick takes the Success branch and accepts the dialog.
            state = DialogState.Success;
            titleLabel.Text = hVv.VV2.DT1g(wxDc.FxDB.bJku(142236));
            messageLabel.Text = hVv.VV2.DT1g(wxDc.FxDB.bJku(142296));
            // The action button reuses the text resource that BuildLayout gives secondaryButton.
            actionButton.Text = hVv.VV2.DT1g(wxDc.FxDB.bJku(57200));
            secondaryButton.Visible = false;
            // With the status label, progress bar and secondary button hidden, only the title,
            // message and the single action button stay visible.
            statusLabel.Visible = false;
            progressBar.Visible = false;
            if (a3j.f3C.fTGa())
            {
                actionButton.PerformClick();
            }
        }
    }
}
