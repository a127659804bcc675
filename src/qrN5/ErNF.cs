/*
 * Event data carrying one data entry, set at construction and read back through yn6m.
 */
using System;

using DocumentDataItems;

namespace qrN5
{
    public class ErNF : EventArgs
    {
        private readonly DocumentDataEntry item;

        public ErNF(DocumentDataEntry item)
        {
            this.item = item;
        }

        public DocumentDataEntry yn6m()
        {
            return this.item;
        }
    }
}
