using System;

namespace B148
{
    /// <summary>
    /// Event data naming one control: the child added to or removed from a container, or the
    /// item or popup content an event is about; null when there is none. Build C's twin is
    /// tvx.evs.
    /// </summary>
    public class r144 : EventArgs
    {
        private readonly XOFN.YOFg control;

        // Set by the sender before raising; a validator clears it to reject an edit (twin: evs).
        private bool flag;

        public r144(XOFN.YOFg control)
        {
            dLvA.DLvO.MTTr();
            this.control = control;
        }

        /// <summary>The control the event is about.</summary>
        public XOFN.YOFg o147()
        {
            return control;
        }

        public bool J14C()
        {
            return flag;
        }

        public void C14R(bool value)
        {
            flag = value;
        }
    }
}
