using Quaratia.Platform;
using System.Collections.Generic;
using System.Linq;
using Core.ObjectEditing;
using ModelObject = global::eI6b.FI6j;

namespace Quaratia.DocumentModel.Objects;

public class VectorShapeEdit : UnitOfWorkManyItemsUpdate
{
    public VectorShapeEdit(IEnumerable<ModelObject?> a)
        : base(a, false)
    {
    }

    public override UnitOfWork? WLkz(ModelObject? a)
    {
        return (new VectorShapeState((VectorShape)(object)a));
    }

    public static IMqliteUnitOfWork? hypV(object a, Shape b, bool c = false)
    {
        IEnumerable<VectorShape> single = eVaz.mVap.yVDZ<VectorShape>((VectorShape)a);
        return mypI(single, b, c);
    }

    public static IMqliteUnitOfWork? mypI(IEnumerable<VectorShape> a, Shape b, bool c = false)
    {
        a = eVaz.mVap.lVD1<VectorShape>(a);
        VectorShapeEdit edit = new VectorShapeEdit((IEnumerable<ModelObject>)a);
        foreach (VectorShape vectorShapeItem in a)
        {
            // The state was built by the constructor above, so it holds the loops captured before
            // zyzu changes the shape.
            VectorShapeState vectorShapeState = (VectorShapeState)edit.Y1tD[vectorShapeItem];

            // Each shape gets the loops it had before the edit, not ones shared across the
            // selection.
            List<List<zAia.PathAdjuster>> list = vectorShapeState.originalLoops;
            vectorShapeItem.zyzu(b, list);
        }
        return edit;
    }

    public static IMqliteUnitOfWork? Typy(object a, bool b)
    {
        LVaf.gVah<global::Quaratia.Geometry.Vector2D, global::Quaratia.Geometry.Vector2D> flip = new LVaf.gVah<global::Quaratia.Geometry.Vector2D, global::Quaratia.Geometry.Vector2D>(CA2X.YA2W.wApm);
        // b picks the second flip transform; false keeps the first.
        if (b)
        {
            flip = new LVaf.gVah<global::Quaratia.Geometry.Vector2D, global::Quaratia.Geometry.Vector2D>(CA2X.YA2W.QAph);
        }
        // Created before any path change so each state captures the unflipped outline and text.
        IMqliteUnitOfWork result = new VectorShapeEdit((IEnumerable<ModelObject>)(object)a);
        LVaf.gVah<List<zAia.PathAdjuster>, List<zAia.PathAdjuster>> flipLoop = new LVaf.gVah<List<zAia.PathAdjuster>, List<zAia.PathAdjuster>>(
            loop => eVaz.mVap.lVD1<zAia.PathAdjuster>(eVaz.mVap.Select<zAia.PathAdjuster, zAia.PathAdjuster>(loop, new LVaf.gVah<zAia.PathAdjuster, zAia.PathAdjuster>(x => x.Transform(flip)))));
        List<List<zAia.PathAdjuster>> list = eVaz.mVap.lVD1<List<zAia.PathAdjuster>>(eVaz.mVap.Select<List<zAia.PathAdjuster>, List<zAia.PathAdjuster>>(((VectorShape)a).UypO(0.0), flipLoop));
        // Only loops in which every pair has a higher segment are written back; the rest are
        // dropped.
        LVaf.gVah<List<zAia.PathAdjuster>, bool> isComplete = new LVaf.gVah<List<zAia.PathAdjuster>, bool>(
            loop => eVaz.mVap.AV7e<zAia.PathAdjuster>(loop, new LVaf.gVah<zAia.PathAdjuster, bool>(pair => pair.HigherSegmentExists)));
        ((VectorShape)a).cypF(eVaz.mVap.lVD1<List<zAia.PathAdjuster>>(eVaz.mVap.CVkx<List<zAia.PathAdjuster>>(list, isComplete)));
        ((VectorShape)a).Uyzg();
        ((VectorShape)a).Jyp9();

        return result;
    }

    public static IMqliteUnitOfWork? ryp1(object a, List<List<zAia.PathAdjuster>> b)
    {
        VectorShapeEdit vectorShape = new((IEnumerable<ModelObject>)(object)a);
        // vypT may change these two flags, so they are saved first and put back afterwards.
        bool wasP1xx = ((VectorShape)a).P1xx;
        bool wasCyzz = ((VectorShape)a).cyzz;
        // Taken before refitting so the new bounds can be mapped into the old sizing rectangle.
        NA5v.GA5f sizingRect = ((ModelObject)(object)a).SizingRect;
        global::Geometry.Rect newBounds = ((VectorShape)a).vypT(b, true, out List<List<zAia.PathAdjuster>> b2);
        ((VectorShape)a).P1xx = wasP1xx;
        ((VectorShape)a).cyzz = wasCyzz;
        using YVS5.dVSP _ = vectorShape.a1oB((ModelObject)(object)a, true);
        ((TextRectObject)a).AutoFitHeight = false;
        ((RichTextObject)a).AutoFitWidth = false;
        ((VectorShape)a).cypF(b2);
        // Combines the new bounds with the current rotation; EA81 then yields the two corner
        // points passed to syp3.
        FA45.EA4P transform = new FA45.EA4P(newBounds, ((ModelObject)(object)a).Rotation);
        FA45.EA4P.EA81(sizingRect, transform, out global::Quaratia.Geometry.Vector2D first, out global::Quaratia.Geometry.Vector2D second);
        ((VectorShape)a).syp3(first, second);
        ((VectorShape)a).iypi(true);

        return vectorShape;
    }

    internal class VectorShapeState : j1t3.u1tB<VectorShape>
    {
        private readonly Shape originalShape;

        internal readonly List<List<zAia.PathAdjuster>> originalLoops;

        private readonly i1hH.u1h9 textState;

        private readonly NMgO.IMgU? originalA1xd;

        /// <summary>
        /// OIPr runs before anything is read so the captured outline, loops and text match the
        /// current geometry.
        /// </summary>
        public VectorShapeState(VectorShape a)
            : base(a)
        {
            p1tt.OIPr();
            this.originalShape = p1tt.Shape;
            this.originalLoops = eVaz.mVap.lVD1<List<zAia.PathAdjuster>>(p1tt.UypO(0.0));
            this.textState = new i1hH.u1h9(p1tt);
            NMgO.IMgU a2 = p1tt.A1xd;
            NMgO.IMgU? copy;
            if (a2 is null)
            {
                copy = null;
            }
            else
            {
                // Stored as a copy so later changes to the live value cannot alter the saved
                // state.
                copy = a2.Copy();
            }
            this.originalA1xd = copy;
        }

        /// <summary>
        /// Shape is set before its loops so the loops are not overwritten by the shape change; Jyp9
        /// runs last to update from the restored data.
        /// </summary>
        public override void Apply()
        {
            p1tt.OIPr();
            p1tt.Shape = originalShape;
            p1tt.cypF(originalLoops);
            textState.Apply();
            p1tt.A1xd = originalA1xd;
            p1tt.Jyp9();
        }
    }
}
