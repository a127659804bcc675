using System;

namespace tp9
{
    /// <summary>
    /// A component of the desktop client that is not a pane (the hotkey manager, the main shell,
    /// the team menu, the repeater view): it is attached to one client, which it reaches through
    /// Client, and has its own command context for its menu items.
    /// </summary>
    public abstract class spE : Ipz.apm
    {
        private hdw.Xdn client;

        private readonly oxTW.exTD context = new oxTW.exTD();

        /// <summary>
        /// Assigning another client first lets the component detach from the old one (WCSD), then
        /// attach to the new one (tCQl); assigning the same client again does nothing.
        /// </summary>
        public hdw.Xdn Client
        {
            get { return client; }
            set
            {
                if (client == value)
                {
                    return;
                }
                if (client != null)
                {
                    WCSD(EventArgs.Empty);
                }
                client = value;
                if (client != null)
                {
                    tCQl(EventArgs.Empty);
                }
            }
        }

        Ppf.opO Ipz.apm.Client
        {
            get { return Client; }
            set { Client = (hdw.Xdn)value; }
        }

        /// <summary>
        /// Runs once the component has been attached to its client; subclasses hook the client's
        /// events here.
        /// </summary>
        protected virtual void tCQl(EventArgs e)
        {
        }

        /// <summary>
        /// Runs before the component leaves its client; subclasses unhook the client's events here.
        /// </summary>
        protected virtual void WCSD(EventArgs e)
        {
        }

        /// <summary>
        /// The command context whose items the client's menus take over when the component is added.
        /// </summary>
        public oxTW.exTD JCQv()
        {
            return context;
        }

        /// <summary>
        /// Undo and redo reach the active editor's history, as for the panes.
        /// </summary>
        public bool wCQi()
        {
            return true;
        }

        public bool HCQe()
        {
            return true;
        }

        /// <summary>
        /// The design whose history undo and redo use: the active editor's.
        /// </summary>
        public virtual Guid ECQn()
        {
            return Client.nCA0().ECQn();
        }
    }
}
