using System.Collections.Generic;

namespace Jhw
{
    /// <summary>
    /// Undo record for locking or unlocking objects (build B's twin is CcW.Vc2, build A's Q1oC):
    /// only each object's lock flag is captured, so undo restores IsLocked and nothing else.
    /// </summary>
    public class ihn : ObjectEdits.ObjectStateEdit
    {
        public ihn(IEnumerable<YJv.oJ2> objects) : base(objects, false)
        {
        }

        public override OcY.acF GetState(YJv.oJ2 obj)
        {
            return new LockState(obj);
        }

        private class LockState : MelsaVanLib.Edits.ObjectState
        {
            private readonly bool wasLocked;

            public LockState(YJv.oJ2 obj) : base(obj)
            {
                wasLocked = obj.IsLocked;
            }

            public override void Apply()
            {
                Target.IsLocked = wasLocked;
            }
        }
    }
}
