using System;

namespace m12L
{
    /// <summary>
    /// Event data of a resize: the size before and the size after, as a control passes them to
    /// its OnResize.
    /// </summary>
    public class X12q : EventArgs
    {
        private readonly global::Geometry.Size2D oldSize;

        private readonly global::Geometry.Size2D newSize;

        public X12q(global::Geometry.Size2D oldSize, global::Geometry.Size2D newSize)
        {
            dLvA.DLvO.MTTr();
            this.oldSize = oldSize;
            this.newSize = newSize;
        }
    }
}
