/// <summary>
/// Build A's compiler-made pair (an anonymous type): A package info together with its team status.
/// </summary>
internal sealed class ags<T1, T2>
{
    public ags(T1 info, T2 status)
    {
        this.info = info;
        this.status = status;
    }

    public T1 info { get; }

    public T2 status { get; }
}
