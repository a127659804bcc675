namespace Quaratia.Client.DiagramEditing.ObjectEditors
{
    /// <summary>
    /// The edge an image is cropped from when it is split or trimmed at one side.
    /// </summary>
    public enum CropDirection
    {
        Left,
        Top,
        Right,
        Bottom
    }
}
