/*
 * Wraps an inner editor, reached through Hsyk(), and its InternalListBox, and exposes their row
 * selection, item movement, key lists and Can* flags as members of this generic container. The
 * Content_* handlers forward inner-part events to this object's own handler lists, each with its
 * own Add method or event accessor. LCRI and the BorderFillWidget setter carry one border colour
 * name down to the base, the editor and two further parts. The nested xxCP class holds one
 * column's index, header, width, check state and sort comparer, and tells the header whenever the
 * sortable state may have changed.
 */
using System;
using System.Collections.Generic;
using Quaratia.Constants;

namespace G0o
{
    public abstract partial class j0F<j0Y> : global::MelsaVan.Models.Grid.GridTrackSizeList where j0Y : Gnl.Unr, Q0N.D03
    {
        /// <summary>The selected rows.</summary>
        public IEnumerable<VnM.jni> jsTY()
        {
            // Returns a new list on every call, so callers get a snapshot that later changes to
            // the inner collection do not alter.
            List<VnM.jni> list = new List<VnM.jni>();
            // The (object) step in the cast below is needed because GnV.JnP and VnM.jni have no
            // compile-time conversion; the cast is checked at run time and throws
            // InvalidCastException for an item that is not a VnM.jni.
            foreach (GnV.JnP item in Hsyk().InternalListBox.xsJh())
            {
                list.Add((VnM.jni)(object)item);
            }
            return list;
        }

        public void Isyy()
        {
            // Both flags passed to UpdateItems are false here.
            Hsyk().UpdateItems(false, false);
        }

        public void usyT()
        {
            // When FsyE() is false, the inner editor is asked to edit its selected item with a
            // null argument and nothing else runs.
            if (!FsyE())
            {
                Hsyk().EditSelectedItem(null);
                return;
            }
            GnV.JnP current = rsTK();
            // The current item is applied only when one exists and IsActive is false; otherwise
            // nothing changes.
            if (current != null && !IsActive)
            {
                // ks73 runs before TsF3, so TsF3 is called only after current has been passed to
                // ks73.
                ks73(current, null);
                // TsF3 is given the first element of current.rs7e(), the key GnV.JnP.ksFi, and the
                // string that AsF1 reads from current under that same key.
                fnN.xn3.TsF3<string>(Wgh.zgc.First<GnV.JnP>(current.rs7e()), GnV.JnP.ksFi, fnN.xn3.AsF1<string>(current, GnV.JnP.ksFi));
            }
        }

        public IEnumerable<AxKeys> DisabledKeys
        {
            get
            {
                // The getter and setter use different InternalListBox methods (rsB9 and lsBH), and
                // neither keeps a copy here.
                return Hsyk().InternalListBox.rsB9();
            }
            set
            {
                Hsyk().InternalListBox.lsBH(value);
            }
        }

        public IEnumerable<AxKeys> ProhibitedKeys
        {
            get
            {
                // Same pattern as DisabledKeys, over a separate pair of list box methods (WsBV and
                // ysB2).
                return Hsyk().InternalListBox.WsBV();
            }
            set
            {
                Hsyk().InternalListBox.ysB2(value);
            }
        }

        public void Lsy0()
        {
            Hsyk().MoveUp();
        }

        public void osyv()
        {
            Hsyk().MoveDown();
        }

        public event EventHandler<QvZ.Sv4> Shown
        {
            add
            {
                // Handlers are kept in qsvl, which Content_Shown raises with this object as
                // sender.
                qsvl.Add(value, true);
            }
            remove
            {
                qsvl.Remove(value);
            }
        }

        private void Content_Shown(object sender, QvZ.Sv4 e)
        {
            qsvl.Raise(this, e);
        }

        private void Content_Loaded(object sender, EventArgs e)
        {
            RaiseLoaded(e);
        }

        private void Content_ActiveChanged(object sender, EventArgs e)
        {
            RaiseActiveChanged(e);
        }

        private void Content_Showing(object sender, EventArgs e)
        {
            RaiseShowing(e);
        }

