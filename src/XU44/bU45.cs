/*
 * A password entry control that wraps an inner box holding a password input, passes that input's
 * change notifications on to its own weakly held subscribers, and draws its own frame, optional
 * icon and hint text around it. The constructor creates the inner box, sets the cursor and border,
 * obtains the password input, subscribes to its change event and to the inner box's focus events,
 * then sizes itself from the control size; Dispose removes those three subscriptions.
 * ApplyControlSize picks a font and height for each control size. The Font setter measures a line
 * height, and LayoutInnerBox uses it to place the inner box near the bottom, inset by horizontal
 * padding or the icon width. Changes to error, hint, icon, focus and each password change call
 * COF6(false, false).
 */
using System;

#pragma warning disable CS0108
namespace XU44
{
    /// <summary>Control for entry of Passwords.</summary>
    public class bU45 : XOFN.YOFg
    {
        private readonly MU4H.IU49 innerBox;
        private readonly bU4P.RU46 passwordInput;

        public bU45(Quaratia.Platform.ControlSize size = Quaratia.Platform.ControlSize.Small)
        {
            dLvA.DLvO.MTTr();
            innerBox = new MU4H.IU49();
            // Only ApplyControlSize reads this, and any value not above -1 falls back to the
            // size's default, so it must be set before the call at the end of the constructor.
            preferredPadding = -1; // -1: use the default padding of the control size.

            jFry(true);
            // The same cursor goes on both the control and the inner box so the pointer looks the
            // same over the border and the text; WLXH swaps both together later.
            var cursor = BMwZ.mMwX.LMwD();
            innerBox.Cursor = cursor;
            Cursor = cursor;
            eOsH(Quaratia.Platform.BorderStyle.Fixed3D);

            // The password input must exist before ApplyControlSize runs, because the Font setter
            // reached from there writes to passwordInput.Font.
            passwordInput = B12G.C123.O127().ALpy<bU4P.RU46>(false, null, false);
            innerBox.CU4Q(passwordInput);
            passwordInput.eLzo(OnPasswordInputChanged);

            vOFS(innerBox, true);
            // ApplyControlSize switches on controlSize, so the field has to be assigned first.
            controlSize = size;
            ApplyControlSize();

            innerBox.JOjU(OnInnerBoxGotFocus);
            innerBox.OOjM(OnInnerBoxLostFocus);
        }

        #region Event Handlers

        private void OnPasswordInputChanged(object sender, EventArgs e)
        {
            qLp7(e);
        }

        #endregion Event Handlers
        /// <summary>Determines if the Error state is drawn.</summary>
        public bool Error
        {
            get => hasError;
            set
            {
                // COF6 is skipped when the value is unchanged, so setting the same value again
                // does nothing.
                if (hasError != value)
                {
                    hasError = value;
                    COF6(false, false);
                }
            }
        }

        private bool hasError;
        private string hintText;
        private bool showIcon;
        /// <summary>
        /// Stays null until the first wU8t call, which is why raising and removal both check for
        /// null.
        /// </summary>
        private pIyO.SimpleWeakEvent passwordChanged;
        private bool groupChanges;
        private bool hideBorder;
        private Quaratia.Platform.ControlSize controlSize;
        private double textTop;
        private double lineHeight;
        private double horizontalPadding;
        private double bottomPadding;
        private double preferredPadding;

        public string MU8I()
        {
            return hintText;
        }

        public void oU8y(string value)
        {
            hintText = value;
            COF6(false, false);
        }

        public bool VU8U()
        {
            return showIcon;
        }

        public void AU8O(bool value)
        {
            showIcon = value;
            COF6(false, false);
        }

        /// <summary>
        /// Unsubscribes exactly the three handlers attached in the constructor before the base
        /// disposes.
        /// </summary>
        public override void Dispose()
        {
            innerBox.YOjO(OnInnerBoxGotFocus);
            innerBox.kOjq(OnInnerBoxLostFocus);
            passwordInput.oLzQ(OnPasswordInputChanged);
            base.Dispose();
        }

        public void wU8t(EventHandler handler)
        {
            if (passwordChanged == null)
            {
                passwordChanged = new pIyO.SimpleWeakEvent();
            }

            passwordChanged.Add(handler, true);
        }

        public void KU8d(EventHandler handler)
        {
            var handlers = passwordChanged;
            if (handlers != null)
            {
                handlers.Remove(handler);
            }
        }

        /// <summary>
        /// With grouping on, subscribers run inside the scope returned by k1p2, which is disposed
        /// after they return; otherwise they run directly, and COF6 follows in either case.
        /// </summary>
        protected virtual void qLp7(EventArgs e)
        {
            if (vLpD())
            {
                using (Y1pD.T1p7.k1p2())
                {
                    passwordChanged?.Raise(this, e);
                }
            }
            else
            {
                passwordChanged?.Raise(this, e);
            }

            COF6(false, false);
        }

