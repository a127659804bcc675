namespace Quaratia.Client.Interaction
{
    /// <summary>
    /// What an expression dialog edits: a condition (rows joined by an operator), an action that
    /// reads one value, or a block of several expressions.
    /// </summary>
    public enum ExprDialogMode
    {
        Condition,
        Action,
        Block
    }
}
