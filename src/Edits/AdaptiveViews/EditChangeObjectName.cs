/*
 * Renames a widget as an undoable edit: the old name is kept, Commit sets the new name, and
 * RollBack puts the old one back.
 */
using System.Collections.Generic;
using Quaratia.DocumentModel;
using Quaratia.DocumentModel.Objects;
using Edit = global::MelsaVanLib.Edits.CommandEditBase;
using Widget = global::YJv.oJ2;
using OuterObject = global::gzw.qzn;

namespace Edits.AdaptiveViews
{
  public class EditChangeObjectName : Edit
  {
    private readonly string oldName;
    private readonly string newName;
    private readonly Widget widget;

    public EditChangeObjectName(Widget widget, string newName) : base(true)
    {
      this.widget = widget;
      // The old name is read when the edit is constructed, so the edit must be created before the
      // widget is renamed.
      this.oldName = widget.Name;
      this.newName = newName;
    }

    public Widget Widget
    {
      get { return widget; }
    }

    public override void Commit()
    {
      Widget.Name = newName;
      base.Commit();
    }

    public override void RollBack()
    {
      Widget.Name = oldName;
      base.RollBack();
    }

    public override IEnumerable<Widget> GetObjectsToSelect(bool rollBack = false)
    {
      // The widget is yielded for selection only when CanRollBack is false. Otherwise nothing is
      // returned.
      if (!CanRollBack)
        yield return Widget;
    }

    public override IEnumerable<OuterObject> EditedOuterObjects
    {
      get
      {
        yield return Widget.Vmsi();
      }
    }
  }
}
