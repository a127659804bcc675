/*
 * Yields a sizing rectangle for each line end of a vector shape. Normal end points are built first
 * and large ones after, flagged with false and true respectively.
 */
using System.Collections.Generic;

using Quaratia.Math2D;

namespace Quaratia.DocumentModel.Objects
{
    public partial class VectorShape : TextRectObject
    {
        private static IEnumerable<SizingRect2D> LineEndBounds(LineEndShape shape, List<Point2D> endPoints, List<Point2D> endPointsLarge)
        {
            // If either check fails, the sequence is empty.
            if (!ShapeCapabilities.LineEnds(shape.Capabilities) || !shape.LineEnds.HasValue())
            {
                yield break;
            }

            // Output follows list order, so two normal ends and one large end give three
            // rectangles, and only the last is built with true.
            foreach (var endPoint in endPoints)
            {
                yield return LineEndGeometry.Build(shape.EndPointPath(endPoint), shape.BorderWidth, false);
            }
            foreach (var endPointLarge in endPointsLarge)
            {
                yield return LineEndGeometry.Build(shape.EndPointPath(endPointLarge), shape.BorderWidth, true);
            }
        }
    }
}
