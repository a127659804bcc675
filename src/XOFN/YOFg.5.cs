using System;
using System.Collections.Generic;

namespace XOFN
{
    public partial class YOFg : IDisposable
    {
        // The child list, in z-order; vOFS/jOFu insert into it and ALWB removes from it (the
        // readable twin Widgets.Widget calls it children).
        protected readonly List<YOFg> EOjW = new List<YOFg>();

        // None until eOsH sets another style, as in the twin's constructor.
        private Quaratia.Platform.BorderStyle borderStyle = Quaratia.Platform.BorderStyle.None;

        /// <summary>
        /// The direct children (twin: GetChildren). This is the live list, so callers that add or
        /// remove children while looping copy it first (as jLpp does through lVD1).
        /// </summary>
        public IEnumerable<YOFg> mOsB()
        {
            return EOjW;
        }

        /// <summary>
        /// The border style OnPaint draws (twin: GetBorderStyle).
        /// </summary>
        public Quaratia.Platform.BorderStyle IOs9()
        {
            return borderStyle;
        }

        /// <summary>
        /// Sets the border style (twin: SetBorderStyle); like the twin it only stores the value,
        /// the next paint picks it up.
        /// </summary>
        public void eOsH(Quaratia.Platform.BorderStyle value)
        {
            borderStyle = value;
        }

        /// <summary>
        /// Whether this control takes drops: jOsr, as C's GnV.JnP.Qs7I chains ms71; its drag
        /// handlers refuse the drop (effect None) while this is false.
        /// </summary>
        public bool bOsI()
        {
            return jOsr();
        }

        /// <summary>Sets the flag read by jOsr (C's GnV.JnP.Ws7G).</summary>
        public void zOsc(bool value)
        {
            focusable = value;
        }
    }
}
