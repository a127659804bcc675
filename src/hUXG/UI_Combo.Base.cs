/*
 * Manages a two-level selection for a grid-backed combo. There is an outer index into the list
 * returned by cUSV(), and an inner index (RUlc) into the children of the selected entry, or into
 * lUKQ's children when the outer index is -1. Attaching a row hooks the editor's text-changed
 * handler, and also the row event handler when B12G.C123.j1p9() is true; detaching unhooks them.
 * Key presses in a row editor either restore the stored text, commit and hand focus back to the
 * list, or move to the next entry. Item selection funnels into JUZs, which stores the computed
 * range in yUl1 and VUKo, while range-only changes go through RUZb; each raises its own registered
 * handlers.
 */
using System;

namespace hUXG
{
    public abstract partial class TUXY<kUX3> : WUWq.GridDefinition
        where kUX3 : YOL6.TOLR, qUXb.EUXj
    {
        /// <summary>
        /// Hooks the row editor events when a row is attached.
        /// </summary>
        /// <param name="row"></param>
        protected override void TLzI(MU4H.IU49 row)
        {
            base.TLzI(row);

            oU7I.AU7V editor = row.vU4o() as oU7I.AU7V;
            if (editor != null)
            {
                // The handler keeps RUux informed of whether the editor text still equals the
                // item's stored XObJ value.
                editor.eLzo(new EventHandler(EditorTextChanged));
            }

            if (B12G.C123.j1p9())
            {
                row.tOjb(new EventHandler<j1J6.r1JR>(RowEventHandler));
            }
        }

        /// <summary>
        /// Forwards row events to nUXR unchanged.
        /// </summary>
        private void RowEventHandler(object sender, j1J6.r1JR e)
        {
            nUXR(e);
        }

        /// <summary>
        /// Unhooks the row editor events when a row is detached.
        /// </summary>
        /// <param name="row"></param>
        protected override void tLzy(MU4H.IU49 row)
        {
            base.tLzy(row);

            oU7I.AU7V editor = row.vU4o() as oU7I.AU7V;
            if (editor != null)
            {
                // A new delegate over the same instance method is equal to the one added in TLzI,
                // so it identifies that subscription.
                editor.oLzQ(new EventHandler(EditorTextChanged));
            }

            if (B12G.C123.j1p9())
            {
                row.LOji(new EventHandler<j1J6.r1JR>(RowEventHandler));
            }
        }

        /// <summary>
        /// Handles keys pressed in the row editor.
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected override void rLl1(object sender, S18i.p18b e)
        {
            if (e.L18v())
            {
                return;
            }

            // Without CUSA(), the list's own key handling takes over entirely.
            if (!CUSA())
            {
                cUSV().YU66((MU4H.IU49)sender, e);
                return;
            }

            jUlg = false;
            RUux(false);

            MU4H.IU49 row = (MU4H.IU49)sender;
            XOFN.YOFg item = row.vO9I();
            xU7g.jU7r editor = (xU7g.jU7r)row.vU4o();

            if (item == null || editor == null)
            {
                // The message reports which of the two was null.
                throw new NullReferenceException(string.Format(lLQ0.ELQe.ULf1(404104), item == null, editor == null));
            }

            // Captured before any Escape reset below, so the Tab check and the commit comparison
            // see what was typed.
            string text = ((oU7I.AU7V)editor).Text;
            Quaratia.Constants.AxKeys key = e.Q18m();

            // Up and Down hand focus back to the list before OnRowKeyDown runs, so the list handles the
            // move instead of the editor's caret.
            if (key == Quaratia.Constants.AxKeys.Up || key == Quaratia.Constants.AxKeys.Down)
            {
                // Up and Down are marked handled here, so they also pass the handled checks below
                // and run through the commit steps.
                jUlg = true;
                if (cUSV() == null)
                {
                    throw new NullReferenceException(lLQ0.ELQe.ULf1(404158));
                }
                cUSV().Focus();
                OnRowKeyDown(e);
                e.J18n(true);
            }

            if (e.Q18m() == Quaratia.Constants.AxKeys.Escape)
            {
                RUux(true);
                // For a nUd5.yUdP item, the text is restored from the item returned by its vO9I()
                // instead.
                if (item is nUd5.yUdP)
                {
                    item = item.vO9I();
                }
                if (item == null)
                {
                    throw new NullReferenceException(lLQ0.ELQe.ULf1(404186));
                }
                ((oU7I.AU7V)editor).Text = global::Prototype.Library.Core.ControlExtensions.GetValue<string>(item, XOFN.YOFg.XObJ);
            }

            // Enter and Escape always count as handled; Tab or DbeRoman count only when YUK6
            // returns false for the typed text.
            e.J18n(e.L18v()
                || e.Q18m() == Quaratia.Constants.AxKeys.Enter
                || e.Q18m() == Quaratia.Constants.AxKeys.Escape);

            e.J18n(e.L18v()
                || ((e.Q18m() == Quaratia.Constants.AxKeys.Tab || e.Q18m() == Quaratia.Constants.AxKeys.DbeRoman)
                    && !YUK6.Invoke(text)));

            if (!e.L18v())
            {
                return;
            }

            // Typed text identical to the stored value gets the same RUux(true) call that the
            // text-changed handler would make.
            if (text == global::Prototype.Library.Core.ControlExtensions.GetValue<string>(item, XOFN.YOFg.XObJ))
            {
                RUux(true);
            }

            jUlg = true;
            if (cUSV() == null)
            {
                throw new NullReferenceException(lLQ0.ELQe.ULf1(404226));
            }
            cUSV().Focus();

            // When the item has children, its first child is passed to ALWB and vOFS.
            if (item.SOFl() != 0)
            {
                XOFN.YOFg firstChild = item.mOFa(0);
                item.ALWB(firstChild);
                item.vOFS(firstChild, true);
            }

            // In the yUug() case, the item's stored text is overwritten with AUuL(), the text of
            // the current selection, and no index move follows.
            if (yUug())
            {
                MUZD();
                global::Prototype.Library.Core.ControlExtensions.SetValue<string>(item, XOFN.YOFg.XObJ, AUuL());
                CUuN(false);
                return;
            }

            if (e.Q18m() != Quaratia.Constants.AxKeys.Enter)
            {
                return;
            }

            // Enter moves to the next entry unless the selection is already at the end; with
            // gU6K() of 5, index 4 stays put and index 2 becomes 3.
            if (HUuV() >= cUSV().gU6K() - 1)
            {
                return;
            }

            int index = HUuV();
            WUuI(index + 1);
        }

        /// <summary>
        /// Passes RUux whether the editor text matches the row item's stored value, or true when
        /// the editor has no row.
        /// </summary>
        private void EditorTextChanged(object sender, EventArgs e)
        {
            oU7I.AU7V editor = (oU7I.AU7V)sender;
            MU4H.IU49 row = ((XUkp.FUk2)editor).JLzs();

            if (row == null)
            {
                RUux(true);
                return;
            }

            XOFN.YOFg item = row.vO9I();
            RUux(editor.Text == global::Prototype.Library.Core.ControlExtensions.GetValue<string>(item, XOFN.YOFg.XObJ));
        }

        /// <summary>
        /// Adds the index to YUlN only if it is absent, so repeated calls keep a single entry; UUZq
        /// removes it and tUZL tests for it.
        /// </summary>
        public void EUZM(int index)
        {
            if (!YUlN.Contains(index))
            {
                YUlN.Add(index);
            }
        }

        public void UUZq(int index)
        {
            YUlN.Remove(index);
        }

        public bool tUZL(int index)
        {
            return YUlN.Contains(index);
        }

        /// <summary>
        /// The selected index of the list.
        /// </summary>
        public int HUuV()
        {
            return cUSV().KUP9();
        }

        /// <summary>
        /// Outside JUZs (KUlV false) and with CUSA() true, the change goes through bUZT with the
        /// current inner index, so item, range and events update together; otherwise only the
        /// list's index is set.
        /// </summary>
        public void WUuI(int index)
        {
            if (cUSV().KUP9() == index)
            {
                return;
            }

            if (!KUlV && CUSA())
            {
                bUZT(index, tUu1());
                return;
            }

            cUSV().EUPH(index);
        }

        /// <summary>
        /// The selected index inside the selected entry.
        /// </summary>
        public int tUu1()
        {
            return RUlc;
        }

        /// <summary>
        /// Routes like WUuI but without the CUSA() check: outside JUZs it reselects through bUZT
        /// with the current outer index, and inside JUZs it only stores RUlc.
        /// </summary>
        public void kUuU(int index)
        {
            if (tUu1() == index)
            {
                return;
            }

            if (!KUlV)
            {
                bUZT(HUuV(), index);
            }
            else
            {
                RUlc = index;
            }
        }

        /// <summary>
        /// The currently selected item, or null when nothing is selected.
        /// </summary>
        public XOFN.YOFg HUuA()
        {
            // For example, HUuV() -1 and tUu1() 2 yield lUKQ's child 2, while HUuV() 3 yields
            // child 2 of SelectedItem.
            if (tUu1() == -1)
            {
                return null;
            }

            if (HUuV() == -1)
            {
                return lUKQ.mOFa(tUu1());
            }

            return SelectedItem.mOFa(tUu1());
        }

        public void IUuM(XOFN.YOFg item)
        {
            JUZs(item, true);
        }

        public void uUKU(EventHandler handler)
        {
            aUlI.Add(handler, true);
        }

        public void qUKO(EventHandler handler)
        {
            aUlI.Remove(handler);
        }

        private void RaiseSelectedItemChanged()
        {
            aUlI.Raise(this, EventArgs.Empty);
        }

        public string AUuL()
        {
            return sUZt(HUuV(), tUu1());
        }

        public bool SUus()
        {
            return HUuA() is kUX3;
        }

        /// <summary>
        /// Selects the given item, records the change and scrolls it into view.
        /// </summary>
        /// <param name="item"></param>
        /// <param name="record"></param>
        protected void JUZs(XOFN.YOFg item, bool record = true)
        {
            // Also returns when both are null, so clearing an empty selection raises nothing.
            if (ReferenceEquals(item, HUuA()))
            {
                return;
            }

            // While KUlV is set, WUuI and kUuU write the indexes directly instead of calling bUZT,
            // which would call back into JUZs.
            KUlV = true;

            ValueTypes.ValuePair<int, int> range = GUZi(item);
            yUl1 = range;
            WUuI(range.First);
            kUuU(range.Second);

            // The extra text is appended only when a recorded change clears the selection.
            VUKo.jMJC = string.Format(lLQ0.ELQe.ULf1(404274), range.First, range.Second,
                record && item == null ? lLQ0.ELQe.ULf1(404300) : "");

            if (record)
            {
                VUKo.iMJE();
            }

            if (item != null)
            {
                VUKo.VMJt(range.First, range.Second);
            }

            if (record && item == null)
            {
                BUS8(false);
            }

            UUZY();
            // KUlV is cleared before scrolling and raising the event, so handlers that set indexes
            // take the full bUZT path.
            KUlV = false;
            bUZ9();
            RaiseSelectedItemChanged();
        }

        public void bUZ9()
        {
            nUZH(HUuA(), true);
        }

        /// <summary>
        /// Scrolls the list so that the given item is visible.
        /// </summary>
        /// <param name="item"></param>
        /// <param name="alignLeft"></param>
        protected void nUZH(XOFN.YOFg item, bool alignLeft = false)
        {
            if (item == null)
            {
                return;
            }

            global::Quaratia.Geometry.Vector2D location = item.uO9r();

            // With no outer selection and alignLeft, the target moves to the top and is shifted by
            // the current horizontal scroll offset.
            if (HUuV() == -1 && alignLeft)
            {
                location.Y = 0d;
                location.X = location.X + cUSV().hUPM().ScrollLocation.X;
            }

            Quaratia.UI.Controls.ControlHost view = cUSV().hUPM();
            // The area handed to ScrollIntoView is item.Size placed at location, with 10 added to
            // it.
            view.ScrollIntoView(item.Size.SizeMove(location) + 10d, true);
        }

        protected void bUZT(int index, int subIndex)
        {
            // When aUSG() holds, lUKQ's last child is always taken from lUKQ itself; with 4
            // children, a subIndex of 3 forces index to -1.
            if (aUSG() && subIndex == lUKQ.SOFl() - 1)
            {
                index = -1;
            }

            if (index == -1)
            {
                // A subIndex of -1 clears the selection by passing null.
                IUuM(subIndex != -1 ? eVaz.mVap.yVRs<XOFN.YOFg>(lUKQ, subIndex) : null);
            }
            else
            {
                IUuM(subIndex != -1 ? eVaz.mVap.yVRs<XOFN.YOFg>(cUSV(), index).mOFa(subIndex) : null);
            }
        }

        /// <summary>
        /// Replaces the end of VUKo's current range and applies the result through RUZb; an
        /// unchanged value does nothing.
        /// </summary>
        private void SetSelectionRangeEnd(int value)
        {
            ValueTypes.ValuePair<int, int> range = VUKo.HMJn();
            if (value == range.Second)
            {
                return;
            }

            range.Second = value;
            RUZb(range);
        }

        /// <summary>
        /// Same as SetSelectionRangeEnd, but for the start of the range.
        /// </summary>
        private void SetSelectionRangeStart(int value)
        {
            ValueTypes.ValuePair<int, int> range = VUKo.HMJn();
            if (value == range.First)
            {
                return;
            }

            range.First = value;
            RUZb(range);
        }

        public void qUui(XOFN.YOFg item)
        {
            ValueTypes.ValuePair<int, int> range = GUZi(item);

            // When the current item is a kUX3, the start comes from cUS2() instead of the item's
            // own range.
            if (SUus())
            {
                range.First = cUS2();
            }

            // When XUS6() holds, the end of the last stored range is kept.
            if (XUS6())
            {
                range.Second = yUl1.Second;
            }

            RUZb(range);
        }

        public void mUKM(EventHandler handler)
        {
            AUly.Add(handler, true);
        }

        public void VUKq(EventHandler handler)
        {
            AUly.Remove(handler);
        }

        private void RaiseSelectionRangeChanged()
        {
            AUly.Raise(this, EventArgs.Empty);
        }

        protected void RUZb(ValueTypes.ValuePair<int, int> range)
        {
            // When aUSG() holds, no range is applied while the inner selection or the new end sits
            // on lUKQ's last child; with an empty lUKQ, last is -1, so an inner index of -1 also
            // blocks it.
            int last = lUKQ.SOFl() - 1;
            if (aUSG())
            {
                if (tUu1() == last || range.Second == last)
                {
                    return;
                }
            }

            // Stored in yUl1 so that qUui's XUS6 path can reuse this end later.
            yUl1 = range;
            VUKo.iMJd(range.First, range.Second);
            UUZY();
            RaiseSelectionRangeChanged();
        }
    }
}
