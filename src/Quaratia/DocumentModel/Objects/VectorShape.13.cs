using System;
using System.Collections.Generic;
using System.Linq;
using Quaratia.Platform;

namespace Quaratia.DocumentModel.Objects
{
    // The members of the readable vector shape halves (VectorShape.2.cs, .3.cs, .5.cs) that wait on
    // pieces no build of the tree holds: the shape painter's members on jxqo.yxqY (dWvW, iCh4,
    // YA2S, vWsv, VApP, YAzB), the render flag RenderContext.rycA, the pruning predicates keu/kev/kew
    // and zIPU, the ray tests of LxAn.xxAf (HsccH70, UJwLH70, KaJGH70, AGuZH70),
    // and build A's compound-box types (FA45.EA4P, CAed.aAet) with the lost
    // predicates kfc/kfd/kfe and the merge gypW; from VectorShape.cs, lxAZ.IsUniformBorder and the
    // paint hook OnPaintContainer, which the C base lacks (C paints through Render). Kept apart so
    // the rest of the class can compile. Only RenderInvisible is left here; the members that wait
    // on those pieces are in VectorShape.15.cs.
    public partial class VectorShape
    {
        public override void RenderInvisible(global::Quaratia.TypeDictionaryAutogen.Wrappers.RenderContext args)
        {
            if (args.MaskHiddenObjects)
            {
                nxqb.IPointQuad rect = SizingRect;
                Ix7j.jx7C graphics = args.U0uJ();
                kxuF.SxuJ.fW4G(graphics, out double scale, out double outset);
                if (Shape != Quaratia.Platform.Shape.Vector)
                {
                    // The outset-grown sizing rect is cached so Hypm returns it during this draw.
                    // It is cleared afterwards so later calls compute it again.
                    _CachedInternalSizingRect = Hypm(outset);
                    double augmentedBorderWidth = BorderWidth + outset;
                    nxAg.NxAU color = J0s1.Color;
                    // Opacity is taken from the mask colour's alpha and applied as a layer. The
                    // brush itself is drawn fully opaque so overlapping parts do not add up alpha.
                    double opacity = color.cmok();
                    color = J0s1.Color;
                    bxAi.MxAy brush = new bxAi.MxAy(color.WithAlpha(255));
                    using (exQj.dxQC.km68(graphics, default(global::Geometry.Vector2D), opacity, double.NaN))
                    {
                        jxqo.yxqY geometry = jxqo.yxqY.dWvW(this.e00q(), this.Shape, this._CachedInternalSizingRect.RCh7(), augmentedBorderWidth, this.BoxModel, this.SmartInfo, scale, true);
                        geometry.iCh4();
                        bool hasFirstPaths = geometry.lWsr.Any();
                        bool hasSecondPaths = geometry.gWsp.Any();
                        using (TextRectObject.PushRotation(graphics, rect.Center, rect.Rotation))
                        {
                            var outline = new rxAc.PathData(null, this.BoxModel);
                            outline.AddItems(geometry.YAzB, true);
                            graphics.gCy3(brush, outline);
                            // Closed runs are filled as closed paths, open runs as open ones, each
                            // at the augmented border width.
                            if (hasFirstPaths)
                            {
                                graphics.tCyO(brush, geometry.lWsr.Select(items => rxAc.PathData.FromItems(augmentedBorderWidth, true, items)).ToList());
                            }

                            if (hasSecondPaths)
                            {
                                graphics.tCyO(brush, geometry.gWsp.Select(items => rxAc.PathData.FromItems(augmentedBorderWidth, false, items)).ToList());
                            }
                        }
                    }
                    _CachedInternalSizingRect = null;
                }
                else
                {
                    // Vector shapes are drawn relative to their location, so the rotation centre
                    // is offset by that location.
                    using (exQj.dxQC.km68(graphics, rect.Location, double.NaN, double.NaN))
                    {
                        Mypd(0.0, outset, -1, 0);
                        using (TextRectObject.PushRotation(graphics, rect.Center - rect.Location, rect.Rotation))
                        {
                            List<rxAc.PathData> fills = vectorData.BW4I();
                            if (fills.Any())
                            {
                                graphics.tCyO(J0s1, fills);
                            }

                            List<rxAc.PathData> list = rxAc.PathData.FromCurves(vectorData.cW4f, BorderWidth + outset, BoxModel);
                            if (list.Any())
                            {
                                graphics.hCyh(new global::Strokes.StrokePen(J0s1, BorderWidth), list);
                            }
                        }
                    }
                }
            }
        }
    }
}
