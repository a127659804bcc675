/*
 * Abstract popup base that holds an untyped value, an indeterminate flag and a name, and exposes
 * ValueChanged, TextChanged and Hidden events backed by three pIyO.SimpleWeakEvent lists. Setting
 * Value never raises ValueChanged, so subclasses raise it through eventHandlerList themselves. The
 * protected handlers let Enter or Escape close the popup and raise Hidden once it becomes
 * invisible.
 */
namespace AQJ
{
    using System;
    using Quaratia.Constants;

    public abstract class QuaratiaTextBox : JU8a.Popup, SQ4.qQ5
    {
        /// <summary>
        /// Backs ValueChanged despite its name.
        /// </summary>
        protected readonly pIyO.SimpleWeakEvent eventHandlerList;

        protected readonly pIyO.SimpleWeakEvent textChangedPopulator;

        protected readonly pIyO.SimpleWeakEvent hiddenPopulator;

        protected bool background;

        public XOFN.YOFg content;

        private object value;

        private bool indeterminate;

        private PName name;

        protected QuaratiaTextBox(PName name) : base(true)
        {
            dLvA.DLvO.MTTr();

            eventHandlerList = new pIyO.SimpleWeakEvent();
            textChangedPopulator = new pIyO.SimpleWeakEvent();
            hiddenPopulator = new pIyO.SimpleWeakEvent();

            Name = name;
            CloseOnClickOutside = true;

            Content = content;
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

        public event EventHandler Hidden
        {
            add => hiddenPopulator.Add(value, true);
            remove => hiddenPopulator.Remove(value);
        }

        public abstract object GetValue();

        protected void base_KeyDown(object sender, S18i.p18b e)
        {
            var keys = e.Q18m();
            // Only this exact combined flag value is swallowed: it is marked with J18n(true) and
            // Indeterminate and visibility stay as they are.
            if (keys == (AxKeys.Control | AxKeys.U | AxKeys.LineFeed | AxKeys.Cancel))
            {
                e.J18n(true);
                return;
            }

            // Indeterminate is cleared before hiding, so a Hidden handler raised from
            // base_VisibleChanged already sees it false.
            if (keys == AxKeys.Enter || keys == AxKeys.Escape)
            {
                Indeterminate = false;
                Visible = false;
                e.J18n(true);
            }
        }

        protected void base_ValueChanged(object sender, EventArgs e)
        {
            // For RPRadioGroup, GetValue returns Value, so this assignment changes nothing there.
            Value = GetValue();
        }

        protected void base_VisibleChanged(object sender, EventArgs e)
        {
            // Hidden fires only when the popup becomes invisible, never when it is shown.
            if (!Visible)
            {
                hiddenPopulator.Raise(this, EventArgs.Empty);
            }
        }

        public override string ToString()
        {
            // The format string comes from a numeric lookup, with base.ToString() and Name as its
            // arguments.
            return string.Format(lLQ0.ELQe.ULf1(30292), base.ToString(), Name);
        }
    }
}
