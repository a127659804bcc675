/*
 * Shows a dialog that runs a fetch through a throbber object and reflects its progress, status
 * text and outcome in a header, a progress label, a progress bar and two buttons. ShowFetchDialog
 * builds the dialog around a new throbber, keeps it in a static field, assigns the throbber and
 * client, and hooks the form's Shown event before returning the AxDialogResult from J7Nn. Throbber
 * events reach the controls only through the Invoke helpers, which pass a callback to
 * B7o.O78.jq5V().MF7g. The state field decides what the action button, retry button and Escape key
 * do.
 */
namespace BER;

/// <summary>
/// Defines a dialog for fetching data from the server.
/// </summary>
public partial class ServerFetchDialog : mEc.hEL
{
    private enum DialogState // Indicates the current state of the ServerFetchDialog instance.
    {
        Loading, // The dialog is currently loading.
        ErrorLoading, // There was an error while loading.
        Success,
    }

    /// <summary>
    /// Read by ActionButton_Click, RetryButton_Click and YFvo; ShowLoading and InitializeLayout set
    /// it to Loading, ShowSuccess to Success.
    /// </summary>
    private ServerFetchDialog.DialogState state; // The current state of 'this'.
    private GridDefinitions.GridDefinition contentPanel; // The content panel.
    private readonly xrnm.wrnp defaultContentSize = new(200d, 200d); // The default size of the dialog contents.
    private eCr.MCy mainTextLabel; // The main text of the dialog.
    private eCr.MCy subTextLabel; // The sub text below the main text.
    private eCr.MCy progressLabel; // Label that displays what is currently being fetched.
    private sO9.UIBase checkedOutIcon; // The icon indicating the checked-out state.
    private QuaratiaRPHelper.RPComponents.Views.CancelButton actionButton; // The main action button of the dialog.
    private QuaratiaRPHelper.RPComponents.Views.OkButton retryButton; // The retry button.
    private nCx.RangeSlider progressBar; // The progress bar.
    private VgR.ngY throbber; // The throbber that reports the progress of the fetch.
    /// <summary>
    /// Set by each ShowFetchDialog call, replacing any earlier dialog, and cleared in OnClosed.
    /// </summary>
    private static ServerFetchDialog lastInstance; // The last instance of ServerFetchDialog.
    private doC.coO client; // The client of the dialog.
    /// <summary>
    /// Set only while Loading in ActionButton_Click; OnFetchFinished reads it to close with Cancel
    /// instead of showing success.
    /// </summary>
    private bool cancelRequested; // Indicates whether the user has cancelled the fetch while it was loading.

    public static Quaratia.Platform.AxDialogResult ShowFetchDialog(object source, object dialogClient)
    {
        // The source must be a gD8.eDa, otherwise this cast throws InvalidCastException.
        var fetchThrobber = new Jgs.vgP((gD8.eDa)source);
        var dialog = new ServerFetchDialog(fetchThrobber);
        lastInstance = dialog;
        // Going through the property subscribes the throbber handlers and queues ShowLoading.
        lastInstance.Throbber = fetchThrobber;
        // A client of another type throws InvalidCastException here; null passes through.
        lastInstance.Client = (doC.coO)dialogClient;
        lastInstance.D7NI().I70d(true);
        // Subscribed before J7Nn so the handler is in place when the form first appears.
        lastInstance.D7NI().Shown += lastInstance.Form_Shown;
        return dialog.J7Nn();
    }

    private void Form_Shown(object? sender, System.EventArgs e)
    {
        // Calls uFI7 on the throbber once the form is shown, the same call StartButton_Click
        // makes.
        throbber.uFI7();
    }

    /// <summary>
    /// Gets and sets the client of the dialog.
    /// </summary>
    protected doC.coO Client
    {
        get => client;

        set
        {
            client = value;
        }
    }

