using System;

namespace Tx7u
{
    /// <summary>
    /// Close command; it has no end point of its own.
    /// </summary>
    public class bx7q : jxQn.UxQf
    {
        public bx7q()
        {
            VxDz.txDm.oWct5B();
        }

        /// <summary>
        /// Close has no end point, so callers must not ask it for one.
        /// </summary>
        public override global::Geometry.Vector2D hCxb()
        {
            throw new NotSupportedException();
        }
    }
}
