/*
 * Builds a toolbar split button whose main half fires a current command chosen from a fixed
 * command list and whose caret half opens a popup menu listing every command. The current command
 * changes through qdF, which moves the OnCurrentCommandChanged subscription, refreshes the main
 * button's image, tooltip and active state, and can store the chosen command's name in pdN.Yd3. A
 * separate checked command, set by OnCommandAttached, drives the check marks. The toolbar item's
 * active state follows the commands through OnCommandChanged, and the nested SplitButton paints
 * both halves as one control.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace tAn
{
    public partial class VAf : eAF.LabeledToolbarItem
    {
        /// <summary>
        /// Set only by OnCommandAttached and Dispose; it may be null or a command outside the list,
        /// unlike currentCommand.
        /// </summary>
        private jxTc.fxTB checkedCommand;

        private jxTc.fxTB currentCommand;

        private readonly VAf.SplitButton splitButton;

        private readonly Jr9.brh<jxTc.fxTB> commands;

        private hdw.Xdn client;

        private readonly bool remembersSelection;

        /// <summary>
        /// Created on the first ShowPopup and reused afterwards.
        /// </summary>
        private nfA.afH popup;

        /// <summary>
        /// The toolbar item's active flag is kept as the split button's border flag, so
        /// SetIsActive(false) only stops the border from being drawn.
        /// </summary>
        public override bool GetIsActive()
        {
            return this.GetSplitButton().GetDrawsBorder();
        }

        public override void SetIsActive(bool a)
        {
            this.GetSplitButton().SetDrawsBorder(a);
        }

        public override Quaratia.Platform.Position CornerVisibility
        {
            get
            {
                return this.GetSplitButton().CornerVisibility;
            }
            set
            {
                this.GetSplitButton().CornerVisibility = value;
            }
        }

        /// <summary>
        /// With g true, the id in i is replaced by what pdN.Yd3.fsd returns for the name c, and the
        /// first command stays selected unless a command's Name equals that id. If several names
        /// match, the last one in the loop wins.
        /// </summary>
        public VAf(hdw.Xdn a, System.Collections.Generic.IEnumerable<jxTc.fxTB> b, string c, string d, bool e = true, bool f = false, bool g = true, string i = "") : base(c, d, e, f)
        {
            string selectedCommandId = i;
            this.remembersSelection = g;
            if (this.remembersSelection)
            {
                selectedCommandId = pdN.Yd3.fsd(c, i);
            }
            this.Client = a;
            this.commands = Wgh.zgc.jTqX<jxTc.fxTB>(b);
            jxTc.fxTB selectedCommand = Wgh.zgc.First<jxTc.fxTB>(this.GetCommands());
            Wgh.zgc.IT4E<jxTc.fxTB>(this.GetCommands(), new System.Action<jxTc.fxTB>(command =>
            {
                if (command.Name == selectedCommandId)
                {
                    selectedCommand = command;
                }
                // Every command in the list gets this handler, so a change to any of them re-runs
                // UpdateVisibility.
                command.oWdD(new System.EventHandler(this.OnCommandChanged));
            }));
            this.UpdateVisibility();
            // The split button must exist before qdF runs on the next lines, because qdF reads
            // GetSplitButton and would fail on a null field.
            this.splitButton = new VAf.SplitButton(HAk.ToolbarItem.CreateButton(selectedCommand, Quaratia.Platform.Position.None, true, false));
            this.GetSplitButton().GetMainButton().osDP(new System.EventHandler<C20.a2t>(this.OnMainButtonClicked));
            // Here there is no previous current command, so qdF does not store the selection
            // through pdN.Yd3.ls9.
            this.qdF(selectedCommand);
            this.GetSplitButton().GetCaretButton().osDP(new System.EventHandler<C20.a2t>(this.OnCaretClicked));
            this.Content = eAF.LabeledToolbarItem.CreateGroup(new GnV.JnP[] { this.GetSplitButton(), this.GetLabel() });
        }

        /// <summary>
        /// These items are built with forPopup false, so they get no click handler and no
        /// subscription to the client's command Info.
        /// </summary>
        public override System.Collections.Generic.IEnumerable<uAE.NAh> GetExtraControls()
        {
            return this.CreateMenuItems(false);
        }

        private void UpdateVisibility()
        {
            this.SetActive(Wgh.zgc.WTqi<jxTc.fxTB>(this.GetCommands(), command => command.gWdE()));
        }

        private void OnCommandChanged(object sender, System.EventArgs e)
        {
            this.UpdateVisibility();
        }

        /// <summary>
        /// Saving through pdN.Yd3.ls9 happens only when replacing an existing current command with
        /// a non-null one, so the first call and qdF(null) never store anything.
        /// </summary>
        public void qdF(jxTc.fxTB a)
        {
            if (this.OdH() != null)
            {
                this.OdH().PWd7(new System.EventHandler(this.OnCurrentCommandChanged));
                if (this.remembersSelection && a != null)
                {
                    pdN.Yd3.ls9(this.GetName(), a.Name);
                }
            }
            this.currentCommand = a;
            if (this.OdH() == null)
            {
                return;
            }
            this.OdH().oWdD(new System.EventHandler(this.OnCurrentCommandChanged));
            this.GetSplitButton().GetMainButton().SetActive(this.OdH().gWdE());
            this.GetSplitButton().Image = this.OdH().zWd3();
            this.GetSplitButton().ToolTip = HAk.ToolbarItem.GetToolTip(this.OdH());
            HAk.ToolbarItem.EnsureImageSize(this.GetSplitButton().GetMainButton(), norratra.HtN.PvUJ);
        }

        /// <summary>
        /// Keeps the main button's active state in step with whichever command is current, since
        /// qdF moved this subscription to it.
        /// </summary>
        private void OnCurrentCommandChanged(object sender, System.EventArgs e)
        {
            this.GetSplitButton().GetMainButton().SetActive(this.OdH().gWdE());
        }

        private hdw.Xdn Client
        {
            get
            {
                return this.client;
            }
            set
            {
                this.client = value;
            }
        }

        private VAf.SplitButton GetSplitButton()
        {
            return this.splitButton;
        }

        private Jr9.brh<jxTc.fxTB> GetCommands()
        {
            return this.commands;
        }

        private void OnCaretClicked(object sender, C20.a2t e)
        {
            if (G2e.a2K.Left(e.lvgI()))
            {
                this.ShowPopup();
            }
        }

        /// <summary>
        /// Only a left click fires the current command; other buttons are ignored.
        /// </summary>
        private void OnMainButtonClicked(object sender, C20.a2t e)
        {
            if (G2e.a2K.Left(e.lvgI()))
            {
                this.OdH().Fire();
            }
        }

        private System.Collections.Generic.IEnumerable<uAE.NAh> CreateMenuItems(bool forPopup)
        {
            foreach (jxTc.fxTB command in this.GetCommands())
            {
                uAE.NAh item = this.CreateMenuItem(command, forPopup);
                HAk.ToolbarItem.ApplyShortcut(item, command);
                yield return item;
            }
        }

        /// <summary>
        /// The command equal to Client.DCA6().dWf0() gets a PA2.oA9 item instead of a plain one.
        /// For popup items its Info change event is also subscribed, and OnPopupClosed removes that
        /// subscription again.
        /// </summary>
        private uAE.NAh CreateMenuItem(jxTc.fxTB a, bool b)
        {
            if (this.Client.DCA6().dWf0() == a)
            {
                if (b)
                {
                    this.Client.DCA6().dWf0().Info.uW9Q(new System.EventHandler(this.OnDefaultCommandInfoChanged));
                }
                PA2.oA9 oA9 = new PA2.oA9(this.Client, a, true, false, false);
                oA9.Content.ToolTip = "";
                // The check mark follows the checked command set through OnCommandAttached, which may differ
                // from the current command.
                oA9.NdM.KsEv(a == this.GetCheckedCommand());
                return oA9;
            }
            uAE.NAh nAh;
            if (!b)
            {
                nAh = new uAE.NAh(a, false, false, false, null, 4);
            }
            else
            {
                nAh = new VAf.PopupMenuItem(a);
            }
            nAh.Content.ToolTip = "";
            nAh.NdM.KsEv(a == this.GetCheckedCommand());
            if (b)
            {
                // Only popup items run a command on click; items built for GetExtraControls are left without
                // this handler.
                nAh.NdM.osDP(new System.EventHandler<C20.a2t>(this.OnMenuItemClicked));
            }
            return nAh;
        }

        /// <summary>
        /// When that command's Info changes while the popup is built, it becomes current, the popup
        /// hides and the main button is marked checked.
        /// </summary>
        private void OnDefaultCommandInfoChanged(object sender, System.EventArgs e)
        {
            this.qdF(this.Client.DCA6().dWf0());
            this.popup.Hide();
            this.GetSplitButton().GetMainButton().KsEv(true);
        }

        /// <summary>
        /// The sender is the item's inner control, so the menu item is its Parent. If that cast
        /// fails, whatever command is already current is fired.
        /// </summary>
        private void OnMenuItemClicked(object sender, C20.a2t e)
        {
            uAE.NAh item = (sender as GnV.JnP).Parent as uAE.NAh;
            if (item != null)
            {
                this.qdF(item.Odt);
            }
            this.OdH().Fire();
        }

        /// <summary>
        /// When the popup already exists and Isx0() is false, nothing happens. Otherwise the panel
        /// is rebuilt with fresh items on every show, which subscribes to the client's command Info
        /// again each time.
        /// </summary>
        private void ShowPopup()
        {
            if (this.popup == null)
            {
                this.popup = new nfA.afH(false);
                this.popup.dsRp(true);
                this.popup.usaK(new System.EventHandler(this.OnPopupClosed));
            }
            else if (!this.popup.Isx0())
            {
                return;
            }
            this.popup.qsxc(this);
            this.popup.fsxn(new MHD.NHe.OverflowPanel(this.popup, this.CreateMenuItems(true)));
            global::Geometry.Vector2D size = this.AbsoluteLocation;
            // The offset depends on the absolute Y: with AbsoluteLocation.Y of 20 the local point
            // is (-14, 40) before conversion to screen coordinates.
            global::Geometry.Vector2D location = this.PointToScreen((global::Geometry.Vector2D)(-14d, 60d - size.Y));
            AppRuntime.AppHost.Services.xCti(this.popup, location, null);
        }

        private void OnPopupClosed(object sender, System.EventArgs e)
        {
            this.Client.DCA6().dWf0().Info.yW9G(new System.EventHandler(this.OnDefaultCommandInfoChanged));
        }

        /// <summary>
        /// The checked command is stored even when null or not in the list, but only a listed
        /// command becomes current. For example, attaching a command outside the list leaves the
        /// current command unchanged and unchecks the main button.
        /// </summary>
        public override void OnCommandAttached(jxTc.fxTB a)
        {
            this.SetCheckedCommand(a);
            if (a != null && this.GetCommands().Contains(a))
            {
                this.qdF(a);
            }
            this.GetSplitButton().GetMainButton().KsEv(this.GetCheckedCommand() == this.OdH());
        }

        private jxTc.fxTB GetCheckedCommand()
        {
            return this.checkedCommand;
        }

        private void SetCheckedCommand(jxTc.fxTB command)
        {
            this.checkedCommand = command;
        }

        public jxTc.fxTB OdH()
        {
            return this.currentCommand;
        }

        /// <summary>
        /// qdF(null) removes the OnCurrentCommandChanged subscription without storing a selection,
        /// then the checked command and client are cleared.
        /// </summary>
        public override void Dispose()
        {
            base.Dispose();
            this.qdF(null);
            this.SetCheckedCommand(null);
            this.Client = null;
        }

        private partial class PopupMenuItem : uAE.NAh
        {
            public PopupMenuItem(jxTc.fxTB a)
                : base(a, false, false, false, null, 4d)
            {
            }

            protected override void cC2g(object a, C20.a2t b)
            {
            }
        }

        private class SplitButton : VnM.jni
        {
            private Quaratia.Platform.Position cornerVisibility;

            private bool drawsBorder;

            private readonly Eff.wfO mainButton;

            private readonly Eff.wfO caretButton;

            public Quaratia.Platform.Position CornerVisibility
            {
                get
                {
                    return this.cornerVisibility;
                }
                set
                {
                    this.cornerVisibility = value;
                }
            }

            public override string ToolTip
            {
                get
                {
                    return this.GetMainButton().ToolTip;
                }
                set
                {
                    this.GetMainButton().ToolTip = value;
                }
            }

            public ox7b.IImage Image
            {
                get
                {
                    return this.GetMainButton().Image;
                }
                set
                {
                    this.GetMainButton().Image = value;
                }
            }

            public SplitButton(Eff.wfO mainButton) : base(false, 0, true, null)
            {
                // New split buttons show all corners and draw a border until the owner changes
                // them through SetIsActive or CornerVisibility.
                this.cornerVisibility = Quaratia.Platform.Position.All;
                this.drawsBorder = true;
                this.mainButton = mainButton;
                // The caret is a separate button with a minimum width of 12, added after the main
                // button so the two sit side by side.
                Eff.wfO caret = new Eff.wfO(uvO.Hv0.main_toolbar_caret, global::Quaratia.SizeD.Zero, false, false, null);
                caret.msQ7(Quaratia.Platform.ControlContext.MainToolbar);
                caret.MinimumWidth = 12;
                caret.esGr(false);
                caret.vsGA(false);
                this.caretButton = caret;
                base.AddControl(this.GetMainButton(), true);
                base.AddControl(this.GetCaretButton(), true);
            }

            public bool GetDrawsBorder()
            {
                return this.drawsBorder;
            }

            /// <summary>
            /// After the base handling of mC2Q, the control is invalidated so the next paint
            /// reflects the new state.
            /// </summary>
            protected override void mC2Q(System.EventArgs a)
            {
                base.mC2Q(a);
                this.Invalidate(false, false);
            }

            public override void OnPaint(rvy.pvb a)
            {
                // Draws the shared background from both halves' rectangles, their active states,
                // the border flag and the corner setting, before base.OnPaint so the base painting
                // lands on top of it.
                norratra.HtN.WveE(a.uvkq(), this.ClientRectangle, this.GetMainButton().RsoB(), this.GetCaretButton().RsoB(), this.GetMainButton().IsEffectivelyActive(), this.IsEffectivelyActive(), this.GetDrawsBorder(), this.CornerVisibility, 4d);
                base.OnPaint(a);
            }

            public void SetDrawsBorder(bool value)
            {
                this.drawsBorder = value;
            }

            public Eff.wfO GetMainButton()
            {
                return this.mainButton;
            }

            public Eff.wfO GetCaretButton()
            {
                return this.caretButton;
            }
        }
    }
}
