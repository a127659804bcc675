using System;
using Quaratia.Platform;
using UxuM = global::Quaratia.SizeD;
using vxqL = global::Geometry.Vector2D;

namespace Htz
{
    /// <summary>
    /// A check box (or, in subclasses, a radio button): a box drawn by the theme and a content
    /// control (a label once Text is set) beside it. Ported from the fuller twins of builds A
    /// (HUwh.IUwm) and B (LOj.XOw) in build C's names.
    /// </summary>
    public class utm : Gnl.Unr
    {
        private readonly Gnl.Unr contentHost;
        private V0H.TextLabel label;
        private GnV.JnP content;
        private ButtonState state = ButtonState.Unselected;
        private gxqi.Qxqy boxBounds;
        private bool allowIndeterminate;
        private bool center;
        private bool boxVisible;
        private bool contentOverBox;
        private bool wholeAreaClickable;
        private readonly bool contentClickable;
        private readonly bool toggleOnSpace;
        private ControlContext controlContext;
        private readonly rVz.qVm stateChangedHandlers = new rVz.qVm();
        private UxuM boxSize = new UxuM(15, 15);
        private bool boxHovered;
        private ControlSize controlSize = ControlSize.Regular;
        private global::Quaratia.Platform.Alignment alignment = global::Quaratia.Platform.Alignment.Right;

        /// <summary>
        /// The host is added and laid out before the text creates the label; the size call runs
        /// after the label exists so the label picks it up.
        /// </summary>
        public utm(string text = "", ControlSize size = ControlSize.Regular, bool autoSize = true, bool selected = false, bool contentOverBox = false, bool toggleOnSpace = true)
        {
            VxDz.txDm.oWct5B();
            contentHost = new Gnl.Unr();
            boxSize = norratra.HtN.ovn6;
            // Like the text box (P0y.H0b), the control sets both of these flags; rCEj lets it take
            // the keyboard focus (sCUf), so Space can toggle it.
            hs7b(true);
            rCEj(true);
            Center = true;
            AddControl(contentHost, true);
            Height = 16d;
            ivY3(true);
            wholeAreaClickable = true;
            contentClickable = true;
            this.toggleOnSpace = toggleOnSpace;
            contentHost.Click += OnContentHostClicked;
            LayoutBox();
            if (!string.IsNullOrEmpty(text))
            {
                Text = text;
            }
            Selected = selected;
            SetContentOverBox(contentOverBox);
            Uv6v(ControlSize.Regular);
            Qs8T(autoSize);
            alignment = global::Quaratia.Platform.Alignment.Left;
            LayoutBox();
        }

        /// <summary>
        /// A check box for a list entry: it shows the entry's name and starts in the entry's chosen
        /// state (build B's XOw(SelectableObject), whose entry is C's Bxsc.sxsB). Later changes are
        /// not written back; callers hook the selected-changed event for that.
        /// </summary>
        public utm(Bxsc.sxsB entry)
            : this(entry.lmmb(), ControlSize.Regular, true, entry.Selected, false, true)
        {
        }

        public bool Center
        {
            get { return center; }
            set { center = value; }
        }

        /// <summary>
        /// Whether the box is shown; while it is hidden the state cannot change and only the
        /// content is painted.
        /// </summary>
        public bool EvYk()
        {
            return boxVisible;
        }

        public void ivY3(bool value)
        {
            if (boxVisible == value)
                return;
            boxVisible = value;
            Invalidate(false, false);
        }

        /// <summary>
        /// The control can take focus only when the base allows it and the box is shown.
        /// </summary>
        public override bool sCUf()
        {
            if (!base.sCUf())
                return false;
            return EvYk();
        }

        /// <summary>
        /// Lets a click anywhere on the control toggle it, not only a click on the box.
        /// </summary>
        public void bvYI(bool value)
        {
            wholeAreaClickable = value;
        }

        public void WvY9(ControlContext value)
        {
            controlContext = value;
        }

        /// <summary>
        /// Allows the indeterminate state. Turning it off while the control shows that state moves
        /// it to Unselected, so State never holds a value that is no longer allowed.
        /// </summary>
        public void LvYV(bool value)
        {
            if (allowIndeterminate == value)
                return;
            allowIndeterminate = value;
            if (!allowIndeterminate && State == ButtonState.Undetermined)
                State = ButtonState.Unselected;
        }

        private void SetContentOverBox(bool value)
        {
            if (contentOverBox == value)
                return;
            contentOverBox = value;
            LayoutBox();
        }

        /// <summary>
        /// Adds a handler raised after State changes.
        /// </summary>
        public void Av6m(EventHandler handler)
        {
            stateChangedHandlers.Add(handler, true);
        }

        public void ov6W(EventHandler handler)
        {
            stateChangedHandlers.Remove(handler);
        }

        public ButtonState State
        {
            get
            {
                return state;
            }
            set
            {
                if (State == value)
                    return;
                // While the box is hidden, state changes are ignored, including those made
                // through Selected.
                if (!EvYk())
                    return;
                state = value;
                // Without indeterminate support a request for the indeterminate state becomes
                // Unselected; listeners are still notified.
                if (state == ButtonState.Undetermined && !allowIndeterminate)
                    state = ButtonState.Unselected;
                stateChangedHandlers.Raise(this, EventArgs.Empty);
                Invalidate(false, false);
            }
        }

