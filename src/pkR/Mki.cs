/*
 * Base view that draws and tracks the pointer for one Ykd node of a tree of the type given by the
 * type parameter. Pointer moves update the node's hover flag through s7ck. s7ck runs the enter or
 * leave hook and asks the tree to refresh the node. An optional child control can be created and
 * removed. While it exists, the area it covers is not treated as hover and pointer presses there
 * are not passed to the base class. Helpers build 1- and 2-unit strokes from theme colours, draw
 * edge and centre lines, and compute a vertical offset within a 23-unit row.
 */
using DrxM;
using eVe;
using fAT;
using hOX;
using irxv;
using Rendering;
using jVJ;
using lrbk;
using NkX;
using MathUtilities;
using PrKP;
using rHg;
using RVZ;
using Shq;
using sWC;
using XrKJ;

namespace pkR
{
    public abstract class Mki<vkY> : eVB where vkY : AVr
    {
        /// <summary>
        /// Changed only through C7cs; it decides whether v7cm is built or torn down.
        /// </summary>
        private bool isControlShown;

        /// <summary>
        /// The child control made by NFwP while isControlShown is true; null otherwise and after
        /// removal.
        /// </summary>
        public UAv v7cm;

        protected Mki(OVo owner) : base(owner)
        {
        }

        protected abstract void PFwJ(FrbA context, Rendering.Stroke pen, wHn<Ykd<vkY>> predicate);

        public Ykd<vkY> a7ci()
        {
            return (Ykd<vkY>)JM0();
        }

        public vkY T7cF()
        {
            return a7ci().T7np();
        }

        public Rendering.Stroke f7c5()
        {
            WrKo color = TOf.Uqam().qq6o();
            return color.cnQc(1.0);
        }

        public Rendering.Stroke d7cJ()
        {
            WrKo color = TOf.Uqam().Lq6L();
            return color.cnQc(2.0);
        }

        public bool k7cd()
        {
            return a7ci().t7n0();
        }

        /// <summary>
        /// Exits early when the value is unchanged, so the hooks and the refresh run once per real
        /// change. The flag is stored on the node, so the node object holds the hover state rather
        /// than this view.
        /// </summary>
        public void s7ck(bool value)
        {
            if (a7ci().t7n0() == value)
            {
                return;
            }
            a7ci().B7nC(value);
            if (a7ci().t7n0())
            {
                bFwZ();
            }
            else
            {
                OFwb();
            }
            AVr owner = T7cF();
            if (owner != null)
            {
                owner.ffi(JM0(), true);
            }
        }

        public virtual void bFwZ()
        {
        }

        protected virtual void OFwb()
        {
        }

        internal override void UFdz(srxh point)
        {
            base.UFdz(point);
            // Khu nodes use the overridable iFwT area; other nodes use CYQ8.
            prxs bounds = JM0() is Khu ? iFwT() : CYQ8();
            bool hovered;
            if (!bounds.Contains(point))
            {
                hovered = false;
            }
            else if (v7cm != null)
            {
                // A point over the child control counts as not hovered, so the row loses its hover
                // state while the pointer is on the control.
                hovered = !v7cm.xYLk().Contains(point);
            }
            else
            {
                hovered = true;
            }
            s7ck(hovered);
        }

        /// <summary>
        /// Clearing hover here means no row keeps its hover state once mFmo has run.
        /// </summary>
        internal override void mFmo()
        {
            base.mFmo();
            s7ck(false);
        }

        public virtual prxs iFwT()
        {
            return CYQ8();
        }

        public void u7ce(FrbA context)
        {
            if (JM0().QV4() || JM0().GetIsHeader())
            {
                return;
            }
            xFwn(context);
        }

        public virtual void xFwn(FrbA context)
        {
        }

        /// <summary>
        /// Hover mode fills an area through iFwB; otherwise PFwJ outlines the current node with the
        /// 2-unit stroke.
        /// </summary>
        public void m7c1(FrbA context, bool highlightHover = false)
        {
            if (highlightHover)
            {
                iFwB(context, node => node.t7n0());
                return;
            }
            PFwJ(context, d7cJ(), node => node.Current);
        }

        protected virtual void iFwB(FrbA context, wHn<Ykd<vkY>> predicate)
        {
            WrKo color = TOf.Uqam().IxCaseTextColor;
            xrK4 brush = color.mnQn();
            prxs area;
            // When the predicate fails the area comes from xYLk(); when it holds, iFwT is shifted
            // by Location.
            if (!predicate.Invoke(a7ci()))
            {
                area = xYLk();
            }
            else
            {
                area = iFwT() + Location;
            }
            context.FFQD(brush, area);
        }

        protected void T7cu(FrbA context, Rendering.Stroke pen, prxs bounds, bool drawTop, bool drawHorizontalCenter, bool drawLeft = true, bool drawVerticalCenter = true)
        {
            // Half the pen width, rounded down: a width of 2 gives 1 and a width of 1 gives 0. The
            // top and left lines move inward by this amount.
            double offset = MathExtensions.Floor(pen.Width / 2.0);
            if (drawTop)
            {
                context.dF52(pen, new srxh(bounds.Left, bounds.Top + offset), new srxh(bounds.Right, bounds.Top + offset));
            }
            if (drawHorizontalCenter)
            {
                context.dF52(pen, new srxh(bounds.Left, bounds.sc7d()), new srxh(bounds.Right, bounds.sc7d()));
            }
            if (drawLeft)
            {
                context.dF52(pen, new srxh(bounds.Left + offset, bounds.Bottom), new srxh(bounds.Left + offset, bounds.Top));
            }
            if (drawVerticalCenter)
            {
                context.dF52(pen, new srxh(bounds.kc7J(), bounds.Bottom), new srxh(bounds.kc7J(), bounds.Top));
            }
        }

        /// <summary>
        /// Centres content of the given height in a 23-unit row, plus the node's top margins,
        /// rounded up, plus 1. Example: height 13 with v7cO 3 gives ceil(5 + 3) + 1 = 9.
        /// </summary>
        public double C7cl(double height)
        {
            return MathExtensions.Ceiling((23.0 - height) / 2.0 + a7ci().v7cO()) + 1.0;
        }

        public MWO Y7cR(string text)
        {
            MWO control = new MWO(text, Quaratia.Platform.ControlSize.Micro, true, true, Quaratia.Platform.ControlContext.Panel);
            control.Visible = k7cd();
            return control;
        }

        public bool t7c6()
        {
            return isControlShown;
        }

        /// <summary>
        /// The control is added when the flag turns on and is removed and disposed when it turns
        /// off. A repeat call with the same value does nothing.
        /// </summary>
        public void C7cs(bool value)
        {
            if (isControlShown == value)
            {
                return;
            }
            isControlShown = value;
            if (isControlShown)
            {
                v7cm = NFwP();
                lYUx(v7cm, true);
            }
            else if (v7cm != null)
            {
                nFrK(v7cm);
                v7cm.Dispose();
                v7cm = null;
            }
        }

        public virtual UAv NFwP()
        {
            return null;
        }

        /// <summary>
        /// Presses inside the child control stay with the control and skip the base handling.
        /// </summary>
        internal override void PFdq(srxh point)
        {
            if (v7cm == null || !v7cm.xYLk().Contains(point))
            {
                base.PFdq(point);
            }
        }
    }
}
