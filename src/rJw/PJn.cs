namespace rJw
{
    /// <summary>
    /// The member of PJn (whose other members are in src/YJv/YJv.oJ2.cs) that needs oJ2.b0hR,
    /// which no build's twin shows a body for (A's rI6S and B's IgjO are only called).
    /// </summary>
    public static partial class PJn
    {
        /// <summary>
        /// Climbs through JCa9 until it reaches a widget that CanBeSelected. When flag is set, that
        /// widget must also pass b0hR. Returns null once the chain runs out.
        /// </summary>
        public static YJv.oJ2 Q0sL(this object item, bool flag = false)
        {
            // The cast throws on a non-null object that is not a gxsT. Null ends the search
            // instead.
            if ((((pxsC.gxsT) item) == null))
            {
                return (null);
            }

            if (!((YJv.oJ2) item).CanBeSelected)
            {
                return (Q0sL(((YJv.oJ2) item).JCa9(), flag));
            }

            if (!flag || ((YJv.oJ2) item).b0hR())
            {
                return ((YJv.oJ2) item);
            }

            return (Q0sL(((YJv.oJ2) item).JCa9(), flag));
        }
    }
}