        public bool Selected
        {
            get { return State == ButtonState.Selected; }
            set { State = value ? ButtonState.Selected : ButtonState.Unselected; }
        }

        public bool Indeterminate
        {
            get { return State == ButtonState.Undetermined; }
        }

        /// <summary>
        /// Shows a property value: indeterminate when the value is mixed, else selected or not.
        /// </summary>
        public void LvYq(yxda.Cxdq<bool> value)
        {
            State = value.Indeterminate ? ButtonState.Undetermined : value.Value ? ButtonState.Selected : ButtonState.Unselected;
        }

        public GnV.JnP Content
        {
            get
            {
                return content;
            }
            set
            {
                // Reassigning the same content does nothing.
                if (ReferenceEquals(Content, value))
                    return;
                // The old content's handlers are removed and it is taken out of the host before the
                // new content replaces it.
                if (Content != null)
                {
                    Content.Resize -= OnContentResized;
                    Content.Es8L(OnContentChanged);
                    contentHost.cC2p(Content);
                }
                content = value;
                if (Content == null)
                    return;
                Content.Resize += OnContentResized;
                Content.ps8j(OnContentChanged);
                contentHost.AddControl(Content, true);
                Content.SetStyleName(GetStyleName());
                FitToContent();
            }
        }

        protected override void LCle(EventArgs e)
        {
            // Keeps the label's auto-size setting in line with this control's.
            if (label != null)
                label.Qs8T(vs8y());
            base.LCle(e);
        }

        public override string Text
        {
            get
            {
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
                    // The label is made the first time Text is set; until then Text reads as "".
                    label = new V0H.TextLabel(value, null, AxStringAlignment.Near, AxStringAlignment.Center, controlSize, vs8y());
                }
                label.SetStyleName(GetStyleName());
                Content = label;
            }
        }

        /// <summary>
        /// Sets the label's trimming; Text must have been set first.
        /// </summary>
        public void gvYU(AxStringTrimming value)
        {
            label.Trimming = value;
        }

        private void OnContentResized(object sender, Uvp.DvW e)
        {
            FitToContent();
        }

        private void OnContentChanged(object sender, EventArgs e)
        {
            Content.Size = Content.MinimumSize;
        }

        private void FitToContent()
        {
            // Sizing to content happens only with auto-size on.
            if (!vs8y())
                return;
            // The host height is the content height, but at least min(Height, 16).
            contentHost.Size = new UxuM(Content.Width, Math.Max(Math.Min(Height, 16d), Content.Height));
            contentHost.MinimumSize = new UxuM(Content.MinimumWidth, Math.Max(Math.Min(Height, 16d), Content.MinimumHeight));
            double left = contentHost.Left;
            // The control's width is the host's left offset plus its width, so the box area to
            // the left of the content is kept.
            Size = new UxuM(left + contentHost.Width, contentHost.Height);
            MinimumSize = new UxuM(left + contentHost.MinimumWidth, contentHost.MinimumHeight);
        }

        protected override void OnResize(Uvp.DvW e)
        {
            LayoutBox();
            base.OnResize(e);
        }

        /// <summary>
        /// Regular and small sizes leave 6 units between box and content, other sizes 3.
        /// </summary>
        private int BoxSpacing()
        {
            if (controlSize == ControlSize.Regular || controlSize == ControlSize.Small)
                return 6;
            return 3;
        }

        /// <summary>
        /// Sets the box size; the caller lays the box out again (A's RUtL, B's yqvK).
        /// </summary>
        public void SetBoxSize(UxuM value)
        {
            boxSize = value;
        }

        protected void LayoutBox()
        {
            int spacing = BoxSpacing();
            UxuM size = boxSize;
            if (alignment == global::Quaratia.Platform.Alignment.Right)
            {
                contentHost.Location = new vxqL(0d, contentHost.Top);
                // Right alignment: the content takes the width left after the box, the spacing
                // and one more unit; the box goes just past the content's right edge.
                contentHost.Size = new UxuM(Width - size.Width - 1d - spacing, Height);
                boxBounds = new gxqi.Qxqy(contentHost.Right + spacing, Center ? Math.Max((Height - boxBounds.Height) / 2d, 0d) : 0d, boxSize);
                return;
            }
            // Otherwise the box sits at x = 0, with the same centring rule.
            boxBounds = new gxqi.Qxqy(0d, Center ? Math.Max((Height - boxBounds.Height) / 2d, 0d) : 0d, boxSize);
            // Content drawn over the box starts at the box's left edge instead of after it.
            contentHost.Location = new vxqL(contentOverBox ? boxBounds.Left : boxBounds.Right + spacing, contentHost.Top);
            contentHost.Size = new UxuM(Width - contentHost.Left, Height);
            if (Content != null)
                Content.Size = contentHost.Size;
        }

