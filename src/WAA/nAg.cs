/*
 * Draws a fixed-height placeholder row for a content type: a bordered frame, a centred title and,
 * under it, a hint line made of text, a small drawn icon and a trailing text. Activating the row
 * selects the content type's entry in its tree, raises the tree's a7gA event and then calls
 * provider.kqFe(true), a call the marker row in lAk does not make.
 */
using DrxM;
using FrKM;
using Rendering;
using lrbk;
using Mkh;
using N7s;
using NrVy;
using P57;
using Shq;
using srxh = irxv.srxh;
using TextFormatting;
using xrnm;
using XrKJ;
using System;

namespace WAA
{
    public class nAg : fAT.UAv
    {
        readonly Khu contentType;
        /// <summary>
        /// Row height in pixels, assigned in the constructor.
        /// </summary>
        public static readonly int ojB5 = 80;

        [System.Runtime.CompilerServices.SpecialName]
        public override srxh tFIq() => contentType != null ? contentType.d7nD() : srxh.BcjK;

        public nAg(Khu type) : base(-1)
        {
            contentType = type;
            Height = ojB5;
        }

        protected override void JFvA(H55 provider)
        {
            // The tree must be a gkk, or the cast throws InvalidCastException.
            gkk owner = (gkk)contentType.GetTree();
            djBm(owner.efc(contentType.GetId()));
            owner.a7gA(this, EventArgs.Empty);
            provider.kqFe(true);
        }

        public override void OnPaint(v7P args)
        {
            FrbA graphics = args.OqSN();
            // The frame is inset 16 pixels at each side and starts 10 pixels down, so a
            // 300-pixel-wide row gets a frame 268 wide and 58 high.
            prxs frame = new prxs(16, 10, Width - 32, 58);
            graphics.FFQD(hOX.TOf.Uqam().ToolbarBorderColor.mnQn(), frame);

            // The title starts 10 pixels below the frame's top, spans the full frame width and is
            // drawn centred.
            prxs title = new prxs(frame.Location + new srxh(0, 10), frame.Width, 20);
            graphics.FFQe(DfF.nf1.i2JE(fraD.xraI.qESJ(79848)), B7o.O78.cq50().EqHg(), hOX.TOf.Uqam().MediumTextColor.mnQn(), title, TextFormatting.TextFormat.Centered());

            // The hint block starts at frame.X + (frame.Width - 150) / 2, for example 16 + (268 -
            // 150) / 2 = 75, directly under the title.
            prxs hintArea = new prxs(frame.X + (frame.Width - 150) / 2, title.Bottom, 96, 20);
            prxs hint = hintArea.bc7r();
            graphics.FFQe(DfF.nf1.i2JE(fraD.xraI.qESJ(79904)), B7o.O78.cq50().EqHg(), hOX.TOf.Uqam().MediumTextColor.mnQn(), hint, TextFormatting.TextFormat.MiddleLeft());

            wrnp iconSize = new wrnp(9, 9);
            // The 11-pixel icon slot follows the hint text, and the 9 by 9 icon is centred inside
            // it.
            prxs iconArea = new prxs(hint.Right, hint.Y, 11, 20);
            prxs icon = lrVk.hrVA.Center(iconSize, iconArea);
            yjBF(graphics, icon.bc7r(), hOX.TOf.Uqam().MediumTextColor, new prKz(2), 1);

            // The trailing text begins 2 pixels after the icon slot.
            prxs suffix = new prxs(iconArea.Right + 2, iconArea.Y, 60, 20);
            graphics.FFQe(DfF.nf1.i2JE(fraD.xraI.qESJ(79942)), B7o.O78.cq50().EqHg().gnWw(), hOX.TOf.Uqam().MediumTextColor.mnQn(), suffix, TextFormatting.TextFormat.MiddleLeft());
        }

        /// <summary>
        /// Fills the bounds with the colour, then draws two one-pixel strokes in the strong
        /// contrast text colour, with the padding trimming each stroke's ends; mode is not read.
        /// The graphics argument must be an FrbA, or the cast throws InvalidCastException.
        /// </summary>
        public static void yjBF(object graphics, prxs bounds, WrKo color, prKz padding, int mode = 1)
        {
            FrbA target = (FrbA)graphics;
            target.YFQo(new ErKs(color), bounds);

            Rendering.Stroke pen = new Rendering.Stroke(hOX.TOf.Uqam().StrongContrastTextColor, 1);
            // The first stroke runs from bounds.Left + padding.Left to bounds.Right -
            // padding.Right at Floor(bounds.Cc7L()); flooring keeps the stroke on a whole pixel.
            target.dF52(pen, bounds.Left + padding.Left, global::MathUtilities.MathExtensions.Floor(bounds.Cc7L()), bounds.Right - padding.Right, global::MathUtilities.MathExtensions.Floor(bounds.Cc7L()));
            // The second stroke runs from bounds.Top + padding.Top to bounds.Bottom -
            // padding.Bottom at Floor(bounds.wc7U()).
            target.dF52(pen, global::MathUtilities.MathExtensions.Floor(bounds.wc7U()), bounds.Top + padding.Top, global::MathUtilities.MathExtensions.Floor(bounds.wc7U()), bounds.Bottom - padding.Bottom);
        }
    }
}
