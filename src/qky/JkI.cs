/*
 * Implements a header control on top of YOL6.TOLR that holds a text, a collapsed flag, an
 * attributed-text flag, a popup flag and a Guid. The Text and collapsed setters call COF6(false,
 * false) only when the value actually changes, and the other flag setters store without calling
 * it. OnPaint first draws a horizontal border line whose style depends on the popup flag. It then
 * hands the text, the negated collapsed flag and, if enabled, the AttributedString to JUBY.
 */
using Quaratia;
using Quaratia.Platform;
using System;

namespace qky
{
    public class JkI : YOL6.TOLR
    {
        /// <summary>
        /// Backing field for Text. Assigning the same string again does not call COF6.
        /// </summary>
        private string text;

        /// <summary>
        /// Read through vk1 and written through lkU. OnPaint passes its negation to JUBY.
        /// </summary>
        private bool collapsed;

        /// <summary>
        /// When true, OnPaint builds AttributedString and passes it to JUBY; otherwise it passes
        /// null. VkM stores the value without calling COF6.
        /// </summary>
        private bool useAttributedText;

        /// <summary>
        /// Selects which border line OnPaint draws. Eks stores it without calling COF6.
        /// </summary>
        private bool inPopup;

        /// <summary>
        /// Stored and returned through NkT and AkH, and not read anywhere else in this class.
        /// </summary>
        private Guid id;

        public override string Text
        {
            get
            {
                return this.text;
            }

            set
            {
                if (this.text != value)
                {
                    this.text = value;
                    this.COF6(false, false);
                }
            }
        }

        [System.Runtime.CompilerServices.SpecialName]
        public bool vk1()
        {
            return this.collapsed;
        }

        [System.Runtime.CompilerServices.SpecialName]
        public void lkU(bool a)
        {
            if (this.collapsed != a)
            {
                this.collapsed = a;
                this.COF6(false, false);
            }
        }

        [System.Runtime.CompilerServices.SpecialName]
        public bool rkA()
        {
            return this.useAttributedText;
        }

        [System.Runtime.CompilerServices.SpecialName]
        public void VkM(bool a)
        {
            this.useAttributedText = a;
        }

        public c17M.P17A AttributedString
        {
            get
            {
                // StringSplitOptions.None keeps empty pieces. The separator is put back as its own
                // run between the parts that WV7Y and BV7R pick.
                string[] strArr = this.Text.Split(new[] { lLQ0.ELQe.ULf1(31852) }, StringSplitOptions.None);
                // Differs from the other two runs only in the extra GAo7() call on its typeface.
                // All three share the same size and MediumTextColor.
                Y1ko.g1kh headString = new Y1ko.g1kh(eVaz.mVap.WV7Y<string>(strArr), null)
                {
                    Typeface = gUig.yUir.Current.PUYh().GAo7().HAQ1(),
                    Size = gUig.yUir.Current.TUYc(),
                    Color = gUig.yUir.zUBD().MediumTextColor
                };
                Y1ko.g1kh separatorString = new Y1ko.g1kh(lLQ0.ELQe.ULf1(31852), null)
                {
                    Typeface = gUig.yUir.Current.PUYh().HAQ1(),
                    Size = gUig.yUir.Current.TUYc(),
                    Color = gUig.yUir.zUBD().MediumTextColor
                };

                Y1ko.g1kh attrString = new Y1ko.g1kh(eVaz.mVap.BV7R<string>(strArr), null)
                {
                    Typeface = gUig.yUir.Current.PUYh().HAQ1(),
                    Size = gUig.yUir.Current.TUYc(),
                    Color = gUig.yUir.zUBD().MediumTextColor
                };

                return c17M.P17A.N17j(new J1aX.q1aW[]
                {
                    headString,
                    separatorString,
                    attrString
                });
            }
        }

        [System.Runtime.CompilerServices.SpecialName]
        public bool wkF()
        {
            return this.inPopup;
        }

        [System.Runtime.CompilerServices.SpecialName]
        public void Eks(bool a)
        {
            this.inPopup = a;
        }

        [System.Runtime.CompilerServices.SpecialName]
        public Guid AkH()
        {
            return this.id;
        }

        [System.Runtime.CompilerServices.SpecialName]
        public void NkT(Guid a)
        {
            this.id = a;
        }

        /// <summary>
        /// Calls COF6 before passing the event on to the base handler.
        /// </summary>
        protected override void cLWe(EventArgs a)
        {
            this.COF6(false, false);
            base.cLWe(a);
        }

        public override void OnPaint(f1JK.i1Ju painter)
        {
            base.OnPaint(painter);
            // Offset by the vector (0, 2) and used only for the border line; JUBY receives the
            // unshifted wO9U().
            global::Geometry.Rect bounds = this.wO9U() - new global::Quaratia.Geometry.Vector2D(0.0, 2.0);
            if (this.wkF())
            {
                xAkU.PAk1 g = painter.a1Jl();
                KABK.fABu popupBorderColor = gUig.yUir.zUBD().PopupBorderColor;
                // Spans from bounds.X + qUGA to bounds.Right - qUGA, with y values bounds.Y + 1
                // and bounds.Y.
                g.aFg7(popupBorderColor.pABp(), bounds.X + gUig.yUir.qUGA(), bounds.Y + 1.0, bounds.Right - gUig.yUir.qUGA(), bounds.Y);
            }
            else
            {
                xAkU.PAk1 g2 = painter.a1Jl();
                KABK.fABu primaryBorderColor = gUig.yUir.zUBD().PrimaryBorderColor;
                // Same horizontal span at bounds.Y, using PrimaryBorderColor passed through
                // VABz(1.0).
                g2.GFgX(primaryBorderColor.VABz(1.0), bounds.X + gUig.yUir.qUGA(), bounds.Y, bounds.Right - gUig.yUir.qUGA(), bounds.Y);
            }

            ControlState controlState = global::Prototype.Library.Core.ControlExtensions.GetState(this);
            // A null Text is replaced by an empty string. The indicator is always an Arrow.
            gUig.yUir.Current.JUBY(painter.a1Jl(), this.Text ?? "", this.wO9U(), !this.vk1(), HeaderControlIndicatorType.Arrow, B12G.C123.v128().sU35(), B12G.C123.v128().TUYB(), gUig.yUir.zUBD().MediumTextColor.pABp(), null, controlState, this.rkA() ? this.AttributedString : null);
        }

        public override string ToString()
        {
            // The format string comes from ULf1(31858) and is filled with Text and vk1().
            return string.Format(lLQ0.ELQe.ULf1(31858), this.Text, this.vk1());
        }
    }
}
