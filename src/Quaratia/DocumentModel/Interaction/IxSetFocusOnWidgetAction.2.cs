using System.Linq;
using DiagramObjectPath = global::CF6.oFZ;
namespace Quaratia.DocumentModel.Interaction
{
    /// <summary>
    /// The highlight update, which needs the base's UpdateHighlights/SetPathHighlight, the action's
    /// component id and oFZ.ForComponent; the tree holds none of them.
    /// </summary>
    public partial class IxSetFocusOnWidgetAction
    {
        protected override void UpdateHighlights()
        {
            // Only the first widget path in the collection is highlighted; later widget paths are
            // ignored, and when none is a widget no highlight is set before the base update.
            DiagramObjectPath path = DiagramObjectPaths.FirstOrDefault(candidate => !candidate.y0Jf());
            if (path != null)
            {
                SetPathHighlight(path, DiagramObjectPath.ForComponent(ComponentId));
            }
            base.UpdateHighlights();
        }
    }
}
