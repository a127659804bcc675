/*
 * Shows a label and two radio buttons in one grid row inside a radio group. Whenever the group's
 * selection changes, the link type that matches the selected button is written back to the action.
 */
using System;
using Quaratia.DocumentModel.Interaction;
using Quaratia.Platform;
using Quaratia.Localization;
using V0H;

namespace Quaratia.Controls
{
    public class LinkFrameAction : AlignedPanel
    {
        public RadioButtonGroup RadioGroup;
        private RadioButtonElement _frameRadioButton;
        private RadioButtonElement _parentFrameRadioButton;
        private readonly IxLinkFrameAction _action;

        /// <summary>
        /// The frame button is checked first, so it wins if both report selected. When neither is
        /// selected, the result is Invalid.
        /// </summary>
        private LinkType GetLinkType()
        {
            if (_frameRadioButton.Selected)
                return LinkType.Frame;
            else if (_parentFrameRadioButton.Selected)
                return LinkType.ParentFrame;
            else
                return LinkType.Invalid;
        }

        private void InitializeComponent()
        {
            RadioGroup = new RadioButtonGroup();
            RadioGroup.AddSelectionChanged(new EventHandler<SelectionChangedEventArgs>(OnCheckedChanged));

            var grid = new GridPanel();
            grid.SetColumns(new[] { GridSizing.GridSize.Auto, GridSizing.GridSize.Auto, GridSizing.GridSize.Auto });
            grid.SetRows(new[] { GridSizing.GridSize.Auto });
            grid.SetColumnSpacing(10d);
            var panel = grid;

            var label = new TextLabel("", null, AxStringAlignment.Near, AxStringAlignment.Center, ControlSize.Regular, true);
            label.Text = Localizer.Translate(ResourceStrings.Get(181146));

            var frameRadioButton = new RadioButtonElement("", ControlSize.Regular, true, false, false, true);
            frameRadioButton.Text = Localizer.Translate(ResourceStrings.Get(90898));
            _frameRadioButton = frameRadioButton;

            var parentFrameRadioButton = new RadioButtonElement("", ControlSize.Regular, true, false, false, true);
            parentFrameRadioButton.Text = Localizer.Translate(ResourceStrings.Get(90926));
            _parentFrameRadioButton = parentFrameRadioButton;

            panel.AddRange(new ViewElement[] { label, _frameRadioButton, _parentFrameRadioButton });
            RadioGroup.Add(panel, true);
            Content = RadioGroup;
        }

        private void OnCheckedChanged(object sender, SelectionChangedEventArgs e)
        {
            _action.CurrentLinkType = GetLinkType();
        }
    }
}
