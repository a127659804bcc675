namespace pX
{
    /// <summary>
    /// Build C's base of the widget wrappers (build A's EgS.ogZ): a wrapper around one widget of the
    /// document, reached through q0F.
    /// </summary>
    public abstract class Lp : txn.gxf
    {
        internal Lp(object widget) : base(widget)
        {
        }
    }
}
