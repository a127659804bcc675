/*
 * Keeps a list of ticked variables in step with the set-variable action behind an action tree
 * editor node. Opening the popover ticks the variables the action already sets, with _updating
 * raised so the check handler leaves the action alone. Ticking or unticking a variable adds or
 * removes its info on the action and its child in the editor, and closing the popover selects the
 * action's first info and refreshes the view.
 */
using System;
using System.Linq;
using Quaratia.DocumentModel.Expressions;
using Quaratia.DocumentModel.Interaction;

namespace Quaratia.Platform.UI.Variables
{
    /// <summary>
    ///     Drop-down for ticking the global variables that a set variable action changes.
    /// </summary>
    public class SetVariablesDropDown : VariableDropDownBase
    {
        private readonly ActionEditorNode _node;
        private bool _updating;

        public SetVariablesDropDown(MsTextControl button, MsbApplicationClient client, ActionEditorNode node)
            : base(button, client)
        {
            _node = node;
            Popover.Closed += OnPopoverClosed;
            Popover.CloseOnDeactivate = false;
        }

        private IxActionSetFunction SetFunction => (IxActionSetFunction)_node.Action;

        private ActionTreeEditor Editor => (ActionTreeEditor)_node.GetEditor();

        private void OnPopoverClosed(object sender, EventArgs e)
        {
            // Closed can fire while the popover is still shown, and then nothing is done.
            if (Popover.Visible)
                return;

            if (_node == null)
                return;

            if (_node.IsNew)
                return;

            if (_node.IsReadOnly)
                return;

            var firstInfo = SetFunction.GetFirstInfo();
            if (_node.IsNew)
            {
                Editor.Refresh();
                return;
            }

            Editor.SelectInfo(firstInfo.Id, _node);
            Editor.UpdateView(false);
        }

        protected void OnItemClick(object sender, ListItemClickEventArgs e)
        {
            if (e.Handled)
                return;

            // Clicking anywhere on a row flips its tick, unless another handler has already
            // handled the click.
            var row = e.Row as ListRow;
            if (row == null)
                return;

            row.Item.IsChecked = !row.Item.IsChecked;
        }

        protected override void CreateList()
        {
            Model = new VariableListBox(true);
            Model.ItemCheckedChanged += OnItemCheckedChanged;
            Model.ItemClick += OnItemClick;
        }

        public override void ShowPopover()
        {
            if (Popover.IsClosed)
            {
                if (Model == null)
                {
                    // The list is built and bound to the action only once, on the first opening.
                    BuildContent();
                    Model.Action = SetFunction;
                }
            }

            // The scope drives _updating through SetUpdating, the flag OnItemCheckedChanged
            // checks, so the ticks rebuilt below do not add or remove infos on the action.
            using (ValueScope.Set(new Setter<bool>(SetUpdating), _updating))
            using (SetFunction.BeginUpdate(false))
            {
                RefreshVariables();
                // All ticks are cleared first so that only variables the action currently contains
                // end up ticked.
                Model.UncheckAll();

                foreach (VariableListItem item in Model.Items)
                {
                    if (SetFunction.ContainsVariable(item.Variable))
                    {
                        item.IsChecked = true;
                    }
                }
            }

            base.ShowPopover();
        }

        private void OnItemCheckedChanged(object sender, SelectableList.ItemCheckedEventArgs e)
        {
            if (_updating)
                return;

            var item = (VariableListItem)e.Item;

            using (SetFunction.BeginUpdate(null))
            {
                // Unticking removes the variable's info and its child node, then returns before
                // any adding.
                if (!item.IsChecked)
                {
                    Guid infoId = SetFunction.GetInfoId(item.Variable);
                    SetFunction.RemoveInfo(infoId, false);
                    Editor.RemoveItem(_node.FindChild(infoId));
                    Editor.UpdateView(false);
                    return;
                }

                // A lone info whose variable was deleted is replaced rather than kept: if the
                // action sets only a deleted X, ticking Y removes X's info and the node's first
                // child, then adds Y.
                ActionInfo info = SetFunction.InfoCounts == 1 ? SetFunction.GetInfos().First() : null;
                if (info != null && SetFunction.GetVariable(info.Id).IsDeleted)
                {
                    SetFunction.RemoveInfo(info.Id, false);
                    Editor.RemoveChild(_node.Children.First());
                }

                // The item's own expression wins, then one the action holds for the variable; with
                // neither, the variable is added bare.
                Expr expr = item.Expr ?? SetFunction.GetExpression(item.Variable);
                if (expr == null)
                {
                    SetFunction.AddVariable(item.Variable);
                }
                else
                {
                    SetFunction.Action.AddSubExpression(expr);
                    // The expression is added to the action directly, so the infos are rebuilt to
                    // include it.
                    SetFunction.UpdateInfos();
                }

                // The new info is looked up again so the editor selects the row just added.
                Guid newInfoId = SetFunction.GetInfoId(item.Variable);
                Editor.SelectInfo(newInfoId, _node);
                Editor.UpdateView(false);
            }
        }

        private void SetUpdating(bool value)
        {
            _updating = value;
        }
    }
}
