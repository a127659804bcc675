/*
 * Implements a check box control: a box drawn at boxBounds plus a child panel (contentHost) that
 * holds the content, which is usually a lazily created label. fqvr lays the box and panel out
 * whenever size, alignment or box options change. FitToContent can shrink or grow the control
 * around the content. Clicks, box hover and the Space key all go through ToggleState, which writes
 * the State property. That setter coerces the value, raises the weak state-changed event and calls
 * WYUT. OnPaint builds a state-flag set and hands the box to a shared renderer.
 */
using irxv;
using System;
using xrnm;
namespace LOj
{
    public class XOw : Ywq.Gwu
    {
        /// <summary>
        /// Child panel that hosts the content. It is created before any layout call because fqvr
        /// reads and resizes it.
        /// </summary>
        private readonly Ywq.Gwu contentHost;
        /// <summary>
        /// Created on the first Text assignment. Until then, members that forward to the label
        /// (fqvU, AqvW, vqvw) dereference null.
        /// </summary>
        private eCr.MCy label;
        private Qw3.kwG content;
        private Quaratia.Platform.ButtonState state;
        /// <summary>
        /// Rectangle of the drawn box, rebuilt by fqvr. It is used for hit testing in JFvA and PFvW
        /// and for painting.
        /// </summary>
        private DrxM.prxs boxBounds;
        private bool allowIndeterminate;
        private bool center;
        /// <summary>
        /// Extra vertical offset added to the box's top in fqvr, whether or not Center is set.
        /// </summary>
        public int NqXj;
        private bool boxVisible;
        private bool contentOverBox;
        private bool wholeAreaClickable;
        private readonly bool contentClickable;
        private readonly bool toggleOnSpace;
        private Quaratia.Platform.ControlContext controlContext;
        /// <summary>
        /// Listeners added through eqvX and removed through eqvB; raised by the State setter.
        /// </summary>
        private readonly EventHelpers.WeakEvent stateChangedHandlers;
        private xrnm.wrnp boxSize;
        /// <summary>
        /// Tracks whether the pointer is inside boxBounds; set in PFvW and cleared in zFvX.
        /// </summary>
        private bool boxHovered;
        private Quaratia.Platform.ControlSize controlSize;
        private Quaratia.Platform.ControlSize displaySize;
        private Quaratia.Platform.Alignment alignment;
        private bool growToText;
        public bool Center
        {
            get
            {
                return center;
            }
            set
            {
                center = value;
            }
        }

        [System.Runtime.CompilerServices.SpecialName]
        public bool jqv2()
        {
            // Box visibility also gates state changes: the State setter and ToggleState do nothing
            // while this is false.
            return boxVisible;
        }

        [System.Runtime.CompilerServices.SpecialName]
        public void uqvg(bool value)
        {
            // WYUT is called only when the value actually changes.
            if (boxVisible != value)
            {
                boxVisible = value;
                WYUT(false, false);
            }
        }

        [System.Runtime.CompilerServices.SpecialName]
        public override bool IFjh()
        {
            // The control reports true only if the base agrees and the box is visible.
            if (!base.IFjh())
            {
                return false;
            }
            return jqv2();
        }

        [System.Runtime.CompilerServices.SpecialName]
        public bool qqvY()
        {
            return contentOverBox;
        }

        [System.Runtime.CompilerServices.SpecialName]
        public void Dqvn(bool value)
        {
            if (contentOverBox != value)
            {
                contentOverBox = value;
                // Overlap changes where contentHost starts, so the layout is recomputed.
                fqvr();
            }
        }

        [System.Runtime.CompilerServices.SpecialName]
        public bool HqvI()
        {
            return wholeAreaClickable;
        }

        [System.Runtime.CompilerServices.SpecialName]
        public void jqvE(bool value)
        {
            wholeAreaClickable = value;
        }

        [System.Runtime.CompilerServices.SpecialName]
        public bool mqv1()
        {
            return contentClickable;
        }

        [System.Runtime.CompilerServices.SpecialName]
        public bool pqvl()
        {
            return toggleOnSpace;
        }

        [System.Runtime.CompilerServices.SpecialName]
        public Quaratia.Platform.Alignment hqvi()
        {
            return alignment;
        }

        [System.Runtime.CompilerServices.SpecialName]
        public void Fqv3(Quaratia.Platform.Alignment value)
        {
            alignment = value;
            // Called unconditionally, even when the alignment is unchanged.
            fqvr();
        }

