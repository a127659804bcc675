using System;
using System.Collections;
using System.Collections.Generic;
using irxv;
using Qw3;
using xrnm;

namespace yw0
{
    /// <summary>
    /// Stacks children along one axis with fixed spacing, then stretches or centers each across the
    /// other axis. The container grows to fit the stack, and re-aligns children when they or it
    /// change size. Ported from build C's twin Jne.WnS under build B's names.
    /// </summary>
    public class gwm<TItem> : Ywq.Gwu, IEnumerable<TItem> where TItem : kwG
    {
        private double spacing;
        private bool stretchChildren;
        private bool centerChildren;
        private bool vertical;
        private double crossSize;
        private bool layingOut;
        private bool aligningChildren;
        private bool resizingSelf;
        private bool alignOnOwnResize;

        public gwm(bool vertical = true, double spacing = 0.0, bool stretch = true, params TItem[] controls) : this(vertical, spacing, stretch, (IEnumerable<TItem>)controls)
        {
        }

        public gwm(bool vertical = true, double spacing = 0.0, bool stretch = true, IEnumerable<TItem> controls = null)
        {
            centerChildren = true;
            crossSize = -1.0;
            this.vertical = vertical;
            NYxC(spacing);
            GYxz(stretch);
            if (controls != null)
            {
                AddControlRange(controls);
            }
        }

        /// <summary>The space between two neighbouring children.</summary>
        public double YYx0()
        {
            return spacing;
        }

        public void NYxC(double value)
        {
            spacing = value;
        }

        /// <summary>Whether children are stretched across the stack (before any centering).</summary>
        public void GYxz(bool value)
        {
            stretchChildren = value;
        }

        public bool Vertical
        {
            get { return vertical; }
            set
            {
                if (vertical != value)
                {
                    vertical = value;
                    JYUA();
                }
            }
        }

        protected override void jFxX(EventArgs e)
        {
            if (!layingOut)
            {
                // Records the requested cross size as the minimum for the next layout; the guard
                // keeps the layout's own request from overwriting it.
                crossSize = Vertical ? tYLj().Width : tYLj().Height;
            }
            base.jFxX(e);
        }

        /// <summary>
        /// Places visible children one after another, adding each child's near and far margins plus
        /// the spacing between them. Hidden children are still positioned and sized, but they do
        /// not move the offset or widen the cross size.
        /// </summary>
        protected override void OnLayoutUpdated()
        {
            double offset = 0.0;
            double cross = crossSize;
            kwG lastVisible = null;
            foreach (kwG current in FYQI())
            {
                if (Vertical)
                {
                    current.Y = offset + current.dYLO().Top;
                    if (current.tYLj().Height >= 0.0)
                    {
                        current.Height = current.tYLj().Height;
                    }
                }
                else
                {
                    current.X = offset + current.dYLO().Left;
                    if (current.tYLj().Width >= 0.0)
                    {
                        current.Width = current.tYLj().Width;
                    }
                }
                if (!current.SYLQ())
                {
                    continue;
                }
                lastVisible = current;
                offset = Vertical ? current.Bottom + current.dYLO().Bottom + spacing : current.Right + current.dYLO().Right + spacing;
                cross = Vertical ? Math.Max(cross, current.tYLj().Width + current.dYLO().Width) : Math.Max(cross, current.tYLj().Height + current.dYLO().Height);
            }
            layingOut = true;
            try
            {
                // With no visible child the length falls back to the spacing value.
                double length = lastVisible == null ? spacing : (Vertical ? lastVisible.Bottom + lastVisible.dYLO().Bottom : lastVisible.Right + lastVisible.dYLO().Right);
                if (Vertical)
                {
                    LYL7(cross > 0.0 ? new wrnp(cross, length) : new wrnp(tYLj().Width, length));
                }
                else
                {
                    LYL7(length > 0.0 ? new wrnp(length, cross) : new wrnp(length, tYLj().Height));
                }
                // Inside another stack the parent sizes this one; otherwise the own length is
                // applied while resizingSelf is set, so OnResize does not re-align for it.
                if (!(xYQN() is cwp.AwM))
                {
                    resizingSelf = true;
                    try
                    {
                        if (Vertical)
                        {
                            Height = tYLj().Height;
                        }
                        else
                        {
                            Width = tYLj().Width;
                        }
                    }
                    finally
                    {
                        resizingSelf = false;
                    }
                }
            }
            finally
            {
                layingOut = false;
            }
            WYUT(false, false);
        }

