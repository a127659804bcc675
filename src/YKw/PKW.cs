/*
 * A split toolbar control over a list of commands: a main button fires the pressed command, and a
 * caret button opens a popup listing every command. The constructor copies the commands, picks the
 * initial one, subscribes CommandChanged on each, builds MainToolbar and then assigns
 * PressedCommand. That setter moves the change handler to the new command and refreshes the main
 * button's image, tooltip and state. Popup item clicks replace PressedCommand and fire it, and
 * nFrN syncs the selection from outside. Toolbar must exist before PressedCommand is first set,
 * because the setter writes to it.
 */
using System;
using System.Collections.Generic;

namespace YKw
{
    public partial class PKW : NK9.KKR
    {
        /// <summary>
        /// DropDownOpen and CornerVisibility only forward to MainToolbar, whose OnPaint hands both
        /// to the painter.
        /// </summary>
        public override bool DropDownOpen
        {
            get { return this.Toolbar.DropDownOpen; }
            set { this.Toolbar.DropDownOpen = value; }
        }

        public override Quaratia.Platform.Position CornerVisibility
        {
            get { return this.Toolbar.CornerVisibility; }
            set { this.Toolbar.CornerVisibility = value; }
        }

        /// <summary>
        /// Kept apart from pressedCommand: nFrN stores any command here, even one outside
        /// allCommands, and each built button passes whether it is this command to lYka.
        /// </summary>
        private DrkD.irkI selectedCommand;

        private DrkD.irkI SelectedCommand
        {
            get { return this.selectedCommand; }
            set { this.selectedCommand = value; }
        }

        private DrkD.irkI pressedCommand;

        public DrkD.irkI PressedCommand
        {
            get { return this.pressedCommand; }
            set
            {
                // The old command is unhooked before the swap, so only the current pressed command
                // drives PressedCommandChanged.
                if (this.pressedCommand != null)
                {
                    this.pressedCommand.WchV(new EventHandler(PressedCommandChanged));

                    // CYf runs only when an existing command is replaced by a non-null one. The
                    // constructor's first assignment, made while pressedCommand is still null,
                    // never reaches it.
                    if (this.showIcons && value != null)
                    {
                        Gei.deX.CYf(php(), value.Name);
                    }
                }

                this.pressedCommand = value;

                // A null value, as Dispose assigns, leaves the toolbar showing the last command.
                if (this.pressedCommand == null) { return; }

                this.pressedCommand.qchH(new EventHandler(PressedCommandChanged));
                this.Toolbar.MainButton.VYLW(this.pressedCommand.echZ());
                this.Toolbar.Image = this.pressedCommand.Jchh();
                this.Toolbar.ToolTip = YKY.YKi.EhV(this.pressedCommand);
                YKY.YKi.pha(this.Toolbar.MainButton, hOX.TOf.GqDN);
            }
        }

        private void PressedCommandChanged(object sender, EventArgs e)
        {
            this.Toolbar.MainButton.VYLW(this.PressedCommand.echZ());
        }

        private readonly MainToolbar Toolbar;

        private readonly BGc.IGt<DrkD.irkI> allCommands;

        private readonly bool showIcons;

        private nWe.TWr popup;

        private iej.eew Client { get; set; }

        public PKW(
            iej.eew client,
            IEnumerable<DrkD.irkI> commands,
            string widgetType,
            string label,
            bool enableCaret = true,
            bool showBorder = false,
            bool showIcons = true,
            string selectedCommandId = "")
            : base(widgetType, label, enableCaret, showBorder)
        {
            this.showIcons = showIcons;

            if (this.showIcons)
            {
                // With showIcons on, the id is passed through cYK keyed by widgetType before any
                // matching.
                selectedCommandId = Gei.deX.cYK(widgetType, selectedCommandId);
            }

            this.Client = client;

            this.allCommands = FHt.jHD.I2eH<DrkD.irkI>(commands);

            DrkD.irkI initialCommand = FHt.jHD.First<DrkD.irkI>(this.allCommands);
            // Every command is checked. If several share the name, the last match wins; if none
            // matches, the first command stays initial.
            FHt.jHD.y21F<DrkD.irkI>(this.allCommands, command =>
            {
                if (command.Name == selectedCommandId)
                {
                    initialCommand = command;
                }

                command.qchH(new EventHandler(CommandChanged));
            });

            // This runs before Toolbar exists, which is fine because UpdateEnabled calls VYLW on
            // this control rather than on the toolbar.
            this.UpdateEnabled();

            this.Toolbar = new MainToolbar(YKY.YKi.qhH(initialCommand, Quaratia.Platform.Position.None, true, false));
            this.Toolbar.MainButton.eYmH(new EventHandler<P57.H55>(MainButtonClicked));

            // This must follow the Toolbar construction, because the setter writes to Toolbar and
            // its MainButton.
            this.PressedCommand = initialCommand;
            this.Toolbar.CaretButton.eYmH(new EventHandler<P57.H55>(CaretButtonClicked));

            this.Content = NK9.KKR.bou(new Qw3.kwG[] { this.Toolbar, uol() });
        }

