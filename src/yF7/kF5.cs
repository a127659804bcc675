namespace yF7
{
    /// <summary>
    /// A piece of inline text: its child pieces and its runs.
    /// </summary>
    public interface kF5
    {
        System.Collections.Generic.IEnumerable<kF5> Inlines { get; }

        System.Collections.Generic.IEnumerable<QFF.yF1> OFkl();
    }
}
