/*
 * Abstract control base with the same value, indeterminate and name state and the same
 * ValueChanged and TextChanged events as the popup text box, but with no Hidden event, key
 * handling or visibility handling. Subclasses implement GetValue and ApplyDynamicPanelState and
 * raise ValueChanged through eventHandlerList; setting Value or Indeterminate here raises nothing.
 */
namespace GfF
{
    using System;
    using Quaratia.Constants;

    public abstract class QuaratiaValueControl : oOIL.zOIq, SQ4.qQ5
    {
        protected readonly pIyO.SimpleWeakEvent eventHandlerList;

        protected readonly pIyO.SimpleWeakEvent textChangedPopulator;

        /// <summary>
        /// Lets subclasses mark updates made from code so their handlers can skip user-facing side
        /// effects.
        /// </summary>
        protected bool background;

        private object value;

        private bool indeterminate;

        private PName name;

        protected QuaratiaValueControl(PName name)
        {
            dLvA.DLvO.MTTr();

            eventHandlerList = new pIyO.SimpleWeakEvent();
            textChangedPopulator = new pIyO.SimpleWeakEvent();

            // Only stored; nothing here checks or reacts to the name, and ToString appends it
            // after the base text.
            Name = name;
        }

        public abstract void ApplyDynamicPanelState(tA1v.lA1f dynamicPanelState);

        public object Value
        {
            get => value;
            set
            {
                this.value = value;
            }
        }

        public bool Indeterminate
        {
            get => indeterminate;
            set
            {
                indeterminate = value;
            }
        }

        public PName Name
        {
            get => name;
            set
            {
                name = value;
            }
        }

        public event EventHandler ValueChanged
        {
            add => eventHandlerList.Add(value, true);
            remove => eventHandlerList.Remove(value);
        }

        public event EventHandler TextChanged
        {
            add => textChangedPopulator.Add(value, true);
            remove => textChangedPopulator.Remove(value);
        }

        public void RaiseTextChanged(EventArgs e)
        {
            textChangedPopulator.Raise(this, e);
        }

        public abstract object GetValue();

        protected void base_ValueChanged(object sender, EventArgs e)
        {
            Value = GetValue();
        }

        public override string ToString()
        {
            return string.Format(lLQ0.ELQe.ULf1(30292), base.ToString(), Name);
        }
    }
}
