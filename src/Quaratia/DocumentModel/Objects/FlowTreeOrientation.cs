/*
 * Two orientations, Horizontal and Vertical; Horizontal is 0 and so the default value.
 */
namespace Quaratia.DocumentModel.Objects
{
    public enum FlowTreeOrientation
    {
        Horizontal, Vertical
    }
}
