using System;

namespace e7a
{
    /// <summary>
    /// Build B's resize arguments: the control's size before and after the change.
    /// </summary>
    public class X7Z : EventArgs
    {
        private readonly xrnm.wrnp oldSize;
        private readonly xrnm.wrnp newSize;

        public X7Z(xrnm.wrnp oldSize, xrnm.wrnp newSize)
        {
            this.oldSize = oldSize;
            this.newSize = newSize;
        }
    }
}
