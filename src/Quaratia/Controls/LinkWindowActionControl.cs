/*
 * Builds an inspector section for a link action that opens a window. It stacks a link target
 * selector, a labeled drop-down for the window type, and popup-window options that are visible
 * only while the action is a popup. When the drop-down selection changes, the section reads the
 * action again to update that visibility and the selector's reload-and-back setting. Unload is
 * passed on to the target selector.
 */
using System;
using Quaratia.DocumentModel.Interaction;
using Quaratia.Platform;
using Quaratia.Localization;
using StackPanel = global::Quaratia.Platform.StackPanel;

namespace Quaratia.Controls
{
    public class LinkWindowActionControl : InspectorSection
    {
        private readonly IxLinkWindowAction _action;
        private readonly PopupWindowOptions _popupOptions;
        private readonly LinkTargetSelector _targetSelector;

        public LinkWindowActionControl(IxLinkWindowAction action, EditorContext context)
        {
            var panel = new StackPanel(true, 0d, true, null);
            panel.SetPadding(14d);
            Content = panel;

            _action = action;
            // The selector starts from the action's current target, reload/back flag, data set and
            // map scope, so it shows the existing link before anything is edited.
            _targetSelector = new LinkTargetSelector(context, _action.Target, _action.AllowReloadAndBack,
                                                     _action.DataSet, _action.IxMap.GetScope());
            Content.Add(_targetSelector, true);
            SetHeader(InspectorSection.CreateSeparator());

            var windowComboBox = new WindowLinkTypeComboBox(_action);
            var windowRow = InspectorSection.CreateLabeledRow(
                Localizer.Translate(ResourceStrings.Get(181164)), windowComboBox, true);
            Content.Add(windowRow, true);

            // Starts hidden unless the action is already a popup; the selection handler keeps it
            // in step afterwards.
            _popupOptions = new PopupWindowOptions(_action) { Visible = _action.IsPopup };
            GetDetailPanel().GetChildren().AddRange(new ViewElement[] { windowRow, _popupOptions });
            GetDetailPanel().SetExpandable(false);
            Content.Add(GetDetailPanel(), true);

            // The handler is attached last, so building the controls above cannot trigger it.
            windowComboBox.AddSelectedIndexChanged(new EventHandler(WindowComboBoxSelectedIndexChanged));
        }

        private void WindowComboBoxSelectedIndexChanged(object sender, EventArgs e)
        {
            // Both updates are grouped under suspended updates, so layout reacts once rather than
            // after each change.
            using (SuspendUpdates(true))
            {
                _popupOptions.Visible = _action.IsPopup;
                _targetSelector.SetAllowReloadAndBack(_action.AllowReloadAndBack);
            }
        }

        public override void Unload()
        {
            _targetSelector.Unload();
        }
    }
}