        private void Content_NotShowing(object sender, EventArgs e)
        {
            RaiseNotShowing(e);
        }

        /// <summary>Adds a handler told when the rows' CanMoveUp changes.</summary>
        public void Ms0c(EventHandler value)
        {
            // Despite the summary, handlers added here go to JsvZ, which RaiseLoaded raises, so
            // they run when the content reports Loaded.
            JsvZ.Add(value, true);
        }

        private void RaiseLoaded(EventArgs e)
        {
            JsvZ.Raise(this, e);
        }

        /// <summary>Adds a handler told when the rows' CanMoveDown changes.</summary>
        public void qs0f(EventHandler value)
        {
            // Handlers go to TsvC, which RaiseActiveChanged raises when the content's
            // ActiveChanged handler runs.
            TsvC.Add(value, true);
        }

        private void RaiseActiveChanged(EventArgs e)
        {
            TsvC.Raise(this, e);
        }

        /// <summary>Adds a handler told when the rows' CanRemove changes.</summary>
        public void ls0d(EventHandler value)
        {
            // Handlers go to lsvb, which RaiseShowing raises from Content_Showing.
            lsvb.Add(value, true);
        }

        private void RaiseShowing(EventArgs e)
        {
            lsvb.Raise(this, e);
        }

        /// <summary>Adds a handler told when the rows' CanEdit changes.</summary>
        public void gs0F(EventHandler value)
        {
            // Handlers go to wsvD, which RaiseNotShowing raises from Content_NotShowing.
            wsvD.Add(value, true);
        }

        private void RaiseNotShowing(EventArgs e)
        {
            wsvD.Raise(this, e);
        }

        public bool CanMoveUp
        {
            get
            {
                // Each Can* property stores nothing here and reads and writes the inner editor's
                // flag directly.
                return Hsyk().CanMoveUp;
            }
            set
            {
                Hsyk().CanMoveUp = value;
            }
        }

        public bool CanMoveDown
        {
            get
            {
                return Hsyk().CanMoveDown;
            }
            set
            {
                Hsyk().CanMoveDown = value;
            }
        }

        public bool CanRemove
        {
            get
            {
                return Hsyk().CanRemove;
            }
            set
            {
                Hsyk().CanRemove = value;
            }
        }

        public bool CanDuplicate
        {
            get
            {
                return Hsyk().CanDuplicate;
            }
            set
            {
                Hsyk().CanDuplicate = value;
            }
        }

        public bool ExceedUrlParameterLength
        {
            get
            {
                // This property reads and writes the editor's CanEdit flag, not a value of its
                // own.
                return Hsyk().CanEdit;
            }
            set
            {
                Hsyk().CanEdit = value;
            }
        }

        protected override void LCRI(EventArgs e)
        {
            // The base runs first; the colour name then depends on IsEffectivelyActive(), with one
            // resource lookup for true and another for false, and the setter passes it on.
            base.LCRI(e);
            // The border colour name is chosen by os8R() each time this runs, and BorderFillWidget passes it on to the
            // inner parts.
            BorderFillWidget = IsEffectivelyActive() ? wxDc.FxDB.bJku(145828) : wxDc.FxDB.bJku(32224);
        }

        /// <summary>
        /// Forwards the border colour name to the base, then to each inner part; every part except the base
        /// is null-checked, so a part that does not exist yet is skipped.
        /// </summary>
        public override string BorderFillWidget
        {
            get { return base.BorderFillWidget; }
            set
            {
            // The base is set without a null check, before any inner part.
            base.BorderFillWidget = value;
            if (Hsyk() != null)
            {
                Hsyk().BorderFillWidget = value;
            }
            if (Gs0U != null)
            {
                Gs0U.BorderFillWidget = value;
            }
            if (Cs06 != null)
            {
                Cs06.BorderFillWidget = value;
            }
            }
        }

        public double ps0q()
        {
            // NsyZ() adds a fixed 30 to Gs0U's minimum width; for example a minimum width of 120
            // gives 150, or 120 when NsyZ() is false.
            return Gs0U.MinimumWidth + (NsyZ() ? 30d : 0d);
        }

