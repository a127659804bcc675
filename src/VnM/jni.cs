using System.Collections.Generic;

namespace VnM
{
    /// <summary>
    /// Stack panel of plain build C controls (GnV.JnP), so any control can be mixed in one stack;
    /// both constructors forward unchanged to the generic stack panel Jne.WnS.
    /// </summary>
    public class jni : Jne.WnS<GnV.JnP>
    {
        public jni(bool vertical = true, double spacing = 0.0, bool stretch = true, params GnV.JnP[] controls) : base(vertical, spacing, stretch, controls)
        {
        }

        /// <summary>
        /// Takes a sequence instead of a params array; a null sequence adds nothing.
        /// </summary>
        public jni(bool vertical = true, double spacing = 0.0, bool stretch = true, IEnumerable<GnV.JnP> controls = null) : base(vertical, spacing, stretch, controls)
        {
        }
    }
}
