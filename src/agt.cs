/// <summary>
/// Build A's compiler-made pair (an anonymous type): A package id together with the package of that id in the source document (null when absent).
/// </summary>
internal sealed class agt<T1, T2>
{
    public agt(T1 id, T2 package)
    {
        this.id = id;
        this.package = package;
    }

    public T1 id { get; }

    public T2 package { get; }
}