        private void UpdateEnabled()
        {
            VYLW(FHt.jHD.b2eI<DrkD.irkI>(this.allCommands, command => command.echZ()));
        }

        private void CommandChanged(object sender, EventArgs e)
        {
            this.UpdateEnabled();
        }

        private void CaretButtonClicked(object sender, P57.H55 e)
        {
            // Only clicks that l50.i5Q.Left accepts open the popup; other buttons are ignored.
            if (l50.i5Q.Left(e.hqFc()))
            {
                this.ShowPopup();
            }
        }

        private void MainButtonClicked(object sender, P57.H55 e)
        {
            if (l50.i5Q.Left(e.hqFc()))
            {
                this.PressedCommand.Fire();
            }
        }

        /// <summary>
        /// This is a lazy iterator, so each enumeration builds fresh buttons, and in popup mode it
        /// adds fresh click subscriptions.
        /// </summary>
        private IEnumerable<oK1.ToolbarCommandButton> ShownCommands(bool forPopup)
        {
            foreach (DrkD.irkI command in this.allCommands)
            {
                oK1.ToolbarCommandButton element = Element(command, forPopup);
                YKY.YKi.MhD(element, command);

                yield return element;
            }
        }

        public override IEnumerable<oK1.ToolbarCommandButton> GFrm()
        {
            return ShownCommands(false);
        }

        private oK1.ToolbarCommandButton Element(DrkD.irkI command, bool forPopup)
        {
            // The client's current command gets a ToolbarDropDownButton instead. In popup mode,
            // its Info change is also subscribed, and PopupClosed removes that subscription.
            if (ReferenceEquals(this.Client.KF3R().XcP3(), command))
            {
                if (forPopup)
                {
                    this.Client.KF3R().XcP3().Info.ncof(new EventHandler(CurrentCommandInfoChanged));
                }

                jK5.ToolbarDropDownButton current = new jK5.ToolbarDropDownButton(this.Client, command, true, false, false);
                current.Content.ToolTip = "";
                current.ToolButton.lYka(ReferenceEquals(command, this.SelectedCommand));
                return current;
            }

            // Other commands become a PopupItem in the popup, or a plain ToolbarCommandButton
            // otherwise.
            oK1.ToolbarCommandButton element = forPopup
                ? new PopupItem(command)
                : new oK1.ToolbarCommandButton(command, false, false, false, null, 4d);

            element.Content.ToolTip = "";
            element.ToolButton.lYka(ReferenceEquals(command, this.SelectedCommand));

            if (forPopup)
            {
                element.ToolButton.eYmH(new EventHandler<P57.H55>(PopupItemClicked));
            }

            return element;
        }

        /// <summary>
        /// When the current command's Info changes while the popup is up, it becomes the pressed
        /// command, the popup hides and the main button gets lYka(true).
        /// </summary>
        private void CurrentCommandInfoChanged(object sender, EventArgs e)
        {
            this.PressedCommand = this.Client.KF3R().XcP3();
            this.popup.Hide();
            this.Toolbar.MainButton.lYka(true);
        }

        private void PopupItemClicked(object sender, P57.H55 e)
        {
            // If the sender's xYQN result is not a ToolbarCommandButton, PressedCommand stays as
            // it was and is still fired.
            oK1.ToolbarCommandButton item = (sender as Qw3.kwG).xYQN() as oK1.ToolbarCommandButton;

            if (item != null)
            {
                this.PressedCommand = item.ToolCommand;
            }

            this.PressedCommand.Fire();
        }

