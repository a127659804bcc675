/*
 * Declares two protected nested enums for this partial class, usable only within wQx and types
 * deriving from it.
 */
using wQA;

namespace fQd
{
    public partial class wQx : Gnl.Unr
    {
        protected enum SelectionType
        {
            Set,
            Add,
            Remove
        }

        protected enum MoveNodesDirection
        {
            Up,
            Down,
            Indent,
            Outdent,
        }
    }
}
