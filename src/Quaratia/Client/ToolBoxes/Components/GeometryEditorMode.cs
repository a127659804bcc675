namespace Quaratia.Client.ToolBoxes.Components
{
    /// <summary>
    /// Where a geometry editor is shown, which sets its layout: in the toolbar or in the inspector.
    /// </summary>
    public enum GeometryEditorMode
    {
        Toolbar,
        Inspector
    }
}
