using Quaratia.Platform;
using System.Collections.Generic;
using MelsaVanLib.Edits;
using YJv;
using Loop = System.Collections.Generic.List<CxA6.lxAZ>;

namespace Quaratia.DocumentModel.Objects;

public class VectorShapeEdit : Lhv.Hh2
{
    public VectorShapeEdit(IEnumerable<oJ2> a)
        : base(a, false)
    {
    }

    public VectorShapeEdit(oJ2 a)
        : this(new[] { a })
    {
    }

    public override OcY.acF GetState(oJ2 a)
    {
        return (new VectorShapeState((VectorShape)a));
    }

    public static VectorShapeEdit DoShapeChange(VectorShape a, Shape b, bool shouldScaleAndRotate = false)
    {
        return DoShapeChange(Wgh.zgc.WTqS(a), b, shouldScaleAndRotate);
    }

    public static VectorShapeEdit DoShapeChange(IEnumerable<VectorShape> a, Shape b, bool shouldScaleAndRotate = false)
    {
        List<VectorShape> shapes = Wgh.zgc.ITqD(a);
        VectorShapeEdit edit = new VectorShapeEdit(shapes);
        foreach (VectorShape vectorShapeItem in shapes)
        {
            // The state was built by the constructor above, so it holds the loops captured before
            // UpdateVectorShape changes the shape.
            VectorShapeState vectorShapeState = (VectorShapeState)edit.oldStates[vectorShapeItem];

            // Each shape gets the loops it had before the edit, not ones shared across the
            // selection.
            List<Loop> list = vectorShapeState.originalLoops;
            vectorShapeItem.UpdateVectorShape(b, list);
        }
        return edit;
    }

    public static VectorShapeEdit DoFlipEdit(VectorShape a, bool isHorizontal)
    {
        // A vertical flip mirrors y within the unit square; a horizontal one mirrors x.
        YgM.igb<global::Geometry.Vector2D, global::Geometry.Vector2D> flip = p => new global::Geometry.Vector2D(p.X, 1.0 - p.Y);
        if (isHorizontal)
        {
            flip = p => new global::Geometry.Vector2D(1.0 - p.X, p.Y);
        }
        // Created before any path change so each state captures the unflipped outline and text.
        VectorShapeEdit result = new VectorShapeEdit(a);
        List<Loop> list = Wgh.zgc.ITqD(Wgh.zgc.Select(a.MultipleControlPoints(0.0), loop => Wgh.zgc.ITqD(Wgh.zgc.Select(loop, x => x.PmDp(flip)))));
        // Only loops in which every pair has a higher segment are written back; the rest are
        // dropped.
        a.SetVectorPoints(Wgh.zgc.ITqD(Wgh.zgc.bTuF(list, loop => Wgh.zgc.All(loop, pair => pair.HigherSegmentExists))));
        a.Uyzg();
        a.RaisePointsEdited();

        return result;
    }

    public static VectorShapeEdit DoBezierPointsEdit(VectorShape a, List<Loop> b)
    {
        VectorShapeEdit vectorShape = new(a);
        // CalculateRectAndPercentagePoints may change these two flags, so they are saved first and put
        // back afterwards; CalculateSizingFlags recomputes them once the new points are set.
        bool wasP1xx = a.IsVerticalLine;
        bool wasCyzz = a.IsHorizontalLine;
        // Taken before refitting so the new bounds can be mapped into the old sizing rectangle.
        var sizingRect = a.SizingRect;
        var newBounds = a.CalculateRectAndPercentagePoints(b, true, out List<Loop> b2);
        a.IsVerticalLine = wasP1xx;
        a.IsHorizontalLine = wasCyzz;
        // The attached connectors are saved now and rerouted when the scope ends.
        using Disposables.DisposableAction _ = vectorShape.cvyZ(a, true);
        a.AutoFitHeight = false;
        a.AutoFitWidth = false;
        a.SetVectorPoints(b2);
        // Combines the new bounds with the current rotation; QWyL then yields the two corner
        // points passed to syp3.
        SxqS.SxqM transform = new SxqS.SxqM(newBounds, a.Rotation);
        SxqS.SxqM.QWyL(sizingRect, transform, out var first, out var second);
        a.syp3(first, second);
        a.CalculateSizingFlags(true);

        return vectorShape;
    }

    internal class VectorShapeState : TargetState<VectorShape>
    {
        private readonly Shape originalShape;

        internal readonly List<Loop> originalLoops;

        /// <summary>
        /// InvalidateArea runs before anything is read so the captured outline and loops match the current
        /// geometry.
        /// </summary>
        public VectorShapeState(VectorShape a)
            : base(a)
        {
            Target.InvalidateArea();
            this.originalShape = Target.Shape;
            this.originalLoops = Wgh.zgc.ITqD(Target.MultipleControlPoints(0.0));
        }

        /// <summary>
        /// Shape is set before its loops so the loops are not overwritten by the shape change;
        /// RaisePointsEdited runs last so listeners (the vector editor) update from the restored data.
        /// </summary>
        public override void Apply()
        {
            Target.InvalidateArea();
            Target.Shape = originalShape;
            Target.SetVectorPoints(originalLoops);
            Target.RaisePointsEdited();
        }
    }
}
