/*
 * Adds two protected nested enums to the partial class TZL, with no logic or state here.
 */
using System.Collections.Concurrent;
using fD0;
using YOL6;

namespace SZF
{
    public partial class TZL : YOL6.TOLR
    {
        protected enum MoveNodesDirection
        {
            Up,
            Down,
            Indent,
            Outdent
        }

        /// <summary>
        /// Members take the implicit values 0, 1 and 2 in declaration order.
        /// </summary>
        protected enum SelectionType
        {
            Set,
            Add,
            Remove
        }
    }
}
