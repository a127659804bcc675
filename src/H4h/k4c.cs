using System;

namespace H4h
{
    /// <summary>
    /// The content of a dialog: a control shown inside its own dialog host (h49.O4E), which is
    /// created with the content, so subclasses can set the host's title, size and events from
    /// their constructors. Only the members that this build's callers use are written here.
    /// </summary>
    public class k4c : GnV.JnP
    {
        private readonly h49.O4E host;
        private GnV.JnP content;

        public k4c()
        {
            VxDz.txDm.oWct5B();
            host = new h49.O4E();
            host.Content = this;
        }

        /// <summary>
        /// The dialog host that shows this content.
        /// </summary>
        public h49.O4E qhp5()
        {
            return host;
        }

        /// <summary>
        /// Shows the content in its host as a modal dialog and returns how it was closed.
        /// </summary>
        public Quaratia.Platform.AxDialogResult Khp2()
        {
            return qhp5().ShowDialog();
        }

        /// <summary>
        /// The single control the content shows; assigning another one replaces it, assigning the
        /// same one again does nothing.
        /// </summary>
        public GnV.JnP Content
        {
            get { return content; }
            set
            {
                if (content == value)
                {
                    return;
                }
                if (content != null)
                {
                    RemoveControl(content);
                }
                content = value;
                if (content != null)
                {
                    AddControl(content, true);
                }
            }
        }

        /// <summary>
        /// The text the host shows as its title.
        /// </summary>
        public virtual string Caption
        {
            get { return qhp5().Title; }
            set { qhp5().Title = value; }
        }
    }
}
