/*
 * Reads the horizontal DPI once, when the type is first used, and keeps it in yBsi.
 */
using System.Windows.Forms;
using System.Web;
using System.Security.Cryptography;
using System.Drawing.Drawing2D;
using Microsoft.Win32;

namespace zxjE
{
    public abstract class Axjh
    {
        public static readonly double yBsi;

        static Axjh()
        {
            VxDz.txDm.oWct5B();
            // A temporary Button provides the Graphics used to read DpiX, and the using blocks
            // dispose of both.
            using (var dummy = new System.Windows.Forms.Button())
            using (var g = dummy.CreateGraphics())
            {
                yBsi = g.DpiX;
            }
        }
    }
}
