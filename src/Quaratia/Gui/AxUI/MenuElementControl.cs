/*
 * Paints its menu element through MenuElementRenderer, using the control's bounds and the
 * element's type name, then runs the base painting.
 */
using System.Windows.Forms;
using Quaratia.Util.Kernel;
using Quaratia.Util.Math.DPIScaling;
using Quaratia.Util.Platform.Graphics;
using AxControl = global::Qw3.kwG;
using AxPaintEventArgs = global::N7s.v7P;

namespace Quaratia.Gui.AxUI
{
    internal class MenuElementControl : AxControl
    {
        private MenuElement element;

        public override void OnPaint(AxPaintEventArgs a)
        {
            MenuElementRenderer.Render(element, a.OqSN(), GetBounds(), element.TypeName);
            base.OnPaint(a);
        }

        public override void Dispose()
        {
            base.Dispose();
            // Dropped after base disposal so the control no longer holds the element.
            element = null;
        }
    }
}
