using System.Collections.Generic;

namespace aAlF
{
    public class mAlL : dAS7.rASk
    {

        /// <summary>
        /// Starts with an empty list of child items.
        /// </summary>
        public mAlL()
        {
            this.XAls = new List<dAS7.rASk>();
        }

        public readonly List<dAS7.rASk> XAls;
    }
}
