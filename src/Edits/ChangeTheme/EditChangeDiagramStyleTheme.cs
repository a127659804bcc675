/*
 * Applies a diagram style change as a style edit. Commit assigns the new style's values, refreshes
 * each affected widget's style, invalidates the page fragment and raises the style sheet's change
 * event. RollBack assigns the previous values and then invalidates the fragment and raises the
 * event in the same way.
 */
using System;
using Quaratia.DocumentModel;
using Quaratia.DocumentModel.Objects;
using Diagram = global::pJE.tJh;

namespace Edits.ChangeTheme
{
  public class EditChangeDiagramStyleTheme : WidgetsEdit
  {
    private readonly DiagramStyle style;
    private readonly DiagramStyle previousStyle;
    private readonly DiagramStyle newStyle;
    private readonly Diagram diagram;

    private DiagramStyle CurrentStyle
    {
      // The style is looked up by Id on each access, so the assignment goes to whatever instance
      // the style sheet currently holds under that id, not to the stored reference.
      get { return style.StyleSheet.FindStyle(style.Id); }
    }

    private DiagramStyle PreviousStyle
    {
      get { return previousStyle; }
    }

    private DiagramStyle NewStyle
    {
      get { return newStyle; }
    }

    private Diagram Diagram
    {
      get { return diagram; }
    }

    public override bool IsStyleEdit
    {
      get { return true; }
    }

    public override void Commit()
    {
      CurrentStyle.Assign(NewStyle, false, false);
      foreach (Widget widget in Widgets)
        widget.GetStyle().Refresh();
      Diagram.PageFragment.Invalidate(true, null);
      // The change event is raised after the assignment and the invalidation, so listeners see the
      // updated style.
      Diagram.GetDocument().StyleSheet.RaiseChanged(EventArgs.Empty);
      base.Commit();
    }

    public override void RollBack()
    {
      CurrentStyle.Assign(PreviousStyle, false, false);
      Diagram.PageFragment.Invalidate(true, null);
      Diagram.GetDocument().StyleSheet.RaiseChanged(EventArgs.Empty);
      base.RollBack();
    }
  }
}