        public XOw(string text = "", Quaratia.Platform.ControlSize size = Quaratia.Platform.ControlSize.Regular, bool autoSize = true, bool selected = false, bool contentOverBox = false, bool toggleOnSpace = true)
        {
            // These must exist before the base-class calls below, because fqvr and the State
            // setter use them.
            this.contentHost = new Ywq.Gwu();
            this.stateChangedHandlers = new EventHelpers.WeakEvent();
            this.boxSize = hOX.TOf.sqDL;

            this.iYUt(true);
            this.yFVP(true);
            this.Center = true;
            this.lYUx(this.contentHost, true);
            this.Height = 16D;
            // Must come before Selected is assigned: boxVisible starts false, and the State setter
            // ignores every value while the box is hidden.
            this.uqvg(true);
            this.jqvE(true);
            this.contentClickable = true;
            this.toggleOnSpace = toggleOnSpace;
            // Clicks on the content panel toggle the state through OnContentHostClicked unless
            // whole-area clicking is on.
            this.contentHost.DYhv(new EventHandler<K7T.C7v>(this.OnContentHostClicked));
            this.fqvr();
            if (!string.IsNullOrEmpty(text))
            {
                // An empty or null text creates no label, so Text keeps returning an empty string.
                this.Text = text;
            }
            this.Selected = selected;
            this.Dqvn(contentOverBox);
            // Runs after Text so that a label, if one was created, receives the size.
            this.Aqvp(Quaratia.Platform.ControlSize.Regular);
            this.bYLx(autoSize);
            this.Fqv3(Quaratia.Platform.Alignment.Left);
        }

        /// <summary>
        /// A check box for a list entry: it shows the entry's name and starts in the entry's
        /// chosen state. Later changes are not written back; callers hook the selected-changed
        /// event for that.
        /// </summary>
        public XOw(jryD.SelectableObject entry)
            : this(entry.GetName(), Quaratia.Platform.ControlSize.Regular, true, entry.Selected, false, true)
        {
        }

        [System.Runtime.CompilerServices.SpecialName]
        public Quaratia.Platform.ControlContext fqvS()
        {
            return controlContext;
        }

        [System.Runtime.CompilerServices.SpecialName]
        public void oqv5(Quaratia.Platform.ControlContext value)
        {
            controlContext = value;
        }

        [System.Runtime.CompilerServices.SpecialName]
        public bool PqvJ()
        {
            return allowIndeterminate;
        }

        [System.Runtime.CompilerServices.SpecialName]
        public void Uqv4(bool value)
        {
            if (allowIndeterminate == value)
            {
                return;
            }
            allowIndeterminate = value;
            // Turning the option off also clears a state that is currently indeterminate, so the
            // stored state never holds a value that is no longer allowed.
            if (!allowIndeterminate && l50.i5Q.Indeterminate(State))
            {
                State = Quaratia.Platform.ButtonState.Unselected;
            }
        }

        [System.Runtime.CompilerServices.SpecialName]
        public void eqvX(EventHandler handler)
        {
            // Handlers are held through the weak-event helper rather than a plain delegate field.
            stateChangedHandlers.Add(handler, true);
        }

        [System.Runtime.CompilerServices.SpecialName]
        public void eqvB(EventHandler handler)
        {
            stateChangedHandlers.Remove(handler);
        }

        public Quaratia.Platform.ButtonState State
        {
            get
            {
                return this.state;
            }
            set
            {
                if (State == value)
                {
                    return;
                }
                // Assignments are dropped silently while the box is hidden.
                if (!jqv2())
                {
                    return;
                }
                state = value;
                // Without allowIndeterminate, Undetermined is stored as Unselected. The event
                // below still fires, even when this leaves the state equal to the old one (old
                // Unselected, new Undetermined becomes Unselected).
                if (l50.i5Q.Indeterminate(state) && !PqvJ())
                {
                    state = Quaratia.Platform.ButtonState.Unselected;
                }
                stateChangedHandlers.Raise(this, EventArgs.Empty);
                WYUT(false, false);
            }
        }

        public bool Selected
        {
            get
            {
                return l50.i5Q.Selected(this.State);
            }
            set
            {
                this.State = value ? Quaratia.Platform.ButtonState.Selected : Quaratia.Platform.ButtonState.Unselected;
            }
        }

        public bool Indeterminate => l50.i5Q.Indeterminate(this.State);

