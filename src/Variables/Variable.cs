/*
 * Pairs a name with an expression and a per-instance Guid, exposing them through accessors and a
 * copy method.
 */
using Quaratia.DocumentModel.Expressions;
using System;
using UqpC;

namespace Variables
{
  public partial class Variable : AqpD
  {
    private readonly string name;
    private readonly Expr expression;
    private readonly Guid id = Guid.NewGuid();

    /// <summary>
    /// Every instance gets its own id, copies included.
    /// </summary>
    public Variable(string name, Expr expression)
    {
      this.name = name;
      this.expression = expression;
    }

    public string Name => this.name;

    public string yLC9() => this.Name;

    public Expr GetExpression() => this.expression;

    public Guid bLCT() => this.id;

    public bool zLCj() => this.GetExpression().HasError();

    public Variable Copy()
    {
      // The copy keeps the name and copies the expression if there is one, passing null otherwise.
      // Because it is a new instance, it gets a new id.
      return new Variable(this.Name, this.GetExpression()?.Copy() as Expr);
    }
  }
}
