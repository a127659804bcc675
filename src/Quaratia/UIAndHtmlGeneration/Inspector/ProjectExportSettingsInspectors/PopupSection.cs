/*
 * Edits the position, size and centring of a link action's popup window, storing each value
 * directly on the action's IxPopup. InitializeControls lays out a grid of four labelled numeric
 * inputs plus a centre-window checkbox and wires each one to its own handler. Each handler writes
 * one popup property. It then raises the action's change notification unless isSettingAction is
 * set, so values loaded into the controls can be kept from reporting as edits.
 */
using Quaratia.Client.Resources;
using Quaratia.DocumentModel.Interaction;
using Quaratia.Platform;
using System;
using System.Collections.Generic;
using AxControl = global::Qw3.kwG;

namespace Quaratia.UIAndHtmlGeneration.Inspector.ProjectExportSettingsInspectors
{
    public class PopupSection : PaddingControl
    {
        private BooleanControl centerWindow;
        private AxNumericUpDown xLocationControl, yLocationControl, widthControl, heightControl;
        private readonly IxLinkWindowAction action;
        /// <summary>
        /// When true, the handlers still update the popup but skip action.OnActionChanged.
        /// </summary>
        private bool isSettingAction;

        /// <summary>
        /// Read through the action on every access, so it follows whatever popup object the action
        /// currently holds.
        /// </summary>
        private IxPopup Popup
        {
            get { return action.Popup; }
        }

        private void InitializeControls()
        {
            SetPadding(14d);

            // Two fill-width columns and two auto-height rows give one cell to each of the four
            // numeric inputs.
            GridControl infoTable = new GridControl(
                new GridSizing[] { GridSizing.Fill, GridSizing.Fill },
                new GridSizing[] { GridSizing.Auto, GridSizing.Auto });
            infoTable.SetSpacing(4d);
            infoTable.SetRowHeight(18d);

            infoTable.AddRange(new AxControl[]
            {
                SectionInspector.MakeLabeledNumeric(Strings.Popup_X, Strings.Popup_Unit, out xLocationControl),
                SectionInspector.MakeLabeledNumeric(Strings.Popup_Y, Strings.Popup_Unit, out yLocationControl),
                SectionInspector.MakeLabeledNumeric(Strings.Popup_Width, Strings.Popup_Unit, out widthControl),
                SectionInspector.MakeLabeledNumeric(Strings.Popup_Height, Strings.Popup_Unit, out heightControl)
            });

            xLocationControl.ValueChanged += XLocationChanged;
            yLocationControl.ValueChanged += YLocationChanged;
            widthControl.ValueChanged += WidthChanged;
            heightControl.ValueChanged += HeightChanged;

            centerWindow = MakeCheckBox(Strings.Popup_Center_Window);
            centerWindow.Changed += CentringChanged;

            AddRange(new AxControl[] { infoTable, centerWindow });
        }

        /// <summary>
        /// Builds a small, wrapping checkbox in the label font, so a long caption breaks over
        /// several lines instead of widening the section.
        /// </summary>
        private BooleanControl MakeCheckBox(string text)
        {
            BooleanControl control = new BooleanControl("", ControlSize.Regular, true, false, false, true);
            control.Text = text;
            control.SetWrapText(true);
            control.SetControlSize(ControlSize.Small);
            control.Font = Fonts.Instance().LabelFont();
            return control;
        }

        private void CentringChanged(object sender, EventArgs e)
        {
            Popup.PopupCenterWindow = centerWindow.Selected;
            // The X and Y inputs are hidden while the window is centred, because centring decides
            // the position; width and height stay visible.
            bool showLocation = !centerWindow.Selected;
            yLocationControl.SetVisible(showLocation);
            xLocationControl.SetVisible(showLocation);
            if (!isSettingAction)
                action.OnActionChanged();
        }

        private void XLocationChanged(object sender, EventArgs e)
        {
            Popup.PopupLeft = xLocationControl.Value;
            if (!isSettingAction)
                action.OnActionChanged();
        }

        private void YLocationChanged(object sender, EventArgs e)
        {
            Popup.PopupTop = yLocationControl.Value;
            if (!isSettingAction)
                action.OnActionChanged();
        }

        private void WidthChanged(object sender, EventArgs e)
        {
            Popup.PopupWidth = widthControl.Value;
            if (!isSettingAction)
                action.OnActionChanged();
        }

        private void HeightChanged(object sender, EventArgs e)
        {
            Popup.PopupHeight = heightControl.Value;
            if (!isSettingAction)
                action.OnActionChanged();
        }
    }
}
