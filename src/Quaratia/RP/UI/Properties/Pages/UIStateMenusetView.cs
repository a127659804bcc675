/*
 * Lets a UI state's action pick global variables by checking them in the popup list, keeping the
 * action's set function and the state's case text in step. ShowPopup builds the list once and
 * checks the variables the function already contains, guarded so those checks are not written
 * back. OnItemCheckedChanged turns user checks into added or deleted action infos and case-text
 * parts. When the popup hides while the state is empty and unlocked, a placeholder info with a
 * dummy path is added.
 */
using System;
using System.Linq;
using Quaratia.DocumentModel.Expressions;
using Quaratia.DocumentModel.Interaction;
using Quaratia.RP.UI.Actions.ViewModel;

namespace Quaratia.RP.UI.Properties.Pages
{
    public class UIStateMenusetView : MenusetView
    {
        private readonly UIState state;
        private bool updating;

        private IxActionSetFunction Function
        {
            get { return (IxActionSetFunction)state.Action; }
        }

        private ActionsStringVM CaseText
        {
            // Each access calls CreateCaseText again rather than keeping a stored instance.
            get { return (ActionsStringVM)state.CreateCaseText(); }
        }

        public UIStateMenusetView(DropDownButton anchor, ClientContext client, UIState state) : base(anchor, client)
        {
            this.state = state;
            Popup.VisibleChanged += OnPopupVisibleChanged;
            Popup.SetAutoClose(false);
        }

        private void OnPopupVisibleChanged(object sender, EventArgs e)
        {
            if (Popup.Visible || state == null)
                return;

            if (state.HasContent() || state.IsLocked())
                return;

            // If adding the dummy info gave the state content, the case text is rebuilt; otherwise
            // the info is appended as a new part.
            var info = Function.AddActionInfoWithDummyPath();
            if (state.HasContent())
            {
                CaseText.Rebuild();
                return;
            }

            CaseText.AppendActionInfo(info.GetId(), state);
            CaseText.Reset(false);
        }

        protected void OnItemClick(object sender, ItemClickEventArgs eventArgs)
        {
            if (eventArgs.IsCheckBoxHit())
                return;

            var row = eventArgs.GetRow() as VariableRow;

            if (row == null)
                return;

            row.GetItem().SetChecked(!row.GetItem().IsChecked());
        }

        protected override void MenusetViewInit()
        {
            SetContent(new VariableListView(true));
            VariableList.ItemCheckedChanged += OnItemCheckedChanged;
            VariableList.ItemClick += OnItemClick;
        }

        public override void ShowPopup()
        {
            // The content is built only on the first show, while no list exists yet.
            if (Popup.CanShow() && VariableList == null)
            {
                BuildContent();
                VariableList.Action = Function;
            }

            // The updating flag is raised through SetUpdating for this block, so
            // OnItemCheckedChanged returns early and these checks only mirror the function's
            // current variables.
            using (FlagScope.Enter(new ugr.Callback<bool>(SetUpdating), updating))
            using (Function.TrapActionChanged(false))
            {
                RefreshVariables();
                VariableList.UncheckAll();
                foreach (ListItem listItem in VariableList.GetItems())
                {
                    VariableListItem item = (VariableListItem)listItem;
                    if (Function.ContainsVariable(item.GetVariable()))
                    {
                        item.SetChecked(true);
                    }
                }
            }

            base.ShowPopup();
        }

        private void OnItemCheckedChanged(object sender, ItemCheckedEventArgs e)
        {
            if (updating)
                return;

            VariableListItem item = (VariableListItem)e.GetItem();
            using (Function.TrapActionChanged(null))
            {
                if (item.IsChecked())
                {
                    // A lone info whose variable is a dummy is a placeholder, such as the one
                    // OnPopupVisibleChanged adds, and it is removed before a real variable takes
                    // its place.
                    ActionInfo info = Function.InfoCounts == 1 ? Function.GetActionInfos().First() : null;
                    if (info != null && Function.GetVarFromInfoId(info.GetId()).IsDummy())
                    {
                        Function.DeleteActionInfo(info.GetId(), false);
                        CaseText.SyncWithPotentialMenusetItemChange(state.GetParts().First());
                    }

                    // An expression on the item takes priority over one from the function. With
                    // neither, the variable is added directly; otherwise the expression is added
                    // to the action and the change is announced.
                    Expr expr = item.Expr ?? Function.GetExpr(item.GetVariable());
                    if (expr == null)
                    {
                        Function.AddVariable(item.GetVariable());
                    }
                    else
                    {
                        Function.Action.AddSubExpression(expr);
                        Function.OnActionChanged();
                    }

                    Guid id = Function.GetIdFromVariable(item.GetVariable());
                    CaseText.AppendActionInfo(id, state);
                }
                else
                {
                    // Unchecking removes both the variable's action info and its matching
                    // case-text part.
                    Guid id = Function.GetIdFromVariable(item.GetVariable());
                    Function.DeleteActionInfo(id, false);
                    CaseText.RemovePart(state.FindPart(id));
                }

                CaseText.Reset(false);
            }
        }

        private void SetUpdating(bool value)
        {
            updating = value;
        }
    }
}