    /// <summary>
    /// Gets and sets the throbber for controlling the fetch.
    /// </summary>
    protected VgR.ngY Throbber
    {
        get => throbber;

        set
        {
            bool same;
            same = ReferenceEquals(throbber, value);
            // Assigning the same throbber again does nothing, so its handlers are not added twice.
            if (!same)
            {
                throbber = value;
                // A null throbber skips subscribing but still queues ShowLoading.
                if (throbber != null)
                {
                    throbber.OjDm(Throbber_ProgressChanged);
                    throbber.xjDL(Throbber_StatusChanged);
                    throbber.Finished += Throbber_Finished;
                }

                InvokeShowLoading();
            }
        }
    }

    private void StartButton_Click(object? sender, System.EventArgs e)
    {
        Throbber.uFI7();
    }

    private void Throbber_ProgressChanged(object? sender, System.EventArgs e)
    {
        InvokeUpdateProgress();
    }

    private void Throbber_StatusChanged(object? sender, System.EventArgs e)
    {
        InvokeUpdateStatus();
    }

    private void Throbber_Finished(object? sender, System.EventArgs e)
    {
        // OnFetchFinished goes through the same MF7g call as the other UI updates rather than
        // being called directly.
        B7o.O78.jq5V().MF7g(new gHU.FHJ(OnFetchFinished), true);
    }

    private void InitializeLayout()
    {
        contentPanel = new GridDefinitions.GridDefinition();
        contentPanel.CYrC(new GridSizing.GridSize[] { GridSizing.GridSize.Star });
        // Five rows matching the LYU6 order at the end: header, progress label, progress bar, an
        // empty star-sized filler that takes spare height, and the buttons.
        contentPanel.qYrN(new GridSizing.GridSize[] { GridSizing.GridSize.Fit, GridSizing.GridSize.Fit, GridSizing.GridSize.Fit, GridSizing.GridSize.Star, GridSizing.GridSize.Fit });
        contentPanel.eYjO(5d);
        contentPanel.PYL2(new NrVy.prKz(0d, 20d, 0d, 0d));

        // The header with the logo and the texts.
        var headerPanel = new GridDefinitions.GridDefinition();
        headerPanel.qYrN(new GridSizing.GridSize[] { GridSizing.GridSize.Fit });
        headerPanel.tYj7(15d);

        // Description of the process
        mainTextLabel = new eCr.MCy(DfF.nf1.i2JE(""), null, Quaratia.Platform.AxStringAlignment.Near, Quaratia.Platform.AxStringAlignment.Center, Quaratia.Platform.ControlSize.Regular, true)
        {
            Font = new orKY.DrKi(B7o.O78.cq50().kqah(), 18d),
        };

        var subTextPanel = new GridDefinitions.GridDefinition();
        subTextPanel.CYrC(new GridSizing.GridSize[] { GridSizing.GridSize.Fit, GridSizing.GridSize.Star });
        subTextPanel.qYrN(new GridSizing.GridSize[] { GridSizing.GridSize.Fit });
        subTextPanel.tYj7(6d);

        subTextLabel = new eCr.MCy("", null, Quaratia.Platform.AxStringAlignment.Near, Quaratia.Platform.AxStringAlignment.Center, Quaratia.Platform.ControlSize.Regular, true)
        {
            Font = new orKY.DrKi(B7o.O78.cq50().kqah(), 10d),
        };

        var icon = new pCw.ECW
        {
            Visible = false,
        };
        icon.VYqC(new xrnm.wrnp(17d, 17d));
        icon.dYYG(uBJ.YBo.qO4k(t7O.c77.team_checkedout, "", 0, true));
        checkedOutIcon = icon;

        subTextPanel.LYU6(new Qw3.kwG[] { checkedOutIcon, subTextLabel });

        var textPanel = new cwp.AwM(true, 5d, true, null);
        textPanel.LYU6(new Qw3.kwG[] { mainTextLabel, subTextPanel });

        // The logo
        var logoPanel = new Qw3.kwG();
        logoPanel.LYL7(new xrnm.wrnp(55d, 55d));
        logoPanel.SYhT(LogoPanel_Paint);

        headerPanel.CYrC(new GridSizing.GridSize[] { GridSizing.GridSize.Fit, GridSizing.GridSize.Star });
        headerPanel.LYU6(new Qw3.kwG[] { logoPanel, textPanel });

        // Label that displays what is currently being fetched.
        progressLabel = new eCr.MCy("", null, Quaratia.Platform.AxStringAlignment.Near, Quaratia.Platform.AxStringAlignment.Center, Quaratia.Platform.ControlSize.Regular, true)
        {
            Font = new orKY.DrKi(B7o.O78.cq50().kqah(), 10d),
        };
        progressLabel.PYL2(new NrVy.prKz(0d, 15d, 0d, 0d));

        // The progress bar.
        progressBar = new nCx.RangeSlider();
        progressBar.LYL7(new xrnm.wrnp(200d, hOX.TOf.Current.XqVc()));
        progressBar.Size = new xrnm.wrnp(200d, hOX.TOf.Current.XqVc());
        progressBar.PYL2(new NrVy.prKz(0d, 5d, 0d, 0d));

        actionButton = new QuaratiaRPHelper.RPComponents.Views.CancelButton();
        actionButton.bYLx(true);

        retryButton = new QuaratiaRPHelper.RPComponents.Views.OkButton
        {
            Text = DfF.nf1.i2JE(fraD.xraI.qESJ(56812)),
        };
        retryButton.bYLx(true);

        // The buttons
        var buttonPanel = new GridDefinitions.GridDefinition();
        buttonPanel.eYjO(10d);
        buttonPanel.CYrC(new GridSizing.GridSize[] { GridSizing.GridSize.Star, GridSizing.GridSize.Fit, GridSizing.GridSize.Fit });
        buttonPanel.qYrN(new GridSizing.GridSize[] { GridSizing.GridSize.Fit });
        // The empty element fills the star column, leaving the two Fit-sized buttons at the end of
        // the row.
        buttonPanel.LYU6(new Qw3.kwG[] { new Qw3.kwG(), actionButton, retryButton });

        contentPanel.LYU6(new Qw3.kwG[] { headerPanel, progressLabel, progressBar, new Qw3.kwG(), buttonPanel });

        actionButton.eYmH(ActionButton_Click);
        retryButton.eYmH(RetryButton_Click);

        state = ServerFetchDialog.DialogState.Loading;
        Content = contentPanel;
    }