        public virtual bool vLpD()
        {
            return groupChanges;
        }

        public virtual void ILpC(bool value)
        {
            groupChanges = value;
        }

        /// <summary>
        /// Has an effect only when grouping is enabled, passing true to e1z9.
        /// </summary>
        protected void lU4J()
        {
            if (vLpD())
            {
                Y1pD.T1p7.e1z9(true);
            }
        }

        #region Event Handlers

        /// <summary>
        /// Refreshes, raises this control's own got-focus notification, then hands the pOHI() value
        /// to the password input.
        /// </summary>
        private void OnInnerBoxGotFocus(object sender, EventArgs e)
        {
            COF6(false, false);
            OnGotFocus(e);
            passwordInput.wLz6(pOHI());
        }

        private void OnInnerBoxLostFocus(object sender, EventArgs e)
        {
            COF6(false, false);
            cLSa(e);
        }

        #endregion Event Handlers
        /// <summary>
        /// Takes focus before the base handling runs.
        /// </summary>
        public override void DL04(q1JU.P1J1 e)
        {
            Focus();
            base.DL04(e);
        }

        protected override void cLWe(EventArgs e)
        {
            COF6(false, false);
            base.cLWe(e);
        }

        protected override void WLXH(EventArgs e)
        {
            // When CO95() is true this uses the same cursor as the constructor, otherwise the
            // default cursor.
            var cursor = CO95() ? BMwZ.mMwX.LMwD() : BMwZ.mMwX.Default;
            Cursor = cursor;
            innerBox.Cursor = cursor;
            base.WLXH(e);
        }

        public override bool ALai()
        {
            // Returns true only when the base agrees and the inner box's tOHB() is false.
            return base.ALai() && !innerBox.tOHB();
        }

        public override XOFN.YOFg cLen()
        {
            return innerBox.cLen();
        }

        public Quaratia.Platform.ControlSize EU8M()
        {
            return controlSize;
        }

        public void uU8q(Quaratia.Platform.ControlSize value)
        {
            // The early return avoids resetting the font and layout for an unchanged size.
            if (controlSize == value)
            {
                return;
            }

            controlSize = value;
            ApplyControlSize();
        }

        public double SU8F()
        {
            return preferredPadding;
        }
        public void jU8s(double value)
        {
            if (preferredPadding == value)
            {
                return;
            }

            // No relayout happens here, so a new value applies only when ApplyControlSize next
            // runs.
            preferredPadding = value;
        }
        private void ApplyControlSize()
        {
            double height;
            // Small and Mini share the TUYB font but differ in height, and RegularTall and the
            // default case share the iUY9 font with different heights.
            switch (controlSize)
            {
                case Quaratia.Platform.ControlSize.Small:
                {
                    Font = B12G.C123.v128().TUYB();
                    height = B12G.C123.v128().JUYz();

                    break;
                }
                case Quaratia.Platform.ControlSize.Mini:
                {
                    Font = B12G.C123.v128().TUYB();
                    height = B12G.C123.v128().BU3r();

                    break;
                }
                case Quaratia.Platform.ControlSize.RegularTall:
                {
                    Font = B12G.C123.v128().iUY9();
                    height = B12G.C123.v128().FUY8();

                    break;
                }
                case Quaratia.Platform.ControlSize.RegularDoubleTall:
                {
                    Font = B12G.C123.v128().wUYA();
                    height = B12G.C123.v128().cUY5();

                    break;
                }
                default:
                {
                    Font = B12G.C123.v128().iUY9();
                    height = B12G.C123.v128().QUY2();

                    break;
                }
            }

            EO9n(height);
            Height = height;

            bottomPadding = B12G.C123.v128().YUiC(EU8M());
            // For example, a preferred padding of -1 fails the > -1 test and takes the qUiR
            // default, while 0 is used as is.
            horizontalPadding = SU8F() > -1 ? SU8F() : B12G.C123.v128().qUiR(EU8M());

            // lineHeight was just recomputed by the Font setter when Font was assigned in the
            // switch above.
            LayoutInnerBox(lineHeight);
        }

