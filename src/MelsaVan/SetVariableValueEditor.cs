/*
 * Builds a panel where the user ticks global variables in a tree and edits the value given to the
 * selected one, then writes the ticked nodes' set-calls back into an action as one block. A change
 * of selection or tick calls ShowNode, which loads the value editor with one of three things: the
 * node's own call, a matching call already in the action, or a read of the variable's current
 * value. Expression edits are stored on the selected node and then rebuild the action. Reloading
 * variables rebuilds the tree and ticks every node whose variable already has a call in the
 * action.
 */
using System;
using System.Collections.Generic;
using Quaratia.Client.Interaction;
using Quaratia.DocumentModel.Expressions;
using Quaratia.DocumentModel.Interaction;
using Quaratia.Platform;
using Quaratia.Localization;
using V0H;
using ClickEventArgs = global::C20.a2t;

namespace MelsaVan
{
  public class SetVariableValueEditor : LayoutPanel
  {
    protected GridPanel mainGrid;
    private TreeControl variableTree;
    private LayoutPanel valueEditorPanel;
    internal readonly InteractionHost interactionHost;
    internal readonly IxActionSetFunction setVariableAction;
    private readonly ValueEditor valueEditor;
    private readonly VariableTreeModel variableTreeModel;
    private readonly TargetContext targetContext;
    private bool suppressUpdate;
    private readonly ClientSession client;

    /// <summary>
    /// The main grid has one star column and four rows: the header, then the tree in a star row
    /// that takes the leftover height, then the value label, then the editor panel fixed at 50
    /// high. The header splits into two equal columns, with the title on the near side and the link
    /// on the far side.
    /// </summary>
    private void BuildLayout()
    {
      GridPanel grid = new GridPanel();
      grid.SetColumns(new GridSizing.GridSize[] { GridSizing.GridSize.Star });
      grid.SetRows(new GridSizing.GridSize[] { GridSizing.GridSize.Auto, GridSizing.GridSize.Star, GridSizing.GridSize.Auto, GridSizing.GridSize.Auto });
      grid.SetMargin(new Thickness(5d, 5d, 5d, 5d));
      grid.SetSpacing(5d);
      this.mainGrid = grid;

      GridPanel headerGrid = new GridPanel();
      headerGrid.SetColumns(new GridSizing.GridSize[] { GridSizing.GridSize.Star, GridSizing.GridSize.Star });
      headerGrid.SetRows(new GridSizing.GridSize[] { GridSizing.GridSize.Auto });
      headerGrid.SetSpacing(5d);

      LayoutPanel titlePanel = new LayoutPanel(LayoutAlignment.Fit, LayoutAlignment.Fit, default(Thickness));
      titlePanel.HorizontalAlignment = LayoutAlignment.Near;
      titlePanel.VerticalAlignment = LayoutAlignment.Fit;
      titlePanel.SetMargin(new Thickness(0d, 5d, 0d, 5d));

      TextLabel titleLabel = new TextLabel("", null, AxStringAlignment.Near, AxStringAlignment.Center, ControlSize.Regular, true);
      titleLabel.Text = Localizer.GetString(EncryptedStrings.Get(179800));
      titleLabel.Qs8T(true);

      LayoutPanel linkPanel = new LayoutPanel(LayoutAlignment.Fit, LayoutAlignment.Fit, default(Thickness));
      linkPanel.HorizontalAlignment = LayoutAlignment.Far;
      linkPanel.VerticalAlignment = LayoutAlignment.Fit;
      linkPanel.SetMargin(new Thickness(0d, 5d, 0d, 5d));

      LinkButton manageVariablesLink = new LinkButton();
      manageVariablesLink.Text = Localizer.GetString(EncryptedStrings.Get(179858));
      manageVariablesLink.Link = true;
      manageVariablesLink.SetAutoSize(true);
      manageVariablesLink.AddClickHandler(new EventHandler<ClickEventArgs>(this.manageVariablesLink_Click));

      TreeControl tree = new TreeControl();
      tree.SetShowRootLines(false);
      this.variableTree = tree;

      TextLabel valueLabel = new TextLabel("", null, AxStringAlignment.Near, AxStringAlignment.Center, ControlSize.Regular, true);
      valueLabel.Text = Localizer.GetString(EncryptedStrings.Get(179886));
      valueLabel.Qs8T(true);

      LayoutPanel editorPanel = new LayoutPanel(LayoutAlignment.Fit, LayoutAlignment.Fit, default(Thickness));
      editorPanel.SetHeight(50d);
      this.valueEditorPanel = editorPanel;

      linkPanel.AddChild(manageVariablesLink, true);
      titlePanel.AddChild(titleLabel, true);
      headerGrid.AddChildren(new Element[] { titlePanel, linkPanel });
      this.mainGrid.AddChildren(new Element[] { headerGrid, this.variableTree, valueLabel, this.valueEditorPanel });
      this.Content = this.mainGrid;
    }

    public override void Dispose()
    {
      this.valueEditor.RemoveExpressionChangedHandler(new EventHandler(this.valueEditor_ExpressionChanged));
      this.valueEditor.RemoveVariablesChangedHandler(new EventHandler(this.valueEditor_VariablesChanged));
      base.Dispose();
    }

    /// <summary>
    /// Only the selected node takes the new expression. With nothing selected the edit is dropped
    /// and the action keeps its current contents.
    /// </summary>
    private void valueEditor_ExpressionChanged(object sender, EventArgs e)
    {
      VariableNode node = (VariableNode)this.variableTreeModel.GetSelectedNode();
      if (node == null)
        return;
      node.Expr = (FCall)this.valueEditor.GetExpression();
      this.UpdateAction();
    }

