namespace gdH
{
    /// <summary>
    /// Build C's base of the wrappers around a package member (build A's iUc.KUN): the member is
    /// reached through q0F.
    /// </summary>
    public class ydd : txn.gxf
    {
        internal ydd(object context) : base(context)
        {
        }
    }
}
