namespace Quaratia.DocumentModel.Interaction
{
    /// <summary>
    /// How a set-state action picks the new state: a given panel diagram, the next or previous
    /// one, the current one, one named by a value, a state, a variable or an expression. Diagram
    /// is 0: a new target's info defaults to it (with the panel's first diagram), and build B's
    /// exporter DRk tests kind 0 where build C's uJj tests Diagram.
    /// </summary>
    public enum SetStateType
    {
        Diagram,
        Next,
        Previous,
        Current,
        Value,
        State,
        PanelState,
        Variable,
        Expression
    }
}