        protected override void HF75(B5z.g5l e)
        {
            kwG control = e.GqF3();
            int index = RYUm(control);
            // The new child is placed right after its predecessor in the child order.
            kwG previous = index > 0 ? YYUQ(index - 1) : null;
            NrVy.prKz margin = control.dYLO();
            if (Vertical)
            {
                control.Location = previous == null ? new srxh(margin.Left, margin.Top) : new srxh(margin.Left, previous.Bottom + previous.dYLO().Bottom + margin.Top);
            }
            else
            {
                control.Location = previous == null ? new srxh(margin.Left, margin.Top) : new srxh(previous.Right + previous.dYLO().Right, margin.Top);
            }
            AlignChild(control);
            JYUA();
            AttachHandlers(control);
            base.HF75(e);
        }

        private void AttachHandlers(kwG control)
        {
            control.XYoD(OnChildChanged);
            control.iYhF(OnChildResized);
            control.tYhy(OnChildChanged);
        }

        private void DetachHandlers(kwG control)
        {
            control.aYop(OnChildChanged);
            control.GYhS(OnChildResized);
            control.lYhJ(OnChildChanged);
        }

        public override void Dispose()
        {
            base.Dispose();
            foreach (kwG current in FYQI())
            {
                DetachHandlers(current);
            }
        }

        protected override void wF7Q(B5z.g5l e)
        {
            JYUA();
            DetachHandlers(e.GqF3());
            base.wF7Q(e);
        }

        private void OnChildResized(object control, e7a.X7Z e)
        {
            // Child resizes made by this container's own aligning are ignored.
            if (aligningChildren)
            {
                return;
            }
            aligningChildren = true;
            try
            {
                AlignChild((kwG)control);
                JYUA();
            }
            finally
            {
                aligningChildren = false;
            }
        }

        private void OnChildChanged(object control, EventArgs e)
        {
            JYUA();
        }

        /// <summary>Whether a resize made by the layout itself still re-aligns the children.</summary>
        public void NY9q(bool value)
        {
            alignOnOwnResize = value;
        }

        protected override void OnResize(e7a.X7Z e)
        {
            // A resize made by the layout itself re-aligns children only when alignOnOwnResize is on.
            if (!resizingSelf || alignOnOwnResize)
            {
                aligningChildren = true;
                try
                {
                    using (cYUy(true))
                    {
                        foreach (kwG current in FYQI())
                        {
                            AlignChild(current);
                        }
                    }
                }
                finally
                {
                    aligningChildren = false;
                }
            }
            base.OnResize(e);
        }

        private void AlignChild(kwG control)
        {
            double available = Vertical ? Width - control.dYLO().Width : Height - control.dYLO().Height;
            if (stretchChildren)
            {
                // Stretching takes precedence over centering.
                if (Vertical)
                {
                    control.Width = available;
                }
                else
                {
                    control.Height = available;
                }
                return;
            }
            if (!centerChildren)
            {
                return;
            }
            if (Vertical)
            {
                control.X = Math.Round((available - control.Width) / 2.0, 0, MidpointRounding.AwayFromZero);
            }
            else
            {
                control.Y = Math.Round((available - control.Height) / 2.0, 0, MidpointRounding.AwayFromZero);
            }
        }

        public virtual IEnumerator<TItem> GetEnumerator()
        {
            foreach (kwG current in FYQI())
            {
                yield return (TItem)current;
            }
        }

        IEnumerator IEnumerable.GetEnumerator()
        {
            return GetEnumerator();
        }
    }
}
