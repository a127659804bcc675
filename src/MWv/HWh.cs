/*
 * Wraps a text box taken from a menu binding and a popup list of Qw3.kwG items. The control's text
 * is kept in LYJT and mirrored into the inner box only when the box's xqtO is set. The constructor
 * configures the popup and subscribes four handlers; it relies on menuBinding already being set,
 * and eFxf is the only place that assigns it. OnInnerBoxChanged matches typed text against Items
 * and then empties the box, while OnMenuIndexChanged selects the tail of the text and cuts the
 * title down to the typed prefix. eFxG computes the popup size and writes the height back to
 * menuBinding.
 */
#pragma warning disable CS1591      // Ignore "Missing XML Comment" warning
using System;
using System.Collections.Generic;
using ax = Quaratia.Platform;

namespace MWv
{
    public class HWh : wWE.mWT
    {
        /// <summary>
        /// Source of the inner box (SYnr) and the title (uYYV/oYYD); every InnerBox() call reads
        /// through it, so it must be non-null first.
        /// </summary>
        private w2T.n2h<Qw3.kwG> menuBinding;
        /// <summary>
        /// Re-entrancy flags for OnMenuIndexChanged and OnInnerBoxFocused; only SetSelecting and
        /// SetFocusing write them, through the guards.
        /// </summary>
        private bool isSelecting;
        /// <summary>
        /// When true, cFxt skips re-applying LYJT through YYS1.
        /// </summary>
        private bool searchPending;
        private bool isFocusing;

        [System.Runtime.CompilerServices.SpecialName]
        private nCs.HCP InnerBox()
        {
            return menuBinding.SYnr;
        }

        [System.Runtime.CompilerServices.SpecialName]
        public string EYFP()
        {
            return this.menuBinding.uYYV();
        }

        [System.Runtime.CompilerServices.SpecialName]
        public void DYFW(string title)
        {
            this.menuBinding.oYYD(title);
        }

        [System.Runtime.CompilerServices.SpecialName]
        public override bool gFxa()
        {
            return true;
        }

        public override string Text
        {
            get
            {
                string text;
                // Uses LYJT while the inner box has no xqtO and the box's own text otherwise; a
                // null from either source becomes "", so callers never get null.
                if (this.InnerBox().xqtO == null)
                {
                    text = this.LYJT;
                }
                else
                {
                    text = this.InnerBox().Text;
                }
                if (text == null)
                {
                    text = "";
                }
                return text;
            }
            set
            {
                // DYy9(true) and DYy9(false) bracket the LYJT and inner-box updates; WYUT(true,
                // false) runs only after the bracket closes.
                this.DYy9(true);
                this.LYJT = value;
                if (this.InnerBox().xqtO != null)
                {
                    this.InnerBox().Text = value;
                }
                this.DYy9(false);
                this.WYUT(true, false);
            }
        }


        [System.Runtime.CompilerServices.SpecialName]
        public string tYFM()
        {
            return this.InnerBox().nqCL();
        }

        [System.Runtime.CompilerServices.SpecialName]
        public void DYFa(string style)
        {
            this.InnerBox().nqCh(style);
        }

        public HWh()
        {
            iY5f(false);
            IY5x(false);
            tYy7(true);
            this.InnerBox().Text = "";

            this.VY5u().popup.WYRZ(true);
            this.VY5u().popup.QYRk(NrVy.prKz.Enpm());
            this.VY5u().popup.LYRm(this.menuBinding);

            // Menu events go to YFvo, focus goes through the isFocusing guard, text changes
            // trigger matching, and index changes update the selection and title.
            this.menuBinding.kYKG(new System.EventHandler<P7V.y7K>(this.OnMenuEvent));
            this.InnerBox().oYo8(new System.EventHandler(this.OnInnerBoxFocused));
            this.InnerBox().SYKr(new System.EventHandler(this.OnInnerBoxChanged));
            this.menuBinding.cYYC(new System.EventHandler<C5a.j5B<int>>(this.OnMenuIndexChanged));
        }


