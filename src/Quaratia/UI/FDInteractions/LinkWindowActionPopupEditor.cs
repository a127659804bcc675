/*
 * Builds a popup editor with four pixel boxes for left, top, width and height, plus a radio button
 * for centering the window, and keeps them in step with the action's Popup data. The constructor
 * creates the controls, then copies the stored values into them with _loading set. After loading,
 * each edit writes straight into the popup data and then calls OnActionChanged on the action.
 * Selecting centering disables the top and left boxes.
 */
using Quaratia.DocumentModel.Interaction;
using Quaratia.Platform;
using Quaratia.UI.PlatformLayoutEngine;
using System;
using Quaratia.Model;
using System.Text;
using Grid = global::MelsaVan.Models.Grid.GridTrackSizeList;
using LayoutElement = global::Qw3.kwG;

#pragma warning disable 1591

namespace Quaratia.UI.FDInteractions
{
    public class LinkWindowActionPopupEditor : VerticalStackPanel
    {
        private RadioButton _openInCenter;
        private NumberBox _positionTop;
        private NumberBox _positionLeft;
        private NumberBox _popupWidth;
        private NumberBox _popupHeight;

        private readonly IxLinkWindowAction _ixAction;

        /// <summary>
        /// True only while the constructor copies stored values into the controls. Any handler that
        /// fires then still writes to PopupData but skips OnActionChanged, so loading sends no
        /// change notification.
        /// </summary>
        private bool _loading;

        public LinkWindowActionPopupEditor(IxLinkWindowAction a)
            : base(true, 0d, true, null)
        {
            // Must run before the values are assigned below, because it creates the controls they
            // are written to.
            Build();
            _loading = true;
            _ixAction = a;

            _openInCenter.Selected = PopupData.PopupCenterWindow;
            _positionTop.Value = PopupData.PopupTop;
            _positionLeft.Value = PopupData.PopupLeft;
            _popupWidth.Value = PopupData.PopupWidth;
            _popupHeight.Value = PopupData.PopupHeight;
            _loading = false;
        }

        /// <summary>
        /// Read through the action on each access rather than held in a field.
        /// </summary>
        private IxPopup PopupData => _ixAction.Popup;

        private void Build()
        {
            SetSpacing(14);

            // Two auto-sized rows and two leveled columns give a two-by-two layout for the four
            // labeled boxes added below.
            var coordsEditor = new Grid(
                new[] { GridDimensionType.Auto, GridDimensionType.Auto },
                new[] { GridDimensionType.Leveled, GridDimensionType.Leveled });
            coordsEditor.SetRowSpacing(4);
            coordsEditor.SetColumnSpacing(18);

            coordsEditor.AddChildren(new LayoutElement[]
            {
                ActionEditorPanel.CreateLabeledNumberBox(Localize.GetString("IDS_LinkWindowPopupLeft"), Localize.GetString("IDS_Pixels"), out _positionLeft),
                ActionEditorPanel.CreateLabeledNumberBox(Localize.GetString("IDS_LinkWindowPopupTop"), Localize.GetString("IDS_Pixels"), out _positionTop),
                ActionEditorPanel.CreateLabeledNumberBox(Localize.GetString("IDS_LinkWindowPopupWidth"), Localize.GetString("IDS_Pixels"), out _popupWidth),
                ActionEditorPanel.CreateLabeledNumberBox(Localize.GetString("IDS_LinkWindowPopupHeight"), Localize.GetString("IDS_Pixels"), out _popupHeight)
            });

            // Handlers can only be attached here because CreateLabeledNumberBox assigns the boxes
            // through its out parameters.
            _positionLeft.ValueChanged += PositionLeftValueChanged;
            _positionTop.ValueChanged += PositionTopValueChanged;
            _popupWidth.ValueChanged += WidthValueChanged;
            _popupHeight.ValueChanged += HeightValueChanged;

            _openInCenter = CreateRadioButton(Localize.GetString("IDS_LinkWindowPopupOpenInCenter"));
            _openInCenter.CheckChanged += CenterCheckedChanged;

            AddChildren(new LayoutElement[] { coordsEditor, _openInCenter });
        }

        private RadioButton CreateRadioButton(string text)
        {
            // Created at Regular size and then switched to Small, with auto-size on and the
            // default font from FontManager.
            var radioButton = new RadioButton("", ControlSize.Regular, true, false, false, true);
            radioButton.Text = text;
            radioButton.SetAutoSize(true);
            radioButton.SetControlSize(ControlSize.Small);
            radioButton.Font = FontManager.GetInstance().GetDefaultFont();
            return radioButton;
        }

        /// <summary>
        /// Each value handler keeps the same order. It stores the box value in PopupData first,
        /// then, unless loading, calls OnActionChanged so listeners read the updated popup data.
        /// </summary>
        private void PositionTopValueChanged(object sender, EventArgs args)
        {
            PopupData.PopupTop = _positionTop.Value;

            if (_loading)
                return;

            _ixAction.OnActionChanged();
        }

        private void PositionLeftValueChanged(object sender, EventArgs args)
        {
            PopupData.PopupLeft = _positionLeft.Value;

            if (_loading)
                return;

            _ixAction.OnActionChanged();
        }

        private void WidthValueChanged(object sender, EventArgs args)
        {
            PopupData.PopupWidth = _popupWidth.Value;

            if (_loading)
                return;

            _ixAction.OnActionChanged();
        }

        private void HeightValueChanged(object sender, EventArgs args)
        {
            PopupData.PopupHeight = _popupHeight.Value;

            if (_loading)
                return;

            _ixAction.OnActionChanged();
        }

        private void CenterCheckedChanged(object sender, EventArgs args)
        {
            // While centered, top and left keep their stored values but cannot be edited. Width
            // and height stay editable in both states.
            PopupData.PopupCenterWindow = _openInCenter.Selected;

            //UI state of input controls
            {
                _positionTop.Enabled = !_openInCenter.Selected;
                _positionLeft.Enabled = !_openInCenter.Selected;
            }

            if (_loading)
                return;

            _ixAction.OnActionChanged();
        }
    }
}
