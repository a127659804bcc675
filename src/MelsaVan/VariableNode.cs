/*
 * Tree node for one global variable, with a checkbox and a new Guid as its id each time one is
 * created. Assigning Expr relabels the node. If the node is ticked and the call has at least two
 * arguments, the label is the formatted variable name followed by the second argument in action
 * style; otherwise it is just the variable name.
 */
using System;
using Quaratia.Client.WindowlessControls;
using Quaratia.DocumentModel.Expressions;
using Quaratia.Localization;

namespace MelsaVan
{
  internal class VariableNode : TreeItem
  {
    private readonly Guid id;
    private readonly GlobalVariableItem variable;
    private FCall expr;

    public VariableNode(GlobalVariableItem variable)
    {
      this.SetCheckBoxVisible(true);
      this.id = Guid.NewGuid();
      this.SetEditable(true);
      this.variable = variable;
      this.Text = variable.Name;
    }

    public override Guid Id
    {
      get { return this.id; }
    }

    public GlobalVariableItem Variable
    {
      get { return this.variable; }
    }

    public FCall Expr
    {
      get { return this.expr; }
      set
      {
        this.expr = value;
        // Argument 0 holds the variable and argument 1, when present, holds the value shown in the
        // label.
        bool hasValue = this.Expr.ArgCount >= 2;
        if (CheckState.Selected(this.GetCheckState()) & hasValue)
        {
          this.AttributedString = AttributedText.Concat(new TextRun[]
          {
            TreeItem.CreateRun(Localizer.Format(EncryptedStrings.Get(92384), new object[] { this.Variable.Name }), TreeTextRunStyle.Regular),
            TreeItem.CreateRun(this.Expr.ArgToString(1, false, false), TreeTextRunStyle.Action)
          });
        }
        else
        {
          this.Text = this.Variable.Name;
        }
      }
    }
  }
}
