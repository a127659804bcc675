/*
 * Arranges the child controls in a single column or row, spaced by `spacing`, and sizes itself to
 * fit them. When a child is added, SLpZ places it after the previous child, aligns it across the
 * stack and subscribes to its change events. Those handlers and OnResize call AlignChild, which
 * stretches or centres each child on the cross axis. hL0V then repositions every child in order
 * and writes the container's own size. Private flags, switched through the setter methods at the
 * bottom, stop the container's own size writes from feeding back into UFxZ, OnResize and
 * OnChildSizeChanged.
 */
using System;
using System.Collections.Generic;
using System.Collections;

namespace uOMZ
{
    public class jOMW<TControl> : YOL6.TOLR, IEnumerable<TControl> where TControl : XOFN.YOFg
    {
        /// <summary>
        /// Gap added after each counted child in hL0V; it is not added after the last one.
        /// </summary>
        private double spacing;
        /// <summary>
        /// When set, AlignChild makes each child fill the cross axis, and centring is skipped.
        /// </summary>
        private bool stretchChildren;
        private bool centerChildren;
        private bool vertical;
        /// <summary>
        /// Cross-axis size recorded by UFxZ and used as the starting minimum in hL0V; the
        /// constructor sets it to -1, so no minimum applies until UFxZ has run.
        /// </summary>
        private double crossSize;
        /// <summary>
        /// Lets UFxZ tell the container's own size writes in hL0V apart from outside changes, so
        /// those writes do not overwrite crossSize.
        /// </summary>
        private bool applyingSize;
        private bool aligningChildren;
        /// <summary>
        /// Set around hL0V's final Height or Width write so that OnResize can skip realigning the
        /// children for that change.
        /// </summary>
        private bool settingOwnSize;
        /// <summary>
        /// Makes OnResize realign the children even when the resize comes from hL0V's own size
        /// write.
        /// </summary>
        private bool alignOnEveryResize;
        public jOMW(bool vertical = true, double spacing = 0, bool stretch = true, params TControl[] controls)
            : this(vertical, spacing, stretch, (IEnumerable<TControl>)controls)
        {
        }
        /// <summary>
        /// Centring is on by default, but it only matters once stretching is turned off through
        /// BOM2.
        /// </summary>
        public jOMW(bool vertical = true, double spacing = 0, bool stretch = true, IEnumerable<TControl> controls = null)
        {
            this.centerChildren = true;
            this.crossSize = -1;
            this.vertical = vertical;
            this.IOM4(spacing);
            this.BOM2(stretch);
            this.jOFZ(controls);
        }
        public double mOM5() => this.spacing;
        public void IOM4(double value)
        {
            this.spacing = value;
        }
        public bool eOMJ() => this.stretchChildren;
        public void BOM2(bool value)
        {
            this.stretchChildren = value;
        }
        public bool lOMz() => this.centerChildren;
        public void GOqx(bool value)
        {
            this.centerChildren = value;
        }
        /// <summary>
        /// Changing the orientation calls bOFW; setting the same value again does nothing.
        /// </summary>
        public bool Vertical
        {
            get => this.vertical;
            set
            {
                if (this.vertical == value)
                {
                    return;
                }
                this.vertical = value;
                this.bOFW();
            }
        }
        /// <summary>
        /// Records the cross-axis size from AO9o() for a column or yO9v() for a row, except while
        /// hL0V's applyingSize scope is active.
        /// </summary>
        protected override void UFxZ(EventArgs e)
        {
            if (!this.applyingSize)
            {
                this.crossSize = this.Vertical ? this.AO9o() : this.yO9v();
            }
            base.UFxZ(e);
        }
        /// <summary>
        /// Places the children in order along the main axis and then sizes the container. Example
        /// for a column with spacing 5, zero margins and counted children of heights 20 and 30: the
        /// first gets Y 0 and top becomes 25, the second gets Y 25 with Bottom 55, so the height is
        /// 55.
        /// </summary>
        protected override void hL0V()
        {
            XOFN.YOFg control = null;
            if (this.Vertical)
            {
                double top = 0;
                double crossWidth = this.crossSize;
                foreach (XOFN.YOFg child in this.mOsB())
                {
                    // Every child is positioned, but only children for which lO9a() is true move
                    // the running offset forward, so the others share the next child's position.
                    child.Y = top + child.WO9s().Top;
                    if (child.yO9v() >= 0)
                    {
                        child.Height = child.yO9v();
                    }

                    // The last counted child decides the final length, and the widest counted
                    // child plus its margin can raise crossWidth above crossSize.
                    if (child.lO9a())
                    {
                        control = child;
                        top = child.Bottom + child.WO9s().Bottom + this.mOM5();
                        crossWidth = Math.Max(crossWidth, child.AO9o() + child.WO9s().Width);
                    }
                }
                double height;
                using (YVS5.dVSP.QVS4(new bVak.tVal<bool>(this.SetApplyingHeight), false))
                {
                    // With no counted child, the height falls back to the spacing value.
                    height = (control?.Bottom + control?.WO9s().Bottom) ?? this.mOM5();
                    // A positive cross size sets both dimensions through BO9L; otherwise only the
                    // height is passed to EO9n.
                    if (crossWidth > 0)
                    {
                        this.BO9L(new global::Geometry.Size2D(crossWidth, height));
                    }
                    else
                    {
                        this.EO9n(height);
                    }

                    // Copying yO9v() into Height is skipped when vO9I() is a hOM0.wOMe. The
                    // settingOwnSize scope marks the write for OnResize.
                    if (!(this.vO9I() is hOM0.wOMe))
                    {
                        using (YVS5.dVSP.QVS4(new bVak.tVal<bool>(this.SetSettingHeight), false))
                        {
                            this.Height = this.yO9v();
                        }
                    }
                }
            }
            else
            {
                double width = 0;
                double crossHeight = this.crossSize;
                foreach (XOFN.YOFg child in this.mOsB())
                {
                    child.X = width + child.WO9s().Left;
                    if (child.AO9o() >= 0)
                    {
                        child.Width = child.AO9o();
                    }

                    if (child.lO9a())
                    {
                        control = child;
                        width = child.Right + child.WO9s().Right + this.mOM5();
                        crossHeight = Math.Max(crossHeight, child.yO9v() + child.WO9s().Height);
                    }
                }
                using (YVS5.dVSP.QVS4(new bVak.tVal<bool>(this.SetApplyingWidth), false))
                {
                    // Mirrors the column branch, but the BO9L-or-RO9Q choice tests totalWidth
                    // rather than crossHeight.
                    double totalWidth = (control?.Right + control?.WO9s().Right) ?? this.mOM5();
                    if (totalWidth > 0)
                    {
                        this.BO9L(new global::Geometry.Size2D(totalWidth, crossHeight));
                    }
                    else
                    {
                        this.RO9Q(totalWidth);
                    }

                    if (!(this.vO9I() is hOM0.wOMe))
                    {
                        using (YVS5.dVSP.QVS4(new bVak.tVal<bool>(this.SetSettingWidth), false))
                        {
                            this.Width = this.AO9o();
                        }
                    }
                }
            }
            this.COF6(false, false);
        }
        /// <summary>
        /// Places a newly added child straight after the child before it, using both children's
        /// margins. The spacing is left out here and is applied in hL0V.
        /// </summary>
        protected override void SLpZ(B148.r144 e)
        {
            XOFN.YOFg control = e.o147();
            int index = this.vOFK(control);
            XOFN.YOFg previous = null;
            if (index > 0)
            {
                previous = this.mOFa(index - 1);
            }
            BAW8.BoundingBox margin = control.WO9s();
            if (this.Vertical)
            {
                control.Location = (previous != null) ? new global::Quaratia.Geometry.Vector2D(margin.Left, previous.Bottom + previous.WO9s().Bottom + margin.Top) : new global::Quaratia.Geometry.Vector2D(margin.Left, margin.Top);
            }
            else
            {
                // In a row, the new child's X is the previous child's Right plus that child's
                // right margin, and the new child's own left margin is not included.
                control.Location = (previous != null) ? new global::Quaratia.Geometry.Vector2D(previous.Right + previous.WO9s().Right, margin.Top) : new global::Quaratia.Geometry.Vector2D(margin.Left, margin.Top);
            }
            this.AlignChild(control);
            this.bOFW();
            // Subscriptions made here are removed in DetachChild, which rLpS and Dispose call, so
            // the two lists must stay in step.
            this.AttachChild(e.o147());
            base.SLpZ(e);
        }
        private void AttachChild(XOFN.YOFg child)
        {
            child.QOHh(this.OnChildSizeChanged);
            child.mOjx(this.OnChildPropertyChanged);
            child.rOHf(this.OnChildLayoutChanged);
        }
        private void DetachChild(XOFN.YOFg child)
        {
            child.jOHo(this.OnChildSizeChanged);
            child.ROjr(this.OnChildPropertyChanged);
            child.zOHv(this.OnChildLayoutChanged);
        }
        /// <summary>
        /// Runs the base disposal first, then unsubscribes from each child that mOsB() still
        /// returns.
        /// </summary>
        public override void Dispose()
        {
            base.Dispose();
            foreach (XOFN.YOFg control in this.mOsB())
            {
                this.DetachChild(control);
            }
        }
        protected override void rLpS(B148.r144 e)
        {
            var control = e.o147();
            this.bOFW();
            this.DetachChild(control);
            base.rLpS(e);
        }
        /// <summary>
        /// AlignChild can write the child's Width, Height, X or Y. Checking aligningChildren makes
        /// a nested size event raised by that write return at once instead of aligning again.
        /// </summary>
        private void OnChildSizeChanged(object sender, EventArgs e)
        {
            if (this.aligningChildren)
            {
                return;
            }
            using (YVS5.dVSP.QVS4(new bVak.tVal<bool>(this.SetAligningChild), false))
            {
                this.AlignChild((XOFN.YOFg)sender);
                this.bOFW();
            }
        }
        private void OnChildLayoutChanged(object sender, EventArgs e)
        {
            this.bOFW();
        }
        private void OnChildPropertyChanged(object sender, EventArgs e)
        {
            this.bOFW();
        }
        public bool yOqc()
        {
            return this.alignOnEveryResize;
        }
        public void IOqV(bool value)
        {
            this.alignOnEveryResize = value;
        }
        /// <summary>
        /// Realigns every child unless the resize comes from hL0V's own size write and yOqc() is
        /// false.
        /// </summary>
        protected override void OnResize(m12L.X12q e)
        {
            if (!this.settingOwnSize || this.yOqc())
            {
                using (YVS5.dVSP.QVS4(new bVak.tVal<bool>(this.SetAligningChildren), false))
                {
                    using (this.VOFf(true))
                    {
                        foreach (XOFN.YOFg control in this.mOsB())
                        {
                            this.AlignChild(control);
                        }
                    }
                }
            }
            base.OnResize(e);
        }
        /// <summary>
        /// Works on the cross axis only: the container's size minus the child's margin is the space
        /// available. Example: Width 100, margin width 10 and child width 45 give X = round((90 -
        /// 45) / 2) = round(22.5) = 23, because midpoints round away from zero. The child's leading
        /// margin is not added to that position.
        /// </summary>
        private void AlignChild(XOFN.YOFg child)
        {
            if (this.Vertical)
            {
                double width = this.Width - child.WO9s().Width;
                if (this.eOMJ())
                {
                    child.Width = width;
                    return;
                }
                if (!this.lOMz())
                {
                    return;
                }
                child.X = global::Utilities.Numerics.NumericExtensions.Round((width - child.Width) / 2, 0, MidpointRounding.AwayFromZero);
                return;
            }
            double height = this.Height - child.WO9s().Height;
            if (this.eOMJ())
            {
                child.Height = height;
                return;
            }
            if (!this.lOMz())
            {
                return;
            }
            child.Y = global::Utilities.Numerics.NumericExtensions.Round((height - child.Height) / 2, 0, MidpointRounding.AwayFromZero);
        }
        /// <summary>
        /// Casts each child to TControl, so a child of another type throws InvalidCastException
        /// during the loop.
        /// </summary>
        public virtual IEnumerator<TControl> GetEnumerator()
        {
            foreach (XOFN.YOFg control in this.mOsB())
            {
                yield return (TControl)control;
            }
        }
        IEnumerator IEnumerable.GetEnumerator()
        {
            return this.GetEnumerator();
        }
        public override string ToString()
        {
            return $"{base.ToString()} {this.SOFl()}";
        }
        /// <summary>
        /// The Height and Width setters write the same flag, so the two branches of hL0V share one
        /// applyingSize state.
        /// </summary>
        private void SetApplyingHeight(bool value)
        {
            applyingSize = value;
        }
        private void SetSettingHeight(bool value)
        {
            settingOwnSize = value;
        }
        private void SetApplyingWidth(bool value)
        {
            applyingSize = value;
        }
        private void SetSettingWidth(bool value)
        {
            settingOwnSize = value;
        }
        /// <summary>
        /// SetAligningChild and SetAligningChildren both write aligningChildren, so the per-child
        /// and whole-container scopes guard each other.
        /// </summary>
        private void SetAligningChild(bool value)
        {
            aligningChildren = value;
        }
        private void SetAligningChildren(bool value)
        {
            aligningChildren = value;
        }
    }
}
