using System;
using System.Collections.Generic;
using Eff;
using e0V;
using MelsaVan.Models.Grid;
using Quaratia.Constants;
using Quaratia.Platform;

namespace fnH
{
    /// <summary>
    /// Row of toggle buttons with shared size, optional one-at-a-time selection, and arrow and
    /// Space keyboard handling. Build A holds it as KOUv.ButtonGroup.
    /// </summary>
    public class qnx<TButton> : k0l<TButton> where TButton : wfO
    {
        private readonly bool autoSizeButtons;
        private readonly double minButtonWidth;
        private List<TButton> buttons;
        private readonly rVz.qVm selectionChanged;
        /// <summary>Exclusive selection: at most one button stays checked.</summary>
        public bool zslK;
        private wfO selectedButton;
        private int focusedIndex;
        private ControlSize buttonSize;
        private ControlContext buttonContext;
        private bool isSegmented;
        private bool widthsLocked;
        private bool activeHighlight;
        /// <summary>
        /// Set while the group itself unchecks buttons, so those changes are not taken back as
        /// direct unchecks in exclusive mode.
        /// </summary>
        private bool updatingSelection;

        public qnx(IEnumerable<TButton> buttons, ControlSize size = ControlSize.Regular, bool exclusiveSelection = false, bool autoSizeButtons = true, double minButtonWidth = double.MinValue, double spacing = 0)
        {
            this.buttons = new List<TButton>();
            this.selectionChanged = new rVz.qVm();
            this.minButtonWidth = minButtonWidth;
            this.autoSizeButtons = autoSizeButtons;
            // One fitted row holds the buttons; each button gets a column.
            this.nshJ(new GridTrackSize[] { GridTrackSize.Fit });
            this.cshi(spacing);
            // The context and size are set before the buttons, whose list is still empty here.
            this.Rslt(ControlContext.Panel);
            this.bsIL(size);
            this.Qs8T(false);
            this.hs7b(true);
            this.rCEj(true);
            this.EnabledChanged += this.Button_StateChanged;
            // Set before the buttons so that a button attached already checked goes through the
            // exclusive rules.
            this.zslK = exclusiveSelection;
            this.SetButtonList(buttons);
        }

        /// <summary>
        /// Replaces the whole set of buttons.
        /// </summary>
        public void UsI7(params TButton[] buttons)
        {
            this.SetButtonList(buttons);
        }

        /// <summary>
        /// The buttons of the group, in column order.
        /// </summary>
        public IEnumerable<TButton> AsI5()
        {
            return this.buttons;
        }

        private void SetButtonList(IEnumerable<TButton> value)
        {
            // The rebuild runs in one update batch so the layout is done once.
            using (this.BeginUpdateScope(true))
            {
                // The columns of the old buttons go too, so a new set starts from column 0.
                this.RstY();
                this.nshJ(new GridTrackSize[] { GridTrackSize.Fit });
                this.selectedButton = null;
                List<TButton> list = value == null ? new List<TButton>() : new List<TButton>(value);
                this.buttons = list;
                if (list.Count == 0)
                {
                    return;
                }
                List<GridTrackSize> sizes = new List<GridTrackSize>();
                for (int i = 0; i < list.Count; i++)
                {
                    // Every button gets a fitted column, or a proportional one of at least the
                    // minimum button width.
                    sizes.Add(this.autoSizeButtons ? GridTrackSize.Fit : GridTrackSize.Proportional(1d, this.minButtonWidth, double.MaxValue));
                }
                this.Oshq(sizes);
                this.AddControlRange(list);
            }
        }

        /// <summary>
        /// Runs for each button as it is attached: applies the group's size and context, records
        /// the button if it is already checked, and subscribes so the group follows its state.
        /// </summary>
        protected override void rCla(tvx.evs e)
        {
            wfO button = (wfO)e.nvgd();
            button.WsGT(this.buttonSize);
            button.msQ7(this.buttonContext);
            button.esGr(false);
            button.rCEj(false);
            if (button.VsE0())
            {
                this.nsIS(button);
            }
            button.fsEn(new EventHandler(this.Button_CheckedChanged));
            button.EnabledChanged += this.Button_StateChanged;
            button.TextChanged += this.Button_StateChanged;
            button.VisibleChanged += new EventHandler(this.Button_StateChanged);
            base.rCla(e);
        }

        protected override void MClY(tvx.evs e)
        {
            wfO button = (wfO)e.nvgd();
            button.GsEU(new EventHandler(this.Button_CheckedChanged));
            button.EnabledChanged -= this.Button_StateChanged;
            button.TextChanged -= this.Button_StateChanged;
            button.VisibleChanged -= new EventHandler(this.Button_StateChanged);
            if (ReferenceEquals(this.selectedButton, button))
            {
                this.selectedButton = null;
            }
            base.MClY(e);
        }

        /// <summary>
        /// Adds a SelectionChanged handler.
        /// </summary>
        public void Dsla(EventHandler handler)
        {
            this.selectionChanged.Add(handler, true);
        }

