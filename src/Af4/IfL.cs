/*
 * A text-entry control built on an object listbox, whose filter box doubles as the edit field.
 * wCG1 creates the scroll view and listbox and registers the listbox via csDE. Text reads and
 * writes the filter box once its FvzP is set, and falls back to the stored Ds1j before that.
 * Typing fills in the rest of a matching item's text and selects the added part. Committing
 * selects the item whose text matches the entry. The autoCompleting and focusing flags stop their
 * handlers from running again while a nested call is in progress.
 */
using System;

namespace Af4
{
    public class IfL : Qf6.QfZ
    {
        private Quaratia.ObjectListbox<GnV.JnP> editor;

        private bool autoCompleting;

        private bool skipTextRestore;

        private bool focusing;

        [System.Runtime.CompilerServices.SpecialName]
        private P0y.H0b EditBox() => editor.FilterBox;

        [System.Runtime.CompilerServices.SpecialName]
        public string Csgz() => editor.FilterText;

        [System.Runtime.CompilerServices.SpecialName]
        public void qsPw(string a)
        {
            editor.FilterText = a;
        }

        [System.Runtime.CompilerServices.SpecialName]
        public override bool gCGl()
        {
            return true;
        }

        /// <summary>
        /// The text
        /// </summary>
        public override string Text
        {
            get
            {
                // Until the filter box has its FvzP, the value lives only in Ds1j, so the text can
                // be read before the box is ready.
                string result = EditBox().FvzP != null ? EditBox().Text : Ds1j;
                // Null becomes an empty string, so callers never get null back.
                if (result == null)
                {
                    result = "";
                }
                return result;
            }
            set
            {
                // The write is bracketed by bs3S(true) and bs3S(false), with Ds1j always updated
                // and the box updated only when ready.
                bs3S(true);
                Ds1j = value;
                if (EditBox().FvzP != null)
                {
                    EditBox().Text = value;
                }
                bs3S(false);
                Invalidate(true, false);
            }
        }

        [System.Runtime.CompilerServices.SpecialName]
        public string DsPh() => EditBox().Vvj6();

        [System.Runtime.CompilerServices.SpecialName]
        public void GsPM(string a)
        {
            EditBox().tvjr(a);
        }

        protected override void wCG1()
        {
            zsKT = new Quaratia.ObjectListboxScrollView<GnV.JnP>(wxDc.FxDB.bJku(393780));
            zsKT.hsgv(new global::Quaratia.RectD(1d));
            editor = new Quaratia.ObjectListbox<GnV.JnP>(zsKT, true);
            csDE(editor);
        }

        private void OnEditorTextChanged(object sender, S2p.ValueEventArgs<int> e)
        {
            // A text change raised by the handler's own Select or qsPw call returns here instead
            // of running the handler again.
            if (autoCompleting)
            {
                return;
            }
            // The guard is built from the flag's setter and current value, and is disposed in
            // finally so its effect is undone even if the body throws.
            Disposables.DisposableAction lUN = Disposables.DisposableAction.Guard(new ugr.Callback<bool>(SetAutoCompleting), autoCompleting);
            try
            {
                // The returned size is discarded; the call is made for its side effects of setting
                // the editor height and calling VskV.
                hCGx();
                if (!Xs3N() && gsk6() && NskK() != null && global::MelsaVan.StringExtensions.IsNotEmpty(Csgz()) && NskK().Text.StartsWith(Csgz()))
                {
                    // e.Value is used as the caret position. For example, with Text "apple" and a
                    // value of 2, "ple" is selected and the filter text becomes "ap". Min keeps
                    // Substring in range when the value is past the end.
                    int value = e.Value;
                    csP4(true);
                    EditBox().Select(value, Text.Length);
                    qsPw(Text.Substring(0, global::Shared.Numerics.NumberExtensions.Min(value, Text.Length)));
                }
            }
            finally
            {
                if (lUN != null)
                {
                    ((IDisposable)lUN).Dispose();
                }
            }
        }

        protected override void HCGG()
        {
            base.HCGG();
        }

        [System.Runtime.CompilerServices.SpecialName]
        public void ysPT(bool a)
        {
            xskC().usJ6.Dsag(a);
        }

        [System.Runtime.CompilerServices.SpecialName]
        public bool YsPv()
        {
            return skipTextRestore;
        }

        [System.Runtime.CompilerServices.SpecialName]
        public void AsPs(bool a)
        {
            skipTextRestore = a;
        }

        protected override void LCGE()
        {
        }

