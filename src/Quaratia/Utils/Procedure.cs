namespace Quaratia.Utils
{
    /// <summary>
    /// An action with no arguments and no result, as the readable code passes it to
    /// DisposableAction.
    /// </summary>
    public delegate void Procedure();
}
