/*
 * State edit for one object, which is kept so that selection after undo or redo returns just that
 * object.
 */
using System.Collections.Generic;
using YJv;

namespace MelsaVanLib.Edits
{
  public abstract class ObjectEditBase : StateEditBase
  {
    protected readonly oJ2 TargetObject;

    protected ObjectEditBase(oJ2 target)
      : base(target)
    {
      // Assigned only after the base constructor has already called GetState, so GetState
      // overrides cannot read this field.
      TargetObject = target;
    }

    public override IEnumerable<oJ2> GetObjectsToSelect(bool toSelectIfEmpty = false)
    {
      if (IsNotCurrentState)
        yield break;
      yield return TargetObject;
    }
  }
}
