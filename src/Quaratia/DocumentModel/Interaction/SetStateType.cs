namespace Quaratia.DocumentModel.Interaction
{
    /// <summary>
    /// How a set-state action picks the new state: the next or previous one, a given state or
    /// panel diagram, one named by a value, a variable or an expression, or the current one.
    /// </summary>
    public enum SetStateType
    {
        Next,
        Previous,
        Current,
        Value,
        Diagram,
        State,
        PanelState,
        Variable,
        Expression
    }
}
