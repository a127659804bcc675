#region Packages
using FormatPanels;
#endregion

namespace QuaratiaRPTools.Extend.Window
{
    /// <summary>
    /// Has no members; it only adds a type on top of FormatPanel.
    /// </summary>
    public class BasicActionEditor : FormatPanel
    {
    }
}
