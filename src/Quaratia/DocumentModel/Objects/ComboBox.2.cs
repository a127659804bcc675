using Quaratia.Constants;
using Quaratia.Platform;
using Quaratia.Platform.PlainText;
using System;
using System.Linq;
using Rect = global::gxqi.Qxqy;
using Size = global::Quaratia.SizeD;

namespace Quaratia.DocumentModel.Objects
{
    /// <summary>
    /// The painting of ComboBox, still on build A's paint API (KLZy over A's Graphics/DGraphics,
    /// exQj.dxQC, eAZd.PAZt, YVS5.dVSP, ly6T/WL6J/jy69/wy6s/Uy6w of A's text-object base,
    /// sxsB.HOPn); out of build until it is moved onto build C's Render(RenderContext) and C's
    /// twins of those helpers.
    /// </summary>
    public partial class ComboBox
    {
        public override void KLZy(Graphics graphics)
        {
            DGraphics gfxPlain = graphics.VyNY();
            using (exQj.dxQC.km68(gfxPlain, new Point(), Opacity, double.NaN))
            {
                this.ly6T(graphics);

                DrawDropDownArrow(graphics, gfxPlain, graphics.IyN7(), Rect);
            }

            base.KLZy(graphics);
        }

        private void DrawDropDownArrow(Graphics graphics, DGraphics _g, bool fMouseOver, Rect rect)
        {
            // The arrow and the selected text are drawn only while the mouse is over the control.
            if (!fMouseOver) return;

            Size border = Size.gMcf;
            // The arrow sits against the right edge, one pixel plus the border width in from it,
            // and spans the height inside the top and bottom borders.
            Rect hovRect = new Rect(rect.X + rect.Width - eAZd.PAZt.WASS() - 1 - border.Width,
                rect.Y + border.Width, eAZd.PAZt.WASS(), rect.Height - 2 * border.Height);

            using (YVS5.dVSP.QVS4(val => _g.pFgE(val), _g.LFgG()))
            {
                eAZd.PAZt.eAS9(_g, hovRect, Platform.Direction.Down, false);
            }

            DrawSelectedText(graphics, _g);
        }

        private void DrawSelectedText(Graphics graphics, DGraphics g)
        {
            string s;

            // With nothing selected the first option is shown; with no options the text stays
            // empty and nothing is drawn.
            if (!SelectedObjects.Any())
                s = Options.Any() ? Options.First().HOPn() : "";
            else
                s = SelectedObjects.First().HOPn();

            if (string.IsNullOrEmpty(s)) return;

            var rect = WL6J();

            GraphicsPath path = null;
            var temp = g.dFNg("Ixy", Font, 65000, true);
            // Centres one text line vertically; for a 30 high rect and 16 high text the shift is
            // 7, never negative.
            var shift = Math.Max(0, Math.Ceiling((rect.Height - temp.Height) / 2));
            rect.Location = new Point(rect.X, rect.Y + shift);
            rect.Height = rect.Height - shift;

            // The text area leaves room for the arrow on the right.
            jy69(rect - new Size(eAZd.PAZt.WASS(), 0), rect, ref path, g);

            wy6s(graphics, g, s, rect + Uy6w, null);

            // Only a path that was actually set is released.
            if (path != null)
            {
                g.XFg0(path);
            }
        }
    }
}