    private void LogoPanel_Paint(object sender, N7s.v7P e)
    {
        lrbk.FrbA graphics;
        graphics = e.OqSN();
        var image = (orK9.drKR)(object)t7O.c77.rp_logo;
        // Scales so the logo draws at 55 by 55; for example a 110 by 110 image gives a factor of
        // 0.5 on each axis.
        graphics.NFQp(55d / image.Width, 55d / image.Height);
        graphics.YFQM((BrbP.Jrb4)image, new irxv.srxh(0d, 0d));
        graphics.MFQ1();
    }

    private void OnClosed(object? sender, f5i.F5X e)
    {
        lastInstance = null;

        // Clearing the static reference lets a later ShowFetchDialog start from nothing.
        progressBar!.Stop();
    }

    private void ActionButton_Click(object sender, P57.H55 e)
    {
        checkedOutIcon!.Visible = false;
        // While Loading the button cancels the fetch but leaves the dialog open until
        // OnFetchFinished closes it; after Success it closes with Ok; in ErrorLoading or any other
        // state it closes with Cancel.
        switch (state)
        {
            case ServerFetchDialog.DialogState.Loading:
                cancelRequested = true;
                VgR.ngY activeThrobber;
                activeThrobber = Throbber;
                if (activeThrobber != null)
                {
                    activeThrobber.Cancel();
                }
                break;
            case ServerFetchDialog.DialogState.Success:
                D7NI().Ok();
                break;
            case ServerFetchDialog.DialogState.ErrorLoading:
            default:
                D7NI().Cancel();
                break;
        }
    }

