/*
 * A combo button control shows one command on an anchor and lists all of its commands in a popup.
 * The constructor copies the commands, picks the one whose name matches the selected id (else the
 * first), and subscribes to each command's change event so the control's enabled state can be
 * recomputed. A left mouse down on the anchor fires the current command, and one on the drop-down
 * area opens a popup of buttons; picking a button there makes that command current and fires it.
 * uXh is the one path that changes the current command: it moves the change subscription from the
 * old command to the new one and may write the name to client settings.
 */
using System;
using System.Collections.Generic;

namespace DXs;

/// <summary>
/// The ComboButton control.
/// </summary>
public partial class NXF : M08.w04
{
    private readonly         zVPW.PVPe<HMfC.RMfD>               commandList;
    private readonly         Kcz7                               comboButton;
    private                  HMfC.RMfD?                         activeCommand;
    private                  HMfC.RMfD?                         currentCommand;
    private                  qsM.MsA                            client;
    private readonly         bool                               persistSelection;
    private                  JU8a.Popup?                         popup;

    /// <inheritdoc/>
    public override bool nLWG() => ComboButton.IsEnabled;

    /// <inheritdoc/>
    public override void cLWE(bool value) => ComboButton.IsEnabled = value;

    /// <inheritdoc/>
    public override Quaratia.Platform.Position CornerVisibility {
        get => ComboButton.CornerVisibility;
        set => ComboButton.CornerVisibility = value;
    }

    private HMfC.RMfD? ActiveCommand {
        get => activeCommand;
        set => activeCommand = value;
    }

    private Kcz7 ComboButton => comboButton;

    private zVPW.PVPe<HMfC.RMfD> Commands => commandList;

    private qsM.MsA Client {
        get => client;
        set => client = value;
    }

    /// <summary>
    /// Constructs a new ComboButton.
    /// </summary>
    /// <param name="client">The client of this control.</param>
    /// <param name="commands">The commands supported by this control.</param>
    /// <param name="name">The name of this control to be used by UI testing harness.</param>
    /// <param name="label">The label shown on the right of the anchor.</param>
    /// <param name="isCorner">True if this ComboButton is anchored at the bottom right corner of the canvas, false otherwise.</param>
    /// <param name="resizeToWidthMax">True if this ComboButton should resize itself to the width of the longest command in [commands], false otherwise.</param>
    /// <param name="persistSelection">True if the selected command needs to be persisted across sessions of the current widget.</param>
    /// <param name="selectedCommandId">The id of the selected command.</param>
    public NXF(
        qsM.MsA client,
        IEnumerable< HMfC.RMfD> commands,
        string name,
        string label,
        bool isCorner = true,
        bool resizeToWidthMax = false,
        bool persistSelection = true,
        string selectedCommandId = "") : base(name, label, isCorner, resizeToWidthMax)
    {
        this.persistSelection = persistSelection;
        if (this.persistSelection)
            selectedCommandId = Quaratia.Client.ClientSettings.LAn(name, selectedCommandId);
        Client = client;
        commandList = eVaz.mVap.hVCN<HMfC.RMfD>(commands);
        // Starts as the first command, so an id that matches no name keeps the first one; with
        // commands A and B and id "B" the loop picks B, and if names repeat the last match wins.
        var selectedCommand = eVaz.mVap.First<HMfC.RMfD>(Commands);
        eVaz.mVap.OVRL<HMfC.RMfD>(Commands, c => {
            if (c.Name == selectedCommandId)
                selectedCommand = c;
            // Every command reports changes to OnCommandChanged, which recomputes the control's
            // enabled state.
            c.gMvH(OnCommandChanged);
        });
        // Needs commandList assigned first, since it reads Commands.
        UpdateEnabledCommands();
        // comboButton must exist before uXh below, because uXh writes to its anchor area, image
        // and tooltip.
        comboButton = new(N0w.A0E.y0m(selectedCommand, Quaratia.Platform.Position.None, true, false));
        ComboButton.AnchorArea.GOLJ(OnAnchorMouseDown);
        uXh(selectedCommand);
        ComboButton.DropDownArea.GOLJ(OnDropDownMouseDown);
        Content = M08.w04.Y02(new XOFN.YOFg[] { ComboButton, W0p() });
    }

