namespace Quaratia.Client.Operations
{
    /// <summary>
    /// The team-sharing operation a team task runs. Each operation on the open page has an "All"
    /// form that works on the whole project.
    /// </summary>
    public enum TeamOperationTypes
    {
        CheckIn,
        CheckInAll,
        SendChanges,
        SendAllChanges,
        CheckOut,
        CheckOutAll,
        Update,
        UpdateAll,
        UndoCheckout,
        UndoCheckoutAll,
        Export,
        GetProject,
        CreateProject
    }
}
