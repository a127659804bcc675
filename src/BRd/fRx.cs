using System;

namespace BRd
{
    /// <summary>
    /// The error notice of the team pages (gR7.lRQ): the title in bold above the error message,
    /// shown beside the editor until it is hidden.
    /// </summary>
    public class fRx : nLe.SLK
    {
        /// <summary>
        /// A notice with title and message; boldTitle shows the title in bold, as the plain
        /// message popup does (g0X.r0p.VswQ). The notice shows the message only; the error behind
        /// it (or null) is not shown.
        /// </summary>
        public fRx(string title, string message, Exception error, bool boldTitle)
            : base(title, message)
        {
            VxDz.txDm.oWct5B();
            NswY(boldTitle);
        }

        /// <summary>
        /// Whether a click outside the notice hides it; the team page turns it off, so the error
        /// stays until the next one replaces it.
        /// </summary>
        public void ph2l(bool value)
        {
            kswS(value);
        }
    }
}
