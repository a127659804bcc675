using System.Collections.Generic;
using MelsaVanLib.Edits;
using Rect = global::gxqi.Qxqy;

namespace Quaratia.DocumentModel.Objects
{
  public class PreserveCornersEdit : CommandEditBase
  {
    private readonly Rect previousRect;
    private readonly Rect desiredRect;

    private ImageBox ImageBox { get; }
    public YJv.oJ2 EditObject => ImageBox;

    public PreserveCornersEdit(ImageBox imageBox, Rect desiredRect, Rect? previousRect = null) : base(true)
    {
      this.ImageBox = imageBox;
      // With no previous rectangle passed, the image's current value is captured at construction,
      // so RollBack restores that value.
      this.previousRect = previousRect ?? this.ImageBox.PreserveCornersRect;
      this.desiredRect = desiredRect;
    }

    public override void Commit()
    {
      this.ImageBox.PreserveCornersRect = desiredRect;
      base.Commit();
    }

    public override void RollBack()
    {
      this.ImageBox.PreserveCornersRect = previousRect;
      base.RollBack();
    }

    public override IEnumerable<YJv.oJ2> GetObjectsToSelect(bool toSelectIfEmpty = false)
    {
      // An edit that is not the current state reports no affected objects.
      if (!IsNotCurrentState)
        yield return EditObject;
    }
  }
}