        public void NqpC(Trex.GreV<bool> a)
        {
            // Maps the three-way value: Indeterminate gives Undetermined; otherwise Value picks
            // Selected or Unselected.
            this.State = a.Indeterminate ? Quaratia.Platform.ButtonState.Undetermined : (a.Value ? Quaratia.Platform.ButtonState.Selected : Quaratia.Platform.ButtonState.Unselected);
        }

        public Qw3.kwG Content
        {
            get
            {
                return this.content;
            }
            set
            {
                // Reassigning the same object does nothing, so the Text setter can reassign the
                // label without subscribing twice.
                if (object.ReferenceEquals(Content, value))
                {
                    return;
                }
                // Unhooks both handlers and removes the old content from the panel before the
                // replacement is attached.
                if (Content != null)
                {
                    Content.GYhS(new EventHandler<e7a.X7Z>(this.OnContentResized));
                    Content.lYhJ(new EventHandler(this.OnContentChanged));
                    contentHost.nFrK(Content);
                }
                content = value;
                if (Content == null)
                {
                    return;
                }
                Content.iYhF(new EventHandler<e7a.X7Z>(this.OnContentResized));
                Content.tYhy(new EventHandler(this.OnContentChanged));
                contentHost.lYUx(Content, true);
                // The new content gets this control's GetStateName() value, then the control is
                // refitted around it.
                Content.FF7y(this.GetStateName());
                FitToContent();
            }
        }

        protected override void OF7H(EventArgs e)
        {
            if (this.label != null)
            {
                // Keeps the label's bYLx setting in step with this control's FYLs() value.
                this.label.bYLx(this.FYLs());
            }
            base.OF7H(e);
        }

        public override string Text
        {
            get
            {
                // Returns an empty string while no label exists.
                return label != null ? label.Text : "";
            }
            set
            {
                if (label != null)
                {
                    label.Text = value;
                }
                else
                {
                    // The label is created with the current controlSize and FYLs() value.
                    label = new eCr.MCy(value, null, Quaratia.Platform.AxStringAlignment.Near, Quaratia.Platform.AxStringAlignment.Center, controlSize, FYLs());
                }
                label.FF7y(GetStateName());
                // The first call attaches the label as content; later calls hit the reference
                // check in the Content setter and return early.
                Content = label;
            }
        }

        [System.Runtime.CompilerServices.SpecialName]
        public void fqvU(Quaratia.Platform.AxStringTrimming value)
        {
            label.Trimming = value;
        }

        private void OnContentResized(object sender, EventArgs e)
        {
            FitToContent();
        }

        private void FitToContent()
        {
            // Fitting happens only when FYLs() is true; otherwise the control keeps its size.
            if (!FYLs())
            {
                return;
            }
            // The panel's height is at least the smaller of the control height and 16. For
            // example, Height 20 with content height 14 gives max(16, 14) = 16; Height 10 with
            // content 14 gives max(10, 14) = 14.
            contentHost.Size = new wrnp(Content.Width, Math.Max(Math.Min(Height, 16D), Content.Height));
            contentHost.LYL7(new wrnp(Content.OYLS(), Math.Max(Math.Min(Height, 16D), Content.fYLJ())));
            double left = contentHost.Left;
            // The control width becomes panel left plus panel width, so the box area in front of
            // the panel is kept.
            Size = new wrnp(left + contentHost.Width, contentHost.Height);
            // The same sum is applied to the pair from OYLS/fYLJ and passed to LYL7.
            LYL7(new wrnp(left + contentHost.OYLS(), contentHost.fYLJ()));
        }

        private void OnContentChanged(object sender, EventArgs e)
        {
            // Resets the content's size to its own tYLj() value whenever it reports a change.
            Content.Size = Content.tYLj();
        }

        protected override void OnResize(e7a.X7Z e)
        {
            // Layout is recomputed before base resize handling runs.
            this.fqvr();
            base.OnResize(e);
        }

        [System.Runtime.CompilerServices.SpecialName]
        public int DqvL()
        {
            // Spacing between box and content: 6 for Regular and Small, 3 for any other size.
            if (this.controlSize == Quaratia.Platform.ControlSize.Regular)
            {
                return 6;
            }
            if (this.controlSize == Quaratia.Platform.ControlSize.Small)
            {
                return 6;
            }
            return 3;
        }

        [System.Runtime.CompilerServices.SpecialName]
        public wrnp Tqvo()
        {
            return boxSize;
        }

        [System.Runtime.CompilerServices.SpecialName]
        public void yqvK(wrnp value)
        {
            boxSize = value;
        }

