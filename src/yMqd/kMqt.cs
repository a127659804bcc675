using System.Collections.Generic;
using System.Linq;

namespace yMqd
{
    /// <summary>
    /// A clip path or mask read from the SVG defs, with the elements it holds. Shapes that use it
    /// read their stroke alignment from those elements.
    /// </summary>
    public class kMqt
    {
        public List<SvgElements.SvgElement> VMqe;

        /// <summary>
        /// Replaces any earlier list.
        /// </summary>
        public void EMqm(List<SvgElements.SvgElement> elements)
        {
            VMqe = elements;
        }

        /// <summary>
        /// An inner marker (a white shape with the same path as the stroked shape) wins over an
        /// outer one (a white shape whose bounds contain the outer bounds, plus a black shape with
        /// the same path). If neither is present, the stroke is centered.
        /// </summary>
        public Quaratia.Platform.StrokeAlignment cMqo(string data, global::Geometry.Rect outerBounds)
        {
            KABK.fABu white = KABK.fABu.OABP(0xFFFFFFFFu);
            if (VMqe.Any(element => element.Data == data && HasSolidFill(element, white)))
            {
                return Quaratia.Platform.StrokeAlignment.Inwards;
            }
            if (VMqe.Any(element => element.Bounds.Contains(outerBounds) && HasSolidFill(element, white))
                && VMqe.Any(element => element.Data == data && HasSolidFill(element, KABK.fABu.Black)))
            {
                return Quaratia.Platform.StrokeAlignment.Outwards;
            }
            return Quaratia.Platform.StrokeAlignment.Centered;
        }

        private static bool HasSolidFill(SvgElements.SvgElement element, KABK.fABu color)
        {
            // Only solid fills count; shapes with any other fill, or none, never match.
            var fill = (element as SvgShapes.SvgShape)?.Fill as gMMd.fMMt;
            return fill != null && fill.HMMm == color;
        }
    }
}
