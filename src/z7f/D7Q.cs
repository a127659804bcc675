/*
 * Base class for an element that hit-tests a point against rectangles it keeps (jDx, pDr, bDI,
 * mouseOverRect and the sub-item list pDc). It routes the result to the item from h7t() and the
 * controller from c7X(). Point handlers toggle expansion through S7n, flip the item's dropdown
 * flag, forward hits to sub-items, change the selection and raise controller events. Hover state
 * is built up in BLZc and cleared in OLZV, so text shown with kS3 is hidden again with nSG.
 * Subclasses fill the rectangles and may claim points in LLZM.
 */
using System;
using System.Collections.Generic;

namespace z7f
{
    public abstract class D7Q : l7E.i7G
    {
        protected global::Geometry.Rect jDx;
        protected global::Geometry.Rect pDr;
        private bool mousePressed;
        private bool mouseOver;
        /// <summary>
        /// A rectangle's list position is the index passed to m7e, wLZo, KLZZ and FLZj, so the
        /// order must match the item's indexing.
        /// </summary>
        protected List<global::Geometry.Rect> pDc;
        private global::Geometry.Rect mouseOverRect;
        internal global::Geometry.Rect bDI;
        /// <summary>
        /// -1 means no sub-item is under the pointer; lastMouseIndex keeps the previous value so
        /// item text is refreshed only when the index changes.
        /// </summary>
        private int mouseIndex;
        private int lastMouseIndex;
        private bool wasOverHotItem;
        /// <summary>
        /// Records whether the pointer was over bDI on the last move, so kS3 is called once on
        /// entry and nSG once on exit.
        /// </summary>
        private bool hoverTextShown;

        public D7Q(fD0.rDe a) : base(a)
        {
            pDc = new List<global::Geometry.Rect>();
            mouseIndex = -1;
            lastMouseIndex = -1;
        }

        protected SZF.TZL c7X()
        {
            return h7t().nCS();
        }

        protected bool Current
        {
            get { return h7t().Current; }
        }

        protected bool D7u()
        {
            return h7t().qCF();
        }

        private bool MousePressed
        {
            get { return mousePressed; }
            set { mousePressed = value; }
        }

        protected bool MouseOver
        {
            get { return mouseOver; }
            private set { mouseOver = value; }
        }

        private bool IsVariationFocused
        {
            get { return h7t().VCh(); }
        }

        private bool IsDropdown
        {
            get { return h7t().BCb(); }
            set { h7t().YCi(value); }
        }

        public global::Geometry.Rect Q74()
        {
            return mouseOverRect;
        }

        protected void K78(global::Geometry.Rect a)
        {
            mouseOverRect = a;
        }

        protected int a72()
        {
            return mouseIndex;
        }

        private void SetMouseIndex(int a)
        {
            mouseIndex = a;
        }

        internal override void KLZN(global::Quaratia.Geometry.Vector2D a)
        {
            SZF.TZL.FZ8();
            bool toggled = false;
            // The Width check skips an empty jDx; a hit toggles through S7n but does not return,
            // so the selection logic below still runs.
            if (jDx.Width > 0 && jDx.Contains(a))
            {
                S7n();
                toggled = true;
            }
            // A point on a sub-item whose m7e is false leaves the selection alone; nLZx passes
            // that sub-item to wLZo.
            if (!I7v(a))
            {
                bool wasCurrent = Current;
                IEnumerable<fD0.rDe> selection = c7X().FuT();
                // Clicking one member of a multi-selection keeps the selection, so that nLZx can
                // narrow it later; setting MousePressed blocks the dLZ1 action there.
                if (eVaz.mVap.Count((object)selection) > 1)
                {
                    MousePressed = true;
                    if (!eVaz.mVap.IVRU<fD0.rDe>(selection, h7t()))
                        c7X().Cu9(h7t());
                }
                else
                {
                    // True when this press made the item current, or when Sus() was another item;
                    // pressing the already selected, current item leaves it false, so nLZx may
                    // call LZJ.
                    MousePressed = (!wasCurrent && Current) || !ReferenceEquals(c7X().Sus(), h7t());
                    c7X().Cu9(h7t());
                }
            }
            c7X().KLW4(new zgsV.Fgsc(h7t(), toggled));
        }

