/*
 * Shows a list of option objects as rows, as check items or as plain text items, and keeps the
 * `options` list index-for-index in step with the rows in `DU5J`. Every path that adds, removes,
 * moves or rebuilds rows changes `options` at the same index, and `mai`, `LaV` and
 * `HandleItemCheckedChanged` depend on that match. Check-state changes flow from each check item
 * through `HandleItemCheckedChanged` into `options` and then out to weakly held listeners. When
 * `multiSelect` is false, both `ApplySelectionMode` and the change handler leave at most one row
 * selected.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.CompilerServices;
using Quaratia.Platform;
using Quaratia.Constants;
using HUwh;

namespace hlJ
{
    public class Xl8 : yU6B.OU6i
    {
        /// <summary>
        /// Parallel to the rows: entry i belongs to row i, so every edit must touch both at the
        /// same index.
        /// </summary>
        private List<SOPd.IOPt> options;
        private readonly pIyO.SimpleWeakEvent selectionChangedHandlers;
        /// <summary>
        /// Read only when `Aa9` rebuilds the rows, so changing it later does not convert rows that
        /// already exist.
        /// </summary>
        private bool useCheckBoxes;
        private bool multiSelect;
        /// <summary>
        /// Applied only as `CreateCheckItem` builds a row, so changing it later leaves existing
        /// rows at their old size.
        /// </summary>
        private ControlSize itemSize;

        [SpecialName]
        public void eaG(EventHandler handler)
        {
            this.selectionChangedHandlers.Add(handler, true);
        }

        [SpecialName]
        public void PaE(EventHandler handler)
        {
            this.selectionChangedHandlers.Remove(handler);
        }

        private void RaiseSelectionChanged(EventArgs args)
        {
            this.selectionChangedHandlers.Raise(this, args);
        }

        /// <summary>
        /// Turning `multiSelect` on here runs `ApplySelectionMode`, which returns at once because
        /// the mode is now multi-select.
        /// </summary>
        public Xl8()
        {
            this.selectionChangedHandlers = new pIyO.SimpleWeakEvent();
            this.eaA(true);
            this.faL(true);
            this.DU5J.yOjF(new EventHandler<S18i.p18b>(this.HandleKeyDown));
        }

        /// <summary>
        /// Space toggles the current row through `LaV` and marks the key as handled, unless `L18v`
        /// or `zLXd` returns true, in which case the key passes on untouched.
        /// </summary>
        private void HandleKeyDown(object sender, S18i.p18b args)
        {
            if (args.Q18m() != AxKeys.Space)
            {
                return;
            }
            if (args.L18v())
            {
                return;
            }
            if (this.zLXd())
            {
                return;
            }
            this.LaV();
            args.J18n(true);
        }

        [SpecialName]
        public bool baO()
        {
            return this.useCheckBoxes;
        }

        [SpecialName]
        public void eaA(bool value)
        {
            this.useCheckBoxes = value;
        }

        [SpecialName]
        public bool gaq()
        {
            return this.multiSelect;
        }

        [SpecialName]
        public void faL(bool value)
        {
            if (this.multiSelect != value)
            {
                this.multiSelect = value;
                this.ApplySelectionMode();
            }
        }

        [SpecialName]
        public List<SOPd.IOPt> was()
        {
            return this.options;
        }

        [SpecialName]
        public void Aa9(List<SOPd.IOPt> value)
        {
            this.DU5J.cOFv(true);
            // The rows are copied into a list first, so each old check item loses its change
            // handler before the rows are replaced and can no longer write into the new `options`.
            foreach (XOFN.YOFg item in eVaz.mVap.lVD1<XOFN.YOFg>(this.Items))
            {
                IUwm check = item as IUwm;
                if (check != null)
                {
                    check.uUtt(new EventHandler(this.HandleItemCheckedChanged));
                }
            }
            this.DU5J.UUDn();
            if (value != null)
            {
                // Only the check-item branch wires up `HandleItemCheckedChanged`; plain text rows
                // show `HOPn()` and never report check changes.
                if (this.baO())
                {
                    foreach (SOPd.IOPt option in value)
                    {
                        IUwm check = this.CreateCheckItem(option);
                        this.DU5J.xUDB(check);
                    }
                }
                else
                {
                    foreach (SOPd.IOPt option in value)
                    {
                        this.DU5J.xUDB(new nUd5.yUdP(option.HOPn(), null, AxStringAlignment.Near, AxStringAlignment.Center, ControlSize.Small, true));
                    }
                }
                // The caller's list is stored as it is, not copied, so later changes the caller
                // makes to it can leave it out of step with the rows.
                this.options = value;
            }
            else
            {
                this.options = new List<SOPd.IOPt>();
            }
            this.ApplySelectionMode();
            this.DU5J.rOFn();
        }

        [SpecialName]
        public ControlSize HaT()
        {
            return this.itemSize;
        }

        [SpecialName]
        public void Taj(ControlSize value)
        {
            this.itemSize = value;
        }

        private IUwm CreateCheckItem(SOPd.IOPt option)
        {
            IUwm check = new IUwm(option);
            check.JUtU(AxStringTrimming.EllipsisCharacter);
            check.EUtB(true);
            check.zUtG(this.HaT());
            check.uUtw(new EventHandler(this.HandleItemCheckedChanged));
            return check;
        }

        /// <summary>
        /// Single-select cleanup keeps the first selected row and clears the rest; if rows 1 and 2
        /// are both selected, only row 1 stays selected, and if none is selected, nothing changes.
        /// </summary>
        private void ApplySelectionMode()
        {
            if (this.gaq())
            {
                return;
            }
            IUwm kept = null;
            foreach (XOFN.YOFg item in this.Items)
            {
                IUwm check = (IUwm)item;
                if (check.Selected)
                {
                    kept = check;
                    break;
                }
            }
            foreach (XOFN.YOFg item in this.Items)
            {
                IUwm check = (IUwm)item;
                if (check != kept)
                {
                    check.Selected = false;
                }
            }
        }

        [SpecialName]
        public SOPd.IOPt mai()
        {
            // `zUCW()` returns -1 when no row is current, so null is returned instead of indexing
            // `options`.
            if (this.DU5J.zUCW() == -1)
            {
                return null;
            }
            return this.options[this.DU5J.zUCW()];
        }

        private void HandleItemCheckedChanged(object sender, EventArgs args)
        {
            IUwm changed = (IUwm)sender;
            // In single-select mode, selecting one row clears every other row before the new state
            // is copied back.
            if (!this.gaq() && changed.Selected)
            {
                foreach (XOFN.YOFg item in this.Items)
                {
                    IUwm other = (IUwm)item;
                    if (other != changed)
                    {
                        other.Selected = false;
                    }
                }
            }
            // The row's position found by `CUDf` serves as its index in `options`, so this line
            // holds only while the two lists match.
            this.options[this.DU5J.CUDf(changed)].Selected = changed.Selected;
            this.RaiseSelectionChanged(EventArgs.Empty);
        }

        public void jag(SOPd.IOPt option)
        {
            // Inserts at the index that `UUDQ()` returns.
            this.YaN(this.DU5J.UUDQ(), option);
        }

        public void YaN(int index, SOPd.IOPt option)
        {
            // Always builds a check item, whatever `useCheckBoxes` is set to.
            IUwm check = this.CreateCheckItem(option);
            this.DU5J.aUD9(index, check);
            this.options.Insert(index, option);
        }

        public static void wac(object value)
        {
        }

        public override void RemoveItem(XOFN.YOFg item)
        {
            // The option is removed first because `CUDf` can only find the row's index while the
            // row is still in the list.
            this.options.RemoveAt(this.DU5J.CUDf(item));
            this.DU5J.lUDE(item);
        }

        protected override void MoveSelectedItem(int offset)
        {
            int index = this.DU5J.zUCW();
            if (index < 0)
            {
                return;
            }
            int newIndex = index + offset;
            // Moves that would leave the list do nothing; for example, index 0 with offset -1
            // gives -1 and returns.
            if (newIndex <= -1)
            {
                return;
            }
            if (newIndex >= this.DU5J.SOFl())
            {
                return;
            }
            XOFN.YOFg item = this.DU5J.pUCd();
            // Calls `base.RemoveItem`, not the override, so `options` is not shortened here; the
            // option is moved by hand at the end instead.
            base.RemoveItem(item);
            this.DU5J.aUD9(newIndex, item);
            this.DU5J.pUCX(newIndex);
            SOPd.IOPt option = this.options[index];
            this.options.RemoveAt(index);
            this.options.Insert(newIndex, option);
        }

        protected override void MoveSelectedItemsTo(int targetIndex)
        {
            if (eVaz.mVap.IsEmpty((object)this.DU5J))
            {
                return;
            }
            using (IDisposable update = this.VOFf(true))
            {
                List<int> indices = eVaz.mVap.pVDM<int>(this.DU5J.GURX);
                indices.Reverse();
                // Shifts the target past the selected rows above it; with rows 1 and 3 selected
                // and target 5, two indices lie below 5, so `insertIndex` is 3, which is where the
                // old row 5 ends up after both removals.
                int insertIndex = targetIndex - eVaz.mVap.Count<int>((IEnumerable<int>)indices, new Predicate<int>(index => index < targetIndex));
                List<XOFN.YOFg> movedItems = eVaz.mVap.lVD1<XOFN.YOFg>(eVaz.mVap.Select<int, XOFN.YOFg>((IEnumerable<int>)indices, new LVaf.gVah<int, XOFN.YOFg>(index => this.DU5J.zUDh(index))));
                List<SOPd.IOPt> movedOptions = eVaz.mVap.lVD1<SOPd.IOPt>(eVaz.mVap.Select<int, SOPd.IOPt>((IEnumerable<int>)indices, new LVaf.gVah<int, SOPd.IOPt>(index => this.options[index])));
                foreach (XOFN.YOFg item in movedItems) this.DU5J.lUDE(item);
                foreach (SOPd.IOPt option in movedOptions) this.options.Remove(option);
                // Each row is inserted at the same index, so later inserts push earlier ones down;
                // if `GURX` lists indices in ascending order, the reversal above keeps the moved
                // rows in their original order.
                foreach (XOFN.YOFg item in movedItems) this.DU5J.aUD9(insertIndex, item);
                foreach (SOPd.IOPt option in movedOptions) this.options.Insert(insertIndex, option);
                // Passes the range that starts at `insertIndex` and spans `QUPj().Count` rows.
                this.DUPN(insertIndex, insertIndex + this.QUPj().Count - 1);
                this.AUPg(EventArgs.Empty);
            }
        }

        public void LaV()
        {
            if (this.baO())
            {
                // With check items, the current row itself is toggled, so the change goes through
                // that row's handler; without them, only the option's flag is flipped and no event
                // is raised.
                IUwm check = (IUwm)this.DU5J.pUCd();
                if (check == null)
                {
                    return;
                }
                check.Selected = !check.Selected;
                return;
            }
            int index = this.DU5J.zUCW();
            if (index < 0)
            {
                return;
            }
            // Guards against a current row that has no matching option.
            if (index >= this.options.Count)
            {
                return;
            }
            SOPd.IOPt option = this.options[index];
            option.Selected = !option.Selected;
        }

        public void gaI()
        {
            foreach (XOFN.YOFg item in this.Items)
            {
                ((IUwm)item).Selected = true;
            }
        }

        public void May()
        {
            foreach (XOFN.YOFg item in this.Items)
            {
                ((IUwm)item).Selected = false;
            }
        }

        /// <summary>
        /// Returns true for an empty list, since no option is unselected.
        /// </summary>
        public bool Ja1()
        {
            foreach (SOPd.IOPt option in this.options)
            {
                if (!option.Selected)
                {
                    return false;
                }
            }
            return true;
        }

        [SpecialName]
        public IEnumerable<SOPd.IOPt> HaY()
        {
            foreach (SOPd.IOPt option in this.options)
            {
                if (option.Selected)
                {
                    yield return option;
                }
            }
        }

        public void gaU(SOPd.IOPt option, string text)
        {
            // `IndexOf` returns -1 when the option is missing, and that value goes straight to
            // `zUDh`.
            int index = this.options.IndexOf(option);
            this.DU5J.zUDh(index).jLZp(text);
        }
    }
}
