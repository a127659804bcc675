/*
 * Draws a fixed-layout row: an outlined box holding a line of text, then a second text line, a
 * small 9×9 mark drawn by Rggw and a trailing label. Clicks are forwarded to the menu of the bound
 * ogta element. The row's position comes from that element.
 */
using System;
using b14t;
using B12G;
using BAW8;
using Dg9N;
using dLvA;
using eAZd;
using EAnD;
using f1JK;
using gUig;
using KABK;
using AxShape;
using lLQ0;
using Size2D = global::Geometry.Size2D;
using mggS;
using oABs;
using pA5n = global::Geometry.Rect;
using FontServices;
using Utilities.Numerics;
using xAkU;
using dAPE = global::Quaratia.Geometry.Vector2D;
using YOL6;
using ygtk;

namespace vggE
{
    public partial class lggG : yggZ
    {
        private readonly ogta element;

        public static readonly int Jggd = 80;

        /// <summary>
        /// Rows bound to an element take their position from it; otherwise the fixed dAPE.Zero
        /// value is used.
        /// </summary>
        public override dAPE MLKV()
        {
            // Unlike the base version, no 2 px upward shift is applied here.
            if (!(element is null))
            {
                return element.NgbM();
            }
            return dAPE.Zero;
        }

        protected override void GL0S(c14w sender)
        {
            var menu = (Dg9g)element.nCS();
            kggK(menu.DZT(element.XLZw()));
            menu.og90(this, EventArgs.Empty);
            // sender.U14n(true) runs only after the menu event has been raised and the tag has
            // been set.
            sender.U14n(true);
        }

        public override void OnPaint(i1Ju args)
        {
            var canvas = args.a1Jl();
            // The box keeps 16 px side margins, so its width is Width - 32, and it is 58 px tall
            // starting at y 10.
            var rect = new pA5n(16, 10, Width - 32, 58);
            var sepStroke = yUir.zUBD().xL4f();
            canvas.aFg7(sepStroke.pABp(), rect);
            var welcomeBounds = new pA5n(rect.Location + new dAPE(0, 10), rect.Width, 20);
            canvas.PFgp(AIVB.sIVi.UIVh(ELQe.ULf1(79320)), C123.v128().TUYB(), yUir.zUBD().MediumTextColor.pABp(), welcomeBounds, cAn7.IAn4());
            // The description starts half of (box width - 150) in from the box's left edge and is
            // passed through zA5k. For example, Width 232 gives a 200 px box and x = 16 + 25 = 41.
            // The 9×9 mark is centered in an 11 px slot at the description's right edge, and the
            // last label starts 2 px after that slot.
            var descBounds = new pA5n(rect.X + (rect.Width - 150) / 2, welcomeBounds.Bottom, 96, 20).zA5k();
            canvas.PFgp(AIVB.sIVi.UIVh(ELQe.ULf1(79376)), C123.v128().TUYB(), yUir.zUBD().MediumTextColor.pABp(), descBounds, cAn7.TAnP());
            var kbdBody = new Size2D(9, 9);
            var kbdBodyBounds = new pA5n(descBounds.Right, descBounds.Y, 11.0, 20);
            var kbdPos = eAZd.PAZt.Center(kbdBody, kbdBodyBounds);
            Rggw(canvas, kbdPos.zA5k(), yUir.zUBD().MediumTextColor, new BoundingBox(2), 1);
            var kbdTextBounds = new pA5n(kbdBodyBounds.Right + 2, kbdBodyBounds.Y, 60.0, 20);
            canvas.PFgp(AIVB.sIVi.UIVh(ELQe.ULf1(79414)), C123.v128().TUYB().iAoC(), yUir.zUBD().MediumTextColor.pABp(), kbdTextBounds, cAn7.TAnP());
        }

        public static void Rggw(object _canvas0, pA5n bounds, fABu stroke, BoundingBox margin, int inset = 1)
        {
            var canvas = (PAk1)_canvas0;
            // The bounds are filled with the given color first. Two 1 px lines in
            // StrongContrastTextColor are then drawn on top: a horizontal one at the floored
            // IA4B() value and a vertical one at the floored bA4b() value. Each line is shortened
            // at both ends by the margin, and flooring puts each on a whole-pixel coordinate.
            canvas.LFgl(new ColorBrush(stroke), bounds);
            var sepStroke = new AxLinePen(yUir.zUBD().StrongContrastTextColor, 1);
            canvas.GFgX(sepStroke, bounds.Left + margin.Left, NumericExtensions.Floor(bounds.IA4B()), bounds.Right - margin.Right, NumericExtensions.Floor(bounds.IA4B()));
            canvas.GFgX(sepStroke, NumericExtensions.Floor(bounds.bA4b()), bounds.Top + margin.Top, NumericExtensions.Floor(bounds.bA4b()), bounds.Bottom - margin.Bottom);
        }
    }
}
