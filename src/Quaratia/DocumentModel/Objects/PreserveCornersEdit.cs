/*
 * Undoable edit that sets an image box's preserve-corners rectangle. Commit applies the desired
 * rectangle and Revert restores the earlier one, each before calling the base.
 */
using System.Collections.Generic;
using Rect = global::Geometry.Rect;

namespace Quaratia.DocumentModel.Objects
{
  public class PreserveCornersEdit : Edit
  {
    private readonly Rect previousRect;
    private readonly Rect desiredRect;

    private ImageBox ImageBox { get; }
    public IShape EditObject => ImageBox;

    public PreserveCornersEdit(ImageBox imageBox, Rect desiredRect, Rect? previousRect = null) : base(true)
    {
      this.ImageBox = imageBox;
      // Without an explicit previous value, the current rectangle is captured here, so the edit
      // must be built before that rectangle changes.
      this.previousRect = previousRect ?? this.ImageBox.PreserveCornersRect;
      this.desiredRect = desiredRect;
    }

    public override void Commit()
    {
      this.ImageBox.PreserveCornersRect = desiredRect;
      base.Commit();
    }

    public override void Revert()
    {
      this.ImageBox.PreserveCornersRect = previousRect;
      base.Revert();
    }

    public override IEnumerable<IShape> GetEffectedOrCreatedObjects(bool createdOnly = false)
    {
      // Reports the image box only when the base edit is not empty.
      if (!IsEmpty())
        yield return EditObject;
    }
  }
}
