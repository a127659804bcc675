/*
 * Edits a set-function action as two equal columns: a labeled list of variables and an expression
 * editor for the value given to the selected variable. Choosing a variable points the editor at
 * that variable and asks the action to rework the current expression for it. Edits made in the
 * editor go back to the selected tree node and, unless this class is filling the editor itself,
 * into the action. The editor stays disabled until a host is set and a variable node is selected,
 * and SetInfoId picks which entry of the action is shown.
 */
using System;

using Quaratia.Client;
using Quaratia.Client.Interaction;
using Quaratia.Client.Interaction.Variables;
using Quaratia.Client.Interaction.Variables.Nodes;
using Quaratia.Client.Model;
using Quaratia.Client.WindowlessControls;
using Quaratia.DocumentModel.Expressions;
using Quaratia.DocumentModel.Interaction;
using Quaratia.Localization;
using Quaratia.Utils;
using GridPanel = global::MelsaVan.Models.Grid.GridTrackSizeList;
using SizeMode = global::GridSizing.GridSize;

namespace Quaratia.Client.Interaction.SetFunction
{
  public class SetFunctionEditor : ParamEditorBase, IParamEditor<RPVariable>
  {
    internal readonly IxObject containingNode;
    internal readonly IxActionSetFunction action;
    private ExpressionEditor expressionEditor;
    public VariableListPanel VariablePanel;
    private readonly Evaluator evaluator;
    /// <summary>
    /// True while this class loads an expression into the editor itself, so OnExpressionChanged
    /// still stores it on the node but does not write it back into the action.
    /// </summary>
    private bool updating;
    protected GridPanel layout;
    private readonly AppView client;
    /// <summary>
    /// Key of the action entry being edited; CurrentVariable resolves it through the action each
    /// time it is read.
    /// </summary>
    private Guid infoId;

    private VariableTreeView VariableTree
    {
      get { return VariablePanel.Tree; }
    }

    public SetFunctionEditor(AppView clientContext, IxObject containingNode, IxActionSetFunction action)
    {
      this.containingNode = containingNode;
      this.action = action;
      client = clientContext;
      evaluator = new Evaluator(clientContext);
      InitializeLayout();
    }

    private void InitializeLayout()
    {
      GridPanel grid = new GridPanel();
      grid.SetRows(new SizeMode[] { SizeMode.Fill });
      grid.SetColumns(new SizeMode[] { SizeMode.Star, SizeMode.Star });
      grid.SetSpacing(14d);
      layout = grid;

      VariablePanel = new VariableListPanel(LocalizedText.Get(ProtectedStrings.Get(180592)), Client, action);
      VariablePanel.SelectionChanged += OnVariableSelectionChanged;

      ExpressionEditor editor = new ExpressionEditor((ExpressionScope)containingNode.Scope, Client, false, true, false, null);
      // Starts disabled; UpdateFromNode enables it only when a host exists and the tree selection
      // is a variable node.
      editor.SetEnabled(false);
      editor.SetEvaluator(evaluator);
      expressionEditor = editor;

      expressionEditor.SetValueSource(ReadValueOperation.ValueOfVariable, null);
      expressionEditor.ExpressionChanged += OnExpressionChanged;
      expressionEditor.ContentChanged += OnContentChanged;

      LabeledPanel variableSection = ParamEditorBase.CreateLabeledPanel(LocalizedText.Get(ProtectedStrings.Get(80812)), VariablePanel.Control, true);
      layout.SetChildren(new Qw3.kwG[] { variableSection, expressionEditor });
      Content = layout;
    }

    private void OnVariableSelectionChanged(object sender, EventArgs e)
    {
      SetVariable(VariablePanel.SelectedVariable);
    }

    public void SetVariable(RPVariable variable)
    {
      // The token returned here is held for the whole rebinding and disposed in the finally block
      // even if a step throws; a null token is allowed.
      IDisposable trap = action.TrapActionChanged(null);
      try
      {
        updating = true;
        Guid? variableId = variable == null ? (Guid?)null : variable.Id;
        expressionEditor.SetValueSource(ReadValueOperation.ValueOfVariable, variableId);
        // A null result leaves the editor's current expression untouched, keeping only the new
        // value source.
        Expr replaced = action.ReplaceVariable(infoId, variable, (FCall)expressionEditor.Expression);
        if (replaced != null)
        {
          expressionEditor.SetExpression(replaced);
        }
        updating = false;
      }
      finally
      {
        if (trap != null)
        {
          trap.Dispose();
        }
      }
      // Runs after the token is released and reads the tree's selection rather than the variable
      // argument.
      UpdateFromNode(VariableTree.SelectedNode);
    }

    public override void Dispose()
    {
      expressionEditor.ExpressionChanged -= OnExpressionChanged;
      expressionEditor.ContentChanged -= OnContentChanged;
      base.Dispose();
    }

    private void OnExpressionChanged(object sender, EventArgs e)
    {
      VariableTreeNode node = (VariableTreeNode)VariableTree.SelectedNode;
      if (node == null)
      {
        return;
      }
      // The node keeps its expression even while updating, so reselecting it later restores this
      // text before falling back to the action's stored expression.
      node.Expr = (FCall)expressionEditor.Expression;
      if (containingNode != null && !updating)
      {
        // A null containing node means edits stay only on the tree node.
        action.ReplaceSubExpression(CurrentVariable, node.Expr);
      }
    }

    protected override void OnHostChanged(EventArgs e)
    {
      // Host and container must reach the evaluator before UpdateFromNode, which loads the
      // action's values into it.
      evaluator.SetHost(Host);
      evaluator.SetContainer(containingNode);
      UpdateFromNode(VariableTree.SelectedNode);
      base.OnHostChanged(e);
    }

    public AppView Client
    {
      get { return client; }
    }

    private void UpdateFromNode(TreeTextItem node)
    {
      if (Host == null)
      {
        return;
      }
      VariableTreeNode variableNode = node as VariableTreeNode;
      if (variableNode == null)
      {
        expressionEditor.SetValueSource(ReadValueOperation.ValueOfVariable, null);
        expressionEditor.SetEnabled(false);
        return;
      }
      evaluator.SetVariables(action.IxMap.GetValues());
      // On a first visit Expr is null, so the action's stored expression is used; if that is also
      // null, the editor is only bound to the variable's id.
      FCall expression = variableNode.Expr ?? GetExpression(variableNode.Variable);
      updating = true;
      if (expression != null)
      {
        expressionEditor.SetExpression(expression);
      }
      else
      {
        expressionEditor.SetValueSource(ReadValueOperation.ValueOfVariable, variableNode.Variable.Id);
      }
      updating = false;
      expressionEditor.SetEnabled(true);
    }

    private FCall GetExpression(RPVariable variable)
    {
      return (FCall)action.GetExpr(variable);
    }

    private void OnContentChanged(object sender, EventArgs e)
    {
      UpdateEditorSize();
    }

    private void UpdateEditorSize()
    {
      expressionEditor.UpdateSize();
    }

    protected RPVariable CurrentVariable
    {
      get { return action.GetVarFromInfoId(infoId); }
    }

    public override void SetInfoId(Guid id)
    {
      // Repeating the same id does nothing; an id with no matching variable is stored but leaves
      // selection and editor unchanged.
      if (infoId == id)
      {
        return;
      }
      infoId = id;
      if (CurrentVariable != null)
      {
        VariablePanel.SelectVariable(CurrentVariable);
        UpdateFromNode(VariableTree.SelectedNode);
      }
    }

    public override void RefreshContent()
    {
      VariablePanel.RefreshContent();
    }
  }
}
