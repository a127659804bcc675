/*
 * Records an undoable edit of a vector shape that also saves its connector points, so applying the
 * saved state puts back outline, loops and connector points together. DoRezeroEdit returns null
 * when the rotation is near zero; otherwise it runs oyzX inside the edit's cvyZ scope.
 */
using System.Collections.Generic;
using MelsaVanLib.Edits;
using YJv;

namespace Quaratia.DocumentModel.Objects;

public class VectorShapeAndConnPointsEdit : VectorShapeEdit
{
    public VectorShapeAndConnPointsEdit(oJ2 a) : base(a)
    {
    }

    public override OcY.acF GetState(oJ2 a)
    {
        return (new VectorShapeAndConnPointsState((VectorShape)a));
    }

    public static CommandEditBase DoRezeroEdit(VectorShape a)
    {
        // A rotation within 1E-05 of zero yields no edit, so callers must handle null.
        if (global::Utilities.Numerics.NumericExtensions.IsZero(a.Rotation, 1E-05))
        {
            return null;
        }

        VectorShapeAndConnPointsEdit edit = new VectorShapeAndConnPointsEdit(a);
        // oyzX runs inside the cvyZ scope; RaisePointsEdited runs only after that scope is disposed.
        using (Disposables.DisposableAction _ = edit.cvyZ(a, true))
        {
            a.oyzX();
        }

        a.RaisePointsEdited();
        return edit;
    }

    private class VectorShapeAndConnPointsState : VectorShapeState
    {
        private readonly Dictionary<System.Guid, ConnectorPoint> connectorPoints;

        public VectorShapeAndConnPointsState(VectorShape a)
            : base(a)
        {
            // Captured when the edit is built, before any change to the shape.
            this.connectorPoints = Wgh.zgc.HT4V(a.ConnectorPoints, false);
        }

        public override void Apply()
        {
            base.Apply();
            // Runs after base.Apply has restored shape and loops, so connector points are put back
            // last.
            Target.SetConnectorPoints(connectorPoints);
        }
    }
}
