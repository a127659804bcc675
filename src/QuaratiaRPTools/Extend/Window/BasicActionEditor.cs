/*
 * A uMv that adds no members of its own.
 */
#region Packages
using rMT;
#endregion

namespace QuaratiaRPTools.Extend.Window
{
    public class BasicActionEditor : uMv
    {
    }
}