        private void LayoutInnerBox(double textHeight)
        {
            // For example, Height 24, line height 15 and bottom padding 4 put the text top at 5,
            // which becomes 8 when j1p9() is true and the size is RegularDoubleTall.
            textTop = Height - textHeight - bottomPadding;
            if (B12G.C123.j1p9())
            {
                if (global::Quaratia.Platform.PlatformEnumExtensions.IsRegularDoubleTall(EU8M()))
                {
                    textTop += 3;
                }
            }

            innerBox.Location = new global::Quaratia.Geometry.Vector2D(horizontalPadding - 2, textTop);
            // For example, Width 200, padding 6 and a 16-wide icon give 200 - max(12, 16) = 184,
            // and with no icon the width is 188.
            var size = new global::Geometry.Size2D(Width - Math.Max(2 * horizontalPadding, GetIconWidth()), textHeight);
            innerBox.BO9L(size);
            innerBox.Size = size;
        }

        private double GetIconWidth()
        {
            if (VU8U())
            {
                // The image is stored at double scale, so half its width is the drawn width.
                return pU1q.HU1M.password_icon_2x.Size.Width / 2d;
            }

            return 0;
        }

        public override void OnPaint(f1JK.i1Ju e)
        {
            // The border is requested only when hideBorder is false.
            KUQl.PUQK.nUQ2(e.a1Jl(), this, EU8M(), tOHB(), Error, !BU8j(), false);

            if (VU8U())
            {
                EAkj.xAkT image = pU1q.HU1M.password_icon_2x;
                int width = image.Width / 2;
                // The icon is drawn at half size, 6 units from the right edge and centred
                // vertically: with Height 24 and a 32-high image, y = (24 - 16) / 2 = 4.
                e.a1Jl().bFg8(image, new global::Geometry.Rect(Width - width - 6d, (Height - image.Height / 2) / 2d, width, image.Height / 2));
            }

            // The hint is drawn only while the password is empty and a hint is set.
            if (!EVXj.StringExtensions.IsNullOrEmpty(Password) || EVXj.StringExtensions.IsNullOrEmpty(MU8I()))
            {
                return;
            }

            KABK.fABu hintColor = gUig.yUir.zUBD().TextBoxHintColor;
            global::QuaratiaRP.QMc4 brush = hintColor.PAB2();
            // When j1p9() is true, the hint bounds are shifted 2 units right of the inner box.
            global::Geometry.Rect bounds = B12G.C123.j1p9() ? innerBox.GO90() + new global::Quaratia.Geometry.Vector2D(2d, 0d) : innerBox.GO90();

            gUig.yUir current = gUig.yUir.Current;
            xAkU.PAk1 g2x = e.a1Jl();
            string s = MU8I();
            FontServices.FontSpec font = Font;
            global::QuaratiaRP.QMc4 b2 = brush;
            EAnD.cAn7 string0 = new(Quaratia.Platform.AxStringAlignment.Near, Quaratia.Platform.AxStringAlignment.Near, Quaratia.Platform.AxStringTrimming.None, Quaratia.Platform.Drawing.AxStringFormatFlags.None);
            current.cUi3(g2x, s, font, b2, string0, CO95() && !ReadOnly, bounds, false);
        }

        public bool BU8j()
        {
            return hideBorder;
        }

        public void fU8b(bool value)
        {
            // COF6 is not called, so the new value shows on the next paint.
            hideBorder = value;
        }

        public override FontServices.FontSpec Font
        {
            get => base.Font;
            set
            {
                base.Font = value;
                passwordInput.Font = value;
                if (B12G.C123.j1p9())
                {
                    // Replaces the copy made just above with one 1.4 times as large, so a size of
                    // 10 becomes 14.
                    passwordInput.Font = new FontServices.FontSpec(Font.Family, Font.PAQq() * 1.4);
                }

                using (xAkU.PAk1 graphics = WOFj())
                {
                    // The height of a fixed string, measured with a width limit of 65000, plus 1
                    // becomes the line height for the inner box; if Font is null, iUY9 is used
                    // instead.
                    lineHeight = graphics.dFNg(lLQ0.ELQe.ULf1(32292), Font ?? B12G.C123.v128().iUY9(), 65000, true).Height + 1;
                }
            }
        }

        protected override void OnResize(m12L.X12q e)
        {
            base.OnResize(e);
            // Relayout reuses the cached line height rather than measuring again.
            LayoutInnerBox(lineHeight);
        }

        public string Password
        {
            get => passwordInput.Password;
            set => passwordInput.Password = value;
        }

        public string mU83()
        {
            // Passes the password and a fixed string to rVW6; UU8E then passes this result through
            // yVWC.
            return HVW7.qVWk.rVW6(Password, lLQ0.ELQe.ULf1(220568));
        }

        public string UU8E()
        {
            return HVW7.qVWk.yVWC(mU83());
        }

        public void lU8r()
        {
            passwordInput.kFx0();
        }

        public void hU8g()
        {
            passwordInput.jFxW();
        }

        public bool KU8N()
        {
            // An ordinal equality test of the password against one fixed string.
            return Password == lLQ0.ELQe.ULf1(132068);
        }
    }
}