        protected void fqvr()
        {
            int spacing = DqvL();
            wrnp size = Tqvo();
            if (hqvi() == Quaratia.Platform.Alignment.Right)
            {
                contentHost.Location = new srxh(0d, contentHost.Top);
                contentHost.Size = new wrnp(Width - size.Width - 1d - spacing, Height);
                // With Right alignment, the panel fills the left side and the box follows it after
                // the spacing. Vertical centring uses the previous boxBounds height, which is 0 on
                // the first layout. This branch returns without resizing Content.
                boxBounds = new DrxM.prxs(contentHost.Right + spacing, Center ? Math.Max((Height - boxBounds.Height) / 2D, 0D) + NqXj : NqXj, Tqvo());
                return;
            }
            // With Left alignment, the box sits at x = 0. For example, a box 14 wide with spacing
            // 6 puts the panel at 20, with width Width − 20, unless qqvY() places the panel at the
            // box's left edge.
            boxBounds = new DrxM.prxs(0D, Center ? Math.Max((Height - boxBounds.Height) / 2D, 0D) + NqXj : NqXj, Tqvo());
            contentHost.Location = new srxh(qqvY() ? boxBounds.Left : boxBounds.Right + spacing, contentHost.Top);
            contentHost.Size = new wrnp(Width - contentHost.Left, Height);
            if (Content != null)
            {
                Content.Size = contentHost.Size;
            }
        }

        private void OnContentHostClicked(object sender, K7T.C7v e)
        {
            // When the whole area is clickable, toggling is left to JFvA, which toggles for any
            // point in that case.
            if (HqvI())
            {
                return;
            }
            if (!mqv1())
            {
                return;
            }
            if (!yYLP())
            {
                return;
            }
            ToggleState();
            // fqSw(true) is called on the event only when this handler toggled the state.
            e.fqSw(true);
        }

        protected internal override void YFvo(P7V.y7K e)
        {
            // Space toggles only if toggleOnSpace was set in the constructor. The base handler
            // runs in every case.
            if (e.sqFb() == Quaratia.Constants.AxKeys.Space && pqvl())
            {
                ToggleState();
                e.CqFz(true);
            }
            base.YFvo(e);
        }

        protected override void JFvA(P57.H55 e)
        {
            // Without whole-area clicking, the point must lie in boxBounds and the box must
            // already be marked hovered.
            if (HqvI() || (this.boxBounds.Contains(e.xqFg()) && this.IsBoxHovered()))
            {
                ToggleState();
            }
            base.JFvA(e);
        }

        public override void GFvf(K7T.C7v e)
        {
            // jYQP(true) is called for presses on the box, or for any press when the whole area is
            // clickable; bFrM always calls jYQP(false).
            if (HqvI() || IsBoxHovered())
            {
                this.jYQP(true);
            }
            base.GFvf(e);
        }

        public override void bFrM(K7T.C7v e)
        {
            this.jYQP(false);
            base.bFrM(e);
        }

        protected internal override void FF7X(EventArgs e)
        {
            WYUT(false, false);
            base.FF7X(e);
        }

        protected override void NFd4(EventArgs e)
        {
            WYUT(false, false);
            base.NFd4(e);
        }

        [System.Runtime.CompilerServices.SpecialName]
        private bool IsBoxHovered()
        {
            return boxHovered;
        }

        [System.Runtime.CompilerServices.SpecialName]
        private void SetBoxHovered(bool value)
        {
            if (boxHovered != value)
            {
                boxHovered = value;
                WYUT(false, false);
            }
        }

        public override void PFvW(K7T.C7v e)
        {
            // Hover follows the pointer and calls WYUT only when it crosses the box edge.
            SetBoxHovered(boxBounds.Contains(e.Location));
            base.PFvW(e);
        }

        public override void zFvX(EventArgs e)
        {
            SetBoxHovered(false);
            base.zFvX(e);
        }

        private void ToggleState()
        {
            // Toggling needs yYLP() to be true and the box to be visible.
            if (!yYLP())
            {
                return;
            }
            if (!jqv2())
            {
                return;
            }
            switch (State)
            {
                case Quaratia.Platform.ButtonState.Unselected:
                    State = Quaratia.Platform.ButtonState.Selected;
                    break;
                case Quaratia.Platform.ButtonState.Selected:
                    // For wOW.HO2 instances, a selected control stays selected when toggled.
                    if (!(this is wOW.HO2))
                    {
                        State = Quaratia.Platform.ButtonState.Unselected;
                    }
                    break;
                // Toggling never enters Undetermined; an indeterminate box becomes Selected.
                case Quaratia.Platform.ButtonState.Undetermined:
                    State = Quaratia.Platform.ButtonState.Selected;
                    break;
                default:
                    throw new ArgumentOutOfRangeException();
            }
        }

