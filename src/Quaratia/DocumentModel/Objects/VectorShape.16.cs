using System;
using System.Collections.Generic;
using System.Linq;
using Quaratia.Constants;
using Quaratia.Platform;
using PointD = global::Geometry.Vector2D;

namespace Quaratia.DocumentModel.Objects
{
    // The SVG import's members, on build C's SVG elements (FxQy.CPathDataCommon and the kinds
    // below it, in src/sxQR/sxQR6.cs and the files next to it); moved out of VectorShape.9.cs,
    // where they were written on the readable import types (SetVectorProperty, SetText).
    public partial class VectorShape
    {
        /// <summary>
        /// Each element kind is tested separately, not with else-if, so an element matching
        /// several kinds runs every matching branch in order.
        /// </summary>
        public void FromVectorishElement(FxQy.CPathDataCommon element)
        {
            vxQD.Path path = element as vxQD.Path;
            if (path != null)
            {
                SetLocSizeAndControlPoints(path.Outlines, false);
            }

            kxQI.VxQ1 importedShape = element as kxQI.VxQ1;
            if (importedShape != null)
            {
                if (importedShape.TransformedGeometry.jmpn)
                {
                    this.Shape = GetOssShape(importedShape);
                    nxqb.IPointQuad frame = importedShape.TransformedGeometry.DmpU;
                    gxqi.Qxqy bounds = frame.RCh7();
                    // Stroke alignment widens the bounds. Centered adds half the stroke width and
                    // Outwards adds all of it; for example, a width of 4 adds 2 or 4. Any other
                    // alignment keeps the frame bounds.
                    if (importedShape.StrokeAlignment == StrokeAlignment.Centered)
                    {
                        bounds = frame.RCh7() + importedShape.StrokeWidth * 0.5;
                    }
                    else if (importedShape.StrokeAlignment == StrokeAlignment.Outwards)
                    {
                        bounds = frame.RCh7() + importedShape.StrokeWidth;
                    }
                    j0hZ(bounds, false);
                    SetRotation(frame.Rotation, frame.Rotation);
                    RxQK.XxQS roundedRect = importedShape as RxQK.XxQS;
                    double cornerRadius;
                    if (roundedRect != null)
                    {
                        // The radius is scaled by the ratio of the frame size to the element's
                        // own size on each axis.
                        cornerRadius = roundedRect.pmpr(frame.Width / importedShape.Geometry.Width, frame.Height / importedShape.Geometry.Height);
                    }
                    else
                    {
                        cornerRadius = 0d;
                    }
                    this.CornerRadius = cornerRadius;
                }
                else
                {
                    // A frame that is not a plain rotated box becomes a single vector curve.
                    SetLocSizeAndControlPoints(new List<List<CxA6.lxAZ>> { importedShape.tmXX(true).ToList() }, false);
                }
            }

            UxQp.AxQW text = element as UxQp.AxQW;
            if (text != null)
            {
                this.Shape = Platform.Shape.Rectangle;
                nxqb.IPointQuad textFrame = text.TransformedGeometry.Cmpo();
                PointD start = textFrame.wChI();
                // The frame's first edge gives both the text scale (its length) and the direction
                // (unitScale).
                PointD scale = textFrame.dCh9() - start;
                double magnification = scale.Length();
                PointD unitScale = scale / magnification;
                // Requires at least one span. The First() call further down also needs the first
                // span to yield at least one run.
                List<x2q.j27> firstLineRuns = text.YmXC[0].ImX2(magnification).ToList();
                // FitTextSpanToSize turns auto-fit on, so the Rect read below reflects the size
                // fitted to the first line.
                FitTextSpanToSize(firstLineRuns);
                gxqi.Qxqy textRect = Rect;
                List<x2q.j27> runs = text.YmXC.SelectMany(span => span.ImX2(magnification)).ToList();
                // The full text replaces the first-line text, with one paragraph per
                // newline-terminated run.
                this.AttributedString = new Y2a.I2u(SplitIntoParagraphs(runs));
                textRect = new gxqi.Qxqy(textRect.Location, Width, textRect.Height);
                SxqS.SxqM textBox = new SxqS.SxqM(textRect, unitScale.X, unitScale.Y);
                PointD across = textBox.dCh9() - textBox.wChI();
                PointD down = textBox.LChf() - textBox.wChI();
                PointD offset = PointD.Zero;
                // Centres the first line's font size vertically within the box height. For
                // example, a size of 12 in a height of 40 moves 0.5 * (1 - 0.3) = 0.35 of the box
                // height down from start.
                PointD anchor = start + down * (0.5 * (1d - firstLineRuns.First().Size / textRect.Height));
                // For an alignment other than these three, the offset stays empty.
                switch (text.PmX7)
                {
                    case AxStringAlignment.Near:
                        offset = anchor - across * (PaddingLeft / textRect.Width) - textBox.LChf();
                        break;
                    case AxStringAlignment.Center:
                        offset = anchor - textBox.Center;
                        break;
                    case AxStringAlignment.Far:
                        offset = anchor + across * (PaddingRight / textRect.Width) - textBox.QChL();
                        break;
                }
                r00O().SetProp(PName.HORIZONTAL_ALIGNMENT, text.PmX7);
                q0h3(textBox.Location + offset, false, true);
                SetRotation(textBox.Rotation, textBox.Rotation);
            }

            CxQN.cxQ3 line = element as CxQN.cxQ3;
            if (line != null)
            {
                line.GetTransformedPoints(out PointD lineStart, out PointD lineEnd);
                nxqb.IPointQuad lineBox;
                // The line counts as vertical when its end X values lie within 1 unit of each
                // other.
                if (MathUtil.AreClose(lineStart.X, lineEnd.X, 1d))
                {
                    this.Shape = Platform.Shape.VerticalLine;
                    gxqi.Qxqy lineBounds = exQj.dxQC.Nm6A(new PointD[] { lineStart, lineEnd });
                    lineBox = new SxqS.SxqM(lineBounds, 0d);
                }
                else
                {
                    this.Shape = Platform.Shape.HorizontalLine;
                    lineBox = SxqS.SxqM.MWyp(lineStart, lineEnd, 0d, 1, 0d, 0d, false);
                }
                j0hZ(lineBox.RCh7(), false);
                SetRotation(lineBox.Rotation, lineBox.Rotation);
            }
        }

        /// <summary>
        /// A run containing a newline closes the current paragraph and is included in it. Trailing
        /// runs form a last paragraph. Empty input yields no paragraphs.
        /// </summary>
        private static List<T2Q.M2A> SplitIntoParagraphs(List<x2q.j27> runs)
        {
            List<C9f.z9O> currentRuns = new List<C9f.z9O>();
            List<T2Q.M2A> paragraphs = new List<T2Q.M2A>();
            foreach (x2q.j27 run in runs)
            {
                currentRuns.Add(run);
                if (run.Text.Contains('\n'))
                {
                    paragraphs.Add(new T2Q.M2A(currentRuns));
                    currentRuns = new List<C9f.z9O>();
                }
            }
            if (currentRuns.Any())
            {
                paragraphs.Add(new T2Q.M2A(currentRuns));
            }
            return paragraphs;
        }

        /// <summary>
        /// Shapes that are neither a rounded rect nor an ellipse fall back to Vector.
        /// </summary>
        private static Platform.Shape GetOssShape(object shape)
        {
            if (shape is RxQK.XxQS)
            {
                return Platform.Shape.Rectangle;
            }
            if (shape is UxQl.uxQr)
            {
                return Platform.Shape.Ellipse;
            }
            return Platform.Shape.Vector;
        }
    }
}
