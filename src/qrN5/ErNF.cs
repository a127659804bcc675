using System;

using prNw;

namespace qrN5
{
    /// <summary>
    /// Event data naming the single entry involved.
    /// </summary>
    public class ErNF : EventArgs
    {
        private readonly QrNW item;

        public ErNF(QrNW item)
        {
            this.item = item;
        }

        public QrNW yn6m()
        {
            return this.item;
        }
    }
}
