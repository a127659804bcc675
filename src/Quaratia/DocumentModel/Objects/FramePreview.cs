/*
 * Four preview kinds with implicit values 0 to 3, with None as the default.
 */
namespace Quaratia.DocumentModel.Objects
{
    public enum FramePreview
    {
        None,
        Custom,
        Video,
        Map
    }
}
