/*
 * Builds the lock edit for reference diagrams. GetState wraps each edited object in a
 * ReferenceDiagramState, which records the diagram's lock flag, background flag and position state
 * when it is created. Apply writes those recorded values back.
 */
using System.Collections.Generic;
using Quaratia.DocumentModel.Objects;
using YJv;

namespace Ahf
{
    /// <summary>
    /// 参考图锁定编辑器
    /// </summary>
    public class QhO : ObjectEdits.ObjectStateEdit
    {
        public QhO(IEnumerable<oJ2> objects) : base(objects, false)
        {
        }

        public override OcY.acF GetState(oJ2 obj)
        {
            // The cast means every object passed to the constructor must be a
            // ReferenceDiagramObject; any other type throws InvalidCastException here.
            return new ReferenceDiagramState((ReferenceDiagramObject)obj);
        }

        /// <summary>
        /// 参考图编辑状态
        /// </summary>
        private class ReferenceDiagramState : MelsaVanLib.Edits.TargetState<ReferenceDiagramObject>
        {
            /// <summary>
            /// 编辑前的锁状态
            /// </summary>
            private readonly bool wasLocked;
            /// <summary>
            /// 编辑前的背景状态
            /// </summary>
            private readonly bool wasBackground;
            /// <summary>
            /// 编辑前的位置状态
            /// </summary>
            private readonly Phh.shc positionState;

            public ReferenceDiagramState(ReferenceDiagramObject diagram) : base(diagram)
            {
                wasLocked = Target.IsLocked;
                wasBackground = Target.IsBackground;
                // Position is captured in its own Phh.shc object, and Apply restores it through
                // that object.
                positionState = new Phh.shc(diagram);
            }

            public override void Apply()
            {
                // The flags are restored first and the position last, matching the order in which
                // they were captured.
                Target.IsLocked = wasLocked;
                Target.IsBackground = wasBackground;
                positionState.Apply();
            }
        }
    }
}
