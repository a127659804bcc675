/*
 * Forwards the three paste commands to SywF; only PasteIncludingLocked passes a position, the TML0
 * point when invoked from the context menu and null otherwise.
 */
using System.Drawing;
using System.Drawing.Drawing2D;
using Quaratia.Constants;
using Quaratia.DocumentModel;
using Quaratia.DocumentModel.Objects;
using Quaratia.DocumentModel.Saving;
using Microsoft.Win32;
using Point = System.Drawing.Point;

namespace PM6
{
  public partial class RMZ : global::MelsaVan.Models.Grid.GridTrackSizeList
  {
    public void PasteAsAnnotation()
    {
      SywF.PasteAsAnnotation();
    }

    public void PasteIncludingLocked(bool fromContextMenu = false)
    {
      SywF.PasteIncludingLocked(fromContextMenu ? new global::Geometry.Vector2D?(TML0()) : null);
    }

    public void PasteStyle()
    {
      SywF.PasteStyle();
    }
  }
}
