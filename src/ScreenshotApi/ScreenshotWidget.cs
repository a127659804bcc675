/*
 * Wraps a screenshot model object as a widget and adds nothing to the base widget.
 */
using Quaratia.DocumentModel.Objects;

namespace ScreenshotApi
{
    public class ScreenshotWidget : iJ.ao
    {
        internal ScreenshotWidget(Screenshot screenshot) : base(screenshot)
        {
        }
    }
}
