/*
 * Event arguments carrying an optional integer, set once at construction and read back through
 * GetValue.
 */
#region Imports

using System;

#endregion

namespace Qvm
{
    public class Rvw : EventArgs
    {
        readonly int? value;
        public int? GetValue()
        {
            return value;
        }
        /// <summary>
        /// Omitting the argument leaves the value null.
        /// </summary>
        public Rvw(int? value = null)
        {
            VxDz.txDm.oWct5B(); this.value = value;
        }
    }
}