        private void ShowPopup()
        {
            // The popup is created once and reused. When it already exists and jYlD returns false,
            // the call returns without rebuilding or showing it.
            if (this.popup == null)
            {
                this.popup = new nWe.TWr(false);
                this.popup.MYlo(true);
                this.popup.LYiY(new EventHandler(PopupClosed));
            }
            else if (!this.popup.jYlD())
            {
                return;
            }

            this.popup.cYRs(this);
            // The content is rebuilt on each show from a new ShownCommands(true) enumeration.
            this.popup.LYRm(new lNa.sNZ.fZ4(this.popup, ShownCommands(true)));

            irxv.srxh size = yYQp();
            // The offset is x = -14 and y = 60 minus the control height. For example, size.Y of
            // 100 gives (-14, -40), which HYUR converts before the popup is placed there.
            irxv.srxh location = HYUR((irxv.srxh)(-14d, 60d - size.Y));
            B7o.O78.jq5V().iFRW(this.popup, location, null);
        }

        private void PopupClosed(object sender, EventArgs e)
        {
            this.Client.KF3R().XcP3().Info.qcoT(new EventHandler(CurrentCommandInfoChanged));
        }

        public override void nFrN(DrkD.irkI command)
        {
            this.SelectedCommand = command;

            // PressedCommand only changes for members of allCommands. Selecting an outside command
            // keeps the pressed one, so the lYka below gets false.
            if (command != null && this.allCommands.Contains(command))
            {
                this.PressedCommand = command;
            }

            this.Toolbar.MainButton.lYka(ReferenceEquals(this.SelectedCommand, this.PressedCommand));
        }

        public override void Dispose()
        {
            base.Dispose();

            // Assigning null goes through the setter, which unhooks PressedCommandChanged from the
            // old command and skips CYf because the value is null.
            this.PressedCommand = null;
            this.SelectedCommand = null;
            this.Client = null;
        }

        private partial class PopupItem : oK1.ToolbarCommandButton
        {
            /// <summary>
            /// The empty override means PopupItem does nothing here; its clicks are handled by
            /// PopupItemClicked, subscribed in Element.
            /// </summary>
            protected override void NFrw(object sender, P57.H55 e)
            {
            }
        }

        /// <summary>
        /// Holds the main and caret buttons. It draws its own background through hOX.TOf.tqME
        /// before the base paint, using both button values and the DropDownOpen and
        /// CornerVisibility settings.
        /// </summary>
        private class MainToolbar : cwp.AwM
        {
            public Quaratia.Platform.Position CornerVisibility { get; set; }

            public bool DropDownOpen { get; set; }

            public sWC.MWO MainButton { get; }

            public sWC.MWO CaretButton { get; }

            public MainToolbar(sWC.MWO mainButton)
                : base(false, 0d, true, (IEnumerable<Qw3.kwG>)null)
            {
                this.CornerVisibility = Quaratia.Platform.Position.All;
                this.DropDownOpen = true;
                this.MainButton = mainButton;

                sWC.MWO caretButton = new sWC.MWO(t7O.c77.main_toolbar_caret, xrnm.wrnp.ncIT, false, false, (Func<PrKP.xrK4, PrKP.xrK4>)null);
                caretButton.vYdR(Quaratia.Platform.ControlContext.MainToolbar);
                caretButton.eYL5(12d);
                caretButton.uYkm(false);
                caretButton.NYkL(false);
                this.CaretButton = caretButton;

                // Both buttons are added to the toolbar through lYUx, main first, then caret.
                lYUx(this.MainButton, true);
                lYUx(this.CaretButton, true);
            }

            protected override void NFd4(EventArgs e)
            {
                base.NFd4(e);
                // After the base handler runs, WYUT(true, false) is applied each time NFd4 fires.
                WYUT(true, false);
            }

            public override void OnPaint(N7s.v7P e)
            {
                hOX.TOf.tqME(e.OqSN(), CYQ8(), this.MainButton.FYQh(), this.CaretButton.FYQh(), this.MainButton.yYLP(), yYLP(), this.DropDownOpen, this.CornerVisibility, 4d);
                base.OnPaint(e);
            }

            /// <summary>
            /// ToolTip and Image forward to MainButton, so the writes in PKW's PressedCommand
            /// setter land on the main button.
            /// </summary>
            public override string ToolTip
            {
                get { return this.MainButton.ToolTip; }
                set { this.MainButton.ToolTip = value; }
            }

            public BrbP.Jrb4 Image
            {
                get { return this.MainButton.Image; }
                set { this.MainButton.Image = value; }
            }
        }
    }
}