        [System.Runtime.CompilerServices.SpecialName]
        protected virtual Quaratia.Platform.ControlType MF7W()
        {
            // Subclasses may override this. Aqvp checks it for RadioButton, and OnPaint passes it
            // to the renderer.
            return Quaratia.Platform.ControlType.Checkbox;
        }

        [System.Runtime.CompilerServices.SpecialName]
        public NrVy.prKz AqvW()
        {
            return label.dYLO();
        }

        [System.Runtime.CompilerServices.SpecialName]
        public void vqvw(NrVy.prKz value)
        {
            label.PYL2(value);
        }

        [System.Runtime.CompilerServices.SpecialName]
        public bool Uqva()
        {
            return growToText;
        }

        [System.Runtime.CompilerServices.SpecialName]
        public void NqvH(bool value)
        {
            growToText = value;
        }

        [System.Runtime.CompilerServices.SpecialName]
        public Quaratia.Platform.ControlSize oqvD()
        {
            return displaySize;
        }

        [System.Runtime.CompilerServices.SpecialName]
        public void Aqvp(Quaratia.Platform.ControlSize size)
        {
            // Both stored sizes are set to Regular whatever is passed; only the label receives the
            // size argument.
            controlSize = Quaratia.Platform.ControlSize.Regular;
            displaySize = Quaratia.Platform.ControlSize.Regular;
            if (label != null)
            {
                label.fqBU(size);
                // A small radio-button label gets a 1-unit vertical offset; every other case
                // resets it to 0.
                if (size == Quaratia.Platform.ControlSize.Small && MF7W() == Quaratia.Platform.ControlType.RadioButton)
                {
                    label.Y = 1D;
                }
                else
                {
                    label.Y = 0D;
                }
                if (Uqva())
                {
                    // Measures the text at a width of 10000, which keeps it on one line. Height
                    // can only grow here, never shrink.
                    wrnp textSize = Qw3.kwG.cYUn(Text, this.Font, 10000D, true);
                    Height = Math.Max(Height, textSize.Height);
                }
            }
            fqvr();
        }

        public override orKY.DrKi Font
        {
            get
            {
                // Font reads and writes go to the label once it exists; before that they use the
                // base font.
                if (label == null)
                {
                    return base.Font;
                }
                return label.Font;
            }
            set
            {
                if (label != null)
                {
                    label.Font = value;
                }
                else
                {
                    base.Font = value;
                }
            }
        }

        [System.Runtime.CompilerServices.SpecialName]
        public override void FF7y(string value)
        {
            if (label != null)
            {
                // The value is passed to the label as well as the base, so both get the same
                // setting.
                label.FF7y(value);
            }
            base.FF7y(value);
        }

        public override void OnPaint(N7s.v7P e)
        {
            base.OnPaint(e);
            // A hidden box draws nothing beyond the base painting.
            if (!jqv2())
            {
                return;
            }
            Quaratia.Platform.ControlState paintState = Quaratia.Platform.ControlState.Normal;
            if (Selected)
            {
                paintState |= Quaratia.Platform.ControlState.Selected;
            }
            if (CYQZ())
            {
                paintState |= Quaratia.Platform.ControlState.Captured;
            }
            if (!yYLP())
            {
                paintState |= Quaratia.Platform.ControlState.Disabled;
            }
            // The box counts as hovered when the pointer is inside it, or anywhere if the whole
            // area is clickable and FYQh() is true.
            if (IsBoxHovered() || (HqvI() && FYQh()))
            {
                paintState |= Quaratia.Platform.ControlState.MouseOver;
            }
            if (CYhI())
            {
                paintState |= Quaratia.Platform.ControlState.Focused;
            }
            g7i.Q7X paintInfo = new g7i.Q7X();
            paintInfo.PqsL(fqvS());
            paintInfo.Pqsx(MF7W());
            paintInfo.State = paintState;
            paintInfo.Iqsw(boxBounds);
            // Only the box is drawn here; the text is rendered by the content inside contentHost.
            paintInfo.Text = "";
            B7o.O78.cq50().WqMc(e.OqSN(), paintInfo);
        }

        public override string ToString()
        {
            // The text is appended after a dash, and is empty if no label exists.
            return base.ToString() + " - " + Text;
        }
    }
}
