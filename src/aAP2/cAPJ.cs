namespace aAP2
{
    /// <summary>
    /// Build A's checks on user-interface elements.
    /// </summary>
    public static class cAPJ
    {
        /// <summary>
        /// True when the element's own visibility flag is off: such an element stays hidden
        /// whatever its parent does, so visibility changes of the parent are not passed to it
        /// (build C's twin passes them only to children whose own flag is on).
        /// </summary>
        public static bool bAPG(XOFN.YOFg element)
        {
            return !element.lO9a();
        }
    }
}
