using System;

namespace tvx
{
    /// <summary>
    /// Event data that names the control an event is about, with a flag the sender sets before
    /// raising it and the handlers may change: a validator clears it to reject an edit, and a
    /// sender uses it to report whether the event was already handled.
    /// </summary>
    public class evs : EventArgs
    {
        private readonly GnV.JnP control;

        private bool flag;

        public evs(GnV.JnP control)
        {
            VxDz.txDm.oWct5B();
            this.control = control;
        }

        /// <summary>
        /// The control the event is about; may be null.
        /// </summary>
        public GnV.JnP nvgd()
        {
            return control;
        }

        public bool HvgH()
        {
            return flag;
        }

        public void IvgF(bool value)
        {
            flag = value;
        }
    }
}