    /// <summary>
    /// Returns the command currently shown on the anchor.
    /// </summary>
    public HMfC.RMfD? eXm() => currentCommand;

    /// <summary>
    /// Shows the given command on the anchor.
    /// </summary>
    public void uXh(HMfC.RMfD? command)
    {
        // The old command is detached before it is replaced, so only the current command updates
        // the anchor.
        if (eXm() != null)
        {
            eXm()!.uMvT(OnCurrentCommandChanged);
            // Settings are written only when a previous command existed and the new one is
            // non-null, so the first call from the constructor and the null call from Dispose
            // write nothing.
            if (persistSelection && command != null)
                Quaratia.Client.ClientSettings.WAe(W0Q(), command.Name);
        }
        currentCommand = command;
        // Passing null clears the current command and leaves the anchor's image and tooltip as
        // they were.
        if (eXm() == null)
            return;
        eXm()!.gMvH(OnCurrentCommandChanged);
        ComboButton.AnchorArea.nO94(eXm()!.VMvM());
        ComboButton.Image = eXm()!.iMvy();
        ComboButton.ToolTip = N0w.A0E.P0h(eXm()!);
        N0w.A0E.j0d(ComboButton.AnchorArea, gUig.yUir.WUEA);
    }

    private void OnCurrentCommandChanged(object? sender, EventArgs e) =>
        ComboButton.AnchorArea.nO94(eXm()!.VMvM());

    private void UpdateEnabledCommands() =>
        nO94(eVaz.mVap.AV7e<HMfC.RMfD>(Commands, c => c.VMvM()));

    private void OnCommandChanged(object? sender, EventArgs e) =>
        UpdateEnabledCommands();

    private void OnDropDownMouseDown(object? sender, b14t.c14w e)
    {
        if (global::Quaratia.Platform.PlatformEnumExtensions.Left(e.r14Q()))
            ShowPopup();
    }

    private void OnAnchorMouseDown(object? sender, b14t.c14w e)
    {
        if (global::Quaratia.Platform.PlatformEnumExtensions.Left(e.r14Q()))
            eXm()!.Fire();
    }

    private IEnumerable< GWE.UWG> CreateButtons(bool forPopup)
    {
        foreach (var command in Commands)
        {
            var button = CreateButton(command, forPopup);
            N0w.A0E.H0o(button, command);
            yield return button;
        }
    }

    /// <summary>
    /// Returns an enumerator that iterates through the commands in the control.
    /// </summary>
    /// <returns>An enumerator that iterates through the commands in the control.</returns>
    public override IEnumerable<GWE.UWG> LLWm() => CreateButtons(false);

    private GWE.UWG CreateButton(HMfC.RMfD c, bool forPopup) {
        // The client's default command is built as a split button instead; in the popup its fire
        // event is also hooked to OnDefaultCommandSelected, and OnPopupClosed removes that
        // handler.
        if (ReferenceEquals(Client.qLnu().vMZN(), c)) {
            if (forPopup)
                Client.qLnu().vMZN().Info.OnFire += OnDefaultCommandSelected;
            var splitButton = new KWR.zWC(Client, c, true, false, false);
            splitButton.Content.ToolTip = "";
            // Each button is told whether its command is the one last passed to NLWh.
            splitButton.yWl.NO1x(ReferenceEquals(c, ActiveCommand));
            return splitButton;
        }

        GWE.UWG button;
        if (forPopup)
            button = new Cczk(c);
        else
            button = new GWE.UWG(c, false, false, false, null, 4d);
        button.Content.ToolTip = "";
        button.yWl.NO1x(ReferenceEquals(c, ActiveCommand));

        if (forPopup)
            button.yWl.GOLJ(OnPopupButtonMouseDown);
        return button;
    }

    private void OnDefaultCommandSelected(object? sender, EventArgs e) {
        uXh(Client.qLnu().vMZN());
        // The popup field is set by ShowPopup before any popup button exists.
        popup!.Hide();
        ComboButton.AnchorArea.NO1x(true);
    }

