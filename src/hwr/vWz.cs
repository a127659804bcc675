/*
 * Lays out a group of buttons in a single grid track and keeps track of which one is active. RY6I
 * swaps in a new button set and builds one column size per button. HF75 runs for each child it
 * adds: it gives the child the group's control size, wires its events and may select it. Clicks,
 * mouse events, key presses and child changes all end in the same WYUT(false, false) call. When
 * KY6v is true, tY61 keeps a single active button and raises a weakly held selection-changed
 * event.
 */
using System;
using System.Collections.Generic;
using Quaratia.Constants;
using Quaratia.Platform;
using B5z;
using FHt;
using GridSizing;
using hOX;
using K7T;
using MC3;
using N7s;
using P57;
using P7V;
using Q7D;
using sWC;
using XrKJ;

namespace hwr
{
    public class vWz<mwy> : WCq<mwy> where mwy : MWO
    {
        /// <summary>
        /// Forwards to the main constructor with sizeToContent true, maxWidth double.MinValue and
        /// gap 0.
        /// </summary>
        public vWz(ControlSize size = ControlSize.Regular, bool displayActive = false, params mwy[] buttons)
            : this((IEnumerable<mwy>)buttons, size, displayActive, true, double.MinValue, 0.0)
        {
        }

        /// <summary>
        /// maxWidth and sizeToContent are assigned before RY6I runs, because RY6I reads both of
        /// them to build the column sizes.
        /// </summary>
        public vWz(IEnumerable<mwy> buttons, ControlSize size = ControlSize.Regular, bool displayActive = false, bool sizeToContent = true, double maxWidth = double.MinValue, double gap = 0.0)
        {
            this.maxWidth = maxWidth;
            this.sizeToContent = sizeToContent;
            qYrN(new GridSizing.GridSize[] { GridSizing.GridSize.Fit });
            tYj7(gap);
            pY6k(ControlContext.Panel);
            // No buttons exist yet, so this only stores the size; HF75 later copies it to each
            // child through fY6y().
            FY6J(size);
            bYLx(false);
            iYUt(true);
            yFVP(true);
            // Set before RY6I so that buttons already reporting EYkM() are selected under the
            // intended mode while they are added.
            KY6v = displayActive;
            RY6I(buttons);
        }

        private readonly bool sizeToContent;

        private readonly double maxWidth;

        public double TY6Y()
        {
            return maxWidth;
        }

        /// <summary>
        /// Replaced as a whole by RY6I, so it holds only the buttons from the most recent
        /// non-skipped call.
        /// </summary>
        private List<mwy> allButtons = new List<mwy>();

        public IEnumerable<mwy> hY6c()
        {
            return allButtons;
        }

        private readonly EventHelpers.WeakEvent selectionChangedHandlers = new EventHelpers.WeakEvent();

        public void EY6r(params mwy[] buttons)
        {
            RY6I((IEnumerable<mwy>)buttons);
        }

        public void RY6I(IEnumerable<mwy> buttons)
        {
            using (cYUy(true))
            {
                oFSc();
                // When jHD.g21B(buttons) returns true, nothing is added and allButtons keeps its
                // previous list.
                if (!jHD.g21B(buttons))
                {
                    List<mwy> list = jHD.c2ed<mwy>(buttons);
                    List<GridSizing.GridSize> list2 = new List<GridSizing.GridSize>();
                    for (int i = 0; i < jHD.Count<mwy>((ICollection<mwy>)list); i++)
                    {
                        // Example: three buttons with sizeToContent false give three
                        // Proportional(1.0, maxWidth, double.MaxValue) sizes, one per button; with
                        // sizeToContent true all three are Fit.
                        list2.Add(sizeToContent ? GridSizing.GridSize.Fit : GridSizing.GridSize.Proportional(1.0, TY6Y(), double.MaxValue));
                    }
                    CYrC(list2);
                    AddControlRange(list);
                    // Assigned after AddControlRange, so FY6J and UY6h reach the new buttons only
                    // from this point on.
                    allButtons = list;
                }
            }
        }

        /// <summary>
        /// Casts each added child to MWO, so every child must derive from it; the handlers wired
        /// here drive both selection and the refresh calls.
        /// </summary>
        protected override void HF75(g5l pMCQ)
        {
            MWO mWO = (MWO)pMCQ.GqF3();
            mWO.fYdw(fY6y());
            mWO.uYkm(false);
            mWO.yFVP(false);
            if (mWO.EYkM())
            {
                tY61(mWO);
            }
            mWO.gYAi(new EventHandler(OnButtonClick));
            mWO.TYoN(new EventHandler(OnButtonVisualChanged));
            mWO.pYh1(new EventHandler(OnButtonLayoutChanged));
            mWO.eYhz(new EventHandler<C7v>(OnButtonStateChanged));
            mWO.qYo7(new EventHandler(OnButtonPropertyChanged));
            mWO.eYmH(new EventHandler<H55>(OnButtonMouseEvent));
            base.HF75(pMCQ);
        }

        public void TY6w(EventHandler value)
        {
            // Handlers are stored in a WeakEvent, so this group does not keep subscribers alive.
            selectionChangedHandlers.Add(value, true);
        }

        public void iY6M(EventHandler value)
        {
            selectionChangedHandlers.Remove(value);
        }

        private void RaiseSelectionChanged(EventArgs e)
        {
            selectionChangedHandlers.Raise(this, e);
        }

        /// <summary>
        /// When false, tY61 still calls lYka(true) on the button but neither tracks activeButton
        /// nor raises the event, and mouse events are ignored.
        /// </summary>
        public bool KY6v;

        private MWO activeButton;

        public MWO WY6e()
        {
            return activeButton;
        }

