/*
 * Adds geometry and label layout to connectors. cylQ places a curve's middle control point beside
 * the midpoint of the start and end points, choosing the side from where the attached objects'
 * centres lie. The label is laid out at a fixed size, then ayl7 moves it so its centre sits on
 * cylD's midpoint. cylD uses a rounded midpoint, MiddlePoint, or a walk to half the total segment
 * length, depending on the connector type. Other members detach ends, report the bounds, and map
 * node names to compass connector points.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Quaratia.Constants;
using Quaratia.Core;
using Quaratia.Data;
using Quaratia.Platform;
using Quaratia.Platform.Controls;
using Quaratia.Platform.Drawing;
using Quaratia.Platform.RichTextServices;
using Quaratia.Utility;
using Size = global::Quaratia.SizeD;
using Point = global::Geometry.Vector2D;
using RectangleD = gxqi.Qxqy;
using SizingRect = nxqb.IPointQuad;
using PathCurve = lxqe.mxqK;
using Line = Oxq5.Axqg;
using LineSegment = NxqP.txql;
using ShapeVarBlocker = global::Strokes.StrokePen;

namespace Quaratia.DocumentModel.Objects
{
    public partial class Connector : RichTextObject
    {
        /// <summary>
        /// For connected connectors.
        /// </summary>
        public static Point cylQ(Point startPoint, Point endPoint, object startObj, object endObj)
        {
            double range1, range2, range;

            var deltaV = endPoint - startPoint;
            var preferRight = endPoint.X > startPoint.X;

            // With no attached objects the side comes only from whether the end lies to the right
            // of the start.
            if (endObj != null || startObj != null)
            {
                range1 = 0;
                range2 = 0;

                if (endObj != null)
                {
                    var endObjRect = ((DiagramObject)endObj).Rect;
                    // Subtraction binds tighter than ^ in C#, so ^ takes the vector from endPoint
                    // to the object's centre and deltaV; the sign of the summed results picks the
                    // side.
                    range2 = endObjRect.Center - endPoint ^ deltaV;
                }

                if (startObj != null)
                {
                    var startObjRect = ((DiagramObject)startObj).Rect;
                    range1 = startObjRect.Center - startPoint ^ deltaV;
                }

                range = range1 + range2;
                // When the two results cancel to within 1e-05, the side chosen from the X
                // comparison is kept.
                if (!global::MathUtilities.MathExtensions.IsZero(range, 1e-05))
                    preferRight = range > 0;
            }

            // The offset is one tenth of deltaV's perpendicular, so the control point moves
            // further out as the connector gets longer.
            var offset = deltaV.Perpendicular(preferRight) * 0.1;
            return (endPoint + startPoint) * 0.5 + offset;
        }

        /// <summary>The connector tool's preview middle point for a simple curve: the same point as cylQ.</summary>
        public static Point AutoreflowSimpleCurveMiddlePoint(Point startPoint, Point endPoint, object startObj, object endObj)
        {
            return cylQ(startPoint, endPoint, startObj, endObj);
        }

        public bool Initialized
        {
            get { return eyaD; }
            protected set
            {
                eyaD = value;
            }
        }
        
        /// <summary>
        /// Detaches the start end and also clears its direct connection name.
        /// </summary>
        public void qylv()
        {
            StartObj = null;
            directStartConnName = Guid.Empty;
        }

        /// <summary>
        /// Detaches the end the same way qylv detaches the start.
        /// </summary>
        public void Vyln()
        {
            EndObj = null;
            directEndConnName = Guid.Empty;
        }

        public override void SetLocationFromOffsetAdaptive(Point offset, bool isSizing = false)
        {
            // Moves by setting the location to Location plus offset. The isSizing argument is not
            // used.
            q0h3(Location + offset, true, true);
        }
        
        public override void MoveAdaptive(Point offset, IEnumerable<YJv.oJ2> coll, bool editAllAdaptive = false)
        {
            // The editAllAdaptive argument is not passed on to Move.
            Move(offset, coll, true, false);
        }

        /// <summary>
        /// Sets jyaC and returns a disposable that calls ResetFlag when disposed, so the flag stays
        /// set only for a using block.
        /// </summary>
        private IDisposable Ayl0()
        {
            jyaC = true;
            return new Quaratia.Utils.DisposableAction(ResetFlag, null);
        }

        public override RectangleD Rect
        {
            get
            {
                var x = StartPoint;
                // The size is not normalised. A start of (10,10) and an end of (0,0) give a size
                // of (-10,-10), while RectForArrowRendering gives (0,0,10,10).
                var size = EndPoint - StartPoint;

                return new RectangleD(x, size.ToSize());
            }
        }

        public override gxqi.Qxqy RectForArrowRendering
        {
            get
            {
                var pt0 = StartPoint;
                var pt1 = EndPoint;
                return new gxqi.Qxqy(Math.Min(pt0.X, pt1.X), Math.Min(pt0.Y, pt1.Y), Math.Abs(pt1.X - pt0.X), Math.Abs(pt1.Y - pt0.Y));
            }
        }

        public override Point FootnoteLocation => Location;

        public override string TypeName => "Complex connector";

        public override Capabilities Capabilities => (Capabilities.FontBasics
                                                   | Capabilities.AllHorizontalAlign
                                                   | Capabilities.BorderFill
                                                   | Capabilities.BorderWidth
                                                   | Capabilities.StyleName
                                                   | Capabilities.LinePattern
                                                   | Capabilities.LineEnds
                                                   | Capabilities.BorderFillWithAlpha
                                                   | Capabilities.PaddingAll
                                                   | Capabilities.Visible);

        public override bool CanAnnotate => false;

        private void Wylu(Ix7j.jx7C renderTarget, RectangleD reflowRect)
        {
            // The enclosing rectangles are combined and passed with reflowRect to the render
            // target.
            var rlms = exQj.dxQC.em6p(EnclosingRectsInternal(true, true, true, true, true));

            renderTarget.YCxZ((SizingRect)reflowRect, (SizingRect)rlms);
        }

        public override void UpdateForPreview()
        {
            // The cache is invalidated before the base update so the preview does not draw stale
            // text.
            RichTextPanel.InvalidateCache();
            base.UpdateForPreview();
        }

        public override bool ForceUpdate => true;

        /// <summary>Auto-fit lays the label out again, as for text rectangles.</summary>
        public override void FitObjectBounds(bool fit = true)
        {
            UpdateRect(true);
        }

        public override void UpdateRect(bool makeBig = true)
        {
            // The text is laid out at a fixed 100 by 20 before ayl7 positions it.
            RichTextPanel.Layout(new Size(100, 20));
            ayl7();
        }

        public override RichTextPanel RichTextPanel
        {
            get { return richTextPanel; }
            protected set { richTextPanel = value; }
        }
        
        private void aylk()
        {
            RichTextPanel.InvalidateCache();

            UpdateRect();
        }

        private void ayl7()
        {
            // This is the label's top-left relative to Location that centres it on cylD. With cylD
            // at (60,40), Location at (10,10) and a size of (40,20), the result is (30,20).
            RichTextPanel.Layout(cylD() - Location - RichTextPanel.Size / 2);
        }

        /// <returns>Point</returns>
        protected Point cylD()
        {
            if (ConnType.Line())
            {
                var point = (StartPoint + EndPoint)/2;
                // Halves are rounded away from zero, so (3,0) to (0,0) gives (2,0).
                return point.Round(0, MidpointRounding.AwayFromZero);
            }

            if (ConnType.p1Rb())
                return MiddlePoint;

            if (!Segments.Any())
                return new Point(0, 0);

            // For segment lengths of 30 and 50 the target is 40. The first segment ends at 30, so
            // the walk stops in the second segment, 10 units past its FromPoint along its
            // direction.
            var targetLength = Segments.Sum(seg => seg.Length) / 2;

            var lengthSoFar = 0.0;
            // This default covers a zero total length: the first segment matches at once and the
            // offset is 0.
            var midSegment = Segments.First();
            foreach (var seg in Segments)
            {
                if (lengthSoFar + seg.Length >= targetLength)
                {
                    midSegment = seg;
                    break;
                }
                lengthSoFar += seg.Length;
            }

            return (Point)midSegment.FromPoint + Point.DirectionVectors[midSegment.Direction.g1R0()] * (targetLength - lengthSoFar);
        }

        private Guid GylC(string nodeName)
        {
            // Four names are mapped. Any other name, like "CONNECTOR_PT_GUID", gives South.
            switch (nodeName)
            {
                case "A_CONNECTOR_PT_ID":
                    {
                        return ConnectorPoint.North;
                    }

                case "B_CONNECTOR_PT_ID":
                    {
                        return ConnectorPoint.West;
                    }

                case "B_CONNECTOR_PT_GUID":
                    {
                        return ConnectorPoint.East;
                    }

                case "CONNECTOR_PT_GUID":
                    {
                        return ConnectorPoint.South;
                    }

                default:
                    {
                        return ConnectorPoint.South;
                    }
            }
        }
    }
}