    private void RetryButton_Click(object sender, P57.H55 e)
    {
        checkedOutIcon!.Visible = false;
        // Retry is accepted only in ErrorLoading; any other state throws
        // ArgumentOutOfRangeException.
        if (state != ServerFetchDialog.DialogState.ErrorLoading)
        {
            throw new System.ArgumentOutOfRangeException();
        }
    }

    private void InvokeShowLoading()
    {
        // Each Invoke helper wraps its method in gHU.FHJ and passes it with true to MF7g; these
        // are the only paths from throbber events to the controls.
        B7o.O78.jq5V().MF7g(new gHU.FHJ(ShowLoading), true);
    }

    private void InvokeUpdateStatus()
    {
        B7o.O78.jq5V().MF7g(new gHU.FHJ(UpdateStatus), true);
    }

    private void InvokeUpdateProgress()
    {
        B7o.O78.jq5V().MF7g(new gHU.FHJ(UpdateProgress), true);
    }

    private void InvokeShowSuccess()
    {
        B7o.O78.jq5V().MF7g(new gHU.FHJ(ShowSuccess), true);
    }

    protected internal override void YFvo(P7V.y7K a)
    {
        // Only applies after Success and when sqFt returns false; in every case the key still goes
        // on to the base handler.
        if (a.sqFb() == Quaratia.Constants.AxKeys.Escape && !a.sqFt() && state == ServerFetchDialog.DialogState.Success)
        {
            // Escape closes the dialog once the fetch was successful.
            D7NI().Ok();
            a.CqFz(true);
        }

        base.YFvo(a);
    }

    private void OnFetchFinished()
    {
        // After a cancel request the dialog closes with Cancel, and neither the success display
        // nor the client callback happens.
        if (cancelRequested)
        {
            D7NI().Cancel();
            return;
        }

        InvokeShowSuccess();
        // The client is only called back when it is also an iej.eew; otherwise the method ends
        // after queuing the success display.
        var item = (object)Client as iej.eew;
        if (item == null)
        {
            return;
        }
        item.Ki1();
    }

    private void ShowLoading()
    {
        state = ServerFetchDialog.DialogState.Loading;
        // Resets the texts and hides the retry button, so the action button acts as cancel while
        // Loading.
        mainTextLabel!.Text = DfF.nf1.i2JE(fraD.xraI.qESJ(141660));
        subTextLabel!.Text = DfF.nf1.i2JE(fraD.xraI.qESJ(141708));
        actionButton!.Text = DfF.nf1.i2JE(fraD.xraI.qESJ(68598));
        retryButton!.Visible = false;
        progressBar!.Visible = true;
    }

    private void UpdateStatus()
    {
        // With no throbber the label text becomes null.
        progressLabel.Text = Throbber?.kjDs();
    }

    private void UpdateProgress()
    {
        // Clamps the reported value to 0 to 100, then scales to 0 to 1: 150 gives 1.0, -5 gives 0
        // and 42 gives 0.42.
        var d = System.Math.Max(System.Math.Min(Throbber.njDk(), 100d), 0d);
        progressBar!.Value = d / 100d;
    }

    private void ShowSuccess()
    {
        // Uses the same text as the retry button; because state becomes Success below, clicking it
        // now closes with Ok.
        actionButton.Text = DfF.nf1.i2JE(fraD.xraI.qESJ(56812));
        mainTextLabel.Text = DfF.nf1.i2JE(fraD.xraI.qESJ(141886));
        subTextLabel.Text = DfF.nf1.i2JE(fraD.xraI.qESJ(141946));

        state = ServerFetchDialog.DialogState.Success;

        progressLabel.Visible = false;
        progressBar.Visible = false;
        retryButton.Visible = false;
        // ManualDrag on the action button runs only when DebugSettings.I2kc returns true.
        if (!OXk.DebugSettings.I2kc())
        {
            return;
        }
        actionButton.ManualDrag();
    }
}
