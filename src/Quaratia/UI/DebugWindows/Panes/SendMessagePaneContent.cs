/*
 * Next-actions pane for an input action, titled from the string table. Its editor is a property
 * section bound to the focused node's action and scoped to that node. Option controls are hidden.
 * Each editor update first has the focused input action update its value, then hands off to the
 * base update.
 */
using System;
using Quaratia;
using Quaratia.DocumentModel.Interaction;
using Quaratia.Platform;
using Quaratia.UI.Windows;
using Quaratia.UI.Windows.Panes;

namespace Quaratia.UI.DebugWindows.Panes
{
    public class SendMessagePaneContent : NextActionsPaneContent<IAxInputAction>
    {
        private PropertySection _valueSection;

        public SendMessagePaneContent(ActionEditorHost host, IxAction action, Workspace workspace) : base(host, action, workspace)
        {
            SetTitle(AxCultures.CurrentCultureInfo.ToResString(StringTable.Get(189114)));
        }

        protected override EditorPaneContent<IAxInputAction> CreateEditorContent(Workspace workspace)
        {
            _valueSection = new PropertySection(workspace, DesignData.DataSet);
            // This direct cast requires the focused action to implement IAxInputAction; any other
            // action throws InvalidCastException here.
            _valueSection.BindProperty((IAxInputAction)FocusedNode.Action);
            _valueSection.SetScope(FocusedNode.Scope, false);
            return _valueSection;
        }

        protected override bool ShowOptions
        {
            get
            {
                return false;
            }
        }

        protected override void UpdateEditors()
        {
            // The as-cast lets actions that are not input actions skip UpdateValue and go straight
            // to the base update.
            var action = FocusedNode.Action as IAxInputAction;
            if (action != null)
            {
                action.UpdateValue();
            }

            base.UpdateEditors();
        }
    }
}
