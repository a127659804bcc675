using Quaratia.Platform;

namespace vUEa
{
    /// <summary>
    /// Host of one plain build A control (XOFN.YOFg), placed in it by alignment and padding; the
    /// constructor passes everything to the generic host dUED.iUEk. Build C's twin is
    /// Tto.JnPProvider.
    /// </summary>
    public class oUEl : dUED.iUEk<XOFN.YOFg>
    {
        public oUEl(LayoutAlignment horizontalAlignment = LayoutAlignment.Fill, LayoutAlignment verticalAlignment = LayoutAlignment.Fill, BAW8.BoundingBox padding = default)
            : base(horizontalAlignment, verticalAlignment, padding)
        {
        }
    }
}
