namespace SJf
{
    /// <summary>
    /// An object that belongs to an owner in the document (build C), such as a widget.
    /// </summary>
    public interface NJO
    {
        /// <summary>The owner of this object.</summary>
        gzw.qzn KCcA();
    }
}
