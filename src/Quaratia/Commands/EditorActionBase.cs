/*
 * Gives editor actions a default Execute that, unless the editor is read-only or busy, marks it
 * dirty, scrolls by (-30, -30) and refreshes.
 */
namespace Quaratia.Commands
{
  public abstract class EditorActionBase : EditorAction
  {
    protected EditorActionBase(DiagramEditor editor)
      : base(editor, true)
    {
    }

    public virtual void Execute()
    {
      if (Editor.IsReadOnly())
        return;
      if (Editor.IsBusy())
        return;

      Editor.SetDirty(true);
      // ScrollBy is called on the DiagramEditor type rather than on this action's Editor instance.
      DiagramEditor.ScrollBy(new Vector2D(-30d, -30d));
      Editor.Refresh();
    }
  }
}
