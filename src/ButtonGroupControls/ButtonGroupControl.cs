/*
 * Describes a button group as a control: the constructor copies group-level settings from the
 * wrapped group and derives state and per-button values from its visible buttons only. The
 * per-button sequences all walk VisibleButtons in the same order, so their entries line up by
 * index. They are deferred LINQ queries or iterators, so they read the buttons' state each time
 * they are enumerated, not once at construction.
 */
namespace ButtonGroupControls
{
    using System.Collections.Generic;
    using System.Linq;

    public class ButtonGroupControl<TButton> : OUIl.hUIK where TButton: oOIL.zOIq
    {
        private readonly KOUv.ButtonGroup<TButton> buttonGroup;

        public ButtonGroupControl(KOUv.ButtonGroup<TButton> buttonGroup)
        {
            this.ControlType = Quaratia.Platform.ControlType.ButtonGroup;
            // Must be set before GetState and the per-button getters run below, since they read
            // the group through ButtonGroup.
            this.buttonGroup = buttonGroup;
            this.Conditions = buttonGroup.Conditions;
            this.Name = buttonGroup.GetName();
            this.RenameReferences = false;
            this.IsVertical = buttonGroup.IsVertical();
            this.State = this.GetState();
            this.ButtonWidths = this.GetButtonWidths();
            this.ButtonStates = this.GetButtonStates();
            this.ButtonInsets = this.GetButtonInsets();
            this.ButtonSpacings = this.GetButtonSpacings();
            this.BackgroundImages = buttonGroup.GetBackgroundImages();
            this.Foldout = buttonGroup.GetFoldout();
            this.Repeat = buttonGroup.GetRepeat();
            this.Defaults = buttonGroup.GetDefaults();
            this.Onhovers = buttonGroup.GetOnhovers();
            this.Visible = buttonGroup.GetVisible();
            if (this.GetContext() == Quaratia.Platform.ControlContext.AdaptiveBar)
            {
                // Runs only in the AdaptiveBar context. First throws if GetEdits is empty, and the
                // cast throws if the first edit is not a ROv2.uOvJ.
                this.EditAllAdaptive = ((ROv2.uOvJ)buttonGroup.GetEdits().First()).Model.GetAdaptiveData().EditAllAdaptive;
            }
        }

        private KOUv.ButtonGroup<TButton> ButtonGroup
        {
            get { return this.buttonGroup; }
        }

        private IEnumerable<oOIL.zOIq> VisibleButtons
        {
            get { return this.ButtonGroup.Where(button => button.Visible); }
        }

        private Quaratia.Platform.ControlState GetState()
        {
            var result = Quaratia.Platform.ControlState.Normal;
            // All returns true on an empty sequence, so a group with no visible buttons is also
            // marked Disabled.
            if (!this.ButtonGroup.IsEnabled() || this.VisibleButtons.All(button => !button.CO95()))
            {
                result |= Quaratia.Platform.ControlState.Disabled;
            }

            // Focused is added on its own, so a state can be both Disabled and Focused.
            if (this.ButtonGroup.HasFocusables())
            {
                result |= Quaratia.Platform.ControlState.Focused;
            }

            return result;
        }

        private IEnumerable<double> GetButtonWidths()
        {
            return from button in this.VisibleButtons
                select button.Width + button.GetMargin().Width;
        }

        private IEnumerable<Quaratia.Platform.ControlState> GetButtonStates()
        {
            // Each button's flags are ORed onto Normal, so one button can be Selected, Captured
            // and MouseOver at once.
            foreach (var button in this.VisibleButtons)
            {
                var state = Quaratia.Platform.ControlState.Normal;
                if (button.dOyz())
                {
                    state |= Quaratia.Platform.ControlState.Selected;
                }

                if (button.tOHB())
                {
                    state |= Quaratia.Platform.ControlState.Captured;
                }

                if (button.TOsR())
                {
                    state |= Quaratia.Platform.ControlState.MouseOver;
                }

                if (!button.CO95())
                {
                    state |= Quaratia.Platform.ControlState.Disabled;
                }

                yield return state;
            }
        }

        private IEnumerable<uABq.BrushBase> GetButtonInsets()
        {
            // Yields one inset brush per visible button, in the same order as ButtonWidths.
            return from button in this.VisibleButtons
                select button.GetInsets();
        }

        private IEnumerable<AxShape.AxLinePen> GetButtonSpacings()
        {
            // Yields one spacing pen per visible button, matching the other per-button sequences
            // by index.
            return from button in this.VisibleButtons
                select button.GetSpacing();
        }
    }
}