    protected override void OnLoad(EventArgs e)
    {
      // Host and owner go to the target context before the first node is shown, so the editor's
      // initial state matches the selection at load time.
      this.targetContext.SetHost(this.Host);
      this.targetContext.SetOwner(this.interactionHost);
      this.ShowNode(this.variableTreeModel.GetSelectedNode());
      base.OnLoad(e);
    }

    public ClientSession Client
    {
      get { return this.client; }
    }

    private void ShowNode(TreeItem item)
    {
      VariableNode node = (VariableNode)item;
      // With no selection the editor is set to read no variable and is disabled.
      if (node == null)
      {
        this.valueEditor.SetReadValue(ReadValueOperation.ValueOfVariable, null);
        this.valueEditor.SetEnabled(false);
        return;
      }
      // The target map is refreshed from the action's current map each time a node is shown.
      this.targetContext.SetTargetMap(this.setVariableAction.IxMap.ToTargetMap());
      // A node's own expression wins over the call found in the action, so an edit kept on the
      // node shows up again when the node is reselected.
      FCall call = node.Expr ?? this.FindSetCall(node.Variable);
      if (call == null)
      {
        // While the flag is set, UpdateAction returns at once. Loading a read of the variable into
        // the editor therefore cannot rebuild the action, even if it raises ExpressionChanged.
        this.suppressUpdate = true;
        this.valueEditor.SetReadValue(ReadValueOperation.ValueOfVariable, node.Variable.GetId());
        this.suppressUpdate = false;
      }
      else
      {
        this.valueEditor.SetExpression(call);
      }
      // The editor accepts input only while the node is ticked.
      this.valueEditor.SetEnabled(node.IsChecked());
    }

    /// <summary>
    /// Treats every subexpression of the action as an FCall whose first argument is a
    /// GlobalVariableLiteral. Literals with no value are skipped, and the first call whose variable
    /// id matches is returned; if none matches, the result is null.
    /// </summary>
    private FCall FindSetCall(GlobalVariableItem variable)
    {
      foreach (Expr expr in this.setVariableAction.Action.SubExpressions)
      {
        FCall call = (FCall)expr;
        GlobalVariableLiteral literal = (GlobalVariableLiteral)call.GetArg(0);
        if (literal.LiteralValue == null)
          continue;
        if (((GlobalVariableItem)literal.LiteralValue).GetId() == variable.GetId())
          return call;
      }
      return null;
    }

    private void variableTree_SelectionChanged(object sender, EventArgs e)
    {
      this.ShowNode(this.variableTreeModel.GetSelectedNode());
    }

    private void variableTree_CheckedChanged(object sender, EventArgs e)
    {
      this.ShowNode(this.variableTreeModel.GetSelectedNode());
    }

    /// <summary>
    /// Replaces the whole action with a new Block holding the expression of each ticked node, in
    /// the order the model gives them. Expressions on unticked nodes are left out.
    /// </summary>
    public void UpdateAction()
    {
      if (this.interactionHost == null)
        return;
      if (this.suppressUpdate)
        return;
      Block block = new Block(this.interactionHost.GetExpressionScope());
      foreach (TreeItem item in this.variableTreeModel.GetCheckedNodes())
      {
        VariableNode node = (VariableNode)item;
        block.AddSubExpression(node.Expr);
      }
      this.setVariableAction.Action = block;
    }

    private void valueEditor_VariablesChanged(object sender, EventArgs e)
    {
      this.ReloadVariables();
    }

    private void manageVariablesLink_Click(object sender, ClickEventArgs e)
    {
      // The variables are reloaded only when the dialog closes with OK.
      if (new GlobalVariablesDialog(this.Client, this.Client.GetDocument().GlobalVariableSet).ShowModal() != AxDialogResult.OK)
        return;
      this.ReloadVariables();
    }

    /// <summary>
    /// The editor is reloaded first. The tree is then rebuilt, re-ticking nodes from the calls in
    /// the current action, and last the action is rebuilt from those ticks.
    /// </summary>
    private void ReloadVariables()
    {
      this.valueEditor.Reload();
      this.variableTreeModel.Variables = this.Client.GetDocument().GlobalVariableSet.GetVariables();
      this.UpdateAction();
    }

    /// <summary>
    /// A read-only tree model with checkboxes. It holds the editor so it can look up the calls the
    /// action already contains.
    /// </summary>
    internal class VariableTreeModel : TreeModel
    {
      private readonly SetVariableValueEditor editor;
      private IEnumerable<GlobalVariableItem> variables;

      public VariableTreeModel(SetVariableValueEditor editor)
      {
        this.editor = editor;
        this.SetCheckBoxes(true);
        this.ReadOnly = true;
      }

      public IEnumerable<GlobalVariableItem> Variables
      {
        get { return this.variables; }
        set
        {
          // Clears the model, then adds one node per variable. A variable listed twice gets two
          // nodes, each with its own Guid.
          this.Clear();
          this.variables = value;
          foreach (GlobalVariableItem variable in this.Variables)
            this.AddNode(new VariableNode(variable));
          foreach (TreeItem item in this.GetNodes())
          {
            VariableNode node = (VariableNode)item;
            FCall call = this.editor.FindSetCall(node.Variable);
            // The tick is set before Expr because the Expr setter reads the check state. A
            // variable already set in the action therefore shows its assigned value in the label.
            node.SetChecked(call != null);
            if (call != null)
              node.Expr = call;
          }
          // Listeners are notified once, after every node has been added and ticked.
          this.NotifyChanged(false);
        }
      }
    }
  }
}
