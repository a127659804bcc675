using System;

namespace N0R
{
    /// <summary>
    /// The search box: a text field with a clear button and an action button at its right edge
    /// (the twin of build A's fUQ0.DUQe and the readable SearchTextBox).
    /// </summary>
    public class W06 : P0y.H0b
    {
        private readonly Eff.wfO clearButton;
        private readonly Eff.wfO actionButton;
        private readonly double buttonsWidth;

        public W06(bool showClearButton, bool showActionButton)
        {
            VxDz.txDm.oWct5B();
            if (showActionButton)
            {
                actionButton = CreateButton(uvO.Hv0.search);
                actionButton.KsEv(false);
                buttonsWidth += actionButton.Width + 4d;
            }
            if (showClearButton)
            {
                clearButton = CreateButton(uvO.Hv0.close);
                clearButton.Visible = false;
                clearButton.osDP(new EventHandler<C20.a2t>(OnClearButtonClick));
                buttonsWidth += clearButton.Width + 4d;
            }
        }

        private Eff.wfO CreateButton(ox7b.IImage image)
        {
            Eff.wfO button = new Eff.wfO(image, new global::Quaratia.SizeD(13d, 0d), false, false, (Func<yxAb.GxAR, yxAb.GxAR>)null);
            button.WsGT(Quaratia.Platform.ControlSize.Mini);
            // A press on a button is marked handled, so the text field under it keeps its caret.
            button.MouseDown += new EventHandler<QvZ.Sv4>(SuppressMouseEvent);
            AddControl(button, true);
            return button;
        }

        public override double fC4W()
        {
            // The padding includes the buttons, so the text stops before them.
            return base.fC4W() + buttonsWidth;
        }

        protected override void OnResize(Uvp.DvW a)
        {
            base.OnResize(a);
            double offset = 0d;
            // The action button sits 4 from the right edge and the clear button 4 to its left, so
            // the action button is placed first.
            if (actionButton != null)
            {
                actionButton.Location = new global::Geometry.Vector2D(Width - actionButton.Width - 4d, Height / 2d - actionButton.Height / 2d + 1d);
                offset = Width - actionButton.X;
            }
            if (clearButton != null)
                clearButton.Location = new global::Geometry.Vector2D(Width - offset - clearButton.Width - 4d, Height / 2d - clearButton.Height / 2d);
        }

        protected override void sClE(EventArgs a)
        {
            base.sClE(a);
            // Both buttons show or turn active only while the box holds text.
            if (clearButton != null)
                clearButton.Visible = Text != "";
            if (actionButton != null)
                actionButton.KsEv(Text != "");
        }

        private static void SuppressMouseEvent(object sender, QvZ.Sv4 e)
        {
            e.evkM(true);
        }

        private void OnClearButtonClick(object sender, C20.a2t e)
        {
            Clear();
        }
    }
}
