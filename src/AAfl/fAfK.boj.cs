/*
 * Lazily aligns a polyline pair by pair with AlignLine. Each aligned end becomes the from point of
 * the next step, and consecutive duplicate input points are skipped. An even width turns
 * (0,0),(0,0),(5,0) into (0,0),(5,0).
 */
using System.Collections.Generic;
using PointD = global::Quaratia.Geometry.Vector2D;

namespace AAfl
{
    public partial class ShapePath
    {
        private static IEnumerable<PointD> EnumerateAlignedPoints(PointD[] points, double borderWidth)
        {
            PointD from = points[0];
            for (int i = 1; i < points.Length; i++)
            {
                PointD to = points[i];
                if (points[i - 1] == to)
                {
                    continue;
                }
                AlignLine(from, to, borderWidth, out PointD start, out PointD end);
                yield return start;
                from = end;
            }
            yield return from;
        }
    }
}