        protected override void PCGy(double a)
        {
            // The filter is cleared first, so rs7e lists every item before the hidden ones are
            // made visible again.
            qsPw(null);
            // The filter leaves out the visible items, so every hidden item is shown again.
            foreach (GnV.JnP item in Wgh.zgc.aTu2<GnV.JnP>(xskC().rs7e(), entry => entry.Visible))
            {
                item.Visible = true;
            }
            // Resets AskD to the origin.
            AskD().ssxQ(new global::Geometry.Vector2D(0d, 0d));
            // The stored text is reapplied through SsPZ only when it is non-empty and AsPs has not
            // set skipTextRestore.
            if (!YsPv() && global::MelsaVan.StringExtensions.IsNotEmpty(Ds1j))
            {
                SsPZ(Ds1j, true, false);
            }
        }

        protected override global::Quaratia.SizeD hCGx()
        {
            double num = xskC().gsJ3();
            // A positive ps37 caps the content width, and the result is never narrower than the
            // control's own Width.
            if (ps37() > 0.0)
            {
                num = Math.Min(num, ps37());
            }
            double width = Math.Max(num, Width);
            global::Quaratia.RectD sxQx = zsKT.Lsg0();
            global::Quaratia.SizeD result = new global::Quaratia.SizeD(width, Math.Ceiling(xskC().Height) + sxQx.Height + zsKT.Top);
            // When more items exist than Es3C allows, the height stops at the bottom of item
            // Es3C()-1. For example, with a limit of 5 and 8 items, it stops at the bottom of item
            // 4, but never goes past the list height.
            if (Es3C() > 0 && xskC().SsBM() > Es3C())
            {
                double bottom = xskC().xsBh(Es3C() - 1).Bottom;
                result.Height = global::Shared.Numerics.NumberExtensions.Min(bottom, xskC().Height) + zsKT.Top;
            }
            result = FsPz(result);
            editor.Height = result.Height;
            VskV(result.Width);
            return result;
        }

        [System.Runtime.CompilerServices.SpecialName]
        public override GnV.JnP FocusTarget() => EditBox().FocusTarget();

        private void OnEditorCommitted(object sender, EventArgs e)
        {
            // Nothing is looked up when the entry is empty or already equals Ds1j; in every case
            // the box is then cleared and focus-loss handling runs.
            if (global::MelsaVan.StringExtensions.IsNotEmpty(bskG()) && Ds1j != bskG())
            {
                int index = Wgh.zgc.fTq4<GnV.JnP>(Items, new HgT.ag8<GnV.JnP>(MatchesEnteredText));
                // A negative index means no item matched, and SskE is given the previous Ds1j.
                if (index < 0)
                {
                    SskE(Ds1j);
                }
                else
                {
                    // Fsku runs only when the matching index differs from the current sskJ.
                    if (sskJ() != index)
                    {
                        Fsku(index);
                    }
                    Ds1j = bskG();
                }
            }
            EditBox().Text = "";
            OnLostFocus(EventArgs.Empty);
            Invalidate(true, true);
        }

        private void OnControlGotFocus(object sender, EventArgs e)
        {
            // Focusing the edit box can raise this handler again; while the flag is set, that
            // nested call returns at once.
            if (focusing)
            {
                return;
            }
            // The text is saved in fsKG before focus moves.
            fsKG = Text;
            TsPA();
            Disposables.DisposableAction lUN = Disposables.DisposableAction.Guard(new ugr.Callback<bool>(SetFocusing), focusing);
            try
            {
                EditBox().Focus();
            }
            finally
            {
                if (lUN != null)
                {
                    ((IDisposable)lUN).Dispose();
                }
            }
            OnGotFocus(e);
            Invalidate(true, false);
            // JsKQ records sskJ() after focus handling has finished.
            JsKQ = sskJ();
        }

        private void ForwardEditorEvent(object sender, Cvq.gv7 e)
        {
            // Key strokes from the editor are raised again as this control's own key strokes.
            OnKeyStroke(e);
        }

        private void SetAutoCompleting(bool value)
        {
            autoCompleting = value;
        }

        private bool MatchesEnteredText(GnV.JnP item)
        {
            // An item matches only if its Ds1c value is false, its text equals bskG() exactly
            // (case-sensitive), and xswg returns false for it.
            return !fnN.xn3.AsF1<bool>(item, Qf6.QfZ.Ds1c) && item.Text == bskG() && !x0K.P0S.xswg(item);
        }

        private void SetFocusing(bool value)
        {
            focusing = value;
        }
    }
}
