/// <summary>
/// Build A's compiler-made pair (an anonymous type): An id and source package pair together with the package of that id in the target document.
/// </summary>
internal sealed class agu<T1, T2>
{
    public agu(T1 source, T2 target)
    {
        this.source = source;
        this.target = target;
    }

    public T1 source { get; }

    public T2 target { get; }
}
