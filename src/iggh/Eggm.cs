/*
 * Defines a bookmark row of fixed 17 px height whose color comes from the wrapped jgt1, whose eLKI
 * text is built from a settable label, and whose click hands the bookmark to its menu. Painting
 * draws either a small marker or a text line, depending on two checks.
 */
using System;
using Utilities.Numerics;
using xAkU;
using dAPE = global::Quaratia.Geometry.Vector2D;
using f1JK;
using gUig;
using NyIZ;
using KABK;
using AxShape;
using BAW8;
using b14t;
using lLQ0;
using Dg9N;
using FontServices;
using YOL6;
using EAnD;
using eAZd;
using iggh;
using Size2D = global::Geometry.Size2D;
using fgtU;
using mggS;
using B12G;
using pA5n = global::Geometry.Rect;
using EVXj;
using RAki;
using nrXV;
using XOFN;

namespace iggh
{
    public class Eggm : yggZ
    {
        private readonly jgt1 bookmarkItem;

        public fABu Color
        { get { return bookmarkItem.ngtL(); } }

        private string label;

        public string mggf() { return label; }

        public void cggv(string value)
        {
        this.label = value;
        }

        private readonly bool initialState;

        protected override string eLKI()
        {
            if (StringExtensions.IsNullOrEmpty(mggf()))
            {
                // A null or empty label uses a fixed string; otherwise the label is inserted into
                // a format string through CIVm.
                return AIVB.sIVi.UIVh(ELQe.ULf1(79482));
            }
            return AIVB.sIVi.CIVm(ELQe.ULf1(79434), new object[] { mggf() });
        }

        public Eggm(jgt1 bookmark)
            : base(-1)
        {
            // The bookmark's tLKX() value is read once here, so later changes to the bookmark do
            // not update it.
            initialState = bookmark.tLKX();
            bookmarkItem = bookmark;
            Height = Nggo(bookmark);
        }

        public static readonly Size2D YggX = new Size2D(11, 11);

        protected override void GL0S(c14w sender)
        {
            // The tag is set from menu.DZT before og90 is raised, so handlers of that event see
            // the value for this bookmark.
            var menu = (Dg9g)bookmarkItem.nCS();
            kggK(menu.DZT(bookmarkItem.XLZw()));
            menu.og90(this, EventArgs.Empty);
        }

        public override void OnPaint(i1Ju args)
        {
            base.OnPaint(args);
            var canvas = args.a1Jl();
            // The marker is a 7×7 box at y 6. Its x is 30 when XLZD() is true and 36 otherwise (27
            // + 0 or 6, + 3).
            var bounds = new pA5n(27 + (bookmarkItem.XLZD() ? 0 : 6) + 3, 6, 7, 7);
            fABu textColor = yUir.zUBD().IxTreeNodeTextColor;
            // When both checks hold, text is drawn in the marker bounds plus pA5n(0, -5, 60, 13)
            // instead, and the marker is skipped.
            if (YOs7() && CO95())
            {
                canvas.PFgp(AIVB.sIVi.UIVh(ELQe.ULf1(79512)), C123.v128().TUYB().GAo7(), textColor.pABp(), bounds + new pA5n(0, -5, 60, 13));
                return;
            }
            AxLinePen markerStroke = fABu.OABP(4289769648u).VABz(1);
            yUir.xUiZ(canvas, bounds, markerStroke, BoundingBox.Zero);
        }

        /// <summary>
        /// The height is the constant 17, whatever bookmark is passed.
        /// </summary>
        public static int Nggo(object bookmark) { return 17; }
    }
}
