using System;
using System.Drawing;
using System.Windows.Forms;

namespace hOP
{
    /// <summary>
    /// Build C's helpers that move and size a window in screen pixels (dialog windows and the main
    /// window); values are cut to whole pixels by mxjo.VxjY, as the form's own Rect, Min and Max do.
    /// </summary>
    public static class fOl
    {
        public static void Lsuk(Form form, global::Quaratia.SizeD size)
        {
            form.Size = mxjo.VxjY.bBst(size);
        }

        public static void GsuP(Form form, global::Geometry.Vector2D location)
        {
            form.Location = mxjo.VxjY.DBsw(location);
        }
    }
}
