/*
 * Draws a selectable indicator box beside a child text control that hosts a content object, and
 * keeps a three-valued ButtonState for it. Every state change goes through the State setter, which
 * does nothing while toggling is off, turns an indeterminate value into Unselected unless that is
 * allowed, raises the weak stateChanged event and repaints. Clicks on the indicator (or anywhere
 * when rUwk is true), clicks on the text, and the Space key all lead to Toggle. ResetState places
 * the text control and indicatorBounds from alignment, size and spacing, and UpdateSize sizes the
 * control from its content. OnPaint passes indicatorBounds and the combined state flags to a
 * shared renderer.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using AUV7;
using Quaratia;
using Quaratia.Platform;
using X12q = m12L.X12q;

namespace HUwh
{
    // Provides a three-state display used for checkboxes and radio buttons.
    public class IUwm : YOL6.TOLR
    {
        private readonly YOL6.TOLR             textControl;
        private readonly bool                  textClickToggles;
        private readonly bool                  spaceToggles;
        private readonly pIyO.SimpleWeakEvent             stateChanged = new pIyO.SimpleWeakEvent();

        /// <summary>
        /// Created lazily by the Text setter; until Text has been assigned it stays null and the
        /// getter reports "".
        /// </summary>
        private nUd5.yUdP textOwner;
        private XOFN.YOFg content;
        private ButtonState buttonState = ButtonState.Unselected;
        /// <summary>
        /// Recomputed by ResetState and used for hit-testing, hover tracking and painting.
        /// </summary>
        private global::Geometry.Rect indicatorBounds;
        private bool allowIndeterminate;
        private bool center;
        /// <summary>
        /// Vertical offset added to the indicator's top in ResetState, whether or not it is
        /// centred.
        /// </summary>
        public  int  fUte = 5;
        /// <summary>
        /// Starts false, and while false the State setter ignores every assignment.
        /// </summary>
        private bool toggleEnabled;
        private bool alignTextLeft;
        private bool clickAnywhere;
        private ControlContext controlContext;
        /// <summary>
        /// The 15x15 start value is replaced by gUig.yUir.TUG6 in the constructor.
        /// </summary>
        private global::Geometry.Size2D      checkSize = new global::Geometry.Size2D(15, 15);
        private bool           indicatorHovered;
        private ControlSize    textSize = ControlSize.Regular;
        private ControlSize    controlSize = ControlSize.Regular;
        private Quaratia.Platform.Alignment      alignment = Quaratia.Platform.Alignment.Right;
        private bool           autoHeight;

        /// <summary>
        /// The parameters after size are, in the other builds' twins, auto size, selected, text
        /// over the box and space toggles; the size argument itself is not used there either.
        /// </summary>
        public IUwm(string text = "", ControlSize size = ControlSize.Regular, bool enabled = true, bool @checked = false, bool bold = false, bool singleRow = true)
        {
            textControl = new YOL6.TOLR();
            checkSize = gUig.yUir.TUG6;
            yOsO(true);
            jFry(true);
            Center = true;
            vOFS(textControl, true);
            Height = 16d;
            PUwS(true);
            // PUwS(true) runs before Selected is assigned because toggleEnabled starts false, and
            // the State setter would otherwise drop the initial checked value.
            xUw7(true);
            textClickToggles = true;
            spaceToggles = singleRow;
            textControl.XOT1(OnTextClick);
            // Content is still null here, so only the text control and indicator are placed; Text
            // then attaches content to the already-added text control.
            ResetState();
            if (!string.IsNullOrEmpty(text))
            {
                Text = text;
            }
            Selected = @checked;
            gUwl(bold);
            zUtG(ControlSize.Regular);
            UO9S(enabled);
            YUw4(Quaratia.Platform.Alignment.Left);
        }

        public bool Center
        {
            get { return center; }
            set { center = value; }
        }

        public bool IUwZ()
        {
            return toggleEnabled;
        }

        public void PUwS(bool value)
        {
            if (toggleEnabled == value) return;

            toggleEnabled = value;
            // Repaints so OnPaint can draw or skip the indicator for the new setting.
            COF6(false, false);
        }

        public override bool ALai()
        {
            // Reports true only when the base allows it and toggling is enabled.
            if (base.ALai())
            {
                if (IUwZ())
                    return true;
                else
                    return false;
            }
            
            return false;
        }

        public bool OUwK()
        {
            return alignTextLeft;
        }

        public void gUwl(bool leftPosition)
        {
            if (alignTextLeft == leftPosition)
                return;

            alignTextLeft = leftPosition;
            ResetState();
        }

        public bool rUwk()
        {
            return clickAnywhere;
        }

        public void xUw7(bool value)
        {
            clickAnywhere = value;
        }

        public bool IUwC()
        {
            return textClickToggles;
        }

        public bool QUw6()
        {
            return spaceToggles;
        }

        public Quaratia.Platform.Alignment VUw5()
        {
            return alignment;
        }

        public void YUw4(Quaratia.Platform.Alignment value)
        {
            alignment = value;
            ResetState();
        }

        public ControlContext uUwJ()
        {
            return controlContext;
        }

        public void eUw2(ControlContext value)
        {
            controlContext = value;
        }

        public bool oUwz()
        {
            return allowIndeterminate;
        }

        public void JUtx(bool value)
        {
            if (allowIndeterminate == value) return;
            allowIndeterminate = value;
            // Clearing an indeterminate state goes through the State setter, so when toggling is
            // disabled the control can stay indeterminate.
            if (allowIndeterminate == false && global::Quaratia.Platform.PlatformEnumExtensions.Indeterminate(State))
                State = ButtonState.Unselected;
        }

        public void uUtw(EventHandler value)
        {
            stateChanged.Add(value, true);
        }

        public void uUtt(EventHandler value)
        {
            stateChanged.Remove(value);
        }

        public ButtonState State
        {
            get
            {
                return buttonState;
            }
            set
            {
                // Assigning the current value raises no event. With indeterminate disallowed,
                // assigning Undetermined to an Unselected control still stores Unselected and
                // raises the event, because this check sees the requested value, not the coerced
                // one.
                if (State == value)
                    return;

                if (IUwZ() == false)
                    return;

                buttonState = value;

                if (global::Quaratia.Platform.PlatformEnumExtensions.Indeterminate(buttonState))
                {
                    if (oUwz() == false)
                    {
                        buttonState = ButtonState.Unselected;
                    }
                }

                stateChanged.Raise(this, EventArgs.Empty);
                COF6(false, false);
            }
        }

        public bool Selected
        {
            get { return global::Quaratia.Platform.PlatformEnumExtensions.Selected(State); }
            set { 
                State = value ? ButtonState.Selected : ButtonState.Unselected;
            }
        }

        public bool Indeterminate
        {
            get { return global::Quaratia.Platform.PlatformEnumExtensions.Indeterminate(State); }
        }

        public void iUwo(Quaratia.DataModel.Properties.DataProperty<bool> o)
        {
            // The indeterminate flag takes precedence; Value is read only when the property is
            // determinate.
            State = o.Indeterminate ? ButtonState.Undetermined : o.Value ? ButtonState.Selected :  ButtonState.Unselected;
        }

        public XOFN.YOFg Content
        {
            get
            {
                return content;
            }
            set
            {
                if (Content == value) return;

                // The old content is detached and its handlers unhooked before the swap, so it can
                // no longer resize this control.
                if (Content != null)
                {
                    textControl.ALWB(Content);
                    Content.zOHv(OnContentChanged);
                    Content.jOHo(OnContentSizeChanged);
                }

                content = value;

                if (Content != null)
                {
                    Content.QOHh(OnContentSizeChanged);
                    textControl.vOFS(Content, true);
                    Content.rOHf(OnContentChanged);
                    Content.jLZp(ILZ2());
                    // The new content is sized, and the control with it, at once rather than
                    // waiting for its first size-change notification.
                    UpdateSize();
                }
            }
        }

        protected override void mLpK(EventArgs e)
        {
            // Passes EO9Z() on to the text owner before the base handler runs.
            if (textOwner != null)
                textOwner.UO9S(EO9Z());

            base.mLpK(e);
        }

        public override string Text
        {
            get
            {
                return textOwner != null ? textOwner.Text : "";
            }
            set
            {
                if (textOwner != null)
                {
                    textOwner.Text = value;
                }
                else
                {
                    // A fresh owner uses the current textSize and EO9Z(); later assignments only
                    // replace its Text.
                    textOwner = new nUd5.yUdP(value, null, AxStringAlignment.Near, AxStringAlignment.Center, textSize, EO9Z());
                }

                textOwner.jLZp(ILZ2());
                Content = textOwner;
            }
        }

        /// <summary>
        /// Relies on textOwner, which only the Text setter creates.
        /// </summary>
        public void JUtU(AxStringTrimming value)
        {
            textOwner.Trimming = value;
        }

        void OnContentSizeChanged(object sender, EventArgs e)
        {
            UpdateSize();
        }

        void UpdateSize() 
        {
            // While EO9Z() is false no sizing happens, and the size stays as it was.
            if (EO9Z() == false)
                return;

            // Height is capped at 16 and then raised to the content's height: with Height 24 and
            // content height 14 the text control gets 16; with Height 10 and content height 12 it
            // gets 12.
            textControl.Size = new global::Geometry.Size2D(Content.Width, Math.Max(Math.Min(Height, 16), Content.Height));
            textControl.BO9L(new global::Geometry.Size2D(Content.AO9o(), Math.Max(Math.Min(Height, 16), Content.yO9v())));

            double left = textControl.Left;
            // The control's width covers the text control's left offset plus its width, so the
            // indicator space is included when it sits on the left.
            Size = new global::Geometry.Size2D(left + textControl.Width, textControl.Height);
            BO9L(new global::Geometry.Size2D(left + textControl.AO9o(), textControl.yO9v()));
        }

        void OnContentChanged(object sender, EventArgs e)
        {
            // Resizes the content to its own PO9q() size; the resulting size-change notification
            // then triggers UpdateSize.
            Content.Size = Content.PO9q();
        }

        protected override void OnResize(X12q e)
        {
            ResetState();

            base.OnResize(e);
        }

        public int tUtA()
        {
            // Gap in pixels between the indicator and the text: 6 for Regular or Small text, 3
            // otherwise.
            if (textSize == ControlSize.Regular || textSize == ControlSize.Small)
                return 6;
            else
                return 3;
        }

        public global::Geometry.Size2D FUtq()
        {
            return checkSize;
        }

        public void RUtL(global::Geometry.Size2D value)
        {
            checkSize = value;
        }

        protected void ResetState()
        {
            int spacing = tUtA();
            global::Geometry.Size2D indicatorSize = FUtq();

            // Right alignment puts text first and the indicator after it. With Width 100, a 15x15
            // box and spacing 6, the text is 100-15-1-6=78 wide and the indicator's left edge is
            // 78+6=84.
            if (VUw5() == Quaratia.Platform.Alignment.Right)
            {
                textControl.Location = new global::Quaratia.Geometry.Vector2D(0, textControl.Top);
                textControl.Size = new global::Geometry.Size2D(Width - indicatorSize.Width - 1 - spacing, Height);
                // Centring reads the indicator height stored by the previous call. With Height 16
                // and a stored height of 15 the top is (16-15)/2+5=5.5.
                indicatorBounds = new global::Geometry.Rect(textControl.Right + spacing, Center ? Math.Max((Height - indicatorBounds.Height) / 2, 0) + fUte : fUte, FUtq());
            }
            else
            {
                indicatorBounds = new global::Geometry.Rect(0, Center ? Math.Max((Height - indicatorBounds.Height) / 2, 0) + fUte : fUte, FUtq());
                // When OUwK() is true the text starts at the indicator's left edge rather than
                // after it plus the spacing.
                textControl.Location = new global::Quaratia.Geometry.Vector2D(OUwK() ? indicatorBounds.Left : (indicatorBounds.Right + spacing), textControl.Top);
                textControl.Size = new global::Geometry.Size2D(Width - textControl.Left, Height);

                // Only this branch resizes the content to match the text control.
                if (Content != null) Content.Size = textControl.Size;
            }
        }

        void OnTextClick(object sender, q1JU.P1J1 e)
        {
            // When rUwk() is true, GL0S toggles on any click, so this path does nothing.
            if (rUwk())
                return;
            if (IUwC())
            {
                if (CO95())
                {
                    Toggle();

                    e.b1Jm(true);
                }
            }
        }

        protected internal override void OL0r(S18i.p18b e)
        {
            // Keys other than Space, or Space when QUw6() is false, go straight to the base
            // handler. Space toggles, passes true to J18n, and still reaches the base handler.
            if (e.Q18m() != Quaratia.Constants.AxKeys.Space || (!QUw6()))
            {
                base.OL0r(e);
                return;
            }

            Toggle();

            e.J18n(true);

            base.OL0r(e);
        }

        protected override void GL0S(b14t.c14w e)
        {
            // A click toggles only if it lands inside indicatorBounds while the hover flag is also
            // set, unless rUwk() makes the whole control clickable.
            if (rUwk() || (indicatorBounds.Contains(e.H14d()) && IsIndicatorHovered()))
            {
                Toggle();
            } 

            base.GL0S(e);
        }

        public override void DL04(q1JU.P1J1 e)
        {
            // Passes true to iOs5 only for presses that could toggle; zLWM passes false on release
            // in every case.
            if (rUwk() || IsIndicatorHovered())
            {
                iOs5(true);
            }

            base.DL04(e);
        }

        public override void zLWM(q1JU.P1J1 e)
        {
            iOs5(false);
            base.zLWM(e);
        }

        protected internal override void vLpl(System.EventArgs e)
        {
            COF6(false, false);
            base.vLpl(e);
        }

        protected override void cLWe(EventArgs e)
        {
            COF6(false, false);
            base.cLWe(e);
        }

        bool IsIndicatorHovered()
        {
            return indicatorHovered;
        }

        void SetIndicatorHovered(bool value)
        {
            // Repaints only when the hover flag really changes, so mouse moves inside the box do
            // not redraw each time.
            if (indicatorHovered == value)
                return;

            indicatorHovered = value;
            COF6(false, false);
        }

        public override void TL0C(q1JU.P1J1 e)
        {
            // Hover is measured against indicatorBounds alone, not the text area.
            SetIndicatorHovered(indicatorBounds.Contains(e.Location));
            base.TL0C(e);
        }

        public override void iL06(EventArgs e)
        {
            SetIndicatorHovered(false);
            base.iL06(e);
        }

        void Toggle()
        {
            // Nothing toggles while CO95() is false or while toggling is disabled.
            if (CO95() == false)
                return;

            if (IUwZ() == false)
                return;

            switch (State)
            {
                case ButtonState.Unselected:
                    State = ButtonState.Selected;

                    break;
                case ButtonState.Selected:
                    // An instance of AUwd.kUwt that is already selected stays selected; any other
                    // control goes back to Unselected.
                    if (this is AUwd.kUwt == false)
                    {
                        State = ButtonState.Unselected;
                    } else
                    {
                        State = ButtonState.Selected;
                    }

                    break;
                case ButtonState.Undetermined:
                    // An indeterminate control always moves to Selected, never to Unselected.
                    State = ButtonState.Selected;

                    break;
                default:
                    // Reached only by a ButtonState value outside the three cases above.
                    throw new ArgumentOutOfRangeException();
            }
        }

        /// <summary>
        /// Subclasses can override this to report another type, which changes painting and, in
        /// zUtG, the text offset for Small size.
        /// </summary>
        protected virtual ControlType sLpu()
        {
            return ControlType.Checkbox;
        }

        public BAW8.BoundingBox dUtT()
        {
            return textOwner.WO9s();
        }

        public void qUtj(BAW8.BoundingBox value)
        {
            textOwner.KO99(value);
        }

        public bool OUti()
        {
            return autoHeight;
        }

        public void EUtB(bool value)
        {
            autoHeight = value;
        }

        public ControlSize RUt3()
        {
            return controlSize;
        }

        public void zUtG(ControlSize value)
        {
            if (controlSize == value) return;
            controlSize = value;
            if (textOwner != null) textOwner.BUmq(controlSize);
            // Both branches set textSize to Regular; they differ only in the Y value given to the
            // text owner, 1 for a Small radio button and 0 otherwise.
            if (value == ControlSize.Small && sLpu() == ControlType.RadioButton)
            {
                textSize = ControlSize.Regular;
                if (textOwner != null) textOwner.Y = 1;
            }
            else
            {
                textSize = ControlSize.Regular;
                if (textOwner != null) textOwner.Y = 0;
            }

            ResetState();

            // With auto height on, Height can only grow, to the text's measured height at a width
            // of 10000.
            if (OUti())
            {
                global::Geometry.Size2D preferredContentSize = XOFN.YOFg.bOFb(Text, Font, 10000, true);
                Height = Math.Max(Height, preferredContentSize.Height);
            }
        }

        public override FontServices.FontSpec Font
        {
            get
            {
                return textOwner != null ? textOwner.Font : base.Font;
            }
            set
            {
                // While the text owner exists, it holds the font and the base font is left
                // unchanged.
                if (textOwner != null)
                {
                    textOwner.Font = value;
                    return;
                }

                base.Font = value;
            }
        }

        public override void jLZp(string value)
        {
            // The value is given to both the text owner and the base control.
            if (textOwner != null)
                textOwner.jLZp(value);

            base.jLZp(value);
        }

        public override void OnPaint(f1JK.i1Ju e)
        {
            base.OnPaint(e);

            // With toggling disabled, only the base content is painted and the indicator is left
            // out.
            if (IUwZ() == false)
                return;

            ControlState state = ControlState.Normal;

            if (Selected)
                state = state | ControlState.Selected;

            if (kOsP())
                state = state | ControlState.Captured;

            if (CO95() == false)
                state = state | ControlState.Disabled;

            if (IsIndicatorHovered())
                state = state | ControlState.MouseOver;
            else
                if (rUwk() && YOs7())
                    state = state | ControlState.MouseOver;

            if (tOHB())
                state = state | ControlState.Focused;

            yUVk context = new yUVk();
            context.sUV4(uUwJ());
            context.oUVC(sLpu());
            context.State = state;
            context.CUIN(indicatorBounds);
            // Text is left empty because the child text control draws the label; the renderer
            // draws only the indicator inside indicatorBounds.
            context.Text = "";

            B12G.C123.v128().PUiG(e.a1Jl(), context);
        }

        public override string ToString()
        {
            // Output is the base string, then "|", then the label text, which is empty when no
            // text owner exists.
            return base.ToString() + "|" + Text;
        }
    }
}
