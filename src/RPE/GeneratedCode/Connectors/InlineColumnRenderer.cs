/*
 * Draws a group of diagram renders into one padded bitmap. The first render sets the padding
 * units, box model and scale for the whole column. The joint bounds of all renders, widened by
 * half the padding, decide the image size. Each render's KLZy is then called with one shared
 * RenderContext while the bitmap's transform is moved to that render's spot. The finished bitmap
 * goes to TAkr.GAkc.
 */
using System.Collections.Generic;
using System.Linq;
using System.Drawing.Drawing2D;
using System.Drawing;
using Qy7;
using EgS;
using yOb;
using eI6b;
using EAkj;
using eAZd;
using RAkg;
using KABK;

namespace RPE.GeneratedCode.Connectors
{
    public class InlineColumnRenderer
    {
        /// <summary>
        /// Pairs each input with its FI6j object and measures their joint bounds, then sizes and
        /// fills a bitmap and has every render paint into it. tmpBmp is used only to measure the
        /// bounds at the right scale.
        /// </summary>
        public static xAkT RenderColumn(IEnumerable<Uyl<ogZ, nOj>> renderPairs, bool keepOriginal)
        {
keepOriginal = true;
            // Each pair is kept together with the FI6j that f1D yields from its Vy4, so later
            // steps can reach both.
            IEnumerable<ad<Uyl<ogZ, nOj>,FI6j>> AdaptInlineRenders = eVaz.mVap.Select(renderPairs, (renderPair)=>new ad<Uyl<ogZ, nOj>,FI6j>(renderPair,renderPair.Vy4.f1D<FI6j>()));
            // Rebuilds the pairs with the FI6j first and the original Oy8 second; every later step
            // uses this sequence.
            var sourceRendersInline = eVaz.mVap.Select(AdaptInlineRenders, adapted=>new Uyl<FI6j,nOj>(adapted.dObj,adapted.renderPair.Oy8));
            // Only the first render supplies measurement units, box model and scale for the
            // column.
            var columnRender = eVaz.mVap.First<Uyl<FI6j,nOj>>(sourceRendersInline).Vy4.OI4z();
            // Padding is 0.14 by 0.14 in inches, passed together with the render's measurement
            // units.
            var padding =
                global::Quaratia.Platform.PlatformEnumExtensions.q1Ro(Quaratia.Platform.DiagramUnits.Inches,
                    columnRender.rFrX().MeasurementUnits, new global::Geometry.Size2D(.14,.14));
            var columnBounds = GetColumnBounds(sourceRendersInline);
            // Half the padding is added; a padding of 0.14 adds 0.07.
            columnBounds = InflateBounds(columnBounds, padding);
            xAkU.PAk1 tmpBmp =
                B12G.C123.D1px()
                    .wFN6(Quaratia.Platform.RichTextServices.LineHeightOptions.Browser);
            // tmpBmp gets the same scale that bmp gets later, so WAZz measures the bounds as they
            // will be drawn.
            ApplyScale(tmpBmp,columnRender);
            var inflatedBounds = PAZt.WAZz(columnBounds,tmpBmp);
            // One extra unit is added when u1RL accepts the render's box model.
            if (global::Quaratia.Platform.PlatformEnumExtensions.u1RL(columnRender.rFrX().BoxModel)) {
                inflatedBounds.Size +=1;
            }

            // Keeps the image at least one unit each way and rounds up, so 0.6 by 12.3 becomes 1
            // by 13.
            var columnImageSize = inflatedBounds.Size.Max(global::Geometry.Size2D.One).Ceiling();
            var bmp = TAkr.fAkN(B12G.C123.D1px(), Quaratia.Platform.RichTextServices.LineHeightOptions.Browser, columnImageSize, true);

            // The brush is disposed when this block ends, after the fill and the outline.
            using (var gr = new oABs.ColorBrush(fABu.jAt1()))
            {
                var translateToColumn = new AxShape.AxLinePen(gr);
                bmp.aFg7(gr,0,0, columnImageSize.Width, columnImageSize.Height);
                bmp.tFgK(translateToColumn,0,0,columnImageSize.Width, columnImageSize.Width);
                translateToColumn.QAnx();
            }



            // The fill above runs before this scale is set, in the bitmap's own pixel size.
            ApplyScale(bmp, columnRender);

            var colimageForRender = keepOriginal? bmp : VMcZ.XMcX.zMcS(bmp, ((oyUQ.gyUo)columnRender.FORD()).nyOu(), true);
            cyNs.RenderContext rp = new cyNs.RenderContext(colimageForRender, false, false, null);

            // Moves the origin back by the column's corner, so diagram positions land inside the
            // image.
            bmp.jFgP(-columnBounds.X, -columnBounds.Y);

            foreach(var item in sourceRendersInline)
            {
                var orig_translate = null as xAkA.tAkO;
                var renderObj = item.Vy4.wI8j() as FI6j;
                if(renderObj is not null)
                {
                    // Saving here lets each item start again from the column shift, not from the
                    // previous item's moves.
                    orig_translate = bmp.Save();
                    var offsetFromColumn = renderObj.LocationInDiagram - columnBounds.Location;
                    // Undoes the shift made before the loop, then moves by the offset from the
                    // column corner plus half the padding height; a corner at 100,40 and an object
                    // at 130,60 give 30,20.
                    bmp.jFgP(columnBounds.X, columnBounds.Y);
                    bmp.jFgP(offsetFromColumn.X, offsetFromColumn.Y + padding.Height/2);


                }
                // An item whose wI8j is not an FI6j still renders, but only with the column shift.
                item.Vy4.KLZy(rp);
                if(orig_translate is not null)
                {
                    bmp.XFg0(orig_translate);
                }

            }

            // tmpBmp was needed only to measure the bounds.
            tmpBmp.Dispose();

            return TAkr.GAkc(B12G.C123.D1px(), bmp);
        }
    
        /// <summary>
        /// Both scale arguments come from one gIR3 value, so the scaling is uniform. An argument of
        /// another type throws InvalidCastException at the cast.
        /// </summary>
        private static void ApplyScale(object image, object render)
        {
((xAkU.PAk1)image).DFg6(((SIDp.xID2)render).gIR3(), ((SIDp.xID2)render).gIR3());
        }

        private static global::Geometry.Rect InflateBounds(global::Geometry.Rect bounds, global::Geometry.Size2D padding)
        {
return bounds+padding/2;
        }

        /// <summary>
        /// Combines the BoundingRect of every render through PAZt.BAZD; both the column's origin
        /// and its size come from this.
        /// </summary>
        private static global::Geometry.Rect GetColumnBounds(IEnumerable<Uyl<FI6j, nOj>> renders)
        {
return PAZt.BAZD(eVaz.mVap.Select(renders, (pair)=>pair.Vy4.BoundingRect),true);
        }

    }
}
