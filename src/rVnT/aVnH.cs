namespace rVnT
{
    /// <summary>
    /// Build A's client: the editor application window with its open document, as dialogs,
    /// panels and commands reach it. qsM.MsA implements it.
    /// </summary>
    public partial interface aVnH
    {
    }
}