        /// <summary>
        /// With null, every child gets lYka(false) but activeButton is left unchanged. Example with
        /// KY6v true: A is active and B is selected, so B gets lYka(true), A gets lYka(false),
        /// activeButton becomes B and the event fires with g5l(B); selecting A twice in a row fires
        /// the event only once.
        /// </summary>
        public void tY61(MWO button)
        {
            if (button == null)
            {
                foreach (mwy item in (IEnumerable<mwy>)this)
                {
                    item.lYka(false);
                }
            }
            else
            {
                button.lYka(true);
                if (KY6v && activeButton != button)
                {
                    if (activeButton != null)
                    {
                        activeButton.lYka(false);
                    }
                    activeButton = button;
                    RaiseSelectionChanged(new g5l(button));
                }
            }
        }

        public MWO this[int index]
        {
            get
            {
                return (MWO)YYUQ(index);
            }
        }

        /// <summary>
        /// Passes WY6e() to RYUm, which receives null when no button has been made active.
        /// </summary>
        public int KY6R()
        {
            return RYUm(WY6e());
        }

        /// <summary>
        /// Calls lYka(true) directly, bypassing tY61, so activeButton is not updated and no event
        /// is raised.
        /// </summary>
        public void vY6i(int index)
        {
            this[index].lYka(true);
        }

        private void OnButtonClick(object sender, EventArgs e)
        {
            MWO mWO = (MWO)sender;
            if (mWO.EYkM())
            {
                tY61(mWO);
            }
            // Runs after every click, including clicks on buttons where EYkM() is false.
            WYUT(false, false);
        }

        private void OnButtonMouseEvent(object sender, H55 e)
        {
            if (KY6v)
            {
                ((MWO)sender).lYka(true);
            }
        }

        /// <summary>
        /// Starts at 0 and changes only through the arrow keys; it is separate from activeButton.
        /// </summary>
        private int focusIndex;

        public int GY6F()
        {
            return focusIndex;
        }

        private void SetFocusIndex(int value)
        {
            focusIndex = value;
        }

        protected internal override void YFvo(y7K pE)
        {
            AxKeys axKeys = pE.sqFb();
            if (axKeys == AxKeys.Space)
            {
                this[GY6F()].ManualDrag();
                // The key is marked with CqFz(true), but base.YFvo still runs for every key.
                pE.CqFz(true);
            }
            else if (axKeys == AxKeys.Left)
            {
                // Wraps to the end. Example with SYUU() = 4: Left from 0 gives 3, and Right from 3
                // gives (3 + 1) % 4 = 0.
                int value = (GY6F() == 0) ? (SYUU() - 1) : (GY6F() - 1);
                SetFocusIndex(value);
                WYUT(false, false);
                pE.CqFz(true);
            }
            else if (axKeys == AxKeys.Right)
            {
                SetFocusIndex((GY6F() + 1) % SYUU());
                WYUT(false, false);
                pE.CqFz(true);
            }
            base.YFvo(pE);
        }

        private ControlSize controlSize;

        public ControlSize fY6y()
        {
            return controlSize;
        }

        /// <summary>
        /// Pushes the size to the current buttons; buttons added later receive it in HF75.
        /// </summary>
        public void FY6J(ControlSize value)
        {
            controlSize = value;
            foreach (MWO item in hY6c())
            {
                item.fYdw(controlSize);
            }
        }

        private ControlContext controlContext;

        public ControlContext RY6d()
        {
            return controlContext;
        }

        public void pY6k(ControlContext value)
        {
            controlContext = value;
        }

        /// <summary>
        /// Calls WYUT before the base handler runs.
        /// </summary>
        protected override void FFdF(EventArgs e)
        {
            WYUT(false, false);
            base.FFdF(e);
        }

        private void OnButtonVisualChanged(object sender, EventArgs e)
        {
            WYUT(false, false);
        }

        private void OnButtonLayoutChanged(object sender, EventArgs e)
        {
            WYUT(false, false);
        }

        private void OnButtonStateChanged(object sender, EventArgs e)
        {
            WYUT(false, false);
        }

        private void OnButtonPropertyChanged(object sender, EventArgs e)
        {
            WYUT(false, false);
        }

        /// <summary>
        /// TY69 looks up the theme colour by the current style name on every call, so a change made
        /// through OY6s takes effect on the next lookup.
        /// </summary>
        private string styleName = "Button_Style_WidgetBottomPipe";

        public string JY66()
        {
            return styleName;
        }

        public void OY6s(string value)
        {
            styleName = value;
        }

        public WrKo TY69()
        {
            return TOf.Uqam().GetThemeColor(JY66());
        }
       
        private bool primaryFlag;

        public bool BY6U()
        {
            return primaryFlag;
        }

        public void xY6Q(bool value)
        {
            primaryFlag = value;
        }

        /// <summary>
        /// The value is not stored, so only the current buttons receive it.
        /// </summary>
        public void UY6h(string value)
        {
            foreach (MWO item in hY6c())
            {
                item.hYAr(value);
            }
        }

        private bool secondaryFlag;

        public bool YY6K()
        {
            return secondaryFlag;
        }

        public void yY6f(bool value)
        {
            secondaryFlag = value;
        }

        private bool tertiaryFlag;

        public bool IY6Z()
        {
            return tertiaryFlag;
        }

        public void cY6P(bool value)
        {
            tertiaryFlag = value;
        }

        public override void OnPaint(v7P pE)
        {
            // Hands pE.OqSN() and an H79 wrapper around this group to TOf.Current.WqMc before the
            // base paint runs.
            TOf.Current.WqMc(pE.OqSN(), new H79<mwy>(this));
            base.OnPaint(pE);
        }
    }
}
