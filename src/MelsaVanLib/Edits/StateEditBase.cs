/*
 * Undo and redo by snapshot: the target's state is taken at construction and restored on rollback,
 * and the state found at the first rollback is reapplied on later commits.
 */
using OcY;
using pxsC;

namespace MelsaVanLib.Edits
{
  public abstract class StateEditBase : CommandEditBase
  {
    protected readonly gxsT Target;

    protected readonly acF OriginalState;

    private acF redoState;

    public abstract acF GetState(gxsT target);

    protected StateEditBase(gxsT target)
      : base()
    {
      Target = target;
      OriginalState = GetState(target);
    }

    public override void Commit()
    {
      // The first commit skips this because IsCurrentState is still false and redoState is unset;
      // base.Commit then sets it, so a commit after a rollback reapplies the snapshot.
      if (IsCurrentState)
        redoState.Apply();
      base.Commit();
    }

    public override void RollBack()
    {
      // Only the first rollback, while CanRollBack is false, takes the redo snapshot; it must come
      // before OriginalState.Apply or it would capture the original state.
      if (!CanRollBack)
        redoState = GetState(Target);
      OriginalState.Apply();
      base.RollBack();
    }
  }
}
