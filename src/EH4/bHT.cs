namespace EH4
{
    /// <summary>
    /// A function of no arguments, as build B's callers pass for values made on demand.
    /// </summary>
    public delegate TResult bHT<out TResult>();
}
