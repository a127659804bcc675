/*
 * Edits a set-function action through a function selector and keeps the selector, the current
 * SetFunctionViewModel and the action's sub-expression in step. Loading and UpdateEditors go
 * through UpdateFunctionOptions. It refreshes the list-object subscription, retargets the tracker
 * and loads the expression for the view model's path into the selector. User edits arrive in
 * SetFunctionChanged and are written back with ReplaceSubExpression. When diagram objects change,
 * ObjectsChanged rebuilds the selector for the path and pushes the result once. The isSettingExpr
 * flag is the shared state that tells these two directions apart.
 */
using System;
using System.Collections.Generic;
using Quaratia.DocumentModel.Interaction;
using Quaratia.DocumentModel.Model;
using Quaratia.DocumentModel.Expressions;
using Quaratia.Client.Resources;
using Quaratia.Platform;
using Quaratia.DocumentModel.Objects;
using Quaratia.Client.Interaction;
using DiagramObjectPath = global::iygO.AygU;

namespace Quaratia.UIAndHtmlGeneration.Inspector.ActionInspectors
{
    public class SetFunctionSubInspector : ActionSubInspector
    {
        private readonly Client.Client client;
        private readonly ActionOwner owner;
        private readonly FunctionSelector functionSelector;
        /// <summary>
        /// Tracks the action's map target; while that target is a ListObject, this inspector
        /// listens to its OptionsChanged event so the selector's list options stay current.
        /// </summary>
        private readonly ListObjectTracker listTracker;

        // Need to track who has changed.
        private bool isSettingExpr;

        private readonly Dictionary<DiagramObjectPath, Expr> localValueExpressions;

        public Client.Client Client
        {
            get { return client; }
        }

        public IxActionSetFunction SetFunctionAction
        {
            get { return (IxActionSetFunction)Action; }
        }

        public override void Dispose()
        {
            functionSelector.Changed -= SetFunctionChanged;
            localValueExpressions.Clear();
            base.Dispose();
            // The OptionsChanged handler is removed from the tracker's current target before the
            // tracker is disposed, since that target is only known through the tracker.
            if (listTracker != null)
            {
                ListObject listObject = listTracker.GetTarget() as ListObject;
                if (listObject != null)
                    listObject.OptionsChanged -= ListOptionsChanged;
                listTracker.Dispose();
            }
        }

        public static InspectorViewModel CreateViewModel(object host, object unused, object context)
        {
            // The host and context arguments must be a ViewModelHost and an ActionContext, or the
            // casts throw InvalidCastException; the middle argument is not used.
            SetFunctionViewModel viewModel = new SetFunctionViewModel((ViewModelHost)host, (ActionContext)context);
            viewModel.Action = ((ActionContext)context).GetAction();
            return viewModel;
        }

        private void SetFunctionChanged(object sender, EventArgs e)
        {
            SetFunctionViewModel viewModel = (SetFunctionViewModel)ViewModels.CurrentViewModel();
            if (viewModel == null)
                return;

            viewModel.Expr = (FCall)functionSelector.GetExpression();
            // The view model always gets the new FCall, but the action is updated only when an
            // owner exists and the change did not come from the inspector setting the selector
            // itself.
            if (owner != null && !isSettingExpr)
                SetFunctionAction.ReplaceSubExpression(InspectorObject, viewModel.Expr);
        }

        private void ListOptionsChanged(object sender, EventArgs e)
        {
            functionSelector.UpdateListOptions(sender as ListObject);
        }

        protected override void OnLoad(EventArgs e)
        {
            // The tracker gets its host and owner here, before UpdateFunctionOptions first calls
            // SetTarget on it.
            listTracker.SetHost(Host);
            listTracker.SetOwner(owner);
            UpdateFunctionOptions(ViewModels.CurrentViewModel());
            base.OnLoad(e);
        }

        private void ResetFunctionSelector()
        {
            functionSelector.SetOperation(ReadValueOperation.ValueOfVariable, null);
            functionSelector.SetVisible(false);
        }

        private void UpdateFunctionOptions(InspectorViewModel viewModel)
        {
            if (Host == null)
                return;

            SetFunctionViewModel setFunctionViewModel = viewModel as SetFunctionViewModel;
            if (setFunctionViewModel == null)
            {
                ResetFunctionSelector();
                return;
            }

            RegisterListObject();
            listTracker.SetTarget(SetFunctionAction.IxMap.TargetObject());

            DiagramObjectPath path = setFunctionViewModel.GetPath();
            FCall expression;
            // An empty path clears the selector. Otherwise the view model's stored expression is
            // used, and only when it is null is one looked up on the action via FetchFunctionCall.
            if (path.IsEmpty())
                expression = null;
            else
                expression = setFunctionViewModel.Expr ?? FetchFunctionCall(path);

            isSettingExpr = true;
            functionSelector.SetExpression(expression);
            isSettingExpr = false;
            functionSelector.SetVisible(true);
        }

        protected override void ObjectsChanged(DiagramObjectPath path, bool isRemoving)
        {
            if (path == null)
                return;

            // The flag stays set across the whole rebuild, so selector changes made here do not
            // write back; the single ReplaceSubExpression below then stores the final expression.
            isSettingExpr = true;
            RegisterListObject();
            listTracker.SetTarget(SetFunctionAction.IxMap.TargetObject());
            UpdateFunctionSelector(path);
            isSettingExpr = false;

            SetFunctionAction.ReplaceSubExpression(
                InspectorObject, 
                (FCall)functionSelector.GetExpression());
        }

        private void RegisterListObject()
        {
            // Must run before listTracker.SetTarget, because the old list is read from the
            // tracker. If old and new are the same object, or both null, subscriptions are left
            // untouched.
            ListObject oldListObject = listTracker.GetTarget() as ListObject;
            ListObject newListObject = SetFunctionAction.IxMap.TargetObject() as ListObject;

            if (oldListObject == newListObject)
                return;

            if (oldListObject != null)
                oldListObject.OptionsChanged -= ListOptionsChanged;

            if (newListObject != null)
                newListObject.OptionsChanged += ListOptionsChanged;
        }

        protected override void UpdateEditors()
        {
            UpdateFunctionOptions(ViewModels.CurrentViewModel());
            base.UpdateEditors();
        }

        private void UpdateFunctionSelector(DiagramObjectPath path)
        {
            ReadValueOperation operation;
            // A focused-widget path always reads the focused widget's text; any other path uses
            // the operation that FunctionSelector maps from the action's SetFunction name.
            if (path.IsFocusedWidget())
                operation = ReadValueOperation.FocusedWidgetText;
            else
                operation = FunctionSelector.OperationForFunction(SetFunctionAction.SetFunction);

            functionSelector.SetOperation(operation, path);

            string setFunction = SetFunctionAction.SetFunction;
            if (setFunction == "" || setFunction == "")
                functionSelector.SetLiteralValue(ReadValueOperation.BooleanLiteral, SetFunctionAction.DefaultLiteralValue);
        }

        private FCall FetchFunctionCall(DiagramObjectPath path)
        {
            Expr expr = SetFunctionAction.GetExpr(path);
            // Falls back to the expression stored under the selector's value path for the same
            // object. A missing result yields null, and a non-FCall result makes the cast throw.
            if (expr == null)
                expr = SetFunctionAction.GetExpr(FunctionSelector.ValuePath(path));

            return (FCall)expr;
        }
    }
}
