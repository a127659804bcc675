/*
 * Represents a shape-creation element for one Shape value. NFj4 maps Rectangle, Ellipse,
 * HorizontalLine, Paragraph and Star to the five static srkn.frkx values, and any other shape to
 * M0m.A0p.tORk(). The static bO1j factory picks the subtype to create. UFjG and FFjq each build a
 * fresh VectorShape of the held shape, while bF8o and pF8l adjust a point and a canvas region
 * depending on the BFj2 and lFjt hooks.
 */
using System;
using System.Linq;
using Quaratia;
using Quaratia.Platform;
using Quaratia.DocumentModel;
using Quaratia.DocumentModel.Objects;
using Quaratia.Platform.Drawing;

namespace Q0K
{
    public partial class K0N : C0n.i0x
    {
        private static readonly srkn.frkx bO1l;
        private static readonly srkn.frkx tO1R;
        private static readonly srkn.frkx VO1i;
        private static readonly srkn.frkx uO13;
        private static readonly srkn.frkx uO1F;

        /// <summary>
        /// The shape this instance was created for; NFj4, BOez, YO1r and both VectorShape builders
        /// read it through JO1E.
        /// </summary>
        private readonly Shape kO1S;

        public static srkn.frkx mO17()
        {
            return bO1l;
        }

        public static srkn.frkx CO1O()
        {
            return tO1R;
        }
        public static srkn.frkx KO1g()
        {
            return VO1i;
        }
        public static srkn.frkx PO1Y()
        {
            return uO13;
        }
        public static srkn.frkx RO1c()
        {
            return uO1F;
        }

        public override srkn.frkx NFj4()
        {
            switch (JO1E())
            {
                case Shape.Rectangle:
                    return mO17();
                case Shape.Ellipse:
                    return CO1O();
                case Shape.HorizontalLine:
                    return KO1g();
                case Shape.Paragraph:
                    return PO1Y();
                case Shape.Star:
                    return RO1c();
                default:
                    return M0m.A0p.tORk();
            }
        }

        public Shape JO1E()
        {
            return kO1S;
        }

        protected virtual bool BFj2()
        {
            return false;
        }

        public bool BOez()
        {
            return JO1E() == Shape.Rectangle;
        }

        public bool YO1r()
        {
            return JO1E() == Shape.Ellipse;
        }

        public virtual bool lFjt()
        {
            return false;
        }

        protected VectorShape IO11()
        {
            return hO1W as VectorShape;
        }

        protected override FRF.sR1 UFjG()
        {
            VectorShape rectangle = new VectorShape(LOSG.Diagram.TngZ(), JO1E(), "", VectorLegacyType.None, true);

            rectangle.SetOverrideFill(Mrn8.Xrna.TcI8());

            // The stroke is forced visible only while lFjt is false, so a subclass returning true
            // from lFjt keeps the shape's own stroke.
            if (!lFjt())
            {
                rectangle.ForceStrokeVisible(XrKJ.WrKo.fnKx());
            }

            return rectangle;
        }

        /// <summary>
        /// Returns A0k.o0A for HorizontalLine, P0g.p0S for Paragraph and a plain K0N otherwise; a
        /// non-null container of any type other than sQP.HQ4 throws InvalidCastException in every
        /// branch.
        /// </summary>
        public static K0N bO1j(object container, Shape a)
        {
            if (a == Shape.HorizontalLine)
                return new A0k.o0A((sQP.HQ4)container);

            if (a != Shape.Paragraph)
                return new K0N((sQP.HQ4)container, a);

            return new P0g.p0S((sQP.HQ4)container);
        }

        protected override FRF.sR1 FFjq(sQP.HQ4 rndr, DrxM.prxs bounds)
        {
            var s = new VectorShape(rndr.Diagram.TngZ(), JO1E(), "", VectorLegacyType.None, true);
            s.Bgj3(bounds, true);
            s.ClearOverrideRender();
            s.Dgjd();
            return s;
        }

        protected override FRF.sR1 rFjz(sQP.HQ4 target, irxv.srxh location)
        {
            return null;
        }

        protected override void bF8o(ref irxv.srxh p, bool l, double w, bool t, double h)
        {
            // A subclass returning true from BFj2 hands the point to Q0M.v0s.YOuv, anchored at
            // AO1T, and skips the square constraint below.
            if (BFj2())
            {
                Q0M.v0s.YOuv(ref p, AO1T, false);
                return;
            }

            // When bOlw() is true, the point is moved so its extent from AO1T is square, using the
            // larger signed side. For example, with l and t true, w 30 and h 20 give size 30 and p
            // = AO1T + (30, 30); otherwise p is left as passed in.
            if (Q0M.v0s.bOlw())
            {
                var width = l ? w : -w;
                var height = t ? h : -h;
                var size = Math.Max(width, height);
                p = AO1T + new irxv.srxh(l ? size : -size, t ? size : -size);
            }
        }

        protected override void pF8l(lrbk.FrbA a)
        {
            // Only when lFjt is true is hO1W's rectangle passed to gFQB with CombineMode.Replace;
            // otherwise the region is left untouched.
            if (lFjt())
                a.gFQB(hO1W.Rect, CombineMode.Replace);
        }
    }
}
