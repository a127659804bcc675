namespace PanelModel
{
    /// <summary>
    /// A diagram object that holds panel states (packages) and their child objects;
    /// Widgets.PanelStateWidget implements it. Its readers call no member through this interface
    /// yet.
    /// </summary>
    public interface IPanelStateWidget
    {
    }
}
