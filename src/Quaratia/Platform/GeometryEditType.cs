/*
 * Lists the kinds of geometry edit; None is last (3), so a zeroed value means Drag.
 */
namespace Quaratia.Platform
{
    public enum GeometryEditType
    {
        Drag, Move, Resize, None
    }
}
