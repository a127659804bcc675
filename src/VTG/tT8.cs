namespace VTG
{
    /// <summary>
    /// An element list whose rows keep their expanded state in a WTr.mTI (YGy.wGb, uTC.ETT).
    /// Nothing calls through the interface itself.
    /// </summary>
    public interface tT8
    {
    }
}