        private bool I7v(global::Quaratia.Geometry.Vector2D a)
        {
            // Only a containing rectangle whose m7e is false counts as a hit; containing
            // rectangles with m7e true are skipped.
            for (int i = 0; i < pDc.Count; i++)
            {
                global::Geometry.Rect l = pDc[i];
                if (!l.Contains(a))
                    continue;
                if (!m7e(i))
                    return true;
            }
            return false;
        }

        public void S7n()
        {
            // Collapses when i7m() is true, otherwise expands; the item is selected afterwards
            // only when CO95() holds.
            if (i7m())
                c7X().Collapse(h7t(), true, true);
            else
                c7X().Expand(h7t(), true, true, true);
            if (CO95())
                c7X().Cu9(h7t());
        }

        protected bool m7e(int a)
        {
            return h7t().ADW(a);
        }

        protected void e70(xAkU.PAk1 a, global::Geometry.Rect b)
        {
            gUig.yUir.Current.mUBQ(a, b, !i7m(), CO95());
        }

        internal override void nLZx(global::Quaratia.Geometry.Vector2D a)
        {
            bool handled = false;
            // Toggles only when the point is in pDr, hover is active, and both D7u and CO95 allow
            // it.
            if (D7u() && pDr.Contains(a) && MouseOver && CO95())
            {
                IsDropdown = !IsDropdown;
                c7X().VSV(h7t(), -1);
                handled = true;
            }

            // Only the first matching sub-item gets wLZo, together with its own rectangle.
            for (int i = 0; i < pDc.Count; i++)
            {
                global::Geometry.Rect item = pDc[i];
                if (item.Contains(a) && !m7e(i))
                {
                    h7t().wLZo(i, item);
                    handled = true;
                    break;
                }
            }

            if (!handled)
            {
                IEnumerable<fD0.rDe> selection = c7X().FuT();
                // Releasing on one member of a multi-selection narrows the selection to this item.
                if (eVaz.mVap.Count((object)selection) > 1 && eVaz.mVap.IVRU<fD0.rDe>(selection, h7t()))
                {
                    c7X().Cu9(h7t());
                }
                else if (!MousePressed && Current && IsVariationFocused && !c7X().ReadOnly && CO95())
                {
                    global::Geometry.Rect hotRect = dLZ1();
                    if (hotRect.Contains(a) && MouseOver)
                        c7X().LZJ(h7t());
                }
            }

            // Points on jDx raise no GLW5 event, because KLZN already handled them with S7n.
            if (jDx.Contains(a))
                return;

            B148.r144 args = new B148.r144(this);
            args.C14R(handled);
            c7X().GLW5(args);
        }

        internal override void nLZr(global::Quaratia.Geometry.Vector2D a)
        {
            SZF.TZL.FZ8();
            // The early returns give jDx, pDr, sub-items and LLZM priority; only other points
            // reach CZt and ELZm. The Q74 toggle does not return.
            if (jDx.Contains(a))
                return;
            if (D7u() && pDr.Contains(a))
                return;
            if (D7u() && Q74().Contains(a) && CO95())
                IsDropdown = !IsDropdown;

            if (eVaz.mVap.eV7W<global::Geometry.Rect>(pDc, new Func<global::Geometry.Rect, int, bool>((r, i) => r.Contains(a) && !m7e(i))))
                return;
            if (LLZM(a))
                return;

            c7X().CZt(new B148.r144(this));
            h7t().ELZm();
        }

        /// <summary>
        /// Override to claim a point; returning true stops nLZr before CZt and ELZm.
        /// </summary>
        protected virtual bool LLZM(global::Quaratia.Geometry.Vector2D point) { return false; }

