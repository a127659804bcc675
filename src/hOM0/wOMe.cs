using System.Collections.Generic;

namespace hOM0
{
    /// <summary>
    /// Stack panel of plain build A controls (XOFN.YOFg), so any control can be mixed in one stack;
    /// both constructors forward unchanged to the generic stack panel uOMZ.jOMW. Build C's twin is
    /// VnM.jni.
    /// </summary>
    public class wOMe : uOMZ.jOMW<XOFN.YOFg>
    {
        public wOMe(bool vertical = true, double spacing = 0.0, bool stretch = true, params XOFN.YOFg[] controls) : base(vertical, spacing, stretch, controls)
        {
        }

        /// <summary>
        /// Takes a sequence instead of a params array; a null sequence adds nothing.
        /// </summary>
        public wOMe(bool vertical = true, double spacing = 0.0, bool stretch = true, IEnumerable<XOFN.YOFg> controls = null) : base(vertical, spacing, stretch, controls)
        {
        }
    }
}
