/*
 * Lists a set-function action's variables in a read-only tree, one node per variable, with
 * dragging and renaming turned off. Each node remembers the last expression given to it.
 * Unselected nodes whose variable the action already holds are drawn in a separate theme color. A
 * selected node whose expression has at least two arguments shows a label built from its name and
 * a rendering of that expression. Nodes reach the action through the tree that owns them, so they
 * need to be added to a VariableTreeView before they can show the assigned color.
 */
using System;
using System.Collections.Generic;

using Quaratia.Client.Interaction.Variables.Nodes;
using Quaratia.Client.Model;
using Quaratia.Client.WindowlessControls;
using Quaratia.DocumentModel.Expressions;
using Quaratia.DocumentModel.Interaction;
using Quaratia.Localization;
using Quaratia.Utils;
using Theme = global::Quaratia.RP.Core.Theme;

namespace Quaratia.Client.Interaction.Variables
{
  public class VariableTreeView : TreeViewBase
  {
    private IEnumerable<RPVariable> variables;
    private IxActionSetFunction action;

    public IxActionSetFunction Action
    {
      get { return action; }
      set { action = value; }
    }

    public VariableTreeView(bool multiSelect)
    {
      SetMultiSelect(multiSelect);
      ReadOnly = true;
    }

    public override bool CanDrag
    {
      get { return false; }
    }

    public override bool CanRename
    {
      get { return false; }
    }

    public IEnumerable<RPVariable> Variables
    {
      get { return variables; }
      set
      {
        // Setting the list rebuilds every node, dropping expressions stored on the old ones; a
        // null list throws in the foreach.
        ClearNodes();
        variables = value;
        foreach (RPVariable variable in Variables)
        {
          VariableTreeNode node = new VariableTreeNode(variable);
          node.SetStyle(NodeStyle);
          AddNode(node);
        }
        RefreshNodes(false);
      }
    }

    public VariableTreeNode FindNode(RPVariable variable)
    {
      // The typed foreach casts each node, so every node in the tree must be a VariableTreeNode;
      // the match uses == on the variable and returns null when none matches.
      foreach (VariableTreeNode node in Nodes)
      {
        if (node.Variable == variable)
        {
          return node;
        }
      }
      return null;
    }
  }
}

namespace Quaratia.Client.Interaction.Variables.Nodes
{
  public class VariableTreeNode : TreeTextItem
  {
    private readonly Guid id;
    private readonly RPVariable variable;
    private FCall expr;

    public VariableTreeNode(RPVariable variable)
    {
      SetSelectable(true);
      // A new id per node, so rebuilding the tree gives the same variable a different id.
      id = Guid.NewGuid();
      this.variable = variable;
      Text = variable.Name;
    }

    public override Guid Id
    {
      get { return id; }
    }

    private VariableTreeView OwnerTree
    {
      get { return Tree as VariableTreeView; }
    }

    private IxActionSetFunction Action
    {
      get
      {
        VariableTreeView tree = OwnerTree;
        if (tree == null)
        {
          return null;
        }
        return tree.Action;
      }
    }

    public RPVariable Variable
    {
      get { return variable; }
    }

    public override RenderedText RenderString
    {
      get
      {
        RenderedText text = base.RenderString;
        // Selected nodes always use the normal text color; only unselected, assigned nodes take
        // the other one.
        text.Color = !IsSelected && IsAssigned() ? Theme.Current.Bqdb() : Theme.Current.NodeTextColor;
        return text;
      }
    }

    public bool IsAssigned()
    {
      // Gives false when the node has no owning VariableTreeView or the action does not allow
      // multiple entries.
      if (Action != null && Action.CanHaveMultipleInfos)
      {
        return Action.ContainsVariable(Variable);
      }
      return false;
    }

    public FCall Expr
    {
      get { return expr; }
      set
      {
        expr = value;
        // The value must not be null; at least two arguments are needed because argument index 1
        // is rendered below.
        bool hasArguments = Expr.ArgCount >= 2;
        if (NodeOptions.Selected(Options) & hasArguments)
        {
          // For example a selected node with a two-argument expression shows a formatted run
          // containing the variable name, then argument 1 in action style; otherwise just the
          // name.
          AttributedString = AttributedText.Join(new TextRun[]
          {
            TreeTextItem.CreateRun(LocalizedText.Format(ProtectedStrings.Get(92734), new object[] { Variable.Name }), TreeTextRunStyle.Regular),
            TreeTextItem.CreateRun(Expr.ArgToString(1, false, false), TreeTextRunStyle.Action)
          });
        }
        else
        {
          Text = Variable.Name;
        }
      }
    }
  }
}
