/*
 * Computes, in coordinates scaled to the shape's rectangle so that each axis runs from 0 to 1, an
 * outline whose corner at (1,0) is cut by a diagonal and whose corner at (0,1) is cut into two
 * steps, plus three interior lines. Init calls base.Init first. It then fills bMrP and IMr5 from
 * Outline, and fills NMr4 only when aFcB() is true, always with mMrC as the offset. Last, it
 * builds qMr8 and converts it into wAzG.
 */
using System.Collections.Generic;
using System.Linq;
using NA5v;
using dAPE = global::Quaratia.Geometry.Vector2D;
using zAia;

namespace DocumentGeneration.Shapes
{
    class BeveledRectangleShapeGenerator : IMrk.zMra
    {
        /// <summary>
        /// Static slot read by HasNoInstance and GetInstance; neither method creates or assigns an
        /// instance.
        /// </summary>
        internal static BeveledRectangleShapeGenerator instance;

        protected override void Init(SVST.kVS9<gAg0.QAge> s, Quaratia.Platform.Shape _shape, global::Geometry.Rect wsCond, double offset, Quaratia.Platform.BoxModel total, double pixelSize, bool selected, NMgO.IMgU settings)
        {
            base.Init(s, _shape, wsCond, offset, total, pixelSize, selected, settings);

            bMrP = Outline(GMrR, mMrC);
            IMr5 = Outline(BAz1(), mMrC);
            
            if (aFcB())
                NMr4 = PathAdjuster.NAip(Outline(XMr6, mMrC));

            qMr8 = GetIntersectionLineWithShape(yAzV(), BorderWidth, sAzW, mMrC);

            // qMr8 must be assigned first: wAzG holds one GetEX result per intersection line, in
            // the same order.
            wAzG = qMr8.Select(GetEX).ToList();
        }


        /// <summary>
        /// Offsets become fractions of the width and height, so a zero width or height gives
        /// infinite or NaN coordinates rather than an exception. Example for a 100 × 50 rectangle
        /// with worldOffset 5: offsetXDouble is 0.05 and offsetYDouble is 0.1, giving (1,1),
        /// (1,0.4), (0.8,0), (0,0), (0,0.8), (0.05,0.8), (0.05,0.9), (0.1,0.9), (0.1,1).
        /// </summary>
        internal static List<PathAdjuster> Outline(GA5f rect, double worldOffset)
        {
            var offsetXDouble = worldOffset / rect.Width;
            var offsetYDouble = worldOffset / rect.Height;

            var offsetX = offsetXDouble * 2;
            var offsetY = offsetYDouble * 2;

            var inverseY = 1 - offsetYDouble;
            var inverseOffsetY = 1 - offsetY;

            // The diagonal runs from (1, 4 × offset / height) to (1 − 4 × offset / width, 0); only
            // the first result of VApw is returned.
            return CA2X.YA2W.VApw(new List<dAPE>() {    new dAPE(1, 1),
                                                        new dAPE(1, offsetY * 2),
                                                        new dAPE(1 - offsetX * 2, 0),
                                                        new dAPE(0, 0),
                                                        new dAPE(0, inverseOffsetY),
                                                        new dAPE(offsetXDouble, inverseOffsetY),
                                                        new dAPE(offsetXDouble, inverseY),
                                                        new dAPE(offsetX, inverseY),
                                                        new dAPE(offsetX, 1) }).First();


        }

        internal static IEnumerable<List<PathAdjuster>> GetIntersectionLineWithShape(GA5f rect, double borderWidth, Quaratia.Platform.BoxModel boxModel, double worldOffset)
        {
            double offsetX = worldOffset / rect.Width;
            double offsetX2 = 2d * offsetX;
            double inverseX = 1d - offsetX;
            double inverseX2 = 1d - offsetX2;
            double offsetY = worldOffset / rect.Height;
            double offsetY2 = 2d * offsetY;
            double inverseY = 1d - offsetY;
            double inverseY2 = 1d - offsetY2;

            double strokeX, strokeY, halfStrokeX, halfStrokeY;
            // Stroke insets apply only when y1RF(boxModel) is true; otherwise every line sits
            // exactly on the offset fractions.
            if (global::Quaratia.Platform.PlatformEnumExtensions.y1RF(boxModel))
            {
                strokeX = borderWidth / rect.Width;
                strokeY = borderWidth / rect.Height;
                halfStrokeX = strokeX * 0.5;
                halfStrokeY = strokeY * 0.5;
            }
            else
            {
                strokeX = 0d;
                strokeY = 0d;
                halfStrokeX = 0d;
                halfStrokeY = 0d;
            }

            // Example with 100 × 50, worldOffset 5 and no stroke: bottomEnd is (0.1,0.9), bevelEnd
            // is (0.95,0.3) and bevelStart is (0.9,0.3), so the first line runs (0.9,0.3) →
            // (0.95,0.3) → (0.95,0.9) → (0.1,0.9).
            var bottomEnd = new dAPE(offsetX2 + strokeX, inverseY - halfStrokeY);
            var bevelEnd = new dAPE(inverseX - halfStrokeX, offsetY2 + offsetY + strokeY);
            var bevelStart = new dAPE(inverseX2 - halfStrokeX, bevelEnd.Y - halfStrokeY);
            var lines = new List<List<PathAdjuster>>
            {
                CA2X.YA2W.WApt(new List<dAPE> { bevelStart, bevelEnd, new dAPE(bevelEnd.X, bottomEnd.Y), bottomEnd }).ToList()
            };

            var innerBottom = new dAPE(offsetX + strokeX, inverseY2 - halfStrokeY);
            var innerCorner = new dAPE(inverseX2 - halfStrokeX, offsetY2 + halfStrokeY);
            var innerStep = new dAPE(innerCorner.X - offsetX2, innerCorner.Y);
            var innerTop = new dAPE(innerStep.X, strokeY);
            // In the same example this line runs (0.8,0) → (0.8,0.2) → (0.9,0.2) → (0.9,0.8) →
            // (0.05,0.8).
            lines.Add(CA2X.YA2W.WApt(new List<dAPE> { innerTop, innerStep, innerCorner, new dAPE(innerCorner.X, innerBottom.Y), innerBottom }).ToList());

            double edgeX = 1d - strokeX;
            double lineX = inverseX - halfStrokeX;
            // Without stroke, lineY is 4 × worldOffset / Height, the height where Outline's right
            // edge meets the diagonal; the example gives (1,0.4) → (0.95,0.4).
            double lineY = bevelStart.Y + offsetY;
            lines.Add(CA2X.YA2W.WApt(new List<dAPE> { new dAPE(edgeX, lineY), new dAPE(lineX, lineY) }).ToList());

            return lines;
        }

        public BeveledRectangleShapeGenerator()
        {
            dLvA.DLvO.MTTr();
        }

        /// <summary>
        /// Init uses this to fill wAzG, one call per line in qMr8.
        /// </summary>
        private List<AAfl.ShapePath.PathSegment> GetEX(List<PathAdjuster> path)
        {
            return CA2X.YA2W.cA22(wAzQ, path);
        }

        internal static bool HasNoInstance()
        {
            return instance == null;
        }

        internal static BeveledRectangleShapeGenerator GetInstance()
        {
            return instance;
        }
    }
}
