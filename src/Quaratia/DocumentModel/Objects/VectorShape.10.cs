using System.Collections.Generic;
using System.Linq;

using Quaratia.Math2D;

namespace Quaratia.DocumentModel.Objects
{
    public partial class VectorShape : TextRectObject
    {
        /// <summary>
        /// Yields the bounds of every normal line end first, then every large one, so callers see
        /// the normal entries before the large ones.
        /// </summary>
        private static IEnumerable<SizingRect2D> LineEndBounds(LineEndShape shape, List<Point2D> endPoints, List<Point2D> endPointsLarge)
        {
            // Shapes that cannot have line ends, or have none set, produce an empty sequence and
            // the end point lists are not read.
            if (!ShapeCapabilities.LineEnds(shape.Capabilities) || !shape.LineEnds.HasValue())
            {
                yield break;
            }

            foreach (var endPoint in endPoints)
            {
                yield return LineEndGeometry.Build(shape.EndPointPath(endPoint), shape.BorderWidth, false);
            }
            foreach (var endPointLarge in endPointsLarge)
            {
                yield return LineEndGeometry.Build(shape.EndPointPath(endPointLarge), shape.BorderWidth, true);
            }
        }

        /// <summary>
        /// Whether two sets of control-point loops hold the same points in the same order; two
        /// missing sets count as the same.
        /// </summary>
        public static bool SameControlPoints<T>(List<List<T>> a, List<List<T>> b)
        {
            if (a == null || b == null)
            {
                return a == b;
            }
            if (a.Count != b.Count)
            {
                return false;
            }
            for (int i = 0; i < a.Count; i++)
            {
                if (a[i] == null || b[i] == null ? a[i] != b[i] : !a[i].SequenceEqual(b[i]))
                {
                    return false;
                }
            }
            return true;
        }
    }
}
