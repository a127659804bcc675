/*
 * Holds a diagram object with two lists of selected ids and uses them to build a CF6.oFZ for a
 * given widget.
 */
namespace PFT
{
  using System;
  using System.Collections.Generic;
  using Quaratia.DocumentModel;
  using gzw;
  using YJv;
  public class WidgetSelectionContext
  {
    public WidgetSelectionContext(oJ2 diagramObject, IReadOnlyList<Guid> allSelectedIds, IReadOnlyList<Guid> selectedWidgetIds)
    {
      this.DiagramObject = diagramObject;
      this.SelectedIds = allSelectedIds;
      this.SelectedWidgetIds = selectedWidgetIds;
    }

    public oJ2 DiagramObject { get; }

    public IReadOnlyList<Guid> SelectedIds { get; }

    public IReadOnlyList<Guid> SelectedWidgetIds { get; }

    /// <summary>
    /// Both id lists are copied into new List instances, so the created oFZ does not share the
    /// lists held here.
    /// </summary>
    public CF6.oFZ CreateWidgetContext(qzn widget)
    {
      return new(widget, new List<Guid>(this.SelectedIds), new List<Guid>(this.SelectedWidgetIds), this.DiagramObject.EmsJ());
    }
  }
}