        protected override void eFxf()
        {
            // AYJV is created and configured first, because menuBinding is built from it and then
            // registered with oYmb.
            this.AYJV = new p2P.b2E<Qw3.kwG>(fraD.xraI.qESJ(393702));
            this.AYJV.UY3p(new NrVy.prKz(1d));
            this.menuBinding = new w2T.n2h<Qw3.kwG>(AYJV, true);
            this.oYmb(this.menuBinding);
        }
        private void OnMenuIndexChanged(object sender, C5a.j5B<int> e)
        {
            // Returns at once while isSelecting is set, so a nested index change raised while this
            // handler runs is ignored.
            if (this.isSelecting)
            {
                return;
            }
            // The guard is disposed in finally, so whatever it applies through SetSelecting is
            // released even if a step throws.
            Disposal.DisposableAction guard = Disposal.DisposableAction.Set(new sHu.JHH<bool>(this.SetSelecting), this.isSelecting);
            try
            {
                // Called for its side effects: eFxG resizes menuBinding and passes the width to
                // aY54; the returned size is unused here.
                this.eFxG();
                if (!this.SYyx())
                {
                    if (this.kY5L())
                    {
                        if (this.NY5Y() != null)
                        {
                            if (hUM.aUs.Y2qf(this.EYFP()))
                            {
                                // Uses culture-sensitive string.StartsWith against the current
                                // title.
                                if (this.NY5Y().Text.StartsWith(this.EYFP()))
                                {
                                    int index = e.Value;
                                    this.NYF8(true);
                                    // The selection starts at index with length Text.Length. For
                                    // example, text "apple" and index 2 give the title "ap", and
                                    // index 9 gives "apple".
                                    this.InnerBox().Select(index, this.Text.Length);
                                    // Title keeps only the typed prefix; MathExtensions.Min bounds the index
                                    // by the text length so Substring stays in range.
                                    this.DYFW(this.Text.Substring(0, global::MathUtilities.MathExtensions.Min(index, this.Text.Length)));
                                }
                            }
                        }
                    }
                }
            }
            finally
            {
                if (guard != null)
                {
                    ((IDisposable)guard).Dispose();
                }
            }
        }
        protected override void sFx4()
        {
            base.sFx4();
        }

        [System.Runtime.CompilerServices.SpecialName]
        public void RYFV(bool value)
        {
            this.VY5u().popup.aYiG(value);
        }

        [System.Runtime.CompilerServices.SpecialName]
        public bool vYFp()
        {
            return this.searchPending;
        }

        [System.Runtime.CompilerServices.SpecialName]
        public void qYFv(bool value)
        {
            this.searchPending = value;
        }

        protected override void IFx2()
        {
        }

