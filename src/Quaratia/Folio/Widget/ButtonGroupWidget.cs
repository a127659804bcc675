/*
 * Builds a read-only snapshot of a button group for rendering. The constructor copies layout and
 * styling values from the supplied component result into the properties inherited from WidgetBase,
 * then works out the group state and the per-child sequences. Each per-child sequence is built
 * from the visible children only, so the sequences line up index by index. The group state is
 * computed once, but the per-child sequences are deferred LINQ queries and iterators that read the
 * children again each time a caller enumerates them.
 */
using System.Collections.Generic;
using System.Linq;
using Quaratia;
using Quaratia.Platform;

namespace Quaratia.Folio.Widget
{
    public class ButtonGroupWidget<TWidgetRadioButtonGroupSelectionMode> : WidgetBase where TWidgetRadioButtonGroupSelectionMode : ButtonComponent
    {
        private readonly WidgetComponentResult<TWidgetRadioButtonGroupSelectionMode> _widgetComponentResult;

        public ButtonGroupWidget(WidgetComponentResult<TWidgetRadioButtonGroupSelectionMode> widgetComponentResult)
        {
            ControlType = ControlType.ButtonGroup;

            _widgetComponentResult = widgetComponentResult;

            Wire(_widgetComponentResult.GetOwner());

            ClipsChildren = _widgetComponentResult.GetClipToBounds();
            HidesOnImport = false;
            IsSingleColumn = _widgetComponentResult.GetIsHorizontal();

            State = controlStateResult();
            SpacingX = childrenWidths();
            ChildrenStates = childStates();
            ChildrenBackgroundColors = childBackgroundColors();
            ChildrenButtons = childrenButtons();
            Width = _widgetComponentResult.GetWidth();
            Height = _widgetComponentResult.GetHeight();
            CornerRadius = _widgetComponentResult.GetRoundedCorners();
            Border = _widgetComponentResult.GetBorder();
            BorderSidesCanvasApplied = _widgetComponentResult.GetBorderSidesCanvasApplied();
            ClickData = _widgetComponentResult.GetClickData();

            // In the adaptive bar context the first entry of ChildrenResult must be an
            // AdaptiveButtonComponent: an empty sequence makes First throw, and any other type
            // makes the cast throw. The cast goes through object because the type parameter is
            // only known to be a ButtonComponent.
            if (ControlContext == ControlContext.AdaptiveBar)
            {
                var firstButton = _widgetComponentResult.ChildrenResult.First();
                this.EditAllAdaptive = ((AdaptiveButtonComponent)(object)firstButton).BaseState.UpdateHidden().EditAllAdaptive;
            }
        }

        private ControlState controlStateResult()
        {
            var state = ControlState.Normal;

            // All returns true on an empty sequence, so a group with no visible buttons is marked
            // Disabled. A group of three visible buttons that are all disabled is disabled too.
            if (!_widgetComponentResult.Enabled || children.All(button => !button.Enabled))
                state |= ControlState.Disabled;

            if (_widgetComponentResult.IsFocused)
                state |= ControlState.Focused;

            return state;
        }

        /// <summary>
        /// Hidden buttons are filtered out here. Every per-child sequence builds on this property,
        /// so the filter runs again on each enumeration.
        /// </summary>
        private IEnumerable<ButtonComponent> children => _widgetComponentResult.Where(button => ((IVisible)button).Visible);

        /// <summary>
        /// Example: a button 80 wide with an ExtraSize.Width of 4 contributes 84.
        /// </summary>
        private IEnumerable<double> childrenWidths() => children.Select(button => button.Width + button.ExtraSize.Width);

        /// <summary>
        /// Combines the flags for each visible button, so a selected button under the mouse yields
        /// Selected | MouseOver. Because this is an iterator, it reports the flags as they are when
        /// the caller enumerates, not as they were at construction.
        /// </summary>
        private IEnumerable<ControlState> childStates()
        {
            // Button Group Needs to Grab Child Button IsSelected
            foreach (ButtonComponent button in children)
            {
                var state = ControlState.Normal;

                // Selection
                if (button.IsSelected)
                    state |= ControlState.Selected;

                //Pressed
                if (button.IsMouseDown)
                    state |= ControlState.Captured;

                //MouseIndicator
                if (button.IsMouseOver)
                    state |= ControlState.MouseOver;

                if (!button.Enabled)
                    state |= ControlState.Disabled;

                yield return state;
            }
        }

        private IEnumerable<NonInverted.NonInvertedColor> childBackgroundColors()
        {
            var buttonColor = children.Select(button => button.NameFill);

            return buttonColor;
        }

        private IEnumerable<TextProperties.TextPropertiesResult> childrenButtons()
        {
            var buttonProps = children.Select(button => button.ButtonProperties);

            return buttonProps;
        }
    }
}
