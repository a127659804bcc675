/*
 * Keeps a preview image box in step with a screenshot's preview map: clearing empties the image, a
 * map change reloads it, and each edit transaction the preview reports as committed gets
 * committed.
 */
using System;
using System.Collections.Generic;
using Quaratia.DocumentModel.Objects;
using S2p;

namespace MelsaVan
{
  public class CreateVideoVisualPageDialog : Dialog
  {

    public PreviewImageBox Preview;
    public Screenshot screenshot;
    public Dictionary<Guid, Guid> idMap;

    private void preview_ImageCleared(object sender, ImageClearedEventArgs e)
    {
      this.Preview.SetImageData(null);
    }

    private void preview_Committed(object sender, ValueEventArgs<EditTransaction> e)
    {
      e.Value.Commit();
    }

    private void previewMapChanged(object a, EventArgs b)
    {
      this.Preview.SetImageData(this.screenshot.PreviewMap);
    }

    /// <summary>
    /// Detaches the commit and map-change handlers before base disposal, so neither the preview nor
    /// the screenshot keeps calling into this dialog.
    /// </summary>
    public override void Dispose()
    {
      this.Preview.RemoveCommittedHandler(new EventHandler<ValueEventArgs<EditTransaction>>(this.preview_Committed));
      this.screenshot.PreviewMapChanged -= new EventHandler(this.previewMapChanged);
      base.Dispose();
    }
  }
}