        protected override void cFxt(double value)
        {
            this.DYFW(null);

            IEnumerator<Qw3.kwG> enumerator = FHt.jHD.n2EQ<Qw3.kwG>(this.VY5u().FYQI(), new kHp.VHP<Qw3.kwG, bool>(item => item.Visible)).GetEnumerator();
            try
            {
                while (enumerator.MoveNext())
                {
                    enumerator.Current.Visible = true;
                }
            }
            finally
            {
                if (enumerator != null)
                {
                    enumerator.Dispose();
                }
            }
            this.uY5R().RYRn(new irxv.srxh(0d, 0d));

            // Unless a search is pending, LYJT is re-applied through YYS1 when Y2qf accepts it.
            if (!this.vYFp())
            {
                if (hUM.aUs.Y2qf(this.LYJT))
                {
                    this.YYS1(this.LYJT, true, false);
                }
            }
        }
        protected override xrnm.wrnp eFxG()
        {
            // Width is the widest item, capped by OYyi() when that is positive, but never narrower
            // than the control. Widest 300, OYyi 200 and Width 150 give 200; with OYyi 0 the
            // result is 300.
            double contentWidth = this.VY5u().WidestItemWidth;
            if (this.OYyi() > 0.0)
            {
                contentWidth = System.Math.Min(contentWidth, this.OYyi());
            }
            double width = System.Math.Max(contentWidth, this.Width);
            double height = System.Math.Ceiling(this.VY5u().Height);

            NrVy.prKz size = this.AYJV.OY3D();
            // The default height is the list height rounded up, plus AYJV's OY3D height and its
            // Top offset.
            xrnm.wrnp result = new xrnm.wrnp(width, height + size.Height + this.AYJV.Top);

            // With a positive NYyu() and more items than that, the height becomes the bottom of
            // pane NYyu()-1, capped by the list height, plus Top. For example, NYyu 5, 8 items,
            // pane 4 bottom 100, list 160 and Top 4 give 104.
            if (this.NYyu() > 0)
            {
                if (this.VY5u().GetItemCount() > this.NYyu())
                {
                    double bottom = this.VY5u().GetPane(this.NYyu() - 1).Bottom;
                    result.Height = global::MathUtilities.MathExtensions.Min(bottom, this.VY5u().Height) + this.AYJV.Top;
                }
            }
            // The size iYSP returns is what menuBinding and aY54 receive.
            result = this.iYSP(result);
            this.menuBinding.Height = result.Height;
            this.aY54(result.Width);
            return result;
        }
        [System.Runtime.CompilerServices.SpecialName]
        public override Qw3.kwG LFYZ()
        {
            return this.InnerBox().LFYZ();
        }

        private void OnInnerBoxChanged(object sender, EventArgs e)
        {
            // Matching runs only when Y2qf accepts the inner text and it differs from LYJT.
            if (hUM.aUs.Y2qf(this.XY5c()) && this.LYJT != this.XY5c())
            {
                int index = FHt.jHD.l2eg<Qw3.kwG>(this.Items, new rHg.wHn<Qw3.kwG>(this.MatchesInput));

                // A non-negative index counts as a match: the selection moves only if it differs,
                // and LYJT takes the typed text; otherwise hY5I receives the previous LYJT.
                if (index >= 0)
                {
                    if (this.sYSN() != index)
                    {
                        this.fYS0(index);
                    }
                    this.LYJT = this.XY5c();
                }
                else
                {
                    this.hY5I(this.LYJT);
                }
            }
            // The inner box is emptied on every change, whether or not an item matched.
            this.InnerBox().Text = "";

            this.cFNk(EventArgs.Empty);
            this.WYUT(true, true);
        }


        private void OnInnerBoxFocused(object sender, EventArgs e)
        {
            if (this.isFocusing)
            {
                return;
            }
            // DY4c records the text as it stood when focus arrived, before IYSf runs.
            this.DY4c = this.Text;
            this.IYSf();
            // If InnerBox().Focus() raises this handler again, the isFocusing check returns at
            // once.
            Disposal.DisposableAction guard = Disposal.DisposableAction.Set(new sHu.JHH<bool>(this.SetFocusing), this.isFocusing);
            try
            {
                this.InnerBox().Focus();
            }
            finally
            {
                if (guard != null)
                {
                    ((IDisposable)guard).Dispose();
                }
            }
            this.OnGotFocus(e);

            this.WYUT(true, false);
            // aY4n stores the selection index as it stands after focus handling.
            this.aY4n = this.sYSN();
        }

        private void OnMenuEvent(object sender, P7V.y7K e)
        {
            this.YFvo(e);
        }

        private void SetSelecting(bool value)
        {
            this.isSelecting = value;
        }

        private bool MatchesInput(Qw3.kwG item)
        {
            // An item matches only if its DYJs value is false, its text equals the typed text
            // exactly (case-sensitive) and KCm.HasMarker rejects it.
            return !Quaratia.Platform.Controls.ControlExtensions.GetProperty<bool>(item, wWE.mWT.DYJs) && item.Text == this.XY5c() && !sCQ.KCm.HasMarker(item);
        }

        private void SetFocusing(bool value)
        {
            this.isFocusing = value;
        }
    }
}

#pragma warning restore CS1591
