namespace Quaratia.DocumentModel.Expressions
{
    /// <summary>A step applied to each expression while a tree of expressions is walked.</summary>
    public delegate void ExprTransform(Expr expr);
}
