using System;

namespace Uvp
{
    /// <summary>
    /// Resize arguments: the control's size before and after the change.
    /// </summary>
    public class DvW : EventArgs
    {
        private readonly global::Quaratia.SizeD oldSize;
        private readonly global::Quaratia.SizeD newSize;

        public DvW(global::Quaratia.SizeD oldSize, global::Quaratia.SizeD newSize)
        {
            this.oldSize = oldSize;
            this.newSize = newSize;
        }
    }
}
