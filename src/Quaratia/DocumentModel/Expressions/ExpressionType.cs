namespace Quaratia.DocumentModel.Expressions;

/// <summary>
/// Type names of expression nodes, as IxEvaluator.Evaluate switches on them.
/// </summary>
public static class ExpressionType
{
    public const string String = "StringLit";

    public const string BoundaryDirection = "BoundaryDirectionLit";
}
