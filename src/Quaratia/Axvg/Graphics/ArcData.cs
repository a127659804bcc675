/*
 * Arc path segment: center, radius, direction flag, rotation, and start and end angles.
 */
namespace Quaratia.Axvg.Graphics
{
    public class ArcData : PathData
    {

        public Point Center { get; set; }

        public double Radius { get; set; }

        public bool Clockwise { get; set; }

        public double Rotation { get; set; }

        public double StartAngle { get; set; }

        public double EndAngle { get; set; }
    }
}
