using System;
using System.Drawing;
using System.Windows.Forms;

namespace hOP
{
    /// <summary>
    /// Build C's helpers that move and size a window in screen pixels (dialog windows and the main
    /// window); values are rounded to whole pixels.
    /// </summary>
    public static class fOl
    {
        public static void Lsuk(Form form, global::Quaratia.SizeD size)
        {
            form.Size = new Size((int)Math.Round(size.Width), (int)Math.Round(size.Height));
        }

        public static void GsuP(Form form, global::Geometry.Vector2D location)
        {
            form.Location = new Point((int)Math.Round(location.X), (int)Math.Round(location.Y));
        }
    }
}
