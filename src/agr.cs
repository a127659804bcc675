/// <summary>
/// Build A's compiler-made pair (an anonymous type): A reference of the document together with the team status of the package it names.
/// </summary>
internal sealed class agr<T1, T2>
{
    public agr(T1 reference, T2 status)
    {
        this.reference = reference;
        this.status = status;
    }

    public T1 reference { get; }

    public T2 status { get; }
}