        public double As0O()
        {
            // Sums GC4l(), Us0r's minimum height only when fC43() is true, and the heights of the
            // editor's Tsgl() and Lsg0() parts; for example 40 + 20 + 25 + 30 = 115 with fC43()
            // true, or 95 without the Us0r term.
            return GC4l() + (fC43() ? Us0r.MinimumHeight : 0d) + Hsyk().Tsgl().Height + Hsyk().Lsg0().Height;
        }

        /// <summary>
        /// Runs once per closed j0Y type, so each generic instantiation gets its own copies of
        /// these static fields.
        /// </summary>
        static j0F()
        {
            GsvM = hVv.VV2.DT1g(wxDc.FxDB.bJku(393294));
            rsvy = hVv.VV2.DT1g(wxDc.FxDB.bJku(88622));
            // A 10 by 6 RectD shared by all instances of the same j0Y type.
            nsvT = new global::Quaratia.RectD(10d, 6d);
        }

        private void SetShownEventEnabled(bool enabled)
        {
            // Only stores the flag in Asvv.
            Asvv = enabled;
        }

        private void usyx()
        {
            // FsTt(false) always runs; xsMg() follows only when EsTM() then returns true.
            FsTt(false);
            if (EsTM())
            {
                xsMg();
            }
        }

        private void Ysya()
        {
            // Same order as usyx: zsTV(false) first, then HsMH() only if OsTd() is true.
            zsTV(false);
            if (OsTd())
            {
                HsMH();
            }
        }

        public class xxCP
        {
            private int columnIndex;
            private j0Y header;
            private double width;
            private bool isChecked;
            private v0E.a0h sortComparer;

            public int ColumnIndex
            {
                get
                {
                    return columnIndex;
                }
                set
                {
                    columnIndex = value;
                }
            }

            public j0Y Header
            {
                get
                {
                    return header;
                }
                set
                {
                    header = value;
                    ((Q0N.D03)header).TClz(IsSortable);
                }
            }

            public double Width
            {
                get
                {
                    return width;
                }
                set
                {
                    width = value;
                }
            }

            public bool IsChecked
            {
                get
                {
                    return isChecked;
                }
                set
                {
                    isChecked = value;
                }
            }

            public v0E.a0h SortComparer
            {
                get
                {
                    return sortComparer;
                }
                set
                {
                    // Assigning the same comparer instance returns early, so the header is not
                    // notified again.
                    if (ReferenceEquals(sortComparer, value))
                    {
                        return;
                    }
                    sortComparer = value;
                    // With no header yet, the change is only stored; the Header setter sends the
                    // state later.
                    if (Header != null)
                    {
                        ((Q0N.D03)Header).TClz(IsSortable);
                    }
                }
            }

            public bool Descending
            {
                get
                {
                    // Without a comparer, Descending reads false and writes are ignored.
                    if (SortComparer != null)
                    {
                        return SortComparer.Nssh();
                    }
                    return false;
                }
                set
                {
                    if (SortComparer != null)
                    {
                        SortComparer.vssM(value);
                    }
                }
            }

            public bool IsSortable
            {
                get
                {
                    return SortComparer != null;
                }
                set
                {
                    // Setting true always builds a new comparer, even when one exists, replacing
                    // any earlier comparer and its direction. The comparer gets ColumnIndex as it
                    // is at this moment, so a later ColumnIndex change does not reach it. Values
                    // are compared by their ToString text in the current culture.
                    SortComparer = value
                        ? new v0E.a0h(ColumnIndex, (x, y) => string.Compare(x.ToString(), y.ToString(), StringComparison.CurrentCulture))
                        : null;
                }
            }
        }

        private partial struct BxCk
        {
            public int Top { get; private set; }

            public int Right { get; private set; }

            public int Bottom { get; private set; }

            public int Left { get; private set; }

            public bool IsEmpty
            {
                get
                {
                    // Only an inverted edge counts as empty: Left 5 with Right 3 is empty, but
                    // Left equal to Right (zero width) is not.
                    return Left > Right || Top > Bottom;
                }
            }
        }
    }
}
