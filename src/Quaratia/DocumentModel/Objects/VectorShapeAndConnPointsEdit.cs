using Quaratia.Core;
using Quaratia.DocumentModel.Extensions;
using Quaratia.Platform;
using System;
using System.Collections.Generic;
using Core.ObjectEditing;
using ModelObject = global::eI6b.FI6j;

namespace Quaratia.DocumentModel.Objects;

public class VectorShapeAndConnPointsEdit : VectorShapeEdit
{
    public VectorShapeAndConnPointsEdit(IEnumerable<ModelObject?> a) : base(a)
    {
    }

    public override UnitOfWork? WLkz(ModelObject? a)
    {
        return (new VectorShapeAndConnPointsState((VectorShape)(object)a));
    }

    public static IMqliteUnitOfWork? QypU(object a)
    {
        // A rotation within 1E-05 counts as none, so no edit is recorded and null is returned.
        if (global::Utilities.Numerics.NumericExtensions.IsZero(((ModelObject)(object)a).Rotation, 1E-05))
        {
            return null;
        }

        VectorShapeAndConnPointsEdit edit = new VectorShapeAndConnPointsEdit((IEnumerable<ModelObject>)(object)a);
        // oyzX runs inside the a1oB scope; Jyp9 runs only after that scope is disposed.
        using (YVS5.dVSP _ = edit.a1oB((ModelObject)(object)a, true))
        {
            ((VectorShape)a).oyzX();
        }

        ((VectorShape)a).Jyp9();
        return edit;
    }

    private class VectorShapeAndConnPointsState : VectorShapeState
    {
        private readonly Dictionary<System.Guid, ConnectorPoint> connectorPoints;

        public VectorShapeAndConnPointsState(VectorShape a)
            : base(a)
        {
            // Connector points are snapshotted by Guid because resetting rotation can move them.
            this.connectorPoints = eVaz.mVap.AVRP<System.Guid, ConnectorPoint>(a.ConnectorPoints, false);
        }

        public override void Apply()
        {
            // The base restores geometry first, so the connector points are put back onto the
            // restored outline.
            base.Apply();
            p1tt.CI6m(connectorPoints);
        }
    }
}
