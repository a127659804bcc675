/*
 * ArrangeProperties takes an owner's property entries in the order given by a key-based helper and
 * drops those that IsPropertyInUse rejects, unless owner.Eg1P() is true. It inserts the remaining
 * entries into list, returns the first inserted widget whose key matches Hg1M, and adjusts the
 * boxes of the first and last children. IsPropertyInUse decides per key, then falls back to
 * checking the widget's own state and recursing into its children. CreateUpdateScope hands back a
 * disposable built from IgyF and Ag1L.
 */
using System;
using System.Collections.Generic;
using Quaratia.Platform.Controls;

namespace YgcR {
    public partial class XgcC : WUWq.GridDefinition, RAki.OAkb, iVn9.sVns {
        private XOFN.YOFg ArrangeProperties(Yg1H.tg19 owner, ref hOM0.wOMe list)
        {
            XOFN.YOFg selected = null;
            WidgetSpecificProps lastKey = WidgetSpecificProps.None;
            // Captured before any insertion, so it is the list's original leading item, which may
            // be null.
            XOFN.YOFg first = eVaz.mVap.IV7D<XOFN.YOFg>(list);
            bool allShown = true;
            int index = 0;

            // The loop visits entries in the order this helper produces from owner.ng1h() using
            // the supplied key function.
            var ordered = (IEnumerable<KeyValuePair<WidgetSpecificProps, XOFN.YOFg>>)eVaz.mVap.vV7r<KeyValuePair<WidgetSpecificProps, XOFN.YOFg>, int>(
                owner.ng1h(),
                new LVaf.gVah<KeyValuePair<WidgetSpecificProps, XOFN.YOFg>, int>(mt.ebf.eeu));

            foreach (KeyValuePair<WidgetSpecificProps, XOFN.YOFg> entry in ordered) {
                // Filtered entries leave index unchanged and clear allShown; when owner.Eg1P() is
                // true, nothing is filtered.
                if (!owner.Eg1P() && !IsPropertyInUse(entry.Value, entry.Key, owner)) {
                    allShown = false;
                    continue;
                }

                // An entry already in the list is not inserted again, but it still advances index
                // so later insertions land after it.
                if (eVaz.mVap.IVRU<XOFN.YOFg>(list, entry.Value)) {
                    index++;
                    continue;
                }

                // HasIxStyle entries get a box of 0 and 0, and every other inserted entry gets 15
                // and 0.
                if (entry.Key == WidgetSpecificProps.HasIxStyle) {
                    entry.Value.KO99(new BAW8.BoundingBox(0d, 0d));
                } else {
                    entry.Value.KO99(new BAW8.BoundingBox(15d, 0d));
                }

                list.jOFu(index, entry.Value, true);
                index++;
                lastKey = entry.Key;

                // The selected == null test keeps only the first matching entry, even if a later
                // key also equals Hg1M.
                if (Hg1M.HasValue && selected == null && entry.Key == Hg1M.Value) {
                    selected = entry.Value;
                }
            }

            if (eVaz.mVap.yV7Q<XOFN.YOFg>(list.mOsB())) {
                XOFN.YOFg last = eVaz.mVap.Last<XOFN.YOFg>(list.mOsB());

                // When the list holds a single item that is also the original first, neither edge
                // is changed.
                if (!ReferenceEquals(last, first)) {
                    BAW8.BoundingBox bounds = last.WO9s();
                    // The last item's fourth box value becomes 11 if the last inserted key was
                    // HasIxStyle, otherwise 13.
                    int bottom = lastKey != WidgetSpecificProps.HasIxStyle ? 13 : 11;
                    last.KO99(new BAW8.BoundingBox(bounds.Left, bounds.Top, bounds.Right, (double)bottom));

                    if (first != null) {
                        bounds = first.WO9s();
                        first.KO99(new BAW8.BoundingBox(bounds.Left, bounds.Top, bounds.Right, 0d));
                    }
                }
            }

            // If no entry was filtered, visibility follows owner.Eg1P(); if any entry was
            // filtered, it is set to true.
            owner.kg1X().Visible = allShown ? owner.Eg1P() : true;
            return selected;
        }

        private bool IsPropertyInUse(XOFN.YOFg widget, WidgetSpecificProps prop, Yg1H.tg19 owner)
        {
            // These six keys always count as in use, whatever the widget holds.
            if (prop == WidgetSpecificProps.InputType
                || prop == WidgetSpecificProps.AssignRadio
                || prop == WidgetSpecificProps.Hint
                || prop == WidgetSpecificProps.Propagate
                || prop == WidgetSpecificProps.IsolateRadioButtons
                || prop == WidgetSpecificProps.IsolateSelectionButtons) {
                return true;
            }

            if (prop == WidgetSpecificProps.ShapeReferencePage) {
                // The direct cast requires mOFa(1) to be of this type, and this key returns here
                // without reaching the generic checks below.
                return !EVXj.StringExtensions.IsNullOrEmpty(((nUd5.yUdP)(object)widget.mOFa(1)).Text);
            }

            if (prop == WidgetSpecificProps.AssignSubmit) {
                return ((oOIL.zOIq)(object)widget.mOFa(1)).Text != AIVB.sIVi.UIVh(lLQ0.ELQe.ULf1(86822));
            }

            if (prop == WidgetSpecificProps.Selected) {
                // For Selected, Disable and Tooltip, a missing marker in Pg1t() falls through to
                // the generic widget checks rather than returning false.
                if (owner.Pg1t().Contains(lLQ0.ELQe.ULf1(15792)) || owner.Pg1t().Contains(lLQ0.ELQe.ULf1(15726))) {
                    return true;
                }
            }

            if (prop == WidgetSpecificProps.Disable) {
                if (owner.Pg1t().Contains(lLQ0.ELQe.ULf1(15792))
                    || owner.Pg1t().Contains(lLQ0.ELQe.ULf1(15726))
                    || owner.Pg1t().Contains(lLQ0.ELQe.ULf1(15220))
                    || owner.Pg1t().Contains(lLQ0.ELQe.ULf1(15852))
                    || owner.Pg1t().Contains(lLQ0.ELQe.ULf1(15666))
                    || owner.Pg1t().Contains(lLQ0.ELQe.ULf1(15608))) {
                    return true;
                }
            }

            if (prop == WidgetSpecificProps.Tooltip && owner.Pg1t().Contains(lLQ0.ELQe.ULf1(15342))) {
                return true;
            }

            KUQl.PUQK labeled = (object)widget as KUQl.PUQK;
            if (labeled != null && !EVXj.StringExtensions.IsNullOrEmpty(labeled.Text)) {
                return true;
            }

            HUwh.IUwm selectable = (object)widget as HUwh.IUwm;
            if (selectable != null && selectable.Selected) {
                return true;
            }

            Quaratia.Components.ComboBox textual = (object)widget as Quaratia.Components.ComboBox;
            // A combo box counts only if it has non-empty text and cOrm() is non-zero.
            if (textual != null && !EVXj.StringExtensions.IsNullOrEmpty(textual.Text) && textual.cOrm() != 0) {
                return true;
            }

            if ((object)widget is IgNh.InteractiveBrushTextBox) {
                return true;
            }

            // Children are searched depth-first with the same key, and the first match anywhere
            // returns true.
            foreach (XOFN.YOFg child in widget.mOsB()) {
                if (IsPropertyInUse(child, prop, owner)) {
                    return true;
                }
            }

            return false;
        }

        private System.IDisposable CreateUpdateScope()
        {
            return YVS5.dVSP.QVS4(new bVak.tVal<bool>(IgyF), Ag1L);
        }
    }
}
