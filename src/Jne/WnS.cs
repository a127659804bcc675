/*
 * Arranges child controls in a single row or column and sizes itself to fit them. The layout
 * override places visible children one after another along the main axis, separated by the spacing
 * value, and turns the total length and the widest cross-axis extent into this container's minimum
 * size. AlignChild then stretches or centres each child across the other axis whenever this
 * container or a child is resized. Child add, remove, visibility, resize and state events feed
 * back into ys7h. A set of private flags, driven through guard scopes, stops these handlers from
 * re-entering one another while layout or alignment is changing sizes.
 */
namespace Jne
{
    public class WnS<lnK> : Gnl.Unr, System.Collections.Generic.IEnumerable<lnK>, System.Collections.IEnumerable where lnK : GnV.JnP {
        private double spacing;
        private bool stretchChildren;
        private bool centerChildren;
        private bool vertical;
        /// <summary>
        /// Cross-axis minimum set from outside: minimum width when vertical, minimum height when
        /// horizontal. It is -1 until UCGn records one, and layout uses it as the starting floor
        /// for the cross-axis size.
        /// </summary>
        private double crossSize;
        /// <summary>
        /// Read by UCGn, so minimum-size changes made by the layout pass itself are not recorded as
        /// crossSize.
        /// </summary>
        private bool layingOut;
        /// <summary>
        /// Read by OnChildResized, so child resizes caused by AlignChild do not start another
        /// alignment.
        /// </summary>
        private bool aligningChildren;
        /// <summary>
        /// Read by OnResize, so the container resizing itself to its new minimum does not realign
        /// children unless alignOnOwnResize is set.
        /// </summary>
        private bool resizingSelf;
        private bool alignOnOwnResize;
        /// <summary>
        /// Forwards the params array to the enumerable overload, so both overloads share one
        /// initialisation path.
        /// </summary>
        public WnS(bool vertical = true, double spacing = 0.0, bool stretch = true, params lnK[] controls) : this(vertical, spacing, stretch, (System.Collections.Generic.IEnumerable<lnK>)controls) {
        }
        public WnS(bool vertical = true, double spacing = 0.0, bool stretch = true, System.Collections.Generic.IEnumerable<lnK> controls = null) {
            this.centerChildren = true;
            // -1 means no cross-axis minimum has been recorded. With no visible children the width
            // stays at -1, so layout sets only the main-axis minimum.
            this.crossSize = -1.0;
            this.vertical = vertical;
            this.zsCZ(spacing);
            this.ksCD(stretch);
            this.AddControlRange(controls);
        }
        public double asCl() {
            return this.spacing;
        }
        public void zsCZ(double value) {
            this.spacing = value;
        }
        public bool asCb() {
            return this.stretchChildren;
        }
        public void ksCD(bool value) {
            this.stretchChildren = value;
        }
        public bool YsCo() {
            return this.centerChildren;
        }
        public void tsC8(bool value) {
            this.centerChildren = value;
        }
        public bool Vertical {
            get {
                return this.vertical;
            }
            set {
                // ys7h runs only on a real change of orientation; assigning the same value does
                // nothing.
                if (this.vertical != value) {
                    this.vertical = value;
                    this.ys7h();
                }
            }
        }
        protected override void UCGn(System.EventArgs e) {
            // Minimum sizes assigned during iCQb must not replace crossSize, or the container's
            // own computed width would become the floor for the next pass.
            if (!this.layingOut) {
                this.crossSize = (this.Vertical ? this.MinimumWidth : this.MinimumHeight);
            }
            base.UCGn(e);
        }
        /// <summary>
        /// Vertical branch example: two visible children of minimum height 20 and 30, no margins,
        /// spacing 5. The first gets Y=0 and bottom 20, so offset becomes 25. The second gets Y=25
        /// and bottom 55, so the minimum height is 55.
        /// </summary>
        protected override void iCQb() {
            if (this.Vertical) {
                double offset = 0.0;
                double width = this.crossSize;
                GnV.JnP lastVisible = null;
                foreach (GnV.JnP current in this.rs7e()) {
                    // Hidden children are still positioned and given their minimum height, but the
                    // continue below keeps them from advancing offset or widening the container.
                    current.Y = offset + current.Margin.Top;
                    if (current.MinimumHeight >= 0.0) {
                        current.Height = current.MinimumHeight;
                    }
                    if (!current.VisibleFlag) {
                        continue;
                    }
                    lastVisible = current;
                    offset = current.Bottom + current.Margin.Bottom + this.asCl();
                    width = System.Math.Max(width, current.MinimumWidth + current.Margin.Width);
                }
                Disposables.DisposableAction layoutScope = Disposables.DisposableAction.Guard(new ugr.Callback<bool>(this.SetLayingOutVertical), false);
                try {
                    // Lifted nullable addition makes total null only when no child is visible. In
                    // that case the height falls back to the spacing value, which means no
                    // trailing spacing is counted after the last child.
                    double? bottom = (lastVisible == null) ? default(double?) : new double?(lastVisible.Bottom);
                    global::Quaratia.RectD margin = default(global::Quaratia.RectD);
                    double? marginBottom;
                    if (lastVisible == null) {
                        marginBottom = default(double?);
                    }
                    else {
                        margin = lastVisible.Margin;
                        marginBottom = new double?(margin.Bottom);
                    }
                    double? total = (bottom + marginBottom);
                    double height = ((total != null) ? total : new double?(this.asCl())).GetValueOrDefault();
                    // A non-positive width means neither crossSize nor any visible child supplied
                    // a cross extent, so only the height minimum is updated.
                    if (width > 0.0) {
                        this.MinimumSize = new global::Quaratia.SizeD(width, height);
                    }
                    else {
                        this.MinimumHeight = height;
                    }
                    // When the parent is a VnM.jni, the container does not resize itself here;
                    // only the minimum size is published.
                    if (!(this.Parent is VnM.jni)) {
                        Disposables.DisposableAction resizeScope = Disposables.DisposableAction.Guard(new ugr.Callback<bool>(this.SetResizingOwnHeight), false);
                        try {
                            // This runs under the resizingSelf guard, so the resulting OnResize
                            // skips realignment unless usCF returns true.
                            this.Height = this.MinimumHeight;
                        } finally {
                            if (resizeScope != null) {
                                ((System.IDisposable)resizeScope).Dispose();
                            }
                        }
                    }
                }
                finally {
                    if (layoutScope != null) {
                        ((System.IDisposable)layoutScope).Dispose();
                    }
                }
            }
            else {
                // Horizontal counterpart of the branch above: children advance along X, and height
                // collects the largest child minimum height plus margin.
                double offset = 0.0;
                double height = this.crossSize;
                GnV.JnP lastVisible = null;
                foreach (GnV.JnP current in this.rs7e()) {
                    current.X = offset + current.Margin.Left;
                    if (current.MinimumWidth >= 0.0) {
                        current.Width = current.MinimumWidth;
                    }
                    if (!current.VisibleFlag) {
                        continue;
                    }
                    lastVisible = current;
                    offset = current.Right + current.Margin.Right + this.asCl();
                    height = System.Math.Max(height, current.MinimumHeight + current.Margin.Height);
                }
                Disposables.DisposableAction layoutScope = Disposables.DisposableAction.Guard(new ugr.Callback<bool>(this.SetLayingOutHorizontal), false);
                try {
                    double? right = (lastVisible == null) ? default(double?) : new double?(lastVisible.Right);
                    global::Quaratia.RectD margin = default(global::Quaratia.RectD);
                    double? marginRight;
                    if (lastVisible == null) {
                        marginRight = default(double?);
                    }
                    else {
                        margin = lastVisible.Margin;
                        marginRight = new double?(margin.Right);
                    }
                    double? total = (right + marginRight);
                    double width = ((total != null) ? total : new double?(this.asCl())).GetValueOrDefault();
                    // Here width is the main-axis length. When it is not positive, only
                    // MinimumWidth is set and the cross-axis height is left as it is.
                    if (width > 0.0) {
                        this.MinimumSize = new global::Quaratia.SizeD(width, height);
                    }
                    else {
                        this.MinimumWidth = width;
                    }
                    if (!(this.Parent is VnM.jni)) {
                        Disposables.DisposableAction resizeScope = Disposables.DisposableAction.Guard(new ugr.Callback<bool>(this.SetResizingOwnWidth), false);
                        try {
                            this.Width = this.MinimumWidth;
                        } finally {
                            if (resizeScope != null) {
                                ((System.IDisposable)resizeScope).Dispose();
                            }
                        }
                    }
                }
                finally {
                    if (layoutScope != null) {
                        ((System.IDisposable)layoutScope).Dispose();
                    }
                }
            }
            // Runs after either branch, once sizes and positions are final.
            this.Invalidate(false, false);
        }
        /// <summary>
        /// A child has just been added. It is placed directly after its predecessor by index, or at
        /// its own margin if it is first, so it has a sensible position before the next layout pass
        /// recalculates everything. Spacing is not applied at this point.
        /// </summary>
        protected override void rCla(tvx.evs e) {
            GnV.JnP control = e.nvgd();
            int index = this.IndexOfControl(control);
            GnV.JnP previous = (index > 0) ? this.GetControl(index - 1) : null;
            global::Quaratia.RectD margin = control.Margin;
            if (this.Vertical) {
                control.Location = ((previous == null) ? new global::Geometry.Vector2D(margin.Left, margin.Top) : new global::Geometry.Vector2D(margin.Left, previous.Bottom + previous.Margin.Bottom + margin.Top));
                this.AlignChild(control);
            }
            else {
                control.Location = ((previous == null) ? new global::Geometry.Vector2D(margin.Left, margin.Top) : new global::Geometry.Vector2D(previous.Right + previous.Margin.Right, margin.Top));
                this.AlignChild(control);
            }
            this.ys7h();
            // Handlers are attached after positioning, so the placement above does not fire this
            // container's child callbacks.
            this.AttachHandlers(e.nvgd());
            base.rCla(e);
        }
        private void AttachHandlers(GnV.JnP control) {
            control.VisibleChanged += new System.EventHandler(this.OnChildPropertyChanged);
            control.Resize += new System.EventHandler<Uvp.DvW>(this.OnChildResized);
            // ps8j and Es8L register and remove the same state-change handler, like the
            // VisibleChanged and Resize subscriptions beside them.
            control.ps8j(new System.EventHandler(this.OnChildStateChanged));
        }
        private void DetachHandlers(GnV.JnP control) {
            control.VisibleChanged -= new System.EventHandler(this.OnChildPropertyChanged);
            control.Resize -= new System.EventHandler<Uvp.DvW>(this.OnChildResized);
            control.Es8L(new System.EventHandler(this.OnChildStateChanged));
        }
        /// <summary>
        /// Detaches from every child still listed after the base dispose, so children that outlive
        /// the container no longer call back into it.
        /// </summary>
        public override void Dispose() {
            base.Dispose();
            foreach (GnV.JnP current in this.rs7e()) {
                this.DetachHandlers(current);
            }
        }
        /// <summary>
        /// A child has been removed. Layout is requested and the handlers that rCla attached are
        /// removed, so the removed control stops calling back here.
        /// </summary>
        protected override void MClY(tvx.evs e) {
            GnV.JnP control = e.nvgd();
            this.ys7h();
            this.DetachHandlers(control);
            base.MClY(e);
        }
        private void OnChildResized(object control, System.EventArgs e) {
            // AlignChild changes the child's size, which raises Resize again. Returning here ends
            // that loop while the alignment flag is held.
            if (this.aligningChildren) {
                return;
            }
            Disposables.DisposableAction alignScope = Disposables.DisposableAction.Guard(new ugr.Callback<bool>(this.SetAligningOnChildResize), false);
            try {
                this.AlignChild((GnV.JnP)control);
                this.ys7h();
            }
            finally {
                if (alignScope != null) {
                    ((System.IDisposable)alignScope).Dispose();
                }
            }
        }
        private void OnChildStateChanged(object control, System.EventArgs e) {
            this.ys7h();
        }
        private void OnChildPropertyChanged(object control, System.EventArgs e) {
            this.ys7h();
        }
        public bool usCF() {
            return this.alignOnOwnResize;
        }
        public void BsCV(bool value) {
            this.alignOnOwnResize = value;
        }
        /// <summary>
        /// A resize coming from outside realigns every child inside one update scope. The
        /// aligningChildren flag makes the resulting child Resize events return early, so children
        /// are not aligned twice.
        /// </summary>
        protected override void OnResize(Uvp.DvW e) {
            if (!this.resizingSelf || this.usCF()) {
                Disposables.DisposableAction alignScope = Disposables.DisposableAction.Guard(new ugr.Callback<bool>(this.SetAligningOnResize), false);
                try {
                    using (this.BeginUpdateScope(true)) {
                        foreach (GnV.JnP current in this.rs7e()) {
                            this.AlignChild(current);
                        }
                    }
                }
                finally {
                    if (alignScope != null) {
                        ((System.IDisposable)alignScope).Dispose();
                    }
                }
            }
            base.OnResize(e);
        }
        /// <summary>
        /// Works on the cross axis only. With stretching on, the child fills the available extent
        /// and centring is skipped. With stretching off and centring on, the child is offset to the
        /// middle. Example: width 100, no margins, child width 41 gives (100-41)/2 = 29.5, which
        /// rounds away from zero to X=30.
        /// </summary>
        private void AlignChild(GnV.JnP control) {
            if (this.Vertical) {
                // The child's margin is subtracted from the container's width, so a stretched
                // child plus its margins fills the container's cross extent.
                double available = this.Width - control.Margin.Width;
                if (this.asCb()) {
                    control.Width = available;
                    return;
                }
                if (!this.YsCo()) {
                    return;
                }
                control.X = global::Shared.Numerics.NumberExtensions.Round((available - control.Width) / 2.0, 0, System.MidpointRounding.AwayFromZero);
            }
            else {
                double available = this.Height - control.Margin.Height;
                if (this.asCb()) {
                    control.Height = available;
                    return;
                }
                if (!this.YsCo()) {
                    return;
                }
                control.Y = global::Shared.Numerics.NumberExtensions.Round((available - control.Height) / 2.0, 0, System.MidpointRounding.AwayFromZero);
            }
        }
        /// <summary>
        /// Each child is cast to lnK while iterating; a child of another type makes the cast throw.
        /// </summary>
        public virtual System.Collections.Generic.IEnumerator<lnK> GetEnumerator() {
            foreach (GnV.JnP current in this.rs7e()) {
                yield return (lnK)(object)current;
            }
        }
        System.Collections.IEnumerator System.Collections.IEnumerable.GetEnumerator() {
            return this.GetEnumerator();
        }
        /// <summary>
        /// Appends the child count to the base text, after a separator looked up from a string
        /// table.
        /// </summary>
        public override string ToString() {
            string text = base.ToString();
            string separator = wxDc.FxDB.bJku(36058);
            return text + separator + this.GetControlCount().ToString();
        }
        /// <summary>
        /// Callbacks passed to DisposableAction.Guard. Each one only assigns its flag, and the
        /// separate vertical and horizontal setters write the same field.
        /// </summary>
        private void SetLayingOutVertical(bool value) {
            this.layingOut = value;
        }
        private void SetResizingOwnHeight(bool value) {
            this.resizingSelf = value;
        }
        private void SetLayingOutHorizontal(bool value) {
            this.layingOut = value;
        }
        private void SetResizingOwnWidth(bool value) {
            this.resizingSelf = value;
        }
        private void SetAligningOnChildResize(bool value) {
            this.aligningChildren = value;
        }
        private void SetAligningOnResize(bool value) {
            this.aligningChildren = value;
        }
    }
}
