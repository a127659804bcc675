using System;
using System.Collections.Generic;

namespace x0G
{
    /// <summary>
    /// Radio group: holds one content control and keeps at most one of the radio buttons (ctw.ltn)
    /// found inside it selected. Build B holds it as nCx.RadioButtonSet.
    /// </summary>
    public class g08 : nth.VtB<GnV.JnP>
    {
        private readonly global::Events.WeakEvent<tvx.evs> changed = new global::Events.WeakEvent<tvx.evs>();
        private readonly List<ctw.ltn> buttons = new List<ctw.ltn>();
        private ctw.ltn selectedButton;

        /// <summary>Adds a handler raised after the selected button changed.</summary>
        public void cvXz(EventHandler<tvx.evs> handler)
        {
            changed.Add(handler, true);
        }

        /// <summary>The selected button, or null.</summary>
        public ctw.ltn xvXp()
        {
            return selectedButton;
        }

        /// <summary>
        /// Deselects the previous button before storing the new one; assigning the current button
        /// again raises no event.
        /// </summary>
        public void rvXX(ctw.ltn value)
        {
            if (selectedButton == value)
                return;
            if (selectedButton != null)
                selectedButton.Selected = false;
            selectedButton = value;
            changed.Raise(this, new tvx.evs(value));
        }

        /// <summary>
        /// A button that arrives already selected takes over the selection; a button is listed
        /// once.
        /// </summary>
        private void AddButton(ctw.ltn button)
        {
            button.Av6m(new EventHandler(OnButtonSelectedChanged));
            if (button.Selected)
                rvXX(button);
            if (buttons.Contains(button))
                return;
            buttons.Add(button);
        }

        private void OnButtonSelectedChanged(object sender, EventArgs e)
        {
            ctw.ltn button = (ctw.ltn)sender;
            if (button.Selected)
                rvXX(button);
        }

        /// <summary>
        /// Recursion stops at the first button on each branch, so buttons nested inside a button
        /// are not collected.
        /// </summary>
        private void CollectButtons(GnV.JnP element)
        {
            ctw.ltn button = element as ctw.ltn;
            if (button != null)
            {
                AddButton(button);
                return;
            }
            for (int i = 0; i < element.GetControlCount(); i++)
                CollectButtons(element.GetControl(i));
        }

        protected override void rCla(tvx.evs a)
        {
            CollectButtons(a.nvgd());
            MinimumSize = a.nvgd().MinimumSize;
            a.nvgd().ps8j(new EventHandler(OnContentChanged));
            base.rCla(a);
        }

        protected override void MClY(tvx.evs a)
        {
            a.nvgd().Es8L(new EventHandler(OnContentChanged));
            base.MClY(a);
        }

        private void OnContentChanged(object sender, EventArgs e)
        {
            MinimumSize = Content.MinimumSize;
        }
    }
}
