/*
 * State snapshot tied to one TTarget; subclasses implement Apply, which StateEditBase calls to
 * write the snapshot back.
 */
using OcY;
using pxsC;

namespace MelsaVanLib.Edits
{
  public abstract class TargetState<TTarget> : acF where TTarget : gxsT
  {
    protected readonly TTarget Target;

    public abstract void Apply();

    protected TargetState(TTarget target)
    {
      Target = target;
    }
  }
}