        private void OnSelectionChanged(EventArgs e)
        {
            this.selectionChanged.Raise(this, e);
        }

        /// <summary>
        /// The selected button (exclusive mode).
        /// </summary>
        public wfO qsIN()
        {
            return this.selectedButton;
        }

        /// <summary>
        /// Null unchecks every button and leaves the selection field unchanged. In non-exclusive
        /// mode the value is only checked, and SelectionChanged is never raised.
        /// </summary>
        public void nsIS(wfO value)
        {
            if (value == null)
            {
                this.updatingSelection = true;
                try
                {
                    foreach (TButton button in this)
                    {
                        button.KsEv(false);
                    }
                }
                finally
                {
                    this.updatingSelection = false;
                }
                return;
            }
            value.KsEv(true);
            if (!this.zslK)
            {
                return;
            }
            // Setting the current selection again raises no event.
            if (ReferenceEquals(this.selectedButton, value))
            {
                return;
            }
            if (this.selectedButton != null)
            {
                this.updatingSelection = true;
                try
                {
                    this.selectedButton.KsEv(false);
                }
                finally
                {
                    this.updatingSelection = false;
                }
            }
            // The previous button is unchecked before the field is replaced, so at most one
            // button stays checked.
            this.selectedButton = value;
            this.OnSelectionChanged(new tvx.evs(value));
        }

        /// <summary>
        /// The index of the selected button among the group's children, or -1.
        /// </summary>
        public int msIY()
        {
            return this.IndexOfControl(this.qsIN());
        }

        /// <summary>
        /// Only checks the button at that index; the selection then follows through its
        /// checked-changed handler.
        /// </summary>
        public void JsI6(int value)
        {
            ((wfO)this.GetControl(value)).KsEv(true);
        }

        private void Button_CheckedChanged(object sender, EventArgs e)
        {
            wfO button = (wfO)sender;
            if (button.VsE0())
            {
                this.nsIS(button);
            }
            else if (this.zslK && !this.updatingSelection && ReferenceEquals(button, this.selectedButton))
            {
                // In exclusive mode a button cannot be unchecked directly; it becomes unchecked
                // only when another button is selected.
                button.KsEv(true);
            }
            this.Invalidate(false, false);
        }

        private void Button_StateChanged(object sender, EventArgs e)
        {
            this.Invalidate(false, false);
        }

        protected internal override void OnKeyStroke(Cvq.gv7 e)
        {
            AxKeys key = e.ivPu();
            if (key == AxKeys.Space)
            {
                // Space presses the focused button.
                ((wfO)this.GetControl(this.focusedIndex)).PerformClick();
                e.RvPa(true);
            }
            else if (key == AxKeys.Left)
            {
                // Moving left from index 0 wraps to the last button.
                this.focusedIndex = this.focusedIndex != 0 ? this.focusedIndex - 1 : this.GetControlCount() - 1;
                this.Invalidate(false, false);
                e.RvPa(true);
            }
            else if (key == AxKeys.Right)
            {
                // Moving right from the last button wraps to index 0.
                this.focusedIndex = (this.focusedIndex + 1) % this.GetControlCount();
                this.Invalidate(false, false);
                e.RvPa(true);
            }
            base.OnKeyStroke(e);
        }

        /// <summary>
        /// Sets the button size; it goes to the buttons present now and to buttons attached
        /// later.
        /// </summary>
        public void bsIL(ControlSize value)
        {
            this.buttonSize = value;
            foreach (TButton button in this.buttons)
            {
                button.WsGT(value);
            }
        }

        /// <summary>
        /// Sets the context the buttons draw in; it goes to the buttons present now and to
        /// buttons attached later.
        /// </summary>
        public void Rslt(ControlContext value)
        {
            this.buttonContext = value;
            foreach (TButton button in this.buttons)
            {
                button.msQ7(value);
            }
        }

        /// <summary>
        /// Sets the checked colour key of the buttons present now; it is not kept for buttons
        /// added later.
        /// </summary>
        public void qslB(string value)
        {
            foreach (TButton button in this.buttons)
            {
                button.MsEP(value);
            }
        }

        /// <summary>
        /// Marks the group as a segmented control (buttons joined in one frame).
        /// </summary>
        public void Pslm(bool value)
        {
            this.isSegmented = value;
            this.Invalidate(false, false);
        }

        /// <summary>
        /// Locks the widths of the buttons (readable twin: the tab group's SetWidthsLocked, set
        /// through AxModernTabHandleMulti.TabWidthsLocked).
        /// </summary>
        public void SetWidthsLocked(bool value)
        {
            this.widthsLocked = value;
            this.Invalidate(false, false);
        }

        /// <summary>
        /// Highlights the selected button (readable twin: SetActiveHighlight, set through
        /// AxModernTabHandleMulti.ActiveTabHighlight).
        /// </summary>
        public void SetActiveHighlight(bool value)
        {
            this.activeHighlight = value;
            this.Invalidate(false, false);
        }
    }
}
