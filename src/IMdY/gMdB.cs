namespace IMdY
{
    /// <summary>
    /// A control that has an editor a text format controller can target.
    /// </summary>
    public interface gMdB
    {
        /// <summary>The editor to target, or null when there is none.</summary>
        LMdi.jMdb YFck();
    }
}