    private void OnPopupButtonMouseDown(object? sender, b14t.c14w e) {
        // If the sender's vO9I is not a UWG, the current command stays as it was but is still
        // fired.
        if ((sender as XOFN.YOFg)!.vO9I() is GWE.UWG button)
            uXh(button.xWu);
        eXm()!.Fire();
    }

    private void ShowPopup()
    {
        // The popup is created once and reused; a request while it is not settled is ignored.
        if (popup is null)
        {
            popup = new JU8a.Popup(false);
            popup.IsDetached = true;
            popup.XU2m(OnPopupClosed);
        }
        else if (!popup.IsSettled)
        {
            return;
        }
        popup.Host = this;
        // Content is rebuilt on every show so the active flags reflect the latest NLWh call.
        popup.Content = new xmp.xm2.uczd(popup, CreateButtons(true));
        // The screen point comes from the fixed offset (-14, 60 minus the Y of uO9r()) passed
        // through uOFt.
        var point = uOFt((global::Quaratia.Geometry.Vector2D)(-14d, 60d - uO9r().Y));
        B12G.C123.O127().dL2S(popup, point, null);
    }

    /// <summary>
    /// Removes one subscription added by CreateButton when the popup was built.
    /// </summary>
    private void OnPopupClosed(object? sender, EventArgs e) =>
        Client.qLnu().vMZN().Info.OnFire -= OnDefaultCommandSelected;

    /// <inheritdoc/>
    public override void NLWh(HMfC.RMfD command) {
        // The active command is stored even when it is not in this control's list; it becomes
        // current only when it is in the list.
        ActiveCommand = command;
        if (command != null && Commands.Contains(command))
            uXh(command);
        // The anchor gets true only when the active and current commands are the same object.
        ComboButton.AnchorArea.NO1x(ReferenceEquals(ActiveCommand, eXm()));
    }

    /// <inheritdoc/>
    public override void Dispose()
    {
        base.Dispose();
        // Runs after base.Dispose, and clearing through uXh detaches the change handler from the
        // current command.
        uXh(null);
        ActiveCommand = null;
        Client = null!;
    }

    private partial class Cczk : GWE.UWG {
        protected override void GLWQ(object? sender, b14t.c14w e) {
        }
    }

    private partial class Kcz7 : hOM0.wOMe {
        /// <summary>
        /// Plain state read by OnPaint.
        /// </summary>
        private Quaratia.Platform.Position cornerVisibility;
        private bool isEnabled;
        private readonly oOIL.zOIq iVxr;
        private readonly oOIL.zOIq yVxg;

        /// <summary>
        /// Corner visibility.
        /// </summary>
        public Quaratia.Platform.Position CornerVisibility {
            get => cornerVisibility;
            set => cornerVisibility = value;
        }

        public bool IsEnabled {
            get => isEnabled;
            set => isEnabled = value;
        }

        public oOIL.zOIq AnchorArea => iVxr;

        public oOIL.zOIq DropDownArea => yVxg;

        protected override void cLWe(EventArgs e)
        {
            base.cLWe(e);
            // Called after the base handler has run.
            COF6(false, false);
        }

        /// <inheritdoc/>
        public override void OnPaint(f1JK.i1Ju f11k)
        {
            // Painting gets the bounds of both areas, the enabled flag, the corner visibility and
            // a fixed 4 before the base paints.
            gUig.yUir.zUiw(f11k.a1Jl(), wO9U(), AnchorArea.YOs7(), DropDownArea.YOs7(), AnchorArea.CO95(), CO95(), IsEnabled, CornerVisibility, 4d);
            base.OnPaint(f11k);
        }

        /// <summary>
        /// The tooltip and image are stored on the anchor area, so uXh sets them only on the
        /// anchor.
        /// </summary>
        public override string ToolTip {
            get => AnchorArea.ToolTip;
            set => AnchorArea.ToolTip = value;
        }
        public EAkj.xAkT Image {
            get => AnchorArea.Image;
            set => AnchorArea.Image = value;
        }
    }
}