        private void OnContentHostClicked(object sender, C20.a2t e)
        {
            // When the whole area is clickable the mouse-up override already toggles; toggling
            // here too would flip the state twice.
            if (wholeAreaClickable)
                return;
            if (!contentClickable)
                return;
            if (!IsEffectivelyActive())
                return;
            ToggleState();
            e.BvgC(true);
        }

        protected internal override void OnKeyStroke(Cvq.gv7 e)
        {
            if (e.ivPu() == Quaratia.Constants.AxKeys.Space && toggleOnSpace)
            {
                ToggleState();
                e.RvPa(true);
            }
            base.OnKeyStroke(e);
        }

        protected override void UCMD(C20.a2t e)
        {
            // Toggles anywhere when the whole area is clickable, otherwise only over the box.
            if (wholeAreaClickable || (boxBounds.Contains(e.LvgK()) && boxHovered))
            {
                ToggleState();
            }
            base.UCMD(e);
        }

        public override void lCMn(QvZ.Sv4 e)
        {
            // The pressed look is taken only when the press will lead to a toggle.
            if (wholeAreaClickable || boxHovered)
            {
                SetFocused(true);
            }
            base.lCMn(e);
        }

        public override void qC2J(QvZ.Sv4 e)
        {
            SetFocused(false);
            base.qC2J(e);
        }

        protected internal override void VCln(EventArgs e)
        {
            Invalidate(false, false);
            base.VCln(e);
        }

        protected override void mC2Q(EventArgs e)
        {
            Invalidate(false, false);
            base.mC2Q(e);
        }

        private void SetBoxHovered(bool value)
        {
            if (boxHovered == value)
                return;
            boxHovered = value;
            Invalidate(false, false);
        }

        public override void QCMc(QvZ.Sv4 e)
        {
            // The box hover flag follows the pointer and repaints only when it changes.
            SetBoxHovered(boxBounds.Contains(e.Location));
            base.QCMc(e);
        }

        public override void jCMY(EventArgs e)
        {
            SetBoxHovered(false);
            base.jCMY(e);
        }

        private void ToggleState()
        {
            if (!IsEffectivelyActive())
                return;
            if (!EvYk())
                return;
            // A click never gives the indeterminate state: Unselected and indeterminate both go
            // to Selected. A selected radio button (ctw.ltn) stays selected.
            switch (State)
            {
                case ButtonState.Unselected:
                    State = ButtonState.Selected;
                    break;
                case ButtonState.Selected:
                    if (!(this is ctw.ltn))
                        State = ButtonState.Unselected;
                    break;
                case ButtonState.Undetermined:
                    State = ButtonState.Selected;
                    break;
                default:
                    throw new ArgumentOutOfRangeException();
            }
        }

        /// <summary>
        /// The control type the theme draws; check box here, radio button in subclasses.
        /// </summary>
        protected virtual ControlType ControlTypeToDraw()
        {
            return ControlType.Checkbox;
        }

        /// <summary>
        /// Sets the size of the label's text. The stored size goes back to Regular whatever the
        /// argument; only the label gets the requested size.
        /// </summary>
        public void Uv6v(ControlSize size)
        {
            controlSize = ControlSize.Regular;
            if (label != null)
            {
                label.JvrU(size);
                // Only a small radio-button label is moved down by 1.
                if (size == ControlSize.Small && ControlTypeToDraw() == ControlType.RadioButton)
                    label.Y = 1d;
                else
                    label.Y = 0d;
            }
            LayoutBox();
        }

        /// <summary>
        /// Font reads and writes go to the label once it exists, and to the base before then.
        /// </summary>
        public override pxAF.gxAJ Font
        {
            get
            {
                if (label == null)
                    return base.Font;
                return label.Font;
            }
            set
            {
                if (label != null)
                    label.Font = value;
                else
                    base.Font = value;
            }
        }

        public override void SetStyleName(string value)
        {
            if (label != null)
                label.SetStyleName(value);
            base.SetStyleName(value);
        }

        public override void OnPaint(rvy.pvb e)
        {
            base.OnPaint(e);
            // Nothing beyond the base paint is drawn while the box is hidden.
            if (!EvYk())
                return;
            ControlState paintState = ControlState.Normal;
            if (Selected)
                paintState |= ControlState.Selected;
            if (csoO())
                paintState |= ControlState.Captured;
            if (!IsEffectivelyActive())
                paintState |= ControlState.Disabled;
            // When the whole area is clickable, hovering anywhere shows the hover look.
            if (boxHovered || (wholeAreaClickable && RsoB()))
                paintState |= ControlState.MouseOver;
            if (gs8e())
                paintState |= ControlState.Focused;
            WvJ.yvk paintInfo = new WvJ.yvk();
            paintInfo.pvl6(controlContext);
            paintInfo.MvlN(ControlTypeToDraw());
            paintInfo.State = paintState;
            paintInfo.KvZt(boxBounds);
            // The theme draws only the box; the content draws its own text.
            paintInfo.Text = "";
            AppRuntime.AppHost.Assets.vveQ(e.uvkq(), paintInfo);
        }

        public override string ToString()
        {
            return base.ToString() + " - " + Text;
        }
    }
}
