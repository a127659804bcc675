/*
 * Applies a page style theme change. The constructor captures three things: a copy of the live
 * style, a new style built from the given property names, and the page's own current values for
 * those names. Commit assigns the new style and refreshes the page. RollBack restores the old
 * style and writes the captured values back onto the page.
 */
using System;
using System.Collections.Generic;
using Quaratia.DocumentModel;
using Quaratia.DocumentModel.Objects;

namespace Edits.ChangeTheme
{
  public class EditChangePageStyleTheme : Edit
  {
    private readonly PageStyle style;
    private readonly PageStyle previousStyle;
    private readonly PageStyle previousPageStyle;
    private readonly PageStyle newStyle;
    private readonly Page page;

    private PageStyle CurrentStyle
    {
      get { return style.StyleSheet.FindStyle(style.Id); }
    }

    private PageStyle PreviousStyle
    {
      get { return previousStyle; }
    }

    private PageStyle PreviousPageStyle
    {
      get { return previousPageStyle; }
    }

    private PageStyle NewStyle
    {
      get { return newStyle; }
    }

    private Page Page
    {
      get { return page; }
    }

    public override bool IsStyleEdit
    {
      get { return true; }
    }

    public EditChangePageStyleTheme(PageStyle style, IEnumerable<PageProperty.Name> names, Page page) : base(true)
    {
      this.style = style;
      // CurrentStyle uses the style field, so it must be assigned on the line above before this
      // copy is made.
      previousStyle = (PageStyle)CurrentStyle.Copy();
      newStyle = PageStyle.Create(names, "Redo", null);
      // Only the properties listed in names are captured from the page, so rollback restores just
      // those.
      previousPageStyle = PageStyle.Create(page.GetStyle().GetValues(ListHelper.ToList(names)), "Redo", null);
      this.page = page;
    }

    public override void Commit()
    {
      CurrentStyle.Assign(NewStyle, false, false);
      Page.GetStyle().Refresh();
      Page.GetDocument().PageStyleSheet.RaiseChanged(EventArgs.Empty);
      base.Commit();
    }

    public override void RollBack()
    {
      CurrentStyle.Assign(PreviousStyle, false, false);
      // Rollback restores the page's own properties as well as the shared style, so the page
      // returns to the values it held before the edit.
      Page.SetProps(EnumerableHelper.ToPairs<PageProperty.Name>(PreviousPageStyle.Props), false);
      Page.GetDocument().PageStyleSheet.RaiseChanged(EventArgs.Empty);
      base.RollBack();
    }
  }
}
