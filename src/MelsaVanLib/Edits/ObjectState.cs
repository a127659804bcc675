/*
 * Snapshot base that only fixes the target type to oJ2.
 */
using YJv;

namespace MelsaVanLib.Edits
{
  public abstract class ObjectState : TargetState<oJ2>
  {
    protected ObjectState(oJ2 target)
      : base(target)
    {
    }
  }
}
