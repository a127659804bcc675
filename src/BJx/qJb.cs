namespace BJx
{
    /// <summary>
    /// Build B's mark of an item of a client's content list (the content-changed event carries
    /// KJL.UJD&lt;qJb&gt;). No caller reaches a member through it.
    /// </summary>
    public interface qJb
    {
    }
}