        public override void XLZg(global::Quaratia.Geometry.Vector2D a) { D7w(a); }

        internal override void BLZc(global::Quaratia.Geometry.Vector2D a)
        {
            SetMouseIndex(-1);
            // Takes the first containing rectangle without checking m7e, unlike the paths that
            // forward hits to sub-items.
            for (int i = 0; i < pDc.Count; i++)
            {
                if (pDc[i].Contains(a))
                {
                    SetMouseIndex(i);
                    break;
                }
            }

            bool overButton = bDI.Contains(a);
            if (eVaz.mVap.jV7v<char>(h7t().xLZE()))
            {
                if (overButton)
                {
                    if (!hoverTextShown)
                        c7X().kS3(h7t(), h7t().xLZE(), true);
                }
                else if (hoverTextShown)
                {
                    c7X().nSG();
                }
            }
            // Updated even when there is no text, so the flag always follows the pointer.
            hoverTextShown = overButton;

            global::Geometry.Rect? hotItem = S7W();
            // The pointer counts as over the hot item once X reaches the item's left edge; Y and
            // the right edge are ignored.
            bool overHotItem = hotItem.HasValue && hotItem.Value.Left <= a.X;

            if (a72() != lastMouseIndex)
            {
                c7X().VSV(h7t(), -1);
                if (a72() == -1)
                {
                    c7X().nSG();
                }
                else
                {
                    string itemText = h7t().KLZZ(a72());
                    if (!string.IsNullOrEmpty(itemText))
                        c7X().kS3(h7t(), itemText, false);
                }
                lastMouseIndex = a72();
            }

            global::Geometry.Rect bounds = GO90().mA4m();
            // Runs on entering bounds and again on each crossing of the hot item's left edge; LLXf
            // gets null while over the hot item, otherwise this item.
            if (bounds.Contains(a) && (!MouseOver || overHotItem != wasOverHotItem))
            {
                if (!MouseOver)
                {
                    MouseOver = true;
                    OnMouseEnter(new q1JU.P1J1(Quaratia.Platform.AxMouseButtons.None, 0L, a, 0d, 0d, 0d, 0d, false));
                }
                c7X().LLXf(overHotItem ? null : h7t());
                c7X().VSV(h7t(), -1);
            }
            wasOverHotItem = overHotItem;
        }

        protected global::Geometry.Rect? S7W()
        {
            // Returns the first sub-item with m7e false for which FLZj, given the current hover
            // state, returns true, or null if none qualifies.
            for (int i = 0; i < pDc.Count; i++)
            {
                if (!m7e(i) && h7t().FLZj(i, MouseOver))
                    return pDc[i];
            }
            return null;
        }

        internal override void OLZV()
        {
            // Resets only when an index is set, so no VSV call happens when nothing was
            // highlighted.
            if (lastMouseIndex != -1 || a72() != -1)
            {
                c7X().VSV(h7t(), -1);
                SetMouseIndex(-1);
                lastMouseIndex = -1;
            }

            // iL06 fires once per hover, pairing with the OnMouseEnter call in BLZc.
            if (MouseOver)
            {
                MouseOver = false;
                iL06(new EventArgs());
                c7X().LLXf(null);
                c7X().VSV(h7t(), -1);
            }
        }

        public override void bLZU(S18i.p18b a)
        {
            Quaratia.Constants.AxKeys c = a.Q18m();
            // Space is marked handled only when D7u and CO95 allow the toggle; F2 is always marked
            // handled after tSH.
            if (c == Quaratia.Constants.AxKeys.Space)
            {
                if (D7u() && CO95())
                {
                    IsDropdown = !IsDropdown;
                    a.J18n(true);
                }
            }
            else if (c == Quaratia.Constants.AxKeys.F2)
            {
                c7X().tSH(h7t());
                a.J18n(true);
            }
        }
    }
}
